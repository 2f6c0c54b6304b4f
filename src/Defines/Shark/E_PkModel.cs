namespace Shark
{
    public enum E_PkModel
    {
        Peace = 0,
        Force = 1,
        All = 2,
    }
}
