using System;

namespace FT.MutualFundBL
{
    /// <summary>
    /// Bits of the MF_MW_TRANSACTIONTYPE_ALLOWED setting.
    /// </summary>
    [Flags]
    public enum TransTypeAllowed
    {
        Purchase = 1,
        Redeem = 2,
        SIP = 4,
        InternalTransferIn = 8
    }
}
