/*
 * Builds resource and server-list URLs from a CDN base address, a platform path prefix and a file
 * path. The prefix starts as "/Formal". RefixURL appends one segment chosen from the channel id
 * that ChanConnector reports. Ids it does not list fall back to GetSpecialQudao, which also
 * derives an id from the package name. GetURLCDN and GetURLCDNSec join base, prefix and path,
 * while the server-list helpers use fixed prefixes instead. A single instance is created when the
 * class loads and is exposed through Instance.
 */
using System;
using UnityEngine;
using ProtoBuf;

// 统一定义与url相关的资源路径和显示信息等
public class URLConfig
{
    private static readonly URLConfig m_sInstance = new URLConfig();
    public static URLConfig Instance { get { return m_sInstance; } }
    // Both CDN addresses come from the setting GAME_CDN_URL, by default the stand-in CDN on this
    // machine.
    private static readonly string m_CDNURL_1 = Environment.GetEnvironmentVariable("GAME_CDN_URL") ?? "http://127.0.0.1:17080/";
    /// <summary>
    /// The second base equals the first, so GetURLCDNSec returns the same string as GetURLCDN.
    /// </summary>
    private static readonly string m_CDNURL_2 = m_CDNURL_1;
    // The host of the game's web services (account list, device activation, notices) comes from
    // the setting GAME_API_HOST, by default this machine.
    public static readonly string ApiHost = Environment.GetEnvironmentVariable("GAME_API_HOST") ?? "127.0.0.1";
    /// <summary>
    /// Path appended after a prefix, giving for example "/Formal/hun/ServerList.txt" in
    /// GetSecServerListURL.
    /// </summary>
    private string m_ServerListURL = "/ServerList.txt";
    public string SvrLstURL { get { return m_ServerListURL; } }
    private string m_NoticesURL = "/PlacardInfo.txt";
    public string NoticesURL { get { return m_NoticesURL; } }
    private string m_prefixPlatform = "";

    public URLConfig()
    {
        // Every URL built from this prefix starts with "/Formal" until RefixURL appends a channel
        // segment.
        m_prefixPlatform = "/Formal";
    }

    public void RefixURL()
    {
        Debug.LogError(" in vedio s");
        // Each call appends another segment to the prefix, so it must run only once; a second call
        // with channel "201" would give "/Formal/toufang/toufang".
        if (ChanConnector.GetChannelId().Equals("202") || ChanConnector.GetChannelId().Equals("204"))
        {
            // Example: channel "202" turns the prefix into "/Formal/tunxing", so
            // GetURLCDN("/a.txt") yields the base followed by "/Formal/tunxing/a.txt".
            m_prefixPlatform += "/tunxing";
        }
        else if (ChanConnector.GetChannelId().Equals("201"))
        {
            m_prefixPlatform += "/toufang";
        }
        else if (ChanConnector.GetChannelId().Equals("114")
            || ChanConnector.GetChannelId().Equals("19")
            || ChanConnector.GetChannelId().Equals("20")
            || ChanConnector.GetChannelId().Equals("23")
            || ChanConnector.GetChannelId().Equals("31")
            || ChanConnector.GetChannelId().Equals("32")
            || ChanConnector.GetChannelId().Equals("34")
            || ChanConnector.GetChannelId().Equals("51")
            || ChanConnector.GetChannelId().Equals("203")
            || ChanConnector.GetChannelId().Equals("205"))
        {
            m_prefixPlatform += "/yinghe";
        }
        else if (ChanConnector.GetChannelId().Equals("301"))
        {
            m_prefixPlatform += "/qiyu";
        }
        else if (ChanConnector.GetChannelId().Equals("300"))
        {
            m_prefixPlatform += "/zendelor";
        }
        else if (ChanConnector.GetChannelId().Equals("310"))
        {
            m_prefixPlatform += "/galvelio";
        }
        else if (ChanConnector.GetChannelId().Equals("1000"))
        {
            m_prefixPlatform += "/lanrelio";
        }
        else
        {
            // Reached only for channel ids not listed above; the segment then depends on the
            // package name as well.
            m_prefixPlatform += GetSpecialQudao();
        }
    }

