/*
 * Shows the player's worn equipment as a list of slot tabs, the chosen slot's strengthen level,
 * its experience bar, its attribute gain and its currency cost, and sends strengthen requests to
 * the server either once per click or repeatedly from a timer. Each slot's data comes from
 * Tab_EquipSlotStrengthen, keyed by slot * 1000 + level. A slot counts as capped when the row's
 * LowEquipNeedLevel (item Quality below 5) or HighEquipNeedLevel (Quality 5 and up) is greater
 * than the worn item's JieLvl. Game events drive the refreshes: the equipment list, the attribute
 * view, the selected tab and the success effects. Update animates the bar from nOldExp toward
 * nNewExp, and UpdateEquipLvl sets nNewExp. Every effect created here is recorded by group name so
 * that disabling the panel can remove them all.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Shark;
using Games.Item;

public class StrengthenEquipPanel : ComponentBase
{
    public UIScrollView m_EquipScrollView;
    public UIGrid       m_EquipGrid;
    public GameObject   m_EquipTag;
    public UIItemCtrl   EquipItemCtrl;
    public UIItemCtrl   EquipCtrl;
    public GameObject   m_EquipAttrInfo;
    public UILabel      m_EquipLvlLabel;
    public GameObject ShowEquip;
    public GameObject StrengthenOneBtn;
    public UITable EquipAttr1;
    public UITable EquipAttr2;
    public GameObject EquipItemQH;
    public GameObject StrengthenAllBtn;
    /// <summary>
    /// Currency type of the current cost, taken from the MoneyType of the row that
    /// UpdateEquipInfoQH selects and passed to Money.GetMoneyByType.
    /// </summary>
    private int       nStrengthenItemId;
    public UIProgressBar UIProgressBar;
    public UILabel BarLabel;
    public UIItemCtrl EquipStrengthenItemCtrl;
    public UILabel NeedNumLavel;
    public GameObject EquipAttr;
    public GameObject EquipMax;
    public UILabel NextEquipLevel;
    public GameObject EquipLiftSprite;
    public GameObject ShowEquipAttr;
    public UILabel NextEquipLevelLabel;
    public GameObject StrengthenBtnActive;
    public GameObject StrengthenBtnUnActive;
    public GameObject StrengthenCanel;
    public GameObject StrengthenAuto;
    public GameObject m_MaxLevelEffect;
    public GameObject m_ParentForGoldItem;
    public GameObject m_GoldItem;
    public GameObject m_MoneyIcon;
    public GameObject m_AutoBtn;
    public GameObject m_StrengthenBtn;
    public GameObject m_CancelStrengthenBtn;
    /// <summary>
    /// Worn items in display order, built by GetOnEquipList; UpdateEquipListQH and UpdateEquipLvl
    /// search it to match an item to a slot.
    /// </summary>
    private List<CItem> vEquipList = new List<CItem>();
    /// <summary>
    /// Slot currently being strengthened; -1 until UpdateEquipInfoQH stores a slot. Strengthen
    /// requests are sent for this slot.
    /// </summary>
    public int StrengthenPlaceIdQH = -1;
    /// <summary>
    /// Amount of currency one strengthen costs, cached by UpdateEquipInfoQH and checked before
    /// every single or timed request.
    /// </summary>
    private long nStrengthenItemCount;
    /// <summary>
    /// Item id whose icon stands for the cost currency; chosen from nStrengthenItemId by the switch
    /// in UpdateEquipInfoQH.
    /// </summary>
    private int nMoneyId;
    /// <summary>
    /// Effect group names created by this panel, kept without duplicates so DeleteEffectByGroupName
    /// can remove each group once.
    /// </summary>
    private List<string> effectList = new List<string>();
    private CItem EquipItem;           //当前强化的武器
    /// <summary>
    /// True until the first tab that qualifies for selection is initialized during a list rebuild;
    /// that tab alone gets the selected state and the scroll coroutine.
    /// </summary>
    private bool IsOnClick = true;
    /// <summary>
    /// True when the last strengthen started from the single button. The timed path sets it to
    /// false, so the button effect in AllSetEffect only plays for single clicks.
    /// </summary>
    private bool IsOnclickStrengthenBtn;
    private int nOldExp;               //上一次的经验
    private int nNewExp;               //当前经验
    private int nNowEquipType;         //当前强化位置
    public float fOld;                 //上一次的比例
    public float fNow;                 //当前比例
    /// <summary>
    /// While true, Update animates the bar step by step; while false, it snaps the bar to the
    /// current value. Set by the strengthen buttons and cleared by OnClickCanleStrengthen.
    /// </summary>
    private bool IsOnclickBtn;         //检测是否点击始终强化按钮
    /// <summary>
    /// NGUI color prefixes placed before the cost text: Red when the player has less than the cost,
    /// Black otherwise.
    /// </summary>
    private const string Red = "[FF0A0AFF]";
    private const string Black = "[FFFFFFFF]";

    /// <summary>
    /// Item shown in the currency tip when money runs short; its ItemId is assigned once in Start.
    /// </summary>
    private CItem vMoneyItemCtrl = new CItem();
    private CItemContainer BackPack  //玩家背包
    {
        get { return GameManager.gameManager.PlayerDataPool.BackPack; }
    }

    /// <summary>
    /// Binds every widget by its fixed index in the root's AttributeList, so the prefab's list
    /// order must match these indices; index 34 serves as the quality effect for both item
    /// controls. It then wires the three buttons and runs HandleOnEnable with the panel's own name,
    /// so the game events are registered right away without waiting for an animation. After that it
    /// calls Start directly and listens for the panel animation events that register and unregister
    /// the game events later.
    /// </summary>
    public override void Awake()
    {
        AttributeList components = rootTransform.GetComponent<AttributeList>();
        List<GameObject> itemList = components.m_lstGameObj;

        m_EquipScrollView = itemList[0].GetComponent<UIScrollView>();
        m_EquipGrid = itemList[1].GetComponent<UIGrid>();
        m_EquipTag = itemList[2];
        EquipItemCtrl = this.CheckAndAddComp<UIItemCtrl>(itemList[3]);
        EquipItemCtrl.SetQualityEffect(itemList[34]);
        EquipCtrl = this.CheckAndAddComp<UIItemCtrl>(itemList[4]);
        EquipCtrl.SetQualityEffect(itemList[34]);
        m_EquipAttrInfo = itemList[5];
        m_EquipLvlLabel = itemList[6].GetComponent<UILabel>();
        ShowEquip = itemList[7];
        StrengthenOneBtn = itemList[8];
        EquipAttr1 = itemList[9].GetComponent<UITable>();
        EquipAttr2 = itemList[10].GetComponent<UITable>();
        EquipItemQH = itemList[11];
        StrengthenAllBtn = itemList[12];
        UIProgressBar = itemList[13].GetComponent<UIProgressBar>();
        BarLabel = itemList[14].GetComponent<UILabel>();
        EquipStrengthenItemCtrl = this.CheckAndAddComp<UIItemCtrl>(itemList[15]);
        NeedNumLavel = itemList[16].GetComponent<UILabel>();
        EquipAttr = itemList[17];
        EquipMax = itemList[18];
        NextEquipLevel = itemList[19].GetComponent<UILabel>();
        EquipLiftSprite = itemList[20];
        ShowEquipAttr = itemList[21];
        NextEquipLevelLabel = itemList[22].GetComponent<UILabel>();
        StrengthenBtnActive = itemList[23];
        StrengthenBtnUnActive = itemList[24];
        StrengthenCanel = itemList[25];
        StrengthenAuto = itemList[26];
        m_MaxLevelEffect = itemList[27];
        m_ParentForGoldItem = itemList[28];
        m_GoldItem = itemList[29];
        m_MoneyIcon = itemList[30];
        m_AutoBtn = itemList[31];
        m_StrengthenBtn = itemList[32];
        m_CancelStrengthenBtn = itemList[33];

        UIEventListener.Get(m_AutoBtn).onClick = OnClickStrengthenAllQH;
        UIEventListener.Get(m_StrengthenBtn).onClick = OnClickStrengthenQH;
        UIEventListener.Get(m_CancelStrengthenBtn).onClick = CancelStrengthen;

        HandleOnEnable(rootObj.name);

        Start();

        CEventManager.Instance.RegisterEvent<string>(EEventType.PanleAnimCompleted, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.PanleAnimDisCompleted, HandleOnDisable);
    }

    /// <summary>
    /// Acts only when the event carries this panel's root object name, since every panel receives
    /// the same animation event. Each registration here is undone, one for one, in HandleOnDisable.
    /// </summary>
    public void HandleOnEnable(string str)
    {
        if(!IsEqualObjName(str)) return;
        CEventManager.Instance.RegisterEvent<bool>(EEventType.StrengthenEquipList, UpdateEquipListQH);
        CEventManager.Instance.RegisterEvent<int, int>(EEventType.UpgradeEquipQH, UpdateEquipInfoQH);
        CEventManager.Instance.RegisterEvent<int>(EEventType.ChangeEquipToStrengthenQH, SetLeftTag);
        CEventManager.Instance.RegisterEvent<CItem>(EEventType.StrengthenEquipQH, UpdateEquipItemQH);
        CEventManager.Instance.RegisterEvent<int, bool>(EEventType.EquipStrengthenUpEffect, AllSetEffect);
        CEventManager.Instance.RegisterEvent(EEventType.CanleStrengthen, OnClickCanleStrengthen);
        CEventManager.Instance.RegisterEvent(EEventType.HideCurSceneUI, HideEffectPanel);
    }

    /// <summary>
    /// Builds the equipment list, places one copy of the gold item prefab under its parent and sets
    /// up its money button for bound diamonds. The tip item takes nMoneyId as it stands at this
    /// moment.
    /// </summary>
    public void Start()
    {
        InitEquipListQH();

        NGUITools.AddChild(m_ParentForGoldItem, m_GoldItem);
        m_ParentForGoldItem.transform.GetComponentInChildren<UIMoneyOpt>().InitBtn(MONEYTYPE.BIND_DIAMOND);
        vMoneyItemCtrl.ItemId = nMoneyId;
    }

    /// <summary>
    /// Besides removing the listeners, it stops any timed strengthening, removes every recorded
    /// effect and sets CurXiLianStrengthenEquip back to -1, so the next rebuild may select any
    /// slot.
    /// </summary>
    public void HandleOnDisable(string str)
    {
        if(!IsEqualObjName(str)) return;
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.StrengthenEquipList, UpdateEquipListQH);
        CEventManager.Instance.UnRegisterEvent<int, int>(EEventType.UpgradeEquipQH, UpdateEquipInfoQH);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.ChangeEquipToStrengthenQH, SetLeftTag);
        CEventManager.Instance.UnRegisterEvent<CItem>(EEventType.StrengthenEquipQH, UpdateEquipItemQH);
        CEventManager.Instance.UnRegisterEvent<int, bool>(EEventType.EquipStrengthenUpEffect, AllSetEffect);
        CEventManager.Instance.UnRegisterEvent(EEventType.CanleStrengthen, OnClickCanleStrengthen);
        CEventManager.Instance.UnRegisterEvent(EEventType.HideCurSceneUI, HideEffectPanel);

        OnClickCanleStrengthen();
        DeleteEffectByGroupName();
        GameManager.gameManager.PlayerDataPool.CurXiLianStrengthenEquip = -1;
    }

    /// <summary>
    /// Resets IsOnClick first so that the rebuild it starts can select a tab again.
    /// </summary>
    public void InitEquipListQH()
    {
        IsOnClick = true;
        vEquipList = GetOnEquipList();
        UpdateEquipListQH(true);
    }

    /// <summary>
    /// With IsSort true, the grid is destroyed and rebuilt in two passes over vEquipList. The first
    /// pass adds items that can still be strengthened, where the need level is at most JieLvl. The
    /// second pass adds capped items, so capped slots always end up at the bottom. Items with no
    /// table row are left out of both passes. With IsSort false, the existing tabs are kept and
    /// only their level text and red point are refreshed.
    /// </summary>
    public void UpdateEquipListQH(bool IsSort)
    {
        if(IsSort)
        {
            // Running display position across both passes; each tab that gets added takes the next
            // value.
            int t = 0;
            IsOnClick = true;
            NGUITools.DestroyChildren(m_EquipGrid.transform);
            if (vEquipList != null && vEquipList.Count != 0)
            {
                for (int i = 0; i < vEquipList.Count; i++)
                {
                    // Slot index of this worn item. The first pass also requires that it is not
                    // above the count of EquipStrengthenLvl.
                    int nComponet = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(vEquipList[i].ItemGuid);
                    if (nComponet <= GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl.Count)
                    {
                        // Row for this slot at its current level; for example slot 3 at level 12
                        // gives id 3012.
                        Tab_EquipSlotStrengthen data = DataInstance<Tab_EquipSlotStrengthen>.Instance.GetDataById(nComponet * 1000 + GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl[nComponet]);
                        if (data != null)
                        {
                            if (vEquipList[i].GetCommonItemTab.Quality < 5)
                            {
                                if (data.LowEquipNeedLevel <= vEquipList[i].GetEquipAttrTab.JieLvl)
                                {
                                    GameObject Item = NGUITools.AddChild(m_EquipGrid.gameObject, m_EquipTag);
                                    EquipTag vEquipTag = this.CheckAndAddComp<EquipTag>(Item);
                                    // A tab qualifies for selection when its slot is the stored
                                    // CurXiLianStrengthenEquip, or when none is stored (-1). Only
                                    // the first qualifying tab is selected and scrolled to,
                                    // because IsOnClick turns false right after.
                                    if (GameManager.gameManager.PlayerDataPool.CurXiLianStrengthenEquip == nComponet || GameManager.gameManager.PlayerDataPool.CurXiLianStrengthenEquip == -1)
                                    {
                                        if (IsOnClick)
                                        {
                                            vEquipTag.Init(vEquipList[i], i, IsOnClick, t++);
                                            AddAndProcessCoroutine(delayAutoMove(vEquipTag));
                                            IsOnClick = false;

                                            continue;
                                        }
                                    }
                                    vEquipTag.Init(vEquipList[i], i, IsOnClick, t++);
                                }
                            }
                            else
                            {
                                if (data.HighEquipNeedLevel <= vEquipList[i].GetEquipAttrTab.JieLvl)
                                {
                                    GameObject Item = NGUITools.AddChild(m_EquipGrid.gameObject, m_EquipTag);
                                    EquipTag vEquipTag = this.CheckAndAddComp<EquipTag>(Item);
                                    if (GameManager.gameManager.PlayerDataPool.CurXiLianStrengthenEquip == nComponet || GameManager.gameManager.PlayerDataPool.CurXiLianStrengthenEquip == -1)
                                    {
                                        if (IsOnClick)
                                        {
                                            vEquipTag.Init(vEquipList[i], i, IsOnClick, t++);
                                            AddAndProcessCoroutine(delayAutoMove(vEquipTag));
                                            IsOnClick = false;

                                            continue;
                                        }
                                    }
                                    vEquipTag.Init(vEquipList[i], i, IsOnClick, t++);
                                }
                            }
                        }

                    }
                }

                // Second pass: the same steps as above with the test reversed, so it only adds
                // capped items.
                for (int i = 0; i < vEquipList.Count; i++)
                {
                    int nComponet = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(vEquipList[i].ItemGuid);
                    Tab_EquipSlotStrengthen data = DataInstance<Tab_EquipSlotStrengthen>.Instance.GetDataById(nComponet * 1000 + GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl[nComponet]);
                    if (data != null)
                    {
                        if (vEquipList[i].GetCommonItemTab.Quality < 5)
                        {
                            if (data.LowEquipNeedLevel > vEquipList[i].GetEquipAttrTab.JieLvl)
                            {
                                GameObject Item = NGUITools.AddChild(m_EquipGrid.gameObject, m_EquipTag);
                                EquipTag vEquipTag = this.CheckAndAddComp<EquipTag>(Item);
                                if (GameManager.gameManager.PlayerDataPool.CurXiLianStrengthenEquip == nComponet || GameManager.gameManager.PlayerDataPool.CurXiLianStrengthenEquip == -1)
                                {
                                    if (IsOnClick)
                                    {
                                        vEquipTag.Init(vEquipList[i], i, IsOnClick, t++);
                                        AddAndProcessCoroutine(delayAutoMove(vEquipTag));
                                        IsOnClick = false;

                                        continue;
                                    }
                                }
                                vEquipTag.Init(vEquipList[i], i, IsOnClick, t++);
                            }
                        }
                        else
                        {
                            if (data.HighEquipNeedLevel > vEquipList[i].GetEquipAttrTab.JieLvl)
                            {
                                GameObject Item = NGUITools.AddChild(m_EquipGrid.gameObject, m_EquipTag);
                                EquipTag vEquipTag = this.CheckAndAddComp<EquipTag>(Item);
                                if (GameManager.gameManager.PlayerDataPool.CurXiLianStrengthenEquip == nComponet || GameManager.gameManager.PlayerDataPool.CurXiLianStrengthenEquip == -1)
                                {
                                    if (IsOnClick)
                                    {
                                        vEquipTag.Init(vEquipList[i], i, IsOnClick, t++);
                                        AddAndProcessCoroutine(delayAutoMove(vEquipTag));
                                        IsOnClick = false;

                                        continue;
                                    }
                                }
                                vEquipTag.Init(vEquipList[i], i, IsOnClick, t++);
                            }
                        }
                    }
                }

            }

            // Highlights the tab of the slot stored in StrengthenPlaceIdQH; while that value is
            // -1, no tab matches.
            if (vEquipList.Count != 0)
                SetLeftTag(StrengthenPlaceIdQH);

            m_EquipGrid.Reposition();
        }
        else
        {
            // Light refresh: reads each tab's level again from EquipStrengthenLvl by its
            // nEquipType and updates its text and red point.
            for (int i = 0; i < m_EquipGrid.GetChildList().Count; i++)
            {
                EquipTag vEquipTag = this.CheckAndAddComp<EquipTag>(m_EquipGrid.transform.GetChild(i).gameObject);
                if (vEquipTag != null)
                {
                    vEquipTag.nEquipLevel = GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl[vEquipTag.nEquipType];
                    vEquipTag.StrengthenLevel.text = vEquipTag.nEquipLevel.ToString();
                    vEquipTag.UpdateRedPoint();
                }
            }
        }
    }

    /// <summary>
    /// Stores the item that the auto button and the tips use, and shows it in both item controls.
    /// All three star objects are hidden first and then stars 1 to StartCount are shown; for
    /// example StartCount 2 shows stars 1 and 2 and leaves 3 hidden.
    /// </summary>
    public void UpdateEquipItemQH(CItem vEquipItem)
    {
        EquipItem = vEquipItem;
        EquipItemCtrl.ChangeItem(vEquipItem);
        EquipCtrl.ChangeItem(vEquipItem);
        for(int i =1;i <= 3 ;i++)
        {
            EquipCtrl.rootTransform.Find("star/" + i).gameObject.SetActive(false);
            EquipItemCtrl.rootTransform.Find("star/" + i).gameObject.SetActive(false);
        }
        for (int i = 1; i <= vEquipItem.StartCount; i++)
        {
            EquipCtrl.rootTransform.Find("star/" + i).gameObject.SetActive(true);
            EquipItemCtrl.rootTransform.Find("star/" + i).gameObject.SetActive(true);
        }
    }

    //美化：更换装备时将上一次的装备属性信息隐藏
    public void ClearEquipInfoAttr()
    {
        // Only attribute rows 1 and 2 are hidden here; rows refilled below become active again
        // through SetEquipAttr.
        m_EquipAttrInfo.transform.Find("EquipAllAttr/1").GetComponent<UITable>().gameObject.SetActive(false);
        m_EquipAttrInfo.transform.Find("EquipAllAttr/2").GetComponent<UITable>().gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills the current-versus-next attribute rows and the cost for one slot, then updates the
    /// level display. A slot of -1 means "keep the current slot at its current level".
    /// </summary>
    public void UpdateEquipInfoQH(int nEquipType,int nEquipLevel)
    {
        //美化：更换装备时将上一次的装备属性信息隐藏
        ClearEquipInfoAttr();

        // Example: with StrengthenPlaceIdQH 3 at level 12, this reads rows 3012 and 3013.
        if (nEquipType == -1)
        {
            nEquipType = StrengthenPlaceIdQH;
            nEquipLevel = GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl[nEquipType];
        }

        Tab_EquipSlotStrengthen data = DataInstance<Tab_EquipSlotStrengthen>.Instance.GetDataById(1000 * nEquipType + nEquipLevel);
        Tab_EquipSlotStrengthen dataNext = DataInstance<Tab_EquipSlotStrengthen>.Instance.GetDataById(1000 * nEquipType + nEquipLevel + 1);

        StrengthenPlaceIdQH = nEquipType;
        // Both rows exist: each row of the view shows the current value and the gain up to the
        // next level, and the cost comes from the current row.
        if (data != null && dataNext != null)
        {
            nStrengthenItemId = data.MoneyType;
            nStrengthenItemCount = data.MoneyNum;
            for (int i = 0; i < data.AttrIDList.Count; i++)
            {
                int nMark = data.AttrIDList[i];
                // Attribute id 30 is shown under id 1 or 2, depending on the AttackType of the
                // Tab_RoleBaseAttr row at MenPai / 10; for example MenPai 23 reads row 2.
                if (data.AttrIDList[i] == 30)//强攻强防特殊显示
                {
                    Tab_RoleBaseAttr r = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10);
                    if (r != null)
                    {
                        if (r.AttackType == 0)
                            nMark = 1;
                        else
                            nMark = 2;
                    }
                }

                Shark.Tab_StrDictionary dictData = Shark.DataInstance<Shark.Tab_StrDictionary>.Instance.GetDataById(nMark);
                // Row number i + 1 matches the attribute index; only rows 1 and 2 are cleared
                // beforehand.
                if (dictData != null)
                    SetEquipAttr(m_EquipAttrInfo.transform.Find("EquipAllAttr/" + (i + 1)).GetComponent<UITable>(), data.AttrValueList[i], dataNext.AttrValueList[i], dictData.StrDictionary);
            }
        }
        else if (data == null && dataNext != null)
        {
            nStrengthenItemId = dataNext.MoneyType;
            nStrengthenItemCount = dataNext.MoneyNum;
            for (int i = 0; i < dataNext.AttrIDList.Count; i++)
            {
                int nMark = dataNext.AttrIDList[i];
                if (dataNext.AttrIDList[i] == 30)//强攻强防特殊显示
                {
                    Tab_RoleBaseAttr r = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10);
                    if (r != null)
                    {
                        if (r.AttackType == 0)
                            nMark = 1;
                        else
                            nMark = 2;
                    }
                }

                Shark.Tab_StrDictionary dictData = Shark.DataInstance<Shark.Tab_StrDictionary>.Instance.GetDataById(nMark);
                if (dictData != null)
                    SetEquipAttr(m_EquipAttrInfo.transform.Find("EquipAllAttr/" + (i + 1)).GetComponent<UITable>(), 0, dataNext.AttrValueList[i], dictData.StrDictionary);
            }
        }
        else if (dataNext == null && data != null)
        {
            nStrengthenItemId = data.MoneyType;
            nStrengthenItemCount = data.MoneyNum;
        }

        // Picks the icon item for currency types 0, 1 and 2; any other type keeps the previous
        // nMoneyId.
        switch (nStrengthenItemId)
        {
            case 2:
                nMoneyId = 150000010;
                break;
            case 0:
                nMoneyId = 150000008;
                break;
            case 1:
                nMoneyId = 150000009;
                break;
        }
        CItem Item = new CItem();
        Item.ItemId = nMoneyId;
        EquipStrengthenItemCtrl.ChangeItem(Item);

        long nItemCount = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(nStrengthenItemId) ;
        string strColor = "";
        if (nItemCount < nStrengthenItemCount)
        {
            strColor = Red;
        }
        else
        {
            strColor = Black;
        }
        // Costs of 100000 or more are shown in units of ten thousand with integer division: 250000
        // becomes 25 and 125000 becomes 12, each followed by the unit sign. 99999 is shown in
        // full.
        if (nStrengthenItemCount >= 100000)
        {
            NeedNumLavel.text = strColor + (nStrengthenItemCount / 10000).ToString() + "万";
        }
        else
        {
            NeedNumLavel.text = strColor + nStrengthenItemCount.ToString();
        }

        // Also sets nNowEquipType, which Update uses, and sets the bar's target experience.
        UpdateEquipLvl(nEquipType);

        EquipAttr1.Reposition();
        EquipAttr2.Reposition();
    }

    //平滑过度
    public override void Update()
    {
        // Runs every frame. It looks up the selected slot's row at its current level, so after a
        // level-up the fractions are computed against the new level's ExpNeed.
        PlayerData vPlayerData = GameManager.gameManager.PlayerDataPool;						//玩家的数据池
        Tab_EquipSlotStrengthen dataNow = DataInstance<Tab_EquipSlotStrengthen>.Instance.GetDataById(nNowEquipType * 1000 + vPlayerData.EquipStrengthenLvl[nNowEquipType]);      //当前经验需要量
        // Animated mode, entered through the strengthen buttons.
        if (IsOnclickBtn)
        {
            if (dataNow != null)
            {
                // Capped slot: the bar is held full, and nOldExp is set to -1 so the next change
                // of experience is seen as new once the slot is no longer capped.
                if (EquipItem.GetCommonItemTab.Quality < 5)
                {
                    if (dataNow.LowEquipNeedLevel > EquipItem.GetEquipAttrTab.JieLvl)
                    {
                        fOld = 1;
                        nOldExp = -1;
                        UpdateExp(fOld);
                        return;
                    }
                }
                else
                {
                    if (dataNow.HighEquipNeedLevel > EquipItem.GetEquipAttrTab.JieLvl)
                    {
                        fOld = 1;
                        nOldExp = -1;
                        UpdateExp(fOld);
                        return;
                    }
                }
            }
            // New experience has come in. If the old fraction is above the new one, experience has
            // wrapped into the next level, so the target becomes 1 and the bar first fills to the
            // end. Example with ExpNeed 200, old 150, new 50: fOld 0.75, fNow 0.25, so fNow
            // becomes 1.
            if (nOldExp != nNewExp)
            {
                fOld = (float)nOldExp / (float)dataNow.ExpNeed;
                fNow = (float)nNewExp / (float)dataNow.ExpNeed;
                nOldExp = nNewExp;
                if (fOld > fNow)
                    fNow = 1f;
            }
            // Moves at 0.5 per second, so a full bar takes two seconds. The step is clamped to the
            // target, except when the target is 1, where it may pass 1 to trigger the wrap below.
            if (fOld < fNow)
            {
                fOld += Time.deltaTime * 0.5f;
                if (fNow != 1f && fOld > fNow)
                    fOld = fNow;
                UpdateExp(fOld);
            }
            // Wrap: restart from 0 toward the new level's fraction; in the example above the bar
            // then climbs from 0 to 0.25.
            if (fOld >= 1f)
            {
                fNow = (float)nNewExp / (float)dataNow.ExpNeed;
                fOld = 0;
                UpdateExp(fOld);
            }
        }
        else
        {
            // Not animating: jump straight to the current fraction and sync nOldExp, so a later
            // animation starts from here.
            if (dataNow == null)
                return;
            fOld = (float)nNewExp / (float)dataNow.ExpNeed;
            fNow = fOld;
            nOldExp = nNewExp;
            UpdateExp(fOld);
            return;
        }
    }

    //经验进度更新
    public void UpdateExp(float nExp)
    {
        UIProgressBar.value = nExp;
    }

    //设置每个属性
    private void SetEquipAttr(UITable vLabel, int nOldAttr, int nNewAttr, string vAttrName)
    {
        vLabel.gameObject.SetActive(true);
        UIManager.SetLabel(vLabel.transform.Find("OldAttr").GetComponent<UILabel>(), nOldAttr.ToString());
        UIManager.SetLabel(vLabel.transform.Find("NewAttr").GetComponent<UILabel>(), "+" + (nNewAttr - nOldAttr).ToString());
        UIManager.SetLabel(vLabel.transform.Find("AttrName").GetComponent<UILabel>(), vAttrName + ":");
    }

    //设置左边的按钮是否显示，参数为强化位置
    public void SetLeftTag(int nMark)
    {
        // Every tab is set inactive first; then only tabs whose nEquipType equals nMark are
        // activated. If nMark matches none, no tab stays active.
        for (int j = 0; j < m_EquipGrid.GetChildList().Count; j++)
        {
            EquipTag vEquipTag = this.CheckAndAddComp<EquipTag>(m_EquipGrid.GetChildList()[j].gameObject);
            vEquipTag.SetInActiveBtn();
        }

        for (int i = 0; i < m_EquipGrid.GetChildList().Count; i++)
        {
            EquipTag vEquipTag = this.CheckAndAddComp<EquipTag>(m_EquipGrid.GetChildList()[i].gameObject);
            if (vEquipTag != null && vEquipTag.nEquipType == nMark)
            {
                vEquipTag.SetActiveBtn();
            }
        }
    }

    //按钮和进度条等的更新
    public void UpdateEquipLvl(int nMark)
    {
        // Updates the level labels, the experience bar, the capped or normal layout and the icon
        // click handler for slot nMark. It stores the slot for Update.
        nNowEquipType = nMark;
        PlayerData vPlayerData = GameManager.gameManager.PlayerDataPool;
        m_EquipLvlLabel.text = vPlayerData.EquipStrengthenLvl[nMark].ToString() + StrDictionary.GetClientDictionaryString("#{1669144}");
        NextEquipLevel.text = (vPlayerData.EquipStrengthenLvl[nMark] + 1).ToString() + StrDictionary.GetClientDictionaryString("#{1669144}");
        NextEquipLevelLabel.text = StrDictionary.GetClientDictionaryString("#{1669279}");
        
        //比较当前等级的经验值和下一等级经验，判定是否满级，如果经验需要与类型都为空，则是满级了
        Tab_EquipSlotStrengthen dataNow = DataInstance<Tab_EquipSlotStrengthen>.Instance.GetDataById(nMark * 1000 + vPlayerData.EquipStrengthenLvl[nMark]);

        // No row for the current level: shows an empty bar reading "0/0" in the normal layout and
        // stops.
        if (dataNow == null)
        {
            ShowEquip.transform.localPosition = new Vector3(228, 60, 0);
            EquipLiftSprite.SetActive(true);
            EquipMax.SetActive(false);
            EquipAttr.SetActive(true);
            UIProgressBar.transform.GetChild(0).gameObject.SetActive(false);
            BarLabel.text = "0/0";
            ShowEquip.transform.Find("YunSprite").gameObject.SetActive(false);
            return;
        }

        // Acts on the first worn item in that slot only; if no item is in the slot, nothing below
        // changes.
        for (int i = 0; i < vEquipList.Count; i++)
        {
            if (GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(vEquipList[i].ItemGuid) == nMark)
            {
                bool IsActived = false;

                Tab_EquipSlotStrengthen data = DataInstance<Tab_EquipSlotStrengthen>.Instance.GetDataById(nMark * 1000 + GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl[nMark]);
                if (data != null)
                {
                    if (vEquipList[i].GetCommonItemTab.Quality < 5)
                    {
                        if (data.LowEquipNeedLevel > vEquipList[i].GetEquipAttrTab.JieLvl)
                        {
                            IsActived = true;
                        }
                    }
                    else
                    {
                        if (data.HighEquipNeedLevel > vEquipList[i].GetEquipAttrTab.JieLvl)
                        {
                            IsActived = true;
                        }
                    }

                    // Capped layout: full bar with the slot experience in the label, the max panel
                    // shown and the icon shifted left. nNewExp is set to ExpNeed so the animation
                    // settles at full, and the max-level effect is created only if none exists
                    // yet.
                    if (IsActived)
                    {
                        NGUITools.DestroyChildren(EquipLiftSprite.transform.Find("ChannelEffect"));
                        NextEquipLevelLabel.text = StrDictionary.GetClientDictionaryString("#{1669280}");
                        NextEquipLevel.text = vPlayerData.EquipStrengthenLvl[nMark].ToString() + StrDictionary.GetClientDictionaryString("#{1669144}");
                        UIProgressBar.value = 1f;
                        UIProgressBar.transform.GetChild(0).gameObject.SetActive(true);
                        BarLabel.text = StrDictionary.GetClientDictionaryString("#{1667022}") + '(' + StrDictionary.GetClientDictionaryString("#{1669271}") + vPlayerData.EquipStrengthenExp[nMark] + ')';
                        EquipMax.SetActive(true);
                        EquipAttr.SetActive(false);
                        EquipLiftSprite.SetActive(false);
                        ShowEquip.transform.localPosition = new Vector3(129, 60, 0);
                        ShowEquip.transform.Find("YunSprite").gameObject.SetActive(true);

                        nNewExp = dataNow.ExpNeed;
                        UIEventListener.Get(ShowEquip).onClick = OnClickEquipIcon;
                        if (m_MaxLevelEffect.transform.childCount == 0)
                            SetMaxLevelEffect();
                    }
                }

                if (IsActived)
                    break;

                // Normal layout: the max-level effect is removed, the bar reads experience over
                // ExpNeed, and the bar's first child is hidden while experience is 0.
                NGUITools.DestroyChildren(m_MaxLevelEffect.transform);
                ShowEquip.transform.Find("YunSprite").gameObject.SetActive(false);
                ShowEquip.transform.localPosition = new Vector3(228, 60, 0);
                EquipLiftSprite.SetActive(true);
                EquipMax.SetActive(false);
                EquipAttr.SetActive(true);

                BarLabel.text = vPlayerData.EquipStrengthenExp[nMark] + "/" + dataNow.ExpNeed;
                if ((float)vPlayerData.EquipStrengthenExp[nMark] / (float)dataNow.ExpNeed == 0)
                {
                    UIProgressBar.transform.GetChild(0).gameObject.SetActive(false);
                }
                else
                {
                    UIProgressBar.transform.GetChild(0).gameObject.SetActive(true);
                }

                nNewExp = vPlayerData.EquipStrengthenExp[nMark];

                // The channel effect is created only when its parent is empty, so repeated
                // refreshes do not stack copies.
                if (EquipLiftSprite.transform.Find("ChannelEffect").gameObject.transform.childCount == 0)
                    SetFirstEffect();
                UIEventListener.Get(ShowEquip).onClick = OnClickEquipIconNext;
                break;
            }
        }
    }

    //单次强化
    public void OnClickStrengthenQH(GameObject m_Go)
    {
        // The flags are set before the money check, so the bar enters animated mode even when the
        // request is not sent.
        IsOnclickStrengthenBtn = true;
        IsOnclickBtn = true;

        // Compares against the cost cached by UpdateEquipInfoQH; if the player is short, it shows
        // the currency tip at the money icon and sends nothing.
        if (nStrengthenItemCount > GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(nStrengthenItemId))
        {
            OnClickItemIcon(m_MoneyIcon);
            return;
        }
        // The request carries only the slot; the server decides the result, and replies come back
        // through the registered events.
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_StrengthenEquipQH_Ask vCmd = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_StrengthenEquipQH_Ask();
        vCmd.EquipComponent = StrengthenPlaceIdQH;
        NetworkSystem.Instance.SendMessage(vCmd);
    }

    //全部强化按钮
    public void OnClickStrengthenAllQH(GameObject m_Go)
    {
        // Works on EquipItem, so UpdateEquipItemQH must have run first. It stops quietly when any
        // table row for the item or slot is missing.
        Tab_EquipAttr dataAttr = DataInstance<Tab_EquipAttr>.Instance.GetDataById(EquipItem.ItemId);
        Tab_CommonItem itemData = DataInstance<Tab_CommonItem>.Instance.GetDataById(EquipItem.ItemId);
        if (dataAttr == null)
        {
            return;
        }
        int nNowEqiupType = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(EquipItem.ItemGuid);
        int strengthenLv = GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl[nNowEqiupType];
        Tab_EquipSlotStrengthen data = DataInstance<Tab_EquipSlotStrengthen>.Instance.GetDataById(nNowEqiupType * 1000 + strengthenLv);
        if (data == null || itemData == null)
        {
            return;
        }
        bool IsActived = false;
        if (itemData.Quality < 5)
        {
            if (data.LowEquipNeedLevel > dataAttr.JieLvl)
            {
                IsActived = true;
            }
        }
        else
        {
            if (data.HighEquipNeedLevel > dataAttr.JieLvl)
            {
                IsActived = true;
            }
        }
        // Capped slot: the buttons switch to the cancel state and a system message is shown, but
        // no timer is started.
        if (IsActived)
        {
            IsOnclickBtn = true;
            IsOnclickStrengthenBtn = false;
            StrengthenBtnActive.SetActive(false);
            StrengthenBtnUnActive.SetActive(true);
            StrengthenAuto.SetActive(false);
            StrengthenCanel.SetActive(true);
            CEventManager.Instance.FireEvent<string>(EEventType.SystemMessage, StrDictionary.GetClientDictionaryString("#{2150}"));
            return;
        }

        // Short on money: the timer is started without switching the buttons. Its first tick finds
        // the shortage, shows the tip and cancels, which puts the buttons back. This check reads
        // MoneyType and MoneyNum from the table row directly.
        if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(data.MoneyType) < data.MoneyNum)
        {
            AddAndProcessCoroutine(StartStrengthenAuto());
            return;
        }

        IsOnclickBtn = true;
        IsOnclickStrengthenBtn = false;
        StrengthenBtnActive.SetActive(false);
        StrengthenBtnUnActive.SetActive(true);
        StrengthenAuto.SetActive(false);
        StrengthenCanel.SetActive(true);
        AddAndProcessCoroutine(StartStrengthenAuto());
    }

    /// <summary>
    /// Yields once, then registers the repeating callback under the name "StrengthenEquip", the
    /// name StrengthenAutoCanel removes.
    /// </summary>
    public IEnumerator StartStrengthenAuto()
    {
        yield return new WaitForSeconds(0f);
        CreateAndAddTimer(0f, 0.2f, -1, false, "StrengthenEquip", StrengthenEquip, null, null);
    }

    //获取身上装备表
    private List<CItem> GetOnEquipList()
    {
        List<CItem> vList = new List<CItem>();
        List<CItem> vJueList = new List<CItem>();
        List<CItem> vTianList = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();

        if (vTianList != null && vTianList.Count != 0)
        {
            for (int i = 0; i < vTianList.Count; i++)
            {
                CItem item = vTianList[i];
                vList.Add(item);
            }
        }
        if (vList != null && vList.Count != 0)
        {
            EquipItemCompare TempList = new EquipItemCompare();
            vList.Sort(TempList);
        }
        //绝世装备进行排序
        if (vJueList != null && vJueList.Count != 0)
        {
            EquipItemCompare TempList = new EquipItemCompare();
            vJueList.Sort(TempList);
            vList.AddRange(vJueList);
        }
        return vList;
    }

    //进行排序
    public class EquipItemCompare : IComparer<CItem>
    {
        #region IComparer<T> Members

        public int Compare(CItem x, CItem y)
        {
            Tab_CommonItem itemX = x.GetCommonItemTab;
            Tab_CommonItem itemY = y.GetCommonItemTab;
            Tab_EquipAttr equipX = x.GetEquipAttrTab;
            Tab_EquipAttr equipY = y.GetEquipAttrTab;
            Tab_CommonItem itemxData = x.GetCommonItemTab;
            Tab_CommonItem itemyData = y.GetCommonItemTab;
            if (itemxData.Quality == itemyData.Quality)
            {
                // Same Quality: components 2 and 5 give -3, so the item in slot 2 comes first.
                return equipX.Component - equipY.Component;
            }
            // Quality 5 against 4 gives 4 - 5 = -1, so the higher Quality sorts first.
            return itemyData.Quality - itemxData.Quality;
        }

        #endregion IComparer<T> Members
    }

    /// <summary>
    /// Ignores events for any slot other than the selected one. A level change plays the upgrade
    /// effect, otherwise the strengthen effect plays, and the button effect is added only after a
    /// single-button strengthen.
    /// </summary>
    public void AllSetEffect(int nComponent,bool IsUpGrade)
    {
        if (StrengthenPlaceIdQH == nComponent)
        {
            if (IsUpGrade)
            {
                SetUpGradeEffect();
            }
            else
            {
                SetStrengthenEffect();
            }
            if (IsOnclickStrengthenBtn)
                SetOneBtnEffect();
        }
    }

    public void AddEffectByGroupName(string name)
    {
        if (!effectList.Contains(name))
        {
            effectList.Add(name);
        }
    }

    /// <summary>
    /// Removes every recorded group from EffectManager and clears the list so the next session
    /// starts empty.
    /// </summary>
    public void DeleteEffectByGroupName()
    {
        for (int i = 0; i < effectList.Count; i++)
        {
            EffectManager.Instance.RemoveByGroupName(effectList[i]);
        }
        effectList.Clear();
    }

    /// <summary>
    /// Both this and SetStrengthenEffect use the group "BG_UI_QHTop", so one removal clears either
    /// one; they differ in asset and sound.
    /// </summary>
    public void SetUpGradeEffect()
    {
        GameObject m_EffectFather = ShowEquip.transform.Find("SuccessEffect").gameObject;
        if (m_EffectFather != null)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_shenqi_NEW_03", m_EffectFather, 0, "BG_UI_QHTop", 1000);
            AddEffectByGroupName("BG_UI_QHTop");
            GameManager.gameManager.SoundManager.PlaySoundEffect(22022);
        }
    }

    public void SetStrengthenEffect()
    {
        GameObject m_EffectFather = ShowEquip.transform.Find("SuccessEffect").gameObject;
        if (m_EffectFather != null)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_shenqi_NEW_04", m_EffectFather, 0, "BG_UI_QHTop", 1000);
            AddEffectByGroupName("BG_UI_QHTop");
            GameManager.gameManager.SoundManager.PlaySoundEffect(22023);
        }
    }

    public void SetOneBtnEffect()
    {
        GameObject m_EffectFather = StrengthenOneBtn.transform.Find("SuccessEffect").gameObject;
        if (m_EffectFather != null)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_jinengshengji_anniu", m_EffectFather, 0, "BG_UI_QHBtn", 1000);
            AddEffectByGroupName("BG_UI_QHBtn");
        }
    }

    /// <summary>
    /// Creates the opening channel effect and, 0.68 seconds later through StartPlayerLoopEffect, a
    /// second effect under the same parent and group. Removing "BG_FirstEffect" therefore clears
    /// both.
    /// </summary>
    public void SetFirstEffect()
    {
        GameObject m_EffectFather = EquipLiftSprite.transform.Find("ChannelEffect").gameObject;
        if (m_EffectFather != null)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_shenqi_NEW_02", m_EffectFather, 0, "BG_FirstEffect", 5000);
            AddEffectByGroupName("BG_FirstEffect");
            AddAndProcessCoroutine(StartPlayerLoopEffect());
        }
    }

    public IEnumerator StartPlayerLoopEffect()
    {
        yield return new WaitForSeconds(0.68f);
        SetLoopEffect();
    }

    /// <summary>
    /// The destroyed-object check covers the panel going away during the 0.68-second wait.
    /// </summary>
    public void SetLoopEffect()
    {
        if (null == EquipLiftSprite)
        {
            return;
        }
        GameObject m_EffectFather = EquipLiftSprite.transform.Find("ChannelEffect").gameObject;
        if (m_EffectFather != null)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_shenqi_NEW_01", m_EffectFather, 0, "BG_FirstEffect", -1);
            AddEffectByGroupName("BG_FirstEffect");
        }
    }

    /// <summary>
    /// Adds an effect only to the attribute tables that are currently active.
    /// </summary>
    public void SetAttrInfoEffect()
    {
        if (EquipAttr1.gameObject.activeSelf)
        {
            GameObject parentObj = EquipAttr1.transform.Find("SuccessEffect").gameObject;
            if (parentObj != null)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zhuangbeiqianghua02", parentObj, 0, "BG_UI_QHAttr", 1000);
                AddEffectByGroupName("BG_UI_QHAttr");
            }
        }

        if (EquipAttr2.gameObject.activeSelf)
        {
            GameObject parentObj = EquipAttr2.transform.Find("SuccessEffect").gameObject;
            if (parentObj != null)
            {
                EffectManager.Instance.CreateEffect("UIEffect/BG_UI_zhuangbeiqianghua02", parentObj, 0, "BG_UI_QHAttr", 1000);
                AddEffectByGroupName("BG_UI_QHAttr");
            }
        }
    }

    //点击装备图标下一个等级的Tips
    public void OnClickEquipIconNext(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        pos.x += go.GetComponent<UIWidget>().width / 2 - 60;
        pos.y += go.GetComponent<UIWidget>().height / 2 + 3.5f; 
        PopTip.Instance.ToPopItemTips(EquipItem, this.CheckAndAddComp<UIItemCtrl>(go.transform.Find("ItemCtrl").gameObject), pos, false, true, true, -1, -1, true);
    }

    //点击装备图标Tips显示
    public void OnClickEquipIcon(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        pos.x += go.GetComponent<UIWidget>().width / 2 - 60;
        pos.y += go.GetComponent<UIWidget>().height / 2 + 3.5f; 
        PopTip.Instance.ToPopItemTips(EquipItem, this.CheckAndAddComp<UIItemCtrl>(go.transform.Find("ItemCtrl").gameObject), pos, false, true,true,-1,-1,false);
    }

    //点击Item小图标Tips显示
    public void OnClickItemIcon(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        Vector3 pos = UIRoot.list[0].transform.InverseTransformPoint(go.transform.position);
        pos.x += go.GetComponent<UIWidget>().width / 2;
        pos.y += go.GetComponent<UIWidget>().height / 2 + 3.5f; 
        PopTip.Instance.ToPopItemTips(vMoneyItemCtrl, this.CheckAndAddComp<UIItemCtrl>(go.transform.Find("ItemCtrl").gameObject), pos, true, true, true);
    }

    /// <summary>
    /// Button callback adapter; the cancel event and HandleOnDisable call OnClickCanleStrengthen
    /// directly.
    /// </summary>
    public void CancelStrengthen(GameObject m_Go)
    {
        OnClickCanleStrengthen();
    }

    /// <summary>
    /// Leaves animated mode, so Update snaps the bar; restores the start buttons and stops the
    /// timer.
    /// </summary>
    public void OnClickCanleStrengthen()
    {
        IsOnclickBtn = false;
        StrengthenBtnActive.SetActive(true);
        StrengthenBtnUnActive.SetActive(false);
        StrengthenCanel.SetActive(false);
        StrengthenAuto.SetActive(true);
        StrengthenAutoCanel();
    }

    //取消自动强化按钮
    public void StrengthenAutoCanel()
    {
        RemoveTimer("StrengthenEquip");
    }

    //自动强化按钮
    public void StrengthenEquip(object o)
    {
        if (nStrengthenItemCount > GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(nStrengthenItemId))
        {
            OnClickItemIcon(m_MoneyIcon);
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{2149}"));

            OnClickCanleStrengthen();
            return;
        }
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_StrengthenEquipQH_Ask vCmd = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_StrengthenEquipQH_Ask();
        vCmd.EquipComponent = StrengthenPlaceIdQH;
        NetworkSystem.Instance.SendMessage(vCmd);
        
    }

    /// <summary>
    /// Created with the "BG_FirstEffect" group, so DeleteEffectByGroupName removes it together with
    /// the channel effects.
    /// </summary>
    public void SetMaxLevelEffect()
    {
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_shenqi_NEW_05", m_MaxLevelEffect, 0, "BG_FirstEffect", -1);
        AddEffectByGroupName("BG_FirstEffect");
    }

    /// <summary>
    /// Yields once so the new tab exists in the grid, then centers it with an offset of -110 only
    /// when its nIndex is 4 or more.
    /// </summary>
    private IEnumerator delayAutoMove(EquipTag item)
    {
        if (item != null)
        {
            yield return new WaitForSeconds(0f);
            ScrollviewItemFit fit = item.rootObj.GetComponent<ScrollviewItemFit>();
            if (fit != null )
            {
                if(item.nIndex >= 4)
                    fit.MoveToCenter(-110);
            }
        }
    }

    /// <summary>
    /// On HideCurSceneUI, hides the parents of the max-level and channel effects without destroying
    /// them.
    /// </summary>
    private void HideEffectPanel()
    {
        if (m_MaxLevelEffect.gameObject.activeSelf)
            m_MaxLevelEffect.gameObject.SetActive(false);
        GameObject m_EffectFather = EquipLiftSprite.transform.Find("ChannelEffect").gameObject;
        if (m_EffectFather.gameObject.activeSelf)
            m_EffectFather.gameObject.SetActive(false);
    }

    /// <summary>
    /// Passes its own root name so the name check in HandleOnDisable succeeds, then removes the two
    /// animation listeners that Awake added.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.PanleAnimCompleted, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.PanleAnimDisCompleted, HandleOnDisable);
    }
}
