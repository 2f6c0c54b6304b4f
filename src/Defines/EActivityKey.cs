/// <summary>
/// Plain int activity key constants, usable as ints without casting; GameActivityType is 0.
/// </summary>
public static class EActivityKey
{
    public const int GameActivityType = 0;
}