    //根据 packagename 获取渠道Id
    private string GetChannelIdByName()
    {
        // Package names are matched exactly; any package not listed yields "6".
        switch (ChanConnector.GetPackageName())
        {
            case "com.obtelix.ixlavo.mi":
                return "17";
            case "com.tencent.tmgp.obtelix.ixlavo":
                // This one package maps to "204" or "51" depending on whether ChanConnector
                // reports the YSDK channel.
                if (ChanConnector.IsYSDKChannel())
                    return "204";
                else
                    return "51";
            case "com.obtelix.ixlavo.mz":
                return "31";
            case "com.obtelix.ixlavo.qihoo":
                return "16";
            case "com.obtelix.ixlavo.aligames":
                return "10";
            case "com.obtelix.ixlavo.huawei":
                return "114";
            case "com.obtelix.ixlavo.vivo":
                return "20";
            case "com.obtelix.ixlavo.baidu":
                return "12";
            case "com.obtelix.ixlavo.lenovo":
                return "23";
            case "com.obtelix.ixlavo.am":
                return "34";
            case "com.obtelix.ixlavo.nearme.gamecenter":
                return "19";
            case "com.obtelix.ixlavo.coolpad":
                return "32";
            case "com.obtelix.ixlavo.nubia":
                return "3";
            case "com.obtelix.ixlavo.iqiyi":
                return "49";
            case "com.obtelix.ixlavo.yuewen":
                return "120";
            case "com.obtelix.ixlavo.samsung":
                return "91";
            case "com.obtelix.ixlavo.papa":
                return "58";
            case "com.obtelix.ixlavo.m4399":
                return "18";
            case "com.obtelix.ixlavo.bilibili":
                return "132";
            case "com.tencent.tmgp.obtelix.ixlavo1":
                return "203";
            case "com.tencent.tmgp.obtelix.ixlavo2":
                return "205";

            case "com.obtelix.ixlavo.chujian200":
                return "200";
            case "com.obtelix.ixlavo.chujian201":
                return "201";
            case "com.obtelix.ixlavo.chujian202":
                return "202";
            default:
                return "6";
        }
    }

    //获取特殊渠道特殊路径
    public string GetSpecialQudao()
    {
        var ID = GetChannelIdByName();


        // The package-derived id is checked for "202" and "201", while "204" and the list below
        // are read from the channel id.
        if (ID.Equals("202") || ChanConnector.GetChannelId().Equals("204"))
        {
            return "/tunxing";
        }
        else if (ID.Equals("201"))
        {
            // A package-derived "201" gives "/ios" here, while channel id "201" in RefixURL gives
            // "/toufang".
            return "/ios";
        }
        else if (ChanConnector.GetChannelId().Equals("114")
            || ChanConnector.GetChannelId().Equals("19")
            || ChanConnector.GetChannelId().Equals("20")
            || ChanConnector.GetChannelId().Equals("23")
            || ChanConnector.GetChannelId().Equals("31")
            || ChanConnector.GetChannelId().Equals("32")
            || ChanConnector.GetChannelId().Equals("34")
            || ChanConnector.GetChannelId().Equals("51")
            || ChanConnector.GetChannelId().Equals("203")
            || ChanConnector.GetChannelId().Equals("205")
            )
        {
            return "/yinghe";
        }
        else
        {//hun
            // Every other combination falls back to "/hun".
            return "/hun";
        }
    }

    //获取热更备服服务器列表路径
    public string GetSecServerListURL()
    {
        var str = "";
        // Picks the opposite line: a prefix containing "hun" gets the yinghe list and all others
        // get the hun list; for example "/Formal/tunxing" gets "/Formal/hun/ServerList.txt".
        if (m_prefixPlatform.Contains("hun"))
        {
            str = m_CDNURL_1 + "/Formal/yinghe" + m_ServerListURL;
        }
        else
        {
            str = m_CDNURL_1 + "/Formal/hun" + m_ServerListURL;
        }

        return str;
    }
    //获取星魂热更服服务器列表路径
    public string GetXingHunServerListURL()
    {
        // Ignores the platform prefix and uses the fixed xinghun path.
        return m_CDNURL_1 + "/Formal/xinghun" + m_ServerListURL;
    }
    //CDN路径
    public string GetURLCDN(string strURL)
    {
        // No separator is inserted, so strURL needs a leading "/", as SvrLstURL and NoticesURL
        // have.
        return m_CDNURL_1 + m_prefixPlatform + strURL;
    }
    public string GetURLCDNSec(string strURL)
    {
        return m_CDNURL_2 + m_prefixPlatform + strURL;
    }
}
