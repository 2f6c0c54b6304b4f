/*
 * Drives a lucky-draw wheel panel: Init picks the reward row for the player's level and fills the
 * numbered slot children under m_ItemList, and the one-draw and ten-draw buttons check the
 * backpack before sending a draw request. The server answer reaches SelectItem through
 * GC_TREASURE_ITEM, which stores the reward and starts the TreasureItemEff coroutine. That
 * coroutine walks a "Select" highlight around the slots until it settles on the won item. Clicking
 * either mask sets IsStop, ends the animation and opens the result window, whose callback fires
 * the reward list event. The server events are registered only while the window named by rootObj
 * is open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Games.Item;
using UnityEngine;
using Shark;


using TreasureMsg = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

public class ItemTreasurePanel : ComponentBase
{
    public GameObject m_ItemList;
    public UILabel m_TreasureValue;

    public GameObject m_PlayEffect;
    public GameObject m_OneMask;
    public GameObject m_TenMask;

    public GameObject m_ParentForGoldItem;
    public GameObject m_GoldItem;

    /// <summary>
    /// Seeds the lap count in SelectItem.
    /// </summary>
    System.Random example = new System.Random();

    /// <summary>
    /// Reward item id from the server; TreasureItemEff stops on the slot holding this id.
    /// </summary>
    private int nEndItemId;
    /// <summary>
    /// Lap counter limit for TreasureItemEff; the loop counts a lap each time the highlight passes
    /// slot 0.
    /// </summary>
    private int nNum;
    /// <summary>
    /// Slot index the highlight moves to next; it wraps by the child count of m_ItemList.
    /// </summary>
    private int nNowSeat;
    /// <summary>
    /// Star count sent with the reward; -1 marks a non-equipment item.
    /// </summary>
    private int nStarNum;
    /// <summary>
    /// Slot found to hold the reward during the fast laps. It is only written when a match is seen,
    /// so it can keep a value from an earlier draw.
    /// </summary>
    private int nEndSeat;
    /// <summary>
    /// Set by OnClickShowItem so the running animation clears its highlights and exits at its next
    /// step.
    /// </summary>
    bool IsStop;

    /// <summary>
    /// Reward shown in the result window. SelectItem replaces it on each draw.
    /// </summary>
    private CItem vShowItem = new CItem();

    private const string QualityColor_1 = "[00C200FF]";
    private const string QualityColor_2 = "[399FF6FF]";
    private const string QualityColor_3 = "[C042DCFF]";
    private const string QualityColor_4 = "[FFBD00FF]";
    private const string QualityColor_5 = "[FF0A0AFF]";
    private const string QualityColor_6 = "[FF7800FF]";

	private const int TreasureItemId = 1000010 ;

    int nAddTreasureMoney;/* 寻宝增加的探宝值 */
    int nAddRuneMoney;/*  寻宝增加的符文精华 */
    /// <summary>
    /// Reward row picked by Init; TreasureItemEff reads its item list to map slots to ids.
    /// </summary>
    Tab_HuanLeXunBao vThisTab;
    public override void Awake()
    {
        // The attribute list is read by fixed index, so its order in the prefab must match these
        // assignments.
        List<GameObject> AllGameObjList = GetAttrList().m_lstGameObj;

        m_ItemList = AllGameObjList[0];
        m_TreasureValue = AllGameObjList[1].GetComponent<UILabel>();

        m_PlayEffect = AllGameObjList[2];
        m_OneMask = AllGameObjList[3];
        m_TenMask = AllGameObjList[4];

        m_ParentForGoldItem = AllGameObjList[5];
        m_GoldItem = AllGameObjList[6];

        // The "Bg" sibling of each mask is the draw button. The mask itself covers the panel while
        // the wheel spins, and clicking it skips to the result.
        UIEventListener.Get(m_OneMask.transform.parent.Find("Bg").gameObject).onClick = OnClickOne;
        UIEventListener.Get(m_OneMask).onClick = OnClickShowItem;

        UIEventListener.Get(m_TenMask.transform.parent.Find("Bg").gameObject).onClick = OnClickTen;
        UIEventListener.Get(m_TenMask).onClick = OnClickShowItem;

        UIEventListener.Get(m_TenMask.transform.parent.parent.Find("HelpBtn").gameObject).onClick = HelpTipsBtnOnClick;

        // Init runs before the handlers are registered, so vThisTab is set by the time a server
        // draw result can arrive.
        Init();
        // Registers the server handlers at once, since the open event for this window may already
        // have fired.
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.WindowForm_Open, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.WindowForm_Closing, HandleOnDisable);
    }

    /// <summary>
    /// Window-open handler; it ignores windows whose name does not match this panel's object.
    /// </summary>
    public void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<int,TreasureMsg.SMDEquipItem,int, int, int>(EEventType.GC_TREASURE_ITEM, SelectItem);
        CEventManager.Instance.RegisterEvent<int>(EEventType.GC_TREASUR_VALUE_UPDATE, UpdateTreasureValue);

    }

    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int, TreasureMsg.SMDEquipItem, int, int, int>(EEventType.GC_TREASURE_ITEM, SelectItem);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.GC_TREASUR_VALUE_UPDATE, UpdateTreasureValue);

    }

    /// <summary>
    /// Removes the server handlers and the window open and close handlers registered in Awake.
    /// </summary>
    public  override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.WindowForm_Open, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.WindowForm_Closing, HandleOnDisable);

    }

    /// <summary>
    /// Fills the slots from the reward table and adds the money widget at the end.
    /// </summary>
    private void Init()
    {
        var table = DataInstance<Tab_HuanLeXunBao>.Instance.GetData();
        if ((null != table) && (table.Count > 0))
        {
            var etor = table.GetEnumerator();
            // Takes the first non-null row, then keeps moving to later rows while ModelTypeId does
            // not exceed the player level. It stops at the first row above the level, so the
            // result depends on the table's enumeration order.
            while (etor.MoveNext())
            {
                Tab_HuanLeXunBao t1 = etor.Current.Value;
                if (null != t1)
                {
                    if (null == vThisTab)
                    {
                        vThisTab = t1;
                    }
                    else
                    {
                        if (t1.ModelTypeId > GameManager.gameManager.PlayerDataPool.AttrData.Level)
                        {
                            break;
                        }

                        vThisTab = t1;

                    }
                }
            }

            if (vThisTab == null)
            {
                return;
            }

            // Slot i is the child named by the index, for example "0", "1", and so on. ItemNumList
            // is read with the same index, so both lists must be the same length.
            for (int i = 0; i < vThisTab.ItemIDList.Count; i++)
            {
                int start = 0;
                var t_thisTab = Shark.DataInstance<Shark.Tab_EquipAttr>.Instance.GetDataById(vThisTab.ItemIDList[i]);
                if (t_thisTab != null)
                {
                    start = t_thisTab.StarCount;
                }


                CItem item = new CItem();
                item.ItemId = vThisTab.ItemIDList[i];
                item.StartCount = start;

                var data = DataInstance<Tab_CommonItem>.Instance.GetDataById(vThisTab.ItemIDList[i]);
                if (null == data)
                {
                    return;
                }

                string QualityColor = "";
                // Qualities 1 to 6 pick a colour tag that is put before the name; any other value
                // leaves the name without a prefix.
                switch (data.Quality)
                {
                    case 1:
                        QualityColor = QualityColor_1;
                        break;
                    case 2:
                        QualityColor = QualityColor_2;
                        break;
                    case 3:
                        QualityColor = QualityColor_3;
                        break;
                    case 4:
                        QualityColor = QualityColor_4;
                        break;
                    case 5:
                        QualityColor = QualityColor_5;
                        break;
                    case 6:
                        QualityColor = QualityColor_6;
                        break;
                    default:
                        break;
                }

                CheckAndAddComp<UIItemCtrl>(m_ItemList.transform.Find(i.ToString()).gameObject, true, null).ChangeItem(item);
                CheckAndAddComp<UIItemCtrl>(m_ItemList.transform.Find(i.ToString()).gameObject, true, null).m_ShowGetPath = false;
                // Clears the button first so that repeated calls do not stack click handlers.
                m_ItemList.transform.Find(i.ToString()).gameObject.GetComponent<UIButton>().onClick.Clear();
                m_ItemList.transform.Find(i.ToString()).gameObject.GetComponent<UIButton>().
                    onClick.Add(new EventDelegate(CheckAndAddComp<UIItemCtrl>(m_ItemList.transform.Find(i.ToString()).gameObject, true, null).BtnOnClick));
                m_ItemList.transform.Find(i.ToString() + "/Select").gameObject.SetActive(false);
                m_ItemList.transform.Find(i.ToString() + "/Name").GetComponent<UILabel>().text = QualityColor + data.Name;
                // A count of 1 or less hides the label, though its text is still written.
                if (vThisTab.ItemNumList[i] <= 1)
                {
                    m_ItemList.transform.Find(i.ToString() + "/Num").gameObject.SetActive(false);
                }
                m_ItemList.transform.Find(i.ToString() + "/Num").GetComponent<UILabel>().text = vThisTab.ItemNumList[i].ToString();

                // Star children are named from 1, so a star count of 3 turns on Star/1, Star/2 and
                // Star/3.
                for (int j = 1; j <= start; j++)
                {
                    m_ItemList.transform.Find(i.ToString() + "/Star/" + j.ToString()).gameObject.SetActive(true);
                }

                // Each slot item with exactly two stars calls PlayEffect.
                if (start == 2)
                {
                    PlayEffect();
                }
            }
        }
        NGUITools.AddChild(m_ParentForGoldItem, m_GoldItem, true);
        m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(MONEYTYPE.MONEYTYPE_BOUND_GOLD);
    }

    private void onItemOnClick(GameObject go)
    {

    }

    public void UpdateTreasureValue(int TreasureValue)
    {
        m_TreasureValue.text = TreasureValue.ToString();
        m_TreasureValue.gameObject.SetActive(true);
    }


    /// <summary>
    /// Handler for the server draw result: it stores the rewards for UpdateShowPanel and starts the
    /// wheel animation.
    /// </summary>
    public void SelectItem(int ItemId, TreasureMsg.SMDEquipItem EquipItem, int AddTreasureMoney, int AddRuneMoney, int ItemCount)
    {

        nAddRuneMoney = AddRuneMoney;
        nAddTreasureMoney = AddTreasureMoney;

        IsStop = false;

        nNowSeat = 0;
        nEndItemId = ItemId;

        // Random.Next has an exclusive upper bound, so Next(0, 1) gives 0 and nNum becomes 3.
        nNum = example.Next(0, 1);

        nNum += 3;
        var Item = DataInstance<Tab_CommonItem>.Instance.GetDataById(ItemId);


        vShowItem = new CItem();

        // Class 4 items are built from the server equipment data along with its star count. Other
        // items get only an id and a count, plus -1 as the star marker.
        if(Item.ClassID == 4)
        {
            nStarNum = EquipItem.StarCount;

            vShowItem = new CItem(EquipItem);
        }
        else
        {
            nStarNum = -1;
            vShowItem.ItemId = ItemId;
            vShowItem.ItemCount = ItemCount;
        }        
        StartCoroutineManager.inst.StartCoroutine(TreasureItemEff());
    }

    /// <summary>
    /// Walks the highlight: it turns off the previous slot (the last child before slot 0) and turns
    /// on the current one. The masks stay up until the loop ends.
    /// </summary>
    public IEnumerator  TreasureItemEff()
    {
        m_OneMask.SetActive(true);
        m_TenMask.SetActive(true);

        for (int i = 0; i <= nNum; )
        {
            if (IsStop)
            {
                
                int SeatNum = nNowSeat - 1;
                if (SeatNum == -1)
                {
                    SeatNum = m_ItemList.transform.childCount - 1;
                }
                m_ItemList.transform.Find(SeatNum.ToString() + "/Select").gameObject.SetActive(false);

                m_ItemList.transform.Find(nNowSeat.ToString() + "/Select").gameObject.SetActive(false);

                break;
            }

            // The counter rises each time the highlight is about to pass slot 0. With nNum 3, i
            // reaches 1, 2 and then 3, so the spin gives two fast 0.05 s laps before the slow
            // phase.
            if (nNowSeat == 0)
            {
                i++;
            }

            if( (nNum - i ) >= 1)
            {
                yield return new WaitForSeconds(0.05f);

                int SeatNum = nNowSeat - 1;
                if (SeatNum == -1)
                {
                    SeatNum = m_ItemList.transform.childCount - 1;
                }
                m_ItemList.transform.Find(SeatNum.ToString() + "/Select").gameObject.SetActive(false);

                m_ItemList.transform.Find(nNowSeat.ToString() + "/Select").gameObject.SetActive(true);

                GameManager.gameManager.SoundManager.PlaySoundEffect(22012);

                nNowSeat++;
                nNowSeat %= m_ItemList.transform.childCount;

                // While the wheel spins fast, the code notes which slot holds the reward so the
                // slow phase can slow down near it.
                if (nNowSeat >= 0 && nNowSeat < vThisTab.ItemIDList.Count)
                {
                    if (nEndItemId == vThisTab.ItemIDList[nNowSeat])
                    {
                        nEndSeat = nNowSeat;
                    }
                }
            }
            else
            {
                yield return new WaitForSeconds(0.1f);

                // Adds 16 to end slots below 4, so that slots near 0 still count as ahead of a
                // highlight in the late slots. Example: end slot 2 becomes 18, and with the
                // highlight at 14 the distance is 4.
                int EndSeat = nEndSeat;
                if (EndSeat < 4)
                { 
                    EndSeat = EndSeat + 16;
                }

                // Adds a wait that grows as the highlight nears the end. Example: end slot 10 with
                // the highlight at 8 gives a distance of 2, so the extra wait is 0.1 + 2 × 0.05 =
                // 0.2 s. At the end slot itself the extra wait is 0.3 s.
                if (EndSeat - nNowSeat <= 4)
                {
                    yield return new WaitForSeconds(0.1f + (4 - (EndSeat - nNowSeat)) * 0.05f);
                }



                if(nEndItemId == vThisTab.ItemIDList[nNowSeat])
                {
                    int SeatNum = nNowSeat - 1;
                    if (SeatNum == -1)
                    {
                        SeatNum = m_ItemList.transform.childCount - 1;
                    }

                    CItem MyItem = new CItem();
                    MyItem.ItemId = vThisTab.ItemIDList[nNowSeat];
                    MyItem.ItemCount = vThisTab.ItemNumList[nNowSeat];

                    m_ItemList.transform.Find(SeatNum.ToString() + "/Select").gameObject.SetActive(false);

                    m_ItemList.transform.Find(nNowSeat.ToString() + "/Select").gameObject.SetActive(true);

                    GameManager.gameManager.SoundManager.PlaySoundEffect(22012);
                    
                    // On the reward slot, the code starts a fresh run of this coroutine from the
                    // current slot and ends this one. The new run starts again with i at 0, so it
                    // keeps stepping until IsStop or its own loop end.
                    StartCoroutineManager.inst.StartCoroutine(TreasureItemEff());
                    yield break;
                }
                else
                {
                    int SeatNum = nNowSeat - 1;
                    if (SeatNum == -1)
                    {
                        SeatNum = m_ItemList.transform.childCount - 1;
                    }
                    m_ItemList.transform.Find(SeatNum.ToString() + "/Select").gameObject.SetActive(false);

                    m_ItemList.transform.Find(nNowSeat.ToString() + "/Select").gameObject.SetActive(true);
                    GameManager.gameManager.SoundManager.PlaySoundEffect(22012);

                    nNowSeat++;
                    nNowSeat %= m_ItemList.transform.childCount;
                }

            }

        }

        m_OneMask.SetActive(false);
        m_TenMask.SetActive(false);
    }

    /// <summary>
    /// Single draw: with at least one of the draw item in the bag, it sends type 0 at once.
    /// Otherwise it asks to pay t_Shop.PayGold for one, and OK sends type 0.
    /// </summary>
    public void OnClickOne(GameObject vObj)
    {
        IsStop = false;
        var t_Shop = DataInstance<Tab_ShopItem>.Instance.GetDataById(TreasureItemId);
        if (t_Shop == null)
        {
            return;
        }

        int ItemNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(103000122);
        if (ItemNum < 1)
        {
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString(
              "#{7901}", t_Shop.PayGold, 1),
              null, OnClickOk, null, 0, null, NGUIText.Alignment.Left, -1, -1,
              StrDictionary.GetClientDictionaryString("#{1663016}"),
              StrDictionary.GetClientDictionaryString("#{1663017}"));

            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
            return;
        }
        

        OnClickOk(0);
    }

    public void OnClickTen(GameObject vObj)
    {
        IsStop = false;

        var t_Shop = DataInstance<Tab_ShopItem>.Instance.GetDataById(TreasureItemId);
        if (t_Shop == null)
        {
            return;
        }

        int ItemNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(103000122);
        // Ten draw needs 8 of the draw item. Holding 3 prices the shortfall of 5 at 5 × PayGold,
        // and OK sends type 1.
        if (ItemNum < 8)
        {
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString(
                "#{7901}", (8 - ItemNum) * t_Shop.PayGold, 8 - ItemNum),
                null, OnClickOk, null, 1, null, NGUIText.Alignment.Left, -1, -1,
                StrDictionary.GetClientDictionaryString("#{1663016}"),
                StrDictionary.GetClientDictionaryString("#{1663017}"));

            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
            return;
        }
        OnClickOk(1);
    }

    /// <summary>
    /// Stops the animation through IsStop, opens window 251 and drops the masks so the draw buttons
    /// work again.
    /// </summary>
    public void OnClickShowItem(GameObject vObj)
    {
        IsStop = true;
        UIManager.ShowUI(251, UpdateShowPanel);
        m_OneMask.SetActive(false);
        m_TenMask.SetActive(false);
    }


    /// <summary>
    /// Waits 0.7 s, clears the current highlight, then opens the same result window.
    /// </summary>
    public IEnumerator ShowTreasureShowUI()
    {
        yield return new WaitForSeconds(0.7f);

        m_ItemList.transform.Find(nNowSeat.ToString() + "/Select").gameObject.SetActive(false);

        UIManager.ShowUI(251, UpdateShowPanel);
    }

    /// <summary>
    /// Result-window callback: it sends the stored reward and its star count as one-element lists,
    /// together with the added treasure value and rune essence.
    /// </summary>
    private void UpdateShowPanel(bool bSuccess, params object[] param)
    {
        List<CItem> vCItems = new List<CItem>();
        vCItems.Clear();
        vCItems.Add(vShowItem);
        List<int> nstarCounts = new List<int>();
        nstarCounts.Add(nStarNum);
        CEventManager.Instance.FireEvent<List<CItem>, List<int>
            , int, int>(EEventType.GC_ITEMLIST_NTF,
            vCItems, nstarCounts, nAddTreasureMoney,nAddRuneMoney);/*背包添加道具*/
    }


    /// <summary>
    /// The param is cast to int, so callers must pass a boxed int: 0 for one draw and 1 for ten. It
    /// also clears the warehouse sort flag.
    /// </summary>
    public void OnClickOk(object param)
    {
        var Msg = new TreasureMsg.CG_TreasureItem_Ask();
        Msg.Type = (int)param;
        NetworkSystem.Instance.SendMessage(Msg);
        GameManager.gameManager.PlayerDataPool.TreasureWarehouseData.IsSort = false;
    }

    public void PlayEffect()
    {

        EffectManager.Instance.CreateEffect("UIEffect/UI_xunbao_01", m_PlayEffect, 0, "BG_FirstEffect");
    }

    public void HelpTipsBtnOnClick(GameObject vObj)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString(
            "#{7904}").Replace("\\n", "\n"),
            StrDictionary.GetClientDictionaryString("#{9115}"),
            NGUIText.Alignment.Left
            );
    }
}
