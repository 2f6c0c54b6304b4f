/*
 * Equipment component slots: Head and Hand, numbered 0 and 1.
 */
namespace Shark
{
    public enum eEquipComponetType
    {
        Head = 0,
        Hand = 1,
    }
}
