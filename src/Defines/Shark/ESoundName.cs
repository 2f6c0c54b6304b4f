namespace Shark
{
    public enum ESoundName
    {
        UI_Tab = 0,
        UI_Equip_Compose = 1,
    }
}
