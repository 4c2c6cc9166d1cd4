namespace FT
{
    public static class ResourceManager
    {
        #region Public Methods

        /// <summary>
        /// Display name for the current culture; the site has only its default culture, whose
        /// names are the given ones.
        /// </summary>
        public static string GetCultureSpecificNames(string strName)
        {
            return strName;
        }

        #endregion
    }
}
