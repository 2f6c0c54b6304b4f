namespace Shark
{
    public enum ESoundEffectID
    {
        EID_SellItem = 0,
    }
}
