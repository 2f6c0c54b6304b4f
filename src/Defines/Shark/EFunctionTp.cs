/*
 * Lists two function kinds: EFT_Coin 0 and EFT_LvLiBao 1.
 */
namespace Shark
{
    public enum EFunctionTp
    {
        EFT_Coin = 0,
        EFT_LvLiBao = 1,
    }
}
