namespace Shark
{
    public enum EActivityID
    {
        OnLineTimeGift = 0,
    }
}
