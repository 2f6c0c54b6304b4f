/*
 * Works out which feature hints ("red points") the player's main UI should show by reading the
 * shared GameManager player data, mission data and config tables. Results are kept in two integer
 * lists: one of EUpAndRedPointType values for upgrade hints and one of ETopLeftRedPointType values
 * for top-left menu hints, changed only through the Add/Del helpers. Each Check method computes a
 * bool for one feature, adds or removes its entry, and usually fires
 * ET_RefreshTopLevelRedPointData so the UI reloads. CheckUpAndRedPointData runs the feature checks
 * in one pass, while the constructor wires some checks to game events so they also rerun on their
 * own. Many other bool methods only return a result for panels to use and leave both lists
 * unchanged.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Games.GlobeDefine;
using UnityEngine;
using Shark;
using Games.Mission;
using Games.Item;

public class UpAndRedPointManager
{
    /// <summary>
    /// Holds EUpAndRedPointType values cast to int. AddUpAndRedPoint checks Contains before adding,
    /// so each value appears at most once, in the order it was first added.
    /// </summary>
    private List<int> m_UpAndRedPointList;                      // store up 记录ui序号 和redpoint
    /// <summary>
    /// Holds ETopLeftRedPointType values cast to int. Like the other list, it has no duplicates
    /// because AddOtherRedPoint checks Contains first.
    /// </summary>
    private List<int> m_OtherRedPointList;                      // store other redpoint 记录红点类型
    /// <summary>
    /// Only stored and returned through SelectType; none of the check methods here read it.
    /// </summary>
    private ESelectType m_eSelectType;

    /// <summary>
    /// Explicit values 0 to 2, so code that stores or compares the cast int gets stable numbers.
    /// </summary>
    public enum ESelectType
    {
        RedPoint = 0,
        LevelMission = 1,
        ItemMission = 2,
    }

    #region Func
    /// <summary>
    /// Creates both lists empty before any handler can run. It then subscribes handlers on the
    /// CEventManager singleton, so creating an instance has effects outside this object.
    /// </summary>
    public UpAndRedPointManager()
    {
        m_UpAndRedPointList = new List<int>();
        m_OtherRedPointList = new List<int>();

        // ShowRealmRedPoint and ShowRoleRedPoint receive the event's bool payloads. The other
        // handlers take no arguments, so CheckBlood, CheckXingHun, CheckShenBingRedPoint and
        // CheckBlessingRed run both from these events and from CheckUpAndRedPointData.
        CEventManager.Instance.RegisterEvent<bool>(EEventType.ET_ShowRealmRedPoint, ShowRealmRedPoint);
        CEventManager.Instance.RegisterEvent<bool, bool>(EEventType.ET_ShowRoleRedPoint, ShowRoleRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.ET_RefreshEquipMoveInlay, UpdateEquipRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.ET_RefreshSkillData, CheckBlood);
        CEventManager.Instance.RegisterEvent(EEventType.ET_GetGodWeaponSucceed, CheckShenBingRedPoint);
        CEventManager.Instance.RegisterEvent(EEventType.ET_ShowBlessingBG, CheckBlessingRed);
        CEventManager.Instance.RegisterEvent(EEventType.ET_RefreshXingHunData, CheckXingHun);
    }

    /// <summary>
    /// A finalizer runs only when the garbage collector finalizes this instance, not at a
    /// predictable point in the game loop.
    /// </summary>
    ~UpAndRedPointManager()
    {
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ET_ShowRealmRedPoint, ShowRealmRedPoint);
        CEventManager.Instance.RegisterEvent<bool, bool>(EEventType.ET_ShowRoleRedPoint, ShowRoleRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_RefreshSkillData, CheckBlood);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_RefreshEquipMoveInlay, UpdateEquipRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_GetGodWeaponSucceed, CheckShenBingRedPoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_ShowBlessingBG, CheckBlessingRed);
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_RefreshXingHunData, CheckXingHun);
    }
    #endregion

    #region Get Set
    /// <summary>
    /// Stores the selection with no validation; any ESelectType value, including an undeclared cast
    /// int, is kept as given.
    /// </summary>
    public ESelectType SelectType
    {
        get { return m_eSelectType; }
        set { m_eSelectType = value; }
    }

    /// <summary>
    /// Returns the manager's own list, not a copy, so a caller that edits it changes the state the
    /// checks maintain.
    /// </summary>
    public List<int> UpAndRedPointList
    {
        get
        {
            return m_UpAndRedPointList;
        }
    }

    /// <summary>
    /// Also returns the live list; the UI reads it after ET_ShowUpRedPoint or
    /// ET_RefreshTopLevelRedPointData to decide which top-left hints to draw.
    /// </summary>
    public List<int> OtherRedPointList
    {
        get
        {
            return m_OtherRedPointList;
        }
    }
    #endregion

    #region Check
    /// <summary>
    /// Runs every per-feature check in turn and fires ET_CheckAllTopLevelRedPoint only once at the
    /// end, after both lists hold their final state. Checks whose feature is not unlocked return
    /// early and leave their entries as they were. Several checks also fire
    /// ET_RefreshTopLevelRedPointData themselves, so one full pass fires that event many times.
    /// </summary>
    public void CheckUpAndRedPointData()
    {
        CheckRealmLevelUp();
        CheckEquipTunShi();
        CheckEquipRedPoint();
        CheckShenTong();
        CheckShenBing();
        CheckBlood();
        CheckXingHun();
        CheckCard();
        CheckLevelGift();
        CheckEquipExchange();
        CheckXunYang();
        CheckShouHun();
        CheckShenWen();
        CheckZhanZhen();
        CheckSuiCong();
        CheckWing();
        CheckGuild();
        CheckChangeEquip();
        // Runs after CheckShenBing. The two use the same god-weapon tables but write to different
        // lists: CheckShenBing updates the up-list entry, CheckShenBingRedPoint updates the
        // top-left entry.
        CheckShenBingRedPoint();
        CheckHeCheng();  

		CheckJuHun();
        CheckAvatar();
        CheckShenShou();
        CheckBenYuanRedPoint();
        CheckLingBaoRedPoint();
        CheckJieYuanRedPoint();
        CheckBlessingRed();
        CheckDiamondCuiLianRedPoint();

        // Fired after all checks so listeners see the combined result instead of each partial
        // update.
        CEventManager.Instance.FireEvent(EEventType.ET_CheckAllTopLevelRedPoint);
    }

    void CheckRole()
    {
    }

    /// <summary>
    /// Treats the list as a set: adding a value that is already there changes nothing.
    /// ET_ShowTopLeftRedPoint with true is still fired every time, even when the list did not
    /// change.
    /// </summary>
    public void AddUpAndRedPoint(EUpAndRedPointType eType)
    {
        int value = (int)eType;
        if (!m_UpAndRedPointList.Contains(value))
        {
            m_UpAndRedPointList.Add(value);
        }
        // Fired even when the value was already present, so listeners refresh on every call.
        CEventManager.Instance.FireEvent<bool>(EEventType.ET_ShowTopLeftRedPoint, true);
    }

    /// <summary>
    /// Removing a value that is not present is harmless. ET_ShowTopLeftRedPoint is fired with false
    /// on every call, whether or not an entry was removed.
    /// </summary>
    public void DelUpAndRedPoint(EUpAndRedPointType eType)
    {
        int value = (int)eType;
        if (m_UpAndRedPointList.Contains(value))
        {
            m_UpAndRedPointList.Remove(value);
        }
       CEventManager.Instance.FireEvent<bool>(EEventType.ET_ShowTopLeftRedPoint, false);
    }

    /// <summary>
    /// Same set-like add as AddUpAndRedPoint, but for the top-left list, and it fires
    /// ET_ShowUpRedPoint.
    /// </summary>
    public void AddOtherRedPoint(ETopLeftRedPointType eType)
    {
        int value = (int)eType;
        if (!m_OtherRedPointList.Contains(value))
        {
            m_OtherRedPointList.Add(value);
        }
        CEventManager.Instance.FireEvent<bool>(EEventType.ET_ShowUpRedPoint, true);
    }

    /// <summary>
    /// Removes the top-left value if present and fires ET_ShowUpRedPoint unconditionally, so
    /// listeners re-read the list after each call.
    /// </summary>
    public void DelOtherRedPoint(ETopLeftRedPointType eType)
    {
        int value = (int)eType;
        if (m_OtherRedPointList.Contains(value))
        {
            m_OtherRedPointList.Remove(value);
        }
        CEventManager.Instance.FireEvent<bool>(EEventType.ET_ShowUpRedPoint, true);
    }

    /// <summary>
    /// Has no condition: the HeCheng top-left hint is always removed, so every full pass clears it.
    /// </summary>
    public void CheckHeCheng()
    {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_HeCheng);
    }
    /// <summary>
    /// Skips everything until the Tujie function bit is unlocked. After that, one IsCanPromote
    /// result drives both the RED_POINT_REALM up-entry and, through ShowRealmRedPoint, the RealMax
    /// top-left entry.
    /// </summary>
    public void CheckRealmLevelUp()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenTujie))
        { return; }

        bool isCanPromote = GameManager.gameManager.PlayerDataPool.RealmData.IsCanPromote();

        if (isCanPromote)
        {
            AddUpAndRedPoint(Games.GlobeDefine.EUpAndRedPointType.RED_POINT_REALM);
        }
        else
        {
            DelUpAndRedPoint(Games.GlobeDefine.EUpAndRedPointType.RED_POINT_REALM);
        }

        // Reuses the event handler so the top-left entry and the refresh event follow the same
        // promote result as the up-list entry.
        ShowRealmRedPoint(isCanPromote);
    }

	/// <summary>
	/// Handles ET_ShowRealmRedPoint and is also called from CheckRealmLevelUp. It applies the same
	/// unlock gate itself, so an event fired before the function opens leaves the list unchanged.
	/// </summary>
	void ShowRealmRedPoint(bool isShow)
	{
		if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenTujie))
        { return; }

        if (isShow)
        {
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_RealMax);
        }
        else
        {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_RealMax);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);
    }

    /// <summary>
    /// isShowAchv comes from the event. The hint is shown if that flag is set, if achievement
    /// rewards remain, or if a new title exists. isCheckTitle is received but not read.
    /// </summary>
    void ShowRoleRedPoint(bool isShowAchv, bool isCheckTitle)
    {
        bool isOpenAchv  = !GameManager.gameManager.PlayerDataPool.HonorData.IsNoMoreAchvReward();
        bool isOpenTitle = GameManager.gameManager.PlayerDataPool.HonorData.IsHasNewTitle();

        if (isShowAchv || isOpenAchv || isOpenTitle)
        {
            AddOtherRedPoint(Games.GlobeDefine.ETopLeftRedPointType.TopLeftRed_Role);
        }
        else
        {
            DelOtherRedPoint(Games.GlobeDefine.ETopLeftRedPointType.TopLeftRed_Role);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);
    }

    /// <summary>
    /// Shows the ShenBingUp top-left hint when any god weapon can level up, by item count or by
    /// stored experience. It returns early with the list unchanged when the function is locked or
    /// no experience data has arrived yet.
    /// </summary>
    void CheckShenBingRedPoint()
    {
        bool bIsHaveCanLevelUp = false;
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenShenBing))
        { return; }


        // GodEngineryExp is indexed by ID - 1 below. An empty list means the data is not loaded,
        // and returning here avoids those index reads.
        if(GameManager.Instance.PlayerDataPool.GodEngineryExp.Count <= 0)
        {
            return;
        }

        Dictionary<int, Tab_GodWeaponBase> divineDict = DataInstance<Tab_GodWeaponBase>.Instance.GetData();
        if (divineDict != null)
        {
            foreach (var item in divineDict)
            {
                Tab_GodWeaponBase tabGodEngBase = item.Value as Tab_GodWeaponBase;
                // The experience check is inside the item loop, so it repeats once per item id.
                // The result is the same either way; only the number of lookups changes.
                for (int i = 0; i < tabGodEngBase.ItemIDList.Count; i++)
                {
                    // A weapon counts as upgradable by items when the player has at least 10 of
                    // any of its items and its level is below 600.
                    if (GameManager.Instance.PlayerDataPool.BackPack.GetItemCountByDataId(tabGodEngBase.ItemIDList[i]) >= 10 && GameManager.Instance.PlayerDataPool.GodEngineryLvl[tabGodEngBase.ID - 1] < 600)
                    {
                        bIsHaveCanLevelUp = true;
                    }

                    // The level row key is ID * 10000 + current level. For example, weapon 3 at
                    // level 45 reads row 30045.
                    int nKey = tabGodEngBase.ID * 10000 + GameManager.Instance.PlayerDataPool.GodEngineryLvl[tabGodEngBase.ID - 1];
                    Tab_GodWeaponLevel tabGodWeaponLevel = DataInstance<Tab_GodWeaponLevel>.Instance.GetDataById(nKey);

                    // A missing row, such as past the last level, skips this test. Otherwise
                    // enough stored experience for the current level's Exp also sets the flag.
                    if (tabGodWeaponLevel != null && tabGodWeaponLevel.Exp <= GameManager.Instance.PlayerDataPool.GodEngineryExp[tabGodEngBase.ID - 1])
                    {
                        bIsHaveCanLevelUp = true;
                    }
                }
            }
        }

        if (bIsHaveCanLevelUp)
        {
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_ShenBingUp);
        }
        else
        {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_ShenBingUp);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);

    }

    /// <summary>
    /// Sets the RED_POINT_LOOK up-hint when the bag holds a large total value of Aarg-class items
    /// or many spare equipment pieces of quality 3 or higher.
    /// </summary>
    public void CheckEquipTunShi()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenTunShi))
        { return; }

        List<CItem> itemList = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
        List<CItem> equipList = new List<CItem>();
        long nItemNum = 0;
        // Entries that are null or have no common item row are skipped, so a bag slot with no data
        // cannot throw here.
        for (int j = 0; j < itemList.Count; j++)
        {
            CItem cItemData = itemList[j];
            if (cItemData != null && cItemData.GetCommonItemTab != null)
            {
                if (cItemData.GetCommonItemTab.ClassID == (int)EM_ItemClassId.Aarg)
                {
                    // Adds UseParam times stack size. For example, 4 items with UseParam 5000 add
                    // 20000 toward the 60000 threshold. The product is formed in the table's
                    // numeric type before it is added to the long.
                    nItemNum += cItemData.GetCommonItemTab.UseParam * cItemData.ItemCount;
                }

                if (cItemData.IsEquipMent() && cItemData.GetQuality() >= 3)
                {
                    // Equipment whose MenPaiRequire is -1 is left out of the count.
                    if(cItemData.GetCommonItemTab.MenPaiRequire != -1)
                    {
                        equipList.Add(cItemData);
                    }
                }
            }
        }

        // Either condition is enough: total value of 60000 or more, or more than 30 qualifying
        // pieces. Exactly 30 pieces does not trigger it.
        if (nItemNum >= 60000 || equipList.Count > 30)
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_LOOK);
        }
        else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_LOOK);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);
    }

    /// <summary>
    /// Runs the equipment sub-checks and combines them into the stretch and Stone top-left hints
    /// and the XiLian up-hint. CheckEquipQH and CheckEquipGhostRedPoint also write their own
    /// up-list entries while being evaluated here.
    /// </summary>
    public void CheckEquipRedPoint()
    {
		bool bIsQH = CheckEquipQH();

		bool bIsInlayOpen = CheckInlayRedPoint();

        bool bIsSuiStone = CheckSuiStoneRedPoint();

        bool bIsXiLian = IsXiLianRedPoint();

        bool bIsItemGhost = CheckEquipGhostRedPoint();

        bool bIsZhuHun = CheckEquipZhuHun();

		// This first update leaves out inlay. The branch below recomputes stretch when diamond
		// level-up is locked, so with that function locked the value set here is replaced.
		if(bIsQH || bIsSuiStone || bIsXiLian || bIsItemGhost || bIsZhuHun)
        {
			AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_stretch);
		}else
        {
			DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_stretch);
		}

        // Before diamond level-up is open, inlay hints share the stretch mark with the hints
        // above. After it opens, inlay has its own Stone mark.
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenDiamondLvlUp))
        {
            // Adds bIsInlayOpen to the same expression, so an inlay hint alone is enough to light
            // stretch.
            if(bIsInlayOpen || bIsQH || bIsSuiStone || bIsXiLian || bIsItemGhost || bIsZhuHun)
            {
                AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_stretch);
            }else
            {
                DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_stretch);
            }            
        }
        else
        {
            // Only this branch touches TopLeftRed_Stone. While diamond level-up is locked, Stone
            // keeps whatever state it had.
            if(bIsInlayOpen)
            {
                AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_Stone);
            }else
            {
                DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_Stone);
            }            
        }

        // Fired before the XiLian up-entry is updated, so a listener on this event can see the old
        // RED_POINT_XILIAN state.
        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);

        if(bIsXiLian)
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_XILIAN);
        }
        else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_XILIAN);
        }
    }
    //套装石
    public bool CheckSuiStoneRedPoint()
    {
        // Returns false as soon as the suit function is locked, before any item or table is read.
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenSuit))
        { return false; }

        Dictionary<int, List<EquipSetStone>> dicStone = GameManager.Instance.PlayerDataPool.EquipSuitStoneData;

        List<CItem> list = GameManager.Instance.PlayerDataPool.EquipPack.GetList();
        for (int i = 0; i < list.Count; i++)
        {
            CItem cItem = list[i];
            // The equipped item's slot selects its suit-stone list. Slots without an entry in
            // EquipSuitStoneData are skipped.
            int nComponent = GameManager.Instance.PlayerDataPool.EquipPack.GetEquipComponetByGuId(cItem.ItemGuid);
            if (dicStone.ContainsKey(nComponent))
            {
                List<EquipSetStone> lstInlay = dicStone[nComponent];
                for (int j = 0; j < lstInlay.Count; j++)
                {
                    EquipSetStone StoneItemData = lstInlay[j];
                    // Stone position j inside the slot selects both the attribute row and the cost
                    // row. Both must exist for the position to be considered.
                    Tab_EquipSlotSetAttr tabEquipSlotSetAttr = GameManager.gameManager.EquipSetStoneManager.GetEquipSlotSetAttrByComonentAndIndex(nComponent, j);
                    Tab_EquipSlotSetCost tabEquipSlotSetCost = GameManager.gameManager.EquipSetStoneManager.GetEquipSlotSetCost(nComponent, j);
                    if (tabEquipSlotSetAttr != null && tabEquipSlotSetCost != null)
                    {
                        // Level 15 and above is never offered. Below that, the current level
                        // indexes the cost lists, so level 4 reads element 4 of each list.
                        if (StoneItemData.Level< 15)
                        {
						    int nStoneId = tabEquipSlotSetAttr.ItemID;
                            int nMoneyId = 103200101; 

                            // The first list is compared with the stone count and the second with
                            // the count of the fixed item id read below.
                            int nFirstCost = tabEquipSlotSetCost.ItemFirstLevelList[StoneItemData.Level];
						    int nSecondCost = tabEquipSlotSetCost.ItemSecondLevelList[StoneItemData.Level];


						    int nStoneCount = GameManager.Instance.PlayerDataPool.BackPack.GetItemCountByDataId(nStoneId);

                            int nMoneyCount = GameManager.Instance.PlayerDataPool.BackPack.GetItemCountByDataId(nMoneyId);
						    // Position 0 needs only the two amounts. Every later position also
						    // needs character level 300 or more. The first affordable position
						    // ends the search with true.
						    if (j == 0)
						    {
                            
							    if (nStoneCount >= nFirstCost && nMoneyCount>= nSecondCost)
							    {
								    return true;
							    }
						    }
						    else
						    {
							    if (GameManager.gameManager.PlayerDataPool.AttrData.Level >= 300 && nStoneCount >= nFirstCost && nMoneyCount >= nSecondCost)
							    {
								    return true;
							    }
						    }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Shows RED_POINT_CHANGE when any equipment in the bag beats what is worn in the same slot, as
    /// judged by IsBetterThenEquiped. No unlock bit is checked.
    /// </summary>
    public void CheckChangeEquip()
    {
        {
            List<CItem> cItemList = GameManager.gameManager.PlayerDataPool.BackPack.GetList();
            List<CItem> equipItemList = new List<CItem>();
            int nCount;

            for (int i = 0; i < cItemList.Count; i++)
            {
                CItem cItem = cItemList[i];
                // Reads GetCommonItemTab without a null test, unlike CheckEquipTunShi, so each bag
                // item is expected to have a common item row here.
                if (cItem.GetCommonItemTab.ClassID == (int)EM_ItemClassId.EquipMent)
                {
                    equipItemList.Add(cItem);
                }
            }
            nCount = 0;
            // The loop only counts matches, so nCount > 0 means at least one better candidate.
            // Stopping at the first match would give the same result.
            for (int j = 0; j < equipItemList.Count; j++)
            {
                if (IsBetterThenEquiped(equipItemList[j]))
                {
                    nCount++;
                }
            }
            if (nCount > 0)
            {
                AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_CHANGE);
            }
            else
            {
                DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_CHANGE);
            }
        }
    }

    /// <summary>
    /// Compares a bag item with every worn item that has the same EquipAttr Component. It returns
    /// true on the first worn piece it beats. Items without an EquipAttr row, or with no worn piece
    /// in that component, return false.
    /// </summary>
    public static bool IsBetterThenEquiped(CItem vItem)
    {
        bool bBetter = false;
        List<CItem> equipList = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();

        Tab_EquipAttr tabVItem = DataInstance<Tab_EquipAttr>.Instance.GetDataById(vItem.ItemId);
        if (tabVItem != null)
        {
            for (int i = 0; i < equipList.Count; i++)
            {
                Tab_EquipAttr tabCheck = DataInstance<Tab_EquipAttr>.Instance.GetDataById(equipList[i].ItemId);
                if (tabCheck != null)
                {
                    if (tabVItem.Component == tabCheck.Component)
                    {
                        // Guardian-slot (ShouHu_ON) items are never reported. A candidate must be
                        // equippable now and have strictly higher combat value; equal value does
                        // not count.
                        if (tabVItem.Component != (int)EM_EquipComponent.ShouHu_ON
                            && CanEquipItem(vItem) && (vItem.GetCombatValue() > equipList[i].GetCombatValue()))
                        { 
                            bBetter = true;
                            break;
                        }
                    }
                }
            }
        }

        return bBetter;
    }
    /// <summary>
    /// Checks, in order, that the item is still in the bag, has a common item row, matches the job
    /// group, passes IsFitMenPai, and fits the realm and level ranges. The first failed test
    /// returns false.
    /// </summary>
    static bool CanEquipItem(CItem item)
    {
        if (!GameManager.gameManager.PlayerDataPool.BackPack.GetList().Contains(item))
            return false;
        Tab_CommonItem tabCommonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(item.ItemId);
        if (tabCommonItem == null)
            return false;
        int nMenPaiId = GameManager.gameManager.PlayerDataPool.ChangeJobId;
        // A requirement of 0 or less skips the job-group test.
        if (tabCommonItem.MenPaiRequire > 0)
        {
            // Integer division by 10 compares job groups, not exact ids. For example, jobs 31 and
            // 35 both give 3 and pass, while 31 and 41 fail.
            if (nMenPaiId / 10 != tabCommonItem.MenPaiRequire / 10)
                return false;
        }
        // Whatever the table lookups inside this block find, a failed IsFitMenPai always ends in
        // false.
        if (!EquipUtils.IsFitMenPai(tabCommonItem.MenPaiRequire))
        {
            Tab_ChangeJobBase tabMingGe = DataInstance<Tab_ChangeJobBase>.Instance.GetDataById(tabCommonItem.MenPaiRequire);
            if (tabMingGe != null)
            {
                Tab_MissionBase tabMission = DataInstance<Tab_MissionBase>.Instance.GetDataById(tabMingGe.OpenMissionID);
                if (tabMission != null)
                {
                    Tab_MissionLimit tabLimit = DataInstance<Tab_MissionLimit>.Instance.GetDataById(tabMission.LimitID);
                }
            }
            return false;
        }
        int nRealmLvl = (int)GameManager.gameManager.PlayerDataPool.RealmData.BigLevel;
        // Both realm bounds are inclusive. For example, MinAdvRequire 2 and MaxAdvRequire 4 accept
        // big levels 2, 3 and 4.
        if (nRealmLvl < tabCommonItem.MinAdvRequire || nRealmLvl > tabCommonItem.MaxAdvRequire)
            return false;
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < tabCommonItem.MinLevelRequire
            || GameManager.gameManager.PlayerDataPool.AttrData.Level > tabCommonItem.MaxLevelRequire)
            return false;
        // An item with a common row but no EquipAttr row is not equippable here, even when every
        // earlier test passed.
        if (DataInstance<Tab_EquipAttr>.Instance.GetDataById(item.ItemId) == null)
            return false;
        return true;
    }



    /// <summary>
    /// Returns false while inlay is locked. Otherwise the answer comes from
    /// InlayData.CheckShowHints, and no list is changed.
    /// </summary>
    public bool CheckInlayRedPoint()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenInlay))
        { return false; }

        return GameManager.gameManager.PlayerDataPool.InlayData.CheckShowHints();
    }
	/// <summary>
	/// Lets code outside this class set or clear RED_POINT_INLAY directly; nothing in this class
	/// calls it.
	/// </summary>
	public void AddOrDelDiamondRedPoint(bool bIsAdd)
	{
		if (bIsAdd)
		{
			AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_INLAY);
		}else
		{
			DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_INLAY);
		}
	}
   
    /// <summary>
    /// Updates RED_POINT_EQUIP and returns the same bool, so CheckEquipRedPoint can reuse the
    /// result. When the function is locked it returns false and leaves the up-entry unchanged.
    /// </summary>
    public bool CheckEquipQH()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenQH))
        { return false; }

		bool bFind = false;
		long nMoneyNum = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType((int)EMoneyType.MT_Coin);
        // The coin floor is max(1,000,000, (level - 50) * 20000). At level 80 the formula gives
        // 600,000, so the floor stays 1,000,000. At level 120 it is 1,400,000. With too few coins
        // no slot is checked and the hint is removed.
        if (nMoneyNum >= Mathf.Max(1000000, (GameManager.gameManager.PlayerDataPool.AttrData.Level - 50) * 20000))
        {
            // The component index runs over the length of EquipStrengthenLvl, and empty slots are
            // skipped.
            for (int i = 0; i < GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl.Count; i++)
            {
                CItem cItem = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(i); if (cItem == null)
                {
                    continue;
                }
                Tab_EquipAttr tabEquipAttr = DataInstance<Tab_EquipAttr>.Instance.GetDataById(cItem.ItemId);
                // Strengthen rows are keyed component * 1000 + current strengthen level. For
                // example, component 2 at level 17 reads row 2017.
                Tab_EquipSlotStrengthen tabEquipSlotStrengthen = DataInstance<Tab_EquipSlotStrengthen>.Instance.GetDataById(i * 1000 + GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl[i]);
                Tab_CommonItem tabCommon = DataInstance<Tab_CommonItem>.Instance.GetDataById(cItem.ItemId);

                if(tabEquipAttr == null)
                {
                    continue;
                }

                if(tabEquipSlotStrengthen == null)
                {
                    continue;
                }

                if(tabCommon == null)
                {
                    continue;
                }

                // Items below quality 5 use the row's LowEquipNeedLevel; higher qualities use
                // HighEquipNeedLevel. The first worn item whose JieLvl reaches its threshold sets
                // the hint.
                if (tabCommon.Quality < 5)
                {
                    if (tabEquipAttr.JieLvl<tabEquipSlotStrengthen.LowEquipNeedLevel)
                    {
                        continue;
                    }

                    bFind = true;
                    break;
                }
                else
                {
                    if (tabEquipAttr.JieLvl < tabEquipSlotStrengthen.HighEquipNeedLevel)
                    {
                        continue;
                    }

                    bFind = true;
                    break;
                }
            }
        }

        if (bFind)
        {
            AddUpAndRedPoint(Games.GlobeDefine.EUpAndRedPointType.RED_POINT_EQUIP);
        }
        else
        {
            DelUpAndRedPoint(Games.GlobeDefine.EUpAndRedPointType.RED_POINT_EQUIP);
        }

        return bFind;
    }

    /// <summary>
    /// Handles ET_RefreshSkillData and is called from CheckUpAndRedPointData. Either of the blood
    /// data's level-up or mix results lights the Blood top-left hint.
    /// </summary>
    public void CheckBlood()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenXueMai))
        { return; }

        bool bIsCanLevelUp = GameManager.gameManager.PlayerDataPool.BloodData.JudgeLevelUpRedPoint();
        bool bIsCanMix = GameManager.gameManager.PlayerDataPool.BloodData.JudgeMixRedPoint();

        if(bIsCanLevelUp || bIsCanMix)
        {
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_Blood);
        }
        else
        {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_Blood);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);
    }

    /// <summary>
    /// Handles ET_RefreshXingHunData. All four XingHun sub-checks are evaluated before the Or, so
    /// each one runs on every call.
    /// </summary>
    public void CheckXingHun()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenXingHun))
        { return; }

        bool bIsCanLevelUp = GameManager.gameManager.PlayerDataPool.XingHunData.JudgeLevelUpRedPoint();
        bool bIsCanHuanHua = GameManager.gameManager.PlayerDataPool.XingHunData.CheckHuanHuaRedPoint();
        bool bIsCanZhuanJing = GameManager.gameManager.PlayerDataPool.XingHunData.CheckZhuanJingRedPoint();
        bool bIsCanTeZhi = GameManager.gameManager.PlayerDataPool.XingHunData.CheckTeZhiRedPoint();

        if (bIsCanLevelUp || bIsCanHuanHua || bIsCanZhuanJing || bIsCanTeZhi)
        {
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_XingHun);
        }
        else
        {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_XingHun);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);
    }

    /// <summary>
    /// Updates two up-list entries, LEVELUP and YINGSHIBIAOYANG, and the JING top-left hint, which
    /// also takes star-sky and TianFu results into account.
    /// </summary>
    public void CheckShenTong()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenJingLing))
        { return; }

        bool isCanLevelUp = false;
        // The loop bound is Count - 1, so the last MenPaiSkills entry is never passed to
        // ShenTongPanelHaveRedPoint. Entries of -1 are skipped.
        for (int i = 0; i < GameManager.gameManager.PlayerDataPool.MenPaiSkills.Count - 1; i++)
        {
            int nSkillMenPaiId = GameManager.gameManager.PlayerDataPool.MenPaiSkills[i];
            if (nSkillMenPaiId == -1)
                continue;

            if (GameManager.gameManager.PlayerDataPool.SkillRedPointManager.ShenTongPanelHaveRedPoint(nSkillMenPaiId))
            {
                isCanLevelUp = true;
                break;
            }
        }

        bool isCanStarLevelUp = GameManager.gameManager.PlayerDataPool.StarSoulData.CanShowStarSkyRedPoint();

        if (isCanLevelUp)
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_LEVELUP);
        }
        else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_LEVELUP);
        }

        bool isCanTianFuLevelUp = GameManager.gameManager.PlayerDataPool.TianFuData.CanAnyLevelUp();

        // YINGSHIBIAOYANG follows CanShowCombatUpBtn alone and does not depend on the skill loop.
        if(GameManager.gameManager.PlayerDataPool.TianFuData.CanShowCombatUpBtn())
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_YINGSHIBIAOYANG);
        }
        else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_YINGSHIBIAOYANG);
        }

        // The top-left JING hint combines skill, star-sky and TianFu results, while the LEVELUP
        // up-entry above reflects only the skill loop.
        if (isCanLevelUp || isCanStarLevelUp || isCanTianFuLevelUp)
        {
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_JING);
        }
        else
        {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_JING);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);
    }

    /// <summary>
    /// Shows the Cards top-left hint from CardGameData.CheckCardBtnHint once the card function is
    /// unlocked.
    /// </summary>
    public void CheckCard()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenCard))
        { return; }

        if (GameManager.gameManager.PlayerDataPool.CardGameData.CheckCardBtnHint())
        {
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_Cards);
        }
        else
        {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_Cards);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);
    }

    /// <summary>
    /// Sets RED_POINT_SHENBINGLVLUP when any god weapon below level 600 has at least 10 of one of
    /// its items. Unlike CheckShenBingRedPoint, it does not check experience.
    /// </summary>
    public void CheckShenBing()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenShenBing))
        { return; }

        bool bIsHaveCanLevelUp = false;
        Dictionary<int, Tab_GodWeaponBase> divineDict = DataInstance<Tab_GodWeaponBase>.Instance.GetData();

        if (divineDict != null)
        {
            foreach (var item in divineDict)
            {
                Tab_GodWeaponBase tabGodEngBase = item.Value as Tab_GodWeaponBase;

                // An empty level list returns from the method, not just the loop, so the up-entry
                // keeps its previous state until level data exists.
                if (GameManager.gameManager.PlayerDataPool.GodEngineryLvl.Count == 0)
                {
                    return;
                }

                // Levels are stored at ID - 1, and a weapon at level 600 or higher is skipped.
                if(GameManager.gameManager.PlayerDataPool.GodEngineryLvl[tabGodEngBase.ID - 1] >= 600)
                {
                    continue;
                }

                for (int i = 0; i < tabGodEngBase.ItemIDList.Count; i++)
                {
                    if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabGodEngBase.ItemIDList[i]) >= 10)
                    {
                        bIsHaveCanLevelUp = true;
                        break;
                    }
                }
            }
        }

        if (bIsHaveCanLevelUp)
        {    
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_SHENBINGLVLUP);
        }
        else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_SHENBINGLVLUP);
        }
    }

    /// <summary>
    /// Lights RED_POINT_ACTIVITY if any level-up gift can be claimed and returns the same result.
    /// The gift's position i in the filtered list is used both as the claim-limit index and as the
    /// flag index in Md_LevelUpGiftFlag.
    /// </summary>
    public bool CheckLevelGift()
    {
        bool bFind = false;
        List<Tab_OperationActivityGift> lstGift = GetCommonGiftList((int)EHyperActivityType.LevelUpGift);
        for (int i = 0; i < lstGift.Count; i++)
        {
            // NumLimit -1 means no claim cap. Otherwise the count from GetLvlGiftLimit(i) must
            // still be below NumLimit.
            if (lstGift[i].NumLimit == -1 || GameManager.gameManager.PlayerDataPool.GetLvlGiftLimit(i) < lstGift[i].NumLimit)
            {
                // A gift is claimable when its flag is clear and the character level is at least
                // Param. For example, Param 60 becomes claimable at level 60.
                if (!BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_LevelUpGiftFlag), i)
                    && lstGift[i].Param <= GameManager.gameManager.PlayerDataPool.AttrData.Level)
                {
                    bFind = true;
                    break;
                }
            }
        }

        if (bFind)
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_ACTIVITY);
        }
        else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_ACTIVITY);
        }

        return bFind;
    }
    /// <summary>
    /// Returns a new list of every gift row whose Type equals nGiftType, in the table dictionary's
    /// enumeration order. That order sets the index i used by CheckLevelGift.
    /// </summary>
    private List<Tab_OperationActivityGift> GetCommonGiftList(int nGiftType)
    {
        List<Tab_OperationActivityGift> lstGift = new List<Tab_OperationActivityGift>();
        foreach (var item in DataInstance<Tab_OperationActivityGift>.Instance.GetData())
        {
            Tab_OperationActivityGift tabData = item.Value;
            if (nGiftType == tabData.Type)
            {
                lstGift.Add(tabData);
            }
        }
        return lstGift;
    }
    /// <summary>
    /// The sign-in mission value divided by 100 is compared with TimeCheckHelp's value for the same
    /// input. When they are equal it returns false; any difference means the hint shows.
    /// </summary>
    public bool CheckSignRedPoint()
    {
        int nNumCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_SignIn) / 100;
        if (nNumCount == TimeCheckHelp.CheckRefreshTime(nNumCount, ERefreshType.MonthForEnd))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Walks the ShenQiRenZhu classes in table order and returns true if a goal in a class can be
    /// claimed or a class's goals are all recorded done. The loop evaluates a class and moves on
    /// only while the previous class's reward artifact is activated.
    /// </summary>
    public bool CheckShenQiRenZhu()
    {
        bool bCanActive = false;

        IEnumerator iEnumer = DataInstance<Tab_ShenQiRenZhuClass>.Instance.GetData().GetEnumerator();

        Tab_ShenQiRenZhuClass preClass = null;

        while (iEnumer.MoveNext())
        {
            KeyValuePair<int, Tab_ShenQiRenZhuClass> element = (KeyValuePair<int, Tab_ShenQiRenZhuClass>)(iEnumer.Current);

            // Checked before preClass is replaced, so the first class whose reward is not active
            // is still evaluated. The loop then stops at the next element.
            if (preClass != null && !GameManager.gameManager.PlayerDataPool.ArtifactData.IsArtifactActivated(preClass.RewardId))
            {
                break;
            }

            preClass = element.Value;

            if (preClass != null)
            {
                int nTotalCount = 0;
                int nFinishCount = 0;

                // A -1 entry ends the class's type list, and ids with no type row are not counted.
                for (int i = 0; i < preClass.TypeIdList.Count; i++)
                {
                    if (preClass.TypeIdList[i] == -1)
                        break;

                    Tab_ShenQiRenZhuType tabRenZhuType = DataInstance<Tab_ShenQiRenZhuType>.Instance.GetDataById(preClass.TypeIdList[i]);

                    if (tabRenZhuType != null)
                    {
                        nTotalCount++;

                        if (!GameManager.gameManager.PlayerDataPool.ArtifactData.IsArtifactActivated(preClass.RewardId))
                        {
                            // Each goal's done flag lives in mission data Md_ShenQi_RenZhu_First +
                            // ID / 100 - 1, at index ID % 10. For example, type 203 reads mission
                            // data First + 1, flag 3.
                            if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_ShenQi_RenZhu_First + tabRenZhuType.ID / 100 - 1), tabRenZhuType.ID % 10))
                            {
                                nFinishCount++;
                            }
                            else
                            {

                                int nType = tabRenZhuType.GoalType;
                                // Inside this switch, continue moves to the next type id without
                                // setting bCanActive. Only goals that reach their break set it.
                                switch (nType)
                                {
                                    case 1:
                                        // Goal type 1 compares RealPMDefence with GoalNum.
                                        if (GameManager.gameManager.PlayerDataPool.AttrData.RealPMDefence < tabRenZhuType.GoalNum)
                                            continue;
                                        bCanActive = true;
                                        break;
                                    case 2:
                                        {
                                            CItem cItem = GameManager.Instance.PlayerDataPool.EquipPack.GetEquipedItemByComponent(tabRenZhuType.GoalNum);
                                            if (cItem == null)
                                            {
                                                continue;
                                            }

                                            Tab_CommonItem tabCommon = DataInstance<Tab_CommonItem>.Instance.GetDataById(cItem.ItemId);

                                            Tab_EquipAttr tabEquipAttr = DataInstance<Tab_EquipAttr>.Instance.GetDataById(cItem.ItemId);

                                            if (tabCommon == null || tabEquipAttr == null)
                                            {
                                                continue;
                                            }
                                            // The worn item passes when it has at least 1 star and
                                            // either quality 3 or higher with JieLvl 5 or higher,
                                            // or quality 4 or higher with JieLvl 4 or higher.
                                            if ((cItem.StartCount < 1 || tabCommon.Quality < 3 || tabEquipAttr.JieLvl < 5) &&
                                                (cItem.StartCount < 1 || tabCommon.Quality < 4 || tabEquipAttr.JieLvl < 4))
                                            {
                                                continue;
                                            }
                                        }
                                        bCanActive = true;

                                        break;

                                    case 3:
                                        if (GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipStarCount() < tabRenZhuType.GoalNum)
                                            continue;
                                        bCanActive = true;
                                        break;
                                    case 4:
                                        {
                                            int AddNum = 0;
                                            // Counts, over components 0 to 9, the inlaid suit
                                            // stones whose Id equals Param. The count carries
                                            // across components and sets bCanActive once it
                                            // reaches GoalNum.
                                            for (int k = 0; k < 10; k++)
                                            {
                                                List<EquipSetStone> lstInlay = GameManager.gameManager.PlayerDataPool.GetEquipSuitStone(k);
                                                for (int j = 0; j < lstInlay.Count; j++)
                                                {
                                                    if (lstInlay[j].Id == tabRenZhuType.Param)
                                                    {
                                                        AddNum++;
                                                    }
                                                }

                                                if (AddNum >= tabRenZhuType.GoalNum)
                                                {
                                                    bCanActive = true;
                                                }

                                            }
                                        }

                                        break;
                                    default:
                                        continue;
                                }
                            }
                        }
                    }
                }

                // Equal counts mean every counted goal was recorded done. A class with no counted
                // types gives 0 == 0 and also sets bCanActive. Once the reward is active, finish
                // counts are not increased, so this only holds for a class with no counted types.
                if (nTotalCount == nFinishCount)
                {
                    bCanActive = true;
                }
            }
        }


        return bCanActive;
    }

    /// <summary>
    /// Besides answering, this writes PlayerDataPool.LoginTime when the stored login day differs
    /// from the server day. Calling it therefore changes the baseline used in the elapsed-time
    /// calculation below.
    /// </summary>
    public bool CheckOnLineRedPoint()
    {
        // Times are kept in milliseconds; multiplying by 10000 turns them into DateTime ticks of
        // 100 ns each.
        DateTime lastLoginTime = new DateTime(GameManager.gameManager.PlayerDataPool.LoginTime * 10000);
        DateTime curServerTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);

        // Resetting LoginTime here makes elapsed time count only from the start of the current
        // day's session.
        if (lastLoginTime.Year != curServerTime.Year || lastLoginTime.Month != curServerTime.Month || lastLoginTime.Day != curServerTime.Day)
        {
            GameManager.gameManager.PlayerDataPool.LoginTime = ServerTimeHelper.CurServerTime;
        }


        bool bCanActive = false;

        Tab_OperationActivityList tabOperActivityList = DataInstance<Tab_OperationActivityList>.Instance.GetDataById((int)EActivityID.OnLineTimeGift);

        // Online seconds are the stored mission value plus (server time - login time) / 1000. For
        // example, 300 stored plus 120,000 ms elapsed gives 420.
        int nCurOL = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_OnLineGiftTime) + (int)((ServerTimeHelper.CurServerTime - GameManager.gameManager.PlayerDataPool.LoginTime)/1000);

        int nPreParam = 0;
        // Thresholds add up: gift i opens at its own Param plus the Params of all earlier gifts.
        // With Params 60, 120 and 300, the gifts open at 60, 180 and 480 seconds, and any open
        // gift whose Md_OnLineGiftTag flag is clear returns true.
        for (int i = 0; i < tabOperActivityList.RewardTime; i++)
        {
            Tab_OperationActivityGift tabOPerActivityGift = DataInstance<Tab_OperationActivityGift>.Instance.GetDataById((int)EOperationActivityId.OnLineTimeGiftStart + i);

            if (tabOPerActivityGift != null)
            {
                if (i != 0)
                {
                    // Reads the previous gift row without a null check, so the gift ids from
                    // OnLineTimeGiftStart onward are expected to be contiguous rows.
                    nPreParam += DataInstance<Tab_OperationActivityGift>.Instance.GetDataById((int)EOperationActivityId.OnLineTimeGiftStart + i - 1).Param;
                }

                if (!BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_OnLineGiftTag), i) && tabOPerActivityGift.Param+nPreParam <= nCurOL)
                {
                    bCanActive = true;
                }
            }
        }

        return bCanActive;
    }

    /// <summary>
    /// Shortcut for reading one mission data value by enum id, used by CheckOppoRedPoint.
    /// </summary>
    static int GetMissionMD(EMissionDataId eMissionDataId)
    {
        return GameManager.gameManager.MissionManager.Missions.GetMissionDataById(eMissionDataId);
    }

    /// <summary>
    /// True if the worn guardian item, or any guardian in the bag, has at least two hours of active
    /// time left (2 * 60 * 60 * 1000 ms).
    /// </summary>
    bool GetShouHuStage()
    {
        CItem cItem = GameManager.Instance.PlayerDataPool.EquipPack.GetEquipedItemByComponent((int)EM_EquipComponent.ShouHu_ON);
        if (cItem != null)
        {
            // ActiveTime and server time are both in milliseconds, so the difference must be at
            // least 7,200,000 to count.
            if (cItem.ActiveTime - ServerTimeHelper.CurServerTime >= 2 * 60 * 60 * 1000)
            {
                return true;
            }
        }
        // Checked only when the worn guardian does not already qualify, so a worn item that
        // returns true first skips the bag scan.
        List<CItem> lstCItem = GameManager.Instance.PlayerDataPool.BackPack.GetEquipedListByComponent((int)EM_EquipComponent.ShouHu_ON);
        for (int i = 0; i < lstCItem.Count; i++)
        {
            if (lstCItem[i] != null)
            {
                if (lstCItem[i].ActiveTime - ServerTimeHelper.CurServerTime >= 2 * 60 * 60 * 1000)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Maps one ShenWangLiLian goal to COMPLETED or UNCOMPLETED. Unknown goal types fall through to
    /// COMPLETED, so a row with an unlisted GoalType always counts as done.
    /// </summary>
    public int GetShenWangLiLianStage(int GoalType, int GoalNum)
    {
        switch (GoalType)
        {
            case 1:
                {
                    if (GameManager.gameManager.PlayerDataPool.AttrData.Level < GoalNum)
                    {
                        return (int)EM_ShenWangLiLianStage.UNCOMPLETED;
                    }
                    break;
                }
            case 2:
                {
                    if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_HaveVipExper) <= 0)
                    {
                        return (int)EM_ShenWangLiLianStage.UNCOMPLETED;
                    }
                    break;
                }
            case 3:
                {
                    if (!GetShouHuStage())
                    {
                        return (int)EM_ShenWangLiLianStage.UNCOMPLETED;
                    }
                    break;
                }
            case 4:
                {
                    // Md_BeginCharge holds a date as two-digit year, month and day digits. The
                    // year is read as 2000 plus the first part.
                    int MdTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_BeginCharge);
                    DateTime ServerTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
                    int nServerData = ServerTime.Year % 100 * 10000 + ServerTime.Month * 100 + ServerTime.Day;
                    DateTime.DaysInMonth(nServerData / 10000 + 2000, (nServerData / 100) % 100);
                    // With no recorded start (0), the year-1 default makes the day gap far above
                    // 30, so the goal is UNCOMPLETED.
                    DateTime firstDate = new DateTime(1, 1, 1);
                    if (MdTime != 0)
                    {
                        firstDate = new DateTime(MdTime / 10000 + 2000, (MdTime / 100) % 100, MdTime % 100);
                    }
                    // The whole-day count is truncated, so a gap of 30.9 days still counts as 30
                    // and passes.
                    if ((int)(ServerTime - firstDate).TotalDays > 30)
                    {
                        return (int)EM_ShenWangLiLianStage.UNCOMPLETED;
                    }
                    break;
                }
            case 5:
                {
                    if (GameManager.gameManager.PlayerDataPool.VipLvl < 4)
                    {
                        return (int)EM_ShenWangLiLianStage.UNCOMPLETED;
                    }
                    break;
                }
            case 6:
                {
                    // A Lv1 investment type is rejected even when IsHaveVIPInvest is true.
                    if (GameManager.gameManager.PlayerDataPool.VIPInvestData.VIPInvestType == (int)EVIPInvestType.EVIT_Lv1)
                    {
                        return (int)EM_ShenWangLiLianStage.UNCOMPLETED;
                    }
                    if (!GameManager.gameManager.PlayerDataPool.VIPInvestData.IsHaveVIPInvest())
                    {
                        return (int)EM_ShenWangLiLianStage.UNCOMPLETED;
                    }
                    break;
                }
            default:
                break;
        }
        return (int)EM_ShenWangLiLianStage.COMPLETED;
    }

    /// <summary>
    /// Returns true as soon as any unrewarded goal is COMPLETED. Otherwise, once the SW_TAB30
    /// artifact is active it returns false; before that, it returns true only when every row is
    /// already rewarded.
    /// </summary>
    public bool CheckShenWangLiLian()
    {
        int nTotalCount = 0;
        int nAlreadyCount = 0;

        IEnumerator iter = DataInstance<Tab_ShenWangLiLian>.Instance.GetData().GetEnumerator();
        while (iter.MoveNext())
        {
            Tab_ShenWangLiLian TabShenWangLiLian = ((KeyValuePair<int, Tab_ShenWangLiLian>)iter.Current).Value;
            if (TabShenWangLiLian != null)
            {
                nTotalCount++;
                int nState = (int)EM_ShenWangLiLianStage.UNCOMPLETED;

                // Flag index is the row ID in Md_ShenWang; a set flag means already rewarded, and
                // that row never triggers the early return.
                if (BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_ShenWang), TabShenWangLiLian.ID))
                {
                    nAlreadyCount++;
                    nState = (int)EM_ShenWangLiLianStage.ALREADYREWARDS;
                }
                else
                {
                    nState = GetShenWangLiLianStage(TabShenWangLiLian.GoalType, TabShenWangLiLian.GoalNum);
                }

                if (nState == (int)EM_ShenWangLiLianStage.COMPLETED)//可领取
                {
                    return true;
                }
            }
        }

        if (GameManager.gameManager.PlayerDataPool.ArtifactData.IsArtifactActivated((int)EMissionDataId.SW_TAB30))
            return false;

        // With rows present, <= means all were rewarded. An empty table gives 0 <= 0 and also
        // returns true.
        if (nTotalCount <= nAlreadyCount)
        {
            return true;
        }
        else {
            return false;
        }
    }

    /// <summary>
    /// Combines three claim states. The daily one is considered only when the channel check passes;
    /// the weekly and monthly ones are always considered.
    /// </summary>
    public bool CheckOppoRedPoint()
    {
        bool DayGetBon = false;
        bool WeekGetBon = false;
        bool MonthGetBon = false;
        if (ChanConnector.IsFromOppoGameCenter())
        {
            int nNumCount = GetMissionMD(EMissionDataId.Md_Oppo_DayGet);
            if (nNumCount == TimeCheckHelp.CheckRefreshTime(nNumCount, ERefreshType.MonthForEnd))
            {
                DayGetBon = false;
            }
            else
            { 
                DayGetBon = true;
            }
        }

        DateTime ServerTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        // DayOfWeek gives Sunday as 0, which is remapped to 7 so that Monday to Sunday use flags 0
        // to 6 after the - 1.
        int nToday = (int)ServerTime.DayOfWeek;
        if (nToday == 0) nToday = 7;
        WeekGetBon = !BitOperator.GetBitFlag(GetMissionMD(EMissionDataId.Md_Oppo_WeekGet),nToday - 1);

        // Same comparison as the daily check but with the DayForSixForClock refresh type; a
        // mismatch means something is claimable.
        int nGetMonth = GetMissionMD(EMissionDataId.Md_Oppo_MonthGet);
        if (nGetMonth == TimeCheckHelp.CheckRefreshTime(nGetMonth, ERefreshType.DayForSixForClock))
        {
            MonthGetBon = false;
        }
        else
        {
            MonthGetBon = true;
        }
        return DayGetBon || WeekGetBon || MonthGetBon;
    }

    /// <summary>
    /// Only while the collect activity is open. Rows are copied into a list in enumeration order,
    /// and the method returns true for the first row from index 2 onward whose listed items are all
    /// in the bag in the shown amounts.
    /// </summary>
    public bool CheckKaiFuJiZiRedPoint()
    {
        if (IsOpenCollect())
        {
            IEnumerator iter = DataInstance<Tab_CollectActivity>.Instance.GetData().GetEnumerator();
            List<Tab_CollectActivity> CollectList = new List<Tab_CollectActivity>();
            while (iter.MoveNext())
            {
                CollectList.Add(((KeyValuePair<int, Tab_CollectActivity>)iter.Current).Value);
            }
            bool bIsCanGet = true;
            if (CollectList.Count > 0)
            {
                // Starts at index 2, so the first two rows of the table are never tested.
                for (int i = 2; i < CollectList.Count; i++)
                {
                    bIsCanGet = true;
                    for (int j = 0; j < CollectList[i].ShowItemIDList.Count; j++)
                    {
                        // Id -1 marks an unused slot and is ignored. Any other item below its
                        // ShowItemNumList amount disqualifies the row.
                        if (CollectList[i].ShowItemIDList[j] != -1 && GameManager.Instance.PlayerDataPool.BackPack.GetItemCountByDataId(CollectList[i].ShowItemIDList[j]) < CollectList[i].ShowItemNumList[j])
                        {
                            bIsCanGet = false;
                            break;
                        }
                    }
                    if (bIsCanGet)
                    {
                        return true;
                    }
                }
            }

        }
        return false;
    }

    /// <summary>
    /// CollectActivityEnd is passed to DateTime directly as ticks, while server time is converted
    /// from milliseconds. A value of 0 or less means no activity. The end instant itself still
    /// counts as open.
    /// </summary>
    public bool IsOpenCollect()
    {
        long endTime = GameManager.gameManager.PlayerDataPool.CollectActivityEnd;
        if (endTime > 0)
        {
            DateTime endDateTime = new DateTime(endTime);
            DateTime curServerTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
            if (curServerTime <= endDateTime)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Sets RED_POINT_EXCHANGE when the bag holds enough of the exchange item for the recommended
    /// tier, or for any shop entry that improves a worn slot. It returns with the entry unchanged
    /// when the shop table is empty.
    /// </summary>
    public void CheckEquipExchange()
    {
        bool isCanQH = false;

        int nItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105500000);

        int nCount = 0;
        int nRecommendJie = -1;
        // Fills the highest qualifying JieLvl and its cost; nCount stays 0 when nothing qualifies.
        GetRecommendMaxJie(ref nRecommendJie, ref nCount);

        // Needs five times the recommended cost. For example, ConsumNum 20 needs 100 items. nCount
        // 0 is excluded so an empty recommendation cannot pass with 0 items.
        if (nItemCount >= nCount * 5 && nCount != 0)
        {
            isCanQH = true;
        }
        else
        {
            Dictionary<int, Tab_CopySceneShop> mDictCopyScene = DataInstance<Tab_CopySceneShop>.Instance.GetData();
            // Returning here skips both Add and Del, so the previous RED_POINT_EXCHANGE state
            // remains.
            if (mDictCopyScene == null || mDictCopyScene.Count <= 0)
            {
                return;
            }
            var slk_iterator = mDictCopyScene.GetEnumerator();
            while (slk_iterator.MoveNext())
            {
                Tab_CopySceneShop element = slk_iterator.Current.Value;

                Tab_CommonItem tabCommonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(element.AwardItemId);

                // The job group comes from AttrData.MenPai / 10 here, while GetRecommendMaxJie
                // uses ChangeJobId. The entry's tier must not exceed the recommended one, it must
                // beat the worn slot, and the five-times cost must be covered.
                if (tabCommonItem != null
                    && GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 == tabCommonItem.MenPaiRequire / 10
                    && element.JieLvl <= nRecommendJie
                    && IsEquipTiSheng(element) 
                    && nItemCount >= element.ConsumNum * 5)
                {
                    isCanQH = true;
                    break;
                }
            }
        }

        if (isCanQH)
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_EXCHANGE);
        }
        else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_EXCHANGE);
        }
    }

    /// <summary>
    /// True when the shop's Score is strictly greater than the combat value of the item worn in the
    /// award's component. An empty slot counts as 0, so any positive Score qualifies.
    /// </summary>
    public bool IsEquipTiSheng(Tab_CopySceneShop vShop)
    {
        if (DataInstance<Tab_CommonItem>.Instance.GetDataById(vShop.AwardItemId) == null)
        {
            return false;
        }
        Tab_EquipAttr tabTo = DataInstance<Tab_EquipAttr>.Instance.GetDataById(vShop.AwardItemId);
        if (tabTo == null)
        {
            return false;
        }

        int nTempComponent = tabTo.Component;
        CItem cTempItem = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(nTempComponent);

        long nComPower = 0;
        long nShopCom = vShop.Score;

        if (cTempItem != null)
            nComPower = cTempItem.GetCombatValue();

        if (nComPower < nShopCom)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Updates MaxJie and MaxCount in place and keeps the row with the highest JieLvl the player
    /// qualifies for. Callers must seed MaxJie low (CheckEquipExchange passes -1); MaxCount changes
    /// only when a row wins.
    /// </summary>
    public void GetRecommendMaxJie(ref int MaxJie, ref int MaxCount)//华美的兑换
    {
        Dictionary<int, Tab_CopySceneShop> mDictCopyScene = DataInstance<Tab_CopySceneShop>.Instance.GetData();
        if (mDictCopyScene == null || mDictCopyScene.Count <= 0)
        {
            return;
        }
        var slk_iterator = mDictCopyScene.GetEnumerator();
        while (slk_iterator.MoveNext())
        {
            Tab_CopySceneShop element = slk_iterator.Current.Value;

            Tab_CommonItem tabCommonItem = DataInstance<Tab_CommonItem>.Instance.GetDataById(element.AwardItemId);

            // A row with no common item stops the whole scan, keeping whatever best values were
            // found before it.
            if (tabCommonItem == null)
            {
                return;
            }

            int nRoleLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;

            int nMenpaiId = GameManager.Instance.PlayerDataPool.ChangeJobId;

            // Requires a positive job requirement that the current job id reaches and shares a
            // tens group with. For example, job 32 qualifies for requirement 31 but not for 33.
            // The row's LevelLimit must also be met, and only a strictly higher JieLvl replaces
            // the current best.
            if (tabCommonItem.MenPaiRequire > 0
                && nMenpaiId >= tabCommonItem.MenPaiRequire
                && nMenpaiId / 10 == tabCommonItem.MenPaiRequire / 10
                && nRoleLevel >= element.LevelLimit
                && element.JieLvl > MaxJie)
            {
                MaxJie = element.JieLvl;
                MaxCount = element.ConsumNum;
            }
        }
    }

    /// <summary>
    /// RED_POINT_PET follows the train check only. The XunYang top-left hint is lit by train, soul
    /// stone, mount unlock or ShengLing, whichever is true first.
    /// </summary>
    public void CheckXunYang()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenPet))
        { return; }

        bool isCanLevelUp = GameManager.gameManager.PlayerDataPool.PetData.CanShowTrainRedPoint();

        // The chained conditionals stop at the first true result, so later checks such as
        // CheckShengLingRedPoint run only when the earlier ones are false.
        bool isCanNeiDan = isCanLevelUp ? true : GameManager.gameManager.PlayerDataPool.PetSoulStoneData.CanShowRedPoint(1) ? true : GameManager.gameManager.PlayerDataPool.PetData.CanUnlockAnyPetMount() ? true : CheckShengLingRedPoint();

        if (isCanLevelUp)
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_PET);
        }
        else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_PET);
        }

        if (isCanNeiDan)
        {
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_XunYang);
        }
        else
        {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_XunYang);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);
    }

    /// <summary>
    /// Uses the same soul-stone check (argument 1) as CheckXunYang but writes the separate
    /// RED_POINT_SHOUHUN up-entry.
    /// </summary>
    public void CheckShouHun()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenPet))
        { return; }

        if (GameManager.gameManager.PlayerDataPool.PetSoulStoneData.CanShowRedPoint(1))
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_SHOUHUN);
        }
        else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_SHOUHUN);
        }
    }

    /// <summary>
    /// Shows the StarAll top-left hint from StarSoulData.CanShowStarSoulRedPonit once SuiCong is
    /// unlocked.
    /// </summary>
    public void CheckSuiCong()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenSuiCong))
        { return; }

        if(GameManager.gameManager.PlayerDataPool.StarSoulData.CanShowStarSoulRedPonit())
        {
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_StarAll);
        }
        else
        {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_StarAll);
        }
        
        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);
    }

    /// <summary>
    /// A single rune result drives both an up-entry and a top-left entry, so the two always agree
    /// after this runs.
    /// </summary>
    public void CheckShenWen()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenRuNeng))
        { return; }

        if (GameManager.gameManager.PlayerDataPool.RuneData.CanShowRedPoint())
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_SHENWEN);
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_RuNeng);
        }
        else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_SHENWEN);
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_RuNeng);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);
    }

    /// <summary>
    /// Without a guild (GuildId below 1) the hint is removed. Inside a guild, any of the salary,
    /// packet, bless, formation, donation or pending-applicant checks lights it, and each of them
    /// is evaluated.
    /// </summary>
    public void CheckGuild()
    {
        bool bIsHaveFanLi = false;

        if (GameManager.gameManager.PlayerDataPool.GuildId >= 1)
        {
            int nMdNum = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_GuildSalary);
            // The stored salary value differs from the refreshed one when today's salary has not
            // been recorded.
            int nRealNum = TimeCheckHelp.CheckRefreshTime(nMdNum, ERefreshType.EveryDay);

            if (nMdNum != nRealNum)
            {
                bIsHaveFanLi = true;
            }

            if (GuildLuckyPacketUI.CheckGuildLuckyPacketAlert())
            {
                bIsHaveFanLi = true;
            }

            if (GuildBlessPanel.CheckGuildBlessAlert())
            {
                bIsHaveFanLi = true;
            }

            if (GuildFormationUpgradeUI.CheckGuildFormationAlert())
            {
                bIsHaveFanLi = true;
            }

            if (GuildBossUI.CheckGuildDonationAlert())
            {
                bIsHaveFanLi = true;
            }

            // Pending applicants count only for positions whose enum value is below GP_ELDER.
            if (GameManager.Instance.PlayerDataPool.GuildPosition < (int)EM_GuildPosition.GP_ELDER)
            {
                List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildProposer> needProposerList = GameManager.gameManager.GuildManager.GetGuildProposer();

                if (needProposerList != null && needProposerList.Count > 0)
                {
                    bIsHaveFanLi = true;
                }
            }
        }


        if (bIsHaveFanLi)
        {
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_Guild);
        }
        else
        {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_Guild);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);
    }

    /// <summary>
    /// Uses the same formation alert as CheckGuild but writes the RED_POINT_ZHANZHEN up-entry; no
    /// guild-membership test is made here.
    /// </summary>
    public void CheckZhanZhen()
    {
        if (GuildFormationUpgradeUI.CheckGuildFormationAlert())
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_ZHANZHEN);
        }
        else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_ZHANZHEN);
        }
    }

    /// <summary>
    /// Reads the break hint here and again inside CheckWingLevelUp, which also updates the
    /// RED_POINT_WING_LEVEL up-entry under its own unlock bit.
    /// </summary>
    public void CheckWing()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenWing))
        { return; }

        bool isOpenWing = GameManager.gameManager.PlayerDataPool.WingData.CheckUnLockWingBtnHint();
        bool isUpWing = GameManager.gameManager.PlayerDataPool.WingData.CheckWingBreakBtnHint();
        CheckWingLevelUp();

        if (isOpenWing || isUpWing)
        {
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_Wing);
        }
        else
        {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_Wing);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);
    }

    /// <summary>
    /// Handles ET_RefreshEquipMoveInlay by adding the stretch hint without testing any condition.
    /// The next CheckEquipRedPoint run may remove it again.
    /// </summary>
    public void UpdateEquipRedPoint()
    {
        AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_stretch);
    }

    /// <summary>
    /// Returns true when some worn item in components 0 to 15 meets its strengthen JieLvl
    /// requirement and the player has enough of the row's money type. Nothing here changes either
    /// list.
    /// </summary>
    public bool IsStrengthenRedPoint()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenQH))
        { return false; }

        List<CItem> lstCItem = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();
        for (int i = 0; i < lstCItem.Count; i++)
        {
            int nComponent = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(lstCItem[i].ItemGuid);
            // The range check keeps the index valid for EquipStrengthenLvl and the row key. Items
            // with component -1 or 16 and above are skipped.
            if (nComponent > -1 && nComponent < 16)
            {
                // Same key scheme as CheckEquipQH: component * 1000 + level.
                Tab_EquipSlotStrengthen tabEquipSlotStrengthen = DataInstance<Tab_EquipSlotStrengthen>.Instance.GetDataById(nComponent * 1000
                    + GameManager.gameManager.PlayerDataPool.EquipStrengthenLvl[nComponent]);
                if (tabEquipSlotStrengthen != null)
                {
                    // Below quality 5 the Low threshold applies, otherwise the High one. In both
                    // cases money must exceed the level-based floor and the row's MoneyNum.
                    if (lstCItem[i].GetCommonItemTab.Quality < 5)
                    {
                        if (tabEquipSlotStrengthen.LowEquipNeedLevel <= lstCItem[i].GetEquipAttrTab.JieLvl)
                        {
                            long nMoney = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(tabEquipSlotStrengthen.MoneyType);
                            if (nMoney >= Mathf.Max(1000000, (GameManager.gameManager.PlayerDataPool.AttrData.Level - 50) * 20000) && nMoney >= tabEquipSlotStrengthen.MoneyNum)
                            {
                                return true;
                            }
                        }
                       
                    }
                    else
                    {
                        if (tabEquipSlotStrengthen.HighEquipNeedLevel <= lstCItem[i].GetEquipAttrTab.JieLvl)
                        {
                            long nMoney = GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(tabEquipSlotStrengthen.MoneyType);
                            if (nMoney >= Mathf.Max(1000000, (GameManager.gameManager.PlayerDataPool.AttrData.Level - 50) * 20000) && nMoney >= tabEquipSlotStrengthen.MoneyNum)
                            {

                                return true;
                            }
                        }
                       
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Scans worn items in components below 10. It returns true if XiLian was never done on an
    /// unlocked slot, or if the slot's weakest free attribute is low enough and a recast is
    /// affordable. A slot without its function row ends the scan with false.
    /// </summary>
    public bool IsXiLianRedPoint()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenXiLian))
        { return false; }

        List<CItem> lstCItem = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();
        for (int i = 0; i < lstCItem.Count; i++)
        {
            int nComponent = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipComponetByGuId(lstCItem[i].ItemGuid);
            int MustNum = 0;
            int nMustFlag = GameManager.Instance.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_XiLian_MustType_First + nComponent);
            // Components 10 and above are never tested. The mission data read above still uses the
            // component offset for them.
            if (nComponent < 10)
            {
                // Function rows are component + 71. For example, component 3 reads row 74; its
                // UnlockParam is compared with character level.
                Tab_FunctionBase tabFunction = DataInstance<Tab_FunctionBase>.Instance.GetDataById((nComponent + 71));
                if (tabFunction == null)
                    return false;
                bool JieLvlUnlock = tabFunction.UnlockParam <= GameManager.gameManager.PlayerDataPool.AttrData.Level;// 洗炼资质判断
                // Flag index is the component in Md_XiLian_XiLianFlag; a clear flag on an unlocked
                // slot means XiLian is available for the first time.
                if ((BitOperator.GetBitFlag(GameManager.Instance.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_XiLian_XiLianFlag), nComponent) == false) && JieLvlUnlock)
                {
                    return true;
                }
                if (JieLvlUnlock)
                {
                    List<int> attr = GameManager.gameManager.PlayerDataPool.GetXiLianAttr(nComponent);
                    int nTotalScore = (int)EM_EquipEffectValueRange.EffectMaxRange;
                    // Four attributes are scanned. Indices whose must flag is set are counted into
                    // MustNum; the others feed a running minimum of attr % 10. -1 marks an empty
                    // attribute. For example, 13 and 42 with index 1 locked give MustNum 1 and
                    // minimum 2.
                    for (int j = 0; j < 4; j++)
                    {
                        if (BitOperator.GetBitFlag(nMustFlag, j))
                        {
                            MustNum++;
                        }
                        else
                        {
                            if ((attr[j] != -1) && (attr[j] % 10 < nTotalScore))
                            {
                                nTotalScore = attr[j] % 10;
                            }
                        }
                    }
                    // A minimum at or below EffectLegendMin marks the slot as worth recasting, and
                    // the recast row is chosen by how many attributes are locked.
                    if (nTotalScore <= (int)EM_EquipEffectValueRange.EffectLegendMin)
                    {
                        Tab_EquipRecast tabEquipRecast = DataInstance<Tab_EquipRecast>.Instance.GetDataById(MustNum);
                        if (tabEquipRecast != null)
                        {
                            // Md_MoneyProp packs a day stamp (value / 100) and a count (value %
                            // 100). If the day is stale, the full SkillMaxNum is assumed;
                            // otherwise the stored count is used. For example, a current-day value
                            // ending in 02 gives 2.
                            int nDataTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_MoneyProp);
                            int nCountTime = TimeCheckHelp.CheckRefreshTime(nDataTime / 100, ERefreshType.EveryDay);
                            int nCount = 0;
                            if ((nDataTime / 100) != nCountTime)
                            {
                                nCount = (int)EM_EquipSkillNum.SkillMaxNum;
                            }
                            else
                            {
                                nCount = nDataTime % 100;
                            }
                            if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabEquipRecast.MustItemId) >= tabEquipRecast.MustItemNum || nCount > 0)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Returns true when the bag has at least 10 of any item listed by any god weapon. It does not
    /// look at levels or experience and changes no list.
    /// </summary>
    public bool UpdateGodEngineryRedPoint()
    {
        bool bIsCanLevelUp = false;
        Dictionary<int, Tab_GodWeaponBase> divineDict = DataInstance<Tab_GodWeaponBase>.Instance.GetData();

        if (divineDict != null)
        {
            foreach (var item in divineDict)
            {
                Tab_GodWeaponBase tabGodEngBase = item.Value as Tab_GodWeaponBase;
                for (int i = 0; i < tabGodEngBase.ItemIDList.Count; i++)
                {
                    if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabGodEngBase.ItemIDList[i]) >= 10)
                    {
                        bIsCanLevelUp = true;
                    }
                }
            }
        }
        return bIsCanLevelUp;
    }

    /// <summary>
    /// Requires VIP level 4. With an active investment, only today's flag matters: the loop finds
    /// it by matching day to GetDayTags. Without one, the hint shows until FirstVipInvestRedPoint
    /// is set.
    /// </summary>
    public bool CheckVipInvcestRedPoint()
    {
        if (GameManager.gameManager.PlayerDataPool.VipLvl < 4)
            return false;

        VIPInvestData VIPInvest = GameManager.gameManager.PlayerDataPool.VIPInvestData;
        bool bIsReward = false;
        if (VIPInvest.IsHaveVIPInvest())
        {
            int _investTags = VIPInvest.InvestTags;
            int _curDay = VIPInvest.GetDayTags();

            // Checks every day up to ONE_WEEK, but only day == _curDay can set the result, so the
            // loop is equivalent to testing today's flag alone.
            for (int day = 0; day < (int)EConstData.ONE_WEEK; day++)
            {
                if (!BitOperator.GetBitFlag(_investTags, day)
                    && (day == _curDay))
                {
                    bIsReward = true;
                }
            }
        }
        else
        {
            if (!GameManager.FirstVipInvestRedPoint)
            {
                bIsReward = true;
            }
        }

        return bIsReward;

    }

    /// <summary>
    /// Each YueKa row is a daily reward keyed by ID; day ID - 1 after the first charge is its day.
    /// Outside the 30-day window the answer comes from the first-charge state. Inside it, the
    /// no-month card is claimable from its day onward, other cards only on their exact day.
    /// </summary>
    public bool CheckYueKaRedPoint()
    {
        IEnumerator enumer = DataInstance<Tab_YueKa>.Instance.GetData().GetEnumerator();
        while (enumer.MoveNext())
        {
            Tab_YueKa TabYueKa = ((KeyValuePair<int, Tab_YueKa>)enumer.Current).Value;
            if (TabYueKa != null)
            {
                int MdTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_BeginCharge);
                DateTime ServerTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
                // Server and start dates use the same two-digit-year layout as
                // GetShenWangLiLianStage.
                int nServerData = ServerTime.Year % 100 * 10000 + ServerTime.Month * 100 + ServerTime.Day;
                DateTime.DaysInMonth(nServerData / 10000 + 2000, (nServerData / 100) % 100);
                DateTime firstDate = new DateTime(1, 1, 1);
                int nYear = MdTime / 10000 + 2000;
                int nMonth = (MdTime / 100) % 100;
                // Only the month and year are range-checked. A bad month leaves the year-1
                // default, which puts the date outside the window; the day digits are passed as
                // is.
                if (nMonth <= 12 && nMonth >= 1 && nYear >= 1 && nYear <= 9999)
                {
                    firstDate = new DateTime(MdTime / 10000 + 2000, (MdTime / 100) % 100, MdTime % 100);
                }
                // Returns on the first row, regardless of ID, once the gap exceeds 30 days; later
                // rows are never reached.
                if ((int)(ServerTime - firstDate).TotalDays > 30)
                {
                    if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_HaveVipExper) == 0
                        || !GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((int)EMissionFlagId.Flag_IsUseFirstCharge))
                    {
                        return false;
                    }
                    else
                    {
                        return GameManager.gameManager.PlayerDataPool.IsYueKaRedPoint;
                    }

                }

                // A set flag at the card's ID in YueKaStage means already claimed, and that row is
                // skipped.
                if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.YueKaStage, TabYueKa.ID))
                {
                    if ((int)(ServerTime - firstDate).TotalDays >= (TabYueKa.ID - 1))
                    {
                        if ((int)(ServerTime - firstDate).TotalDays <= 30)
                        {
                            // The no-month card only needs its day to have arrived. Other cards
                            // need an exact match: for example, ID 3 is claimable only when the
                            // gap is exactly 2 days.
                            if (TabYueKa.ID == (int)EM_YueKa.EMYueKa_NoMonth && !BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.YueKaStage, TabYueKa.ID))
                            {
                                return true;
                            }
                            else if (TabYueKa.ID != (int)EM_YueKa.EMYueKa_NoMonth && !BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.YueKaStage, TabYueKa.ID))
                            {
                                if ((int)(ServerTime - firstDate).TotalDays == (TabYueKa.ID - 1))
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True only when recharge experience is nonzero and the first-charge flag is set.
    /// </summary>
    public bool IsOpenFirstRecharge()
    {
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_HaveVipExper) == 0
            || !GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((int)EMissionFlagId.Flag_IsUseFirstCharge))
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Reads the active plus-investment group. For each of its rows that the character level
    /// allows, the reward index is ID % 100, and an unclaimed bit in Md_Main_Plus_Invest returns
    /// true.
    /// </summary>
    public bool CheckYuanBaoPlusInvestRedPoint()
    {
        int YB_Invest_Id = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_MainPlusInvestactingId);
        if (DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(YB_Invest_Id) == null)
        {
            return false;
        }

        // When the group is 13, this latches IsOpenYuanBaoTouZiPlus and fires
        // ET_YuanBaoInvestState once. Later calls see the flag and skip the event.
        if (YB_Invest_Id == 13 && !GameManager.gameManager.PlayerDataPool.IsOpenYuanBaoTouZiPlus)
        {
            GameManager.gameManager.PlayerDataPool.IsOpenYuanBaoTouZiPlus = true;
            CEventManager.Instance.FireEvent(EEventType.ET_YuanBaoInvestState);
        }
        IEnumerator iterator = DataInstance<Tab_YuanBaoInvest>.Instance.GetData().GetEnumerator();

        while (iterator.MoveNext())
        {
            KeyValuePair<int, Tab_YuanBaoInvest> element = (KeyValuePair<int, Tab_YuanBaoInvest>)(iterator.Current);
            // Rows are grouped by ID / 100 and indexed by ID % 100. For example, row 1305 belongs
            // to group 13 and uses bit 5.
            if (element.Value.ID / 100 == YB_Invest_Id)
            {
                int RoleLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;
                int _Num = element.Value.ID % 100;
                if (RoleLevel >= element.Value.LevelLimit)
                {
                    if (GetYuanBaoPlusInvest(_Num))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// A clear bit means not yet claimed. The shift uses only the low five bits of Index, so 32
    /// tests the same bit as 0.
    /// </summary>
    public bool GetYuanBaoPlusInvest(int Index)
    {
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_Main_Plus_Invest) & (1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same scheme as the plus version but for the main investment, using Md_MainInvest through
    /// GetYuanBaoInvest. The event side effect runs before the type-row check.
    /// </summary>
    public bool CheckYuanBaoInvestRedPoint()
    {
        int YB_Invest_Id = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_MainInvestactingId);
        // The latch for group 3 also requires IsOpenFirstRecharge, so before a first charge the
        // flag and event are held back.
        if (YB_Invest_Id == 3 && !GameManager.gameManager.PlayerDataPool.IsOpenYuanBaoTouZi && IsOpenFirstRecharge())
        {
            GameManager.gameManager.PlayerDataPool.IsOpenYuanBaoTouZi = true;
            CEventManager.Instance.FireEvent(EEventType.ET_YuanBaoInvestState);
        }
        if (DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(YB_Invest_Id) == null)
        {
            return false;
        }

        IEnumerator iterator = DataInstance<Tab_YuanBaoInvest>.Instance.GetData().GetEnumerator();

        while (iterator.MoveNext())
        {
            KeyValuePair<int, Tab_YuanBaoInvest> element = (KeyValuePair<int, Tab_YuanBaoInvest>)(iterator.Current);
            if (element.Value.ID / 100 == YB_Invest_Id)
            {
                int RoleLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;
                int _Num = element.Value.ID % 100;
                if (RoleLevel >= element.Value.LevelLimit)
                {
                    if (GetYuanBaoInvest(_Num))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// The plus investment opens when the level reaches the client config's Param, the main
    /// investment is the YBIT_Main type, and IsCanYuanBaoInvestPlus allows it. A missing config row
    /// keeps it closed.
    /// </summary>
    public bool IsYuanBaoInvestPlusOpen()
    {
        int RoleLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;

        Tab_ClientConfig tabClient = DataInstance<Tab_ClientConfig>.Instance.GetDataById((int)EClientConfigID.CC_YB_Invest_Plus_Level_Limit);
        if (tabClient == null)
        {
            return false;
        }
        if (RoleLevel < tabClient.Param)
        {
            return false;
        }
        if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_MainInvestactingId) != (int)EM_YuanBaoInvestType.YBIT_Main)
        {
            return false;
        }
        if (!IsCanYuanBaoInvestPlus())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Allows the plus investment unless the player is in group 13 with every reward claimed. An
    /// unknown or other group id returns true.
    /// </summary>
    public bool IsCanYuanBaoInvestPlus()
    {
        int YB_Invest_Id = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_MainPlusInvestactingId);

        if (DataInstance<Tab_YuanBaoInvestType>.Instance.GetDataById(YB_Invest_Id) == null)
        {
            return true;
        }

        if (YB_Invest_Id != 13)
        {
            return true;
        }
        IEnumerator iterator = DataInstance<Tab_YuanBaoInvest>.Instance.GetData().GetEnumerator();

        while (iterator.MoveNext())
        {
            KeyValuePair<int, Tab_YuanBaoInvest> element = (KeyValuePair<int, Tab_YuanBaoInvest>)(iterator.Current);
            if (element.Value.ID / 100 == YB_Invest_Id)
            {
                int RoleLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;
                int _Num = element.Value.ID % 100;
                // Level is not checked here, unlike CheckYuanBaoPlusInvestRedPoint, so any
                // unclaimed reward in the group keeps the investment available.
                if (GetYuanBaoInvestPlus(_Num))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Same bit test on Md_Main_Plus_Invest as GetYuanBaoPlusInvest; both read the same mission
    /// data.
    /// </summary>
    public bool GetYuanBaoInvestPlus(int Index)
    {
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_Main_Plus_Invest) & (1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Closed below YBILT_Level. Above YBILT_Invest_Open_Level it stays open only while a
    /// main-investment reward can be claimed; levels between the two stay open.
    /// </summary>
    public bool IsYuanBaoInvestOpen()
    {
        int RoleLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;

        if (RoleLevel < (int)EM_YuanBaoInvestLimitType.YBILT_Level)
        {
            return false;
        }
        bool IsDone = CheckYuanBaoInvestRedPoint();

        // CheckYuanBaoInvestRedPoint runs on every call, so this check can also set
        // IsOpenYuanBaoTouZi and fire its event.
        if (RoleLevel > (int)EM_YuanBaoInvestLimitType.YBILT_Invest_Open_Level && !IsDone)
        {
            return false;
        }


        return true;
    }

    /// <summary>
    /// Once IsGotoCopySceneShops is set this always returns false. Before that, it returns true for
    /// the first shop entry that beats the worn item in its component, fits the level limit, and
    /// whose consume item the bag covers.
    /// </summary>
    public bool CheckCopySceneShop()
    {
        bool isCanQH = false;
        if(!GameManager.gameManager.PlayerDataPool.IsGotoCopySceneShops)
        {
            Dictionary<int, Tab_CopySceneShop> mDictCopyScene = DataInstance<Tab_CopySceneShop>.Instance.GetData();
            if (mDictCopyScene == null || mDictCopyScene.Count <= 0)
            {
                return false;
            }
            var slk_iterator = mDictCopyScene.GetEnumerator();
            while (slk_iterator.MoveNext())
            {
                Tab_CopySceneShop element = slk_iterator.Current.Value;

                int nTempComponent = element.Component;
                CItem cTempItem = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(nTempComponent);

                long nComPower = 0;
                long nShopCom = element.Score;

                if (cTempItem != null)
                    nComPower = cTempItem.GetCombatValue();

                if(nShopCom > nComPower)
                {
                    int nRoleLevel = GameManager.gameManager.PlayerDataPool.AttrData.Level;

                    if (element.LevelLimit <= nRoleLevel && GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(element.ConsumItemId) >= element.ConsumNum)
                    {
                        isCanQH = true;
                        break;
                    }
                }
            }
        }
        return isCanQH;
    }

    /// <summary>
    /// Bit test on Md_MainInvest with the same semantics as the plus helpers: a clear bit means
    /// unclaimed.
    /// </summary>
    public bool GetYuanBaoInvest(int Index)
    {
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_MainInvest) & (1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Shows the JuHun top-left hint from JuHunData.CanShowRedPoint once JuHun is unlocked.
    /// </summary>
    public void CheckJuHun()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenJuHun))
        { return; }

        bool isCanLevelUp = GameManager.gameManager.PlayerDataPool.JuHunData.CanShowRedPoint();

        if (isCanLevelUp)
        {
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_JuHun);
        }
        else
        {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_JuHun);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);
    }

    /// <summary>
    /// Shows the Avatar top-left hint from AvatarData.CanShowRedPoint once the avatar function is
    /// unlocked.
    /// </summary>
    public void CheckAvatar()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenAvatar))
        { return; }

        if (GameManager.gameManager.PlayerDataPool.AvatarData.CanShowRedPoint())
        {
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_Avatar);
        }
        else
        {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_Avatar);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);
    }

    /// <summary>
    /// The two sub-checks update their own up-list entries before the ShenShou top-left hint is
    /// set, and each repeats the unlock test.
    /// </summary>
    public void CheckShenShou()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenShenShou))
        { return; }

        bool isCanLevelUp = GameManager.gameManager.PlayerDataPool.ShenShouData.CanShowRedPoint();

        CheckZhanShouZhuZhan();

        CheckZhanShouQiangHua();

        if (isCanLevelUp)
        {
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_ShenShou);
        }
        else
        {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_ShenShou);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);
    }
    
    /// <summary>
    /// Returns WorldBossData's answer once the function is unlocked; no list is changed.
    /// </summary>
    public bool CheckWorldBoss()
    {
        //是否开启
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenWorldBoss))
        { return false; }

        return (GameManager.gameManager.PlayerDataPool.WorldBossData.CanShowRedPoint());
    }

    /// <summary>
    /// Builds a fresh list of EJiYuanType values for the activities that are currently joinable,
    /// with the wish entry added only when the treasure hut is unlocked and its own check passes.
    /// </summary>
    public List<int> GetLevelMissionList()
    {
        List<int> stateMgr = new List<int>();
        if (ActivityUtils.IsCanJoinActivity((int)EOperationActivityId.RecoverTrain))
        {
            stateMgr.Add((int)EJiYuanType.SEVEN_DAY);
        }
        if (ActivityUtils.IsCanJoinActivity((int)EOperationActivityId.QinJiaoTuCheng))
        {

            stateMgr.Add((int)EJiYuanType.QIN_JIAO_TU_CHENG);
        }
        if (BitOperator.GetBitFlag(GameManager.Instance.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenTreasureHut))
        {

            if (TopRightMenuUILogic.CheckRedPoint_Wish())
            {
                stateMgr.Add((int)EJiYuanType.WISH);
            }
        }
        if (ActivityUtils.IsCanJoinActivity((int)EOperationActivityId.DinnerHunt))
        {

            stateMgr.Add((int)EJiYuanType.DINNER_SKETCH);
        }
        return stateMgr;
    }

    /// <summary>
    /// FIRST_CLASS_REBATE depends on an unlock bit; the last two entries are added on every call.
    /// </summary>
    public List<int> GetItemMissionList()
    {
        List<int> stateMgr = new List<int>();
        if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenSupreme))
        {
            stateMgr.Add((int)EJiYuanType.FIRST_CLASS_REBATE);
        }
        stateMgr.Add((int)EJiYuanType.ZHUANSHOUHUI);
        stateMgr.Add((int)EJiYuanType.PET_SCHOOL);
        return stateMgr;
    }

    /// <summary>
    /// The gift window is seven days after RechargeGiftTime: 6048000000000 ticks is 604,800
    /// seconds. After that it returns false. Inside the window, any gift whose Glod threshold is
    /// met and whose flag is clear returns true.
    /// </summary>
    public bool CheckRechargeGiftRedPoint()
    {
        DateTime Time = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        DateTime StartTime = new DateTime(GameManager.gameManager.PlayerDataPool.RechargeGiftTime * 10000 + 6048000000000L);
        if (Time > StartTime)
        {
            return false;
        }

        IEnumerator iterator = DataInstance<Tab_RechargeGift>.Instance.GetData().GetEnumerator();

        while (iterator.MoveNext())
        {
            KeyValuePair<int, Tab_RechargeGift> element = (KeyValuePair<int, Tab_RechargeGift>)(iterator.Current);
            Tab_RechargeGift _Gift = element.Value;
            if (_Gift != null)
            {
                // Gold is compared with the recharge experience mission value; flag index is the
                // gift's Id in Md_RechangeGift.
                if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_HaveVipExper) >= _Gift.Glod)
                {
                    if (!BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_RechangeGift), _Gift.Id))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Checks opening-rank rewards. Rows 1 to 6 count only after their day has ended, and a reward
    /// is due when its type flag is clear and the player's own rank entry reaches the type's first
    /// goal.
    /// </summary>
    public bool CheckKaiFuPaiHang()
    {

        IEnumerator iterator = DataInstance<Tab_KaiFuPaiHang>.Instance.GetData().GetEnumerator();

        while (iterator.MoveNext())
        {
            KeyValuePair<int, Tab_KaiFuPaiHang> element = (KeyValuePair<int, Tab_KaiFuPaiHang>)(iterator.Current);
            Tab_KaiFuPaiHang _KaiFuPaiHang = element.Value;
            DateTime Time = new DateTime(ServerTimeHelper.CurServerTime * 10000);
            DateTime EndTime;
            TimeSpan _Day;
            switch (_KaiFuPaiHang.ID)
            {
                // EndTime is midnight of the open date plus ID days. The int cast truncates toward
                // zero, so a row stays skipped until the server time is a full day past EndTime.
                // For example, row 1 opening on day D counts from midnight of D + 2.
                case 1:
                     EndTime = new DateTime(GameManager.gameManager.ServerCfg.ServerOpenDate.Year, GameManager.gameManager.ServerCfg.ServerOpenDate.Month, GameManager.gameManager.ServerCfg.ServerOpenDate.Day);
                    EndTime = EndTime.AddDays(1);
                    _Day = EndTime - Time;
                    if ((int)_Day.TotalDays >= 0)
                    {

                        continue;
                    }
                    break;
                case 2:
                    EndTime = new DateTime(GameManager.gameManager.ServerCfg.ServerOpenDate.Year, GameManager.gameManager.ServerCfg.ServerOpenDate.Month, GameManager.gameManager.ServerCfg.ServerOpenDate.Day);
                    EndTime = EndTime.AddDays(2);
                    _Day = EndTime - Time;
                    if ((int)_Day.TotalDays >= 0)
                    {
                        continue;
                    }
                    break;
                case 3:
                    EndTime = new DateTime(GameManager.gameManager.ServerCfg.ServerOpenDate.Year, GameManager.gameManager.ServerCfg.ServerOpenDate.Month, GameManager.gameManager.ServerCfg.ServerOpenDate.Day);
                    EndTime = EndTime.AddDays(3);
                    _Day = EndTime - Time;
                    if ((int)_Day.TotalDays >= 0)
                    {
                        continue;
                    }
                    break;
                case 4:
                    EndTime = new DateTime(GameManager.gameManager.ServerCfg.ServerOpenDate.Year, GameManager.gameManager.ServerCfg.ServerOpenDate.Month, GameManager.gameManager.ServerCfg.ServerOpenDate.Day);
                    EndTime = EndTime.AddDays(4);
                    _Day = EndTime - Time;
                    if ((int)_Day.TotalDays >= 0)
                    {
                        continue;
                    }
                    break;
                case 5:
                    EndTime = new DateTime(GameManager.gameManager.ServerCfg.ServerOpenDate.Year, GameManager.gameManager.ServerCfg.ServerOpenDate.Month, GameManager.gameManager.ServerCfg.ServerOpenDate.Day);
                    EndTime = EndTime.AddDays(5);
                    _Day = EndTime - Time;
                    if ((int)_Day.TotalDays >= 0)
                    {
                        continue;
                    }
                    break;
                case 6:
                    EndTime = new DateTime(GameManager.gameManager.ServerCfg.ServerOpenDate.Year, GameManager.gameManager.ServerCfg.ServerOpenDate.Month, GameManager.gameManager.ServerCfg.ServerOpenDate.Day);
                    EndTime = EndTime.AddDays(6);
                    _Day = EndTime - Time;
                    if ((int)_Day.TotalDays >= 0)
                    {
                        continue;
                    }
                    break;
                default:
                    break;
            }
            for (int i = 0; i < _KaiFuPaiHang.TypeList.Count; i++)
            {
                Tab_KaiFuPaiHangType _KaiFuPaiHangType = DataInstance<Tab_KaiFuPaiHangType>.Instance.GetDataById(_KaiFuPaiHang.TypeList[i]);
                if (_KaiFuPaiHangType != null)
                {
                    // Flag index is the type ID / 100 in Md_WuJieRank.
                    if (!BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_WuJieRank), _KaiFuPaiHangType.ID / 100))
                    {
                        // Rank lists are indexed by row ID - 1. If the list is shorter, break
                        // stops this row's type loop and the scan moves to the next row.
                        if (_KaiFuPaiHang.ID - 1 >= GameManager.gameManager.PlayerDataPool.GetKaiFuPaiHangRank().Count)
                            break;
                        for (int j = 0; j < GameManager.gameManager.PlayerDataPool.GetKaiFuPaiHangRank()[_KaiFuPaiHang.ID - 1].RankList.Count; j++)
                        {

                            if (GameManager.gameManager.PlayerDataPool.GetKaiFuPaiHangRank()[_KaiFuPaiHang.ID - 1].RankList[j].Guid == Singleton<ObjManager>.Instance.MainPlayer.GUID)
                            {

                                // Either parameter reaching GoalList[0] qualifies, so rankings
                                // that store the score in the long field still match.
                                if (_KaiFuPaiHangType.GoalList[0] <= GameManager.gameManager.PlayerDataPool.GetKaiFuPaiHangRank()[_KaiFuPaiHang.ID - 1].RankList[j].IntParam1 ||
                                   _KaiFuPaiHangType.GoalList[0] <= GameManager.gameManager.PlayerDataPool.GetKaiFuPaiHangRank()[_KaiFuPaiHang.ID - 1].RankList[j].LongParam1)
                                {
                                    return true;
                                }
                            }
                        }
                    }

                }

            }
        }

        return false;
    }

    /// <summary>
    /// True only during [ActivityRechargeStart, ActivityRechargeEnd) and when Md_isActivityRecharge
    /// is exactly 1.
    /// </summary>
    public bool CheckActivityReCharge()
    {
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        DateTime Time = new DateTime(ServerTimeHelper.CurServerTime * 10000);

        if (Time >= serverCfg.ActivityRechargeStart && Time < serverCfg.ActivityRechargeEnd)
        {
            if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_isActivityRecharge) == 1)
            {
                return true;            
            }
        }
        return false;
    }

    /// <summary>
    /// During the festival window, tests reward indices from 1 up to EAR_Max - 1. For each
    /// unclaimed index, only the first packet row with that AwardIdex is checked for its open time
    /// and the accumulated sum.
    /// </summary>
    public bool CheckSpringFestivalRedPacket()
    {
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        DateTime iCurrTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (iCurrTime >= serverCfg.SpringFestivalRedPacketST && iCurrTime < serverCfg.SpringFestivalRedPacketET)
        {
            int iMdCount = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(((int)EMissionDataId.Md_SFRedPacketOfSum));
            for (int nIdx = 1; nIdx < (int)EAccumulationReward.EAR_Max; ++nIdx)
            {
                if (GetTreasureRecord(nIdx, (int)EMissionDataId.Md_SFRedPacketOfAchReward))
                {
                    foreach (Tab_SpringFestivalRedPacket temp in DataInstance<Tab_SpringFestivalRedPacket>.Instance.GetData().Values)
                    {
                        if (temp.AwardIdex == nIdx)
                        {
                            bool bRdPointTime = GetDateTimeByLong(temp.GetTime).Ticks <= iCurrTime.Ticks;
                            bool bRdPointSum = (iMdCount >= temp.ParmSec);
                            // The break leaves the row search after the first matching row,
                            // whether or not it qualified.
                            if (bRdPointTime && bRdPointSum)
                                return true;
                            else
                                break;
                        }
                    }

                }
            }
        }
        return false;
    }

    /// <summary>
    /// During the window, the first TodayRecharge row whose GetTime has passed returns true if
    /// Md_SFRedPacketOfAchGetted is 0.
    /// </summary>
    public bool CheckKaiMenLiShi()
    {
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        DateTime iCurrTime = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (iCurrTime >= serverCfg.KaiMenLiShiStartTime && iCurrTime < serverCfg.KaiMenLiShiEndTime)
        {
            foreach (Tab_SpringFestivalRedPacket temp in DataInstance<Tab_SpringFestivalRedPacket>.Instance.GetData().Values)
            {                
                if (temp.AwardIdex == (int)EAccumulationReward.EAR_TodayRecharge)
                {
                    bool bRdPointTime = GetDateTimeByLong(temp.GetTime).Ticks <= iCurrTime.Ticks;
                    bool bGotReward = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_SFRedPacketOfAchGetted) == 0;
                    if (bRdPointTime && bGotReward)
                        return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Splits a long of decimal digits laid out as year, then two digits each for month, day, hour
    /// and minute. Seconds are always zero. Out-of-range parts make the DateTime constructor throw.
    /// </summary>
    public static DateTime GetDateTimeByLong(long nTime)
    {
        int nYear = (int)(nTime / 100000000L);
        int nMonth = (int)(nTime / 1000000L % 100L);
        int nDay = (int)(nTime / 10000L % 100L);
        int nHour = (int)(nTime / 100L % 100L);
        // The last two digits, held in nSecond, go to the minute argument.
        int nSecond = (int)(nTime % 100L);
        return new DateTime(nYear, nMonth, nDay, nHour, nSecond, 0);
    }

    /// <summary>
    /// Same pattern as CheckActivityReCharge but uses the merge window and Md_IsMeActivityRecharge.
    /// </summary>
    public bool CheckMeActivityReCharge()
    {
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        DateTime Time = new DateTime(ServerTimeHelper.CurServerTime * 10000);

        if (Time >= serverCfg.MergeReChargeStartTime && Time < serverCfg.MergeReChargeEndTime)
        {
            if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_IsMeActivityRecharge) == 1)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// During the window, any row whose claim bit in DM_TreasurePlaceTreasureRecord is clear and
    /// whose ScoreLimit the accumulated score reaches returns true.
    /// </summary>
    public bool CheckActivityAllPeople()
    {
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        DateTime Time = new DateTime(ServerTimeHelper.CurServerTime * 10000);

        if (Time >= serverCfg.ActivityAllPeopleStart && Time < serverCfg.ActivityAllPeopleEnd)
        {
            Dictionary<int, Tab_XianYuQmlh> _TreasureFromCeremony = DataInstance<Tab_XianYuQmlh>.Instance.GetData();
            int nTotalScore = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.DM_TreasurePlaceTreasure_AccScore);

            IEnumerator iter = _TreasureFromCeremony.GetEnumerator();
            while (iter.MoveNext())
            {
                Tab_XianYuQmlh xianyu = ((KeyValuePair<int, Tab_XianYuQmlh>)iter.Current).Value;
                if (GetTreasureRecord(xianyu.ID) && (nTotalScore >= xianyu.ScoreLimit))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Index is a bit position in DM_TreasurePlaceTreasureRecord; a clear bit returns true. Only
    /// the low five bits of Index are used by the shift.
    /// </summary>
    public bool GetTreasureRecord(int Index)
    {
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.DM_TreasurePlaceTreasureRecord) & (1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Scans 20 consecutive mission data ids from Md_OneRechargeBase. Any value whose last two
    /// decimal digits are above 0 returns true; for example, 1203 gives 3.
    /// </summary>
    public bool CheckOneRechargeRedPoint()
    {
        for (int i = (int)EMissionDataId.Md_OneRechargeBase; i < (int)EMissionDataId.Md_OneRechargeBase + 20; i++)
        {
            if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById(i) % 100 > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The active reward config id is read from the mission data named by the base row's RewardMD.
    /// A missing config returns false.
    /// </summary>
    public bool CheckOneConsumeRedPoint()
    {
        Tab_RechargeAndConsumeBase tabRecharge = DataInstance<Tab_RechargeAndConsumeBase>.Instance.GetDataById((int)ERechargeAndConsumeType.OneConSume);
        Tab_RechargeAndConsumeReward consumeCfg = DataInstance<Tab_RechargeAndConsumeReward>.Instance.GetDataById(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(tabRecharge.RewardMD));
        if (consumeCfg == null)
        {
            return false;
        }
        // Tier i is claimable when the consumed amount reaches GoldList[i] and flag i is clear.
        for (int i = 0; i < consumeCfg.Count; i++)
        {
            int nFlag = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.DM_ConsumeOne_Base_Flag);
            if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.DM_ConsumeOne_Base) >= consumeCfg.GoldList[i] &&
                !BitOperator.GetBitFlag(nFlag, i))
                return true;
        }
        return false;
    }

    /// <summary>
    /// Same tier scan as CheckOneConsumeRedPoint, using the total-recharge amount and its flag
    /// mission data.
    /// </summary>
    public bool CheckTotalRechargeRedPoint()
    {
        Tab_RechargeAndConsumeBase tabRecharge = DataInstance<Tab_RechargeAndConsumeBase>.Instance.GetDataById((int)ERechargeAndConsumeType.TotalRecharge);
        Tab_RechargeAndConsumeReward consumeCfg = DataInstance<Tab_RechargeAndConsumeReward>.Instance.GetDataById(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(tabRecharge.RewardMD));
        if (consumeCfg == null)
        {
            return false;
        }
        for (int i = 0; i < consumeCfg.Count; i++)
        {
            int nFlag = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.DM_TotalRecharge_Base_Flag);
            if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.DM_TotalRecharge_Base) >= consumeCfg.GoldList[i] &&
                !BitOperator.GetBitFlag(nFlag, i))
                return true;
        }
        return false;
    }

    public bool CheckTotalConsumeRedPoint()
    {
        Tab_RechargeAndConsumeBase tabRecharge = DataInstance<Tab_RechargeAndConsumeBase>.Instance.GetDataById((int)ERechargeAndConsumeType.TotalConSume);
        Tab_RechargeAndConsumeReward consumeCfg = DataInstance<Tab_RechargeAndConsumeReward>.Instance.GetDataById(GameManager.gameManager.MissionManager.Missions.GetMissionDataById(tabRecharge.RewardMD));
        if (consumeCfg == null)
        {
            return false;
        }
        for (int i = 0; i < consumeCfg.Count; i++)
        {
            int nFlag = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.DM_ConsumeTotal_Base_Flag);
            // Unlike the recharge checks, this also needs GoldList[i] > 0, so a 0 tier cannot be
            // reported.
            if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.DM_ConsumeTotal_Base) >= consumeCfg.GoldList[i] &&
                consumeCfg.GoldList[i] > 0 &&
                !BitOperator.GetBitFlag(nFlag, i))
                return true;
        }
        return false;
    }


    /// <summary>
    /// During the festival shop window, returns true for the first item that still has purchases
    /// left and whose consume cost the bag covers.
    /// </summary>
    public bool CheckFestivalShop()
    {
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        DateTime Time = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (Time >= serverCfg.FestivalShopStart && Time < serverCfg.FestivalShopEnd)
        {
            List<GC_DispatchEventList.GC_SearchFriend_Ret.FestivalShopItemInfo> FestivalShopList = GameManager.gameManager.PlayerDataPool.FestivalShopInfo;

            for (int i = 0; i < FestivalShopList.Count; i++)
            {
                int _ItemCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(FestivalShopList[i].ConsumItemId);
                // The bought count is stored per item at MD_FestivalShpBuyNum + ItemIndex - 1, so
                // ItemIndex starts at 1. For example, CanBuyNum 5 with 5 bought leaves none.
                if ((FestivalShopList[i].CanBuyNum - GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.MD_FestivalShpBuyNum + FestivalShopList[i].ItemIndex - 1) > 0)
                    && (FestivalShopList[i].ConsumNum <= _ItemCount))
                {
                    return true;
                }
            }

        }
        return false;
    }
    /// <summary>
    /// Clear bit Index in Md_SignInLogFlag means the day's reward was not claimed.
    /// </summary>
    public bool GetSignInRecord(int Index)
    {
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_SignInLogFlag) & (1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Same test on Md_NewSignInLogFlag for the merge-event sign-in.
    /// </summary>
    public bool GetMeSignInRecord(int Index)
    {
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_NewSignInLogFlag) & (1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Considers only days 1 to 3. A day counts once the sign-in count reaches it and its bit is
    /// still clear.
    /// </summary>
    public bool CheckMeFestivalSignIn()
    {
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        DateTime Time = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (Time >= serverCfg.MergeSignInStartTime && Time < serverCfg.MergeSignInEndTime)
        {
            Tab_XianYuShengHuiBase tabFestivalBaseCfg = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById((int)EXianYuShengHuiType.SignIn);
            if (tabFestivalBaseCfg == null)
            {
                return false;
            }

            int nSignInDay = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_NewSignInCounts);
            // The bound is fixed at 3 here, while CheckFestivalSignIn takes its bound from the
            // config.
            for (int i = 1; i <= 3; i++)
            {
                if (nSignInDay >= i)
                {
                    if (GetMeSignInRecord(i))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Days run from 1 to EndId - StartId. For example, ids 101 to 108 give days 1 to 7. Each
    /// signed day with a clear flag returns true.
    /// </summary>
    public bool CheckFestivalSignIn()
    {
        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        DateTime Time = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (Time >= serverCfg.FestivalSignInStart && Time < serverCfg.FestivalSignInEnd)
        {
            Tab_XianYuShengHuiBase tabFestivalBaseCfg = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById((int)EXianYuShengHuiType.SignIn);
            if (tabFestivalBaseCfg == null)
            {
                return false;
            }

            int nSignInDay = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_SignInCount);
            for (int i = 1; i <= tabFestivalBaseCfg.EndId - tabFestivalBaseCfg.StartId; i++)
            {
                if (nSignInDay >= i)
                {
                    if (GetSignInRecord(i))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// During the lucky-roll window, with its config present, a mission whose score limit is met
    /// and whose bit ID in Md_SFRedPacketOfAchReward is clear returns true.
    /// </summary>
    public bool CheckRollMission()
    {

        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        DateTime Time = new DateTime(ServerTimeHelper.CurServerTime * 10000);
        if (Time >= serverCfg.LuckyRollStartTime && Time < serverCfg.LuckyRollEndTime)
        {
            Tab_XianYuShengHuiBase tabFestivalBaseCfg = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById((int)EXianYuShengHuiType.LuckyTurntableMission);
            if (tabFestivalBaseCfg == null)
            {
                return false;
            }
            else
            {
                int nScore = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_LuckyTurntableScore);
                foreach (var item in DataInstance<Tab_LuckyRollMission>.Instance.GetData().Values)
                {
                    if (item.ScoreLimit <= nScore)
                    {
                        if (GetTreasureRecord(item.ID, (int)EMissionDataId.Md_SFRedPacketOfAchReward))
                            return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Combines a daily count with the bag amounts of two fixed item ids; either source is enough.
    /// </summary>
    public bool CheckLuckyRoll()
    {
        bool isCanGet = false;
        bool isHaveLuckyNum = false;
        int nNowDayCount = TimeCheckHelp.CheckRefreshTime(0, ERefreshType.EveryDay);
        // The value packs day * 1000 + count. A stale day resets the count to 0; for example, a
        // current-day value ending in 002 gives 2.
        int nCounts = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_SFRedPacketLuckyCount);
        if (nCounts / 1000 == nNowDayCount)
        {
            nCounts = nCounts % 1000;
        }
        else
        {
            nCounts = 0;
        }
        bool buyed = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_LuckyTurntableBuyed) == 1;
        // 有无次数免费
        if (buyed || nCounts < (int)ELuckyRoll.Free_Count)
        {
            isCanGet = false;
        }
        else
        {
            isCanGet = true;
        }
        int nFirstItemNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105102018);
        int nSecondItemNum = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(105102019);
        // Either item reaching Money_Buy_Count is enough.
        if (nFirstItemNum >= (int)ELuckyRoll.Money_Buy_Count || nSecondItemNum >= (int)ELuckyRoll.Money_Buy_Count)
        {
            isHaveLuckyNum = true;
        }
        return (isHaveLuckyNum || isCanGet);
    }
    /// <summary>
    /// First any carnival task whose bit is clear and whose score limit is met. Then reward rows
    /// for the adapted world level whose counter is not -1 and reaches CountLimit.
    /// </summary>
    public bool CheckFescarnical()
    {
        IEnumerator iterator = DataInstance<Tab_FestivalCarnivalMission>.Instance.GetData().GetEnumerator();
        int Score = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_FesCarnivalScore);
        while (iterator.MoveNext())
        {
            Tab_FestivalCarnivalMission _Mission = ((KeyValuePair<int, Tab_FestivalCarnivalMission>)(iterator.Current)).Value;
            if (GetTreasureRecord(_Mission.ID, (int)EMissionDataId.Md_FesCarnivalTask) && Score >= _Mission.ScoreLimit)
            {
                return true;
            }
        }

        // Skipped when the FestivalCarnival config row is missing, leaving only the task result.
        Tab_XianYuShengHuiBase _WorldTab = DataInstance<Tab_XianYuShengHuiBase>.Instance.GetDataById((int)EXianYuShengHuiType.FestivalCarnival);
        if (_WorldTab != null)
        {
            int _ServerTime = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(_WorldTab.StartWordLevelMd);

            int _AdaptWorldLvl = GetAdaptWorldLvl(_ServerTime);
            IEnumerator iter = DataInstance<Tab_FestivalCarnivalReward>.Instance.GetData().GetEnumerator();

            while (iter.MoveNext())
            {
                Tab_FestivalCarnivalReward item = ((KeyValuePair<int, Tab_FestivalCarnivalReward>)(iter.Current)).Value;
                int _Count = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(item.MDId);

                if (_Count != -1
                    && _Count >= item.CountLimit
                    && item.WorldLimit == _AdaptWorldLvl)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Returns the WorldLimit of the last row not above Lvl and stops at the first row above it, so
    /// it relies on rows ascending by WorldLimit. With limits 100, 200 and 300, Lvl 250 gives 200.
    /// If the first row already exceeds Lvl it returns -1.
    /// </summary>
    public int GetAdaptWorldLvl(int Lvl)
    {
        int _AdaptWorldLvl = -1;

        IEnumerator iter = DataInstance<Tab_FestivalCarnivalReward>.Instance.GetData().GetEnumerator();

        while (iter.MoveNext())
        {
            Tab_FestivalCarnivalReward item = ((KeyValuePair<int, Tab_FestivalCarnivalReward>)(iter.Current)).Value;
            if (item.WorldLimit > Lvl)
            {
                break;
            }
            _AdaptWorldLvl = item.WorldLimit;
        }

        return _AdaptWorldLvl;
    }
    /// <summary>
    /// Chooses the flag mission data from the passed layer count. An award is claimable when the
    /// score reaches TargetPoint and both its flags are clear.
    /// </summary>
    public bool CheckTreasurePlace()
    {
	    bool bIsCanGet = false;
	    List<Tab_CangBaoHuiAward> lstProcess = ActivityUtils.GetCutLayerGift();

	    int nGetLayer = GameManager.Instance.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_TreasurePlacePass);
	    int nScore = GameManager.Instance.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_TreasurePlaceScore);
	    int nFlag = -1;


	    // Layers 0 to 3 map to flags 1 to 4; any other layer leaves nFlag at -1.
	    switch (nGetLayer)
	    {
	    case 0:
		    nFlag = GameManager.Instance.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_TreasurePlaceFlag1);
		    break;
	    case 1:
		    nFlag = GameManager.Instance.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_TreasurePlaceFlag2);
		    break;
	    case 2:
		    nFlag = GameManager.Instance.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_TreasurePlaceFlag3);
		    break;
	    case 3:
		    nFlag = GameManager.Instance.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_TreasurePlaceFlag4);
		    break;
	    default:
		    break;
	    }


	    for (int i = 0; i < lstProcess.Count; i++)
	    {
		    Tab_CangBaoHuiAward data = lstProcess[i];


		    if (nScore >= data.TargetPoint)
		    {
			    // Each award uses two adjacent flags, GetIndex and GetIndex + 1, and either one
			    // being set means the award no longer counts.
			    bool isFirstGet = BitOperator.GetBitFlag(nFlag, data.GetIndex);
			    bool isSecondGet = BitOperator.GetBitFlag(nFlag, data.GetIndex + 1);
			    if (!isFirstGet && !isSecondGet)
			    {
				    bIsCanGet = true;
				    break;
			    }
		    }
	    }
	    return bIsCanGet;
    }

    /// <summary>
    /// Both sub-checks always run. The result is sent as ET_ShowLevelMissionRedPoint for the LADDER
    /// type and also returned.
    /// </summary>
    public bool CheckLadderRedPoint()
    {
        bool bFindMission = CheckLadderMissionRedPoint();
        bool bFindHonor =  CheckLadderHonorRedPoint();

        if(bFindMission || bFindHonor)
        {
            CEventManager.Instance.FireEvent(EEventType.ET_ShowLevelMissionRedPoint, (int)EJiYuanType.LADDER, true);
        }
        else
        {
            CEventManager.Instance.FireEvent(EEventType.ET_ShowLevelMissionRedPoint, (int)EJiYuanType.LADDER, false);
        }

        return bFindMission || bFindHonor;
    }

    /// <summary>
    /// A missing ladder payload means no data yet and returns false. Otherwise a mission whose
    /// progress reaches its target and is not awarded returns true.
    /// </summary>
    public bool CheckLadderMissionRedPoint()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderData TempLadderData = GameManager.gameManager.PlayerDataPool.LadderData;
        if (TempLadderData == null)
        {
            return false;
        }
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderMissionUnit> _Mission = TempLadderData.LadderMission;
        for (int i = 0; i < _Mission.Count; i++)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderMissionUnit element = _Mission[i];
            if (element.CurProgress >= element.MissionTarget && !element.IsAward)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Rows in Tab_LadderHonor are claimable once Honor reaches HonorNeed and their ID flag in
    /// HonorBonusFlag is clear.
    /// </summary>
    public bool CheckLadderHonorRedPoint()
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.SMDLadderData TempLadderData = GameManager.gameManager.PlayerDataPool.LadderData;
        if (TempLadderData == null)
        {
            return false;
        }
        IEnumerator iterator = DataInstance<Tab_LadderHonor>.Instance.GetData().GetEnumerator();

        while (iterator.MoveNext())
        {
            KeyValuePair<int, Tab_LadderHonor> element = (KeyValuePair<int, Tab_LadderHonor>)(iterator.Current);
            Tab_LadderHonor _Honor = element.Value;
            if (_Honor.HonorNeed <= TempLadderData.Honor && !BitOperator.GetBitFlag(TempLadderData.HonorBonusFlag, _Honor.ID))
            {
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// Returns the two stored flags combined; nothing is computed here.
    /// </summary>
    public bool CheckWorldCupRedPoint()
    {
        bool IsHotGameRedPoint = GameManager.gameManager.PlayerDataPool.WorldCupHotGameRedPoint;
        bool IsShopRedPoint = GameManager.gameManager.PlayerDataPool.WorldCupShopRedPoint;
        return IsHotGameRedPoint || IsShopRedPoint;
    }

    /// <summary>
    /// Mirrors the artifact check into RED_POINT_SHENQIQIANGHUA and returns it; no unlock gate is
    /// applied.
    /// </summary>
    public bool CheckShenQiQiangHua()
    {
        bool IsCanShenqiQiangHua = GameManager.Instance.PlayerDataPool.ArtifactData.CanShowRedPoint();

        if (IsCanShenqiQiangHua)
        {
            AddUpAndRedPoint(Games.GlobeDefine.EUpAndRedPointType.RED_POINT_SHENQIQIANGHUA);
        }
        else
        {
            DelUpAndRedPoint(Games.GlobeDefine.EUpAndRedPointType.RED_POINT_SHENQIQIANGHUA);
        }
        return IsCanShenqiQiangHua;
    }

    /// <summary>
    /// Called from CheckWing, with its own unlock bit. When that bit is off it returns false and
    /// leaves RED_POINT_WING_LEVEL unchanged.
    /// </summary>
    public bool CheckWingLevelUp()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenWing_LevelUp))
        { return false; }

        bool isUpWing = GameManager.gameManager.PlayerDataPool.WingData.CheckWingBreakBtnHint();
        if (isUpWing)
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_WING_LEVEL);
        }
        else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_WING_LEVEL);
        }

        return isUpWing;
    }

    /// <summary>
    /// Mirrors ShenShouData.CanShowShenShouUnitRedPoint into RED_POINT_ZHANSHOU and returns it.
    /// </summary>
    public bool CheckZhanShouZhuZhan()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenShenShou))
        { return false; }

        bool isCanLevelUp = GameManager.gameManager.PlayerDataPool.ShenShouData.CanShowShenShouUnitRedPoint();

        if (isCanLevelUp)
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_ZHANSHOU);
        }
        else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_ZHANSHOU);
        }

        return isCanLevelUp;
    }

    /// <summary>
    /// Mirrors the strengthen check into RED_POINT_ZHANSHOUQIANGHUA and returns it.
    /// </summary>
    public bool CheckZhanShouQiangHua()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenShenShou))
        { return false; }

        bool isCanLevelUp = GameManager.gameManager.PlayerDataPool.ShenShouData.CanShowStrengthenRedPoint();

        if (isCanLevelUp)
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_ZHANSHOUQIANGHUA);
        }
        else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_ZHANSHOUQIANGHUA);
        }

        return isCanLevelUp;
    }
    /// <summary>
    /// Both helpers always run. Their combined result sets RED_POINT_FULING and is returned to
    /// CheckEquipRedPoint.
    /// </summary>
    public bool CheckEquipGhostRedPoint()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OPEN_FULING))
        { return false; }

        bool isOpen = CheckEquipGhostCanOpen();
        bool isLevelUp = CheckFuLingLevelUp();

        if (isOpen || isLevelUp)
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_FULING);
        }
        else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_FULING);
        }

        return isOpen || isLevelUp;
    }

    /// <summary>
    /// Tests components 0 to 7 inclusive, eight in all, and stops at the first that can open.
    /// </summary>
    private bool CheckEquipGhostCanOpen()
    {
        for (int i = 0; i <= 7; i++)
        {
            if (EquipGhostData.CheckEquipGhostCanOpen(i))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Both static checks run before their results are combined.
    /// </summary>
    private bool CheckFuLingLevelUp()
    {
        bool isGong = EquipGhostData.CheckFuLingLevelUp_Gong();
        bool isYu = EquipGhostData.CheckFuLingLevelUp_Yu();

        return isGong || isYu;
    }

    public bool CheckHuLingLevelUp()
    {
        return EquipGhostData.CheckHuLingLevelUp();
    }

    /// <summary>
    /// The processing stage picks the rule: stage 3 uses a stored flag, stages 4 and 5 use the
    /// helpers below, and any other stage returns false.
    /// </summary>
    public bool IsChangeJobRedPoint()
    {
        if (GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel == (int)EMingGeLimit.Ming_3)
        {
            return GameManager.gameManager.PlayerDataPool.IsChangeJobRedPoint;
        }
        else if (GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel == (int)EMingGeLimit.Ming_4)
        {
            return Is4ChangeJob();
        }
        else if (GameManager.gameManager.PlayerDataPool.ProcessingChangeJobLevel == (int)EMingGeLimit.Ming_5)
        {
            return Is5ChangeJob();
        }
        return false;
    }

    /// <summary>
    /// The first MingGe row whose lock flag is clear decides the answer by the bag count of its
    /// needed item. Only when every existing row is locked does the level test at the end apply.
    /// </summary>
    public bool Is5ChangeJob()
    {
        for (int i = 1; i <= (int)EMingGeCount.Ming_Count; ++i)
        {
            Tab_MingGeBase tabMingGeBase = DataInstance<Tab_MingGeBase>.Instance.GetDataById(i);
            if (tabMingGeBase != null)
            {
                if (!BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_MingGeTab5Lock), i - 1))
                {
                    if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabMingGeBase.NeedItemId) >= tabMingGeBase.NeedItemCount)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        // Reached only with no unlocked row left. Level EM_Level_499 or above returns true.
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < (int)EM_Level.EM_Level_499)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// If every HunGe flag is set and the level reaches LIMIT_CHANGE_JOB_LVL, it returns true at
    /// once. Otherwise the first row with a clear flag decides by needed item count or current
    /// experience.
    /// </summary>
    public bool Is4ChangeJob()
    {
        bool bLimitLevel = true;
        int nMarkFlag = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_HunGeLock);
        int nPeakCount = 0;
        // Counts the set flags among the first Ming_Count positions; anything below the full count
        // blocks the early true.
        for (int i = 0; i < (int)EMingGeCount.Ming_Count; ++i)
        {
            if (BitOperator.GetBitFlag(nMarkFlag, i))
            {
                nPeakCount += 1;
            }
        }
        if (nPeakCount < (int)EMingGeCount.Ming_Count)
        {
            bLimitLevel = false;
        }

        if (GameManager.gameManager.PlayerDataPool.AttrData.Level < (int)EMissionLimit.LIMIT_CHANGE_JOB_LVL)
        {
            bLimitLevel = false;
        }

        if (bLimitLevel)
        {
            return bLimitLevel;
        }

        for (int i = 1; i <= (int)EMingGeCount.Ming_Count; ++i)
        {
            Tab_HunGeBase tabHunGeBase = DataInstance<Tab_HunGeBase>.Instance.GetDataById(i);
            if (tabHunGeBase != null)
            {
                if (!BitOperator.GetBitFlag(GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_HunGeLock), i - 1))
                {
                    if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabHunGeBase.NeedItemId) >= tabHunGeBase.NeedItemCount
                        || GameManager.gameManager.PlayerDataPool.AttrData.CurExp >= tabHunGeBase.NeedExp)
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Computes a join-reward and a round-reward condition and fires ET_ShowLevelMissionRedPoint
    /// for the JIYUAN type with their Or. It returns nothing and changes neither list.
    /// </summary>
    public void CheckMemoryChallengeRedPoint()
    {
        bool bIsJoinGet = false;
        bool bIsRoonGet = false;
        //未领取回合奖励，并且打过一次
        if (!ActivityUtils.IsJoinRewareDone())
        {
            if (ActivityUtils.GetMemoryChallengeFindCount() >= 1)
            {
                bIsJoinGet = true;
            }
        }
        //回合目标红点
        int nRound = ActivityUtils.GetDoneRounCout();
        // The round reward also needs more than 3 recorded rounds and at least one completed
        // round.
        if (!ActivityUtils.IsRoundRewardDone() && ActivityUtils.GetMemoryChallengeRound() > 3 && nRound > 0)
        {
            bIsRoonGet = true;
        }
        CEventManager.Instance.FireEvent(EEventType.ET_ShowLevelMissionRedPoint, (int)EJiYuanType.JIYUAN, bIsJoinGet || bIsRoonGet);
    }

    /// <summary>
    /// Without BenYuan data nothing changes. Otherwise one check drives the top-left hint and three
    /// others drive separate up-list entries. The refresh event is fired before the up-entries are
    /// updated.
    /// </summary>
    public void CheckBenYuanRedPoint()
    {
        if (GameManager.gameManager.PlayerDataPool.BenYuanData == null)
        {
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.BenYuanData.CheckRedPoint())
        {
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_BenYuan);
        }else
        {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_BenYuan);
        }   

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);

        if(GameManager.gameManager.PlayerDataPool.BenYuanData.CheckEquipRedPoint())
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_BENYUAN_EQUIP);
        }
        else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_BENYUAN_EQUIP);
        }

        if(GameManager.gameManager.PlayerDataPool.BenYuanData.CheckLevelUpByItemCount())
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_BENYUAN_LEVELUP);
        }else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_BENYUAN_LEVELUP);
        }

        if(GameManager.gameManager.PlayerDataPool.BenYuanData.CheckStepUpRedPoint())
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_BENYUAN_STEPUP);
        }else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_BENYUAN_STEPUP);
        }

    }

    /// <summary>
    /// Needs both the unlock bit and loaded data. The tab check sets the top-left hint; level-up
    /// and QiLing set their own up-list entries after the refresh event.
    /// </summary>
    public void CheckLingBaoRedPoint()
    {
        if (!BitOperator.GetBitFlag(GameManager.Instance.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenLingBao))
        { return; }

        if (GameManager.gameManager.PlayerDataPool.LingBaoData == null)
        {
            return;
        }


        if(GameManager.gameManager.PlayerDataPool.LingBaoData.CanShowLingBaoTabRedPoint())
        {
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_LingBao);
        }else
        {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_LingBao);
        }   
        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);

        if(GameManager.gameManager.PlayerDataPool.LingBaoData.CanLevelUp())
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_LINGBAO_LEVELUP);
        }else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_LINGBAO_LEVELUP);
        }

        if(GameManager.gameManager.PlayerDataPool.LingBaoData.CanQiLing())
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_LINGBAO_QILING);
        }else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_LINGBAO_QILING);
        }

    }

    /// <summary>
    /// Only considered while IsZhuHunFirst is set. Any listed item at JieLvl 7 or higher with
    /// neither level at 15, whose next ShenBing or BaoShi step is affordable, returns true.
    /// </summary>
    public bool CheckEquipZhuHun()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenZhuHun))
        { return false; }

        if(GameManager.gameManager.IsZhuHunFirst)
        {
            List<CItem> cItemList = ItemTool.GetZhuHunEquipList();

            for (int i = 0; i < cItemList.Count; i++)
            {
                CItem cItem = cItemList[i];

                if(cItem.GetEquipAttrTab.JieLvl >= 7 && cItem.ShenBingLevel != 15 && cItem.BaoShiLevel != 15)
                {
                    // Row ids are type * 1000 + current level, with type 0 for ShenBing and 1 for
                    // BaoShi. For example, type 12 at level 3 reads row 12003.
                    int nShenbingItemId = ItemTool.GetZhuHunType(cItem, 0) * 1000 + cItem.ShenBingLevel;
                    int nBaoshiItemId = ItemTool.GetZhuHunType(cItem, 1) * 1000 + cItem.BaoShiLevel;

                    Tab_EquipZhuHun tabEquipZhuHun = DataInstance<Tab_EquipZhuHun>.Instance.GetDataById(nShenbingItemId);
                    if (tabEquipZhuHun != null)
                    {
                        int nCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabEquipZhuHun.ItemId);
                        if(nCount >= tabEquipZhuHun.ItemCount)
                        {
                            return true;
                        }
                    }

                    Tab_EquipZhuHun tabEquipZhuHun2 = DataInstance<Tab_EquipZhuHun>.Instance.GetDataById(nBaoshiItemId);
                    if (tabEquipZhuHun2 != null)
                    {
                        int nCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabEquipZhuHun2.ItemId);
                        if(nCount >= tabEquipZhuHun2.ItemCount)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Level rows compare a passive value and battle-power rows compare the battle mission value
    /// with ScoreLimit. Their claim bits live in separate mission data; other row types are
    /// ignored.
    /// </summary>
    public bool CheckDailyRecharge()
    {
        List<Tab_DailyRecharge> lstTabRecharge = GetCopySceneList();
        if (lstTabRecharge.Count > 0)
        {
            int nBattle = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_RechargeBattlePower);
            // Only the remainder modulo MD_Max is compared as the level value.
            int nPassive = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_RechargeLevel) % (int)EMissionDataCmd.MD_Max;


            for (int i = 0; i < lstTabRecharge.Count; i++)
            {
                if (lstTabRecharge[i].Type == (int)EDailyRechargeType.EDRT_Level)
                {
                    if (nPassive >= lstTabRecharge[i].ScoreLimit && GetTreasureRecord(lstTabRecharge[i].ID, (int)EMissionDataId.Md_RechargeLevelLimit))
                    {
                        return true;
                    }
                }
                else if (lstTabRecharge[i].Type == (int)EDailyRechargeType.EDRT_BattlePower)
                {
                    if (nBattle >= lstTabRecharge[i].ScoreLimit && GetTreasureRecord(lstTabRecharge[i].ID, (int)EMissionDataId.Md_RechargeBattlePowerLimit))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Copies every Tab_DailyRecharge row into a new list in enumeration order; no filtering is
    /// done.
    /// </summary>
    private List<Tab_DailyRecharge> GetCopySceneList()
    {
        List<Tab_DailyRecharge> lstTabRecharge = new List<Tab_DailyRecharge>();
        IEnumerator iEnumerator = DataInstance<Tab_DailyRecharge>.Instance.GetData().GetEnumerator();
        while (iEnumerator.MoveNext())
        {
            Tab_DailyRecharge tabCopyScene = ((KeyValuePair<int, Tab_DailyRecharge>)(iEnumerator.Current)).Value;
            lstTabRecharge.Add(tabCopyScene);
        }
        return lstTabRecharge;
    }

    /// <summary>
    /// General form of the bit test: reads mission data Md and returns true when bit Index is
    /// clear. The shift uses only the low five bits of Index.
    /// </summary>
    public bool GetTreasureRecord(int Index, int Md)
    {
        if ((GameManager.gameManager.MissionManager.Missions.GetMissionDataById(Md) & (1 << Index)) == 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Forwards to PetData; used as the last option in CheckXunYang's chain.
    /// </summary>
    public bool CheckShengLingRedPoint()
    {
        return GameManager.gameManager.PlayerDataPool.PetData.CheckShengLingRedPoint();
    }

    /// <summary>
    /// Needs both JieYuan and JieSoulStone data. Either one's check lights the top-left hint, and
    /// two more checks drive separate up-list entries.
    /// </summary>
    public void CheckJieYuanRedPoint()
    {
        if (GameManager.gameManager.PlayerDataPool.JieYuanData == null)
        {
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.JieSoulStoneData == null)
        {
            return;
        }

        bool tempRedPoint1 = GameManager.gameManager.PlayerDataPool.JieYuanData.CheckRedPoint();
        bool tempRedPoint2 = GameManager.gameManager.PlayerDataPool.JieSoulStoneData.CanShowRedPoint();

        if (tempRedPoint1 || tempRedPoint2)
        {
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_JieYuan);
        }else
        {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_JieYuan);
        }   

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);

        if(GameManager.gameManager.PlayerDataPool.JieYuanData.CheckEquipRedPoint())
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_JIEYUAN_EQUIP);
        }
        else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_JIEYUAN_EQUIP);
        }

        if(GameManager.gameManager.PlayerDataPool.JieYuanData.CheckLevelUpBtnRedPoint())
        {
            AddUpAndRedPoint(EUpAndRedPointType.RED_POINT_JIEYUAN_LEVELUP);
        }else
        {
            DelUpAndRedPoint(EUpAndRedPointType.RED_POINT_JIEYUAN_LEVELUP);
        }
    }

    /// <summary>
    /// Handles ET_ShowBlessingBG. With no level row for the current blessing level it returns
    /// without changing the list; at MAX_LEVEL or above the hint is cleared.
    /// </summary>
    public void CheckBlessingRed()
    {
        bool IsRed = false;

        Tab_LevelSealAttr tabLevelSealAttr = DataInstance<Tab_LevelSealAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.BlessingLevel);
        if (tabLevelSealAttr == null)
        {
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.BlessingLevel < (int)EConstData.MAX_LEVEL)
        {

            // Three consecutive item ids are tested, the given one and the next two; owning any of
            // them lights the hint.
            int nItemId = 103000710;
            for (int i = 0; i < 3; i++)
            {
                if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(nItemId) > 0)
                {
                    IsRed = true;
                }
                nItemId++;
            }

            // Stored experience plus the current experience must reach the level row's Exp.
            if ((GameManager.gameManager.PlayerDataPool.BlessingExp + GameManager.gameManager.PlayerDataPool.curBlessingExp) >= tabLevelSealAttr.Exp)
            {
                IsRed = true;
            }

        }


        if (IsRed)
        {
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_Blessings);
        }
        else
        {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_Blessings);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);
    }

    /// <summary>
    /// When CuiLian is already possible, the strengthen scan is skipped; either one lights the
    /// Diamond top-left hint.
    /// </summary>
    public void CheckDiamondCuiLianRedPoint()
    {
        if (!BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, (int)EM_FunctionUnLock.OpenDiamondLvlUp))
        { return; }

        bool bIsCanCuiLian = GameManager.Instance.PlayerDataPool.InlayData.CheckCuiLianRedPoint();

        bool bIsCanStrengthen = bIsCanCuiLian ? true : CheckDiamondStrengthenRedPoint();

        if (bIsCanCuiLian || bIsCanStrengthen)
        {
            AddOtherRedPoint(ETopLeftRedPointType.TopLeftRed_Diamond);
        }
        else
        {
            DelOtherRedPoint(ETopLeftRedPointType.TopLeftRed_Diamond);
        }

        CEventManager.Instance.FireEvent(EEventType.ET_RefreshTopLevelRedPointData);
    }

    /// <summary>
    /// Scans components 0 to 15 and returns true for the first slot with at least one unlocked,
    /// filled socket whose diamond strengthen level has a next row and whose current row's item
    /// cost the bag covers.
    /// </summary>
    public bool CheckDiamondStrengthenRedPoint()
    {
        for (int i = 0; i < 16; i++)
        {
            // Bounds keep i below the Invalid component and inside InlayData.m_Data, so slots
            // without data are skipped.
            if (i < (int)EM_EquipComponent.Invalid &&
                i < GameManager.gameManager.PlayerDataPool.InlayData.m_Data.Count && i >= 0)
            {
                // An unset StrengthenLvl is read as level 0.
                int nLvl = GameManager.gameManager.PlayerDataPool.InlayData.m_Data[i].StrengthenLvlSpecified
                    ? GameManager.gameManager.PlayerDataPool.InlayData.m_Data[i].StrengthenLvl
                    : 0;
            
                Tab_DiamondSet tdbSet = DataInstance<Tab_DiamondSet>.Instance.GetDataById(i);
                if (tdbSet != null && GetSlotArrayNum(i) != 0)
                {
                    // Keys are slot type * 10000 + level. For example, type 3 at level 7 reads
                    // 30007, and 30008 must exist to show there is a next level.
                    Tab_DiamondStrengthen tdbDS =
                        DataInstance<Tab_DiamondStrengthen>.Instance.GetDataById(tdbSet.SlotTypeList[0] * 10000 + nLvl);
                    if (tdbDS != null &&
                        DataInstance<Tab_DiamondStrengthen>.Instance.GetDataById(tdbSet.SlotTypeList[0] * 10000 + nLvl + 1) != null)
                    {
                        int nRes = GameManager.Instance.PlayerDataPool.BackPack.GetItemCountByDataId(tdbDS.NeedItemId);
                        if (nRes >= tdbDS.NeedItemNum)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Counts sockets of the worn item at this component that hold a known diamond id and are
    /// unlocked. A null slot array or no worn item gives 0.
    /// </summary>
    private int GetSlotArrayNum(int nEquipPoint)
    {
        int nRetn = 0;

        if (GameManager.gameManager.PlayerDataPool.InlayData.m_Data[nEquipPoint].SlotArray != null)
        {
            CItem item = GameManager.Instance.PlayerDataPool.EquipPack.GetEquipedItemByComponent(nEquipPoint);
            if (item == null) return 0;

            for (int i = 0; i < GameManager.gameManager.PlayerDataPool.InlayData.m_Data[nEquipPoint].SlotArray.Count; i++)
            {
                int slot = GameManager.gameManager.PlayerDataPool.InlayData.m_Data[nEquipPoint].SlotArray[i];

                // InlayData.IsSlotUnLock decides per socket; locked sockets are not counted even
                // when they hold a diamond.
                bool locked = !InlayData.IsSlotUnLock(item, nEquipPoint, i, null);

                if (DataInstance<Tab_DiamondBase>.Instance.GetDataById(slot) != null && !locked)
                {
                    nRetn++;
                }
            }
        }

        return nRetn;
    }

    /// <summary>
    /// Returns true when festival investment tiers remain beyond the current one, the investment
    /// has not timed out, and it is not yet opened. Without timeout it also returns true from one
    /// day before FesInvestEndTime onward.
    /// </summary>
    public bool CheckFesInvest()
    {
        bool isHaveAll = true;

        int nMyLootIndex = GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_FestivalInvestactingId);

        ServerConfig serverCfg = GameManager.gameManager.ServerCfg;
        DateTime Time = new DateTime(ServerTimeHelper.CurServerTime * 10000);

        IEnumerator slk_iterator = DataInstance<Tab_YuanBaoInvestType>.Instance.GetData().GetEnumerator();
        while (slk_iterator.MoveNext())
        {
            KeyValuePair<int, Tab_YuanBaoInvestType> element = (KeyValuePair<int, Tab_YuanBaoInvestType>)(slk_iterator.Current);
            // Only festival-type rows matter; the first with an ID above the current index marks
            // that more tiers remain.
            if (element.Value.Type == (int)EM_YuanBaoInvestLimitType.YBILT_Fes_Invest)
            {
                if (element.Value.ID > nMyLootIndex)
                {
                    isHaveAll = false;
                    break;
                }
            }
        }

        if (!isHaveAll && GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_FestivalInvestOverTime) == 0
            && !GameManager.gameManager.PlayerDataPool.IsOpenFesTouzi)
        {
            return true;
        }
        else
        {
            // AddDays(-1) starts this branch one day before the configured end time.
            if (GameManager.gameManager.MissionManager.Missions.GetMissionDataById((int)EMissionDataId.Md_FestivalInvestOverTime) == 0
                && serverCfg.FesInvestEndTime.AddDays(-1) <= Time)
            {
                return true;
            }
        }
        return false;
    }
	public void CheckXingZhangRedPoint()
	{
	}
    #endregion
}
