/*
 * Tests of UserProfile. They build the Market Watch table in memory and run queries and saves
 * against the database at PageClient's connection string, which must hold the profiles of users 2
 * and 4. The save test leaves profile 10 empty and not default.
 */
using System.Data;
using System.Linq;
using FT.GenericBL;
using FT.MutualFundBL;
using FT.SchemesData;
using Xunit;

namespace Tests
{
    public class UserProfileTests
    {
        private readonly UserProfile objUP = new UserProfile(PageClient.strConnString);

        [Fact]
        public void MWTableHasATemplateColumnPerIdAndTheNAVTrendOfEachScheme()
        {
            DataTable dtTemplate = new DataTable();
            dtTemplate.Columns.Add("nColId", typeof(int));
            // The template columns come in the order SchName (3), NAVTrend (7), Action (1).
            foreach (ColMap eCol in new[] { ColMap.SchName, ColMap.NAVTrend, ColMap.Action })
                dtTemplate.Rows.Add((int)eCol);
            DataTable dtSchemes = new DataTable();
            // Column names in a DataTable match case-insensitively, so "schname" still fills the
            // column for ColMap.SchName.
            dtSchemes.Columns.Add("schname");
            dtSchemes.Columns.Add("NAVTrend", typeof(decimal));
            dtSchemes.Columns.Add("nPrevNAV", typeof(decimal));
            // The NAV pairs 10.5 against 10, 9 against 10 and 10 against 10 give the signs 1, -1
            // and 0.
            dtSchemes.Rows.Add("Up", 10.5m, 10m);
            dtSchemes.Rows.Add("Down", 9m, 10m);
            dtSchemes.Rows.Add("Flat", 10m, 10m);

            DataTable dtMW = objUP.FillMWTable(objUP.CreateMWTable(dtTemplate), dtSchemes);

            // CreateMWTable names the columns by id in template order and adds NAVTrend last.
            Assert.Equal(new[] { "3", "7", "1", "NAVTrend" }, dtMW.Columns.Cast<DataColumn>().Select(dc => dc.ColumnName));
            // Column 7 holds the raw NAV as text, "10.5". Column 1 (Action) has no matching scheme
            // column, so it stays DBNull and prints as "". NAVTrend holds the sign as the string
            // "1".
            Assert.Equal(new[] { "Up", "10.5", "", "1" }, dtMW.Rows[0].ItemArray.Select(o => o.ToString()));
            // All columns are string typed, so the signs compare as the strings "-1" and "0".
            Assert.Equal(new[] { "-1", "0" }, new[] { dtMW.Rows[1]["NAVTrend"], dtMW.Rows[2]["NAVTrend"] });
        }

        [Fact]
        public void ProfilesForMWPutTheDefaultFirstAndAddSystemProfilesToTheOpenable()
        {
            GenericResponse objResponse = objUP.GetUserProfilesForMW(2);

            Assert.True(objResponse.ResponseStatus);
            DataTable dtOpenable = objResponse.ResponseDataset.Tables[0], dtOwn = objResponse.ResponseDataset.Tables[1];
            // The default "Watch List" comes first, then own profiles, since 'N' sorts before 'Y'.
            // "Top Picks" is a system profile not owned by user 2.
            Assert.Equal(new[] { "Watch List", "Index", "Top Picks" }, dtOpenable.Rows.Cast<DataRow>().Select(dr => dr["sProfileName"].ToString()));
            // Table 1 leaves it out because it holds only rows whose nWAUserId is 2.
            Assert.Equal("Y", dtOpenable.Rows[2]["IsSystemProfile"]);
            Assert.Equal(new[] { "Watch List", "Index" }, dtOwn.Rows.Cast<DataRow>().Select(dr => dr["sProfileName"].ToString()));
            Assert.Equal(2, dtOwn.Rows[0]["nWAUserId"]);
        }

        [Fact]
        public void SchemeListAndXMLKeepTheCodesInOrder()
        {
            // Blank entries and the trailing comma are dropped, and the order is kept.
            Assert.Equal(new[] { "105", "101" }, objUP.GetSchemeList("105, ,101,"));
            Assert.Empty(objUP.GetSchemeList(string.Empty));
            Assert.Equal("<Schemes><Scheme>105</Scheme><Scheme>101</Scheme></Schemes>", objUP.CreateProfileSchemesXML(objUP.GetSchemeList("105,101")));
            // A null list gives an empty Schemes element.
            Assert.Equal("<Schemes />", objUP.CreateProfileSchemesXML(objUP.GetSchemeList(null)));
        }

        [Fact]
        public void SaveUserProfileReplacesTheSchemesAndLeavesTheUserOneDefault()
        {
            // Saves user 4's profile 10 as default, with schemes 106 and 102.
            GenericResponse objResponse = objUP.SaveUserProfile(4, "Satellite", 'Y', 'N', objUP.CreateProfileSchemesXML(objUP.GetSchemeList("106,102")), 10);

            Assert.True(objResponse.ResponseStatus);
            DataTable dtSchemes = objUP.GetUserProfileDetailsForMW(10).ResponseDataset.Tables[0];
            // WITH ORDINALITY numbers the XML nodes 1 and 2 as nSeqNo, so the details come back in
            // XML order.
            Assert.Equal(new[] { 106, 102 }, dtSchemes.Rows.Cast<DataRow>().Select(dr => (int)dr["SchemeCode"]));
            DataTable dtOwn = objUP.GetUserProfilesForMW(4).ResponseDataset.Tables[1];
            // Setting 'Y' clears isDefault on the user's other profile "Core", and the default
            // sorts first.
            Assert.Equal(new[] { "Satellite:Y", "Core:N" }, dtOwn.Rows.Cast<DataRow>().Select(dr => dr["sProfileName"] + ":" + dr["isDefault"]));
            // "<Schemes />" has no text nodes, so the delete runs and nothing is inserted, leaving
            // profile 10 empty.
            Assert.True(objUP.SaveUserProfile(4, "Satellite", 'N', 'N', objUP.CreateProfileSchemesXML(objUP.GetSchemeList("")), 10).ResponseStatus);
            Assert.Equal(0, objUP.GetUserProfileDetailsForMW(10).ResponseDataset.Tables[0].Rows.Count);
        }
    }
}
