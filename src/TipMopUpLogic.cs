/*
 * Drives a sweep confirmation tip for a copy scene. A MopUp event supplies the scene row, the
 * activity row and a level. InitMopUpNeedUI stores them, shows the item the sweep consumes, how
 * many the next sweep needs and how many the bag holds, and sets m_bCanMopUp from that comparison.
 * While the panel is enabled, backpack updates rerun the same calculation. On confirm, the stored
 * flag, an optional per-scene cost item and, for two scene ids, a remaining-entries check decide
 * whether a sweep request is sent or a tip message is shown; the tip closes either way.
 */
using UnityEngine;
using Shark;
using System.Collections.Generic;
using Games.Item;
using ixlavo.hotfix;

public class TipMopUpLogic : ComponentBase
{
    #region Inspector
    private UIItemCtrl m_CostItem;
    private UILabel m_CurLabel;

    private UILabel m_NeedLabel;
    private Tab_ActivityBase m_Data;
    private Tab_CopySceneLimit m_CopySceneData;
    /// <summary>
    /// Set only by InitMopUpNeedUI and UpdateCostItem, so it stays false until the first MopUp
    /// event.
    /// </summary>
    private bool m_bCanMopUp = false;

    private int m_nLevelLimit = 0;

    void InitInspector()
    {
        AttributeList list = rootObj.GetComponent<AttributeList>();
        List<GameObject> obj = list.m_lstGameObj;
        m_CostItem = CheckAndAddComp<UIItemCtrl>(obj[0]);
        m_CurLabel = obj[1].GetComponent<UILabel>();
        m_NeedLabel = obj[2].GetComponent<UILabel>();
        list.m_lstUIButton[0].onClick.Add(new EventDelegate(OKBtnOnClick));
        // Buttons 1 and 2 both close the tip.
        list.m_lstUIButton[1].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
        list.m_lstUIButton[2].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
    }
    #endregion


    #region Event

