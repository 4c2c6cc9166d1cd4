using System;

namespace FT
{
    /// <summary>
    /// Writes errors to the standard error of the hosting process (the server's log).
    /// </summary>
    public static class ErrorLog
    {
        #region Public Methods

        public static void WriteLog(string strSource, string strMethod, bool bStackTraceStatus, Exception ex)
        {
            WriteLog(strSource, strMethod, bStackTraceStatus ? ex.ToString() : ex.Message);
        }

        public static void WriteLog(string strSource, string strMethod, string strMessage)
        {
            Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1}.{2}: {3}", DateTime.Now, strSource, strMethod, strMessage);
        }

        #endregion
    }
}
