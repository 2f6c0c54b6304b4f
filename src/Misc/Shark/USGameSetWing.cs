using System.Collections.Generic;

namespace Shark
{
    /// <summary>
    /// The cut-scene event that shows the main player's wing: StoryManager hands it the wing's event,
    /// bind point and animation folder under a key, which it keeps for the sequence to play.
    /// </summary>
    public class USGameSetWing : USEventBase
    {
        public class FireEventData
        {
            public string EventName;
            public string BindPoint;
            public string AnimPath;
        }

        private Dictionary<string, FireEventData> m_FireEvents = new Dictionary<string, FireEventData>();

        public void ProcessFireEvent(string key, string eventName, string bindPoint, string animPath)
        {
            FireEventData data = new FireEventData();
            data.EventName = eventName;
            data.BindPoint = bindPoint;
            data.AnimPath = animPath;
            m_FireEvents[key] = data;
        }
    }
}
