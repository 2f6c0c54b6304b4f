/// <summary>
/// Groups commerce dialog indexes; Dialog_CityExchange, at 0, is the only entry.
/// </summary>
public static class CommerceUI
{
    public enum DialogIdx
    {
        Dialog_CityExchange = 0,
    }
}
