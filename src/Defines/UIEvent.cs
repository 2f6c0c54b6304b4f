/// <summary>
/// UI events that enable and disable UI, with ids 10100 and 10101.
/// </summary>
public enum UIEvent
{
    ENABLE_UI = 10100,
    DISABLE_UI = 10101,
}
