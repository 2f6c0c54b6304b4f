/*
 * Runs a draw panel. On load it fills a ring of item slots from the table row that matches the
 * player's tower progress, builds a grouped list of every unlocked rune, and shows a free-draw
 * countdown each frame. The draw buttons send a request of type 2 for one draw or type 3 for ten.
 * The server answers with a SelectSeat event, which stores the result and starts a coroutine that
 * moves a Select highlight around the slots, slowing down until it reaches the returned seat. The
 * spin fields (nNowSeat, nNum, nEndSeat, IsStop) are shared by that coroutine and the mask click
 * that cuts it short. Both paths end by opening UI 251, whose callback fires RunesItem with the
 * stored item and money amounts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using Shark;
using Games.Item;
using Games;


public class RunesTreasurePanel : ComponentBase
{
    #region 属性

    public GameObject m_ItemList;                       //魔塔层掉落道具列表
    public UILabel m_TreasureValue;                     //魔塔值
    public GameObject m_PlayEffect;                     //播放特效的地方
    public GameObject m_OneMask;                        //类似遮罩的东西,盖住一个,暂停一个
    public GameObject m_TenMask;                        //类似遮罩的东西,盖住十个,暂停十个

    public UILabel m_TimeLabel;                         //倒计时label
    public GameObject m_RedPoint;                       //是否有免费次数,免费次数倒计时结束就可以免费抽取道具一次

    public GameObject m_RunesAllPanel;                  //查看全部道具界面
    public UIScrollView m_ScrollView;                   //滚动列表
    public UITable m_Table;                             //table控件

    public GameObject RuneAllItemPrefab;                //道具预设

    public GameObject m_ParentForGoldItem;              //首充的预设要挂的父物体
    public GameObject m_GoldItem;                       //首充的预设

    public GameObject m_Between;                        //左下方两个按钮间
    public GameObject m_DownInfo;                       //道具展示最下方信息

    #endregion

    #region 变量

    /// <summary>
    /// Random source for the spin length set in SelectItem.
    /// </summary>
    System.Random example = new System.Random();

    int nEndItemId;                                     //结束时道具id
    /// <summary>
    /// Loop bound for TreasureItemEff; after the fast phase the loop keeps resetting its counter
    /// against this value.
    /// </summary>
    int nNum;                                           //运行次数
    /// <summary>
    /// Slot the highlight moves onto next; it wraps at the slot count, so the lit slot is nNowSeat
    /// - 1 once a step has run.
    /// </summary>
    int nNowSeat;                                       //当前位置
    int nStarNum;                                       //星级
    /// <summary>
    /// Seat index pushed by the server; it is reduced modulo 16 whenever it is compared with
    /// nNowSeat.
    /// </summary>
    int nEndSeat;                                       //目标位置
    /// <summary>
    /// Set by the mask click so the running spin clears its highlights and exits on its next step.
    /// </summary>
    bool IsStop;                                        //是否状态
    Tab_RunesTreasureBase vTab;                         //对应的魔塔层数信息

    /// <summary>
    /// Item from the latest server reply, handed to the result UI by UpdateShowPanel.
    /// </summary>
    CItem vShowItem = new CItem();                      //展示的道具
    #endregion

    #region char

    /// <summary>
    /// NGUI colour tag prefixes chosen by item quality 1 to 6 in Init and put in front of slot
    /// names.
    /// </summary>
    const string QualityColor_1 = "[00C200FF]";
    const string QualityColor_2 = "[399FF6FF]";
    const string QualityColor_3 = "[C042DCFF]";
    const string QualityColor_4 = "[FFBD00FF]";
    const string QualityColor_5 = "[FF0A0AFF]";
    const string QualityColor_6 = "[FF7800FF]";

    /// <summary>
    /// Shop row whose PayGold prices each missing draw item in the purchase prompts.
    /// </summary>
    const int TreasureItemId = 1000011;

    #endregion

    #region 初始化加销毁
    /// <summary>
    /// Binds widgets by fixed positions in the attribute list, so the list order must match these
    /// indices. HandleOnEnable is called directly with the root name so server events are heard
    /// from the start, not only after the next OnPanelEnable.
    /// </summary>
    public override void Awake()
    {
        List<GameObject> comList = GetAttrList().m_lstGameObj;
        m_ItemList = comList[0];
        m_TreasureValue = comList[1].GetComponent<UILabel>();
        m_PlayEffect = comList[2];

        m_OneMask = comList[3];
        m_TenMask = comList[4];

        m_TimeLabel = comList[5].GetComponent<UILabel>();
        m_RedPoint = comList[6];

        m_RunesAllPanel = comList[7];
        m_ScrollView = comList[8].GetComponent<UIScrollView>();
        m_Table = comList[9].GetComponent<UITable>();

        RuneAllItemPrefab = comList[10];

        m_ParentForGoldItem = comList[11];
        m_GoldItem = comList[12];

        m_Between = comList[13];
        m_DownInfo = comList[14];

        UIEventListener.Get(m_RunesAllPanel.transform.Find("Bg/CloseBtn").gameObject).onClick = CloseAllRunes;

        UIEventListener.Get(m_Between.transform.Find("OneBtn/Bg").gameObject).onClick = OnClickOne;
        UIEventListener.Get(m_Between.transform.Find("TenBtn/Bg").gameObject).onClick = OnClickTen;
        UIEventListener.Get(m_DownInfo.transform.Find("Btn").gameObject).onClick = OnClickAllRunes;
        UIEventListener.Get(m_Between.transform.Find("TenBtn/MaskSprite").gameObject).onClick = OnClickShowItem;

        Init();

        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnPanelEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnPanelDisable, HandleOnDisable);
    } 

    public void HandleOnEnable(string str)
    {
        // Enable and disable events are broadcast for every panel; only the one whose name matches
        // this root has any effect.
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.RegisterEvent<int, int, int, int>(EEventType.SelectSeat, SelectItem);
        CEventManager.Instance.RegisterEvent<int>(EEventType.TreasureValue, UpdateTreasureValue);
    }

    public void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent<int, int, int, int>(EEventType.SelectSeat, SelectItem);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.TreasureValue, UpdateTreasureValue);
    }

    public override void Dispose()
    {
        // Removes the server listeners first, then the enable and disable hooks, undoing both
        // registrations made in Awake.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnPanelEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnPanelDisable, HandleOnDisable);
    }

    #endregion

    #region 初始化层内道具列表

    /// <summary>
    /// Picks the table row for the current tower progress and binds each listed item to the slot
    /// child named by its index.
    /// </summary>
    private void Init()
    {
        int nTowerId = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.MISSIONDATA_RUNESTOWER);
        vTab = null;
        // Keeps the last row whose TowerId does not exceed progress and stops at the first larger
        // one, which assumes rows come in ascending TowerId. Example: rows 1, 11, 21 with progress
        // 15 give row 11. If the first row is already larger, vTab stays null and all setup below
        // is skipped.
        foreach (var item in DataInstance<Tab_RunesTreasureBase>.Instance.GetData())
        {
            if(item.Value.TowerId > nTowerId)
            {
                break;
            }
            else
            {
                vTab = item.Value;
            }
        }
        if (vTab == null)
            return;

        for (int i = 0; i < vTab.ItemList.Count; i++)
        {
            CItem m_Item = new CItem();
            m_Item.ItemId = vTab.ItemList[i];
            Tab_CommonItem item = DataInstance<Tab_CommonItem>.Instance.GetDataById(vTab.ItemList[i]);
            // A missing item row returns from Init, leaving later slots unset and skipping the
            // effect, the all-runes list and the gold item.
            if (item == null)
                return;

            string nColor = "";
            // Qualities outside 1 to 6 leave the name without a colour prefix.
            switch(item.Quality)
            {
                case 1:
                    nColor = QualityColor_1;
                    break;
                case 2:
                    nColor = QualityColor_2;

                    break;
                case 3:
                    nColor = QualityColor_3;

                    break;
                case 4:
                    nColor = QualityColor_4;

                    break;
                case 5:
                    nColor = QualityColor_5;

                    break;
                case 6:
                    nColor = QualityColor_6;

                    break;
                default:
                    break;
            };

            // Slot children are named "0", "1" and so on; if no child exists for an index, Find
            // returns null and this line throws.
            CheckAndAddComp<UIItemCtrl>(m_ItemList.transform.Find(i.ToString()).gameObject).ChangeItem(m_Item);           
            CheckAndAddComp<UIItemCtrl>(m_ItemList.transform.Find(i.ToString()).gameObject).m_ShowGetPath = false;
            CheckAndAddComp<UIItemCtrl>(m_ItemList.transform.Find(i.ToString()).gameObject).SetShowGetWay(false);
            // The button's delegates are cleared before the item control's handler is added, so
            // running Init again does not stack handlers; the UIEventListener click set below also
            // fires.
            m_ItemList.transform.Find(i.ToString()).gameObject.GetComponent<UIButton>().onClick.Clear();
            m_ItemList.transform.Find(i.ToString()).gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(CheckAndAddComp<UIItemCtrl>(m_ItemList.transform.Find(i.ToString()).gameObject).BtnOnClick));
            m_ItemList.transform.Find(i.ToString() + "/Select").gameObject.SetActive(false);

            m_ItemList.transform.Find(i.ToString() + "/Name").GetComponent<UILabel>().text = nColor + item.Name;
            UIEventListener.Get(m_ItemList.transform.Find(i.ToString()).gameObject).onClick = onItemOnClick;
        }

        PlayEffect();
        InitAllRunes();
        // Instantiates the gold item under its parent, then sets the first money slot of the
        // UIMoneyOpt found there to diamonds and the other three to invalid.
        NGUITools.AddChild(m_ParentForGoldItem, m_GoldItem);
        m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(MONEYTYPE.MONEY_DIAMOND, MONEYTYPE.MONEY_INVALID, MONEYTYPE.MONEY_INVALID, MONEYTYPE.MONEY_INVALID);
    }
    #endregion

    #region 点击表现
    //道具按钮
    void onItemOnClick(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        CItem vItem = new CItem();
        // The clicked object's name is its slot index and selects the item from vTab.ItemList; a
        // non-numeric name makes int.Parse throw.
        vItem.ItemId = vTab.ItemList[int.Parse(go.name)];
        vItem.ItemShowGetPath = false;
        // The tip is placed at the slot's world position converted into the first UIRoot's local
        // space.
        Vector3 vec = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);

        // Slots 3 to 10 pass false as the last tip argument; all other slots pass true.
        if (int.Parse(go.name) > 2 && int.Parse(go.name) < 11)                             
        {
            Tab_CommonItem temp = DataInstance<Tab_CommonItem>.Instance.GetDataById(vItem.ItemId);

            if (temp != null && temp.ClassID == 16)     //符文类
                PopTip.Instance.ToPopRuneItemTips(vItem, null, vec, false);
            else if (temp != null)
                PopTip.Instance.ToPopItemTips(vItem, null, vec, false);               //旁边的图标,只是道具展示
        }
        else
        {
            Tab_CommonItem temp = DataInstance<Tab_CommonItem>.Instance.GetDataById(vItem.ItemId);

            if (temp != null && temp.ClassID == 16)     //符文类
                PopTip.Instance.ToPopRuneItemTips(vItem, null, vec, true);
            else if (temp != null)
                PopTip.Instance.ToPopItemTips(vItem, null, vec, true);               //旁边的图标,只是道具展示
        }
    }

    //更新魔塔值
    public void UpdateTreasureValue(int TreasureValue)
    {
        m_TreasureValue.text = TreasureValue.ToString();
        m_TreasureValue.gameObject.SetActive(true);
    }

    //选择服务器回发的道具
    public void SelectItem(int nSeat, int nItemId, int AddTreasureMoney, int AddRuneMoney)
    {
        // Stored for UpdateShowPanel, which runs later once the result UI opens.
        nAddTreasureMoney = AddTreasureMoney;
        nAddRuneMoney = AddRuneMoney;
        // If the free draw time has passed, it moves to 86400000 ms (one day) after now, which
        // restarts the countdown shown in Update.
        if(GameManager.gameManager.PlayerDataPool.FreeRunesTreasureTime < ServerTimeHelper.CurServerTime)
        {
            GameManager.gameManager.PlayerDataPool.FreeRunesTreasureTime = ServerTimeHelper.CurServerTime + 86400000L;
        }

        // Resets the spin state so each reply starts from slot 0 with the stop flag cleared.
        IsStop = false;
        nNowSeat = 0;
        nNum = example.Next(0, 1);          //随机运行次数
        nNum += 3;
        nEndSeat = nSeat;
        vShowItem = new CItem();
        // Closes the rune info and treasure views before the spin starts.
        CEventManager.Instance.FireEvent(EEventType.CloseRuneInfoForm);
        CEventManager.Instance.FireEvent(EEventType.TreasureHide);
        vShowItem.ItemId = nItemId;
        
        // Runs on the shared coroutine manager rather than on this component.
        StartCoroutineManager.inst.StartCoroutine(TreasureItemEff());
    }

    //魔塔道具挨个闪烁
    public IEnumerator TreasureItemEff()
    {
        // Masks cover both draw buttons during the spin; the sprite under the ten button is also
        // the skip target wired in Awake.
        m_OneMask.SetActive(true);
        m_TenMask.SetActive(true);
        // The fast phase runs while nNum - i is at least 1; after that, the slow phase pins i at
        // nNum on every step until the target is hit. With nNum 3: i becomes 1 at seat 0, slots 0
        // and 1 light for 0.05 s each, then from i = 3 the highlight moves one slot per 0.1 s or
        // longer.
        for (int i = 0; i <= nNum; i++)     //闪烁数次
        {
            if (IsStop)
            {
                // Set by OnClickShowItem. Both the lit slot and nNowSeat are cleared, because
                // nNowSeat has already been advanced past the lit one.
                int nBefore = nNowSeat - 1;
                if (nBefore == -1)
                {
                    nBefore = m_ItemList.transform.childCount - 1;
                }
                m_ItemList.transform.Find(nBefore.ToString() + "/Select").gameObject.SetActive(false);
                m_ItemList.transform.Find(nNowSeat.ToString() + "/Select").gameObject.SetActive(false);
                break;
            }
            // Passing slot 0 costs an extra loop count, so a start at seat 0 shortens the fast
            // phase.
            if(nNowSeat == 0)
            {
                i++;
            }
            if (nNum - i >= 1)
            {
                yield return new WaitForSeconds(0.05f);  //等待0.05秒，协同上一条语句（设置等待时间）

                // Slot 0's previous slot wraps to the last child.
                int nBefore = nNowSeat - 1;
                if (nBefore == -1)
                {
                    nBefore = m_ItemList.transform.childCount - 1;
                }

                
                m_ItemList.transform.Find(nBefore.ToString() + "/Select").gameObject.SetActive(false);
                m_ItemList.transform.Find(nNowSeat.ToString() + "/Select").gameObject.SetActive(true);

                GameManager.gameManager.SoundManager.PlaySoundEffect(22012);

                nNowSeat++;
                nNowSeat %= m_ItemList.transform.childCount;

            }
            else                   //速度变慢
            {
                yield return new WaitForSeconds(0.1f);  //等待0.1秒，协同上一条语句（设置等待时间）

                if (nEndSeat < 4)
                {
                    nEndSeat += 16;
                }
                // Within four slots before the target, an extra wait grows as the highlight closes
                // in. For target 10, seat 8 waits 0.1 + 2 * 0.05 = 0.2 s more and seat 10 waits
                // 0.3 s more.
                if(nEndSeat % 16 - nNowSeat <= 4)
                {
                    yield return new WaitForSeconds(0.1f + (4 - (nEndSeat % 16 - nNowSeat)) * 0.05f);  //越接近目标等待越久
                }


                // On the target the slot is lit, the result display starts and the spin ends
                // without advancing nNowSeat, so ShowTreasureShowUI clears this same slot.
                if(nEndSeat % 16 == nNowSeat)
                {
                    int nPre = nNowSeat - 1;
                    if (nPre == -1)
                    {
                        nPre = m_ItemList.transform.childCount - 1;
                    }
                    CItem m_Item = new CItem();
                    m_Item.ItemId = vTab.ItemList[nEndSeat % 16];

                    m_ItemList.transform.Find(nPre.ToString() + "/Select").gameObject.SetActive(false);
                    m_ItemList.transform.Find(nNowSeat.ToString() + "/Select").gameObject.SetActive(true);
                    GameManager.gameManager.SoundManager.PlaySoundEffect(22012);

                    StartCoroutineManager.inst.StartCoroutine(ShowTreasureShowUI());

                    break;
                }
                int nBefore = nNowSeat - 1;
                if( nBefore == -1)
                {
                    nBefore = m_ItemList.transform.childCount - 1;
                }
                m_ItemList.transform.Find(nBefore.ToString() + "/Select").gameObject.SetActive(false);
                m_ItemList.transform.Find(nNowSeat.ToString() + "/Select").gameObject.SetActive(true);
                GameManager.gameManager.SoundManager.PlaySoundEffect(22012);

                nNowSeat++;
                nNowSeat %= m_ItemList.transform.childCount;
                // Sets i back so the loop's increment lands on nNum again, keeping the slow branch
                // running until the target slot is reached.
                i = nNum - 1;
            }
        }
        // Reached after a normal finish or a stop; OnClickShowItem also clears the masks directly.
        m_OneMask.SetActive(false);
        m_TenMask.SetActive(false);
    }

    //点击抽取道具,一次
    public void OnClickOne(GameObject vObj)
    {
        IsStop = false;
        Tab_ShopItem vShop = DataInstance<Tab_ShopItem>.Instance.GetDataById(TreasureItemId);
        if (vShop == null)
            return;
        // Once the free time has passed the request goes out with no prompt, whatever draw items
        // are held.
        if (GameManager.gameManager.PlayerDataPool.FreeRunesTreasureTime <= ServerTimeHelper.CurServerTime)
        {
            OnClickOk(2);
            return;
        }

        // With no draw item held, the prompt shows the price of one; confirming calls OnClickOk
        // with 2, and cancelling sends nothing.
        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(103000123) < 1)
        {
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{7901}", vShop.PayGold, 1), null, OnClickOk, null
                , 2, tType:NGUIText.Alignment.Left, okText:StrDictionary.GetClientDictionaryString("#{1663016}") ,canelText: StrDictionary.GetClientDictionaryString("#{1663017}"));
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
            return;
        }
        else
        {
            OnClickOk(2);
        }
    }


    //点击抽取道具,十次
    public void OnClickTen(GameObject vObj)
    {
        IsStop = false;
        Tab_ShopItem vShop = DataInstance<Tab_ShopItem>.Instance.GetDataById(TreasureItemId);
        if (vShop == null)
            return;

        // This local count of held draw items hides the nNum spin field inside this method.
        int nNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(103000123);

        // Ten draws need 8 items and the prompt prices only the shortfall: with 5 held it shows 3
        // * PayGold for 3 items. Confirming calls OnClickOk with 3.
        if (nNum < 8)
        {
            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{7901}", (8 - nNum) * vShop.PayGold, 8 - nNum), null, OnClickOk, null
                , 3, tType: NGUIText.Alignment.Left, okText: StrDictionary.GetClientDictionaryString("#{1663016}"), canelText: StrDictionary.GetClientDictionaryString("#{1663017}"));
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
            return;
        }
        else
        {
            OnClickOk(3);                       //3为请求魔塔道具十次
        }
    }

    //点击mask停止
    public void OnClickShowItem(GameObject vObj)
    {
        // Makes the running spin exit on its next step and opens the result UI at once instead of
        // after ShowTreasureShowUI's pause.
        IsStop = true;
        UIManager.ShowUI(251, UpdateShowPanel);
        m_OneMask.SetActive(false);
        m_TenMask.SetActive(false);
    }

    //让道具转完后停一下服务器推回的道具
    public IEnumerator ShowTreasureShowUI()
    {
        // Keeps the landed slot lit for 0.7 s before clearing it and opening the result UI.
        yield return new WaitForSeconds(0.7f);
        m_ItemList.transform.Find(nNowSeat.ToString() + "/Select").gameObject.SetActive(false);
        UIManager.ShowUI(251, UpdateShowPanel);
    }

    //更新魔塔道具展示界面
    void UpdateShowPanel(bool bSuccess, params object[] param)
    {
        // Sends one-item lists as the RunesItem payload; the second list carries nStarNum for that
        // item.
        List<CItem> item = new List<CItem>();
        item.Clear();
        item.Add(vShowItem);
        List<int> nColor = new List<int>();
        nColor.Add(nStarNum);

        CEventManager.Instance.FireEvent(EEventType.RunesItem, item, nColor, nAddTreasureMoney, nAddRuneMoney);
    }
    /// <summary>
    /// Money gains from the latest SelectSeat reply, read by UpdateShowPanel.
    /// </summary>
    int nAddTreasureMoney;
    int nAddRuneMoney;

    //向服务器发送请求道具消息
    public void OnClickOk(object param)                 //param 发送服务器要几次道具
    {
        // Type carries the draw kind from param, 2 or 3 in this panel. param must be a boxed int
        // or the cast throws. The spin itself only starts when the server fires SelectSeat.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_TreasureItem_Ask vSend = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_TreasureItem_Ask();
        vSend.Type = (int)param;
        NetworkSystem.Instance.SendMessage(vSend);
        // Marks the warehouse data unsorted at send time, before any reply arrives.
        GameManager.gameManager.PlayerDataPool.TreasureWarehouseData.IsSort = false;
    }
    #endregion

    #region 免费开启魔塔道具

    //update刷新免费时间
    public override void Update()
    {
        // Remaining time is in milliseconds. Example: 3,725,000 ms is 3725 s, or 1 h 2 min 5 s,
        // shown in the hour form as 01 and 02. Under an hour the minute and second form is used.
        // With exactly zero remaining, no label is set this frame.
        if (GameManager.gameManager.PlayerDataPool.FreeRunesTreasureTime >= ServerTimeHelper.CurServerTime)
        {
            long nNum = GameManager.gameManager.PlayerDataPool.FreeRunesTreasureTime - ServerTimeHelper.CurServerTime;
            if (nNum > 0)
            {
                nNum /= 1000;
                int nHour = (int)nNum / 3600;
                int nMin = (int)nNum / 60 % 60;
                int nSec = (int)nNum % 60;
                if (nHour == 0)
                    m_TimeLabel.text = StrDictionary.GetClientDictionaryString("#{7906}", nMin.ToString("00"), nSec.ToString("00"));
                else
                    m_TimeLabel.text = StrDictionary.GetClientDictionaryString("#{7905}", nHour.ToString("00"), nMin.ToString("00"));
            }
        }
        else
        {
            m_TimeLabel.text = StrDictionary.GetClientDictionaryString("#{1669178}");       //免费
        }

        // The red point needs both an elapsed free time and tower progress of at least 101.
        if (GameManager.gameManager.PlayerDataPool.FreeRunesTreasureTime <= ServerTimeHelper.CurServerTime 
            && GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.MISSIONDATA_RUNESTOWER) >= 101)
        {
            m_RedPoint.SetActive(true);
        }
        else
        {
            m_RedPoint.SetActive(false);
        }
    }
    #endregion

    #region 播放特效

    public void PlayEffect()
    {
        // Creates the effect only while the host has no children, so repeated calls add it once.
        if (m_PlayEffect.transform.childCount == 0)
            EffectManager.Instance.CreateEffect("UIEffect/UI_xunbao_03", m_PlayEffect, 0, "BG_FirstEffect");
    }
    #endregion

    #region 显示全部道具池里的道具
    //初始化显示道具
    private void InitAllRunes()
    {
        // Rebuilds the list from scratch: one prefab section per unlocking tower, named by tower
        // id, holding one entry per qualifying rune row.
        NGUITools.DestroyChildren(m_Table.transform);
        int nTowerId = -1;
        Transform trans = null;
        bool bIsNew = true;
        // A row passes only if it has an item row, a non-negative upgrade type, quality from green
        // to purple, and an unlock tower that is not -1 and not above current progress.
        foreach (var item in DataInstance<Tab_RuneAttr>.Instance.GetData())
        {
            Tab_CommonItem vItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(item.Key);
            if (vItem == null)
                continue;
            if (item.Value.LevelupType < 0)             //-1 是任务道具
                continue;
            if (vItem.Quality < (int)ITEM_QUALITY.ITEM_QUALITY_GREEN)
                continue;
            if (vItem.Quality > (int)ITEM_QUALITY.ITEM_QUALITY_PUPLE)
                continue;
            if (item.Value.UnlockTowID == -1)           //跳过扫荡类的 -1 是一些红道具,从掉落池拿
                continue;
            if (item.Value.UnlockTowID > GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.MISSIONDATA_RUNESTOWER))
                continue;

            nTowerId = item.Value.UnlockTowID;               //层数id
            // bIsNew stays true only for the first rune added to a section created in this pass,
            // so that rune reuses the template entry and later ones clone it.
            bIsNew = false;
            trans = m_Table.transform.Find(nTowerId.ToString());            //已创建的层道具节点
            if (trans == null)
            {
                trans = Instantiate(RuneAllItemPrefab, m_Table.transform).transform;       //创建该层道具节点
                trans.name = nTowerId.ToString();
                Tab_CopySceneTower TowerTab = DataInstance<Tab_CopySceneTower>.Instance.GetDataById(nTowerId);
                if(TowerTab != null)
                {
                    // The section for the first tower in the tower table keeps the prefab's own
                    // title.
                    if(nTowerId != System.Linq.Enumerable.First(DataInstance<Tab_CopySceneTower>.Instance.GetData()).Key)
                    {
                        Transform TitleTrans = trans.Find("Title");
                        if (TitleTrans != null)
                        {
                            UIManager.SetLabel(TitleTrans.GetComponent<UILabel>(), TowerTab.TowerName);
                        }                        
                    }
                }
                bIsNew = true;
            }

            Transform m_List = trans.Find("List");          //进行层道具的节点操作
            if (m_List != null)
            {
                AddRuneAllItem(m_List, item.Key, bIsNew);
            }
        }
        // The table and scroll view are reset after all sections are filled, so spacing matches
        // the final content.
        m_Table.Reposition();
        m_ScrollView.ResetPosition();
    }

    //添加层内所有道具对象
    private void AddRuneAllItem(Transform trans, int nId, bool bIsNew)
    {
        // A missing item row adds nothing, so a new section keeps its template entry as it was.
        Tab_CommonItem item = DataInstance<Tab_CommonItem>.Instance.GetDataById(nId);
        if (item == null)
        {
            return;
        }

        Transform RuneAll = null;

        if (bIsNew)
        {
            RuneAll = trans.GetChild(0);            //第一个是原来就存在的
        }
        else
        {
            RuneAll = Instantiate(trans.GetChild(0).gameObject, trans).transform;
        }
        RuneAll.name = nId.ToString();

        Transform m_Icon = RuneAll.Find("Icon");
        if (m_Icon != null)
        {
            UIItemCtrl _ItemCtrl = CheckAndAddComp<UIItemCtrl>(m_Icon.gameObject);
            if (_ItemCtrl != null)
            {
                // The control's existing CItem is reused after CleanUp, or a new one is made when
                // it has none, before the new id is bound.
                CItem m_Item = _ItemCtrl.Item;
                if (m_Item == null)
                {
                    m_Item = new CItem();
                }
                m_Item.CleanUp();
                m_Item.ItemId = nId;
                m_Item.ItemShowGetPath = false;
                _ItemCtrl.ChangeItem(m_Item);
            }
            UIManager.SetSprite(m_Icon.GetComponent<UISprite>(), item.Icon);
        }

        Transform m_Name = RuneAll.Find("Name");
        if (m_Name != null)
        {
            UILabel Label = m_Name.GetComponent<UILabel>();
            // Every entry is labelled at level 1 and coloured by quality.
            UIManager.SetLabel(Label, item.Name + " LV.1");
            UIManager.SetLabelColorByQuality(Label, item.Quality);
        }
    }

    //点击查看全部道具
    public void OnClickAllRunes(GameObject vObj)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIAnimationUtil.AddPopUIAnimation(UIAnimationUtil.UIAnimationType.UIAnimationSimple, m_RunesAllPanel);

        // Each section's grid is laid out before the table, so the table spaces sections by their
        // current contents.
        for (int i = 0; i < m_Table.transform.childCount; i++)
        {
            Transform m_List = m_Table.transform.GetChild(i).Find("List");
            if (m_List != null)
            {
                UIGrid grid = m_List.GetComponent<UIGrid>();
                if (grid != null)
                {
                    grid.Reposition();
                }
            }
        }
        m_Table.Reposition();
        m_ScrollView.ResetPosition();
    }

    //关闭全部道具页面
    public void CloseAllRunes(GameObject vObj)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // CloseRunes runs as the close callback, so the panel is deactivated only after the close
        // animation.
        UIAnimationUtil.CommonCloseUI(m_RunesAllPanel, CloseRunes);
    }
    public void CloseRunes()
    {
        m_RunesAllPanel.SetActive(false);
    }
    #endregion
}
