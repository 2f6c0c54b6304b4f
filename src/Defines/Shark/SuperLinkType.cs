/*
 * Super link types; MasterShifu1 starts at 1, so 0 has no name.
 */
namespace Shark
{
    public enum SuperLinkType
    {
        MasterShifu1 = 1,
    }
}
