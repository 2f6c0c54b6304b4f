/*
 * String ids of global tips for level, compound item, material and equipment checks.
 */
namespace Shark
{
    public enum TipsGlobalConfigOfStrId
    {
        RequireLevelToOpen = 0,
        NotSelectedCompoundItem = 1,
        NotEnoughMaterial = 2,
        NotHavingConditionalEquip = 3,
    }
}
