// Stands in for the WeChat share SDK bridge. This stand-in answers as a device without that SDK:
// nothing is shared.
public class WeiXinShareConnector
{
    /// <summary>
    /// scene 0 shares to a chat, 1 to the moments timeline.
    /// </summary>
    public static void sendLinkContent(int scene, string url, string title, string description)
    {
    }

    public static void sendImageContentToWeiXin(int scene, byte[] pngBytes)
    {
    }
}
