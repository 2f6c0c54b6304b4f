/*
 * Typed game settings and login memory are mapped onto PlayerPrefs string entries, one entry per
 * property, with the key text equal to the property name. Private helpers turn ints, longs, floats
 * and bools into invariant-culture text on write and parse them back on read. They hand back the
 * caller's default whenever the entry is absent, empty or not parsable as that type. Nothing is
 * cached: every getter reads and parses the store again and every setter writes straight through.
 * Calls can therefore come in any order, and no two properties share a key.
 */
using System.Globalization;
using UnityEngine;

/// <summary>
/// The player's saved settings and login memory, each kept in the engine's PlayerPrefs under its
/// own name (PlayerPrefs writes at each change). Each value is kept as text, so one never saved
/// reads as its default.
/// </summary>
public static class PlayerPreferenceData
{
    //摇杆操作方式: 拖动方式隐藏摇杆(JoyStickSet 0), 点击方式一直显示(JoyStickSet 1)
    public enum JoyStickOper
    {
        /// <summary>
        /// Its value 0 is the same number that JoyStickSet returns when nothing valid has been
        /// saved.
        /// </summary>
        JSO_DragBg = 0,
    }

    //每项按字符串保存, 没有保存过的取默认值
    private static string GetString(string strKey, string strDefault)
    {
        // PlayerPrefs returns an empty string for a key that was never set, and the next line
        // treats that exactly like a stored empty string.
        string strValue = PlayerPrefs.GetString(strKey);
        // Because empty means absent, a stored empty string cannot be told apart from no value:
        // with a default of "abc", saving "" and reading back gives "abc". Every string property
        // below passes string.Empty as its default, so for them both cases read the same anyway.
        return string.IsNullOrEmpty(strValue) ? strDefault : strValue;
    }

    private static void SetString(string strKey, string strValue)
    {
        // A null value is written as an empty string, which the next read through GetString turns
        // back into the default.
        PlayerPrefs.SetString(strKey, strValue ?? string.Empty);
    }

    private static int GetInt(string strKey, int nDefault)
    {
        int nValue;
        // Invariant culture keeps parsing independent of the device locale. NumberStyles.Integer
        // accepts surrounding whitespace and a leading sign, so " -3 " reads as -3. Text with a
        // decimal point or letters fails the parse, as does a number outside the int range such as
        // "2147483648", and each of these yields nDefault.
        return int.TryParse(PlayerPrefs.GetString(strKey), NumberStyles.Integer, CultureInfo.InvariantCulture, out nValue) ? nValue : nDefault;
    }

    private static void SetInt(string strKey, int nValue)
    {
        // Written with the invariant culture so the text always has the form GetInt parses.
        PlayerPrefs.SetString(strKey, nValue.ToString(CultureInfo.InvariantCulture));
    }

    private static long GetLong(string strKey, long nDefault)
    {
        long nValue;
        // Same rules as GetInt but over the 64-bit range, so a stored "4294967296" reads back
        // intact where GetInt would fall back to its default.
        return long.TryParse(PlayerPrefs.GetString(strKey), NumberStyles.Integer, CultureInfo.InvariantCulture, out nValue) ? nValue : nDefault;
    }

    private static void SetLong(string strKey, long nValue)
    {
        PlayerPrefs.SetString(strKey, nValue.ToString(CultureInfo.InvariantCulture));
    }

    private static float GetFloat(string strKey, float fDefault)
    {
        float fValue;
        // NumberStyles.Float with the invariant culture expects '.' as the decimal separator, so
        // "0.5" reads as 0.5 on every device, while "0,5" fails and gives fDefault.
        return float.TryParse(PlayerPrefs.GetString(strKey), NumberStyles.Float, CultureInfo.InvariantCulture, out fValue) ? fValue : fDefault;
    }

    private static void SetFloat(string strKey, float fValue)
    {
        // The "R" format produces text that parses back to the identical float, so a value like
        // 0.3f survives a save and load without drifting through rounding.
        PlayerPrefs.SetString(strKey, fValue.ToString("R", CultureInfo.InvariantCulture));
    }

