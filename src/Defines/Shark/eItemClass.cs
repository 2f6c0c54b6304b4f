namespace Shark
{
    public enum eItemClass
    {
        EIC_OTHER = 0,
    }
}
