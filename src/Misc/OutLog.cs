using UnityEngine;

/// <summary>
/// A log line of one kind (OutLogType, or a number the caller picks): the kind and the parts of the
/// message, written to the engine's log.
/// </summary>
public static class OutLog
{
    public static void Log(int nType, params object[] args)
    {
        Debug.Log("[" + nType + "] " + string.Join(" ", args));
    }
}