    private static bool GetBool(string strKey, bool bDefault)
    {
        // The default is passed down as 1 or 0, so an unsaved or unparsable entry returns bDefault
        // unchanged. Only a stored "1" reads true: "0", "2" or "-1" all read false, even when
        // bDefault is true.
        return GetInt(strKey, bDefault ? 1 : 0) == 1;
    }

    private static void SetBool(string strKey, bool bValue)
    {
        // Always writes "1" or "0", the only two texts GetBool maps back without loss.
        SetInt(strKey, bValue ? 1 : 0);
    }

    /// <summary>
    /// Every property from here on pairs a literal key with a default and goes through the typed
    /// helpers. Changing a key string leaves values saved under the old key unread, so they come
    /// back as the default.
    /// </summary>
    public static int ActivityTuiSong
    {
        get { return GetInt("ActivityTuiSong", 0); }
        set { SetInt("ActivityTuiSong", value); }
    }

    /// <summary>
    /// The four AutoAccept flags each have their own key and all default to false, so a fresh
    /// install reads every one of them as off.
    /// </summary>
    public static bool AutoAcceptCopySceneRequest
    {
        get { return GetBool("AutoAcceptCopySceneRequest", false); }
        set { SetBool("AutoAcceptCopySceneRequest", value); }
    }

    public static bool AutoAcceptTeamApplicant
    {
        get { return GetBool("AutoAcceptTeamApplicant", false); }
        set { SetBool("AutoAcceptTeamApplicant", value); }
    }

    public static bool AutoAcceptTeamInvite
    {
        get { return GetBool("AutoAcceptTeamInvite", false); }
        set { SetBool("AutoAcceptTeamInvite", value); }
    }

    public static bool AutoAcceptTeamShip
    {
        get { return GetBool("AutoAcceptTeamShip", false); }
        set { SetBool("AutoAcceptTeamShip", value); }
    }

    public static int AutoCombatHpUseDrug
    {
        // Stored as a plain integer with no range check; whatever int the setter receives is saved
        // and returned as is.
        get { return GetInt("AutoCombatHpUseDrug", 50); }
        set { SetInt("AutoCombatHpUseDrug", value); }
    }

    public static int AutoCombatRange
    {
        get { return GetInt("AutoCombatRange", 20); }
        set { SetInt("AutoCombatRange", value); }
    }

    public static int AutoCombatSkillUseDrug
    {
        // A saved 0 reads back as 0, not as this default, because only a missing or unparsable
        // entry falls back.
        get { return GetInt("AutoCombatSkillUseDrug", 0x1F); }
        set { SetInt("AutoCombatSkillUseDrug", value); }
    }

    public static float BGMVolume
    {
        // BGMVolume and BGMVolumeClose are independent entries that both default to 1, so writing
        // one never changes the other.
        get { return GetFloat("BGMVolume", 1f); }
        set { SetFloat("BGMVolume", value); }
    }

    public static float BGMVolumeClose
    {
        get { return GetFloat("BGMVolumeClose", 1f); }
        set { SetFloat("BGMVolumeClose", value); }
    }

    public static string BillingCallback
    {
        get { return GetString("BillingCallback", string.Empty); }
        set { SetString("BillingCallback", value); }
    }

    public static string CharListData
    {
        // The string is stored verbatim and never inspected here; any structure inside it is built
        // and parsed by the callers.
        get { return GetString("CharListData", string.Empty); }
        set { SetString("CharListData", value); }
    }

    public static bool ChatAPSoundCurrent
    {
        // The four ChatAPSound flags share a default of false but are read and written separately.
        get { return GetBool("ChatAPSoundCurrent", false); }
        set { SetBool("ChatAPSoundCurrent", value); }
    }

    public static bool ChatAPSoundGuild
    {
        get { return GetBool("ChatAPSoundGuild", false); }
        set { SetBool("ChatAPSoundGuild", value); }
    }

    public static bool ChatAPSoundTeam
    {
        get { return GetBool("ChatAPSoundTeam", false); }
        set { SetBool("ChatAPSoundTeam", value); }
    }

    public static bool ChatAPSoundWorld
    {
        get { return GetBool("ChatAPSoundWorld", false); }
        set { SetBool("ChatAPSoundWorld", value); }
    }

