/*
 * Reads boolean site flags from appSettings on every access. Convert.ToBoolean turns a missing key
 * into false and throws on any text other than true or false, in any letter case.
 */
using System;
using System.Configuration;

namespace FT
{
    /// <summary>
    /// Site-wide settings from the appSettings of Web.config.
    /// </summary>
    public static class GenericConfigManager
    {
        #region Properties

        public static bool IsAdminUser
        {
            get { return Convert.ToBoolean(ConfigurationManager.AppSettings["IsAdminUser"]); }
        }

        public static bool EXCEPTION_STACKTRACE_STATUS
        {
            get { return Convert.ToBoolean(ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"]); }
        }

        #endregion
    }
}
