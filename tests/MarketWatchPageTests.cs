/*
 * End-to-end tests of the Market Watch page over HTTP. Each test signs in with a query holding the
 * user id, the allowed exchanges and, optionally, the inactive flag. It then checks the grid, the
 * headers and the buttons, or posts back and checks the result. Several postbacks change saved
 * profiles, and the assembly attribute runs all test classes one after another.
 */
using System.Collections.Generic;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// The served Market Watch, signed in through the stand-in; needs the site that start.sh serves.
    /// </summary>
    public class MarketWatchPageTests
    {
        [Fact]
        public void OpensOnTheDefaultProfileWithItsSchemesHeadersAndButtons()
        {
            // User 1 with exchanges 1, 2 and 3 opens with profile 1 selected in the dropdown.
            PageClient objPage = PageClient.SignIn("uid=1&exch=1,2,3");

            Assert.Contains("<option selected=\"selected\" value=\"1\"", objPage.Html);
            Assert.Contains(">My Equity</a>", objPage.Html);
            Assert.Equal(new List<string> { "101", "102", "103", "104" }, objPage.Schemes());
            // Header ids are ColMap numbers: 3 is SchName, 13 is MinPurchaseamt, 22 is SchemeCode
            // and 10 is ExchMdl.
            Assert.Contains(">Scheme Name</th>", objPage.Header("3"));
            Assert.Contains("title=\"Minimum purchase amount\"", objPage.Header("13"));
            Assert.Contains("class=\"noDisplay\"", objPage.Header("22"));
            Assert.Contains("class=\"noDisplay\"", objPage.Header("NAVTrend"));
            // ExchMdl is visible here but hidden in the next test, where only exchange 1 is
            // allowed.
            Assert.DoesNotContain("noDisplay", objPage.Header("10"));

            string strRow = objPage.Row("101");
            Assert.Contains("btn_buy_enabled.jpg", strRow);
            Assert.Contains("btn_sell_enabled.jpg", strRow);
            Assert.Contains("btn_SIP.gif", strRow);
            Assert.Contains("btn_delete_enabled.gif", strRow);
            Assert.Contains("mwCntTxt txtRt oeBuy", strRow);
            Assert.Contains("15:00 hrs", strRow);
            // The title keeps the full AMC name, while the cell shows the short form made by
            // ConvertToShortAMCName.
            Assert.Contains("title=\"HDFC Mutual Fund\" class=\"mwCntTxt\">HDFC MF<", strRow);
            Assert.Contains("background-color:#E57373", strRow);
            // The button images differ per scheme: 104 gets the plain buy image and 103 the plain
            // sell image, while 101 has the enabled ones.
            Assert.Contains("btn_buy.jpg", objPage.Row("104"));
            Assert.Contains("mwCntTxt txtRt oeSell", objPage.Row("102"));
            Assert.Contains("btn_sell.jpg", objPage.Row("103"));
        }

        [Fact]
        public void HidesExchangeModeAndISINWhenNoExchangeOfTheUserAllowsExchangeMode()
        {
            // With only exchange 1, the ExchMdl (10) and ISIN (11) columns are hidden, but the
            // same four schemes are still listed.
            PageClient objPage = PageClient.SignIn("uid=1&exch=1");

            Assert.Contains("class=\"noDisplay\"", objPage.Header("10"));
            Assert.Contains("class=\"noDisplay\"", objPage.Header("11"));
            Assert.Equal(new List<string> { "101", "102", "103", "104" }, objPage.Schemes());
        }

        [Fact]
        public void GivesAnInactiveUserNoTransactionButtons()
        {
            // An inactive user gets no buy or sell image anywhere, yet the delete button stays.
            PageClient objPage = PageClient.SignIn("uid=1&exch=1,2,3&inactive=Y");

            Assert.Equal(4, objPage.Schemes().Count);
            Assert.DoesNotContain("btn_buy", objPage.Html);
            Assert.DoesNotContain("btn_sell", objPage.Html);
            Assert.Contains("btn_delete_enabled.gif", objPage.Row("101"));
        }

        [Fact]
        public void DropDownSwitchesToASystemProfileWithoutRemoveAndSave()
        {
            PageClient objPage = PageClient.SignIn("uid=1&exch=1,2,3");

            // This mimics a dropdown change. PostBack first copies each selected option and then
            // applies these fields, so value 8 replaces the selected 1.
            objPage.PostBack("lstProfile", "", "lstProfile", "8");

            Assert.Equal(new List<string> { "101", "102", "106", "108" }, objPage.Schemes());
            // A system profile sets hdnSystemProfile to "Y", hides the Action column (1) inline,
            // and hides the Save Profile button.
            Assert.Equal("Y", objPage.Hidden("hdnSystemProfile"));
            Assert.Contains("style=\"display:none;\"", objPage.Header("1"));
            Assert.Contains("id=\"btnSaveProfile\" style=\"display:none;\"", objPage.Html);
            Assert.Contains("Franklin India Children`s Gift Fund", objPage.Row("108"));
        }

        [Fact]
        public void TabSwitchesProfileAndSavesTheModifiedOne()
        {
            // User 3 with exchanges 2 and 3 opens on a profile that holds schemes 102 and 106.
            PageClient objPage = PageClient.SignIn("uid=3&exch=2,3");
            Assert.Equal(new List<string> { "102", "106" }, objPage.Schemes());

            // The tab click carries the previous profile's id and name, hdnModProfile "M" and the
            // new order "108,101". The page therefore saves the old profile before it shows
            // profile 7.
            objPage.PostBack("aProf2", "", "hdnPrevProfId", objPage.Hidden("hdnProfileId"), "hdnPrevProfName", "Growth",
                "hdnProfileId", "7", "hdnProfName", "Income", "hdnModProfile", "M", "hdnSchemes", "108,101");

            Assert.Equal(new List<string> { "103", "105" }, objPage.Schemes());
            Assert.Contains("User Profile saved successfully!", objPage.Html);
            // A fresh GET shows 108 and then 101, so the save was stored in the posted order.
            objPage.Open();
            Assert.Equal(new List<string> { "108", "101" }, objPage.Schemes());
        }

        [Fact]
        public void SaveProfileShowsTheCurrentProfileAgain()
        {
            PageClient objPage = PageClient.SignIn("uid=1&exch=1,2,3");

            // Posting Save Profile with hdnProfileId 2 shows profile 2's schemes again.
            objPage.PostBack("btnSaveProfile", "", "btnSaveProfile", "Save Profile", "hdnProfileId", "2");

            Assert.Equal(new List<string> { "104", "105" }, objPage.Schemes());
            Assert.Contains("btn_delete_enabled.gif", objPage.Row("105"));
        }

        [Fact]
        public void RemoveTakesTheSchemeOutOfTheProfileShown()
        {
            PageClient objPage = PageClient.SignIn("uid=2&exch=1,2");
            // The delete link passes scheme code 105 and '1' to DelScheme; &#39; is the
            // HTML-encoded quote.
            Assert.Contains("return DelScheme(&#39;105&#39;,&#39;1&#39;);", objPage.Row("105"));

            // The event target DelScheme with argument 105 triggers the removal on the server.
            objPage.PostBack("DelScheme", "105");

            Assert.Equal(new List<string> { "101", "106" }, objPage.Schemes());
            Assert.Contains("alert('Scheme removed from the profile');", objPage.Html);
            // Reopening still shows two schemes, so the removal was stored in the database.
            objPage.Open();
            Assert.Equal(new List<string> { "101", "106" }, objPage.Schemes());
        }
    }
}
