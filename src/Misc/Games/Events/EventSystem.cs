using ixlavo.main;

namespace Games.Events
{
    /// <summary>
    /// Hands a game event to the hot-update layer's handler (Game.Hotfix.ProcessEvent). An event
    /// pushed before the handler is set goes nowhere.
    /// </summary>
    public class EventSystem
    {
        private static EventSystem s_Instance;

        public static EventSystem GetInstance()
        {
            if (s_Instance == null)
            {
                s_Instance = new EventSystem();
            }
            return s_Instance;
        }

        public void PushEvent(GameEvent _event)
        {
            if (Game.Hotfix.ProcessEvent != null)
            {
                Game.Hotfix.ProcessEvent(_event);
            }
        }
    }
}