    public static string ChatInfos
    {
        // ChatInfos and ChatInfosKey are two unrelated entries as far as this class goes; saving
        // one does not touch the other.
        get { return GetString("ChatInfos", string.Empty); }
        set { SetString("ChatInfos", value); }
    }

    public static string ChatInfosKey
    {
        get { return GetString("ChatInfosKey", string.Empty); }
        set { SetString("ChatInfosKey", value); }
    }

    public static bool ChatSettingCurrent
    {
        // Unlike most flags here, the six ChatSetting flags default to true, so a fresh install
        // reads all of them as on.
        get { return GetBool("ChatSettingCurrent", true); }
        set { SetBool("ChatSettingCurrent", value); }
    }

    public static bool ChatSettingFormTeam
    {
        get { return GetBool("ChatSettingFormTeam", true); }
        set { SetBool("ChatSettingFormTeam", value); }
    }

    public static bool ChatSettingGuild
    {
        get { return GetBool("ChatSettingGuild", true); }
        set { SetBool("ChatSettingGuild", value); }
    }

    public static bool ChatSettingSystem
    {
        get { return GetBool("ChatSettingSystem", true); }
        set { SetBool("ChatSettingSystem", value); }
    }

    public static bool ChatSettingTeam
    {
        get { return GetBool("ChatSettingTeam", true); }
        set { SetBool("ChatSettingTeam", value); }
    }

    public static bool ChatSettingWorld
    {
        get { return GetBool("ChatSettingWorld", true); }
        set { SetBool("ChatSettingWorld", value); }
    }

    public static int ChatSoundChannal
    {
        get { return GetInt("ChatSoundChannal", 0); }
        set { SetInt("ChatSoundChannal", value); }
    }

    public static int CombatShakeCamera
    {
        get { return GetInt("CombatShakeCamera", 0); }
        set { SetInt("CombatShakeCamera", value); }
    }

    public static long CurGuid
    {
        // -1 comes back both when no id was ever saved and when the stored text is not a valid
        // long, so a caller checking for -1 sees both cases alike.
        get { return GetLong("CurGuid", -1); }
        set { SetLong("CurGuid", value); }
    }

    public static int DecomposeMask
    {
        // The three decompose masks keep separate keys with defaults of 2, 2 and 3, and none of
        // them is checked against a range.
        get { return GetInt("DecomposeMask", 2); }
        set { SetInt("DecomposeMask", value); }
    }

    public static int DeviceActivationStep
    {
        get { return GetInt("DeviceActivationStep", 0); }
        set { SetInt("DeviceActivationStep", value); }
    }

    public static int EffectMode
    {
        get { return GetInt("EffectMode", 0); }
        set { SetInt("EffectMode", value); }
    }

    public static int EffectNumSet
    {
        get { return GetInt("EffectNumSet", 0); }
        set { SetInt("EffectNumSet", value); }
    }

    public static int EquipTunShiJie
    {
        get { return GetInt("EquipTunShiJie", 0); }
        set { SetInt("EquipTunShiJie", value); }
    }

    public static int EquipTunShiQuality
    {
        get { return GetInt("EquipTunShiQuality", 2); }
        set { SetInt("EquipTunShiQuality", value); }
    }

    public static bool EquipTunShiStar
    {
        get { return GetBool("EquipTunShiStar", false); }
        set { SetBool("EquipTunShiStar", value); }
    }

    public static string FriendRecentList
    {
        get { return GetString("FriendRecentList", string.Empty); }
        set { SetString("FriendRecentList", value); }
    }

    public static int GameFrameQuality
    {
        // The default argument is evaluated before GetInt runs, so
        // GameSettingManager.GetDefaultGameQualitySetting is called on every read, even when a
        // saved value exists. Its result only matters when the entry is missing or unparsable.
        get { return GetInt("GameFrameQuality", (int)GameSettingManager.GetDefaultGameQualitySetting()); }
        set { SetInt("GameFrameQuality", value); }
    }

    public static bool HaveLogin
    {
        get { return GetBool("HaveLogin", false); }
        set { SetBool("HaveLogin", value); }
    }

    public static int IsLoadAuction
    {
        get { return GetInt("IsLoadAuction", 0); }
        set { SetInt("IsLoadAuction", value); }
    }

