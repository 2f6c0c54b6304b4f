namespace Shark
{
    /// <summary>
    /// Mouse buttons by the number the engine's Input takes.
    /// </summary>
    public enum tMouseButton
    {
        eLeft = 0,
    }
}
