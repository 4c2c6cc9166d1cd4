/*
 * Keeps the signed-in user in the ASP.NET session under one key, and builds URL-encoded query
 * strings from name/value collections.
 */
using System.Collections.Specialized;
using System.Linq;
using System.Web;

namespace FT
{
    public static class SessionManager
    {
        #region Variable Declarations

        private const string strLoggedinUserKey = "LoggedinUser";

        #endregion

        #region Public Methods

        public static LoggedinUser GetLoggedinUser
        {
            // The "as" cast gives null when no user is stored or another type sits under the key,
            // so callers must handle null.
            get { return HttpContext.Current.Session[strLoggedinUserKey] as LoggedinUser; }
            set { HttpContext.Current.Session[strLoggedinUserKey] = value; }
        }

        public static string GetQueryString(NameValueCollection nvcQuery)
        {
            // Keys and values are both encoded; for example, a key "a" with the value "x y" gives
            // "a=x+y".
            return string.Join("&", nvcQuery.AllKeys.Select(strKey => HttpUtility.UrlEncode(strKey) + "=" + HttpUtility.UrlEncode(nvcQuery[strKey])));
        }

        #endregion
    }
}
