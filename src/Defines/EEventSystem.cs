/// <summary>
/// Holds one event-system id, E_TIPS_CEVENT_MSGBOX, set explicitly to 10200.
/// </summary>
public enum EEventSystem
{
    E_TIPS_CEVENT_MSGBOX = 10200,
}
