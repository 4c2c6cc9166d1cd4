/*
 * Base page for the site's pages. It gives the images path, reads the signed-in user's inactive
 * flag from the session, and shows a message as a browser alert once the page has loaded.
 */
using System;
using System.Web;
using System.Web.UI;

namespace FT.FTWebControls
{
    /// <summary>
    /// Base of the site's pages.
    /// </summary>
    public class BasePage : Page
    {
        #region Properties

        public string IMAGESFolder
        {
            get { return "~/images/"; }
        }

        public bool IsInactiveUser
        {
            // Needs a user in the session: with none, GetLoggedinUser gives null and reading
            // IsInactive throws.
            get { return SessionManager.GetLoggedinUser.IsInactive; }
        }

        #endregion

        #region Public Methods

        public void ShowCustomizedErrorMessage(string strMessage, Page objPage, Type objType)
        {
            // JavaScriptStringEncode escapes quotes and line breaks so the text stays inside the
            // alert's string literal. Because the key "FTMessage" is fixed, a second call for the
            // same type in one response is ignored.
            objPage.ClientScript.RegisterStartupScript(objType, "FTMessage", "alert('" + HttpUtility.JavaScriptStringEncode(strMessage) + "');", true);
        }

        #endregion
    }
}
