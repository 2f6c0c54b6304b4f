/*
 * One row in a treasure mission list. InitItem shows the row's item icon, name, a progress count
 * against a limit picked by the player's daily activity level, and descriptions built from the
 * score, then chooses between the Go and Done buttons. UpdateItem reruns InitItem with the stored
 * row. GoBtnOnClick routes rows that have an ActivityId to the scheme activity panel. Other rows
 * are dispatched by row ID to specific panels, most of them gated by CheckFunctionOpen.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.GlobeDefine;
using Games.Mission;
using Games.LogicObj;
using Games.Item;

public class TreasurePlaceMissionItem : ComponentBase
{
    private UIItemCtrl m_MissionCtrl;
    private UILabel m_MissionName;
    private UILabel m_MissionLimit;
    private UILabel m_MissionDesc;
    private UILabel m_MissionDesc2;
    private GameObject m_GoBtn;
    private GameObject m_DoneBtn;
    private Tab_CangBaoMission m_Data;

    /// <summary>
    /// Read on each access from the game manager.
    /// </summary>
    private ServerConfig m_ServerConfig { get { return GameManager.gameManager.ServerCfg; } }

    public Tab_CangBaoMission MissionData { get { return m_Data; } }

    public override void Awake()
    {
        InitAttrbutes();
    }

    private void InitAttrbutes()
    {
        AttributeList mList = rootObj.GetComponent<AttributeList>();
        List<GameObject> goArr = mList.m_lstGameObj;

        m_MissionCtrl = this.CheckAndAddComp<UIItemCtrl>(goArr[0]);
        if (m_MissionCtrl == null)
        {
            m_MissionCtrl = this.CheckAndAddComp<UIItemCtrl>(goArr[0]);
        }
        // goArr[7] is passed to the item control as its title object, while indices 1 to 6 are
        // labels and buttons.
        m_MissionCtrl.SetItemTitle(goArr[7]);
        m_MissionName = goArr[1].GetComponent<UILabel>();
        m_MissionLimit = goArr[2].GetComponent<UILabel>();
        m_MissionDesc = goArr[3].GetComponent<UILabel>();
        m_MissionDesc2 = goArr[4].GetComponent<UILabel>();
        m_GoBtn = goArr[5];
        m_DoneBtn = goArr[6];

        m_GoBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(GoBtnOnClick));
    }

    public void InitItem(Tab_CangBaoMission vData)
    {
        m_Data = vData;
        // This level value is used as an index into CountLimitList, so it must lie within that
        // list's range.
        int vCurrentActivityLevel = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_DailyActivityMark1);

        CItem curItem = new CItem();
        curItem.ItemId = vData.ShowItemId;

        m_MissionCtrl.ChangeItem(curItem);
        m_MissionName.text = m_Data.ActivityName;
        int count = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_Data.MDId);
        int limit = m_Data.CountLimitList[vCurrentActivityLevel];
        m_MissionLimit.text = count + "/" + limit;
        // The dictionary key is built from DicId, with Score as the format argument.
        string content = StrDictionary.GetClientDictionaryString("#{" + m_Data.DicId + "}", m_Data.Score);
        m_MissionDesc.text = content;
        m_MissionDesc2.text = m_Data.Score + StrDictionary.GetSimpleString(1662061);
        if (vCurrentActivityLevel== (int)EDailyActivityLevel.Big)
        {
            // Both sides are multiplied by Score. For count 3, limit 3 and score 10, this gives 30
            // >= 30, so Done shows. With Score 0, both sides are 0 and Done shows. Below the Big
            // level, Go is always shown.
            if(count * m_Data.Score >= m_Data.CountLimitList[(int)EDailyActivityLevel.Big] * m_Data.Score)
            {
                m_GoBtn.SetActive(false);
                m_DoneBtn.SetActive(true);
            }
            else
            {
                m_GoBtn.SetActive(true);
                m_DoneBtn.SetActive(false);
            }
        }
        else
        {
            m_GoBtn.SetActive(true);
            m_DoneBtn.SetActive(false);
        }
    }

    public void UpdateItem()
    {
        if(m_Data != null)
        {
            InitItem(m_Data);
        }
    }

    public void GoBtnOnClick()
    {
        // Play sound.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (m_Data == null)
        {
            return;
        }

        // A positive ActivityId takes precedence, and the ID switch below is then skipped.
        if(m_Data.ActivityId>0)
        {
            if (!CheckFunctionOpen())
            {
                return;
            }
            // The panel opens only if the activity row exists. FuLiDaTing activities all enter
            // scheme 56 instead of their own ID.
            if(DataInstance<Tab_ActivityBase>.Instance.GetDataById(m_Data.ActivityId)!= null)
                UIManager.ShowUI(UIInfo.SchemeActivityPanel, delegate (bool bSync, object[] vParam)
                {
                    if(GameManager.gameManager.PlayerDataPool.FuLiDaTing.IsFuLiDaTingActivity(m_Data.ActivityId))
                        CEventManager.Instance.FireEvent<int>(EEventType.UI_SchemeActivity_EnterScheme, 56);
                    else
                        CEventManager.Instance.FireEvent<int>(EEventType.UI_SchemeActivity_EnterScheme, m_Data.ActivityId);
                });
            return;
        }
        else
        {
            switch (m_Data.ID)
            {
                // These row IDs have no action when clicked.
                case 10:
                case 8:
                case 6:
                case 1:
                case 11:
                    {
                        break;
                    }
                case 2:
                    {
                        OpenUIOnClick();
                        break;
                    }
                case 3:
                    {
                        // A repeat count of at least 101 opens the relation panel and caches a
                        // link to it. Otherwise, a tip is shown.
                        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDI_MasterMissionRepeatCount) >= 101)
                        {
                            UIManager.ShowUI(UIInfo.MasterStudentRelationPanel, delegate (bool bSync, object[] vParam)
                            {
                                UIManager.AddCacheUIInfo((int)SuperLinkType.MasterShifu1);
                            });
                        }
                        else
                        {
                            MessageTipManager.ShowTips(1662062);
                        }
                        break;
                    }
                case 4:
                    {
                        OpenUIOnClick();
                        break;
                    }
                case 5:
                    {
                        WorldBossBtnClick(1);
                        break;
                    }
                case 7://刺青
                    {
                        if (!CheckFunctionOpen())
                        {
                            return;
                        }
                        // SelectTattooTag caches the first callback parameter as a UI link once
                        // the panel has opened.
                        UIManager.ShowUI(UIInfo.TattooOfficePanel, SelectTattooTag, -1);
                        break;
                    }
                case 9:
                    {
                        WorldBossBtnClick(4);
                        break;
                    }
            }
        }

    }
    private void SelectTattooTag(bool bSuccess, object[] param)
    {
        UIManager.AddCacheUIInfo((int)param[0]);
    }

    /// <summary>
    /// Row IDs 5 and 9 both reach this, with types 1 and 4. The type is handed to
    /// WorldBossUILogic.OnItemBtnClick as the panel's callback parameter.
    /// </summary>
    private void WorldBossBtnClick(int Type)
    {
        if (!CheckFunctionOpen())
        {
            return;
        }
        UIManager.ShowUI(m_Data.UIID, WorldBossUILogic.OnItemBtnClick, Type);
    }

    private void OpenUIOnClick()
    {
        if (!CheckFunctionOpen())
        {
            return;
        }
        UIManager.ShowUI(m_Data.UIID);
    }

    /// <summary>
    /// FuntionOpenID -1 means the row has no function gate. Otherwise, the player's function-open
    /// bit decides, and a locked function shows its tip when its table row exists.
    /// </summary>
    private bool CheckFunctionOpen()
    {
        if (m_Data.FuntionOpenID != -1)
        {
            bool isOpen = BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, m_Data.FuntionOpenID);
            if (!isOpen)
            {
                Tab_FunctionBase functionBase = DataInstance<Tab_FunctionBase>.Instance.GetDataById(m_Data.FuntionOpenID);
                if (functionBase != null)
                {
                    MessageTipManager.ShowTips(functionBase.LockedTipsID);
                }
            }
            return isOpen;
        }
        return true;
    }
    /// <summary>
    /// Checks level, realm advancement ID or job-change level against JoinLimit according to the
    /// join type, showing a tip on failure. Any other type passes.
    /// </summary>
    public bool ActivityLimit(Tab_ActivityBase vData)
    {
        int limitType = vData.JoinLimitType;
        switch(limitType)
        {
            case (int)EActivityJoinLimitType.AJL_Level:
                {
                    bool isOpen = GameManager.gameManager.PlayerDataPool.AttrData.Level >= vData.JoinLimit;
                    if (!isOpen)
                        MessageTipManager.ShowTips(vData.JoinLimit + StrDictionary.GetSimpleString(1662063));
                    return isOpen;
                }
            case (int)EActivityJoinLimitType.AJL_DengJie:
                {
                    bool isOpen = GameManager.gameManager.PlayerDataPool.RealmData.AdvancedData.ID >= vData.JoinLimit;
                    Tab_AdvancedBase curData = DataInstance<Tab_AdvancedBase>.Instance.GetDataById(vData.JoinLimit);
                    if (!isOpen)
                        MessageTipManager.ShowTips(curData.Name + StrDictionary.GetSimpleString(1662022));
                    return isOpen;
                }
            case (int)EActivityJoinLimitType.AJL_ZhuanZhi:
                {
                    bool isOpen = GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel >= vData.JoinLimit;
                    if (!isOpen)
                        MessageTipManager.ShowTips(vData.JoinLimit + StrDictionary.GetSimpleString(1662064));
                    return isOpen;
                }
        }
        return true;
    }
    public override void Dispose()
    {
        // Clears the click delegate added in InitAttrbutes before the references are dropped.
        m_GoBtn.GetComponent<UIButton>().onClick.Clear();
        m_MissionCtrl = null;
        m_MissionName = null;
        m_MissionLimit = null;
        m_MissionDesc = null;
        m_MissionDesc2 = null;
        m_GoBtn = null;
        m_DoneBtn = null;
    }
}
