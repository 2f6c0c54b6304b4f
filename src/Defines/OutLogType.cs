/// <summary>
/// Holds the integer log-type code TouchEvent, fixed at 0.
/// </summary>
public static class OutLogType
{
    public const int TouchEvent = 0;
}
