/// <summary>
/// Enumerates scene-change kinds; GuildActiveTransmit is the only one, valued 0.
/// </summary>
public enum ChangeSenceType
{
    GuildActiveTransmit = 0,
}
