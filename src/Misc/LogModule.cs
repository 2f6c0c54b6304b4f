using UnityEngine;

/// <summary>
/// The game's log by level: debug, warning and error go to the engine's log. The message is written
/// as it is (callers pass no arguments).
/// </summary>
public static class LogModule
{
    public static void DebugLog(string message, params object[] args)
    {
        Debug.Log(message);
    }

    public static void WarningLog(string message, params object[] args)
    {
        Debug.LogWarning(message);
    }

    public static void ErrorLog(string message, params object[] args)
    {
        Debug.LogError(message);
    }
}
