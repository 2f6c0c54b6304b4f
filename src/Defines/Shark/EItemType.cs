/*
 * Declares one item type, BenYuan, at value 0.
 */
namespace Shark
{
    public enum EItemType
    {
        BenYuan = 0,
    }
}
