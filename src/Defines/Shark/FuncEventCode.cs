namespace Shark
{
    public static class FuncEventCode
    {
        public const int NewItemItemGot = 0;
    }
}