    public override void Awake()
    {
        InitInspector();
        // Using the root's own name passes the name check, so the MopUp and backpack listeners are
        // registered immediately.
        OnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_UIEnable, OnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIEvent_UIDisable, OnDisable);
    }

    public override void Dispose()
    {
        OnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_UIEnable, OnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIEvent_UIDisable, OnDisable);

        // Besides the event hooks, Dispose drops the widget references and removes click handlers
        // from every button in the list.
        List<UIButton> btnList = rootObj.GetComponent<AttributeList>().m_lstUIButton;
        m_CostItem = null;
        m_CurLabel = null;
        m_NeedLabel = null;
        for (int i = 0; i < btnList.Count; i++)
        {
            Utils.RemoveButtonOnClickEnvent(btnList[i]);
        }
    }

    private void OnEnable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.RegisterEvent<Tab_CopySceneLimit, Tab_ActivityBase, int>(EEventType.MopUp, InitMopUpNeedUI);
        CEventManager.Instance.RegisterEvent(EEventType.BackPackItemUpdate, UpdateCostItem);
    }
    
    private void OnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent<Tab_CopySceneLimit, Tab_ActivityBase, int>(EEventType.MopUp, InitMopUpNeedUI);
        CEventManager.Instance.UnRegisterEvent(EEventType.BackPackItemUpdate, UpdateCostItem);
    }
    #endregion

    #region Method
    private void InitMopUpNeedUI(Tab_CopySceneLimit vCopySceneData, Tab_ActivityBase vData, int nLevelLimit)
    {
        m_Data = vData;
        Tab_MopUpBase data = Tab_MopUpBase.GetDataById(m_Data.MopUpID);
        m_nLevelLimit = nLevelLimit;
        m_CopySceneData = vCopySceneData;

        CItem item = new CItem();
        item.ItemId = data.ItemID;
        m_CostItem.ChangeItem(item);
        m_CostItem.m_ShowGetPath = true;

        // The value keeps a refresh stamp in value/100 and the sweeps done this period in its last
        // two digits.
        int nMissionTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_Data.MopUpMDID);
        int nMissionCut = TimeCheckHelp.CheckRefreshTime(nMissionTime);
        int nNeed = 0;

        //需要重置
        if (nMissionTime / 100 != nMissionCut)
        {
            // A stale stamp means the count is treated as reset, so the first entry of
            // CountMaxList is the need.
            nNeed = data.CountMaxList[0];
            m_NeedLabel.text = nNeed.ToString();
        }
        else
        {
            // With a current stamp, the need is indexed by sweeps done; e.g. a value ending in 03
            // reads CountMaxList[3].
            nNeed = data.CountMaxList[nMissionTime % 100];
            m_NeedLabel.text = nNeed.ToString();
        }
        int nItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(data.ItemID);

        // Fewer items than needed marks the sweep unavailable and draws the held count in another
        // color; equal or more enables it.
        if (nItemCount < nNeed)
        {
            m_bCanMopUp = false;
            m_CurLabel.color = Utils.GetColorByString("c51c3c");
        }
        else
        {
            m_bCanMopUp = true;
            m_CurLabel.color = Utils.GetColorByString("ffffff");
        }
        m_CurLabel.text = nItemCount.ToString();
    }

    public void CloseUIBtnOnClick()
    {
        UIManager.CloseUI(UIInfo.TipMopUp);
        GameManager.gameManager.SoundManager.PlaySoundEffect(Sound.Effect.ui_close);
    }
    #endregion

    //更新道具
    void UpdateCostItem()
    {
        // Skips work before the first MopUp event, when no activity row is stored; otherwise it
        // repeats InitMopUpNeedUI's calculation against the current bag count.
        if (m_Data != null)
        {
            Tab_MopUpBase data = Tab_MopUpBase.GetDataById(m_Data.MopUpID);
            int nMissionTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_Data.MopUpMDID);
            int nMissionCut = TimeCheckHelp.CheckRefreshTime(nMissionTime);
            int nNeed = 0;

            //需要重置
            if (nMissionTime / 100 != nMissionCut)
            {
                nNeed = data.CountMaxList[0];
                m_NeedLabel.text = nNeed.ToString();
            }
            else
            {
                nNeed = data.CountMaxList[nMissionTime % 100];
                m_NeedLabel.text = nNeed.ToString();
            }
            int nItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(data.ItemID);

            if (nItemCount < nNeed)
            {
                m_bCanMopUp = false;
                m_CurLabel.color = Utils.GetColorByString("c51c3c");
            }
            else
            {
                m_bCanMopUp = true;
                m_CurLabel.color = Utils.GetColorByString("ffffff");
            }
            m_CurLabel.text = nItemCount.ToString();
        }
    }

    /// <summary>
    /// Reports whether entries remain: true when the entry counter's stamp differs from the refresh
    /// value; otherwise Rounds plus purchased entries (counted only when that counter's stamp
    /// matches) minus entries used must be nonzero. E.g. Rounds 2, 1 bought, 3 used gives 0, so
    /// false. Without an activity row the result is false.
    /// </summary>
    public bool CanMopUp()
    {
        bool _bRet = false;
        int nTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.MDId);
        int nMakeUpTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)m_CopySceneData.BuyAttendTimesMDID);
        int nActivityCut = TimeCheckHelp.CheckRefreshTime(nTime / 100);

        if (nTime / 100 != nActivityCut)
        {
            _bRet = true;
        }
        else
        {
            var data = Tab_ActivityBase.GetDataById(m_CopySceneData.ActivityID);
            if (data != null)
            {
                if (nMakeUpTime / 100 != nActivityCut)
                {
                    if (data.Rounds - nTime % 100 != 0)
                    {
                        _bRet = true;
                    }
                    else
                    {
                        _bRet = false;
                    }
                }
                else
                {
                    if (data.Rounds + nMakeUpTime % 100 - nTime % 100 != 0)
                    {
                        _bRet = true;
                    }
                    else
                    {
                        _bRet = false;
                    }
                }
            }
            
        }
        return _bRet;
    }

    public void OKBtnOnClick()
    {
        // A scene with a cost item (id other than -1) needs at least CostNum of it before the
        // sweep flag is checked; tip 24046 covers the shortfall.
        if (m_CopySceneData.CostItemID != -1)
        {
            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(m_CopySceneData.CostItemID) >= m_CopySceneData.CostNum)
            {
                if (m_bCanMopUp)
                {
                    var msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_MopUpCopyScene_Ask();
                    msg.CopySceneId = m_CopySceneData.Id;
                    msg.Level = m_nLevelLimit;
                    NetworkSystem.Instance.SendMessage(msg);
                }
                else
                {
                    MessageTipManager.ShowTips(24012);
                }
            }
            else
            {
                MessageTipManager.ShowTips(24046);
            }
        }
        else
        {
            if (m_bCanMopUp)
            {
                // Scenes 1101 and 1131 also require remaining entries and send Type 3 without a
                // Level; other scenes send the stored level.
                if (m_CopySceneData.Id == 1101 || m_CopySceneData.Id == 1131)
                {
                    if (CanMopUp())
                    {
                        var msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_MopUpCopyScene_Ask();
                        msg.CopySceneId = m_CopySceneData.Id;
                        msg.Type = 3;
                        NetworkSystem.Instance.SendMessage(msg);
                    }
                    else
                    {
                        MessageTipManager.ShowTips(24034);
                    }
                }
                else
                {
                    var msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_MopUpCopyScene_Ask();
                    msg.CopySceneId = m_CopySceneData.Id;
                    msg.Level = m_nLevelLimit;
                    NetworkSystem.Instance.SendMessage(msg);
                }
            }
            else
            {
                MessageTipManager.ShowTips(24012);
            }
        }
        // The tip closes after every outcome, including when only a message tip was shown.
        UIManager.CloseUI(UIInfo.TipMopUp);
        GameManager.gameManager.SoundManager.PlaySoundEffect(Sound.Effect.ui_close);
    }

}
