namespace Shark
{
    /// <summary>
    /// The cut-scene event that shows the main player's wing: StoryManager hands it the wing's event,
    /// bind point and animation folder under a key, for the sequence to play (the stand-in engine
    /// plays no sequence, so they are not kept).
    /// </summary>
    public class USGameSetWing : USEventBase
    {
        public void ProcessFireEvent(string key, string eventName, string bindPoint, string animPath)
        {
        }
    }
}
