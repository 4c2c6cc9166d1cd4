/*
 * Operation ACL ids; Market_Watch_Transact is the only one, value 1.
 */
namespace FT.MutualFundBL
{
    public enum eMF_OP_ACL
    {
        Market_Watch_Transact = 1
    }
}
