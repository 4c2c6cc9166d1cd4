using System;
using System.Data;
using System.Linq;

namespace FT.MutualFundBL
{
    public static class MFManager
    {
        #region Public Methods

        /// <summary>
        /// Rows of the exchange master that the user may use: all of them on the admin site, else
        /// those whose nExchangeId is in the user's comma separated list.
        /// </summary>
        public static DataTable GetAllowedExchange(DataTable dtExchangeMaster, string strExchanges, bool bIsAdminUser)
        {
            if (bIsAdminUser)
                return dtExchangeMaster.Copy();

            string[] arrExchanges = (strExchanges ?? string.Empty).Split(',').Select(strExch => strExch.Trim()).ToArray();
            DataTable dtAllowed = dtExchangeMaster.Clone();
            foreach (DataRow drExchange in dtExchangeMaster.Rows)
            {
                if (arrExchanges.Contains(Convert.ToString(drExchange["nExchangeId"])))
                    dtAllowed.ImportRow(drExchange);
            }
            return dtAllowed;
        }

        /// <summary>
        /// True when any of the exchanges trades in exchange mode.
        /// </summary>
        public static bool IsExchangeModeAllowed(DataTable dtExchanges)
        {
            return dtExchanges.Rows.Cast<DataRow>().Any(drExchange => Convert.ToString(drExchange["IsExchangeMode"]) == "Y");
        }

        #endregion
    }
}
