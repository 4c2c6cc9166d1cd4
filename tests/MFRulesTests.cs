/*
 * Unit tests, with no database, of the exchange filter, the exchange mode check and the AMC name
 * shortening, run on an in-memory exchange master.
 */
using System.Data;
using System.Linq;
using FT.MutualFundBL;
using Xunit;

namespace Tests
{
    public class MFRulesTests
    {
        private static DataTable ExchangeMaster()
        {
            // Exchange 1 is not in exchange mode; exchanges 2 and 3 are.
            DataTable dtExchanges = new DataTable();
            dtExchanges.Columns.Add("nExchangeId", typeof(int));
            dtExchanges.Columns.Add("IsExchangeMode");
            dtExchanges.Rows.Add(1, "N");
            dtExchanges.Rows.Add(2, "Y");
            dtExchanges.Rows.Add(3, "Y");
            return dtExchanges;
        }

        [Fact]
        public void AllowedExchangesAreTheUsersOnesOrAllOnTheAdminSite()
        {
            // The space in "1, 3" is trimmed before matching, and the rows keep the master's
            // order.
            DataTable dtUser = MFManager.GetAllowedExchange(ExchangeMaster(), "1, 3", false);
            Assert.Equal(new[] { 1, 3 }, dtUser.Rows.Cast<DataRow>().Select(dr => (int)dr["nExchangeId"]));
            // A null list gives an empty table that still has the master's columns, because Clone
            // copies the schema.
            Assert.Equal(0, MFManager.GetAllowedExchange(ExchangeMaster(), null, false).Rows.Count);
            // On the admin site the user's list is ignored and all three rows come back.
            Assert.Equal(3, MFManager.GetAllowedExchange(ExchangeMaster(), "1", true).Rows.Count);
        }

        [Fact]
        public void ExchangeModeIsAllowedWhenAnyExchangeTradesInIt()
        {
            // Exchange 1 alone, with "N", gives false; adding exchange 2, with "Y", makes it true.
            Assert.False(MFManager.IsExchangeModeAllowed(MFManager.GetAllowedExchange(ExchangeMaster(), "1", false)));
            Assert.True(MFManager.IsExchangeModeAllowed(MFManager.GetAllowedExchange(ExchangeMaster(), "1,2", false)));
        }

        [Fact]
        public void ShortAMCNameAbbreviatesMutualFund()
        {
            Assert.Equal("HDFC MF", MFCommonMethods.ConvertToShortAMCName("HDFC Mutual Fund"));
            // IgnoreCase, \s+ and Trim handle the lower case, the double space and the trailing
            // blank.
            Assert.Equal("Kotak Mahindra MF", MFCommonMethods.ConvertToShortAMCName("Kotak Mahindra mutual  fund "));
            Assert.Equal("Fundsindia AMC", MFCommonMethods.ConvertToShortAMCName("Fundsindia AMC"));
            // A null name gives an empty string rather than an exception.
            Assert.Equal(string.Empty, MFCommonMethods.ConvertToShortAMCName(null));
        }
    }
}
