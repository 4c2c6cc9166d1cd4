/*
 * Serves master tables from the ASP.NET application cache. On a miss it reads the whole table from
 * the MF database and caches it under the caller's key.
 */
using System;
using System.Data;
using System.Web;
using Npgsql;
using FT.MutualFundBL;

namespace FT
{
    public static class CacheManager
    {
        #region Public Methods

        /// <summary>
        /// Master table from the application cache; loaded from the table of the same name as the
        /// MFMasterTables id on first use.
        /// </summary>
        public static DataTable GetMFMasterFromCache(int nMasterId, string strCacheKey)
        {
            // A missing key and a cached value that is not a DataTable both count as a miss.
            DataTable dtMaster = HttpRuntime.Cache[strCacheKey] as DataTable;
            if (dtMaster == null)
            {
                dtMaster = new DataTable(strCacheKey);
                try
                {
                    // The table name is the enum member's name; for example, id 2 runs SELECT *
                    // FROM MFExchangeMaster.
                    using (NpgsqlDataAdapter daMaster = new NpgsqlDataAdapter("SELECT * FROM " + (MFMasterTables)nMasterId, MFConfigManager.MFConString))
                    {
                        daMaster.Fill(dtMaster);
                    }
                    // The table is cached only after a successful fill, so a failed load is
                    // retried on the next call.
                    HttpRuntime.Cache.Insert(strCacheKey, dtMaster);
                }
                catch (Exception ex)
                {
                    ErrorLog.WriteLog("CacheManager", "GetMFMasterFromCache", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
                }
            }
            // After a failure the uncached, possibly empty table is returned, so callers get no
            // rows instead of an exception.
            return dtMaster;
        }

        #endregion
    }
}
