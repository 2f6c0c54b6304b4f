// Stands in for the push-notification SDK bridge (push tags, and the device helpers it carries:
// clipboard, restart). This stand-in answers as a device without that SDK: nothing is sent or done.
using System.Collections.Generic;

public class PushNotificationConnector
{
    public static void SetTags(List<string> tags)
    {
    }

    public static void CopyTextToClipboard(string text)
    {
    }

    public static void restartApp()
    {
    }
}
