using System.Collections.Generic;
using Games.GlobeDefine;

namespace Games.Events
{
    /// <summary>
    /// An event the main side hands to the hot-update layer through Game.Hotfix.ProcessEvent: its
    /// id and its int parameters, by position.
    /// </summary>
    public class GameEvent
    {
        public GameDefine_Globe.EVENT_DEFINE EventID;
        private List<int> m_IntParams = new List<int>();

        public GameEvent(GameDefine_Globe.EVENT_DEFINE eventId, params int[] intParams)
        {
            EventID = eventId;
            m_IntParams.AddRange(intParams);
        }

        /// <summary>
        /// A parameter the event does not carry reads as 0.
        /// </summary>
        public int GetIntParam(int nIndex)
        {
            if (nIndex < 0 || nIndex >= m_IntParams.Count)
            {
                return 0;
            }
            return m_IntParams[nIndex];
        }
    }
}
