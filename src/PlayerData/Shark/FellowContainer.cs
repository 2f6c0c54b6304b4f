namespace Shark
{
    /// <summary>
    /// The main player's fellows (pets). PlayerData creates one at start-up; nothing reads it
    /// yet.
    /// </summary>
    public class FellowContainer
    {
    }
}
