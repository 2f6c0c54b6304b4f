using UnityEngine;
using ixlavo.hotfix;

/// <summary>
/// Utils' number and string helpers, as the methods of the values they format that callers use.
/// </summary>
public static class UtilsExtensions
{
    public static string GetExpString(this long nExp)
    {
        return Utils.GetExpString(nExp);
    }

    public static string GetBigValueStringByRank(this long lValue)
    {
        return Utils.GetBigValueStringByRank(lValue);
    }

    public static string GetLvlString(this int nLvl, bool bIsNeedPrefix = true)
    {
        return Utils.GetLvlString(nLvl, bIsNeedPrefix);
    }

    public static string GetClientDictionaryString_WithNameSex(this string strClientDictionary, params object[] args)
    {
        return Utils.GetClientDictionaryString_WithNameSex(strClientDictionary, args);
    }

    public static Color GetColorByString(this string strColor)
    {
        return Utils.GetColorByString(strColor);
    }
}
