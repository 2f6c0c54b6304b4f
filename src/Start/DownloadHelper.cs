using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Downloads from the CDN.
/// </summary>
public class DownloadHelper
{
    /// <summary>
    /// Fetches strURL (a path starting with "/") from the first CDN, and from the second if the
    /// first fails. onDone gets the last request made, so its error says whether both failed.
    /// </summary>
    public static IEnumerator GetCDNWWW(string strURL, Action<WWW> onDone)
    {
        string strFullURL = URLConfig.Instance.GetURLCDN(strURL);
        WWW www = new WWW(strFullURL);
        yield return www;
        if (!string.IsNullOrEmpty(www.error))
        {
            Debug.LogError(strFullURL + ": " + www.error);
            www = new WWW(URLConfig.Instance.GetURLCDNSec(strURL));
            yield return www;
        }
        onDone(www);
    }
}
