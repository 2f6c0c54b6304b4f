namespace Shark
{
    public enum eFunctionOpen
    {
        FUNCTIONOPEN_CUILIAN = 0,
    }
}
