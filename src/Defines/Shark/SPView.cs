/*
 * SPView values numbered 0 to 4, from the skill views to SV_Fangan_S1.
 */
namespace Shark
{
    public enum SPView
    {
        SV_SyncSourceSkill = 0,
        SV_SpriteSkill = 1,
        SV_SealSkill = 2,
        SV_Ultra = 3,
        SV_Fangan_S1 = 4,
    }
}
