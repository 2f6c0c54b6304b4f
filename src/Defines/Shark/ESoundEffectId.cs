namespace Shark
{
    public enum ESoundEffectId
    {
        ButtonClick = 0,
    }
}
