/*
 * Shows the reward pop-up for one treasure box and sends the claim request. Awake wires the
 * buttons and registers for the TipsTreasusrePlace event. A box row in the panel fires that event
 * with its award row after opening this window, and InitTipTreasurtePlace then picks the
 * one-reward or two-reward layout from the bonus table. In the two-reward layout the player must
 * pick an item, held in m_Index, before GetBtnOnClick sends the request, and each request that is
 * sent closes the window.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using Games.LogicObj;
using Games.Item;

public class TipTreasurePlace : ComponentBase
{
    private GameObject m_OneObj; //一个奖励的父物体
    private GameObject m_TwoObj; //两个奖励的父物体

    private UIItemCtrl m_Item0;
    private UIItemCtrl m_Item1;
    private UIItemCtrl m_Item2;

    private Tab_CangBaoHuiAward m_Data;
    /// <summary>
    /// Chosen reward slot for the two-reward layout: -1 means none chosen, 0 the first item and 1
    /// the second.
    /// </summary>
    private int m_Index;

    public override void Awake()
    {
        m_Index = -1;
        // Attribute list slots: 0 and 1 are the one-reward and two-reward parents, 2 to 4 the item
        // controls, 5 and 7 close buttons, and 6 the claim button.
        List<GameObject> vObjs = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        m_OneObj = vObjs[0];
        m_TwoObj = vObjs[1];        
        m_Item0 = CheckAndAddComp<UIItemCtrl>(vObjs[2]);
        m_Item1 = CheckAndAddComp<UIItemCtrl>(vObjs[3]);
        m_Item1.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(Item1BtnOnClick));
        m_Item2 = CheckAndAddComp<UIItemCtrl>(vObjs[4]);
        m_Item2.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(Iten2BtnOnClick));

        vObjs[5].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseUIBtnOnClick));
        vObjs[6].GetComponent<UIButton>().onClick.Add(new EventDelegate(GetBtnOnClick));
        vObjs[7].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseUIBtnOnClick));
        // Called directly so the event handler is registered as soon as the buttons are wired.
        OnEnable();
    }

    void OnEnable()
    {
        CEventManager.Instance.RegisterEvent <Tab_CangBaoHuiAward>(EEventType.TipsTreasusrePlace, InitTipTreasurtePlace);
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<Tab_CangBaoHuiAward>(EEventType.TipsTreasusrePlace, InitTipTreasurtePlace);
    }

    void InitTipTreasurtePlace(Tab_CangBaoHuiAward vData)
    {
        // Clears any earlier choice so a reused window does not send a slot picked for a different
        // box.
        m_Index = -1;
        m_Data = vData;
        Tab_BonusByStage TabBonus = DataInstance<Tab_BonusByStage>.Instance.GetDataById(m_Data.BounuID);
        // A missing bonus row leaves the layout as it was. Otherwise a second item id of -1
        // selects the single layout, so ItemIDList and ItemNumList each need at least two entries.
        if (TabBonus != null)
        {
            //单个奖励
            if (TabBonus.ItemIDList[1] == -1)
            {
                m_OneObj.SetActive(true);
                m_TwoObj.SetActive(false);
                CItem vItem = new CItem();
                vItem.ItemId = TabBonus.ItemIDList[0];
                vItem.ItemCount = TabBonus.ItemNumList[0];
                vItem.BindFlag = true;
                m_Item0.ChangeItem(vItem);
                m_Item0.m_ShowGetPath = false;
                m_Item0.SetShowGetWay(false);
            }
            else//两个奖励
            {
                m_TwoObj.SetActive(true);
                m_OneObj.SetActive(false);
                CItem vItem = new CItem();
                vItem.ItemId = TabBonus.ItemIDList[0];
                vItem.ItemCount = TabBonus.ItemNumList[0];
                vItem.BindFlag = true;
                m_Item1.ChangeItem(vItem);
                m_Item1.m_ShowGetPath = false;
                m_Item1.SetShowGetWay(false);
                CItem vItem2 = new CItem();
                vItem2.ItemId = TabBonus.ItemIDList[1];
                vItem2.ItemCount = TabBonus.ItemNumList[1];
                vItem2.BindFlag = true;
                m_Item2.ChangeItem(vItem2);
                m_Item2.m_ShowGetPath = false;
                m_Item2.SetShowGetWay(false);
            }
        }
    }

    public void Item1BtnOnClick()
    {
        // The first click selects this item; clicking it again while it is selected passes the
        // click to the item control's own BtnOnClick.
        m_Index = 0;
        if (m_Item1.IsSelect)
        {
            m_Item1.BtnOnClick();
        }
        m_Item1.SetSelect(true);
        m_Item2.SetSelect(false);
    }

    public void Iten2BtnOnClick()
    {
        m_Index = 1;
        if (m_Item2.IsSelect)
        {
            m_Item2.BtnOnClick();
        }
        m_Item1.SetSelect(false);
        m_Item2.SetSelect(true);
    }

    public void CloseUIBtnOnClick()
    {       
        UIManager.CloseUI(EUIID.TreasurePlaceGetBox);
    }

    public void GetBtnOnClick()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TreasurePlace_Ask vData = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TreasurePlace_Ask();
        vData.OptType = 0;
        // OptType 0 carries the box id, while NextBtnOnClick in the panel sends OptType 1 without
        // one.
        vData.BoxId = m_Data.ID;
        // The active layout, set by InitTipTreasurtePlace, decides whether a choice is needed; the
        // single layout always sends index 0.
        if (m_TwoObj.activeSelf)
        {
            if (m_Index == -1)
            {
                //请选择奖励
                MessageTipManager.ShowTips(1662052);
                return;
            }
            vData.Index = m_Index;
            NetworkSystem.Instance.SendMessage(vData);
            CloseUIBtnOnClick();
        }
        else
        {
            vData.Index = 0;
            NetworkSystem.Instance.SendMessage(vData);
            CloseUIBtnOnClick();
        }
    }

    public override void Dispose()
    {
        OnDisable();

        List<GameObject> vObjs = rootTransform.GetComponent<AttributeList>().m_lstGameObj;

        // Starts at 2 because entries 0 and 1 are layout parents, not buttons.
        for (int i = 2; i < vObjs.Count; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(vObjs[i].GetComponent<UIButton>());
        }

        m_OneObj = null;
        m_TwoObj = null;
        m_Item0 = null;
        m_Item1 = null;
        m_Item2 = null;
        m_Index = -1;
    }
}
