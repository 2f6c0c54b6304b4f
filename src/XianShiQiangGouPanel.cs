/*
 * Drives a limited-time purchase panel: it builds one tag per non-negative entry of the table row
 * selected by mission data, and shows the chosen tag's price, remaining purchase limit and a
 * countdown to the configured end time. Selecting a tag sends an ask message to the server with
 * the tag's index, and the item grid is rebuilt whenever an UpdateItemNtf event arrives. The item
 * and buy events are subscribed only between the panel's enable and disable events, while those
 * two events stay subscribed from Awake until Dispose. Purchase counts live in consecutive mission
 * data slots, one per table index, and are read each frame to toggle the buy button.
 */
using Games.GlobeDefine;
using Games.Item;
using Games.LogicObj;
using Games.Mission;
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;
using GCDispatch = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;
public class XianShiQiangGouPanel : ComponentBase
{
    public UISprite m_MoneyLabel1;
    public UILabel m_MoneyLabel2;
    public GameObject m_ItemCtrl;
    public UIGrid m_ItemGrid;
    public UIScrollView m_TagScrollView;
    public UIGrid m_TagGird;
    public GameObject m_TagObj;
    public UILabel m_TimeLabel;
    public UILabel m_LimitLabel;
    public GameObject m_CanOpen;
    public GameObject m_NoOpen;
    /// <summary>
    /// Index into the row's RMBList and LimitNumList for the selected tag; UpdateTagList resets it
    /// to 0.
    /// </summary>
    private int nIndex;
    /// <summary>
    /// Current table row; UpdateLimitNum and UpdatePanel return early while it is null.
    /// </summary>
    private Tab_XianShiQiangGou vTab;
    public override void Awake()
    {
        // The attribute list must keep this exact order, since each slot is read by position.
        var tempList = GetAttrList().m_lstGameObj;
        m_MoneyLabel1 = tempList[0].GetComponent<UISprite>();
        m_MoneyLabel2 = tempList[1].GetComponent<UILabel>();
        m_ItemCtrl = tempList[2];
        m_ItemGrid = tempList[3].GetComponent<UIGrid>();
        m_TagScrollView = tempList[4].GetComponent<UIScrollView>();
        m_TagGird = tempList[5].GetComponent<UIGrid>();
        m_TagObj = tempList[6];
        m_TimeLabel = tempList[7].GetComponent<UILabel>();
        m_LimitLabel = tempList[8].GetComponent<UILabel>();
        m_CanOpen = tempList[9];
        m_NoOpen = tempList[10];
        UIEventListener.Get(m_CanOpen).onClick = OnClickBuy;

        // Calling HandleOnEnable with the panel's own root name runs the same setup as an enable
        // event carrying that name.
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.XianShiQiangGouPanelEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.XianShiQiangGouPanelDisable, HandleOnDisable);
    }
    public void HandleOnEnable(string vStr)
    {
        if (!IsEqualObjName(vStr)) return;
        CEventManager.Instance.RegisterEvent<List<int>, List<int>>(EEventType.UpdateItemNtf, UpdateItem);
        CEventManager.Instance.RegisterEvent<int>(EEventType.XianShiQiangGouBuy, UpdateBtn);
        UpdateTagList();
    }
    public void HandleOnDisable(string vStr)
    {
        if (!IsEqualObjName(vStr)) return;
        CEventManager.Instance.UnRegisterEvent<List<int>, List<int>>(EEventType.UpdateItemNtf, UpdateItem);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.XianShiQiangGouBuy, UpdateBtn);
    }
    public override void Dispose()
    {
        // Drops the enable-time subscriptions before the lifetime ones, so no handler stays
        // registered after disposal.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.XianShiQiangGouPanelEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.XianShiQiangGouPanelDisable, HandleOnDisable);
    }
    public override void Update()
    {
        // One millisecond is 10000 ticks, so CurServerTime is treated as milliseconds counted from
        // DateTime's year-one origin.
        TimeSpan leftTime = GameManager.gameManager.ServerCfg.XianShiQiangGouEndTime - new System.DateTime(ServerTimeHelper.CurServerTime * 10000);
        // Picks the largest non-zero unit. For example, 0 days, 0 hours, 5 minutes and 6 seconds
        // shows only minutes and seconds. Once every part is zero or negative, no branch runs and
        // the label keeps its last text.
        if (leftTime.Days > 0)
        {
            m_TimeLabel.text = leftTime.Days.ToString() + StrDictionary.GetClientDictionaryString("#{1662467}") + leftTime.Hours.ToString() + StrDictionary.GetClientDictionaryString("#{1662056}")
                + leftTime.Minutes.ToString() + StrDictionary.GetClientDictionaryString("#{1662057}") + leftTime.Seconds.ToString() + StrDictionary.GetClientDictionaryString("#{1662058}");
        }
        else if (leftTime.Hours > 0)
        {
            m_TimeLabel.text = leftTime.Hours.ToString() + StrDictionary.GetClientDictionaryString("#{1662056}")
                + leftTime.Minutes.ToString() + StrDictionary.GetClientDictionaryString("#{1662057}") + leftTime.Seconds.ToString() + StrDictionary.GetClientDictionaryString("#{1662058}");
        }
        else if (leftTime.Minutes > 0)
        {
            m_TimeLabel.text = leftTime.Minutes.ToString() + StrDictionary.GetClientDictionaryString("#{1662057}") + leftTime.Seconds.ToString() + StrDictionary.GetClientDictionaryString("#{1662058}");
        }
        else if (leftTime.Seconds > 0)
        {
            m_TimeLabel.text = leftTime.Seconds.ToString() + StrDictionary.GetClientDictionaryString("#{1662058}");
        }
        // Runs every frame, so the limit and button state follow the mission data without a
        // separate event.
        UpdateLimitNum();
    }
    private void UpdateBtn(int nItemId)
    {
        // Only the first position matching the bought item id is counted. That position's purchase
        // counter is raised by one locally.
        for (int i = 0; i < vTab.ItemIdList.Count; i++)
        {
            if (nItemId == vTab.ItemIdList[i])
            {
                GameManager.gameManager.MissionManager.Missions.SetMissionDataById((EMissionDataId)EMissionDataId.EMDI_XIANSHIQIANGGOU_BUY_NUM_1 + i, GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)EMissionDataId.EMDI_XIANSHIQIANGGOU_BUY_NUM_1 + i) + 1);
                break;
            }
        }
    }
    public void UpdateLimitNum()
    {
        if (vTab == null) return;
        // Remaining count is the limit minus the purchases stored in the slot at offset nIndex.
        // For example, a limit of 3 with 3 bought gives 0, which hides the buy button and shows
        // m_NoOpen.
        int nLeftNum = vTab.LimitNumList[nIndex] - GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)EMissionDataId.EMDI_XIANSHIQIANGGOU_BUY_NUM_1 + nIndex);
        if (nLeftNum <= 0)
        {
            nLeftNum = 0;
            m_CanOpen.gameObject.SetActive(false);
            m_NoOpen.gameObject.SetActive(true);
        }
        else
        {
            m_CanOpen.gameObject.SetActive(true);
            m_NoOpen.gameObject.SetActive(false);
        }
        m_LimitLabel.text = StrDictionary.GetClientDictionaryString("#{1669140}") + nLeftNum.ToString();
    }
    public void UpdateTagList()
    {
        NGUITools.DestroyChildren(m_TagGird.transform);
        // The row id comes from mission data, so the tags follow whichever row the server has set.
        vTab = DataInstance<Tab_XianShiQiangGou>.Instance.GetDataById(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)EMissionDataId.EMDI_XIANSHIQIANGGOU_ID));
        if (vTab == null) return;
        for (int i = 0; i < vTab.RMBList.Count; i++)
        {
            // Negative entries get no tag. Each created tag is named with its RMBList index so
            // OnClickTag can recover that index.
            if (vTab.RMBList[i] >= 0)
            {
                GameObject tempObj = NGUITools.AddChild(m_TagGird.gameObject, m_TagObj);
                UIEventListener.Get(tempObj.transform.Find("UnActive").gameObject).onClick = OnClickTag;
                tempObj.transform.Find("Active/Label").GetComponent<UILabel>().text = vTab.RMBList[i].ToString() + StrDictionary.GetClientDictionaryString("#{1669141}");
                tempObj.transform.Find("UnActive/Label").GetComponent<UILabel>().text = vTab.RMBList[i].ToString() + StrDictionary.GetClientDictionaryString("#{1669141}");
                tempObj.name = i.ToString();
                tempObj.SetActive(true);
            }
        }
        m_TagGird.Reposition();
        // Every rebuild selects the first tag again and immediately sends a new ask for it.
        nIndex = 0;
        SwitchTag();
    }
    public void UpdateItem(List<int> vItemId, List<int> vItemNum)
    {
        NGUITools.DestroyChildren(m_ItemGrid.transform);
        // vItemNum must have at least as many entries as vItemId, since both are read at the same
        // index.
        for (int i = 0; i < vItemId.Count; i++)
        {
            CItem tempItem = new CItem();
            tempItem.ItemId = vItemId[i];
            tempItem.ItemCount = vItemNum[i];
            tempItem.ItemShowGetPath = false;
            GameObject tempItemCtrl = NGUITools.AddChild(m_ItemGrid.gameObject, m_ItemCtrl);
            UIItemCtrl tempUIItemCtrl = CheckAndAddComp<UIItemCtrl>(tempItemCtrl);
            tempUIItemCtrl.m_ShowGetPath = false;
            tempUIItemCtrl.ChangeItem(tempItem);
            // Clearing first stops the prefab's existing handlers from firing alongside the item
            // control's own click.
            tempItemCtrl.GetComponent<UIButton>().onClick.Clear();
            tempItemCtrl.GetComponent<UIButton>().onClick.Add(new EventDelegate(tempUIItemCtrl.BtnOnClick));
            tempItemCtrl.SetActive(true);
        }
        m_ItemGrid.Reposition();
    }
    public void UpdatePanel()
    {
        if (vTab == null) return;
        // The sprite name is the price value as text, so the atlas needs a sprite named after each
        // value used.
        m_MoneyLabel1.spriteName = vTab.RMBList[nIndex].ToString();
        m_MoneyLabel2.text = vTab.RMBList[nIndex].ToString();
    }
    public void SwitchTag()
    {
        for (int i = 0; i < m_TagGird.transform.childCount; i++)
        {
            // Highlighting compares nIndex with the child's position in the grid.
            if (nIndex == i)
            {
                m_TagGird.transform.GetChild(i).Find("Active").gameObject.SetActive(true);
                m_TagGird.transform.GetChild(i).Find("UnActive").gameObject.SetActive(false);
            }
            else
            {
                m_TagGird.transform.GetChild(i).Find("Active").gameObject.SetActive(false);
                m_TagGird.transform.GetChild(i).Find("UnActive").gameObject.SetActive(true);
            }
        }
        GCDispatch.CG_XianShiQiangGou_Ask message = new GCDispatch.CG_XianShiQiangGou_Ask();
        message.Index = nIndex;
        NetworkSystem.Instance.SendMessage(message);
        UpdatePanel();
    }
    public void OnClickTag(GameObject vObj)
    {
        // Only the UnActive child has a listener, so clicks come from an unselected tag. Its
        // parent holds the index as its name.
        vObj = vObj.transform.parent.gameObject;
        nIndex = int.Parse(vObj.name);
        SwitchTag();
    }

    public void OnClickBuy(GameObject m_Go)
    {
        PlayerData _playerData = GameManager.gameManager.PlayerDataPool;
        LoginData _login = GameManager.gameManager.LoginInfo;
        // The Tab_RMB id is the price times 100. For example, 30 looks up 3000, and integer
        // division gives 30 back as playerId.
        Tab_RMB tabRmb = DataInstance<Tab_RMB>.Instance.GetDataById(vTab.RMBList[nIndex] * 100);
        int playerId = tabRmb.ID / 100;
        ChanConnector.Pay(tabRmb.Name, tabRmb.ID, 1, playerId, tabRmb.Name
            , _playerData.Money.GetMoney_YuanBao()
            , Singleton<ObjManager>.Instance.MainPlayer.GUID.ToString()
            , _playerData.MainPlayerBaseAttr.Level
            , _playerData.MainPlayerBaseAttr.RoleName
            , _login.AccData.m_nServerId.ToString()
            , _login.AccData.m_strServerName
            , "Vip" + _playerData.VipLvl);
    }
}
