namespace Shark
{
    public enum ECompoundType
    {
        // a compound type is Tab_ItemCompoundType's Page: the ticket compound lists page 1
        // (MenPiaoCompoundPanel), the gem compound page 2 (NormalCompoundPanel)
        ECOMPOUND_TYPE_EMERALD = 1,
        ECOMPOUND_TYPE_DIAMOND = 2,
        ECOMPOUND_TYPE_LIFEEQUIP = 0,
        EOPEN_ACT = 3,
        ECOMPOUND_LEGENDEQUIP = 4,
        ECOMPOUND_XINGHUN = 5,
        ECOMPOUND_TYPE_PRESTIGE = 6,
    }
}
