public enum UIEvent
{
    ENABLE_UI = 0,
    DISABLE_UI = 1,
}
