/*
 * Drives a treasure-draw panel: it lists the possible prizes from a table row, sends draw requests
 * to the server, plays a flying-item effect for each result and shows the player names from the
 * server's draw record. Awake binds widgets from a fixed-order list and listens for panel open and
 * close events. Opening loads the row, asks the server for state and registers the draw-result and
 * record handlers, which closing removes again. An optional auto mode resends a draw request 0.2 s
 * after each lower-prize result and stops on the top prize, on a failed draw or on close. Two
 * queues act as pools of effect objects that are returned one second after use.
 */
using Games.Item;
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class TianXingBaoGe : ComponentBase
{
	public UIScrollView m_ScrollView;
    public UIGrid m_Grid;
    public UILabel m_TimeLabel;
    public UIItemCtrl m_HighItemCtrl;
    public UIProgressBar m_Exp;
    public UILabel m_ExpLabel;
    public GameObject m_Button_1;
    public GameObject m_Button_2;
    public GameObject m_AutoBtn_2;
    public GameObject m_ItemObj;
    public UILabel m_DescLabel;
    public GameObject m_RecordLabel;
    public UIScrollView m_RecordScrollView;
    public UIGrid m_RecordGrid;
    public UILabel m_ButtonLabel;
    public GameObject m_Effect;
    public List<GameObject> ItemFly1List;
    public List<GameObject> ItemFly2List;
    public UILabel m_ButtonLabel_2;

    public GameObject m_AutoBtn_1;
    
    /// <summary>
    /// True only between confirming the auto dialog and any cancel; Wait checks it again before
    /// resending, so clearing it ends the loop.
    /// </summary>
    private bool IsAutoJianBao = false;

    /// <summary>
    /// Objects free for the top-prize effect; filled once from ItemFly1List, taken by
    /// CreateTianXingBaoGe1Effect and put back by RecycleItemFly1.
    /// </summary>
    Queue<GameObject> m_AvailableItemFly1List = new Queue<GameObject>();
    Queue<GameObject> m_AvailableItemFly2List = new Queue<GameObject>();

    /// <summary>
    /// Row chosen by mission data 365 on open; later handlers index it without a null check, so
    /// they depend on HandleOnEnable having found it.
    /// </summary>
    private Tab_TianXingBaoGe vTab;
    private int nOldExp;
    private IEnumerator m_enum;
    private bool m_bFlyPoolFilled = false;

    public override void Awake()
    {
        // The attribute list is positional: entries 0 to 15 are single widgets, 16 to 26 and 27 to
        // 37 are the two groups of eleven effect objects, and 38 and 39 close the list, so
        // reordering it in the prefab breaks every binding below.
        List<GameObject> m_lst = GetAttrList().m_lstGameObj;
        m_ScrollView = m_lst[0].GetComponent<UIScrollView>();
        m_Grid = m_lst[1].GetComponent<UIGrid>();
        m_TimeLabel = m_lst[2].GetComponent<UILabel>();
        m_HighItemCtrl = CheckAndAddComp<UIItemCtrl>(m_lst[3]);
        m_Exp = m_lst[4].GetComponent<UIProgressBar>();
        m_ExpLabel = m_lst[5].GetComponent<UILabel>();
        m_Button_1 = m_lst[6];
        m_Button_2 = m_lst[7];
        m_AutoBtn_2 = m_lst[8];
        m_ItemObj = m_lst[9];
        m_DescLabel = m_lst[10].GetComponent<UILabel>();
        m_RecordLabel = m_lst[11];
        m_RecordScrollView = m_lst[12].GetComponent<UIScrollView>();
        m_RecordGrid = m_lst[13].GetComponent<UIGrid>();
        m_ButtonLabel = m_lst[14].GetComponent<UILabel>();
        m_Effect = m_lst[15];

        ItemFly1List = new List<GameObject>();
        for (int i = 16; i < 27; i++ )
        {
            ItemFlyEffectLogic vItemFlyEffect = CheckAndAddComp<ItemFlyEffectLogic>(m_lst[i]);
            // Each effect object must have a "kongzhi/ItemCtrl" child under its root, or Find
            // returns null and this line throws.
            vItemFlyEffect.m_ItemCtrl = vItemFlyEffect.CheckAndAddComp<UIItemCtrl>(vItemFlyEffect.rootTransform.Find("kongzhi/ItemCtrl").gameObject);
            vItemFlyEffect.m_EffectAlpha = vItemFlyEffect.rootTransform.gameObject.GetComponent<TweenAlpha>();
            ItemFly1List.Add(m_lst[i]);
        }
        
        ItemFly2List = new List<GameObject>();
        for (int i = 27; i < 38; i++)
        {
            ItemFlyEffectLogic vItemFlyEffect = CheckAndAddComp<ItemFlyEffectLogic>(m_lst[i]);
            vItemFlyEffect.m_ItemCtrl = vItemFlyEffect.CheckAndAddComp<UIItemCtrl>(vItemFlyEffect.rootTransform.Find("kongzhi/ItemCtrl").gameObject);
            vItemFlyEffect.m_EffectAlpha = vItemFlyEffect.rootTransform.gameObject.GetComponent<TweenAlpha>();
            ItemFly2List.Add(m_lst[i]);
        }

        m_ButtonLabel_2 = m_lst[38].GetComponent<UILabel>();
        m_AutoBtn_1 = m_lst[39];

        // m_Button_1 opens the auto-mode confirmation, m_Button_2 cancels auto mode and
        // m_AutoBtn_1 sends a single draw request.
        UIEventListener.Get(m_Button_1).onClick = OnClickAutoJianBao;
        UIEventListener.Get(m_Button_2).onClick = OnClickCanelAutoJianBao;
        UIEventListener.Get(m_AutoBtn_1).onClick = OnClickJianBao;

        // Called directly because the panel may already be open before the ClientPanel_Open
        // listener is registered on the next line.
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.ClientPanel_Open, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ClientPanel_Close, HandleOnDisable);
    }

    public void HandleOnEnable(string vStr)
    {
        // Open and close events are broadcast for every panel; only the event whose name matches
        // this root object passes.
        if (!IsEqualObjName(vStr) ) return;

        vTab = DataInstance<Tab_TianXingBaoGe>.Instance.GetDataById(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((Shark.EMissionDataId)365) );
        // With no matching row the method stops here, so no request is sent and the result and
        // record handlers stay unregistered.
        if (vTab == null)
        return;

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenTianXingBaoGe_Ask vMsgReq = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenTianXingBaoGe_Ask() ;
        NetworkSystem.Instance.SendMessage(vMsgReq);

        InitItemList();

        // Stored when the panel opens; nothing else in this class reads it.
        nOldExp = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)367);

        m_DescLabel.text = StrDictionary.GetClientDictionaryString("#{150001}");
        // Both labels show the same config value, the price of one draw; UpdateMoneyInfo decides
        // which of them is visible.
        m_ButtonLabel.text = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2200).Param.ToString( );
        m_ButtonLabel_2.text = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2200).Param.ToString();

        // Registered on every open and removed in HandleOnDisable, so each open must be paired
        // with one close to avoid running the handlers twice.
        CEventManager.Instance.RegisterEvent<int, bool>(EEventType.ClanTianTingInfoChange, JianBaoRet);
        CEventManager.Instance.RegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianXingBaoGeRecord>>(EEventType.ClanTianTingInfo, UpdateRecord);

        // The fly pools are filled only on the first open; afterwards each object returns to its
        // queue through the recycle step.
        if (!m_bFlyPoolFilled)
        {
            for (int m = 0; m < ItemFly1List.Count; m++)
            {
                m_AvailableItemFly1List.Enqueue(ItemFly1List[m]);
            }

            for (int n = 0; n < ItemFly2List.Count; n++)
            {
                m_AvailableItemFly2List.Enqueue(ItemFly2List[n]);
            }
            m_bFlyPoolFilled = true;
        }

        UpdateMoneyInfo();
    }

    public void HandleOnDisable(string vStr)
    {
        if (!IsEqualObjName(vStr)) return;

        // Clearing auto mode here makes any pending Wait coroutine skip its resend.
        OnClickCanelAutoJianBao(null);

        CEventManager.Instance.UnRegisterEvent<int, bool>(EEventType.ClanTianTingInfoChange, JianBaoRet);
        CEventManager.Instance.UnRegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianXingBaoGeRecord>>(EEventType.ClanTianTingInfo, UpdateRecord);
    }

    public override void Dispose()
    {
        // Passes the panel's own name so the name check inside HandleOnDisable lets the cleanup
        // run.
        HandleOnDisable(rootObj.name);
 
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ClientPanel_Open, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ClientPanel_Close, HandleOnDisable);
    }

    public override void Update()
    {
        // Both refreshes run every frame, so the countdown and the progress bar follow server data
        // with no event needed.
        UpdateTime();
        UpdateExp();
    }

    public void UpdateTime()
    {
        // DateTime(long) counts 100-ns ticks, so multiplying by 10000 treats CurServerTime as
        // milliseconds from DateTime's zero point.
        TimeSpan vTimeSpan = GameManager.gameManager.ServerCfg.TianXingBaoGeEndTime - new DateTime(ServerTimeHelper.CurServerTime * 10000);
        // Shows only the largest non-zero unit and everything below it: 0 days, 2 h, 5 min, 9 s
        // gives hours, minutes and seconds. Once the span is zero or negative no branch matches
        // and the label keeps its last text.
        if (vTimeSpan.Days > 0)
        {
            m_TimeLabel.text = vTimeSpan.Days.ToString() + StrDictionary.GetClientDictionaryString("#{1662467}") + vTimeSpan.Hours.ToString() + StrDictionary.GetClientDictionaryString("#{1662056}") + vTimeSpan.Minutes.ToString() + StrDictionary.GetClientDictionaryString("#{1662057}") + vTimeSpan.Seconds.ToString() + StrDictionary.GetClientDictionaryString("#{1662058}");
        }
        else if (vTimeSpan.Hours > 0)
        {
            m_TimeLabel.text = vTimeSpan.Hours.ToString() + StrDictionary.GetClientDictionaryString("#{1662056}") + vTimeSpan.Minutes.ToString() + StrDictionary.GetClientDictionaryString("#{1662057}") + vTimeSpan.Seconds.ToString() + StrDictionary.GetClientDictionaryString("#{1662058}");
        }
        else if (vTimeSpan.Minutes > 0)
        {
            m_TimeLabel.text = vTimeSpan.Minutes.ToString() + StrDictionary.GetClientDictionaryString("#{1662057}") + vTimeSpan.Seconds.ToString() + StrDictionary.GetClientDictionaryString("#{1662058}");
        }
        else if (vTimeSpan.Seconds > 0)
            m_TimeLabel.text = vTimeSpan.Seconds.ToString() + StrDictionary.GetClientDictionaryString("#{1662058}");       
    }

    public void UpdateExp()
    {
        // Progress is mission data 367 over a fixed 600, e.g. 150 gives a bar at 0.25 and the text
        // "150/600".
        m_Exp.value = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)367) / 600f;
        m_ExpLabel.text = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((EMissionDataId)367).ToString( ) + "/600";
    }

    /// <summary>
    /// Handler for the draw result event: nItemId is the item won and IsOk whether the draw
    /// succeeded.
    /// </summary>
    public void JianBaoRet(int nItemId, bool IsOk)
    {
        if (IsOk)
        {
            // Index 0 of the row's item list is the top prize; winning it refreshes panel state
            // from the server, ends auto mode and plays the larger effects.
            if (nItemId == vTab.ItemIdList[0])
            {
                GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenTianXingBaoGe_Ask vMsgReq = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenTianXingBaoGe_Ask();
                NetworkSystem.Instance.SendMessage(vMsgReq);

                UpdateHighEffect(nItemId);
                OnClickCanelAutoJianBao(null);

                CreateTianXingBaoGe1Effect(nItemId);
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zuoqi_jindutiao_01", m_Effect, 0, "BG_FirstEffect", 5000, null);
            }
            else
            {
                UpdateLowEffect(nItemId);

                // Auto mode keeps going only on lower prizes: Wait sends the next request 0.2 s
                // later if the flag is still set.
                if (IsAutoJianBao)
                {
                    m_enum = Wait();
                    StartCoroutineManager.inst.StartCoroutine(m_enum);
                }
                CreateTianXingBaoGe2Effect(nItemId);
            }
        }
        else
        {
            // A failed draw always ends auto mode, so a loop cannot keep sending requests the
            // server refuses.
            OnClickCanelAutoJianBao(null);

        }

        // Runs after every result because each draw may have spent currency.
        UpdateMoneyInfo();
    }

    private void UpdateMoneyInfo()
    {
        // Compares money of type 1 with the per-draw price in config 2200; enough money shows
        // m_ButtonLabel, otherwise m_ButtonLabel_2.
        if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(1) >= DataInstance<Tab_ClientConfig>.Instance.GetDataById(2200).Param)
        {
            m_ButtonLabel.gameObject.SetActive(true);
            m_ButtonLabel_2.gameObject.SetActive(false);
           
        }
        else
        {
            m_ButtonLabel.gameObject.SetActive(false);
            m_ButtonLabel_2.gameObject.SetActive(true);
        }
    }

    private IEnumerator FlyClear_1(GameObject m_go)
    {
        // The effect object stays out of its pool for one second, long enough for its fly
        // animation, before it is hidden and queued again.
        yield return new WaitForSeconds(1.0f);
        RecycleItemFly1(m_go);
    }

    private IEnumerator FlyClear_2(GameObject m_go)
    {
        yield return new WaitForSeconds(1.0f);
        RecycleItemFly2(m_go);
    }

    private IEnumerator Wait()
    {
        yield return new WaitForSeconds(0.2f);
        if (IsAutoJianBao)
            OnClickJianBao(null);
    }

    public void UpdateHighEffect(int nItemId)
    {
    }

    public void UpdateLowEffect(int nItemId)
    {
    }

    public void CreateTianXingBaoGe1Effect(int nItemId)
    {

        CItem vItem = new CItem();
        vItem.ItemId = nItemId;
        
        // Needs a free object in the queue; Queue.Dequeue throws InvalidOperationException when
        // all eleven are still waiting for their one-second return.
        GameObject vObj = m_AvailableItemFly1List.Dequeue();

        // Bindings are set up again on each use, in the same way as Awake, so the effect object is
        // ready even if its components were replaced.
        ItemFlyEffectLogic vItemFlyEffect = CheckAndAddComp<ItemFlyEffectLogic>(vObj);
        vItemFlyEffect.m_ItemCtrl = vItemFlyEffect.CheckAndAddComp<UIItemCtrl>(vItemFlyEffect.rootTransform.Find("kongzhi/ItemCtrl").gameObject);
        vItemFlyEffect.m_EffectAlpha = vItemFlyEffect.rootTransform.gameObject.GetComponent<TweenAlpha>() ;

        vItemFlyEffect.InitFlyEffect(vItem, false);

        m_enum = FlyClear_1(vObj);
        StartCoroutineManager.inst.StartCoroutine(m_enum);
    }

    public void CreateTianXingBaoGe2Effect(int nItemId)
    {

        CItem vItem = new CItem();
        vItem.ItemId = nItemId;

        // Same pooling as the top-prize effect, taking from the second queue; a fast auto loop
        // uses one object about every 0.2 s, so several are out at once.
        GameObject vObj = m_AvailableItemFly2List.Dequeue();

        ItemFlyEffectLogic vItemFlyEffect = CheckAndAddComp<ItemFlyEffectLogic>(vObj);
        vItemFlyEffect.m_ItemCtrl = vItemFlyEffect.CheckAndAddComp<UIItemCtrl>(vItemFlyEffect.rootTransform.Find("kongzhi/ItemCtrl").gameObject);
        vItemFlyEffect.m_EffectAlpha = vItemFlyEffect.rootTransform.gameObject.GetComponent<TweenAlpha>();

        vItemFlyEffect.InitFlyEffect(vItem, false);

        m_enum = FlyClear_2(vObj);
        StartCoroutineManager.inst.StartCoroutine(m_enum);
    }

    public void RecycleItemFly1(GameObject m_Go)
    {
        // Hidden before it is queued so a pooled object is never visible while waiting for reuse.
        m_Go.SetActive(false);

        m_AvailableItemFly1List.Enqueue(m_Go);
    }

    public void RecycleItemFly2(GameObject m_Go)
    {
        m_Go.SetActive(false);

        m_AvailableItemFly2List.Enqueue(m_Go);
    }

    public void UpdateRecord(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDTianXingBaoGeRecord> vList)
    {
        // Every record line names the top-prize item from the current row; only the player name
        // comes from the record.
        Tab_CommonItem vTabItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(vTab.ItemIdList[0]);
        if (vTabItem == null)
            return;

        // Removes the previous lines before rebuilding, so each record event replaces the list and
        // does not add to it.
        NGUITools.DestroyChildren(m_RecordGrid.transform);
        // Tracks how far the lines run past the visible area: -93 plus 28 per line, so 3 lines
        // give -9 with no shift and 4 lines give 19.
        int vHeigh = -93;
        for (int i = 0; i < vList.Count; i++)
        {
            UILabel vLabel = NGUITools.AddChild(m_RecordGrid.gameObject, m_RecordLabel, true).GetComponent<UILabel>();
            vLabel.gameObject.SetActive(true);
            // The item name is wrapped in its quality color code and closed with NGUI's "[-]" tag
            // so the color does not spread to later text.
            vLabel.text = StrDictionary.GetClientDictionaryString("#{150000}", vList[i].PlayerName, ColorManager.ItemQualityColor[vTabItem.Quality] + vTabItem.Name + "[-]");

            vHeigh += 28;
        }

        m_RecordGrid.Reposition();
        m_RecordScrollView.ResetPosition();
        // When the lines overflow, the panel moves up by vHeigh while its clip offset moves down
        // by the same amount, so the clip area stays in place and the later lines come into view.
        if (vHeigh >= 0)
        {
            m_RecordScrollView.transform.localPosition = new Vector3(0f, vHeigh, 0f);
            m_RecordScrollView.GetComponent<UIPanel>().clipOffset = new Vector2(0, -vHeigh);
        }
      
    }

    public void InitItemList()
    {
        CItem vItem = new CItem();
        vItem.ItemId = vTab.ItemIdList[0];
        vItem.ItemShowGetPath = false;
        m_HighItemCtrl.ChangeItem(vItem);
        m_HighItemCtrl.m_ShowGetPath = false;
        m_HighItemCtrl.SetShowGetWay(false);
        // Click handlers are cleared before one is added, so opening the panel many times leaves a
        // single handler.
        m_HighItemCtrl.rootTransform.gameObject.GetComponent<UIButton>().onClick.Clear();
        m_HighItemCtrl.rootTransform.gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(CheckAndAddComp<UIItemCtrl>(m_HighItemCtrl.rootTransform.gameObject).BtnOnClick));
        
        NGUITools.DestroyChildren(m_Grid.transform);
        
        Tab_EquipAttr vTabEquip = DataInstance<Tab_EquipAttr>.Instance.GetDataById(vTab.ItemIdList[0]);
        if (vTabEquip != null)
        {
            // Star children are named "Star/1", "Star/2" and so on; for an item with StarCount 3
            // the first three are shown.
            for (int i = 1; i <= vTabEquip.StarCount; i++)
            {
                m_HighItemCtrl.rootTransform.Find("Star/" + i.ToString()).gameObject.SetActive(true);
            }
        }

        // The count label appears only for more than one item; a single item shows no number.
        if (vTab.ItemNumList[0] > 1)
        {
            m_HighItemCtrl.rootTransform.Find("Label").gameObject.SetActive(true);
            m_HighItemCtrl.rootTransform.Find("Label").GetComponent<UILabel>().text = vTab.ItemNumList[0].ToString();
        }
        else
        {
            m_HighItemCtrl.rootTransform.Find("Label").gameObject.SetActive(false);
        }

        // Entries from index 1 fill the grid, and a negative id is skipped with no slot made for
        // it.
        for(int i = 1 ; i < vTab.ItemIdList.Count ; i++)
        {
            if (vTab.ItemIdList[i] >= 0)
            {
                CItem vItem1 = new CItem();
                vItem1.ItemId = vTab.ItemIdList[i];
                vItem1.ItemShowGetPath = false;

                GameObject vObj = NGUITools.AddChild(m_Grid.gameObject, m_ItemObj, true);
                UIItemCtrl vItemCtrl = CheckAndAddComp<UIItemCtrl>(vObj);
                vItemCtrl.rootObj.SetActive(true);
                vItemCtrl.ChangeItem(vItem1);
                vItemCtrl.m_ShowGetPath = false;
                vItemCtrl.SetShowGetWay(false);
                vItemCtrl.rootTransform.gameObject.GetComponent<UIButton>().onClick.Clear();
                vItemCtrl.rootTransform.gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(vItemCtrl.BtnOnClick));

                // Grid slots are new copies of m_ItemObj, so the label keeps the template's state
                // when the count is 1 or less.
                if (vTab.ItemNumList[i] > 1)
                {
                    vItemCtrl.rootTransform.Find("Label").gameObject.SetActive(true);
                    vItemCtrl.rootTransform.Find("Label").GetComponent<UILabel>().text = vTab.ItemNumList[i].ToString();
                }

                Tab_EquipAttr vTabEquip1 = DataInstance<Tab_EquipAttr>.Instance.GetDataById(vTab.ItemIdList[i]);
                if (vTabEquip1 != null)
                {
                    for (int j = 1; j <= vTabEquip1.StarCount; j++)
                    {
                        vItemCtrl.rootTransform.Find("Star/" + j.ToString()).gameObject.SetActive(true);
                    }
                }
            }
        }

        // Reposition lays out the new slots after all of them are added; it is called once rather
        // than per item.
        m_Grid.Reposition();
    }

    public void OnClickCanelAutoJianBao(GameObject m_Go)
    {
        // Resets the buttons to their idle layout: only the auto-start button is visible.
        IsAutoJianBao = false;

        m_Button_2.SetActive(false);
        m_AutoBtn_2.SetActive(false);
        m_Button_1.SetActive(true);
    }
    public void OnClickAutoJianBao(GameObject m_Go)
    {
        // Auto mode starts only after the player confirms in this dialog; cancelling it leaves the
        // state unchanged.
        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{150002}"), funcOKClickedParam: new MessageBoxLogic.OnOKClickParam(OnClickOk) , okText: StrDictionary.GetClientDictionaryString("#{1669104}") , canelText: StrDictionary.GetClientDictionaryString("#{1669105}") );

    }

    private void OnClickOk(object param)
    {
        IsAutoJianBao = true;

        m_Button_2.SetActive(true);
        m_AutoBtn_2.SetActive(true);
        m_Button_1.SetActive(false);

        // Sends the first request right away; later ones come from JianBaoRet through Wait.
        OnClickJianBao(null);
    }

    /// <summary>
    /// The GameObject argument is not read, so the internal callers pass null; the result comes
    /// back through the ClanTianTingInfoChange event handled by JianBaoRet.
    /// </summary>
    public void OnClickJianBao(GameObject m_Go)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_JianBao_Ask vMsgReq = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_JianBao_Ask();
        NetworkSystem.Instance.SendMessage(vMsgReq);  
        
    }
}
