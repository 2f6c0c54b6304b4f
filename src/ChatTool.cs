/*
 * Static helpers for the chat system. They build, copy, serialize and parse UrlData link records,
 * each holding display text, a start offset in the message, a numeric link type and string params.
 * They also color links with NGUI color tags, find emotion codes and link positions inside labels,
 * and mask shielded words. Links travel as "Type_p1_p2..." strings: GetUrlString and
 * GetFullUrlString produce them, SetURLColor colors them, and OnClickLink splits them on "_" and
 * dispatches by type to tips, server requests, team joins or path finding. A link's StartPos must
 * stay in step with its message, so code that edits the text adjusts or drops stored offsets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.Item;
using Games.LogicObj;
using UrlData = Shark.GC_DispatchEventList.UrlData;

/// <summary>
/// 聊天辅助工具
/// </summary>
internal class ChatTool
{
    /// <summary>
    /// Replacement text that CheckShieldString puts in place of each masked match; its length of
    /// one character decides how far later link offsets shift.
    /// </summary>
    public const string MarkString = "*";
    //常规
    #region

    /// <summary>
    /// 获取一个空的聊天信息ChatInfo
    /// </summary>
    public static ChatInfo AllocChat()
    {
        // Delegates to ChatManager.AllocChatInfo; nothing is set on the result here, so the caller
        // fills it in.
        return GameManager.gameManager.ChatManager.AllocChatInfo();
    }

    #region Url属性

    //[url=ShowStr_StartPos_Type_Param1_Param2]ShowStr[/url]
    public static UrlData CreateUrlData(string showStr, int nStartPos, EChatUrlType type, params string[] param)
    {
        // The show text first goes through GetUrlShowName, so for most types it gains brackets:
        // "Sword" with type Item becomes "[Sword]", while Person, Achieve and FairyLand keep
        // "Sword". Params are appended in order and later form the "_"-separated tail of
        // GetUrlString.
        UrlData urlData = new UrlData();
        string finalStr = GetUrlShowName(showStr, type);
        urlData.ShowStr = finalStr;
        urlData.StartPos = nStartPos;
        urlData.UrlType = (int)type;
        for (int i = 0; i < param.Length; i++)
        {
            urlData.Params.Add(param[i]);
        }
        return urlData;
    }

    /// <summary>
    /// Writes the same fields as CreateUrlData into an existing record and returns that same
    /// instance; Params is cleared first so values from the record's previous use do not remain
    /// ahead of the new ones.
    /// </summary>
    public static UrlData ResetUrlData(UrlData data, string showStr, int nStartPos, EChatUrlType type, params string[] param)
    {
        string finalStr = GetUrlShowName(showStr, type);
        data.ShowStr = finalStr;
        data.StartPos = nStartPos;
        data.UrlType = (int)type;
        data.Params.Clear();
        for (int i = 0; i < param.Length; i++)
        {
            data.Params.Add(param[i]);
        }

        return data;
    }

    public static string GetUrlShowName(string showStr, EChatUrlType type)
    {
        string finalStr = showStr ;
        switch (type)
        {
            case EChatUrlType.Achieve:
                break;
            case EChatUrlType.FairyLand:
                break;
            default:
                {
                    // Achieve and FairyLand are already handled by their own cases, so this branch
                    // only has to exclude Person; every other type gets square brackets around the
                    // text.
                    if (type != EChatUrlType.Person)
                    {
                        finalStr = "[" + finalStr + "]";
                    }
                }
                break;
        }
        return finalStr;
    }

    public static string SetUrlDataToString(List<UrlData> vList)
    {
        string rString = "";
        // A null list serializes to the empty string, which GetUrlDataFromString maps back to an
        // empty list.
        if (vList == null)
        {
            return rString;
        }

        for (int i = 0; i < vList.Count; i++)
        {
            // Each record becomes ShowStr_StartPos_UrlType plus "_param" per param, and records
            // are joined by "|" with no trailing bar. Example: {"[A]",3,5,["7"]} and {"B",10,1,[]}
            // give "[A]_3_5_7|B_10_1". GetUrlDataFromString reads this back by splitting, so the
            // round trip holds only while no ShowStr or param contains "_" or "|".
            string str = vList[i].ShowStr + "_" + vList[i].StartPos + "_" + vList[i].UrlType;
            for (int j = 0; j < vList[i].Params.Count; j++)
            {
                str = str + "_" + vList[i].Params[j];
            }
            if (i < vList.Count - 1)
            {
                rString = rString + str + "|";
            }
            else
            {
                rString += str;
            }
        }
        return rString;
    }

    public static List<UrlData> GetUrlDataFromString(string url)
    {
        List<UrlData> vList = new List<UrlData>();
        if (string.IsNullOrEmpty(url))
        {
            return vList;
        }
        //处理为空的情况
        if (url.Contains("Pos:") || url.Contains("FullStr:"))
        {
            return vList;
        }
        string[] urls = url.Split('|');
        for (int i = 0; i < urls.Length; i++)
        {
            // Empty segments, such as those produced by "a||b" or a trailing bar, are skipped
            // rather than parsed.
            if (string.IsNullOrEmpty(urls[i]))
            {
                continue;
            }

            // Fields are read by position: [0] show text, [1] start offset, [2] type, and the rest
            // are params. A segment with fewer than three fields, or a non-numeric offset or type,
            // throws here; nothing in this method catches it.
            string[] strList = urls[i].Split('_');

            UrlData urlData = new UrlData();
            urlData.ShowStr = strList[0];
            urlData.StartPos = int.Parse(strList[1]);
            urlData.UrlType = int.Parse(strList[2]);
            for (int j = 3; j < strList.Length; j++)
            {
                urlData.Params.Add(strList[j]);
            }

            vList.Add(urlData);
        }
        return vList;
    }

    /// <summary>
    /// 系统聊天提示添加有链接的提示
    /// </summary>
    /// <param name="strId">字典id，key：#{1}！</param>
    /// <param name="param">对应key的字条串值，value：#{1}！value为aaa1aa，组队平台key</param>
    public static void AddTeamInfoChat(int strId, params object[] param)
    {
        // param holds (name, guid) pairs. key gets one slot per pair plus one spare, filled with
        // each pair's name; ("aa",11L,"bb",22L) gives key ["aa","bb",null] for the dictionary
        // string's placeholders.
        string content = null;
        string[] key = new string[param.Length != 0 ? param.Length / 2 + 1 : 0];
        for (int i = 0; i < param.Length; i += 2)
        {
            if (i >= param.Length || key.Length == 0)
            {
                break;
            }

            key[i / 2] = param[i].ToString();
        }
        content = StrDictionary.GetClientDictionaryString("#{" + strId + "}", key);

        List<UrlData> url = new List<UrlData>();
        if (param.Length > 1)
        {
            for (int i = 0; i < param.Length; i += 2)
            {
                if (i >= param.Length)
                {
                    break;
                }

                if (!string.IsNullOrEmpty(content))
                {
                    string str = param[i] as string;
                    // Each name is located by its first occurrence in the formatted text and
                    // becomes a Person link whose only param is the guid. The guid must be a boxed
                    // long, since the explicit cast throws for an int or any other type. A name
                    // not found in the text gets no link.
                    int startPos = content.IndexOf(str);
                    if (startPos >= 0)
                    {
                        url.Add(CreateUrlData(str, startPos, EChatUrlType.Person, ((long)param[i + 1]).ToString()));
                    }
                }
            }
        }

        // The formatted text and its links are added locally to the System channel through the
        // ChatManager.
        GameManager.gameManager.ChatManager.AddLocalChat(EChannalType.System, content, null, url);
    }

    /// <summary>
    /// 系统聊天提示添加有链接的提示
    /// </summary>
    /// <param name="strId">字典id，key：#{1}！</param>
    /// <param name="param">对应key的字条串值，value：#{1}！value为aaa1aa，等级，组队平台key</param>
    public static void AddTeamInfoChatContainLevel(int strId, params object[] param)
    {
        string content = null;
        // param holds (name, level, guid) triples, and key keeps the first two of each triple: its
        // length is Length minus Length/3, so six params give four keys.
        string[] key = new string[param.Length - Mathf.FloorToInt(param.Length / 3)];
        int index = 0;
        for (int i = 0; i < param.Length; i++)
        {
            // index steps over every position whose remainder by 3 is 2, the guid slot. For
            // ("aa",10,11L,"bb",20,22L) the key becomes ["aa","10","bb","20"], and the loop stops
            // once index reaches 6.
            if (index % 3 == 2)
            {
                index++;
            }

            if (index >= param.Length || key.Length == 0)
            {
                break;
            }

            key[i] = param[index].ToString();
            index++;
        }

        content = StrDictionary.GetClientDictionaryString("#{" + strId + "}", key);

        List<UrlData> url = new List<UrlData>();
        if (param.Length > 1)
        {
            // Links come from each triple's name and its third element, the guid, which must be a
            // boxed long for the cast to succeed.
            for (int i = 0; i < param.Length; i += 3)
            {
                if (i >= param.Length)
                {
                    break;
                }

                if (!string.IsNullOrEmpty(content))
                {
                    string str = param[i] as string;
                    int startPos = content.IndexOf(str);
                    if (startPos >= 0)
                    {
                        url.Add(CreateUrlData(str, startPos, EChatUrlType.Person, ((long)param[i + 2]).ToString()));
                    }
                }
            }
        }

        GameManager.gameManager.ChatManager.AddLocalChat(EChannalType.System, content, null, url);
    }

    //通过当前位置和插入字符串长度来设置后续文字url的位置，这个方法来处理，以在content里增加一些信息后要重新调整url的开始位置
    public static void ResetUrlDataStartPosition(List<UrlData> list, int startIdx, int pos, int length)
    {
        // Entries from startIdx on whose StartPos is at or after pos are moved by length, which
        // may be negative. Inserting three characters at 5 moves a link at 5 to 8 and leaves one
        // at 4 alone; CheckShieldString passes 1 minus the masked word's length.
        for (int i = startIdx; i < list.Count; i++)
        {
            if (pos <= list[i].StartPos)
            {
                list[i].StartPos += length;
            }
        }
    }

    /// <summary>
    /// Returns false only for a duplicate: an entry with the same display text after
    /// GetUrlShowName, the same type and identical params in the same order. A different param
    /// count counts as distinct. Comparing against the bracketed form lets it match records made by
    /// CreateUrlData.
    /// </summary>
    public static bool CanAddUrlData(List<UrlData> list, string showStr, int nType, params string[] param)
    {
        string finalShowStr = GetUrlShowName(showStr, (EChatUrlType)nType);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].ShowStr == finalShowStr && list[i].UrlType == nType)
            {
                bool bAdd = false;
                if (list[i].Params.Count == param.Length)
                {
                    bAdd = true;
                    for (int j = 0; j < list[i].Params.Count; j++)
                    {
                        if (list[i].Params[j] != param[j])
                        {
                            bAdd = false;
                        }
                    }
                }
                if (bAdd)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Produces the tagged form, e.g. type 3 with params ["9","1"] and show text "[X]" gives
    /// "[url=3_9_1][X][/url]".
    /// </summary>
    public static string GetFullUrlString(UrlData vUrlData)
    {
        //[url=GUID_richid_type]
        string str = "[url=" + vUrlData.UrlType.ToString();
        for (int i = 0; i < vUrlData.Params.Count; i++)
        {
            str = str + "_" + vUrlData.Params[i];
        }
        str = str + "]" + vUrlData.ShowStr + "[/url]";

        return str;
    }

    public static string GetUrlString(UrlData vUrlData)
    {
        // Same as the tag contents without brackets or show text, e.g. "3_9_1". OnClickLink and
        // SetURLColor(string) split this on "_" (type first, then params), and GetUrlDataByUrlstr
        // matches records against it.
        string str = vUrlData.UrlType.ToString();
        for (int i = 0; i < vUrlData.Params.Count; i++)
        {
            str = str + "_" + vUrlData.Params[i];
        }

        return str;
    }

    #endregion



    #region 是否包含表情符号
    public static bool IsContainEmotion(string text, string anatext, out int startIdx, out int endIdx, out string symbol)
    {
        // Outputs are reset first so every false return leaves 0, 0 and "".
        startIdx = 0;
        endIdx = 0;
        symbol = "";

        // anatext must occur in text; scanning starts at its first occurrence.
        if (!text.Contains(anatext))
        {
            return false;
        }

        // startIdx and endIdx are absolute positions in text, while tempStr and tempStr2 are
        // shrinking copies of anatext with tempIdx and tempIdx2 as indices inside them. The
        // absolute position of "[:" is startIdx + tempIdx, and that of "]" is endIdx + tempIdx2.
        int fromIdx = 0;
        fromIdx = text.IndexOf(anatext);
        startIdx = fromIdx;
        endIdx = fromIdx;

        string tempStr = anatext;//解析字段
        string tempStr2 = anatext;//解析字段
        int tempIdx;
        int tempIdx2;

        while (true)
        {
            //找[:
            if (tempStr.Contains("[:"))
            {
                tempIdx = tempStr.IndexOf("[:");
                // Each new "[:" candidate restarts the search for "]" from the start of anatext.
                tempStr2 = anatext;
                endIdx = fromIdx;

                //找]
                while (true)
                {
                    if (tempStr2.Contains("]"))
                    {
                        tempIdx2 = tempStr2.IndexOf("]");
                    }
                    else
                    {
                        return false;
                    }

                    // A "]" at or before two past "[:" lies before the opener or leaves no room
                    // for digits; it is cut off and the next "]" is tried. If no "]" remains, the
                    // method returns false.
                    if (endIdx + tempIdx2 <= startIdx + tempIdx + 2)//如果([:)和(])距离太近，比如([] [:) ,则不采取
                    {
                        endIdx = endIdx + (tempIdx2 + 1);
                        tempStr2 = tempStr2.Remove(0, tempIdx2 + 1);
                        continue;
                    }
                    else
                    {
                        break;
                    }
                }

                int fromIdx2 = -1;
                // The digits between the markers have length abs("]") - abs("[:") - 2. For text
                // "hi [:12] x", "[:" is at 3 and "]" at 7, so Substring(5, 2) gives "12".
                bool arad = int.TryParse(text.Substring(tempIdx + startIdx + 2, endIdx + tempIdx2 - tempIdx - startIdx - 2), out fromIdx2);
                if (arad)
                {
                    fromIdx2 = -1;
                    fromIdx2 = int.Parse(text.Substring(tempIdx + startIdx + 2, endIdx + tempIdx2 - tempIdx - startIdx - 2));
                }
                // A known expression id ends the search: the outputs span "[:" through "]"
                // inclusive, so the example above returns 3, 7 and "[:12]".
                if (DataInstance<Tab_ChatExpression>.Instance.GetDataById(fromIdx2) != null)
                {
                    bool bIsContainxxx = true;
                    startIdx = startIdx + tempIdx;
                    endIdx = endIdx + tempIdx2;
                    symbol = text.Substring(startIdx, endIdx - startIdx + 1);
                    return bIsContainxxx;
                }
                else
                {
                    // Not a known expression: the text up to and including this "[" is dropped and
                    // the next "[:" after it is tried.
                    tempStr = tempStr.Remove(0, tempIdx + 1);
                    startIdx = startIdx + tempIdx + 1;
                    continue;
                }
            }
            else
            {
                return false;
            }
        }
    }

    #endregion

    public static void SetUpNGUIText(UILabel nLabel)
    {
        if (nLabel == null)
        {
            return;
        }

        // Loads the label's font settings into the static NGUIText state; the three assignments
        // after it override parts of that state, and later NGUIText measurements use it.
        nLabel.UpdateNGUIText();

        NGUIText.encoding = true;
        NGUIText.symbolStyle = NGUIText.SymbolStyle.Colored;
        // A very large rectangle width is set for the measurements that follow.
        NGUIText.rectWidth = 1000000;
    }

    public static bool GetUrlPositionInLabel(UILabel nLabel, string strUrl, out Vector3 nPos)
    {
        nPos = Vector3.zero;
        bool nRes = false;
        if (string.IsNullOrEmpty(strUrl))
        {
            return nRes;
        }

        SetUpNGUIText(nLabel);

        string text = nLabel.text;
        // The test runs on the raw label text, including color codes, so strUrl must appear there
        // exactly as written. Once it matches, the method returns true whatever position is
        // computed.
        if (!text.Contains(strUrl))
        {
            return nRes;
        }
        else
        {
            nRes = true;
        }
        // The text is cut just after the first occurrence of strUrl and stripped of NGUI symbols,
        // so it measures like the printed glyphs.
        text = text.Substring(0, text.IndexOf(strUrl) + strUrl.Length);
        text = NGUIText.StripSymbols(text);

        int startIndex = 0;
        Vector2 b = Vector2.zero;
        // The printed height of the first character serves as the height of one line.
        Vector2 c = NGUIText.CalculatePrintedSize(text.Substring(0, 1));
        float sollHeight = c.y;
        // Each prefix is measured from startIndex. When the span grows taller than one line, a new
        // line has started and startIndex moves to i-1, so the final x is the width of the last
        // line only, plus 1.
        for (int i = 0; i <= text.Length; i++)
        {
            b = NGUIText.CalculatePrintedSize(text.Substring(startIndex, i - startIndex));
            if (b.y > sollHeight)
            {
                startIndex = i - 1;
            }
            nPos.x = b.x;
            if (i == text.Length)
            {
                nPos.x = (int)(NGUIText.CalculatePrintedSize(text.Substring(startIndex, i - startIndex)).x) + 1;
            }
        }
        // y counts downward as a negative value: minus the total height plus one line height plus
        // 3. A single line gives 3, and each further line lowers it by the extra printed height.
        nPos.y = -NGUIText.CalculatePrintedSize(text).y + sollHeight + 3;

        return nRes;
    }

    public static UrlData GetUrlDataByUrlstr(List<UrlData> nUrlList, string nUrl)
    {
        UrlData nUrlData = null;
        // Linear search where the first record whose GetUrlString equals nUrl wins; null if none
        // matches. nUrlList must not be null.
        for (int i = 0; i < nUrlList.Count; i++)
        {
            if (GetUrlString(nUrlList[i]).Equals(nUrl))
            {
                nUrlData = nUrlList[i];
                break;
            }
        }

        return nUrlData;
    }

    public static void SetUrlStartPosition(string str, List<UrlData> nUrlList)
    {
        if (nUrlList == null)
        {
            return;
        }

        // Iterates backwards so RemoveAt does not shift entries not yet visited.
        for (int i = nUrlList.Count - 1; i >= 0; i--)
        {
            // A record that already has a position is kept only if its show text appears somewhere
            // in str; the stored offset itself is not checked.
            if (nUrlList[i].StartPos >= 0)
            {
                if (!str.Contains(nUrlList[i].ShowStr))
                {
                    nUrlList.RemoveAt(i);
                    continue;
                }
                else
                {
                    continue;
                }
            }
            else
            {
                // A negative StartPos marks an unplaced record: it takes the index of the first
                // occurrence of its show text, or is removed if the text is absent.
                int idx = str.IndexOf(nUrlList[i].ShowStr);
                if (idx < 0)
                {
                    nUrlList.RemoveAt(i);
                }
                else
                {
                    nUrlList[i].StartPos = idx;
                }
            }
        }
    }

    public static string SetURLColor(string url, string showName)
    {
        // url is in GetUrlString form; fewer than two fields or a non-numeric type gives the
        // default link color ChatURLColor[0].
        string[] param = url.Split('_');
        if (param.Length < 2)
        {
            return SetTextColor(ColorManager.ChatURLColor[0], showName);
        }

        int type = -1;
        if (!int.TryParse(param[0], out type))
        {
            return SetTextColor(ColorManager.ChatURLColor[0], showName);
        }
        return SetURLColor((EChatUrlType)type, param.Length > 1 ? param[1] : null, param.Length > 2 ? param[2] : null, showName);
    }

    public static string SetURLColor(UrlData url, string showName)
    {
        if (url == null)
        {
            return SetTextColor(ColorManager.ChatURLColor[0], showName);
        }
        // Params[0] and Params[1] become param1 and param2; a null record gets the default color.
        return SetURLColor((EChatUrlType)url.UrlType, url.Params.Count > 0 ? url.Params[0] : null, url.Params.Count > 1 ? url.Params[1] : null, showName);
    }

    public static string SetURLColor(EChatUrlType type, string param1, string param2, string showName)
    {
        switch (type)
        {
            // For Equip, param2 is the quality index itself, range-checked against the quality
            // color array.
            case EChatUrlType.Equip:
                if (string.IsNullOrEmpty(param2))
                {
                    return SetTextColor(ColorManager.ChatURLColor[0], showName);
                }
                int tempType1 = -1;
                if (!int.TryParse(param2, out tempType1))
                {
                    return SetTextColor(ColorManager.ChatURLColor[0], showName);
                }
                if (tempType1 < 0 || tempType1 >= ColorManager.ChatItemQualityColor.Length)
                {
                    return SetTextColor(ColorManager.ChatURLColor[0], showName);
                }
                return SetTextColor(ColorManager.ChatItemQualityColor[tempType1], showName);
            // For Item, param1 is an item id. Its quality from ItemTool is accepted only in 0..6
            // and then used as the index, so ChatItemQualityColor needs at least seven entries.
            case EChatUrlType.Item:
                int itemId = -1;
                if (!int.TryParse(param1, out itemId))
                {
                    return SetTextColor(ColorManager.ChatURLColor[0], showName);
                }
                int nQuality = ItemTool.GetItemQuality(itemId);
                if (nQuality < 0 || nQuality > 6)
                {
                    return SetTextColor(ColorManager.ChatURLColor[0], showName);
                }
                return SetTextColor(ColorManager.ChatItemQualityColor[nQuality], showName);
            // For ShenShouEquip, param2 is a row id in Tab_ShenShouEquipBase, and that row's
            // Quality picks the color.
            case EChatUrlType.ShenShouEquip:
                if (string.IsNullOrEmpty(param2))
                {
                    return SetTextColor(ColorManager.ChatURLColor[0], showName);
                }
                int shenshouId = -1;
                if (!int.TryParse(param2, out shenshouId))
                {
                    return SetTextColor(ColorManager.ChatURLColor[0], showName);
                }
                Tab_ShenShouEquipBase baseData = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(shenshouId);
                if (baseData == null)
                {
                    return SetTextColor(ColorManager.ChatURLColor[0], showName);
                }
                return SetTextColor(ColorManager.ChatItemQualityColor[(int)baseData.Quality], showName);
            // NewStarSoulEquip follows the same pattern with Tab_CommonItem rows.
            case EChatUrlType.NewStarSoulEquip:
                if (string.IsNullOrEmpty(param2))
                {
                    return SetTextColor(ColorManager.ChatURLColor[0], showName);
                }
                int starsoulId = -1;
                if (!int.TryParse(param2, out starsoulId))
                {
                    return SetTextColor(ColorManager.ChatURLColor[0], showName);
                }
                Tab_CommonItem starBaseData = DataInstance<Tab_CommonItem>.Instance.GetDataById(starsoulId);
                if (starBaseData == null)
                {
                    return SetTextColor(ColorManager.ChatURLColor[0], showName);
                }
                return SetTextColor(ColorManager.ChatItemQualityColor[(int)starBaseData.Quality], showName);
            case EChatUrlType.Team:
                return SetTextColor(ColorManager.ChatURLColor[1], showName);
            case EChatUrlType.PersonBoard:
                // A fixed color tag literal, not a ColorManager entry.
                return SetTextColor("[96abacff]", showName);
            // Same rule as Item; itemId and nQuality are the variables declared in the Item case,
            // since all switch sections share one scope.
            case EChatUrlType.CuiLian:
                itemId = -1;
                if(!int.TryParse(param1, out itemId))
                {
                    return SetTextColor(ColorManager.ChatURLColor[0], showName);
                }
                nQuality = ItemTool.GetItemQuality(itemId);
                if (nQuality < 0 || nQuality > 6)
                {
                    return SetTextColor(ColorManager.ChatURLColor[0], showName);
                }
                return SetTextColor(ColorManager.ChatItemQualityColor[nQuality], showName);
        }
        // Any other type gets the default link color.
        return SetTextColor(ColorManager.ChatURLColor[0], showName);
    }

    public static void OnClickLink(string url, bool bIsRight = true, bool isKuaFu = false)
    {
        ChatManager chatManager = GameManager.gameManager.ChatManager;
        Obj_MainPlayer player = ObjManager.Instance.MainPlayer;
        // Fields follow GetUrlString. At least two fields and a numeric type are required, or
        // nothing happens. bIsRight reaches the Equip and ShenShouEquip tips, and isKuaFu stops
        // Person, CheckOtherPlayerInfo and GuildTaskTips with tip 2235.
        string[] param = url.Split('_');
        if (param.Length < 2) return;
        int type = -1;
        if (!int.TryParse(param[0], out type)) return;
        EChatUrlType chatUrlType = (EChatUrlType)type;
        if (chatUrlType == EChatUrlType.Item)
        {
            int itemId = -1;
            if (!int.TryParse(param[1], out itemId))
            {
                return;
            }
            // JieYuanEquip items are flagged as another player's and shown in their own tip,
            // returning before the generic path.
            if (ItemTool.GetItemClass(itemId) == EItemClass.EIClass_JieYuanEquip)
            {
                //缘
                GameManager.gameManager.OtherPlayerData.IsOtherTips = true;  //别人物品
                PopTip.Instance.ToPopJieYuanEquipTip(itemId, GameManager.gameManager.PlayerDataPool.ChatUrlPosition, true, false);
                return;
            }
            // The tip item is built from the id alone, with ItemGuid -1, so it is not tied to any
            // owned item.
            CItem tempItem = new CItem();
            tempItem.ItemId = itemId;
            tempItem.ItemGuid = -1;
            // Items whose common-item ClassID is 16 go to the rune tip instead of the generic item
            // tip.
            if (tempItem.GetCommonItemTab.ClassID == 16)
            {
                PopTip.Instance.ToPopRuneItemTips(tempItem, null, GameManager.gameManager.PlayerDataPool.ChatUrlPosition, true);
                return;
            }
            PopTip.Instance.ToPopItemTips(tempItem, null, GameManager.gameManager.PlayerDataPool.ChatUrlPosition, true, false);  
        }
        else if (chatUrlType == EChatUrlType.Equip)
        {
            ulong guid = 0;
            if (!ulong.TryParse(param[1], out guid))
            {
                return;
            }
            // The equip is looked up by guid among equips the ChatManager holds for chat display.
            ShowItem equip = chatManager.GetChatShowEquip(guid);
            CItem findItemId;
            if (equip != null)
            {
                // The item is marked as another player's first; the IsMyEquip check below may
                // clear the flag.
                GameManager.gameManager.OtherPlayerData.IsOtherTips = true;  //别人物品
                //如果是我自己装备也要创建数据
                findItemId = null;
                // If the guid matches an item in the player's own backpack or equip pack, the
                // displayed item is replaced by that live item and given the player's tattoo
                // level, and the tip shows it as the player's own.
                if (IsMyEquip(equip.Equip.ItemGuid, out findItemId))
                {
                    GameManager.gameManager.OtherPlayerData.IsOtherTips = false;
                    if (findItemId != null)
                    {
                        equip.Equip = findItemId;
                        equip.TattooLevel = GameManager.gameManager.PlayerDataPool.InlayData.GetTattooLevel();
                    }

                    PopTip.Instance.ToPopOtherItemTips(equip, GameManager.gameManager.PlayerDataPool.ChatUrlPosition, bIsRight, false);
                }
                else
                {
                    PopTip.Instance.ToPopOtherItemTips(equip, GameManager.gameManager.PlayerDataPool.ChatUrlPosition, bIsRight, false);
                }
            }
            else
            {
                // When nothing is held locally, the server is asked with the link type and guid,
                // and no tip is shown at this point.
                GC_DispatchEventList.CG_ChatClickUrl_Ask r = new GC_DispatchEventList.CG_ChatClickUrl_Ask();
                r.Type = (int)chatUrlType;
                r.Guid = guid;
                NetworkSystem.Instance.SendMessage(r);
            }
        }
        else if (chatUrlType == EChatUrlType.ShenShouEquip)
        {
            ulong guid = 0;
            if (!ulong.TryParse(param[1], out guid))
            {
                return;
            }
            // Both the held entry and its ShenShouItem are required. The tip reads its item from
            // PlayerDataPool.TipShenShouEquipItem, so that field is set before popping.
            ShowItem item = chatManager.GetChatShowEquip(guid);
            if (item != null && item.ShenShouItem != null)
            {
                GameManager.gameManager.PlayerDataPool.TipShenShouEquipItem = item.ShenShouItem;
                PopTip.Instance.ToPopShenShouEquipTip(GameManager.gameManager.PlayerDataPool.ChatUrlPosition, bIsRight, false, false, -1);
            }
            else
            {
                GC_DispatchEventList.CG_ChatClickUrl_Ask r = new GC_DispatchEventList.CG_ChatClickUrl_Ask();
                r.Type = (int)chatUrlType;
                r.Guid = guid;
                NetworkSystem.Instance.SendMessage(r);
            }
        }
        else if (chatUrlType == EChatUrlType.NewStarSoulEquip)
        {
            ulong guid = 0;
            if (!ulong.TryParse(param[1], out guid))
            {
                return;
            }
            ShowItem equip = chatManager.GetChatShowEquip(guid);
            CItem findItemId;
            if (equip != null)
            {
                // The tip item is built from the held entry's Id with guid -1; star-soul level and
                // trait data come from the same entry.
                findItemId = new CItem();
                findItemId.ItemId = equip.Id;
                findItemId.ItemGuid = -1;
                //xinghunlevel 星魂等级
                //teZhi 增加特质
                PopTip.Instance.ToPopNewStarSoulEquipTip(findItemId, null, GameManager.gameManager.PlayerDataPool.ChatUrlPosition, true, true, equip.XingHunLevel, equip.TeZhiList, equip.TeZhiAllStrengthLvl);
            }
            else
            {
                GC_DispatchEventList.CG_ChatClickUrl_Ask r = new GC_DispatchEventList.CG_ChatClickUrl_Ask();
                r.Type = (int)chatUrlType;
                r.Guid = guid;
                NetworkSystem.Instance.SendMessage(r);
            }
        }
        else if (chatUrlType == EChatUrlType.Achieve)
        {
            int id = -1;
            if (!int.TryParse(param[1], out id))
            {
                return;
            }
            // The id is only parsed, then passed on through the event.
            CEventManager.Instance.FireEvent<int>(EEventType.ShowOtherAchieve, id);
        }
        else if (chatUrlType == EChatUrlType.FairyLand)
        {
            // Needs id, owner name and time in fields 1 to 3. The callback runs when UI 311 is
            // shown and fires ShowOtherFairy with the values it captured.
            if (param.Length < 4)
            {
                return;
            }
            int id = -1;
            if (!int.TryParse(param[1], out id))
            {
                return;
            }
            string name = param[2];
            long time = -1;
            if (!long.TryParse(param[3], out time))
            {
                return;
            }
            UIManager.ShowUI(311, (bool bSync, object[] vParam) =>
                {
                    AchieveParams tempInfo = new AchieveParams();
                    tempInfo.Id = id;
                    tempInfo.OwnerName = name;
                    tempInfo.AchvedTime = time;
                    CEventManager.Instance.FireEvent<AchieveParams>(EEventType.ShowOtherFairy, tempInfo);
                });
        }
        else if (chatUrlType == EChatUrlType.Team)
        {
            // Needs platform row id, team id, min level and max level in fields 1 to 4; any parse
            // failure or unknown platform row ends silently.
            if (param.Length < 5)
            {
                return;
            }
            int tablePlatformID = -1;
            if (!int.TryParse(param[1], out tablePlatformID))
            {
                return;
            }
            Tab_TeamPlatform platformData = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(tablePlatformID);
            if (platformData == null)
            {
                return;
            }
            int teamId = -1;
            if (!int.TryParse(param[2], out teamId))
            {
                return;
            }
            // Clicking a link to the team the player is already in shows tip 1002 and sends
            // nothing.
            if (player.IsInTeam() && player.TeamId == teamId)
            {
                MessageTipManager.ShowTips(1002);
                return;
            }
            int minLevel = -1;
            if (!int.TryParse(param[3], out minLevel))
            {
                return;
            }
            int maxLevel = -1;
            if (!int.TryParse(param[4], out maxLevel))
            {
                return;
            }
            bool bLevelFlag = true;
            // A negative MinLevelLimit on the platform row makes the check use BigLevel instead of
            // Level, and tip 1031 instead of 1030. Example: range 30..50 with Level 25 shows 1030.
            if (platformData.MinLevelLimit < 0)
            {
                bLevelFlag = false;
            }
            int myLevel = bLevelFlag ? player.BaseAttr.Level : (int)player.BaseAttr.BigLevel;
            if (myLevel < minLevel || myLevel > maxLevel)
            {
                MessageTipManager.ShowTips(bLevelFlag ? 1030 : 1031);
            }
            else
            {
                // A player in another team first gets a confirm box whose OK calls
                // RequestJoinTeamByTeamId with teamId; a player with no team sends the request
                // directly.
                if (player.IsInTeam())
                {
                    if (player.TeamId != teamId)
                    {
                        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1052}"), null, GameManager.gameManager.TeamManager.RequestJoinTeamByTeamId, null, teamId, null);
                    }
                }
                else
                {
                    GameManager.gameManager.TeamManager.RequestJoinTeam(teamId);
                }
                
            }
        }
        else if (chatUrlType == EChatUrlType.Person)
        {
            if (isKuaFu)
            {
                MessageTipManager.ShowTips(2235);
                return;
            }
            // Convert.ToInt64 throws on a non-numeric guid, unlike the TryParse branches; clicking
            // the player's own link does nothing.
            long destGuid = Convert.ToInt64(param[1]);
            if (player.GUID == destGuid)
            {
                return;
            }
            GC_DispatchEventList.CG_ChatUserInfo_Ask r = new GC_DispatchEventList.CG_ChatUserInfo_Ask();
            r.Guid = destGuid;
            NetworkSystem.Instance.SendMessage(r);
        }
        else if (chatUrlType == EChatUrlType.AddFriend || chatUrlType == EChatUrlType.PersonBoard)
        {
            // Field 1 is a guid, field 2 a name, and fields 3 and 4 ints, passed to
            // PreAddOrDelFriend in the order 4 then 3; Parse throws on malformed fields.
            GameManager.gameManager.FriendManager.PreAddOrDelFriend(param[2], int.Parse(param[4]), int.Parse(param[3]), long.Parse(param[1]), true);
        }
        else if (chatUrlType == EChatUrlType.GuildDinner)
        {
            // Field 1 is a kind whose values 1 and 2 pick the tips below, field 2 the creator's
            // guid and field 3 the end time.
            int type2 = Convert.ToInt32(param[1]);

            long creatorId = Convert.ToInt64(param[2]);

            // The creator clicking their own link gets a tip for the kind, and nothing is sent.
            if (ObjManager.Instance.MainPlayer.GUID == creatorId)
            {
                if (type2 == 1)
                {
                    MessageTipManager.ShowTips(10235);
                }
                if (type2 == 2)
                {
                    MessageTipManager.ShowTips(10258);
                }
                return;
            }

            // DateTime ticks are 100 ns, so the factor 10000 treats CurServerTime as milliseconds,
            // while field 3 is read directly as ticks. Once server time reaches the end time, a
            // tip for the kind is shown and nothing is sent.
            System.DateTime dt1 = new DateTime(ServerTimeHelper.CurServerTime * 10000);

            System.DateTime dt2 = new DateTime(Convert.ToInt64(param[3]));

            if (dt1 >= dt2)
            {
                if (type2 == 1)
                {
                    MessageTipManager.ShowTips(10240);
                }
                if (type2 == 2)
                {
                    MessageTipManager.ShowTips(10244);
                }
                return;
            }

            // Otherwise the request is sent with the kind, creator and end time taken from the
            // fields.
            GC_DispatchEventList.CG_ClickGuildDinnerUrl msg = new GC_DispatchEventList.CG_ClickGuildDinnerUrl();

            msg.Type = Convert.ToInt32(param[1]);

            msg.CreatorId = creatorId;

            msg.EndTime = Convert.ToInt64(param[3]);

            NetworkSystem.Instance.SendMessage(msg);
        }
        else if (chatUrlType == EChatUrlType.CheckOtherPlayerInfo)
        {
            if (isKuaFu)
            {
                MessageTipManager.ShowTips(2235);
                return;
            }
            CG_CheckOtherPlayerInfo msg = new CG_CheckOtherPlayerInfo();
            msg.Guid = Convert.ToInt64(param[1]);
            NetworkSystem.Instance.SendMessage(msg);
        }
        else if (chatUrlType == EChatUrlType.GotoWorldBoss)
        {
            // An unparsable trigger id ends silently.
            int nTriggleId = -1;
            if (int.TryParse(param[1], out nTriggleId))
            {
                GameManager.gameManager.PlayerDataPool.WorldBossData.RequestGotoWorldBoss(nTriggleId);
            }
        }
        else if (chatUrlType == EChatUrlType.OpenAcceptUI)
        {
            int nIndex = -1;
            if (int.TryParse(param[1], out nIndex))
            {
                // Indices 2 and 6 are gated by FunctionOpen bits 143 and 184, with their own tips;
                // other indices open UI 231 without a check, handing the index to
                // WorldBossUILogic.OnItemBtnClick.
                if (nIndex == 2)
                {
                    if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 143))
                    {
                        MessageTipManager.ShowTips(14519);
                        return;
                    }
                }
                else if (nIndex == 6)
                {
                    if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 184))
                    {
                        MessageTipManager.ShowTips(14532);
                        return;
                    }
                }
                UIManager.ShowUI(231, WorldBossUILogic.OnItemBtnClick, nIndex);
            }
        }
        else if (chatUrlType == EChatUrlType.OpenWorldServerUI)
        {
            int nIndex = -1;
            if (int.TryParse(param[1], out nIndex))
            {
                // Indices 3 and 5 are gated by FunctionOpen bits 190 and 201; UI 385 then opens
                // with the index passed to WorldServerUIControlcs.OnOpenUI.
                if (nIndex == 3)
                {
                    if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 190))
                    {
                        MessageTipManager.ShowTips(46321);
                        return;
                    }
                }
                else if (nIndex == 5)
                {
                    if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 201))
                    {
                        MessageTipManager.ShowTips(4727);
                        return;
                    }
                }
                UIManager.ShowUI(385, WorldServerUIControlcs.OnOpenUI, nIndex);
            }
        }
        else if (chatUrlType == EChatUrlType.AutoPath || chatUrlType == EChatUrlType.OpenAcceptAddress)     //打开自动寻路
        {
            // Fields are scene id, instance, x and z, read with Parse so malformed input throws.
            // GoToPosition asks for confirmation before moving.
            int nScenceID = int.Parse(param[1]);
            int nInstId = int.Parse(param[2]);
            float nPosx = float.Parse(param[3]);
            float nPosZ = float.Parse(param[4]);
            GoToPosition(nScenceID, nInstId, nPosx, nPosZ);
        }
        else if (chatUrlType == EChatUrlType.GuildTaskTips)
        {
            if (isKuaFu)
            {
                MessageTipManager.ShowTips(2235);
                return;
            }
            //! ApplyPlayerGuild 公会备选面板
            GC_DispatchEventList.CG_ApplyPlayerGuild msg = new GC_DispatchEventList.CG_ApplyPlayerGuild();
            // long.Parse throws on a malformed guild id.
            msg.GuildId = long.Parse(param[1]);
            NetworkSystem.Instance.SendMessage(msg);
        }
        else if (chatUrlType == EChatUrlType.CuiLian)
        {
            int itemId = -1;
            if (!int.TryParse(param[1], out itemId))
            {
                return;
            }
            // Needs item id and CuiLian level. The temporary item carries the level so the tip can
            // show it.
            int cuilian = 0;
            if (!int.TryParse(param[2], out cuilian))
            {
                return;
            }
            CItem tmpCik = new CItem();
            tmpCik.ItemId = itemId;
            tmpCik.ItemGuid = -1;
            tmpCik.CuiLianLevel = cuilian;
            PopTip.Instance.ToPopItemTips(tmpCik, null, GameManager.gameManager.PlayerDataPool.ChatUrlPosition, true, false, true);
        }
    }

    public static void GoToPosition(int nSceneId, int nSceneInstId, float fPosX, float fPosZ)
    {
        // Travel is refused with tip 11003 while the running scene's type is 2, or silently if
        // that scene has no row.
        Tab_SceneClass data = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        if (data == null)
        {
            return;
        }
        if (data.Type == 2)
        {
            MessageTipManager.ShowTips(11003);
            return;
        }

        // An unknown target scene shows tip 1117.
        Tab_SceneClass tabScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(nSceneId);
        if (tabScene == null)
        {
            MessageTipManager.ShowTips(1117);
            return;
        }
        
        string title = StrDictionary.GetClientDictionaryString("#{1118}");
        // The instance is shown 1-based after the scene name, so instance 0 appears as the name
        // followed by "1".
        string desc = StrDictionary.GetClientDictionaryString("#{1119}", tabScene.Name + (nSceneInstId + 1));
        AutoSearchPoint param = new AutoSearchPoint(nSceneId, fPosX, fPosZ, nSceneInstId);
        // OnGotoPosition receives the AutoSearchPoint only if the player confirms the box.
        MessageBoxLogic.OpenOKCancelBox(desc, title, OnGotoPosition, null, param, null, NGUIText.Alignment.Center, 5);
    }

    static private void OnGotoPosition(object vParam)
    {
        // A parameter that is not an AutoSearchPoint does nothing.
        AutoSearchPoint data = vParam as AutoSearchPoint;
        if (data == null)
        {
            return;
        }
        //等级是否足够！
        Tab_SceneClass tabScene = DataInstance<Tab_SceneClass>.Instance.GetDataById(data.SceneID);
        if (tabScene == null)
        {
            return;
        }
        else
        {
            // A player below the scene's LevelLimit gets tip 11002 with the limit.
            if (GameManager.gameManager.PlayerDataPool.AttrData.Level < tabScene.LevelLimit)
            {
                MessageTipManager.ShowTips(11002, tabScene.LevelLimit);
                return;
            }
        }
        int valid = WorldBossData.GetWorldBossIdBySceneId(data.SceneID);
        // If the player is not already in the exact scene and instance, and the scene maps to a
        // world boss id above 0, travel is handed to RequestGotoWorldBoss. Otherwise the path is
        // built here.
        if (GameManager.gameManager.PlayerDataPool.CurSceneClassId != data.SceneID || GameManager.gameManager.PlayerDataPool.CurSceneInstId != data.InstId )
        {
            if (valid > 0)
            {
                GameManager.gameManager.PlayerDataPool.WorldBossData.RequestGotoWorldBoss(valid, data);
                return;
            }
        }
        // The instance id is passed in an object array so AfterAutoFindWay can compare it on
        // arrival.
        GameManager.gameManager.AutoSearch.BuildPath(data, true, true, 2f, AfterAutoFindWay, new object[] { data.InstId});//寻路
    }

    static private void GoToPosition(object vParam)
    { 
        WorldBossData.PositionData data = vParam as WorldBossData.PositionData;
        AutoSearchPoint point = data.Point;
        GameManager.gameManager.AutoSearch.BuildPath(point, true, true, 2f, AfterAutoFindWay, new object[] { point.InstId});
        UIManager.CloseUI(296);
    }


    public static void AfterAutoFindWay(params object[] vParams)
    {
        // vParams[0] is the instance id, read back through ToString and Parse. When the player's
        // current instance differs, the main player is asked to switch to that mirror.
        int sceneInId = int.Parse(vParams[0].ToString());
        if (GameManager.gameManager.PlayerDataPool.CurSceneInstId != sceneInId)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeSceneMirror msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeSceneMirror();
            msg.SceneInstId = sceneInId;
            ObjManager.Instance.MainPlayer.ChangeScene(msg);
        }
    }

    static private bool IsMyEquip(long lGuid, out CItem vItem)
    {
        vItem = null;
        // The backpack is searched before the equip pack and the first guid match wins; on false,
        // vItem stays null.
        List<CItem> backPack = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
        List<CItem> equipPack = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();

        for (int i = 0; i < backPack.Count; i++)
        {
            if (backPack[i].ItemGuid == lGuid)
            {
                vItem = backPack[i];
                return true;
            }
        }

        for (int i = 0; i < equipPack.Count; i++)
        {
            if (equipPack[i].ItemGuid == lGuid)
            {
                vItem = equipPack[i];
                return true;
            }
        }

        return false;
    }

    public static string SetTextColor(string color, string content)
    {
        // "[-]" is NGUI's end tag that restores the previous color, so color should be an opening
        // tag such as GetStringByColor returns.
        return color + content + "[-]";
    }

    public static string GetStringByColor(Color color)
    {
        // Wraps the hex string from UIManager in square brackets to form an NGUI color tag.
        return ("[" + UIManager.Instance().GetColorString(color) + "]");
    }

    /// <summary>
    /// 返回聊天频道颜色，跨服聊天显示国战频道颜色
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static string GetChannalColor(EChannalType type)
    {
        // The enum value is the index into ChannalColor; an index outside the array returns null,
        // which callers must handle.
        int nIndex = (int)type;
        if (type == EChannalType.KuaFuChannel)
        {
            nIndex = (int)EChannalType.KingChannel;
        }
        if (nIndex < 0 || nIndex >= ColorManager.ChannalColor.Length)
        {
            return null;
        }
        return ColorManager.ChannalColor[nIndex];
    }
    public static string GetChannelSprite(EChannalType channel)
    { 
        // Unlisted channels get an empty sprite name, and several channels share a sprite.
        string sprite = "";
        switch (channel)
        {
            case EChannalType.ComChannal:
                sprite = "talk_4";
                break;
            case EChannalType.SpellCry:
                sprite = "talk_3";
                break;
            case EChannalType.Horn:
                sprite = "talk_5";
                break;
            case EChannalType.Team:
                sprite = "talk_1";
                break;
            case EChannalType.System:
                sprite = "talk_2";
                break;
            case EChannalType.Guild:
                sprite = "talk_7";
                break;
            case EChannalType.Privacy:
                sprite = "talk_6";
                break;
            case EChannalType.MapChannal:
                sprite = "talk_1";
                break;
            case EChannalType.KingChannel:
                sprite = "talk_1";
                break;
            case EChannalType.KuaFuChannel:
                sprite = "talk_8";
                break;
            case EChannalType.Recruit:
                sprite = "talk_9";
                break;
            case EChannalType.GuildTeam:
                sprite = "talk_8";
                break;
        }
        return sprite;
    }

    public static UrlData CloneUrlData(UrlData vSource)
    {
        // Params are copied one by one into the clone's own list, so later edits to one list do
        // not affect the other.
        UrlData target = new UrlData();
        target.ShowStr = vSource.ShowStr;
        target.StartPos = vSource.StartPos;
        target.UrlType = vSource.UrlType;

        for (int i = 0; i < vSource.Params.Count; i++)
        {
            string temp = vSource.Params[i];
            target.Params.Add(temp);
        }
        return target;
    }

    //! 检查屏蔽字
    public static string CheckShieldString(string text, List<UrlData> lstUrl, EChannalType channal, bool bUserSend)
    {
        // Guild and private-channel text, and any text with bUserSend set, is returned unchanged.
        if (channal == EChannalType.Guild || channal == EChannalType.Privacy)
        {
            return text;
        }
        if (bUserSend)
        {
            return text;
        }
        string szSource = text;
        // Matching uses a lowercase copy, while szSource keeps the original case; both are edited
        // at the same indices so they stay aligned.
        text = text.ToLower();
        foreach (KeyValuePair<int, Tab_ShieldString> kv in DataInstance<Tab_ShieldString>.Instance.GetData())
        {
            string szMatch = kv.Value.ShieldStr.ToLower();
            int nPos = 0;
            // Each word is handled at most 100 times. nPos moves one past each match, so a skipped
            // match inside a link is not found again.
            for (int nCnt = 0; nCnt < 100; ++nCnt)
            {
                if (text.Contains(szMatch))
                {
                    // The per-match span check below runs only when some link's show text contains
                    // the word.
                    bool bContainUrl = false;
                    for (int i = 0; i < lstUrl.Count; ++i)
                    {
                        if (lstUrl[i].ShowStr.Contains(szMatch))
                        {
                            bContainUrl = true;
                            break;
                        }
                    }
                    if (nPos >= text.Length)
                    {
                        break;
                    }
                    int nPrevLength = text.Length;
                    int nIndex = text.IndexOf(szMatch, nPos, StringComparison.Ordinal);
                    if (nIndex < 0)
                    {
                        break;
                    }
                    nPos = nIndex + 1;

                    bool bInUrl = false;
                    if (bContainUrl)
                    {
                        for (int i = 0; i < lstUrl.Count; ++i)
                        {
                            // A match counts as inside a link when its index lies from StartPos
                            // through StartPos plus the show text's length inclusive; such matches
                            // are left as they are.
                            if (nIndex >= lstUrl[i].StartPos && nIndex <= lstUrl[i].StartPos + lstUrl[i].ShowStr.Length)
                            {
                                bInUrl = true;
                                break;
                            }
                        }
                    }
                    if (!bInUrl)
                    {
                        // The word is replaced by MarkString in both copies, and links at or after
                        // the match shift by 1 minus the word's length. Example: "ab bad cd" with
                        // word "bad" becomes "ab * cd", and a link at 7 moves to 5.
                        szSource = szSource.Remove(nIndex, szMatch.Length);
                        text = text.Remove(nIndex, szMatch.Length);
                        szSource = szSource.Insert(nIndex, MarkString);
                        text = text.Insert(nIndex, MarkString);
                        ResetUrlDataStartPosition(lstUrl, 0, nIndex, szSource.Length - nPrevLength);
                    }
                }
                else
                {
                    break;
                }
            }
        }
        return szSource;
    }
}
#endregion
