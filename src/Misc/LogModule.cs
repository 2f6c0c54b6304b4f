using UnityEngine;

/// <summary>
/// The game's log by level: debug, warning and error go to the engine's log. Arguments, when given,
/// are formatted into the message; a message without arguments is written as it is.
/// </summary>
public static class LogModule
{
    public static void DebugLog(string message, params object[] args)
    {
        Debug.Log(Format(message, args));
    }

    public static void WarningLog(string message, params object[] args)
    {
        Debug.LogWarning(Format(message, args));
    }

    public static void ErrorLog(string message, params object[] args)
    {
        Debug.LogError(Format(message, args));
    }

    private static string Format(string message, object[] args)
    {
        if (args == null || args.Length == 0)
        {
            return message;
        }
        return string.Format(message, args);
    }
}
