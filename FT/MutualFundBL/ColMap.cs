namespace FT.MutualFundBL
{
    /// <summary>
    /// Columns of the Market Watch: the value is the column id of the MFMWColumns master and of the
    /// templates, the name is the column of the scheme data that fills it.
    /// </summary>
    public enum ColMap
    {
        Action = 1,
        Transact = 2,
        SchName = 3,
        AMCName = 4,
        Plan = 5,
        Option = 6,
        NAVTrend = 7,
        NAVDate = 8,
        Code_Description = 9,
        ExchMdl = 10,
        ISIN = 11,
        SchCode = 12,
        MinPurchaseamt = 13,
        MaxPurchaseamt = 14,
        MinRedeemqty = 15,
        MaxRedeemqty = 16,
        SubPurAmt = 17,
        SchMinInit = 18,
        SchMinAdd = 19,
        CutoffTime = 20,
        Rating = 21,
        SchemeCode = 22,
        SchInvCode = 23,
        AMCSchCode = 24,
        OptionCode = 25,
        HdnExchCode = 26,
        IsPurchase = 27,
        IsRedeem = 28,
        IsSIP = 29,
        IsSWP = 30,
        IsSTP = 31,
        IsSWITCH = 32,
        IsTransferIn = 33
    }
}
