using System.Text.RegularExpressions;

namespace FT.MutualFundBL
{
    public static class MFCommonMethods
    {
        #region Public Methods

        /// <summary>
        /// Short form of an AMC name: "Mutual Fund" becomes "MF".
        /// </summary>
        public static string ConvertToShortAMCName(string strAMCName)
        {
            return Regex.Replace(strAMCName ?? string.Empty, @"\bMutual\s+Fund\b", "MF", RegexOptions.IgnoreCase).Trim();
        }

        #endregion
    }
}
