/*
 * Lists two equip effect range keys, EffectMaxRange 0 and EffectLegendMin 1.
 */
namespace Shark
{
    public enum EM_EquipEffectValueRange
    {
        EffectMaxRange = 0,
        EffectLegendMin = 1,
    }
}
