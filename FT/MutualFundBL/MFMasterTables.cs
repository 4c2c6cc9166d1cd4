namespace FT.MutualFundBL
{
    /// <summary>
    /// Master tables served by CacheManager; each name is also the name of its database table.
    /// </summary>
    public enum MFMasterTables
    {
        ColorCodeMW = 1,
        MFExchangeMaster = 2,
        MFMWColumns = 3
    }
}
