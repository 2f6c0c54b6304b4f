using UnityEngine;

namespace Shark
{
    /// <summary>
    /// The client's log of what the players in sight do (ClientLogType): each action goes to the
    /// engine's log.
    /// </summary>
    public static class ClientLogLogic
    {
        public static void AddLog(int nLogType)
        {
            Debug.Log("ClientLog: action " + nLogType);
        }
    }
}
