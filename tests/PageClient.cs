using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web;

namespace Tests
{
    /// <summary>
    /// A browser session on the served Market Watch: signs in through the stand-in and posts back
    /// with the fields that the page gave.
    /// </summary>
    public class PageClient
    {
        public const string strConnString = "Host=127.0.0.1;Port=5432;Database=mf;Username=mf;Password=mf";
        private const string strBaseUrl = "http://127.0.0.1:8080/";
        private readonly HttpClient objClient = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() }) { Timeout = TimeSpan.FromSeconds(120) };

        public string Html { get; private set; }

        public static PageClient SignIn(string strQuery)
        {
            PageClient objPage = new PageClient();
            objPage.Html = objPage.objClient.GetStringAsync(strBaseUrl + "stubs/SignIn.aspx?" + strQuery).Result;
            return objPage;
        }

        public string Open()
        {
            return Html = objClient.GetStringAsync(strBaseUrl + "src/frmMarketWatch.aspx").Result;
        }

        /// <summary>
        /// Posts the form as a browser does, with the event target and the fields given as name, value pairs.
        /// </summary>
        public string PostBack(string strTarget, string strArgument, params string[] arrFields)
        {
            Dictionary<string, string> dicForm = HiddenFields();
            foreach (Match mSelect in Regex.Matches(Html, "<select name=\"([^\"]*)\".*?<option selected=\"selected\" value=\"([^\"]*)\"", RegexOptions.Singleline))
                dicForm[mSelect.Groups[1].Value] = mSelect.Groups[2].Value;
            dicForm["__EVENTTARGET"] = strTarget;
            dicForm["__EVENTARGUMENT"] = strArgument;
            for (int i = 0; i < arrFields.Length; i += 2)
                dicForm[arrFields[i]] = arrFields[i + 1];
            HttpResponseMessage objResponse = objClient.PostAsync(strBaseUrl + "src/frmMarketWatch.aspx", new FormUrlEncodedContent(dicForm)).Result;
            return Html = objResponse.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result;
        }

        public string Hidden(string strName)
        {
            return HiddenFields()[strName];
        }

        /// <summary>
        /// Scheme codes of the grid's rows, in order.
        /// </summary>
        public List<string> Schemes()
        {
            return Regex.Matches(Html, "<tr id=\"gvSchemelst_\\|\\d+\\|(\\d+)\"").Cast<Match>().Select(m => m.Groups[1].Value).ToList();
        }

        /// <summary>
        /// The row of a scheme, up to the next row.
        /// </summary>
        public string Row(string strSchemeCode)
        {
            return Regex.Match(Html, "<tr id=\"gvSchemelst_\\|\\d+\\|" + strSchemeCode + "\".*?</tr>", RegexOptions.Singleline).Value;
        }

        /// <summary>
        /// The header cell of a column id.
        /// </summary>
        public string Header(string strColId)
        {
            return Regex.Match(Html, "<th id=\"gvSchemelst_Hdr1_" + strColId + "_[^>]*>[^<]*</th>").Value;
        }

        private Dictionary<string, string> HiddenFields()
        {
            return Regex.Matches(Html, "<input type=\"hidden\"[^>]*>").Cast<Match>().ToDictionary(m => Attribute(m.Value, "name"), m => Attribute(m.Value, "value"));
        }

        private static string Attribute(string strTag, string strName)
        {
            return HttpUtility.HtmlDecode(Regex.Match(strTag, " " + strName + "=\"([^\"]*)\"").Groups[1].Value);
        }
    }
}