    public static int IsLoadFriend
    {
        get { return GetInt("IsLoadFriend", 0); }
        set { SetInt("IsLoadFriend", value); }
    }

    public static bool IsSet3DView
    {
        get { return GetBool("IsSet3DView", false); }
        set { SetBool("IsSet3DView", value); }
    }

    public static int JieYuanDecomposeMask
    {
        get { return GetInt("JieYuanDecomposeMask", 2); }
        set { SetInt("JieYuanDecomposeMask", value); }
    }

    public static int JoyStickSet
    {
        // Default 0 equals JSO_DragBg; any other saved int is returned unchanged, since nothing
        // here checks it against the enum.
        get { return GetInt("JoyStickSet", 0); }
        set { SetInt("JoyStickSet", value); }
    }

    public static int JuHunDecomposeMask
    {
        get { return GetInt("JuHunDecomposeMask", 3); }
        set { SetInt("JuHunDecomposeMask", value); }
    }

    public static bool JuHunDecomposeShowAll
    {
        get { return GetBool("JuHunDecomposeShowAll", false); }
        set { SetBool("JuHunDecomposeShowAll", value); }
    }

    public static string LastAccount
    {
        get { return GetString("LastAccount", string.Empty); }
        set { SetString("LastAccount", value); }
    }

    public static string LastAccountRequestCharList
    {
        get { return GetString("LastAccountRequestCharList", string.Empty); }
        set { SetString("LastAccountRequestCharList", value); }
    }

    public static int LastDateRequestCharList
    {
        // Kept as an int, so any value written later must fit in 32 bits or the read falls back to
        // 0.
        get { return GetInt("LastDateRequestCharList", 0); }
        set { SetInt("LastDateRequestCharList", value); }
    }

    public static long LastGuid
    {
        // Same rule as CurGuid: an unsaved or unparsable entry reads as -1.
        get { return GetLong("LastGuid", -1); }
        set { SetLong("LastGuid", value); }
    }

    public static int LastLevel
    {
        // LastLevel and LastServer also default to -1, which a caller can use to spot an entry
        // that was never written.
        get { return GetInt("LastLevel", -1); }
        set { SetInt("LastLevel", value); }
    }

    public static int LastPlayMethodMessageID
    {
        get { return GetInt("LastPlayMethodMessageID", 0); }
        set { SetInt("LastPlayMethodMessageID", value); }
    }

    public static int LastServer
    {
        get { return GetInt("LastServer", -1); }
        set { SetInt("LastServer", value); }
    }

    public static int NameBoardSet
    {
        // The default is written in hex, but SetInt saves decimal text, so once stored it reads
        // back from a decimal string.
        get { return GetInt("NameBoardSet", 0x1F); }
        set { SetInt("NameBoardSet", value); }
    }

    public static string NoReadCountDict
    {
        get { return GetString("NoReadCountDict", string.Empty); }
        set { SetString("NoReadCountDict", value); }
    }

    public static string RoleName
    {
        get { return GetString("RoleName", string.Empty); }
        set { SetString("RoleName", value); }
    }

    public static int RoleNumSet
    {
        // An int default of 3, separate from the four SelectRoleNum flags further down; nothing in
        // this class keeps them in step.
        get { return GetInt("RoleNumSet", 3); }
        set { SetInt("RoleNumSet", value); }
    }

    public static float SFXVolume
    {
        get { return GetFloat("SFXVolume", 1f); }
        set { SetFloat("SFXVolume", value); }
    }

    public static float SFXVolumeClose
    {
        get { return GetFloat("SFXVolumeClose", 1f); }
        set { SetFloat("SFXVolumeClose", value); }
    }

    public static bool SelectGameFrameQualityHigh
    {
        // The four SelectGameFrameQuality flags have their own keys and only VeryHigh defaults to
        // true. Setting one leaves the others untouched, so on a fresh install the set reads
        // VeryHigh on and the rest off.
        get { return GetBool("SelectGameFrameQualityHigh", false); }
        set { SetBool("SelectGameFrameQualityHigh", value); }
    }

    public static bool SelectGameFrameQualityLow
    {
        get { return GetBool("SelectGameFrameQualityLow", false); }
        set { SetBool("SelectGameFrameQualityLow", value); }
    }

