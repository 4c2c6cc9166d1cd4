/*
 * Reads the mutual fund settings from Web.config on every access: two integers, a color string, a
 * flag and the MF connection string.
 */
using System;
using System.Configuration;

namespace FT.MutualFundBL
{
    /// <summary>
    /// Mutual fund settings from Web.config.
    /// </summary>
    public static class MFConfigManager
    {
        #region Properties

        public static int MF_MW_TRANSACTIONTYPE_ALLOWED
        {
            // This value is a TransTypeAllowed bit mask; for example, 5 allows Purchase and SIP. A
            // missing key gives 0, which allows none of them.
            get { return Convert.ToInt32(ConfigurationManager.AppSettings["MF_MW_TRANSACTIONTYPE_ALLOWED"]); }
        }

        public static int MF_MAX_PROFILESCHEMES
        {
            // A missing key makes Convert.ToInt32 return 0.
            get { return Convert.ToInt32(ConfigurationManager.AppSettings["MF_MAX_PROFILESCHEMES"]); }
        }

        public static string MF_SEBI_COLOR_CODE
        {
            get { return ConfigurationManager.AppSettings["MF_SEBI_COLOR_CODE"]; }
        }

        public static bool IS_RTA_PAYMENT_MODE_DIRECT_TRANSFER
        {
            get { return Convert.ToBoolean(ConfigurationManager.AppSettings["IS_RTA_PAYMENT_MODE_DIRECT_TRANSFER"]); }
        }

        public static string MFConString
        {
            // A missing "MFConString" entry makes the indexer return null, so reading
            // ConnectionString throws.
            get { return ConfigurationManager.ConnectionStrings["MFConString"].ConnectionString; }
        }

        #endregion
    }
}
