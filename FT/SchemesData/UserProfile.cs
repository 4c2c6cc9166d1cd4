using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using Npgsql;
using FT.GenericBL;
using FT.MutualFundBL;

namespace FT.SchemesData
{
    /// <summary>
    /// Market Watch profiles of a user and their schemes, in the MF database.
    /// </summary>
    public class UserProfile
    {
        #region Variable Declarations

        private const string strNAVTrendCol = "NAVTrend";
        private const string strPrevNAVCol = "nPrevNAV";
        private readonly string strConnString;

        #endregion

        public UserProfile(string strConnectionString)
        {
            strConnString = strConnectionString;
        }

        #region Public Methods

        /// <summary>
        /// Table 0: the profiles the user may open (own and system ones), default first;
        /// table 1: the user's own profiles, default first.
        /// </summary>
        public GenericResponse GetUserProfilesForMW(int nUserId)
        {
            return ExecuteDataset("GetUserProfilesForMW",
                "SELECT nProfileId, sProfileName, nTemplateId, isDefault, IsSystemProfile FROM MFUserProfile " +
                "WHERE nWAUserId = @nUserId OR IsSystemProfile = 'Y' ORDER BY isDefault DESC, IsSystemProfile, nProfileId; " +
                "SELECT nProfileId, sProfileName, nTemplateId, isDefault, IsSystemProfile, nWAUserId FROM MFUserProfile " +
                "WHERE nWAUserId = @nUserId ORDER BY isDefault DESC, nProfileId",
                new NpgsqlParameter("nUserId", nUserId));
        }

        /// <summary>
        /// Column ids, in order, of the profile's template (of the given template when the profile has none).
        /// </summary>
        public GenericResponse GetUserProfileTemplateColumns(int nUserId, int nProfileId, int nTemplateId)
        {
            return ExecuteDataset("GetUserProfileTemplateColumns",
                "SELECT nColId FROM MFTemplateColumns WHERE nTemplateId = COALESCE(" +
                "(SELECT nTemplateId FROM MFUserProfile WHERE nProfileId = @nProfileId), @nTemplateId) ORDER BY nSeqNo",
                new NpgsqlParameter("nProfileId", nProfileId), new NpgsqlParameter("nTemplateId", nTemplateId));
        }

        /// <summary>
        /// The profile's schemes in order, one column per ColMap name, with the previous NAV.
        /// </summary>
        public GenericResponse GetUserProfileDetailsForMW(int nProfileId)
        {
            return ExecuteDataset("GetUserProfileDetailsForMW",
                "SELECT s.*, s.nNAV AS NAVTrend, to_char(s.dNAVDate, 'DD-Mon-YYYY') AS NAVDate, e.sExchangeName AS ExchMdl " +
                "FROM MFUserProfileDetails d JOIN MFSchemeMaster s ON s.SchemeCode = d.nSchemeCode " +
                "JOIN MFExchangeMaster e ON e.nExchangeId = s.HdnExchCode WHERE d.nProfileId = @nProfileId ORDER BY d.nSeqNo",
                new NpgsqlParameter("nProfileId", nProfileId));
        }

        public GenericResponse DeleteSchemeDetail(int nProfileId, int nSchemeCode)
        {
            return ExecuteDataset("DeleteSchemeDetail",
                "DELETE FROM MFUserProfileDetails WHERE nProfileId = @nProfileId AND nSchemeCode = @nSchemeCode",
                new NpgsqlParameter("nProfileId", nProfileId), new NpgsqlParameter("nSchemeCode", nSchemeCode));
        }

