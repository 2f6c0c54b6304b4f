/*
 * Numbers five document buttons 0 to 4 by declaration order.
 */
namespace Shark
{
    public enum EDocumentButton
    {
        LingQuHigh = 0,
        Cancel = 1,
        ConfigRed = 2,
        Echange = 3,
        BtnClick = 4,
    }
}
