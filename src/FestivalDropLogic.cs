/*
 * Drives a festival-drop activity panel. Awake binds widgets by fixed index from the root's
 * AttributeList, hooks the exchange button, then fills the icon, the description sprite and the
 * date-range text from server config and table rows. Update rewrites a countdown to the
 * server-configured end time every frame. Clicking exchange checks a function-open bit before
 * opening the world NPC UI. Dispose unhooks the button and nulls the widget fields, after which
 * CountDown returns early because m_TimeLable is null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using ixlavo.hotfix;

public class FestivalDropLogic : ComponentBase
{
    #region Var

    private UILabel m_DayInfo;

    private UILabel m_Dic;

    private UILabel m_TimeLable;

    private UISprite m_Icon;

    private UISprite m_DicInfo;
    #endregion

    #region 外部方法
    /// <summary>
    /// Returns true when bit Index of the card mission value is clear. For example, with a stored
    /// value of 5 (binary 101), Index 1 tests mask 2 and gives true, while Index 2 tests mask 4 and
    /// gives false. C# masks int shift counts to five bits, so Index 32 tests the same bit as Index
    /// 0.
    /// </summary>
    public bool GetTreasureRecord(int Index)
    {
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDID_XianYuShengHui_Card) & (1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }
    #endregion

    #region Event && NGUI

    public override void Update()
    {
        CountDown();
    }

    /// <summary>
    /// The indices must match the prefab's list order: sprites 0 and 1 are the icon and description
    /// image, and labels 0 to 2 are day info, description text and timer.
    /// </summary>
    private void InitInspector()
    {
        var l_attributeList = rootTransform.GetComponent<AttributeList>();
        var l_spriteList = l_attributeList.m_lstSprite;
        m_Icon = l_spriteList[0];
        m_DicInfo = l_spriteList[1];
        var l_LabelList = l_attributeList.m_lstLabel;
        m_DayInfo = l_LabelList[0];
        m_Dic = l_LabelList[1];
        m_TimeLable = l_LabelList[2];
        var l_uibuttonList = l_attributeList.m_lstUIButton;
        l_uibuttonList[0].onClick.Add(new EventDelegate(OnClickEchange));
    }

    public override void Awake()
    {
        // Must run before InitInfo, which dereferences the widgets assigned here.
        InitInspector();
        InitInfo();
    }

    public override void Dispose()
    {
        var l_rootAttribute = rootObj.GetComponent<AttributeList>();
        // Runs once, removing handlers from button 0, the only button InitInspector hooked.
        for (int i = 0; i < 1; i++)
        {
            Utils.RemoveButtonOnClickEnvent(l_rootAttribute.m_lstUIButton[i]);
        }

        m_DayInfo = null;
        m_Dic = null;
        m_TimeLable = null;
        m_Icon = null;
        m_DicInfo = null;
    }

    #endregion

    #region 逻辑方法
    public void CountDown()
    {
        if (m_TimeLable == null)
        {
            return;
        }

        var l_endTime = GameManager.gameManager.ServerCfg.FestivalDropEnd;
        
        // Multiplying by 10000 turns the server time into DateTime ticks (100 ns each), so
        // CurServerTime is read as milliseconds counted from DateTime's zero point.
        DateTime l_nowdate = new DateTime(ServerTimeHelper.CurServerTime * (long)10000);
        if (l_nowdate < l_endTime)
        {
            TimeSpan l_wDate = l_endTime - l_nowdate;
            // Days are shown only when at least one full day remains, e.g. 1 day 2 h 3 m 4 s
            // becomes 1, day word, 2, hour word and so on. Parts are not zero-padded.
            if (l_wDate.Days != 0)
            {
                m_TimeLable.text = l_wDate.Days + StrDictionary.GetClientDictionaryString("#{1671002}") 
                    + l_wDate.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") 
                      + l_wDate.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") 
                      + l_wDate.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
            else
            {
                m_TimeLable.text = l_wDate.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") 
                    + l_wDate.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") 
                    + l_wDate.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
        }
        else
        {
            // At or past the end time the timer shows a fixed dictionary string instead of
            // numbers.
            m_TimeLable.text =  StrDictionary.GetClientDictionaryString("#{1671001}");
        }
    }

    private bool CheckFunctionOpen()
    {
        // Tests function-open bit 84. When it is clear, the locked tip from Tab_FunctionBase row
        // 84 is shown if that row exists.
        bool result = BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 84);
        if (!result)
        {
            Tab_FunctionBase data = DataInstance<Tab_FunctionBase>.Instance.GetDataById(84);
            if (data != null)
            {
                MessageTipManager.ShowTips(data.LockedTipsID);
            }
        }

        return result;
    }

    /// <summary>
    /// Click兑换
    /// </summary>
    public void OnClickEchange()
    {
        if (!CheckFunctionOpen())
        {
            return;
        }

        // Opens the world NPC UI with WorldBossUILogic.OnItemBtnClick as the load callback and 1
        // as its parameter.
        UIManager.ShowUI(UIInfo.WorldNpcUI, WorldBossUILogic.OnItemBtnClick, 1);
    }

    public void SetLingQu()
    {
    }

    /// <summary>
    /// A missing table row hides both sprites. A null sprite name hides only that sprite, while an
    /// empty string still counts as set.
    /// </summary>
    public void InitInfo()
    {
        ServerConfig l_sercfg = GameManager.gameManager.ServerCfg;
        Tab_FestivalDic l_data = DataInstance<Tab_FestivalDic>.Instance.GetDataById(l_sercfg.ActivityIdDrop);
        if (l_data == null)
        {
            m_Icon.gameObject.SetActive(false);
            m_DicInfo.gameObject.SetActive(false);
        }
        else
        {
            if (l_data.ActivityIcon != null)
            {
                m_Icon.spriteName = l_data.ActivityIcon;
                m_Icon.gameObject.SetActive(true);
            }
            else
            {
                m_Icon.gameObject.SetActive(false);
            }

            if (l_data.ActivityDic != null)
            {
                m_DicInfo.spriteName = l_data.ActivityDic;
                m_DicInfo.gameObject.SetActive(true);
            }
            else
            {
                m_DicInfo.gameObject.SetActive(false);
            }
        }

        Tab_XianYuShengHuiBase l_sbase = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById(7);
        if (l_sbase == null)
        {
            return;
        }
        // Despite the names, l_endtime holds the start and l_startTime the day before the end. The
        // shown range is therefore start to end minus one day, e.g. start 3 Feb and end 10 Feb
        // give 2/3 to 2/9.
        DateTime l_startTime = GameManager.gameManager.ServerCfg.FestivalDropEnd.AddDays(-1);
        DateTime l_endtime = GameManager.gameManager.ServerCfg.FestivalDropStart;
        m_Dic.text = StrDictionary.GetClientDictionaryString("#{" + l_sbase.DicId + "}");
        m_DayInfo.text = StrDictionary.GetClientDictionaryString("#{170041}", l_endtime.Month, l_endtime.Day,
            l_startTime.Month, l_startTime.Day);
    }

    private  List<Tab_XianYuShengHuiAward> GetAwardList()
    {
        // Copies every award row into a new list in the table dictionary's enumeration order.
        List<Tab_XianYuShengHuiAward> l_awardarray = new List<Tab_XianYuShengHuiAward>();
        Dictionary<int, Tab_XianYuShengHuiAward>.Enumerator enumerator = DataInstance<Tab_XianYuShengHuiAward>.Instance.GetData().GetEnumerator();
        while (enumerator.MoveNext())
        {
            Tab_XianYuShengHuiAward l_data = enumerator.Current.Value;
            l_awardarray.Add(l_data);
        }
        return l_awardarray;
    }
    #endregion
}
