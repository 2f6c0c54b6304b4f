namespace Shark
{
    /// <summary>
    /// What a function's unlock (Tab_FunctionBase.UnlockType) counts: the player's level or the
    /// small level.
    /// </summary>
    public enum FunctionLevelType
    {
        Normal = 0,
        MiniLevel = 1,
    }
}
