/*
 * Numbers two main tabs: strengthen 0 and refine 1.
 */
namespace Shark
{
    public enum EEquipTongBaoMainTab
    {
        equipSrengthen = 0,
        equipRefine = 1,
    }
}
