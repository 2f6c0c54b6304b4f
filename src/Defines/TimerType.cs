/// <summary>
/// Timer types: Timer is 0 and FRAME is 1.
/// </summary>
public enum TimerType
{
    Timer = 0,
    FRAME = 1,
}
