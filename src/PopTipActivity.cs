/*
 * Fills an activity detail popup from the row in PlayerDataPool.SelectActivityItem. Awake builds
 * the weekday names, binds widgets by AttributeList index and then calls InitItem once, so the
 * selection must be set before the panel wakes. InitItem writes the name, the join requirement
 * with a met or unmet colour, the time text, an introduction stripped of bracket tags and the
 * reward names. It then rebuilds the reward grid through UpdateGiftList. GetActivityTime turns the
 * packed open and end time lists into text.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Shark;

public class PopTipActivity : ComponentBase
{
    /// <summary>
    /// JoinLimitType is cast to this enum: 0 is level, 1 is realm and 2 is job change. Any other
    /// value matches no case and leaves the join label unchanged.
    /// </summary>
    enum EActivityJoinType
    { 
        Type_Level,
        Type_Realm,
        Type_ChangeJob,
    }

    private UILabel m_ActivityName;
    private UILabel m_JoinLimit;
    private UILabel m_TimeLimit;
    private UILabel m_Introduce;
    private UILabel m_GiftInfo;
    private GameObject m_GiftItemObj;
    private UIScrollView m_GiftScrollView;
    UIGrid m_GiftGrid;

    /// <summary>
    /// Holds eight entries, with index 0 and index 7 sharing one string, so a week digit from 0 to
    /// 7 indexes safely.
    /// </summary>
    private string[] m_WeekDay;

    public override void Awake()
    {
        InitAttr();
        InitInspector();
        InitItem();
    }

    void InitAttr()
    {
        m_WeekDay = new string[] 
        { 
            StrDictionary.GetSimpleString(1662012), 
            StrDictionary.GetSimpleString(1662013),
            StrDictionary.GetSimpleString(1662014),
            StrDictionary.GetSimpleString(1662015),
            StrDictionary.GetSimpleString(1662016),
            StrDictionary.GetSimpleString(1662017),
            StrDictionary.GetSimpleString(1662018),
            StrDictionary.GetSimpleString(1662012)
        };
    }
    /// <summary>
    /// The indexes must follow the prefab's AttributeList order: 0–7 of m_lstGameObj and 0 of
    /// m_lstUIButton.
    /// </summary>
    void InitInspector()
    {
        AttributeList atr = rootTransform.GetComponent<AttributeList>();
        List<GameObject> objList = atr.m_lstGameObj;
        List<UIButton> buttonList = atr.m_lstUIButton;
        m_ActivityName = objList[0].GetComponent<UILabel>();
        m_JoinLimit = objList[1].GetComponent<UILabel>();
        m_TimeLimit = objList[2].GetComponent<UILabel>();
        m_Introduce = objList[3].GetComponent<UILabel>();
        m_GiftInfo = objList[4].GetComponent<UILabel>();
        m_GiftItemObj = objList[5];
        m_GiftScrollView = objList[6].GetComponent<UIScrollView>();
        m_GiftGrid = objList[7].GetComponent<UIGrid>();

        buttonList[0].onClick.Add(new EventDelegate(CloseBtnOnClcik));
    }
    /// <summary>
    /// With no selected activity it returns early, leaving every label as the prefab set it.
    /// </summary>
    public void InitItem()
    {
        Tab_ActivityBase vData = GameManager.gameManager.PlayerDataPool.SelectActivityItem;
        if (vData == null)
            return;

        m_ActivityName.text = vData.Name;
        switch ((EActivityJoinType)vData.JoinLimitType)
        {
            case EActivityJoinType.Type_Level:
                m_JoinLimit.text = ixlavo.hotfix.Utils.GetLvlString(vData.JoinLimit) + StrDictionary.GetSimpleString(1662039);
                if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= vData.JoinLimit)
                {
                    m_JoinLimit.color = ixlavo.hotfix.Utils.GetColorByString("399ff6");
                }
                else
                {
                    m_JoinLimit.color = ixlavo.hotfix.Utils.GetColorByString("ff0a0a");
                }
                break;
            case EActivityJoinType.Type_Realm:
                // Here JoinLimit is an AdvancedBase id. The requirement counts as met when the
                // player's current advanced ID is at least that id.
                Tab_AdvancedBase cData = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(vData.JoinLimit);
                m_JoinLimit.text = cData.Name;
                if (GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= vData.JoinLimit)
                {
                    m_JoinLimit.color = ixlavo.hotfix.Utils.GetColorByString("e3d589");
                }
                else
                {
                    m_JoinLimit.color = ixlavo.hotfix.Utils.GetColorByString("c51c3c");
                }
                break;
            case EActivityJoinType.Type_ChangeJob:
                // Only the last digit of ChangeJobId is compared. For example, 23 gives 3, which
                // meets a JoinLimit of 3.
                if (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 < vData.JoinLimit)
                {
                    m_JoinLimit.color = ixlavo.hotfix.Utils.GetColorByString("ff0a0a");
                }
                else
                {
                    m_JoinLimit.color = ixlavo.hotfix.Utils.GetColorByString("399ff6");
                }
                m_JoinLimit.text = vData.JoinLimit + StrDictionary.GetSimpleString(1662024);
                break;
        }
        
        m_TimeLimit.text = vData.TimeDesc;

        // Removes every bracketed segment without nested brackets, such as NGUI colour tags. For
        // example, "[ff0000]Boss[-] appears" becomes "Boss appears".
        Regex reg = new Regex(@"\[[^\[\]]+\]", RegexOptions.IgnoreCase);
        string strS = StrDictionary.GetClientDictionaryString("#{" + vData.IntroduceId + "}");
        m_Introduce.text = reg.Replace(strS,"");

        // An id of -1 marks an empty slot and is skipped, as is an id with no item row. The colour
        // tag is added only for index 0, and every later name is prefixed with a comma.
        List<int> itemIDList = vData.RewardIDList;
        string itemStr = "";
        for (int i = 0; i < itemIDList.Count; i++)
        {
            if (itemIDList[i] != -1)
            {
                Tab_CommonItem item = DataInstance<Tab_CommonItem>.Instance.GetDataById(itemIDList[i]);
                if (item != null)
                {
                    if (i == 0)
                    {
                        itemStr += "[ffbd00]" + item.Name;
                    }
                    else
                    {
                        itemStr += "," + item.Name;
                    }
                    
                }
            }
        }
        // Uses Unity's object truth test, so the write is skipped when the label is absent or
        // destroyed.
        if (m_GiftInfo)
        {
            m_GiftInfo.text = itemStr;
        }

        UpdateGiftList(itemIDList);
    }

    /// <summary>
    /// Builds one line per pair where neither value is -1. It returns a fixed string early for
    /// all-day windows: 0 to 2359 under any type other than EOTT_Normal, or 10000 to 72359.
    /// </summary>
    private string GetActivityTime(Tab_ActivityBase vData)
    {
        string strTime = "";

        List<int> timeList = vData.OpenTimeList;
        List<int> endTimeList = vData.EndTimeList;

        for (int i = 0; i < timeList.Count; i++)
        {
            if (timeList[i] != -1 && endTimeList[i] != -1)
            {
                if ((vData.OpenTimeType != (int)EOpenTimeType.EOTT_Normal  && timeList[i] == 0 && endTimeList[i] == 2359) || (timeList[i] == 10000 && endTimeList[i] == 72359))
                {
                    return StrDictionary.GetSimpleString(1662040);
                }
                // EOTT_Day values are hhmm. For example, 930 and 2100 become "09:30-21:00".
                switch ((EOpenTimeType)vData.OpenTimeType)
                {
                    case EOpenTimeType.EOTT_Day:
                        int h1 = timeList[i] / 100;
                        int m1 = timeList[i] % 100;
                        int h2 = endTimeList[i] / 100;
                        int m2 = endTimeList[i] % 100;
                        strTime += ((h1 > 9) ? h1.ToString() : "0" + h1) + ":" + ((m1 > 9) ? m1.ToString() : "0" + m1);

                        strTime += "-";
                        strTime += ((h2 > 9) ? h2.ToString() : "0" + h2) + ":" + ((m2 > 9) ? m2.ToString() : "0" + m2);

                        strTime += "\n";
                        break;
                    // EOTT_Week values are whhmm. For example, 10800 gives weekday index 1 at
                    // 08:00. The end weekday is printed only when it differs from the start
                    // weekday.
                    case EOpenTimeType.EOTT_Week:
                        int w1 = timeList[i] / 10000;
                        int h11 = timeList[i] % 10000 / 100;
                        int m11 = timeList[i] % 10000 % 100;

                        int w2 = endTimeList[i] / 10000;
                        int h22 = endTimeList[i] % 10000 / 100;
                        int m22 = endTimeList[i] % 10000 % 100;

                        if (w1 == w2)
                        {
                            strTime += StrDictionary.GetSimpleString(1662027) + m_WeekDay[w1];
                            strTime += ((h11 > 9) ? h11.ToString() : "0" + h11) + ":" + ((m11 > 9) ? m11.ToString() : "0" + m11);

                            strTime += "-";
                            strTime += ((h22 > 9) ? h22.ToString() : "0" + h22) + ":" + ((m22 > 9) ? m22.ToString() : "0" + m22);

                            strTime += "\n";
                        }
                        else
                        {
                            strTime += StrDictionary.GetSimpleString(1662027) + m_WeekDay[w1];
                            strTime += ((h11 > 9) ? h11.ToString() : "0" + h11) + ":" + ((m11 > 9) ? m11.ToString() : "0" + m11);

                            strTime += "-";
                            strTime += StrDictionary.GetSimpleString(1662027) + m_WeekDay[w2];
                            strTime += ((h22 > 9) ? h22.ToString() : "0" + h22) + ":" + ((m22 > 9) ? m22.ToString() : "0" + m22);

                            strTime += "\n";
                        }
                        break;
                    // The value packs year, month, day and hour as YYYYMMDDHH digits. Day and hour
                    // are printed joined by a colon.
                    case EOpenTimeType.EOTT_Designated_Date:
                        int y1 = timeList[i] / 10000 / 100;
                        int M1 = (timeList[i] / 10000) % 100;
                        int d11 = (timeList[i] % 10000) / 100;
                        int h111 = (timeList[i] % 10000) % 100;

                        int y2 = endTimeList[i] / 10000 / 100;
                        int M2 = endTimeList[i] / 10000 % 100;
                        int d22 = endTimeList[i] % 10000 / 100;
                        int h222 = endTimeList[i] % 10000 % 100;

                        strTime += y1 + StrDictionary.GetSimpleString(16222041) + ((M1 > 9) ? M1.ToString() : "0" + M1) + StrDictionary.GetSimpleString(1662012);
                        strTime += ((d11 > 9) ? d11.ToString() : "0" + d11) + ":" + ((h111 > 9) ? h111.ToString() : "0" + h111);

                        strTime += "-";
                        strTime += y2 + StrDictionary.GetSimpleString(16222041) + ((M2 > 9) ? M2.ToString() : "0" + M2) + StrDictionary.GetSimpleString(1662012);
                        strTime += ((d22 > 9) ? d22.ToString() : "0" + d22) + ":" + ((h222 > 9) ? h222.ToString() : "0" + h222);

                        strTime += "\n";
                        break;

                    // Replaces everything built so far with TimeDesc rather than appending to it.
                    case EOpenTimeType.EOTT_Normal:
                        strTime = vData.TimeDesc;
                        break;
                    default:
                        break;
                }
            }
        }

        return strTime;

    }
    /// <summary>
    /// A null or empty list leaves the previous gift children in place. Entries of -1 get no slot.
    /// </summary>
    private void UpdateGiftList(List<int> vList)
    {
        if (vList != null && vList.Count > 0)
        {
            NGUITools.DestroyChildren(m_GiftGrid.transform);
            for (int i = 0; i < vList.Count; i++)
            {
                if (vList[i] != -1)
                {
                    GameObject gift = NGUITools.AddChild(m_GiftGrid.gameObject, m_GiftItemObj);
                    CheckAndAddComp<ActivityGiftItem>(gift).InitItem(vList[i]);
                }
                
            }
            m_GiftGrid.Reposition();
            m_GiftScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// 关闭界面事件
    /// </summary>
    public void CloseBtnOnClcik()
    {
        // Plays sound effect 22003 before closing UI 144.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIManager.CloseUI(144);
    }
}
