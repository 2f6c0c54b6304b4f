// Stands in for the channel SDK bridge (sign-in, payment and reporting of the store channel the
// package was built for). This stand-in answers as a device without a channel SDK: no channel, no
// package name, nothing paid; reports to the channel go nowhere. Asked to sign in, it signs in this
// machine's local account (made once and kept in PlayerPrefs) and answers, as the native SDK does,
// with a message to the game's object SDKCallBack on the next frame.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

public class ChanConnector
{
    private const string AccountKey = "ChanConnector.LocalAccount";

    public enum EYSDKLoginType
    {
        ELoginType_QQ = 1,
        ELoginType_WeiXin = 2,
    }

    /// <summary>
    /// Set by the game as its sign-in succeeds or fails; a logout clears it.
    /// </summary>
    public static bool s_IsLogined = false;

    // ---- what the channel is ----

    public static string GetChannelId()
    {
        return string.Empty;
    }

    public static string GetChannelName()
    {
        return string.Empty;
    }

    public static string GetPackageName()
    {
        return string.Empty;
    }

    public static string GetPlatformCnName()
    {
        return string.Empty;
    }

    public static string GetPlatformEnName()
    {
        return string.Empty;
    }

    /// <summary>
    /// -1, the game's own "no channel" value of the account data.
    /// </summary>
    public static int GetPlatformId()
    {
        return -1;
    }

    public static bool IsYSDKChannel()
    {
        return false;
    }

    public static bool IsFromOppoGameCenter()
    {
        return false;
    }

    public static string getChannelData()
    {
        return string.Empty;
    }

    public static string getGameId()
    {
        return string.Empty;
    }

    public static string getGameKey()
    {
        return string.Empty;
    }

    // ---- sign-in: the local account, answered as OnLoginSuccess with the account as userId ----

    public static void StartLogin()
    {
        string account = PlayerPrefs.GetString(AccountKey);
        if (account.Length == 0)
        {
            account = System.Guid.NewGuid().ToString("N");
            PlayerPrefs.SetString(AccountKey, account);
        }
        string json = JsonSerializer.Serialize(new Dictionary<string, string> { { "userId", account }, { "userName", account } });
        PlayerLoop.AtFrameStart(() =>
        {
            Messages.Send(GameObject.Find("SDKCallBack"), "OnLoginSuccess", json, true);
            return true;
        });
    }

    public static void ysdkStartLogin(EYSDKLoginType loginType)
    {
    }

    public static void ManualLogout()
    {
        s_IsLogined = false;
    }

    public static void ShowUserCenter()
    {
    }

    // ---- payment: nothing is ever charged ----

    public static void Pay(string goodsName, int goodsId, int quantity, int price, string goodsAttachInfo,
        int gameUserMoney, string gameRoleId, int gameRoleLevel, string gameRoleName,
        string partition, string partitionName, string gamePublicRoleInfo)
    {
    }

    public static void RemovePaymentRecord(string orderId)
    {
    }

    public static void BatchPaymentVerify()
    {
    }

    public static void YSDKSetOrderId(string orderId)
    {
    }

    public static void RequestOppoVipInfo()
    {
    }

    public static void SubmitGiftCode(string code)
    {
    }

    // ---- pages of the channel and sharing ----

    public static void YSDKPerformFeature(string feature)
    {
    }

    public static void LaunchOppoForum()
    {
    }

    public static void LaunchOppoGameCenter()
    {
    }

    public static void LaunchVivoForum()
    {
    }

    public static void ShareImage(string imagePath, string roleName)
    {
    }

    // ---- reports to the channel ----

    public static void onFinishLoaded(long loadMilliseconds)
    {
    }

    public static void onLoginSuccess(string account)
    {
    }

    public static void onSelectServer(int serverId, string serverName, string roleId, string roleName, int roleLevel)
    {
    }

    public static void onSelectRole(long roleGuid, string roleName, long time, int serverId, string serverName)
    {
    }

    public static void onBeginPlay(string roleGuid, string roleName, string roleLevel, string account, int serverId, string serverName)
    {
    }

    public static void onLevelUp(string roleGuid, string roleName, string roleLevel, long time)
    {
    }

    public static void setAccountInfo(string account, string accountName, string roleGuid, string roleName, int roleLevel,
        int vipLevel, int money, string serverId)
    {
    }
}
