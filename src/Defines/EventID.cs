/// <summary>
/// Event ids in which four entries take their values from EEventType members by cast, so they equal
/// those event types; the rest are set explicitly in the 10000s.
/// </summary>
public enum EventID
{
    EG_COMPONENT_UPDATE = 10000,
    EG_SELECT_ALL_FALSE = (int)EEventType.OnEquipGhostItemSelect,
    EG_CUR_GHOST_UPDATE = (int)EEventType.OnEquipGhostItemClick,
    EG_BOTTOM_MONEY_UPDATE = (int)EEventType.REFRESH_MONEY_PANEL,
    EG_ON_LEVEL_UP_REQ = 10004,
    EG_CHECK_REDPOINT = 10005,
    EG_UPDATE_LEVELUP_REDPOINT = (int)EEventType.G_NewEquipGhostState,
}