    public static bool SelectGameFrameQualityMiddle
    {
        get { return GetBool("SelectGameFrameQualityMiddle", false); }
        set { SetBool("SelectGameFrameQualityMiddle", value); }
    }

    public static bool SelectGameFrameQualityVeryHigh
    {
        get { return GetBool("SelectGameFrameQualityVeryHigh", true); }
        set { SetBool("SelectGameFrameQualityVeryHigh", value); }
    }

    public static bool SelectHideBossEffect
    {
        get { return GetBool("SelectHideBossEffect", false); }
        set { SetBool("SelectHideBossEffect", value); }
    }

    public static bool SelectHideMonster
    {
        get { return GetBool("SelectHideMonster", false); }
        set { SetBool("SelectHideMonster", value); }
    }

    public static bool SelectHideNameBoard
    {
        get { return GetBool("SelectHideNameBoard", false); }
        set { SetBool("SelectHideNameBoard", value); }
    }

    public static bool SelectHideNoDrop
    {
        get { return GetBool("SelectHideNoDrop", false); }
        set { SetBool("SelectHideNoDrop", value); }
    }

    public static bool SelectHidePlayer
    {
        get { return GetBool("SelectHidePlayer", false); }
        set { SetBool("SelectHidePlayer", value); }
    }

    public static bool SelectHidePlayerEffect
    {
        get { return GetBool("SelectHidePlayerEffect", false); }
        set { SetBool("SelectHidePlayerEffect", value); }
    }

    public static bool SelectHideTitle
    {
        get { return GetBool("SelectHideTitle", false); }
        set { SetBool("SelectHideTitle", value); }
    }

    public static bool SelectRoleNumHight
    {
        // As with the quality flags, only SelectRoleNumHight starts as true, and writing any of
        // the four leaves the rest as they were.
        get { return GetBool("SelectRoleNumHight", true); }
        set { SetBool("SelectRoleNumHight", value); }
    }

    public static bool SelectRoleNumLow
    {
        get { return GetBool("SelectRoleNumLow", false); }
        set { SetBool("SelectRoleNumLow", value); }
    }

    public static bool SelectRoleNumMiddle
    {
        get { return GetBool("SelectRoleNumMiddle", false); }
        set { SetBool("SelectRoleNumMiddle", value); }
    }

    public static bool SelectRoleNumNone
    {
        get { return GetBool("SelectRoleNumNone", false); }
        set { SetBool("SelectRoleNumNone", value); }
    }

    public static int SettingBloom
    {
        // The six Setting ints all default to 0, and each holds whatever int was last written,
        // with no clamping.
        get { return GetInt("SettingBloom", 0); }
        set { SetInt("SettingBloom", value); }
    }

    public static int SettingFps
    {
        get { return GetInt("SettingFps", 0); }
        set { SetInt("SettingFps", value); }
    }

    public static int SettingScene
    {
        get { return GetInt("SettingScene", 0); }
        set { SetInt("SettingScene", value); }
    }

    public static int SettingShader
    {
        get { return GetInt("SettingShader", 0); }
        set { SetInt("SettingShader", value); }
    }

    public static int SettingShadow
    {
        get { return GetInt("SettingShadow", 0); }
        set { SetInt("SettingShadow", value); }
    }

    public static int SettingTexture
    {
        get { return GetInt("SettingTexture", 0); }
        set { SetInt("SettingTexture", value); }
    }

    public static bool ShenShouDouble
    {
        get { return GetBool("ShenShouDouble", false); }
        set { SetBool("ShenShouDouble", value); }
    }

    public static int ShengLingSelectBossCount
    {
        // A count stored without bounds; a negative value written here reads back as that negative
        // number.
        get { return GetInt("ShengLingSelectBossCount", 0); }
        set { SetInt("ShengLingSelectBossCount", value); }
    }

    public static string ShiLianBossCommit
    {
        get { return GetString("ShiLianBossCommit", string.Empty); }
        set { SetString("ShiLianBossCommit", value); }
    }

    public static bool StarSoulFlyHideMaxLevel
    {
        get { return GetBool("StarSoulFlyHideMaxLevel", false); }
        set { SetBool("StarSoulFlyHideMaxLevel", value); }
    }

