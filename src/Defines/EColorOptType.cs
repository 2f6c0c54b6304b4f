/// <summary>
/// Tells what a color operation changed: None, ColorChanged or IndexChanged.
/// </summary>
public enum EColorOptType
{
    None = 0,
    ColorChanged = 1,
    IndexChanged = 2,
}
