/// <summary>
/// General effect type ids as int constants; IntegralStrong is 0.
/// </summary>
public static class GeneralEffectType
{
    public const int IntegralStrong = 0;
}