        /// <summary>
        /// Renames the profile, sets its flags (a default profile leaves the user's others not default)
        /// and replaces its schemes by those of the XML.
        /// </summary>
        public GenericResponse SaveUserProfile(int nUserId, string strProfileName, char cIsDefault, char cIsSystemProfile, string strSchemesXML, int nProfileId)
        {
            return ExecuteDataset("SaveUserProfile",
                "UPDATE MFUserProfile SET sProfileName = @sProfileName, isDefault = @cIsDefault, IsSystemProfile = @cIsSystemProfile " +
                "WHERE nProfileId = @nProfileId AND nWAUserId = @nUserId; " +
                "UPDATE MFUserProfile SET isDefault = 'N' WHERE nWAUserId = @nUserId AND nProfileId <> @nProfileId AND @cIsDefault = 'Y'; " +
                "DELETE FROM MFUserProfileDetails WHERE nProfileId = @nProfileId; " +
                "INSERT INTO MFUserProfileDetails (nProfileId, nSchemeCode, nSeqNo) SELECT @nProfileId, CAST(CAST(x.sScheme AS text) AS int), x.nSeqNo " +
                "FROM unnest(xpath('/Schemes/Scheme/text()', CAST(@sSchemesXML AS xml))) WITH ORDINALITY AS x(sScheme, nSeqNo)",
                new NpgsqlParameter("nUserId", nUserId), new NpgsqlParameter("sProfileName", strProfileName),
                new NpgsqlParameter("cIsDefault", cIsDefault.ToString()), new NpgsqlParameter("cIsSystemProfile", cIsSystemProfile.ToString()),
                new NpgsqlParameter("sSchemesXML", strSchemesXML), new NpgsqlParameter("nProfileId", nProfileId));
        }

        /// <summary>
        /// One column per template column, named by its id, and NAVTrend.
        /// </summary>
        public DataTable CreateMWTable(DataTable dtTemplateColumns)
        {
            DataTable dtMW = new DataTable("MarketWatch");
            foreach (DataRow drColumn in dtTemplateColumns.Rows)
            {
                dtMW.Columns.Add(Convert.ToString(drColumn["nColId"]));
            }
            dtMW.Columns.Add(strNAVTrendCol);
            return dtMW;
        }

        /// <summary>
        /// Adds a row per scheme: each column takes the scheme's value under its ColMap name, NAVTrend
        /// the sign of the NAV's change (1, -1 or 0).
        /// </summary>
        public DataTable FillMWTable(DataTable dtMW, DataTable dtSchemes)
        {
            foreach (DataRow drScheme in dtSchemes.Rows)
            {
                DataRow drMW = dtMW.NewRow();
                foreach (DataColumn dcMW in dtMW.Columns)
                {
                    int nColId;
                    if (int.TryParse(dcMW.ColumnName, out nColId) && dtSchemes.Columns.Contains(((ColMap)nColId).ToString()))
                        drMW[dcMW] = Convert.ToString(drScheme[((ColMap)nColId).ToString()]);
                }
                drMW[strNAVTrendCol] = Math.Sign(Convert.ToDecimal(drScheme[strNAVTrendCol]) - Convert.ToDecimal(drScheme[strPrevNAVCol]));
                dtMW.Rows.Add(drMW);
            }
            return dtMW;
        }

        /// <summary>
        /// Scheme codes of a comma separated list.
        /// </summary>
        public List<string> GetSchemeList(string strSchemes)
        {
            return (strSchemes ?? string.Empty).Split(',').Select(strScheme => strScheme.Trim()).Where(strScheme => strScheme != string.Empty).ToList();
        }

        public string CreateProfileSchemesXML(List<string> lstSchemes)
        {
            return new XElement("Schemes", lstSchemes.Select(strScheme => new XElement("Scheme", strScheme))).ToString(SaveOptions.DisableFormatting);
        }

        #endregion

        #region Private Methods

        private GenericResponse ExecuteDataset(string strMethod, string strSQL, params NpgsqlParameter[] arrParams)
        {
            GenericResponse objResponse = new GenericResponse();
            try
            {
                using (NpgsqlConnection objConn = new NpgsqlConnection(strConnString))
                using (NpgsqlCommand objCmd = new NpgsqlCommand(strSQL, objConn))
                using (NpgsqlDataAdapter daResult = new NpgsqlDataAdapter(objCmd))
                {
                    objCmd.Parameters.AddRange(arrParams);
                    DataSet dsResult = new DataSet();
                    daResult.Fill(dsResult);
                    objResponse.ResponseDataset = dsResult;
                    objResponse.ResponseStatus = true;
                }
            }
            catch (Exception ex)
            {
                ErrorLog.WriteLog("UserProfile", strMethod, GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
            }
            return objResponse;
        }

        #endregion
    }
}
