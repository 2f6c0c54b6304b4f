/// <summary>
/// Item quality colors; None, at 0, is the only member.
/// </summary>
public enum ItemQulityColor
{
    None = 0,
}
