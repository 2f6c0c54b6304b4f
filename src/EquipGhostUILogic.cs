/*
 * Drives an NGUI equipment-enhancement panel with four parts: a left grid of eight slots listing
 * equipped pieces and component types, a center panel with the selected component's current and
 * next level values and cost, a right grid of attribute rows, and a bottom money readout with
 * level-up buttons. Awake binds widgets from an AttributeList, builds both grids and listens for
 * UI open and hide events. Opening registers the panel's own events, fills the left list and
 * clicks its first slot; hiding unregisters them. A slot selection arrives as the current-ghost
 * event, which either locks the panel or fills the center, right and bottom parts from the level
 * table. The level-up button checks money, table rows and unlock state before sending a request,
 * and the level-up event redraws every part and plays effects.
 */
using UnityEngine;
using System.Collections;
using Games.Item;
using System.Collections.Generic;
using Shark;
using System;

public class EquipGhostUILogic : ComponentBase
{
    private GameObject m_GoldRoot;
    private GameObject m_GoldItem;
    private UIScrollView m_LeftScrowllView;
    private UIGrid m_LeftGrid;
    private GameObject m_EquipGhostItemObj;

    /// <summary>
    /// Component types that still need a slot in the left grid; refilled with eight types by
    /// ResetEquipRoleList, then trimmed of every type already shown by an equipped item.
    /// </summary>
    private List<int> m_EquipRoleList;
    /// <summary>
    /// Money type of the level row last shown in the center panel; UpdateBottomMoney only rewrites
    /// the bottom label when the event's type matches it, so it stays -1 and blocks updates until
    /// UpdateCenterGhostAttr has run once.
    /// </summary>
    private int m_CacheMonetType = -1;

    private GameObject m_CenterGhostPanel;
    private UIItemCtrl m_EquipItemCtrl;
    private UISprite m_CenterMoneyIcon;
    private UILabel m_GhostCost;
    private UILabel m_CurGhostLvl;
    private UILabel m_NextGhostLvl;
    private GameObject m_LevelArrow;
    private UILabel m_CurAttr;
    private UILabel m_NextAttr;
    private GameObject m_AttrArrow;
    private UILabel m_HelpTitle;
    private GameObject m_LockIcon;

    private GameObject m_GhostLvlObj;
    private UILabel m_GhostLevel;
    private UISprite m_LevelProgress;
    private UISprite m_LevelProgress2;
    /// <summary>
    /// Two anchors that each get their own copy of the same level-up effect in PlayLevelUpEffect.
    /// </summary>
    private GameObject[] m_LevelUpEffectRoots;
    private GameObject m_CenterEffectRoot;
    /// <summary>
    /// Component last passed to UpdateCurGhost, read by LevelUpBtnOnClick; -1 until a slot has been
    /// selected.
    /// </summary>
    private int m_CurSelectComponent;

    private GameObject m_NoOpenTitle;

    private GameObject m_RightGhostPanel;
    private UIScrollView m_RightScrollView;
    private UIGrid m_RightGrid;
    private GameObject m_GhostAttrItemObj;

    private GameObject m_BottomMoneyObj;
    private UISprite m_BottomMoneyIcon;
    private UILabel m_BottomMoneyLabel;
    private GameObject m_LevelUpBtn;
    private GameObject m_JieBtn;
    private GameObject m_NoOpenBtn;

