namespace Shark
{
    public enum ECompoundType
    {
        ECOMPOUND_TYPE_EMERALD = 0,
        ECOMPOUND_TYPE_DIAMOND = 1,
        ECOMPOUND_TYPE_LIFEEQUIP = 2,
        EOPEN_ACT = 3,
        ECOMPOUND_LEGENDEQUIP = 4,
        ECOMPOUND_XINGHUN = 5,
        ECOMPOUND_TYPE_PRESTIGE = 6,
    }
}
