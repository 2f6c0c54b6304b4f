/// <summary>
/// Declares an empty ComponentBase subclass with no fields or behavior.
/// </summary>
public class GuildDinnerUI : ComponentBase {
}