    private GameObject m_HuLingRedPoint;
    private GameObject m_LevelUpRedPoint;
    /// <summary>
    /// Resets state and binds every widget by indexing the AttributeList's object list with
    /// EquipGhostEANode values, so the enum order must match the list order set up on the prefab.
    /// </summary>
    private void InitInspector()
    {
        m_EquipRoleList = new List<int>();
        m_CurSelectComponent = -1;
        m_CacheMonetType = -1;

        AttributeList container = rootObj.GetComponent<AttributeList>();
        List<GameObject> childList = container.m_lstGameObj;
        m_GoldRoot = childList[(int)EquipGhostEANode.GoldRoot];
        m_GoldItem = childList[(int)EquipGhostEANode.GoldItem];
        
        m_LeftScrowllView = childList[(int)EquipGhostEANode.LeftScrollView].GetComponent<UIScrollView>();
        m_LeftGrid = childList[(int)EquipGhostEANode.LeftGrid].GetComponent<UIGrid>();
        m_EquipGhostItemObj = childList[(int)EquipGhostEANode.EquipGhostItemObj];

        m_CenterGhostPanel = childList[(int)EquipGhostEANode.CenterGhostPanel];
        // The item control needs its quality effect and title objects set here before ChangeItem
        // is used in UpdateCenterGhostAttr.
        m_EquipItemCtrl = CheckAndAddComp<UIItemCtrl>(childList[(int)EquipGhostEANode.EquipItemCtrl]);
        m_EquipItemCtrl.SetQualityEffect(childList[(int)EquipGhostEANode.EquipItemCtrlQualityEffect]);
        m_EquipItemCtrl.SetItemTitle(childList[(int)EquipGhostEANode.EquipItemCtrlItemTitle]);
        m_EquipItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_EquipItemCtrl.NoneBtnOnClick));
        
        m_CenterMoneyIcon = childList[(int)EquipGhostEANode.CenterMoneyIcon].GetComponent<UISprite>();
        m_GhostCost = childList[(int)EquipGhostEANode.GhostCost].GetComponent<UILabel>();
        m_CurGhostLvl = childList[(int)EquipGhostEANode.CurGhostLvl].GetComponent<UILabel>();
        m_NextGhostLvl = childList[(int)EquipGhostEANode.NextGhostLvl].GetComponent<UILabel>();
        m_LevelArrow = childList[(int)EquipGhostEANode.LevelArrow];
        m_CurAttr = childList[(int)EquipGhostEANode.CurAttr].GetComponent<UILabel>();
        m_NextAttr = childList[(int)EquipGhostEANode.NextAttr].GetComponent<UILabel>();
        m_AttrArrow = childList[(int)EquipGhostEANode.AttrArrow];
        m_HelpTitle = childList[(int)EquipGhostEANode.HelpTitle].GetComponent<UILabel>();
        m_LockIcon = childList[(int)EquipGhostEANode.LockIcon];

        m_GhostLvlObj = childList[(int)EquipGhostEANode.GhostLvlObj];
        m_GhostLevel = childList[(int)EquipGhostEANode.GhostLevel].GetComponent<UILabel>();
        m_LevelProgress = childList[(int)EquipGhostEANode.LevelProgress].GetComponent<UISprite>();
        m_LevelProgress2 = childList[(int)EquipGhostEANode.LevelProgress2].GetComponent<UISprite>();
        m_LevelUpEffectRoots = new GameObject[]
        {
            childList[(int)EquipGhostEANode.LevelUpEffectRoot1],
            childList[(int)EquipGhostEANode.LevelUpEffectRoot2]
        };
        m_CenterEffectRoot = childList[(int)EquipGhostEANode.CenterEffectRoot];

        m_NoOpenTitle = childList[(int)EquipGhostEANode.NoOpenTitle];

        m_RightGhostPanel = childList[(int)EquipGhostEANode.RightGhostPanel];
        m_RightScrollView = childList[(int)EquipGhostEANode.RightScrollView].GetComponent<UIScrollView>();
        m_RightGrid = childList[(int)EquipGhostEANode.RightGrid].GetComponent<UIGrid>();
        m_GhostAttrItemObj = childList[(int)EquipGhostEANode.GhostAttrItemObj];

        m_BottomMoneyObj = childList[(int)EquipGhostEANode.BottomMoneyObj];
        m_BottomMoneyIcon = childList[(int)EquipGhostEANode.BottomMoneyIcon].GetComponent<UISprite>();
        m_BottomMoneyLabel = childList[(int)EquipGhostEANode.BottomMoneyLabel].GetComponent<UILabel>();
        m_LevelUpBtn = childList[(int)EquipGhostEANode.LevelUpBtn];
        m_JieBtn = childList[(int)EquipGhostEANode.JieBtn];
        m_NoOpenBtn = childList[(int)EquipGhostEANode.NoOpenBtn];

        m_HuLingRedPoint = childList[(int)EquipGhostEANode.HuLingRedPoint];
        m_LevelUpRedPoint = childList[(int)EquipGhostEANode.LevelUpRedPoint];

        // Buttons are wired by position in the AttributeList, not by name; indices 2 and 3 both
        // lead to LevelUpBtnOnClick.
        List<UIButton> buttons = container.m_lstUIButton;
        buttons[0].onClick.Add(new EventDelegate(HelpBtnOnClcik));
        buttons[1].onClick.Add(new EventDelegate(HuLingBtnOnClick));
        buttons[2].onClick.Add(new EventDelegate(LevelUpBtnOnClick));
        buttons[3].onClick.Add(new EventDelegate(LevelUpBtnOnClick));
    }

    /// <summary>
    /// Order matters: widgets must be bound before the grids are built, and the grids must exist
    /// before HandleOnEnable fills and clicks them.
    /// </summary>
    public override void Awake()
    {
        InitInspector();

        // The gold item is cloned under m_GoldRoot so the UIMoneyOpt found below comes from that
        // clone or from something already under the root.
        GameObject goldItem = NGUITools.AddChild(m_GoldRoot, m_GoldItem, true);
        CheckAndAddComp(goldItem, typeof(GoldItem));
        UIMoneyOpt moneyOpt = m_GoldRoot .transform.GetComponentInChildren<UIMoneyOpt>();
        // Only the first two of the four money slots get a real type; the other two are set to
        // MONEYTYPE_INVALID.
        moneyOpt.InitBtn(MONEYTYPE.MONEYTYPE_LINGGONG, MONEYTYPE.MONEYTYPE_LINGYU, MONEYTYPE.MONEYTYPE_INVALID, MONEYTYPE.MONEYTYPE_INVALID);

        InitLeftList();
        InitRightList();

        // Called once by hand because the panel is already open when Awake runs, so the ON_UI_OPEN
        // event for this open may not reach the handler registered below.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ON_UI_OPEN, (MyEventHandler<string>)HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ON_UI_HIDE, (MyEventHandler<string>)HandleOnDisable);
    }

    /// <summary>
    /// Reacts only when the opened UI passes IsEqualObjName. It registers the seven panel events,
    /// then rebuilds the left list from a fresh role list and selects the first slot, so the panel
    /// always opens on the first entry.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent((EEventType)(int)EventID.EG_COMPONENT_UPDATE, (MyEventHandler<int>)UpdateEquipGhostItem);
        CEventManager.Instance.RegisterEvent((EEventType)(int)EventID.EG_SELECT_ALL_FALSE, (MyEventHandler)SetEquipGhostSelectAllFalse);
        CEventManager.Instance.RegisterEvent((EEventType)(int)EventID.EG_CUR_GHOST_UPDATE, (MyEventHandler<int>)UpdateCurGhost);
        CEventManager.Instance.RegisterEvent((EEventType)(int)EventID.EG_BOTTOM_MONEY_UPDATE, (MyEventHandler<MONEYTYPE>)UpdateBottomMoney);
        CEventManager.Instance.RegisterEvent((EEventType)(int)EventID.EG_ON_LEVEL_UP_REQ, (MyEventHandler<int>)OnGhostLevelUp);
        CEventManager.Instance.RegisterEvent((EEventType)(int)EventID.EG_CHECK_REDPOINT, (MyEventHandler)CheckEquipGhostRedPoint);
        CEventManager.Instance.RegisterEvent((EEventType)(int)EventID.EG_UPDATE_LEVELUP_REDPOINT, (MyEventHandler<bool>)UpdateGhostLevelUpRedPoint);

        // Must come before UpdateLeftList, which only removes types from m_EquipRoleList and never
        // refills it.
        ResetEquipRoleList();
        UpdateLeftList();
        SelectFitst();
        CheckEquipGhostRedPoint();
    }

    /// <summary>
    /// Mirrors HandleOnEnable, removing the same seven handlers, so panel events are only handled
    /// while this UI is open.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.UnRegisterEvent((EEventType)EventID.EG_COMPONENT_UPDATE, (MyEventHandler<int>)UpdateEquipGhostItem);
        CEventManager.Instance.UnRegisterEvent((EEventType)EventID.EG_SELECT_ALL_FALSE, (MyEventHandler)SetEquipGhostSelectAllFalse);
        CEventManager.Instance.UnRegisterEvent((EEventType)(int)EventID.EG_CUR_GHOST_UPDATE, (MyEventHandler<int>)UpdateCurGhost);
        CEventManager.Instance.UnRegisterEvent((EEventType)EventID.EG_BOTTOM_MONEY_UPDATE, (MyEventHandler<MONEYTYPE>)UpdateBottomMoney);
        CEventManager.Instance.UnRegisterEvent((EEventType)EventID.EG_ON_LEVEL_UP_REQ, (MyEventHandler<int>)OnGhostLevelUp);
        CEventManager.Instance.UnRegisterEvent((EEventType)EventID.EG_CHECK_REDPOINT, (MyEventHandler)CheckEquipGhostRedPoint);
        CEventManager.Instance.UnRegisterEvent((EEventType)EventID.EG_UPDATE_LEVELUP_REDPOINT, (MyEventHandler<bool>)UpdateGhostLevelUpRedPoint);
    }

    /// <summary>
    /// Clicks the first left slot. Because GetEquip puts pieces that can level up first, this lands
    /// on a levelable piece whenever one exists; it needs at least one child, which InitLeftList
    /// provides.
    /// </summary>
    private void SelectFitst()
    {
        EquipGhostItem obj = (EquipGhostItem)CheckAndAddComp(m_LeftGrid.transform.GetChild(0).gameObject, typeof(EquipGhostItem)) ;
        obj.FirstClick();
    }

    /// <summary>
    /// Creates eight slot objects only when the grid is empty, so calling it again on a grid that
    /// already has children adds nothing.
    /// </summary>
    private void InitLeftList()
    {
        if (m_LeftGrid.transform.childCount == 0)
        {
            for (int i = 0; i < 8; i++)
            {
                GameObject obj = NGUITools.AddChild(m_LeftGrid.gameObject, m_EquipGhostItemObj, true);
                CheckAndAddComp(obj, typeof(EquipGhostItem));
            }
        }
    }

    /// <summary>
    /// Collects equipped pieces whose component is not amulet, neck or finger and for which
    /// IsHaveGhost holds. Pieces passing CheckFuLingLevelUp come first and the rest after, each
    /// group sorted by ascending component value; for example components 5 (levelable), 2 (not) and
    /// 1 (levelable) come out as 1, 5, 2.
    /// </summary>
    private List<CItem> GetEquip()
    {
        List<CItem> matchEquipList = new List<CItem>();

        List<CItem> totalItemList = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();

        List<CItem> canUpList = new List<CItem>();
        List<CItem> noUpList = new List<CItem>();

        for (int i = 0; i < totalItemList.Count; i++)
        {
            CItem item = totalItemList[i];
            if (item.GetEquipAttrTab.Component != (int)COMPONENTTYPE.COMPONENTTYPE_AMULET
                && item.GetEquipAttrTab.Component != (int)COMPONENTTYPE.COMPONENTTYPE_NECK
                && item.GetEquipAttrTab.Component != (int)COMPONENTTYPE.COMPONENTTYPE_FINGER)
            {
                if (GameManager.gameManager.PlayerDataPool.EquipGhostData.IsHaveGhost(item.GetEquipAttrTab.Component))
                {
                    if (EquipGhostData.CheckFuLingLevelUp(item.GetEquipAttrTab.Component))
                    {
                        canUpList.Add(item);
                    }
                    else
                    {
                        noUpList.Add(item);
                    }
                }
            }
        }

        // The subtraction comparer is fine here because component values are small enums and
        // cannot overflow an int.
        canUpList.Sort((CItem left, CItem right) =>
        {
            return left.GetEquipAttrTab.Component - right.GetEquipAttrTab.Component;
        });

        noUpList.Sort((CItem left, CItem right) =>
        {
            return left.GetEquipAttrTab.Component - right.GetEquipAttrTab.Component;
        });

        matchEquipList.AddRange(canUpList);
        matchEquipList.AddRange(noUpList);

        return matchEquipList;
    }

    private void ResetEquipRoleList()
    {
        m_EquipRoleList.Clear();

        m_EquipRoleList.Add((int)COMPONENTTYPE.COMPONENTTYPE_CHEST);
        m_EquipRoleList.Add((int)COMPONENTTYPE.COMPONENTTYPE_FEET);
        m_EquipRoleList.Add((int)COMPONENTTYPE.COMPONENTTYPE_WAIST);
        m_EquipRoleList.Add((int)COMPONENTTYPE.COMPONENTTYPE_WRISTS);
        m_EquipRoleList.Add((int)COMPONENTTYPE.COMPONENTTYPE_ARMS);
        m_EquipRoleList.Add((int)COMPONENTTYPE.COMPONENTTYPE_LEGS);
        m_EquipRoleList.Add((int)COMPONENTTYPE.COMPONENTTYPE_PANTS);
        m_EquipRoleList.Add((int)COMPONENTTYPE.COMPONENTTYPE_HEAD);
    }

    /// <summary>
    /// Fills the left grid: slots 0 to n-1 take the n pieces from GetEquip, and the next slots take
    /// the component types still left in m_EquipRoleList. With three pieces, five types stay, so
    /// slots 0-2 show items and 3-7 show bare types. The grid is then laid out again and the scroll
    /// view reset to the top.
    /// </summary>
    private void UpdateLeftList()
    {
        List<CItem> itemList = GetEquip();

        //remove
        for (int i = 0; i < itemList.Count; i++)
        {
            // Contains guards Remove so a piece whose type is not in the list is simply skipped.
            if (m_EquipRoleList.Contains(itemList[i].GetEquipAttrTab.Component))
            {
                m_EquipRoleList.Remove(itemList[i].GetEquipAttrTab.Component);
            }
        }

        int count = 0;
        for (int i = 0; i < itemList.Count; i++)
        {
            EquipGhostItem obj = (EquipGhostItem)CheckAndAddComp(m_LeftGrid.transform.GetChild(count).gameObject, typeof(EquipGhostItem));
            obj.InitEquipGhostItem(itemList[i]);
            count++;
        }

        for (int i = 0; i < m_EquipRoleList.Count; i++)
        {
            EquipGhostItem obj = (EquipGhostItem)CheckAndAddComp(m_LeftGrid.transform.GetChild(count + i).gameObject, typeof(EquipGhostItem));
            obj.InitEquipGhostItem(m_EquipRoleList[i]);
        }

        m_LeftGrid.Reposition();
        m_LeftScrowllView.ResetPosition();
    }

    /// <summary>
    /// Same fill as UpdateLeftList, but it resets the role list itself and leaves out Reposition
    /// and ResetPosition, so layout and scroll offset stay as they were. It is used after changes
    /// while the panel is open.
    /// </summary>
    private void UpdateLeftListByAfter()
    {
        ResetEquipRoleList();

        List<CItem> itemList = GetEquip();

        //remove
        for (int i = 0; i < itemList.Count; i++)
        {
            if (m_EquipRoleList.Contains(itemList[i].GetEquipAttrTab.Component))
            {
                m_EquipRoleList.Remove(itemList[i].GetEquipAttrTab.Component);
            }
        }

        int count = 0;
        for (int i = 0; i < itemList.Count; i++)
        {
            EquipGhostItem obj = CheckAndAddComp<EquipGhostItem>(m_LeftGrid.transform.GetChild(count).gameObject);
            obj.InitEquipGhostItem(itemList[i]);
            count++;
        }

        for (int i = 0; i < m_EquipRoleList.Count; i++)
        {
            EquipGhostItem obj = CheckAndAddComp<EquipGhostItem>(m_LeftGrid.transform.GetChild(count + i).gameObject);
            obj.InitEquipGhostItem(m_EquipRoleList[i]);
        }
    }

    /// <summary>
    /// Handles the component-update event: rebuilds the left slots, then finds the first slot
    /// holding nComponent, refreshes it and clicks it; if no slot matches, only the rebuild
    /// happens.
    /// </summary>
    private void UpdateEquipGhostItem(int nComponent)
    {
        UpdateLeftListByAfter();

        for (int i = 0; i < m_LeftGrid.transform.childCount; i++)
        {
            EquipGhostItem item = m_LeftGrid.transform.GetChild(i).GetComponent<EquipGhostItem>();
            if (item.Component == nComponent)
            {
                item.UpdateItem(nComponent);
                item.FirstClick();
                break;
            }
        }
    }

    /// <summary>
    /// Clears the selection on every left slot; used as the handler for the select-all-false event.
    /// </summary>
    private void SetEquipGhostSelectAllFalse()
    {
        for (int i = 0; i < m_LeftGrid.transform.childCount; i++)
        {
            EquipGhostItem obj = (EquipGhostItem)CheckAndAddComp(m_LeftGrid.transform.GetChild(i).gameObject, typeof(EquipGhostItem));
            obj.SetSelectFalse();
        }
    }

    /// <summary>
    /// Remembers the selected component, then shows the full panel only if a ghost exists for it
    /// and an item is equipped in that component; any other case shows the locked view.
    /// </summary>
    private void UpdateCurGhost(int nComponent)
    {
        m_CurSelectComponent = nComponent;
        if (GameManager.gameManager.PlayerDataPool.EquipGhostData.IsHaveGhost(nComponent))
        {
            if (GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(nComponent) != null)
            {
                ShowCurGhostPanel(nComponent);
            }
            else
            {
                ShowNoOpenPanel();
            }
        }
        else
        {
            ShowNoOpenPanel();
        }
    }

    /// <summary>
    /// Locked view: hides the center, right and level parts and the level-up and Jie buttons, and
    /// shows the no-open title, no-open button and lock icon.
    /// </summary>
    private void ShowNoOpenPanel()
    {
        m_CenterGhostPanel.SetActive(false);
        m_NoOpenTitle.SetActive(true);

        m_LevelUpBtn.SetActive(false);
        m_NoOpenBtn.SetActive(true);
        m_BottomMoneyObj.SetActive(false);

        m_RightGhostPanel.SetActive(false);
        m_GhostLvlObj.SetActive(false);

        m_LockIcon.SetActive(true);
        m_JieBtn.SetActive(false);
    }

    /// <summary>
    /// Opposite of ShowNoOpenPanel, but it leaves the Jie button to UpdateCenterGhostAttr. The
    /// calls below must stay in this order: the center step sets m_CacheMonetType, which
    /// UpdateBottom's money refresh needs, and UpdateBottom may then override the buttons when no
    /// next level row exists.
    /// </summary>
    private void ShowCurGhostPanel(int nComponent)
    {
        m_CenterGhostPanel.SetActive(true);
        m_NoOpenTitle.SetActive(false);

        m_LevelUpBtn.SetActive(true);
        m_NoOpenBtn.SetActive(false);
        m_BottomMoneyObj.SetActive(true);

        m_RightGhostPanel.SetActive(true);
        m_GhostLvlObj.SetActive(true);

        m_LockIcon.SetActive(false);


        UpdateCenterGhostAttr(nComponent);
        // Despite the name, this overload fills the right attribute grid.
        UpdateLeftList(nComponent);
        UpdateBottom(nComponent);
    }

    /// <summary>
    /// Reads the equipped item and the ghost level, then looks up the level row under key component
    /// * 10000 + level; for component 3 at level 25 the key is 30025 and the next row 30026. It
    /// returns early with no item, a level of -1 or a missing row, leaving earlier text in place.
    /// </summary>
    public void UpdateCenterGhostAttr(int nComponent)
    {
        CItem item = GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(nComponent);
        if (item == null)
        {
            return;
        }

        m_EquipItemCtrl.ChangeItem(item);

        int level = GameManager.gameManager.PlayerDataPool.EquipGhostData.GetGhostLevelByComponent(nComponent);
        if (level == -1)
        {
            return;
        }

        int key = nComponent * 10000 + level;
        Tab_EquipFuLingLevelUp data = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(key);
        if (data == null)
        {
            return;
        }

        m_GhostLevel.text = GetLevelString(data);


        // A level counts as max for its step when no next row exists or the level equals the
        // step's real level; then the Jie button replaces the level-up button.
        bool bIsMax = false;
        int stepRealLevel = EquipGhostData.GetRealLevel(data.Step);
        int nextKey = key + 1;
        Tab_EquipFuLingLevelUp nextdData = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(nextKey);
        if (nextdData == null || stepRealLevel == level)
        {
            bIsMax = true;
        }
        m_CurGhostLvl.text = data.ShowLevel.ToString();
        // AttrValue is stored in hundredths of a percent: 250 is shown as 2.5%.
        m_CurAttr.text = (data.AttrValue / 100.0f) + "%";
        if (bIsMax)
        {
            // At a step's end the next values are still shown when the next row is already
            // unlocked; otherwise the next-level widgets are hidden.
            if (EquipGhostData.IsUnLockFuLingLevel(nextdData))
            {
                m_NextGhostLvl.gameObject.SetActive(true);
                m_NextGhostLvl.text = nextdData.ShowLevel.ToString();
                m_LevelArrow.SetActive(true);
                m_NextAttr.gameObject.SetActive(true);
                m_NextAttr.text = (nextdData.AttrValue / 100.0f) + "%";
                m_AttrArrow.SetActive(true);
                m_HelpTitle.text = StrDictionary.GetSimpleString(1662416);
            }
            else
            {
                m_NextGhostLvl.gameObject.SetActive(false);
                m_LevelArrow.SetActive(false);
                m_NextAttr.gameObject.SetActive(false);
                m_AttrArrow.SetActive(false);
                m_HelpTitle.text = StrDictionary.GetSimpleString(1662417);
            }

            if (!m_JieBtn.activeSelf)
            {
                m_JieBtn.SetActive(true);
            }

            if (m_LevelUpBtn.activeSelf)
            {
                m_LevelUpBtn.SetActive(false);
            }
        }
        else
        {
            m_NextGhostLvl.gameObject.SetActive(true);
            m_NextGhostLvl.text = nextdData.ShowLevel.ToString();
            m_LevelArrow.SetActive(true);
            m_NextAttr.gameObject.SetActive(true);
            m_NextAttr.text = (nextdData.AttrValue / 100.0f) + "%";
            m_AttrArrow.SetActive(true);

            // Levels left in this step; with a layer level of 10 and ShowLevel 3 the help line
            // reads 7 followed by the dictionary text, in an NGUI color tag.
            int span = EquipGhostData.GetLayerLvl(data.Step) - data.ShowLevel;
            m_HelpTitle.text = "[0D7F20FF]" + span + StrDictionary.GetSimpleString(1662418);

            if (m_JieBtn.activeSelf)
            { 
                m_JieBtn.SetActive(false);
            }

            if (!m_LevelUpBtn.activeSelf)
            {
                m_LevelUpBtn.SetActive(true);
            }
        }

        // Both bars show progress through the step; ShowLevel 3 of layer level 10 fills 0.3.
        m_LevelProgress.fillAmount = (float)data.ShowLevel / EquipGhostData.GetLayerLvl(data.Step);
        m_LevelProgress2.fillAmount = (float)data.ShowLevel / EquipGhostData.GetLayerLvl(data.Step);

        // Cached so UpdateBottomMoney knows which currency the bottom label should follow.
        m_CacheMonetType = data.MoneyType;
        if (data.MoneyType == (int)MONEYTYPE.MONEYTYPE_LINGGONG)
        {
            m_CenterMoneyIcon.spriteName = "gold_028";
        }
        else if (data.MoneyType == (int)MONEYTYPE.MONEYTYPE_LINGYU)
        {
            m_CenterMoneyIcon.spriteName = "gold_029";
        }

        m_GhostCost.text = data.MoneyNum.ToString();
        // The cost label takes one color when the player's balance of that currency is below the
        // cost and another when it is enough.
        if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(data.MoneyType) < data.MoneyNum)
        {
            m_GhostCost.color = ixlavo.hotfix.Utils.GetColorByString("C51F40");
        }
        else
        {
            m_GhostCost.color = ixlavo.hotfix.Utils.GetColorByString("1851a6");
        }
    }

    /// <summary>
    /// Maps Step 1 to 9 to its dictionary string and appends the displayed level, e.g. Step 2 and
    /// ShowLevel 5 give that step's text followed by "  Lv.5"; any other step gives only "  Lv.5".
    /// </summary>
    public string GetLevelString(Tab_EquipFuLingLevelUp vData)
    {
        string levelStr = "";

        switch (vData.Step)
        {
            case 1:
                {
                    levelStr += StrDictionary.GetSimpleString(1662091);
                    break;
                }
            case 2:
                {
                        levelStr += StrDictionary.GetSimpleString(1662092);
                    break;
                }
            case 3:
                {
                    levelStr += StrDictionary.GetSimpleString(1662093);
                    break;
                }
            case 4:
                {
                    levelStr += StrDictionary.GetSimpleString(1662094);
                    break;
                }
            case 5:
                {
                    levelStr += StrDictionary.GetSimpleString(1662095);
                    break;
                }
            case 6:
                {
                    levelStr += StrDictionary.GetSimpleString(1662096);
                    break;
                }
            case 7:
                {
                    levelStr += StrDictionary.GetSimpleString(1662097);
                    break;
                }
            case 8:
                {
                    levelStr += StrDictionary.GetSimpleString(1662098);
                    break;
                }
            case 9:
                {
                    levelStr += StrDictionary.GetSimpleString(1662099);
                    break;
                }
        }

        levelStr += "  Lv." + vData.ShowLevel;

        return levelStr;
    }

    //right
    private void InitRightList()
    {
        // Builds eight attribute rows when the grid is empty, matching the row count that
        // UpdateLeftList(int) demands.
        if (m_RightGrid.transform.childCount == 0)
        {
            for (int i = 0; i < 8; i++)
            {
                GameObject obj = NGUITools.AddChild(m_RightGrid.gameObject, m_GhostAttrItemObj, true);
                CheckAndAddComp<GhostAttrItem>(obj);
            }
        }
    }

    /// <summary>
    /// Fills the right grid with the component's attribute rows in ID order, then lays it out and
    /// scrolls it to the top. When the row count differs from the grid's child count it returns
    /// without touching the grid, so old rows stay visible.
    /// </summary>
    private void UpdateLeftList(int nComponent)
    {
        List<Tab_EquipFuLingAttr> itemList = GetGhostAttrList(nComponent);
        if (itemList.Count != m_RightGrid.transform.childCount)
        {
            return;
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            GhostAttrItem obj = CheckAndAddComp<GhostAttrItem>(m_RightGrid.transform.GetChild(i).gameObject);
            obj.InitItem(itemList[i]);
        }

        m_RightGrid.Reposition();
        m_RightScrollView.ResetPosition();
    }

    /// <summary>
    /// Same fill without Reposition and ResetPosition, so the right grid keeps its scroll position
    /// after a level-up.
    /// </summary>
    private void UpdateLeftListByAfter(int nComponent)
    {
        List<Tab_EquipFuLingAttr> itemList = GetGhostAttrList(nComponent);
        if (itemList.Count != m_RightGrid.transform.childCount)
        {
            return; 
        }

        for (int i = 0; i < itemList.Count; i++)
        {
            GhostAttrItem obj = CheckAndAddComp<GhostAttrItem>(m_RightGrid.transform.GetChild(i).gameObject);
            obj.InitItem(itemList[i]);
        }
    }

    /// <summary>
    /// Scans every row of the attribute table and keeps those for nComponent, sorted by ascending
    /// ID; an unknown component gives an empty list.
    /// </summary>
    private List<Tab_EquipFuLingAttr> GetGhostAttrList(int nComponent)
    {
        List<Tab_EquipFuLingAttr> list = new List<Tab_EquipFuLingAttr>();

        Dictionary<int, Tab_EquipFuLingAttr>.Enumerator itor = DataInstance<Tab_EquipFuLingAttr>.Instance.GetData().GetEnumerator();
        while (itor.MoveNext())
        {
            Tab_EquipFuLingAttr vData = itor.Current.Value;
            if (vData.Component == nComponent)
            {
                list.Add(vData);
            }
        }
        // The dictionary enumerator is a struct taken by value, so it is disposed by hand here
        // rather than through foreach.
        itor.Dispose();

        list.Sort((Tab_EquipFuLingAttr left, Tab_EquipFuLingAttr right) =>
        {
            return left.ID - right.ID;
        });

        return list;
    }

    /// <summary>
    /// Shows the HuLing red point whenever CheckHuLingLevelUp holds.
    /// </summary>
    private void CheckEquipGhostRedPoint()
    {
        m_HuLingRedPoint.SetActive(EquipGhostData.CheckHuLingLevelUp());
    }

    private void UpdateGhostLevelUpRedPoint(bool bIsShow)
    {
        m_LevelUpRedPoint.SetActive(bIsShow);
    }

    /// <summary>
    /// Sets the bottom money icon and amount from the current level row, using the same key as
    /// UpdateCenterGhostAttr. When there is no next row it shows only the no-open button,
    /// overriding whatever the center step set.
    /// </summary>
    public void UpdateBottom(int nComponent)
    {
        int level = GameManager.gameManager.PlayerDataPool.EquipGhostData.GetGhostLevelByComponent(nComponent);
        if (level == -1)
        {
            return;
        }

        int key = nComponent * 10000 + level;
        Tab_EquipFuLingLevelUp data = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(key);
        if (data == null)
        {
            return;
        }

        if (data.MoneyType == (int)MONEYTYPE.MONEYTYPE_LINGGONG)
        {
            m_BottomMoneyIcon.spriteName = "gold_028";
        }
        else if (data.MoneyType == (int)MONEYTYPE.MONEYTYPE_LINGYU)
        {
            m_BottomMoneyIcon.spriteName = "gold_029";
        }

        // Only rewrites the label when m_CacheMonetType already holds this money type.
        UpdateBottomMoney((MONEYTYPE)data.MoneyType);

        
        int nextKey = key + 1;
        Tab_EquipFuLingLevelUp nextData = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(nextKey);
        if (nextData == null)
        {
            m_NoOpenBtn.SetActive(true);
            m_LevelUpBtn.SetActive(false);
            m_JieBtn.SetActive(false);
        }
    }

    /// <summary>
    /// Handles money-change events: the label is rewritten only when the changed type is LINGGONG
    /// or LINGYU and equals the type of the level row on display; other changes are ignored.
    /// </summary>
    public void UpdateBottomMoney(MONEYTYPE eType)
    {
        if (eType == MONEYTYPE.MONEYTYPE_LINGGONG && m_CacheMonetType == (int)MONEYTYPE.MONEYTYPE_LINGGONG)
        {
            m_BottomMoneyLabel.text = ixlavo.hotfix.Utils.GetBigValueString(GameManager.gameManager.PlayerDataPool.Money.GetMoney_LingGong());
        }
        else if (eType == MONEYTYPE.MONEYTYPE_LINGYU && m_CacheMonetType == (int)MONEYTYPE.MONEYTYPE_LINGYU)
        {
            m_BottomMoneyLabel.text = ixlavo.hotfix.Utils.GetBigValueString(GameManager.gameManager.PlayerDataPool.Money.GetMoney_LingYu());
        }
    }

    #region 升级反馈
    /// <summary>
    /// Handles the level-up event. It rebuilds the left slots in place, refreshes and selects the
    /// matching slot and updates red points on the others, then redraws the center, plays effects
    /// and redraws the right and bottom parts. There is no break, because every other slot still
    /// needs its red point update.
    /// </summary>
    private void OnGhostLevelUp(int nComponent)
    {
        UpdateLeftListByAfter();

        for (int i = 0; i < m_LeftGrid.transform.childCount; i++)
        {
            EquipGhostItem item = (EquipGhostItem)CheckAndAddComp(m_LeftGrid.transform.GetChild(i).gameObject, typeof(EquipGhostItem));
            if (item.Component == nComponent)
            {
                item.UpdateItem(nComponent);
                item.SetSelect();

                // When the upgraded slot no longer shows a red point, the coroutine later moves
                // the selection to slot 0, which holds a levelable piece if one exists.
                if (!item.IsRedPoint())
                {
                    AddAndProcessCoroutine(SelectRedPointItem());
                }
            }
            else
            {
                item.UpdateRedPoint();
            }
        }

        UpdateCenterGhostAttr(nComponent);

        PlayLevelUpEffect();

        UpdateLeftListByAfter(nComponent);

        UpdateBottom(nComponent);
    }

    /// <summary>
    /// Waits one second so the level-up feedback can show, then scrolls the left list back to the
    /// top and clicks its first slot.
    /// </summary>
    private IEnumerator SelectRedPointItem()
    {
        yield return new WaitForSeconds(1.0f);

        m_LeftScrowllView.ResetPosition();

        EquipGhostItem item = (EquipGhostItem)CheckAndAddComp(m_LeftGrid.transform.GetChild(0).gameObject, typeof(EquipGhostItem));
        item.ItemBtnOnClick();
    }

    /// <summary>
    /// Creates the attribute effect at both level-up anchors and the huling effect at the center
    /// anchor, with the arguments given below.
    /// </summary>
    public void PlayLevelUpEffect()
    {
        for (int i = 0; i < m_LevelUpEffectRoots.Length; i++)
        {
            EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_shuxingtisheng_01",
                                                m_LevelUpEffectRoots[i],
                                                0,
                                                "BG_UI_SB_shuxingtisheng_01",
                                                1000);
        }

        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_huling_03",
                                             m_CenterEffectRoot,
                                             0,
                                             "BG_ui_huling_03",
                                             1500);
    }
    #endregion

    #region Btn
    /// <summary>
    /// Plays the click sound and opens the help box with title and content taken from the client
    /// dictionary, left aligned.
    /// </summary>
    public void HelpBtnOnClcik()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        string strTitle = StrDictionary.GetClientDictionaryString("#{25001}");
        string strContent = StrDictionary.GetClientDictionaryString("#{25000}");
        HelpTipsUI.OpenWaitBox(strTitle, strContent, NGUIText.Alignment.Left);
    }

    /// <summary>
    /// Plays the click sound and opens UI 366.
    /// </summary>
    public void HuLingBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        UIManager.ShowUI(366);
    }

    /// <summary>
    /// Checks in order: ghost exists, item equipped, level row found, enough money, next row found.
    /// A failed check shows a tip or quietly returns. At a step's end with the next level still
    /// locked it shows the unlock text, and nothing is sent, not even a tip, if the unlock row is
    /// missing. In every other case it sends a request with OptType 1 and the selected component.
    /// </summary>
    public void LevelUpBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        if (GameManager.gameManager.PlayerDataPool.EquipGhostData.IsHaveGhost(m_CurSelectComponent))
        {
            if (GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipedItemByComponent(m_CurSelectComponent) == null)
            {
                MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662415));
                return;
            }
            int level = GameManager.gameManager.PlayerDataPool.EquipGhostData.GetGhostLevelByComponent(m_CurSelectComponent);
            int key = m_CurSelectComponent * 10000 + level;
            Tab_EquipFuLingLevelUp data = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(key);
            if (data == null)
            {
                return;
            }

            if (GameManager.gameManager.PlayerDataPool.Money.GetMoneyByType(data.MoneyType) < data.MoneyNum)
            {
                // The shortage tip is picked by currency: one string for LINGGONG and another for
                // any other type.
                MessageTipManager.ShowTips(data.MoneyType == (int)MONEYTYPE.MONEYTYPE_LINGGONG ? StrDictionary.GetSimpleString(1662419)
                                                                                               : StrDictionary.GetSimpleString(1662420));
                return;
            }

            int stepRealLevel = EquipGhostData.GetRealLevel(data.Step);
            int nextKey = key + 1;
            Tab_EquipFuLingLevelUp nextData = DataInstance<Tab_EquipFuLingLevelUp>.Instance.GetDataById(nextKey);
            if (nextData == null)
            {
                return;
            }

            bool bIsUnLock = EquipGhostData.IsUnLockFuLingLevel(nextData);
            // Reaching the step's real level only blocks the request while the next row is locked;
            // once it is unlocked the same request is sent.
            if (stepRealLevel == level && !bIsUnLock)
            {
                Tab_JuLingCSbase unlockData = DataInstance<Tab_JuLingCSbase>.Instance.GetDataById(nextData.UnlockId);
                if (unlockData != null)
                {
                    MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662421) + unlockData.LimitDesc);
                    return;
                }
            }
            else
            {
                Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipGhost_Ask sendInfo = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipGhost_Ask();
                sendInfo.OptType = 1;
                sendInfo.Param = m_CurSelectComponent;
                NetworkSystem.Instance.SendMessage(sendInfo);
            }
        }
    }
    #endregion

    /// <summary>
    /// Unregisters the panel events as if the UI were hidden, then drops the open and hide
    /// listeners added in Awake, so no handler on this object stays registered.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_UI_OPEN, (MyEventHandler<string>)HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ON_UI_HIDE, (MyEventHandler<string>)HandleOnDisable);
    }
}
