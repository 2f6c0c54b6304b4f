using System.Collections.Generic;

/// <summary>
/// Texts of the update screen. They are shown before the tables and the string dictionary are
/// read, so they live here rather than in a table.
/// </summary>
public class UpdateTips
{
    private static readonly Dictionary<int, string> m_dicTips = new Dictionary<int, string>()
    {
        { 10, "Checking the resource version..." },
        { 11, "Could not check the resource version. Please check your network and restart." },
        { 12, "Downloading updated resources..." },
        { 13, "Could not download the update. Please check your network and restart." },
        { 20, "Fetching the server list..." },
        { 22, "Could not fetch the server list. Please check your network and restart." },
        { 23, "Loading resources..." },
    };

    /// <summary>
    /// An id without a text gives an empty string.
    /// </summary>
    public static string GetTipByID(int nId)
    {
        string strTip;
        if (m_dicTips.TryGetValue(nId, out strTip))
        {
            return strTip;
        }
        return string.Empty;
    }
}