    public static bool StarSoulHideMaxLevel
    {
        get { return GetBool("StarSoulHideMaxLevel", false); }
        set { SetBool("StarSoulHideMaxLevel", value); }
    }

    public static string SysChatInfos
    {
        get { return GetString("SysChatInfos", string.Empty); }
        set { SetString("SysChatInfos", value); }
    }

    public static bool SystemBossEffect
    {
        // Among the System flags, BossEffect, NameBoard, PlayerEffect and Title default to true,
        // while the hide and shielding flags default to false.
        get { return GetBool("SystemBossEffect", true); }
        set { SetBool("SystemBossEffect", value); }
    }

    public static bool SystemChuJiPingBi
    {
        get { return GetBool("SystemChuJiPingBi", false); }
        set { SetBool("SystemChuJiPingBi", value); }
    }

    public static bool SystemHideMonster
    {
        get { return GetBool("SystemHideMonster", false); }
        set { SetBool("SystemHideMonster", value); }
    }

    public static bool SystemHidePlayerModel
    {
        get { return GetBool("SystemHidePlayerModel", false); }
        set { SetBool("SystemHidePlayerModel", value); }
    }

    public static int SystemMusic
    {
        // Held as an int rather than a bool, so values other than 0 and 1 round-trip unchanged
        // instead of collapsing to false as GetBool would make them.
        get { return GetInt("SystemMusic", 1); }
        set { SetInt("SystemMusic", value); }
    }

    public static bool SystemNameBoard
    {
        get { return GetBool("SystemNameBoard", true); }
        set { SetBool("SystemNameBoard", value); }
    }

    public static bool SystemPlayerEffect
    {
        get { return GetBool("SystemPlayerEffect", true); }
        set { SetBool("SystemPlayerEffect", value); }
    }

    public static bool SystemSeniorShielding
    {
        get { return GetBool("SystemSeniorShielding", false); }
        set { SetBool("SystemSeniorShielding", value); }
    }

    public static int SystemShowOtherPlayerCount
    {
        // Defaults to 30 when unsaved; a saved 0 stays 0 rather than returning to 30.
        get { return GetInt("SystemShowOtherPlayerCount", 30); }
        set { SetInt("SystemShowOtherPlayerCount", value); }
    }

    public static int SystemSoundEffect
    {
        // Same int handling as SystemMusic, with a default of 1.
        get { return GetInt("SystemSoundEffect", 1); }
        set { SetInt("SystemSoundEffect", value); }
    }

    public static bool SystemTitle
    {
        get { return GetBool("SystemTitle", true); }
        set { SetBool("SystemTitle", value); }
    }

    public static int TeZhiFenJieSift
    {
        // TeZhiFenJieSift and TeZhiSift are separate keys that both default to 0.
        get { return GetInt("TeZhiFenJieSift", 0); }
        set { SetInt("TeZhiFenJieSift", value); }
    }

    public static int TeZhiSift
    {
        get { return GetInt("TeZhiSift", 0); }
        set { SetInt("TeZhiSift", value); }
    }

    public static int UsedSkillValueSymbolJL
    {
        // The four UsedSkillValueSymbol entries each keep their own int under their own key, all
        // defaulting to 0.
        get { return GetInt("UsedSkillValueSymbolJL", 0); }
        set { SetInt("UsedSkillValueSymbolJL", value); }
    }

    public static int UsedSkillValueSymbolLX
    {
        get { return GetInt("UsedSkillValueSymbolLX", 0); }
        set { SetInt("UsedSkillValueSymbolLX", value); }
    }

    public static int UsedSkillValueSymbolQL
    {
        get { return GetInt("UsedSkillValueSymbolQL", 0); }
        set { SetInt("UsedSkillValueSymbolQL", value); }
    }

    public static int UsedSkillValueSymbolQM
    {
        get { return GetInt("UsedSkillValueSymbolQM", 0); }
        set { SetInt("UsedSkillValueSymbolQM", value); }
    }

    public static string UserID
    {
        // Like every string property here, UserID reads as an empty string both before the first
        // save and after saving null or an empty string.
        get { return GetString("UserID", string.Empty); }
        set { SetString("UserID", value); }
    }
}
