/// <summary>
/// Effect quality modes, numbered High 0, Mid 1 and Low 2.
/// </summary>
public enum EffectMode
{
    High = 0,
    Mid = 1,
    Low = 2,
}
