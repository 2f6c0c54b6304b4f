/// <summary>
/// Reasons a skill opens; only Normal, value 0, is defined.
/// </summary>
public enum SkillOpenReason
{
    Normal = 0,
}
