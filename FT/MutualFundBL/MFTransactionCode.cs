/*
 * Transaction codes; Buy is the only one, with value 1.
 */
namespace FT.MutualFundBL
{
    public enum MFTransactionCode
    {
        Buy = 1
    }
}
