/*
 * Static helpers shared by UI code: name checks against symbol lists, a regex and the
 * Tab_ShieldString table, NGUI visibility and layout helpers, and formatters that turn server-time
 * deadlines, second counts or packed HHMMSS integers into clock strings or into text with
 * localized unit names. Deadline formatters subtract ServerTimeHelper.CurServerTime, so their
 * output depends on that clock when called. The class holds no fields, so each call works only
 * from its arguments and the shared tables.
 */
using System;
using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using System.Text.RegularExpressions;
using Shark;
using Games.Item;
using System.Linq;
using System.Text;

/// <summary>
/// 用于 UI 的一些工具方法
/// </summary>
class UITool
{
    /// <summary>
    /// Returns true on the first hit among three checks, in this order: any GlobeVar.SpecialSymbol
    /// entry as a substring, the full-width space U+3000, then a match of GlobeVar.DangerousPattern
    /// anywhere in the name.
    /// </summary>
    public static bool ContainSpecialSymbol(string strUserName)
    {
        for (int i = 0; i < GlobeVar.SpecialSymbol.Length; i++)
        {
            if (strUserName.Contains(GlobeVar.SpecialSymbol[i]))
            {
                return true;
            }
        }

        if (strUserName.Contains("　"))
        {
            return true;
        }

        if (Regex.IsMatch(strUserName, GlobeVar.DangerousPattern))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 敏感字 校验
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static bool HaveShieldStr(string str)
    {
        bool bContain = false;        
        // Both the name and each table entry are lowercased, so the match ignores letter case; the
        // loop stops at the first entry found as a substring.
        string strName = str.ToLower();
        foreach (var item in DataInstance<Tab_ShieldString>.Instance.GetData())
        {
            string strContain = item.Value.ShieldStr.ToLower();
            if (strName.Contains(strContain))
            {
                bContain = true;
                break;
            }
        }

        return bContain;
    }

    /// <summary>
    /// 检测名字是否能用
    /// </summary>
    /// <returns></returns>
    public static bool CanUseName(string strName)
    {
        // Checks run in order (empty input, then the local shield table, then
        // MyUtility.CanUseName), and the name is usable only when the last one returns
        // EChangeNameResule.Can.
        if (string.IsNullOrEmpty(strName)) return false;

        //首先, 检测非法字符
        if (HaveShieldStr(strName)) return false;

        //检测服务器返回数据
        if (Shark.MyUtility.CanUseName(strName) != EChangeNameResule.Can) return false;

        return true;
    }

    public static bool IsHitVisibal(Vector3 worldPoint, GameObject go)
    {
        // A GameObject without a UIWidget counts as visible; otherwise the widget must be visible
        // and every panel from the nearest parent UIPanel up the parentPanel chain must report the
        // point as visible.
        UIWidget widget = go.GetComponent<UIWidget>();
        if (widget == null)
            return true;

        // Check if the widget and all of its parents are visible
        if (!widget.isVisible)
            return false;

        // All widgets must be within panel's bounds
        for (UIPanel p = NGUITools.FindInParents<UIPanel>(go); p != null; p = p.parentPanel)
        {
            if (!p.IsVisible(worldPoint))
                return false;
        }
        return true;
    }

    public static string GetFloorName(int nFloor)
    {
        // Only floors 1 to 7 have an entry; any other value returns null, so callers must check
        // before showing the text.
        switch (nFloor)
        {
            case 1: return StrDictionary.GetClientDictionaryString("#{1672074}");
            case 2: return StrDictionary.GetClientDictionaryString("#{1672075}");
            case 3: return StrDictionary.GetClientDictionaryString("#{1672076}");
            case 4: return StrDictionary.GetClientDictionaryString("#{1672077}");
            case 5: return StrDictionary.GetClientDictionaryString("#{1672078}");
            case 6: return StrDictionary.GetClientDictionaryString("#{1672079}");
            case 7: return StrDictionary.GetClientDictionaryString("#{1672080}");
            default: return null;
        }
    }
    /// <summary>
    /// 用于UI中__排序
    /// </summary>
    public static string GetSortingName(int nId)
    {
        // Left-pads to three digits, so 5 gives "005" and 42 gives "042"; ids of 1000 or more come
        // back longer, and "1000" then sorts before "999" as text.
        if (nId < 10)
            return "00" + nId.ToString();
        else if (nId < 100)
            return "0" + nId.ToString();
        else
            return nId.ToString();
    }
    /// <summary>
    /// 获取倒计时 时间格式
    /// </summary>
    /// <param name="lTime"></param>
    /// <returns></returns>
    public static string GetLeftTimeString(long lTime)
    {
        long lLeftHouseTime = 0;
        // lTime is an absolute deadline in milliseconds on the server clock; a deadline at or
        // before now gives "00:00:00", and hours do not wrap at 24, so 90061000 ms left prints
        // "25:01:01".
        if (lTime > ServerTimeHelper.CurServerTime)
            lLeftHouseTime = lTime - ServerTimeHelper.CurServerTime;

        if (lLeftHouseTime < 0)
        {
            lLeftHouseTime = 0;
        }

        long lHouse = lLeftHouseTime / 3600000;
        string strHouse = (lHouse < 10 ? "0" : "") + lHouse.ToString();

        lLeftHouseTime = lLeftHouseTime % 3600000;
        long lMinute = lLeftHouseTime / 60000;
        string strMinute = (lMinute < 10 ? "0" : "") + lMinute.ToString();

        lLeftHouseTime = lLeftHouseTime % 60000;
        long lSecond = lLeftHouseTime / 1000;
        string strSecond = (lSecond < 10 ? "0" : "") + lSecond.ToString();

        string strTime = string.Format("{0}:{1}:{2}", strHouse, strMinute, strSecond);

        return strTime;
    }

    public static string GetTimeStringBySec(int left)
    {
        // Splits seconds into zero-padded parts, so 3725 gives "01:02:05"; hours grow past two
        // digits instead of wrapping.
        int lHouse = left / 3600;
        string strHouse = (lHouse < 10 ? "0" : "") + lHouse.ToString();
        left = left % 3600;
        int lMinute = left / 60;
        string strMinute = (lMinute < 10 ? "0" : "") + lMinute.ToString();
        left = left % 60;
        int lSecond = left;
        string strSecond = (lSecond < 10 ? "0" : "") + lSecond.ToString();
        string strTime = string.Format("{0}:{1}:{2}", strHouse, strMinute, strSecond);
        return strTime;
    }

    public static string GetWorldBossKillTime(int nTime)
    {
        // The input is read as decimal digits HHMMSS, not as a duration: 93005 splits into 9, 30
        // and 5 and prints "09:30:05".
        int lHouse = nTime / 10000;
        string strHouse = (lHouse < 10 ? "0" : "") + lHouse.ToString();

        nTime = nTime % 10000;
        int lMinute = nTime / 100;
        string strMinute = (lMinute < 10 ? "0" : "") + lMinute.ToString();

        nTime = nTime % 100;
        int lSecond = nTime;
        string strSecond = (lSecond < 10 ? "0" : "") + lSecond.ToString();

        string strTime = strHouse + ":" + strMinute + ":" + strSecond;

        return strTime;
    }

    public static string GetTimeString(int nTime)
    {
        // Same HHMMSS reading, but the hour digits are dropped, so 123456 prints "34:56".
        nTime = nTime % 10000;
        int lMinute = nTime / 100;
        string strMinute = (lMinute < 10 ? "0" : "") + lMinute.ToString();

        nTime = nTime % 100;
        int lSecond = nTime;
        string strSecond = (lSecond < 10 ? "0" : "") + lSecond.ToString();

        string strTime = strMinute + ":" + strSecond;

        return strTime;
    }

    public static string GetLeftTimeMinAndSec(long lEndTime)
    {
        // Whole seconds left, clamped at zero; minutes are not capped at 59, so 3725 seconds left
        // prints "62:05".
        int leftTime = Mathf.Max(0, (int)((lEndTime - ServerTimeHelper.CurServerTime) / 1000));
        int minute = leftTime / 60;
        string minute_s = minute >= 10 ? minute.ToString() : "0" + minute;
        int second = leftTime % 60;
        string second_s = second >= 10 ? second.ToString() : "0" + second;
        return minute_s + ":" + second_s;
    }
    public static string GetTimeFromSecondFillZero(int nTime)
    {
        string time = "";

        // Hours show only when nonzero, minutes when nonzero or after hours, seconds always, each
        // padded to two digits: 3605 gives "01" hour unit "00" minute unit "05" second unit.
        int hour = nTime / 3600;
        if (hour > 0)
        {
            time = time + (hour < 10 ? "0" : "") + hour + StrDictionary.GetClientDictionaryString("#{1667025}");//小时";
        }

        nTime = nTime % 3600;
        int minute = nTime / 60;
        if (minute > 0 || !string.IsNullOrEmpty(time))
        {
            time = time + (minute < 10 ? "0" : "") + minute + StrDictionary.GetClientDictionaryString("#{1667026}");//分;
        }

        nTime = nTime % 60;
        time = time + (nTime < 10 ? "0" : "") + nTime + StrDictionary.GetClientDictionaryString("#{1663130}");//秒";
        return time;
    }

    public static string GetTimeFromSecond(int nTime)
    {
        string time = "";

        // Same part rules as GetTimeFromSecondFillZero, but only seconds are padded, so 65 gives
        // "1" minute unit "05" second unit.
        int hour = nTime / 3600;
        if (hour > 0)
        {
            time = time + hour + StrDictionary.GetClientDictionaryString("#{1667025}");//小时";
        }

        nTime = nTime % 3600;
        int minute = nTime / 60;
        if (minute > 0 || !string.IsNullOrEmpty(time))
        {
            time = time + minute + StrDictionary.GetClientDictionaryString("#{1667026}");//分;
        }

        nTime = nTime % 60;
        time = time + (nTime < 10 ? "0" : "") + nTime + StrDictionary.GetClientDictionaryString("#{1663130}");//秒";
        return time;
    }

    public static string GetLeftTime(long lEndTime)
    {
        int leftTime = Mathf.Max(0, (int)((lEndTime - ServerTimeHelper.CurServerTime) / 1000));
        string str = "";
        // Minutes show only when nonzero, unpadded; seconds show when nonzero or when there are no
        // minutes, padded only after minutes: 125 s gives "2" minutes "05" seconds, 120 gives only
        // "2" minutes, and an expired deadline gives "0" seconds.
        int minute = leftTime / 60;
        if (minute > 0)
        {
            str = str + minute.ToString() + StrDictionary.GetClientDictionaryString("#{1667026}");//分;
        }
        int second = leftTime % 60;
        if (second > 0 || minute <= 0)
        {
            str = str + (second < 10 && minute > 0 ? "0" : "") + second.ToString() + StrDictionary.GetClientDictionaryString("#{1663130}"); //秒";
        }
        return str;
    }


    public static string GetBuffLeftTime(int nTime)
    {
        // Walks units from days down to seconds (GetTimeUnit 4 to 1), appends each nonzero count
        // with its GetTimeName unit and returns once two parts are written, so 90061 seconds gives
        // one day and one hour and drops the rest.
        int nIndex = 0;
        StringBuilder builder = new StringBuilder();
        int nLastIndex = 0;
        for (int i = 0; i < 4; i++)
        {
            int nTimeValue = nTime / GetTimeUnit(4 - i);
            // On the seconds step a zero minute count raises the value to at least one, so 0 gives
            // "1" plus the seconds unit instead of an empty string, while 125 gives "2" minutes
            // then "5" seconds.
            if (nLastIndex <= 0 && i >= 3)
            {
                nTimeValue = Mathf.Max(1, nTimeValue);
            }
            if (nTimeValue > 0)
            {
                builder = builder.Append(nTimeValue).Append(GetTimeName(4 - i));
                ++nIndex;
            }
            nTime = nTime % GetTimeUnit(4 - i);
            nLastIndex = nTimeValue;
            if (nIndex >= 2)
            {
                return builder.ToString();
            }
        }
        return builder.ToString();
    }

    public static int GetTimeUnit(int nIndex)
    {
        // Index 1 and any unknown index fall through to 1, so they divide like seconds;
        // GetTimeName below falls back the same way to the entry used after seconds elsewhere.
        switch (nIndex)
        {
            case 1: break;
            case 2: return 60;
            case 3: return 3600;
            case 4: return 86400;
        }
        return 1;
    }

    public static string GetTimeName(int nIndex)
    {
        switch (nIndex)
        {
            case 1: break;
            case 2: return StrDictionary.GetClientDictionaryString("#{1663131}");
            case 3: return StrDictionary.GetClientDictionaryString("#{1663132}");
            case 4: return StrDictionary.GetClientDictionaryString("#{1663133}");
        }
        return StrDictionary.GetClientDictionaryString("#{1663130}");
    }

    public static string GetJingJieSprite(int nLevel)
    {
        // Pads the level to two digits after "JJ": 5 gives "JJ05", 12 gives "JJ12".
        if (nLevel < 10)
            return "JJ0" + nLevel.ToString();
        return "JJ" + nLevel.ToString();
    }

    public static string GetCurrentTitleSprite(int nTitleID)
    {
        Tab_TitleBase TableData = DataInstance<Tab_TitleBase>.Instance.GetDataById(nTitleID);

        // An id with no Tab_TitleBase row gives an empty sprite name, not null.
        if (TableData != null)

        {

            return TableData.Icon;

        }
        return string.Empty;
    }

    public static void SetParent(Transform child, Transform parenet)
    {
        // Setting Transform.parent keeps the world position, so local position, rotation and scale
        // are reset afterwards to put the child at the parent's origin with identity rotation and
        // unit scale.
        child.parent = parenet;
        child.localPosition = Vector3.zero;
        child.localRotation = Quaternion.identity;
        child.localScale = Vector3.one;
    }

    public static string GetPassiveDesc(Tab_PassiveSkillBase data)
    {
        if (data == null)
            return "";
        return StrDictionary.GetClientDictionaryString("#{" + data.SkillDescId + "}");
    }

    //根据colon里面的defaultstr，来确定修改一共几个汉字，
    //单冒号：
    //双冒号：：
    //三冒号：：：
    public static void AdjustLabelXSpace(UILabel vLabel, string sColon = ":")
    {
        StringBuilder sb = new StringBuilder();
        string str = vLabel.text;
        // Two-character text "ab" becomes "a[00000000]ab[-]b" plus the colon, and "abc" becomes
        // "a[00000000]x[-]b[00000000]x[-]c" plus the colon; any other length only gets the colon
        // appended.
        if (str.Length == 2)
            vLabel.text = sb.Append(str.Substring(0, 1)).Append("[00000000]").Append(str).Append("[-]").Append(str.Substring(1)).Append(sColon).ToString();
        else if (str.Length == 3)
            vLabel.text = sb.Append(str.Substring(0, 1)).Append("[00000000]x[-]").Append(str.Substring(1, 1)).Append("[00000000]x[-]").Append(str.Substring(2)).Append(sColon).ToString();
        else
            vLabel.text = sb.Append(str).Append(sColon).ToString();
        sb = null;
    }

    public static void SetCombat(int nCombat, UIGrid parent, string sp = "")
    {
        // Fills children from the last one backwards, least significant digit first, each sprite
        // named sp plus the digit, then hides every child before the highest digit used: with
        // three children, 57 sets "sp7" and "sp5" and hides the first, 0 shows one "sp0", and 1234
        // shows only 2, 3, 4.
        int k = 0;
        int n = nCombat;
        for (int i = parent.transform.childCount - 1; i >= 0; i--)
        {
            int num = n % 10;
            Transform child = parent.transform.GetChild(i);
            child.gameObject.SetActive(true);
            UIManager.SetSprite(child.GetComponent<UISprite>(), sp + num.ToString());
            k = i;

            n = n / 10;
            if (n <= 0)
                break;
        }

        for (int j = 0; j < k; j++)
        {
            parent.transform.GetChild(j).gameObject.SetActive(false);
        }
        parent.Reposition();
    }

    public static void SetSceneLabel(UILabel label, int nSceneClassId, int nSceneInstId)
    {
        Tab_SceneClass tabStoryScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(nSceneClassId);
        if (tabStoryScene != null)
        {
            string sceneName = tabStoryScene.Name;
            // Arena scenes show the bare name; others get an instance suffix formatted with
            // nSceneInstId + 1, so instance 0 reads as 1. A missing scene row leaves the label
            // unchanged.
            if (tabStoryScene.Type != (int)Shark.EGameScenceType.Arena)
            {
                sceneName += StrDictionary.GetClientDictionaryString("#{1672081}", (nSceneInstId + 1));
            }
            UIManager.SetLabel(label, sceneName);
        }
    }

    public static string GetFormatAttrName(int nId)
    {
        string attrName = StrDictionary.GetClientDictionaryString("#{" + nId + "}");
        // Names of at most two characters get the text ChatTool.SetTextColor builds from
        // "[00000000]" and the name inserted after their first character; longer names are
        // returned as looked up.
        if (attrName.Length <= 2)
        {
            attrName = attrName.Insert(1, ChatTool.SetTextColor("[00000000]", attrName));
        }
        return attrName;
    }
}
