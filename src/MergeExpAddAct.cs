/*
 * Fills and ticks a content panel for the window between ServerCfg's MergeExpAddStartTime and
 * MergeExpAddEndTime. Awake binds widgets by index and writes the static text once through
 * InitInfo. CountDown then rewrites the remaining-time label, called both from this component's
 * Update and from the parent panel's Update while the panel is visible. Dispose drops the widget
 * references, which makes later CountDown calls return early.
 */
using Games.GlobeDefine;
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

public class MergeExpAddAct : ComponentBase
{
    private UILabel m_TimeLable;
    private UILabel m_DayInfo;
    private UILabel m_Dic;
    private UISprite m_Icon;
    private UISprite m_DicInfo;

    /// <summary>
    /// The AttributeList order must match these indices: sprites 0 and 1, labels 0 to 2.
    /// </summary>
    private void InitInspector()
    {
        AttributeList componentInChildren = this.rootTransform.GetComponent<AttributeList>();
        List<GameObject> lstGameObj = componentInChildren.m_lstGameObj;
        List<UISprite> lstSprite = componentInChildren.m_lstSprite;
        m_Icon = lstSprite[0];
        this.m_DicInfo = lstSprite[1];
        List<UILabel> lstLabel = componentInChildren.m_lstLabel;
        this.m_TimeLable = lstLabel[0];
        this.m_DayInfo = lstLabel[1];
        this.m_Dic = lstLabel[2];
        List<UIButton> lstUIButton = componentInChildren.m_lstUIButton;
    }

    public override void Dispose()
    {
        // Strips the click handlers from button 0 of the AttributeList, then clears the widget
        // references so CountDown stops writing.
        AttributeList attrList = this.rootObj.GetComponent<AttributeList>();
        for (int i = 0; i < 1; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(attrList.m_lstUIButton[i]);
        }
        this.m_Icon = null;
        this.m_DicInfo = null;
        this.m_TimeLable = null;
        this.m_DayInfo = null;
        this.m_Dic = null;
    }
    /// <summary>
    /// True when bit Index of EMDI_HistoryEverDayChargeLowUI is clear. There is no mask here, and
    /// C# uses only the low 5 bits of an int shift count, so Index 32 tests bit 0.
    /// </summary>
    public bool GetTreasureRecord(int Index)
    {
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_HistoryEverDayChargeLowUI) & 1 << Index) == 0)
        {
            return true;
        }
        return false;
    }

    public override void Update()
    {
        CountDown();
    }

    public override void Awake()
    {
        this.InitInspector();
        InitInfo();
    }
    public void CountDown()
    {
        if (m_TimeLable == null)
        {
            return;
        }
        var endTime = GameManager.gameManager.ServerCfg.MergeExpAddEndTime;
        var curTime = new DateTime(ServerTimeHelper.CurServerTime * 10000L);
        if (curTime < endTime)
        {
            var diff = endTime - curTime;
            // With 1 day 2 h 3 min 4 s left, the label shows 1, 2, 3 and 4, each followed by its
            // dictionary unit. With under a day left, for example 5 h 6 min 7 s, the day part is
            // dropped.
            if (diff.Days != 0)
            {
                m_TimeLable.text = diff.Days + StrDictionary.GetClientDictionaryString("#{1671002}") + diff.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + diff.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + diff.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
            else
            {
                m_TimeLable.text = diff.Hours + StrDictionary.GetClientDictionaryString("#{1667025}") + diff.Minutes + StrDictionary.GetClientDictionaryString("#{1667026}") + diff.Seconds + StrDictionary.GetClientDictionaryString("#{1667105}");
            }
        }
        else
        {
            // At or after the end time, a fixed dictionary message replaces the countdown.
            m_TimeLable.text = StrDictionary.GetClientDictionaryString("#{1671001}");
        }
    }
    private bool CheckFunctionOpen()
    {
        // Function 84 must be flagged open in the player's FunctionOpen bits. Otherwise the locked
        // tip of Tab_FunctionBase row 84 is shown, if that row exists, and false is returned.
        bool isOpen = BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 84);
        if (!isOpen)
        {
            Tab_FunctionBase dataById = DataInstance<Tab_FunctionBase>.Instance.GetDataById(84);
            if (dataById != null)
            {
                MessageTipManager.ShowTips(dataById.LockedTipsID, new object[0]);
            }
        }
        return isOpen;
    }
    
    public void OnClickEchange()
    {
        if (!CheckFunctionOpen())
        {
            return;
        }
        UIManager.ShowUI(231, new UIManager.OnOpenUIDelegate(WorldBossUILogic.OnItemBtnClick), new object[]
                        {
							1
						});
    }

    public void SetLingQu()
    {
    }
    public void InitInfo()
    {
        var info = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById(14);
        if (info == null) return;
        m_Dic.text = StrDictionary.GetClientDictionaryString("#{" + info.DicId + "}");
        // One day is subtracted because the open checks exclude the end time. An end at 00:00 on
        // the 10th is shown as the 9th.
        var end = GameManager.gameManager.ServerCfg.MergeExpAddEndTime.AddDays(-1);
        var start = GameManager.gameManager.ServerCfg.MergeExpAddStartTime;
        m_DayInfo.text = StrDictionary.GetClientDictionaryString("#{170041}", start.Month, start.Day, end.Month, end.Day);
    }

    private List<Tab_XianYuShengHuiAward> GetAwardList()
    {
        // Copies every Tab_XianYuShengHuiAward row into a new list, in the table's enumeration
        // order.
        List<Tab_XianYuShengHuiAward> result = new List<Tab_XianYuShengHuiAward>();
        foreach (var item in DataInstance<Tab_XianYuShengHuiAward>.Instance.GetData())
        {
            Tab_XianYuShengHuiAward each = item.Value;
            result.Add(each);
        }

        return result;
    }
}
