/*
 * Drives a treasure-draw panel: a ring of item slots, draw buttons for one or ten draws, two page
 * tabs gated by the player's ChangeJobId, a treasure value label and a countdown to an end time.
 * Awake fills the fields from the attribute list by index, wires the buttons and registers the
 * root active and inactive events. While the root is active, server events fill the slots
 * (InitItemList), refresh the value, start the spinning highlight (PlayItemEffect then
 * TreasureItemEff) and open the result panel. The spin, its stop masks and the result panel share
 * ThisEndIndex, nNowSeat, IsStop and the cached id and count lists.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Shark;
using Games.Item;

public class ChaoFanXunBao :ComponentBase
{
    public GameObject m_ItemList;
    public UILabel m_TreasureValue;
    public GameObject m_EffectRoot_1;
    public GameObject m_EffectRoot_2;
    public GameObject m_EffectRoot_3;
    public GameObject m_OneMask;
    public GameObject m_TenMask;
    public GameObject m_Button_One;
    public GameObject m_Button_Ten;
    public GameObject m_Button_ChangeJob4;
    public GameObject m_Button_ChangeJob5;
    public GameObject m_ParentForGoldItem;
    public GameObject m_GoldItem;
    public UILabel m_TimeLabel;
    public GameObject m_HelpBtn;

    /// <summary>
    /// Slot index where the spin must stop; PlayItemEffect sets it and UpdateShowPanel reads it to
    /// pick the won item.
    /// </summary>
    int ThisEndIndex = 0;
    /// <summary>
    /// Amount passed to the result panel for the current draw, stored by PlayItemEffect.
    /// </summary>
    int ThisTreasureMoney;

    /// <summary>
    /// Current page, 1 or 2, mirrored into PlayerDataPool.ChaoFanXunBaoStage by SwitchAllPage and
    /// sent with each draw request.
    /// </summary>
    int PageId = 1;
    /// <summary>
    /// End of the event as built by InitItemList; until that runs it is DateTime.MinValue, so
    /// Update shows the ended text.
    /// </summary>
    DateTime vThisEndTime;
    /// <summary>
    /// Set by StopAllEffect to end the running spin on its next loop pass; every draw path resets
    /// it to false.
    /// </summary>
    bool IsStop = false;
    /// <summary>
    /// Slot currently highlighted by the spin, kept in the range 0 to childCount - 1 of m_ItemList.
    /// </summary>
    int nNowSeat = 0;
    /// <summary>
    /// Item ids and counts cached per slot index by InitItemList; both lists must stay the same
    /// length and in slot order because the spin and the result panel index them by slot.
    /// </summary>
    List<int> ThisItemIdList = new List<int>();
    List<int> ThisItemNumList = new List<int>();

    int TabId = -1;

    const int TreasureItemId = 1000010;

    /// <summary>
    /// Fields are reassigned from the attribute list by position, so the order of m_lstGameObj must
    /// match indices 0 to 14 exactly; a missing entry throws here.
    /// </summary>
    public override void Awake()
    {
        //重新获取新引用
        List<GameObject> objList = GetAttrList().m_lstGameObj;

        m_ItemList = objList[0];
        m_TreasureValue = objList[1].GetComponent<UILabel>();
        m_EffectRoot_1 = objList[2];
        m_EffectRoot_2 = objList[3];
        m_EffectRoot_3 = objList[4];
        m_OneMask = objList[5];
        m_TenMask = objList[6];
        m_Button_One = objList[7];
        m_Button_Ten = objList[8];
        m_Button_ChangeJob4 = objList[9];
        m_Button_ChangeJob5 = objList[10];
        m_ParentForGoldItem = objList[11];
        m_GoldItem = objList[12];
        m_TimeLabel = objList[13].GetComponent<UILabel>();
        m_HelpBtn = objList[14];

        m_OneMask.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(StopAllEffect)));
        m_TenMask.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(StopAllEffect)));

        m_Button_One.transform.Find("Bg").gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(OnClickOne)));
        m_Button_Ten.transform.Find("Bg").gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(OnClickTen)));

        m_Button_ChangeJob4.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(SwitchChangeJob4)));
        m_Button_ChangeJob5.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(SwitchChangeJob5)));
        m_HelpBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(HelpOnClick)));

        // InitPanel writes PageId (still 1) into the player data pool and sets the tab labels
        // before any server data arrives.
        InitPanel();

        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_chaofanxunbao_01", m_EffectRoot_1, 0, "BG_FirstEffect");
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_chaofanxunbao_02", m_EffectRoot_2, 0, "BG_FirstEffect");
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_chaofanxunbao_02", m_EffectRoot_3, 0, "BG_FirstEffect");

        // Creates a copy of the gold widget under its parent; the UIMoneyOpt found next comes from
        // that copy or another child of the parent.
        NGUITools.AddChild(m_ParentForGoldItem, m_GoldItem, true);

        m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(MONEYTYPE.GOLD, MONEYTYPE.NONE, MONEYTYPE.NONE, MONEYTYPE.NONE);

        // Called once directly, because the root can already be active when Awake runs, so the
        // ET_UI_RootActive event for it may never arrive.
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UI_RootActive, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UI_RootDeActive, HandleOnDisable);
    }

    /// <summary>
    /// Runs for every root activation event but acts only when the name matches this panel's root.
    /// It resets to page 1 and registers the draw event handlers, which HandleOnDisable removes
    /// again.
    /// </summary>
    public void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        PageId = 1;
        SwitchAllPage();

        CEventManager.Instance.RegisterEvent<int, int>(EEventType.ET_ChaoFan_XunBao_Item, PlayItemEffect);
        CEventManager.Instance.RegisterEvent(EEventType.ET_ChaoFan_XunBao_value, SetXunBaoValue);
        CEventManager.Instance.RegisterEvent<List<int>, List<int>, int>(EEventType.ET_ChaoFan_XunBao_ItemUpdata, InitItemList);
        CEventManager.Instance.RegisterEvent<List<CItem>, int, int>(EEventType.ET_TreasureShow_ShowPanel, ShowTreasureShowPanel);
    }
    /// <summary>
    /// Mirror of HandleOnEnable: drops the four draw handlers so no spins or panels start while the
    /// root is hidden.
    /// </summary>
    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.ET_ChaoFan_XunBao_Item, PlayItemEffect);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_ChaoFan_XunBao_value, SetXunBaoValue);
        CEventManager.Instance.UnRegisterEvent<List<int>, List<int>, int>(EEventType.ET_ChaoFan_XunBao_ItemUpdata, InitItemList);
        CEventManager.Instance.UnRegisterEvent<List<CItem>, int, int>(EEventType.ET_TreasureShow_ShowPanel, ShowTreasureShowPanel);
    }

    public override void Update()
    {
        // CurServerTime is multiplied by 10000 to get DateTime ticks (100 ns each), so it is read
        // as milliseconds counted from year 1.
        DateTime ThisTime = new DateTime((long)ServerTimeHelper.CurServerTime * 10000);
        if (ThisTime > vThisEndTime)
        {
            m_TimeLabel.text = StrDictionary.GetClientDictionaryString("#{72000}");
            return;
        }

        // With one or more whole days left the label shows days, hours and minutes; otherwise it
        // shows hours, minutes and seconds, e.g. a span of 0d 3h 5m 9s gives 3, 5, 9.
        TimeSpan ThisTimeSpan = vThisEndTime - ThisTime;
        if (ThisTimeSpan.Days > 0)
        {
            m_TimeLabel.text = StrDictionary.GetClientDictionaryString("#{72001}", ThisTimeSpan.Days, ThisTimeSpan.Hours, ThisTimeSpan.Minutes);
        }
        else
        {
            m_TimeLabel.text = StrDictionary.GetClientDictionaryString("#{72002}", ThisTimeSpan.Hours, ThisTimeSpan.Minutes, ThisTimeSpan.Seconds);
        }
    }

    /// <summary>
    /// Syncs the page into the pool, refreshes the value label and picks the second tab's label by
    /// the last digit of ChangeJobId: below 5 uses one text, 5 to 9 the other, e.g. 34 gives 4 and
    /// the first text.
    /// </summary>
    void InitPanel()
    {
        SwitchAllPage();

        SetXunBaoValue();

        m_Button_ChangeJob4.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{72009}");
        if (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 < 5)
        {
            m_Button_ChangeJob5.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{72011}");
        }
        else
        {
            m_Button_ChangeJob5.transform.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{72010}");
        }
    }

    /// <summary>
    /// Server refresh of the slot contents: ItemId and ItemNum are indexed by slot, and slot i is
    /// the child named i under m_ItemList. The page comes back from the pool here, so a stage
    /// stored earlier overrides the local PageId.
    /// </summary>
    void InitItemList(List<int> ItemId, List<int> ItemNum, int EndTime)
    {
        ThisItemIdList.Clear();
        ThisItemIdList.AddRange(ItemId);
        ThisItemNumList.Clear();
        ThisItemNumList.AddRange(ItemNum);

        PageId = GameManager.gameManager.PlayerDataPool.ChaoFanXunBaoStage;

        m_Button_ChangeJob4.transform.Find("True").gameObject.SetActive(PageId == 1);
        m_Button_ChangeJob5.transform.Find("True").gameObject.SetActive(PageId == 2);

        // Only the first ItemId.Count slots are shown and filled; slots beyond that keep whatever
        // they showed before.
        for (int i = 0; i < ItemId.Count; i++)
        {
            m_ItemList.transform.Find(i.ToString() + "/Other").gameObject.SetActive(true);

            InitItemByObj(m_ItemList.transform.Find(i.ToString()), ItemId[i], ItemNum[i]);
        }

        // EndTime is split into decimal digit groups: the two lowest digits are the hour, the next
        // two the day, the next two the month and the rest the year; minutes and seconds are zero.
        // Groups outside DateTime's valid ranges make the constructor throw.
        vThisEndTime = new DateTime(EndTime / 1000000, EndTime / 10000 % 100, EndTime / 100 % 100, EndTime % 100, 0, 0);
    }

    /// <summary>
    /// Stores PageId into the pool first, then lights the "True" marker on the tab matching page 1
    /// or 2; any other value leaves both off.
    /// </summary>
    void SwitchAllPage()
    {
        GameManager.gameManager.PlayerDataPool.ChaoFanXunBaoStage = PageId;

        m_Button_ChangeJob4.transform.Find("True").gameObject.SetActive(PageId == 1);
        m_Button_ChangeJob5.transform.Find("True").gameObject.SetActive(PageId == 2);
    }

    /// <summary>
    /// Fills one slot with the widget for the item's class and rewires its click. The handlers are
    /// cleared first so a repeated refresh does not stack them. If the class's table has no row for
    /// the id the method returns, leaving the slot's earlier icon and name in place.
    /// </summary>
    void InitItemByObj(Transform vObj, int ItemId, int ItemNum)
    {
        if (vObj != null)
        {
            vObj.Find("Other/Item").GetComponent<UIButton>().onClick.Clear();

            EItemClass _ItemClass = ItemTool.GetItemClass(ItemId);
            switch (_ItemClass)
            {
                case EItemClass.EIC_Shenshou:
                    {
                        Tab_ShenShouEquipBase _ShenShouEquipBase = DataInstance<Tab_ShenShouEquipBase>.Instance.GetDataById(ItemId);
                        if (_ShenShouEquipBase == null) return;
                        this.CheckAndAddComp<ShenShouItemCtrl>(vObj.Find("Other/Item").gameObject, true, null).SetItem(ItemId);
                        vObj.Find("Other/NameLabel").GetComponent<UILabel>().text = _ShenShouEquipBase.Name;
                        vObj.Find("Other/Item").GetComponent<UIButton>().onClick.Add(new EventDelegate(this.CheckAndAddComp<ShenShouItemCtrl>(vObj.Find("Other/Item").gameObject, true, null).OnBtnClick));
                    }
                    break;
                case EItemClass.EIC_Benyuan:
                    {
                        Tab_BenYuanItemBase _BenyuanItemBase = DataInstance<Tab_BenYuanItemBase>.Instance.GetDataById(ItemId);
                        if (_BenyuanItemBase == null) return;
                        this.CheckAndAddComp<BenYuanItemCtrl>(vObj.Find("Other/Item").gameObject, true, null).ChangeItem(ItemId);
                        vObj.Find("Other/NameLabel").GetComponent<UILabel>().text = _BenyuanItemBase.Name;
                        vObj.Find("Other/Item").GetComponent<UIButton>().onClick.Add(new EventDelegate(this.CheckAndAddComp<BenYuanItemCtrl>(vObj.Find("Other/Item").gameObject, true, null).NoneBtnOnClick));
                    }
                    break;
                case EItemClass.EIC_Jieyuan:
                    {
                        Tab_JieYuanBase _JieYuanBase = DataInstance<Tab_JieYuanBase>.Instance.GetDataById(ItemId);
                        if (_JieYuanBase == null) return;

                        this.CheckAndAddComp<JieYuanItemCtrl>(vObj.Find("Other/Item").gameObject, true, null).ChangeItem(ItemId, true, false);
                        vObj.Find("Other/NameLabel").GetComponent<UILabel>().text = _JieYuanBase.Name;
                        vObj.Find("Other/Item").GetComponent<UIButton>().onClick.Add(new EventDelegate(this.CheckAndAddComp<JieYuanItemCtrl>(vObj.Find("Other/Item").gameObject, true, null).BtnOnClick));
                    }
                    break;
                // Other item classes go through the common item table, the only branch that uses
                // ItemNum; the item's get-path display is switched off and the click handler is
                // cleared and set again so only the last BtnOnClick remains.
                default:
                    {
                        Tab_CommonItem _CommonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(ItemId);
                        if (_CommonItem != null)
                        {
                            CItem ThisItem = new CItem();
                            ThisItem.ItemId = ItemId;
                            ThisItem.ItemCount = ItemNum;
                            UIItemCtrl ThisUIItemCtrl = this.CheckAndAddComp<UIItemCtrl>(vObj.Find("Other/Item").gameObject, true, null);
                            ThisUIItemCtrl.ChangeItem(ThisItem);
                            ThisUIItemCtrl.rootTransform.gameObject.GetComponent<UIButton>().onClick.Clear();
                            ThisUIItemCtrl.rootTransform.gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(ThisUIItemCtrl.BtnOnClick));
                            vObj.Find("Other/NameLabel").GetComponent<UILabel>().text = _CommonItem.Name;
                            UIItemCtrl newUICtrl = this.CheckAndAddComp<UIItemCtrl>(vObj.Find("Other/Item").gameObject, true, null);
                            newUICtrl.SetShowGetWay(false);
                            newUICtrl.m_ShowGetPath = false;
                            vObj.Find("Other/Item").GetComponent<UIButton>().onClick.Clear();
                            vObj.Find("Other/Item").GetComponent<UIButton>().onClick.Add(new EventDelegate(newUICtrl.BtnOnClick));
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Spin animation. i counts passes through seat 0: the first step from seat 0 makes i 1, so two
    /// full fast laps run at 0.05 s per seat (i 1 and 2). When the spin returns to seat 0, i
    /// becomes 3 and the slow lap starts. The slow lap runs at 0.1 s per seat until nNowSeat equals
    /// ThisEndIndex. The masks are active for the whole spin so a tap on them can stop it.
    /// </summary>
    public IEnumerator TreasureItemEff()
    {
        m_OneMask.SetActive(true);
        m_TenMask.SetActive(true);

        for (int i = 0; i <= 3; )
        {
            // IsStop is checked only once per step, so a stop takes effect after the wait already
            // in progress.
            if (IsStop)
            {
                break;
            }

            // Seat 0 marks the start of a lap, so this advances the lap count, including on the
            // very first step.
            if (nNowSeat == 0)
                i++;

            if (3 - i >= 1)
            {
                yield return new WaitForSeconds(0.05f);

                // The highlight is attached under the slot's "Select" child; each step creates a
                // new one.
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_chaofanxunbao_03", m_ItemList.transform.Find(nNowSeat.ToString() + "/Select").gameObject, 0, "BG_FirstEffect", 1000);

                GameManager.gameManager.SoundManager.PlaySoundEffect(22012);

                nNowSeat++;
                nNowSeat %= m_ItemList.transform.childCount;
            }
            else
            {
                yield return new WaitForSeconds(0.1f);

                // Extra slow-down near the end slot. For end index 9 at seat 6 the gap is 3, so
                // the step waits 0.1 + (4 - 3) * 0.05 = 0.15 s more; at seat 9 the gap is 0 and
                // the wait adds 0.3 s. End indices below 4 are raised by 15, so for index 2 the
                // gaps from seats 0 to 2 are 17 to 15 and no extra wait applies.
                int DidDisPlayLeng = ThisEndIndex;
                if (DidDisPlayLeng < 4)
                    DidDisPlayLeng += 15;
                if (DidDisPlayLeng - nNowSeat <= 4)
                    yield return new WaitForSeconds(0.1f + (4 - (DidDisPlayLeng - nNowSeat)) * 0.05f);

                if (ThisEndIndex == nNowSeat)
                {
                    CItem ThisItem = new CItem();
                    ThisItem.ItemId = ThisItemIdList[nNowSeat];
                    ThisItem.ItemCount = ThisItemNumList[nNowSeat];

                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_chaofanxunbao_03", m_ItemList.transform.Find(nNowSeat.ToString() + "/Select").gameObject, 0, "BG_FirstEffect", 1000);

                    GameManager.gameManager.SoundManager.PlaySoundEffect(22012);

                    // The result panel opens from its own coroutine with a 0.6 s delay, while this
                    // loop breaks and drops the masks at once.
                    AddAndProcessCoroutine(ShowTreasureShowUI());

                    break;
                }
                else
                {
                    EffectManager.Instance.CreateEffect("UIEffect/BG_UI_chaofanxunbao_03", m_ItemList.transform.Find(nNowSeat.ToString() + "/Select").gameObject, 0, "BG_FirstEffect", 1000);

                    GameManager.gameManager.SoundManager.PlaySoundEffect(22012);

                    nNowSeat++;
                    nNowSeat %= m_ItemList.transform.childCount;
                }
            }
        }
        m_OneMask.SetActive(false);
        m_TenMask.SetActive(false);
    }

    void SetXunBaoValue()
    {
        m_TreasureValue.text = StrDictionary.GetClientDictionaryString("#{72003}", GameManager.gameManager.PlayerDataPool.ChaoFanXunBaoValue);
    }

    /// <summary>
    /// Server signal that a draw finished. It finds the slot holding EndItemId, where the last
    /// match wins if the id repeats and slot 0 is used if none matches. It then restarts the spin
    /// from seat 0.
    /// </summary>
    void PlayItemEffect(int EndItemId, int AddTreasureMoney)
    {
        IsStop = false;

        ThisEndIndex = 0;
        ThisTreasureMoney = AddTreasureMoney;

        for (int i = 0; i < ThisItemIdList.Count; i++)
        {
            if (ThisItemIdList[i] == EndItemId)
            {
                ThisEndIndex = i;
            }
        }

        nNowSeat = 0;

        AddAndProcessCoroutine(TreasureItemEff());
    }

    /// <summary>
    /// Waits 0.6 s so the final highlight can play before TreasureShowUI opens; UpdateShowPanel
    /// fills it once it is shown.
    /// </summary>
    public IEnumerator ShowTreasureShowUI()
    {
        yield return new WaitForSeconds(0.6f);

        UIManager.ShowUI(UIInfo.TreasureShowUI, UpdateShowPanel);
    }

    /// <summary>
    /// Sends the single won item (from slot ThisEndIndex) to the result panel, with a flag of 1
    /// only when that slot is index 10 and 0 otherwise.
    /// </summary>
    void UpdateShowPanel(bool bSuccess, object[] param)
    {
        List<CItem> ThisItem = new List<CItem>();
        CItem ThisEndItemCItem = new CItem();

        ThisEndItemCItem.ItemId = ThisItemIdList[ThisEndIndex];
        ThisEndItemCItem.ItemCount = ThisItemNumList[ThisEndIndex];
        ThisItem.Add(ThisEndItemCItem);

        List<int> ThisPassNum = new List<int>();
        ThisPassNum.Add(ThisEndIndex == 10 ? 1 : 0);

        CEventManager.Instance.FireEvent(EEventType.ET_TreasureShow_ShowPanel, ThisItem, ThisPassNum, ThisTreasureMoney, 0);
    }

    /// <summary>
    /// Mask tap: stops the spin on its next step and opens the result panel at once with the stored
    /// end slot. The panel therefore still shows the right item even though the animation is cut
    /// short.
    /// </summary>
    void StopAllEffect()
    {
        IsStop = true;

        UIManager.ShowUI(UIInfo.TreasureShowUI, UpdateShowPanel);
    }

    /// <summary>
    /// Ten-draw request. If the bag holds fewer than 8 of the draw item, a confirm box shows the
    /// gold cost of the shortfall. With 3 held the shortfall is 5, so the cost is 5 * PayGold.
    /// Confirming calls OnClickOkTen; with enough items it is called directly.
    /// </summary>
    void OnClickTen()
    {
        IsStop = false;

        // The shop row gives PayGold for the cost text; if it is missing nothing happens, not even
        // the direct request.
        Tab_ShopItem _ShopItem = DataInstance<Tab_ShopItem>.Instance.GetDataById(TreasureItemId);
        if (_ShopItem == null)
            return;

        int HaveItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(103000122);
        if (HaveItemCount < 8)
        {
            int NotThisItemCount = 8 - HaveItemCount;

            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{7901}", NotThisItemCount * _ShopItem.PayGold, NotThisItemCount),
                null,
                OnClickOkTen, null, 1,
                null, NGUIText.Alignment.Left, -1, -1,
                StrDictionary.GetClientDictionaryString("#{1663016}"),
                StrDictionary.GetClientDictionaryString("#{1663017}"));
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        }
        else
        {
            OnClickOkTen(1);
        }
    }

    /// <summary>
    /// Single-draw request. It follows the ten-draw path but needs 1 item, and when none is held
    /// the confirm text uses the cost of one PayGold.
    /// </summary>
    void OnClickOne()
    {
        IsStop = false;

        Tab_ShopItem _ShopItem = DataInstance<Tab_ShopItem>.Instance.GetDataById(TreasureItemId);
        if (_ShopItem == null)
            return;

        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(103000122) < 1)
        {
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{7901}", _ShopItem.PayGold, 1),
                null,
                OnClickOkOne, null, 0,
                null, NGUIText.Alignment.Left, -1, -1,
                StrDictionary.GetClientDictionaryString("#{1663016}"),
                StrDictionary.GetClientDictionaryString("#{1663017}"));
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        }
        else
        {
            OnClickOkOne(0);
        }
    }

    /// <summary>
    /// Sends the draw request with Type 2 for the ten-draw and the current PageId; the results come
    /// back through the events registered in HandleOnEnable.
    /// </summary>
    void OnClickOkTen(object v)
    {
        IsStop = false;

        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChaoFanXunBao_Ask _GC_DispatchEventList_CG_ChaoFanXunBao_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChaoFanXunBao_Ask();
        _GC_DispatchEventList_CG_ChaoFanXunBao_Ask.PageId = PageId;
        _GC_DispatchEventList_CG_ChaoFanXunBao_Ask.Type = 2;
        NetworkSystem.Instance.SendMessage(_GC_DispatchEventList_CG_ChaoFanXunBao_Ask);
    }

    /// <summary>
    /// Same request with Type 1 for a single draw; unlike the ten-draw path it leaves IsStop
    /// untouched.
    /// </summary>
    void OnClickOkOne(object v)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChaoFanXunBao_Ask _GC_DispatchEventList_CG_ChaoFanXunBao_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChaoFanXunBao_Ask();
        _GC_DispatchEventList_CG_ChaoFanXunBao_Ask.PageId = PageId;
        _GC_DispatchEventList_CG_ChaoFanXunBao_Ask.Type = 1;
        NetworkSystem.Instance.SendMessage(_GC_DispatchEventList_CG_ChaoFanXunBao_Ask);
    }

    /// <summary>
    /// Page 2 is refused with a tip when the last digit of ChangeJobId is below 5. Otherwise, when
    /// the page actually changes, it asks the server to open page 2 and refreshes the panel. The
    /// slots change only when the server's reply reaches InitItemList.
    /// </summary>
    void SwitchChangeJob5()
    {
        if (GameManager.gameManager.PlayerDataPool.ChangeJobId % 10 < 5)
        {
            MessageTipManager.ShowTips(72004);
            return;
        }

        if (PageId != 2)
        {
            PageId = 2;

            GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenChaoFanXunBao_Ask _GC_DispatchEventList_CG_OpenChaoFanXunBao_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenChaoFanXunBao_Ask();
            _GC_DispatchEventList_CG_OpenChaoFanXunBao_Ask.PageId = 2;
            NetworkSystem.Instance.SendMessage(_GC_DispatchEventList_CG_OpenChaoFanXunBao_Ask);

            InitPanel();
        }
    }

    /// <summary>
    /// Switch to page 1 has no job check; it requests page 1 from the server only on a real change
    /// and refreshes the tab state locally.
    /// </summary>
    void SwitchChangeJob4()
    {
        if (PageId != 1)
        {
            PageId = 1;

            GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenChaoFanXunBao_Ask _GC_DispatchEventList_CG_OpenChaoFanXunBao_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenChaoFanXunBao_Ask();
            _GC_DispatchEventList_CG_OpenChaoFanXunBao_Ask.PageId = 1;
            NetworkSystem.Instance.SendMessage(_GC_DispatchEventList_CG_OpenChaoFanXunBao_Ask);

            InitPanel();
        }
    }

    void HelpOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // The help text keeps line breaks as the two characters backslash and n, so they are
        // turned into real newlines before display.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{72006}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{72005}"), NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Builds one flag per shown item by finding the first slot with the same id: 1 when that slot
    /// is index 10, else 0, and 0 for ids not in the slots. If TreasureShowUI is already open the
    /// data goes straight to it by event; otherwise it is opened and the data is sent once it is
    /// shown.
    /// </summary>
    void ShowTreasureShowPanel(List<CItem> Item, int nNum_1, int nNum_2)
    {
        List<int> ThisPassNum = new List<int>();
        for (int i = 0; i < Item.Count; i++)
        {
            bool IsHaveThis = false;
            for (int j = 0; j < ThisItemIdList.Count; j++)
            {
                if (ThisItemIdList[j] == Item[i].ItemId)
                {
                    IsHaveThis = true;
                    ThisPassNum.Add(j == 10 ? 1 : 0);
                    break;
                }
            }
            if (!IsHaveThis)
            {
                ThisPassNum.Add(0);
            }
        }

        if (UIManager.GetUIByUIInfo(UIInfo.TreasureShowUI) != null)
        {
            CEventManager.Instance.FireEvent(EEventType.ET_TreasureShow_ShowPanel, Item, ThisPassNum, nNum_1, nNum_2);
        }
        else
        {
            UIManager.ShowUI(UIInfo.TreasureShowUI, UpdateShowPanel_T, Item, ThisPassNum, nNum_1, nNum_2);
        }
    }

    /// <summary>
    /// Unpacks the parameters passed to ShowUI in their original order: item list, flag list, then
    /// the two ints.
    /// </summary>
    void UpdateShowPanel_T(bool bSuccess, object[] param)
    {
        CEventManager.Instance.FireEvent(EEventType.ET_TreasureShow_ShowPanel, (List<CItem>)param[0], (List<int>)param[1], (int)param[2], (int)param[3]);
    }
    /// <summary>
    /// Runs HandleOnDisable first so the draw handlers are removed, then drops the root active and
    /// inactive handlers registered in Awake.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UI_RootActive, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UI_RootDeActive, HandleOnDisable);
    }
}
