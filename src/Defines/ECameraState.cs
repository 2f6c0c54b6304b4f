/// <summary>
/// Lists six camera states, numbered 0 to 5 in declaration order.
/// </summary>
public enum ECameraState
{
    RETURHOME = 0,
    AUTO_IN_PATH = 1,
    AUTO_NEED_NOT_MOVE = 2,
    OPERATION = 3,
    AUTO_WAITING = 4,
    AUTO_MANUAL_END = 5,
}
