using System;
using System.Linq;

namespace FT
{
    public static class ACLManager
    {
        #region Public Methods

        /// <summary>
        /// True when the signed-in user's ACL list (comma separated ids) holds the given ACL.
        /// </summary>
        public static bool IsACLAllowed(int nACLId)
        {
            string strACLs = SessionManager.GetLoggedinUser.UserACLs ?? string.Empty;
            return strACLs.Split(',').Any(strACL => strACL.Trim() == Convert.ToString(nACLId));
        }

        #endregion
    }
}
