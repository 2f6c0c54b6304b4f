/*
 * Drives a tower challenge screen: a vertical grid of floor items on the left is kept in step with
 * a 3D tower model rendered into a texture, and the right side shows the selected floor's boss,
 * recommended power and rewards. Awake binds widgets from the attribute list, derives the next
 * floor id from mission data, builds per-floor cleared flags, fills the grid, then selects and
 * centers the lowest uncleared floor. Dragging or tapping the grid snaps the panel to fixed floor
 * Y stops and selects a floor, while Update slides the tower model in proportion to the panel's
 * clip offset. Per-open event subscriptions are added in HandleOnEnable and removed in
 * HandleOnDisable, both filtered by the root object's name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Games.FakeObject;
using Games.GlobeDefine;
using Games.Item;
using Games.LogicObj;
using Games.Mission;
using Shark;
using static Shark.GC_DispatchEventList;
using UnityEngine;

/// <summary>
/// Widget fields are null until SetAttributes runs, and the floor list, selection and tower effects
/// are rebuilt by Init and FillLeftScrollView, so Awake must bind widgets before touching any of
/// them.
/// </summary>
public class TowerPanel : ComponentBase
{
    private UIGrid m_leftGrid;
    private GameObject m_prfbGateTableItem;
    private UILabel m_bossRewardTipsLabel;
    private UILabel m_levelRewardTipsLabel;
    private GameObject m_levelRewardBtn;
    private GameObject m_bossDetailBtn;
    private UIScrollView m_bossRewardScrollView;
    private UIGrid m_bossRewardGrid;
    private UIScrollView m_levelRewardScrollView;
    private UIGrid m_levelRewardGrid;
    private GameObject m_prfbRwardItem;
    /// <summary>
    /// Tower model shown through m_texFakeObj; floor containers are looked up under its animation
    /// transform using the floor index as the name, and selection toggles a SelectArrow child
    /// there.
    /// </summary>
    private FakeObject m_towerShow;
    private UITexture m_texFakeObj;
    private UIModel m_monsterModel;
    private GameObject m_bossDetailPanel;
    private GameObject m_rewardPanel;
    private TweenAlpha m_rewardPanelTweenAlpha;
    private TweenAlpha m_bossPanelTweenAlpha;
    private UILabel m_dailyTipsLabel;
    private UISprite m_towerNameSprite;
    private GameObject m_enterBtn;
    private GameObject m_finishedSign;
    private UIWidget m_container;
    private UIPanel m_gridPanel;
    private SpringPanel m_springPanel;
    private UILabel m_monsterNameLabel;
    private UILabel m_bossLevelRewardTitleLabel;
    private GameObject m_bossRewardContainer;
    private UILabel m_recommendPowerLabel;
    private GameObject m_fogEffectPoint;
    private GameObject m_fogEffectPointTop;
    private GameObject m_wholeInfoPanel;
    private TweenPosition m_tweenPos;
    public GameObject pre_TowerGateTableItem;
    /// <summary>
    /// Floor whose data fills the right panel; apart from Awake's reset only GateTableItemOnClick
    /// replaces it, comparing rootObj so repeat clicks on the same floor are ignored.
    /// </summary>
    private TowerGateTableItem m_currentSelectedItem;
    private TowerGateTableItem m_nextRewardGateItem;
    /// <summary>
    /// Floor id as hundreds base plus floor index, for example 105 is floor 5 of tower 1; Init caps
    /// it at 1008.
    /// </summary>
    private int m_curBigTowerId;
    private int m_selectedBigTowerId;
    private List<int> m_bigTowerIdsList;
    /// <summary>
    /// Per-floor flags indexed by FloorIndex from GetTowerData: -1 for the two placeholder ends, 1
    /// for cleared, 0 for not yet cleared.
    /// </summary>
    private List<int> m_towerData;
    private List<int> m_rewardData;
    private List<Tab_CopySceneTower> m_copySceneData;
    private bool m_isRequestSuccess;
    private ScrollviewItemFit m_autoSelectItem;
    /// <summary>
    /// Ordered from the top floor down: entry k has FloorIndex childCount-1-k, so both ends are
    /// placeholders and a floor index f maps back to entry Count-f-1.
    /// </summary>
    private List<TowerGateTableItem> m_towerGateItemList;
    private string EFFECT_NAME_CAN_REDRAW;
    /// <summary>
    /// Static, so shared by every instance; GetBigTowerId sets it to the first CopySceneType 1
    /// limit row or null, and null makes EnterCopySceneBtnOnClick refuse.
    /// </summary>
    private static Tab_CopySceneLimit m_copySceneLimit;
    /// <summary>
    /// Touch position at the previous drag callback, not only at drag start; CommonDragMove
    /// overwrites it on every call so each move applies an incremental delta.
    /// </summary>
    private Vector2 m_mouseDownPos;
    private Vector3 m_orgTowerPos;
    /// <summary>
    /// Lets Update reset the model's world position once, on the first frame the model exists,
    /// before proportional scrolling starts.
    /// </summary>
    private bool m_isFirstTimeInit;
    /// <summary>
    /// Rest position taken from the prefab; it is the highest Y allowed while dragging and the zero
    /// point for the clip offset.
    /// </summary>
    private Vector3 m_gridPanelBottomPos;
    /// <summary>
    /// Lowest Y the panel may be dragged to; starts at m_gridPanelTopY and is narrowed in
    /// FillLeftScrollView so scrolling stops near the lowest locked floor.
    /// </summary>
    private Vector3 m_gridPanelTopPos;
    private UIPanel m_floorPanel;
    private float m_cellHeight;
    /// <summary>
    /// Set true by SetTowerOrgPos even when the fake-object row is missing, in which case
    /// m_orgTowerPos stays zero; Update moves the model only once it is true.
    /// </summary>
    private bool m_bIsSetPos;
    private float m_gridPanelTopY;
    /// <summary>
    /// Model local Y at the two ends of the scroll range; Update maps the clip offset linearly
    /// between m_towerBottomY and this value.
    /// </summary>
    private float m_towerBottomY;
    private float m_towerTopY;
    private string EFFECT_NAME_COMPLETE;
    private string EFFECT_NAME_CURRENT;
    private string EFFECT_NAME_LOCK;
    /// <summary>
    /// True when the next floor id is past 1008: every floor then shows the complete effect, none
    /// is locked, and entering is refused with a tip.
    /// </summary>
    private bool m_bIsAllGetThough;
    /// <summary>
    /// Set by the TowerOpenAnimOver event; FakeObjLoadOver then plays the slide-in tween instead of
    /// showing floor effects at once.
    /// </summary>
    private bool m_bFirstFunOpen;
    /// <summary>
    /// Grid panel Y for each snap stop, descending; a larger index moves the panel further down to
    /// bring floors with larger FloorIndex into view.
    /// </summary>
    private int[] m_floorYArr;

    public override void Awake()
    {
        m_currentSelectedItem = null;
        m_nextRewardGateItem = null;
        m_autoSelectItem = null;
        EFFECT_NAME_CAN_REDRAW = "BG_UI_baoxiang_tishi";
        m_isFirstTimeInit = true;
        m_bIsSetPos = false;
        m_gridPanelTopY = -1170;
        m_towerBottomY = -6.77f;
        m_towerTopY = -28.48f;
        EFFECT_NAME_COMPLETE = "2_jm_fuwenta_01";
        EFFECT_NAME_CURRENT = "2_jm_fuwenta_02";
        EFFECT_NAME_LOCK = "2_jm_fuwenta_03";
        m_bFirstFunOpen = false;
        // Nine stops for a ten-item list; GetNearPos treats adjacent pairs as intervals, and the
        // last stop equals m_gridPanelTopY.
        m_floorYArr = new int[9] { -203, -298, -430, -555, -680, -806, -933, -1057, -1170 };

        m_selectedBigTowerId = -1;

        m_copySceneData = new List<Tab_CopySceneTower>();
        m_towerGateItemList = new List<TowerGateTableItem>();
        m_towerGateItemList.Clear();
        // Every widget access below depends on the bindings made here.
        SetAttributes();

        m_bossDetailPanel.SetActive(false);
        // Captured before any scrolling so it is the clip-offset zero point for SetGridPanelPos
        // and Update; the top position reuses its x.
        m_gridPanelBottomPos = m_gridPanel.transform.localPosition;
        m_gridPanelTopPos = new Vector3(m_gridPanelBottomPos.x, m_gridPanelTopY);
        m_cellHeight = m_leftGrid.cellHeight;
        // Renames children so FillLeftScrollView can Find each one by its floor index.
        InitGridChildName();

        // The fake-object camera renders into its target texture, which this UITexture displays.
        m_texFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        if (m_towerShow == null)
        {
            m_towerShow = new FakeObject();
        }
        // The same model id is passed to SetTowerOrgPos below to read its table offsets.
        int towerModelId = 409999;
        m_towerShow.initFakeObject(towerModelId, GameManager.gameManager.ActiveScene.FakeObjTrans);
        m_towerShow.HideWeapons();

        m_dailyTipsLabel.text = StrDictionary.GetClientDictionaryString("#{8552}");

        // Arrow and effect calls made during Init do nothing while the model's animation is not
        // loaded; DelayToSetSelect reapplies them after FakeObjLoadOver.
        Init(GetBigTowerId());
        SetTowerOrgPos(towerModelId);
        // Called directly with the panel's own name so the per-open subscriptions exist now; later
        // TowerPanelDialogOpen and Close events carrying this name add and remove them again.
        HandleOnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.TowerPanelDialogOpen, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.TowerPanelDialogClose, HandleOnDisable);
    }

    /// <summary>
    /// Binds widgets by fixed position in the prefab's attribute list; indices 0 to 34 must match
    /// the prefab order, and an entry lacking the expected component leaves its field null.
    /// </summary>
    private void SetAttributes()
    {
        AttributeList attr = GetAttrList();
        m_leftGrid = attr.m_lstGameObj[0].GetComponent<UIGrid>();
        m_prfbGateTableItem = attr.m_lstGameObj[1];
        m_bossRewardTipsLabel = attr.m_lstGameObj[2].GetComponent<UILabel>();
        m_levelRewardTipsLabel = attr.m_lstGameObj[3].GetComponent<UILabel>();
        m_levelRewardBtn = attr.m_lstGameObj[4];
        m_bossDetailBtn = attr.m_lstGameObj[5];
        m_bossRewardScrollView = attr.m_lstGameObj[6].GetComponent<UIScrollView>();
        m_bossRewardGrid = attr.m_lstGameObj[7].GetComponent<UIGrid>();
        m_levelRewardScrollView = attr.m_lstGameObj[8].GetComponent<UIScrollView>();
        m_levelRewardGrid = attr.m_lstGameObj[9].GetComponent<UIGrid>();
        m_prfbRwardItem = attr.m_lstGameObj[10];
        // The reward template is activated only long enough to add and wire the UIItemCtrl on its
        // Item child, then hidden so the template itself never shows; FillReward activates each
        // clone it makes.
        m_prfbRwardItem.SetActive(true);
        UIItemCtrl item = CheckAndAddComp<UIItemCtrl>(m_prfbRwardItem.transform.Find("Item").gameObject);
        item.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(item.BtnOnClick));
        m_prfbRwardItem.SetActive(false);

        m_texFakeObj = attr.m_lstGameObj[11].GetComponent<UITexture>();
        m_monsterModel = CheckAndAddComp<UIModel>(attr.m_lstGameObj[12]);
        m_bossDetailPanel = attr.m_lstGameObj[13];
        m_rewardPanel = attr.m_lstGameObj[14];
        m_rewardPanelTweenAlpha = attr.m_lstGameObj[15].GetComponent<TweenAlpha>();
        m_bossPanelTweenAlpha = attr.m_lstGameObj[16].GetComponent<TweenAlpha>();
        m_dailyTipsLabel = attr.m_lstGameObj[17].GetComponent<UILabel>();
        m_towerNameSprite = attr.m_lstGameObj[18].GetComponent<UISprite>();
        m_enterBtn = attr.m_lstGameObj[19];
        m_finishedSign = attr.m_lstGameObj[20];
        m_container = attr.m_lstGameObj[21].GetComponent<UIWidget>();
        m_gridPanel = attr.m_lstGameObj[22].GetComponent<UIPanel>();
        m_springPanel = attr.m_lstGameObj[23].GetComponent<SpringPanel>();
        m_monsterNameLabel = attr.m_lstGameObj[24].GetComponent<UILabel>();
        m_bossLevelRewardTitleLabel = attr.m_lstGameObj[25].GetComponent<UILabel>();
        m_bossRewardContainer = attr.m_lstGameObj[26];
        m_recommendPowerLabel = attr.m_lstGameObj[27].GetComponent<UILabel>();
        m_fogEffectPoint = attr.m_lstGameObj[28];
        m_fogEffectPointTop = attr.m_lstGameObj[29];
        m_wholeInfoPanel = attr.m_lstGameObj[30];
        m_tweenPos = attr.m_lstGameObj[31].GetComponent<TweenPosition>();
        attr.m_lstGameObj[32].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseBtnOnClick));
        attr.m_lstGameObj[33].GetComponent<UIButton>().onClick.Add(new EventDelegate(EnterCopySceneBtnOnClick));
        pre_TowerGateTableItem = attr.m_lstGameObj[34];

        m_bossDetailBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(BossDetailBtnOnClick));
        m_levelRewardBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(RewardDetailBtnOnClick));

        // All taps and drags on the floor list arrive through the container's UIEventTrigger; the
        // grid panel is moved only by code.
        UIEventTrigger eventTrigger = m_container.GetComponent<UIEventTrigger>();
        eventTrigger.onClick.Add(new EventDelegate(OnContainerClick));
        eventTrigger.onDragStart.Add(new EventDelegate(OnDragStart));
        eventTrigger.onDragEnd.Add(new EventDelegate(OnDragEnd));
        eventTrigger.onDrag.Add(new EventDelegate(OnDragMove));
    }

    private bool IsFirstFunOpen()
    {
        return m_bFirstFunOpen;
    }

    /// <summary>
    /// Applies per-floor state effects to the 3D tower once its animation is loaded, and re-shows
    /// the selection arrow that was skipped while the model was loading.
    /// </summary>
    private void DelayToSetSelect()
    {
        LoadTopFogEffect();
        if (m_currentSelectedItem != null)
        {
            SetTowerFakeObjFloorSelected(true, m_currentSelectedItem.FloorIndex);
        }
        StringBuilder sb = new StringBuilder();
        // Skips both placeholder entries. Precedence per floor: all cleared gives complete; else
        // locked gives lock; else DataState 1 gives complete; else the current floor gives
        // current; an unlocked, uncleared, non-current floor gets no effect.
        for (int i = 1; i < m_towerGateItemList.Count - 1; i++)
        {
            TowerGateTableItem towerItem = m_towerGateItemList[i];
            Transform ts = GetTowerFakeObjFloorContainer(towerItem.FloorIndex);
            // The builder is reused, so it is emptied before each floor's path is built.
            sb.Remove(0, sb.Length);
            if (m_bIsAllGetThough)
            {
                sb.Append("UIEffect/").Append(EFFECT_NAME_COMPLETE);
                EffectManager.Instance.CreateEffect(sb.ToString(), ts.gameObject, 0, EFFECT_NAME_COMPLETE);
            }
            else if (towerItem.Locked)
            {
                sb.Append("UIEffect/").Append(EFFECT_NAME_LOCK);
                EffectManager.Instance.CreateEffect(sb.ToString(), ts.gameObject, 0, EFFECT_NAME_LOCK);
            }
            else if (towerItem.DataState == 1)
            {
                sb.Append("UIEffect/").Append(EFFECT_NAME_COMPLETE);
                EffectManager.Instance.CreateEffect(sb.ToString(), ts.gameObject, 0, EFFECT_NAME_COMPLETE);
            }
            else if (towerItem.IsCurrent)
            {
                sb.Append("UIEffect/").Append(EFFECT_NAME_CURRENT);
                EffectManager.Instance.CreateEffect(sb.ToString(), ts.gameObject, 0, EFFECT_NAME_CURRENT);
            }
        }
    }

    /// <summary>
    /// Turns a FloorIndex into the lowest Y the panel may be dragged to: two stops below the floor,
    /// one for the last list index, clamped at 0. For example FloorIndex 4 gives stop 2, Y -430;
    /// FloorIndex 9 in a ten-item list gives stop 8, Y -1170.
    /// </summary>
    private Vector3 GetTopPosByIndex(int nIndex)
    {
        int floorIndex = 0;

        if (nIndex == m_towerGateItemList.Count - 1)
        {
            floorIndex = nIndex - 1;
        }
        else
        {
            floorIndex = nIndex - 2;
        }

        if (floorIndex < 0)
        {
            floorIndex = 0;
        }

        return new Vector3(m_gridPanel.transform.localPosition.x, m_floorYArr[floorIndex], m_gridPanel.transform.localPosition.z);
    }

    /// <summary>
    /// Names children in reverse of sibling order: with ten children the first is named 9 and the
    /// last 0.
    /// </summary>
    private void InitGridChildName()
    {
        for (int i = 0; i < m_leftGrid.transform.childCount; i++)
        {
            m_leftGrid.transform.GetChild(i).gameObject.name = (m_leftGrid.transform.childCount - i - 1).ToString();
        }
    }

    /// <summary>
    /// Waits for the model to load; the first frame with a model only resets it to world origin,
    /// and later frames lower its local Y from m_orgTowerPos by the scrolled fraction of the grid
    /// range.
    /// </summary>
    public override void Update()
    {
        if (m_towerShow == null || m_towerShow.FakeObjModel == null)
        {
            return;
        }
        m_towerShow.Update();
        if (m_isFirstTimeInit)
        {
            m_isFirstTimeInit = false;
            m_towerShow.FakeObjModel.transform.position = Vector3.zero;
            return;
        }
        if (m_bIsSetPos)
        {
            // Fraction is |clipOffset.y| over |m_gridPanelTopY - bottom Y|, scaled by the 21.71
            // span between the two tower Y values; half the range lowers the model by about 10.86.
            float offsetY = Mathf.Abs(Math.Abs(m_gridPanel.clipOffset.y) / Mathf.Abs(m_gridPanelTopY - m_gridPanelBottomPos.y) * (m_towerTopY - m_towerBottomY));
            m_towerShow.FakeObjModel.transform.localPosition = new Vector3(m_orgTowerPos.x, m_orgTowerPos.y - offsetY, m_orgTowerPos.z);
        }
    }

    /// <summary>
    /// Runs once; X and Z come from the fake-object row's offsets and Y from m_towerBottomY, the
    /// model height for an unscrolled grid.
    /// </summary>
    private void SetTowerOrgPos(int nFakeObjId)
    {
        if (!m_bIsSetPos)
        {
            m_bIsSetPos = true;
            Tab_FakeObject tabFake = DataInstance<Tab_FakeObject>.Instance.GetDataById(nFakeObjId);
            if (tabFake != null)
            {
                m_orgTowerPos = new Vector3(tabFake.XOffSet, m_towerBottomY, tabFake.ZOffset);
            }
        }
    }

    /// <summary>
    /// Converts the last UI raycast hit into the widget's local space and shifts by half its size,
    /// so for a centered widget the result runs from 0 at the bottom-left corner to width and
    /// height at the top-right.
    /// </summary>
    private Vector2 GetTouchPoint(UIWidget vWidget)
    {
        Vector3 localPos = vWidget.transform.worldToLocalMatrix.MultiplyPoint(UICamera.lastHit.point);
        return new Vector2(localPos.x + (float)vWidget.width / 2, localPos.y + (float)vWidget.height / 2);
    }

    /// <summary>
    /// Finds the tapped floor by subtracting the tap height from the panel position and snapping
    /// with GetNearPos, then selects it and springs the panel to the stop below. Taps on a
    /// placeholder end, on a locked floor (which shows tip 8501), or in the band from cellHeight up
    /// to twice cellHeight above the container bottom change nothing.
    /// </summary>
    public void OnContainerClick()
    {
        Vector2 pos = GetTouchPoint(m_container);
        Vector3 currentPos = m_gridPanel.transform.localPosition - new Vector3(0, pos.y);
        int nCurrentFloorIndex;
        GetNearPos(currentPos, out nCurrentFloorIndex);
        if (nCurrentFloorIndex == 0 || nCurrentFloorIndex == m_leftGrid.transform.childCount - 1)
        {
            return;
        }
        // The list has one entry per grid child, so entry Count-f-1 has FloorIndex f.
        TowerGateTableItem towerItem = m_towerGateItemList[m_towerGateItemList.Count - nCurrentFloorIndex - 1];
        if (towerItem.Locked == true)
        {
            MessageTipManager.ShowTips(8501);
            return;
        }
        if (pos.y >= m_cellHeight && pos.y < m_cellHeight * 2)
        {
            return;
        }
        // For example a tapped floor 4 springs to stop 3, Y -555, the same stop
        // SetCurrentItemCenterByIndex uses for that floor.
        nCurrentFloorIndex--;
        currentPos = GetPosByIndex(nCurrentFloorIndex);
        GateTableItemOnClick(towerItem.rootObj);
        SpringPanel.Begin(m_gridPanel.gameObject, currentPos, 3f);
    }

    private Vector3 GetPosByIndex(int nIndex)
    {
        return new Vector3(m_gridPanel.transform.localPosition.x, m_floorYArr[nIndex], m_gridPanel.transform.localPosition.z);
    }

    /// <summary>
    /// Marks the floor current and jumps the panel without animation. Floors 0, 1 and the last
    /// index leave the panel in place; the second-to-last uses its own index as the stop, others
    /// one less. For example floor 5 uses stop 4 (Y -680), and floor 8 of ten uses stop 8 (Y
    /// -1170).
    /// </summary>
    private void SetCurrentItemCenterByIndex(TowerGateTableItem vTowerGateTableItem)
    {
        int currentFloorIndex = vTowerGateTableItem.FloorIndex;
        vTowerGateTableItem.IsCurrent = true;

        if (currentFloorIndex <= 1 || currentFloorIndex == m_towerGateItemList.Count - 1)
        {
            return;
        }

        int i = 0;

        if (currentFloorIndex == m_towerGateItemList.Count - 2)
        {
            i = currentFloorIndex;
        }
        else
        {
            i = currentFloorIndex - 1;
        }

        if (i < 0)
        {
            i = 0;
        }

        Vector3 pos = GetPosByIndex(i);
        SetGridPanelPos(pos);
    }

    /// <summary>
    /// Moving the panel while offsetting its clip region by the opposite amount keeps the visible
    /// window fixed as content scrolls; clipOffset.y is zero at rest and grows as the panel moves
    /// down, which Update reads to move the model.
    /// </summary>
    private void SetGridPanelPos(Vector3 vTargetPos)
    {
        m_gridPanel.transform.localPosition = vTargetPos;
        m_gridPanel.clipOffset = new Vector2(0, -vTargetPos.y + m_gridPanelBottomPos.y);
    }

    /// <summary>
    /// Stops any running spring so it does not pull against the drag.
    /// </summary>
    public void OnDragStart()
    {
        m_mouseDownPos = UICamera.currentTouch.pos;
        m_springPanel.enabled = false;
    }

    /// <summary>
    /// Snaps Y to the stop at or above it, not the closest: it returns stop i when stops[i] &gt;= y
    /// &gt; stops[i+1], so y -350 gives index 1 and Y -298. When no interval matches, because y is
    /// above the first stop or at or below the last, it returns the last index, 8, and its Y.
    /// </summary>
    private Vector3 GetNearPos(Vector3 vCurrentPos, out int nFloorIndex)
    {
        int i = 0;
        for (; i < m_floorYArr.Length - 1; i++)
        {
            if (vCurrentPos.y <= m_floorYArr[i] && vCurrentPos.y > m_floorYArr[i + 1])
            {
                nFloorIndex = i;
                return new Vector3(vCurrentPos.x, m_floorYArr[i], vCurrentPos.z);
            }
        }
        nFloorIndex = i;
        return new Vector3(vCurrentPos.x, m_floorYArr[i], vCurrentPos.z);
    }

    public void OnDragMove()
    {
        CommonDragMove(false);
    }

    public void OnDragEnd()
    {
        CommonDragMove(true);
    }

    /// <summary>
    /// Shared by drag move and drag end: adds the vertical touch delta since the previous callback,
    /// clamped between the rest position and m_gridPanelTopPos. On drag end it also snaps to a
    /// stop, selects the floor one above that stop, and springs to the stop unless it is stop 0.
    /// </summary>
    private void CommonDragMove(bool bIsOnDragEnd)
    {
        Vector2 mouseUpPos = UICamera.currentTouch.pos - m_mouseDownPos;
        Vector3 targetPos = m_gridPanel.transform.localPosition + new Vector3(0, mouseUpPos.y);


        // Bounds are inverted in Y: the rest position is the highest allowed Y and the top
        // position the lowest. Clamping rebuilds the vector with z zero.
        if (targetPos.y > m_gridPanelBottomPos.y)
        {
            targetPos = new Vector3(m_gridPanel.transform.localPosition.x, m_gridPanelBottomPos.y);
        }
        if (targetPos.y < m_gridPanelTopPos.y)
        {
            targetPos = new Vector3(m_gridPanel.transform.localPosition.x, m_gridPanelTopPos.y);
        }

        if (bIsOnDragEnd)
        {
            int nCurrentFloorIndex;
            Vector3 nearestPos = GetNearPos(targetPos, out nCurrentFloorIndex);
            int replaceIndex = 0;
            // Snapped stop 3 selects floor 4, mirroring SetCurrentItemCenterByIndex; from stop
            // Count-2 onward the stop index itself is used, and the bound below keeps the top
            // placeholder from being selected.
            if (nCurrentFloorIndex < m_towerGateItemList.Count - 2)
            {
                replaceIndex = nCurrentFloorIndex + 1;
            }
            else
            {
                replaceIndex = nCurrentFloorIndex;
            }

            if (replaceIndex < m_towerGateItemList.Count - 1)
            {
                TowerGateTableItem t = m_towerGateItemList[m_towerGateItemList.Count - replaceIndex - 1];
                GateTableItemOnClick(t.rootObj);
            }

            if (nCurrentFloorIndex != 0)
            {
                SpringPanel.Begin(m_gridPanel.gameObject, nearestPos, 5f);
            }
            else
            {
                SetGridPanelPos(targetPos);
            }
        }
        else
        {
            SetGridPanelPos(targetPos);
        }
        // Runs in every case, so the panel sits at the clamped drag position before any spring
        // moves it; resetting m_mouseDownPos makes the next delta relative to this callback.
        SetGridPanelPos(targetPos);
        m_mouseDownPos = UICamera.currentTouch.pos;
    }

    /// <summary>
    /// Static so callers can get the next floor id without a panel; it also caches the first
    /// CopySceneType 1 limit row in m_copySceneLimit, or null when there is none.
    /// </summary>
    public static int GetBigTowerId()
    {
        int nNextTowerId = GetNextTowerId();
        List<Tab_CopySceneLimit> limitList = GetTowerSceneLimitList();
        if (limitList.Count == 0)
        {
            m_copySceneLimit = null;
            return nNextTowerId;
        }
        m_copySceneLimit = limitList[0];
        return nNextTowerId;
    }

    /// <summary>
    /// Derives the next floor id from the last passed id in mission data. Nothing passed (0)
    /// becomes 101; ids whose last two digits exceed 8 roll to the next hundred's first floor, so
    /// passed 108 gives 109 then 201, and passed 1008 gives 1101, which Init treats as all cleared.
    /// </summary>
    public static int GetNextTowerId()
    {
        int nCurTowerId = GetMissionMD(EMissionDataId.MDI_CED_PASS_BIG_TOWER_ID) + 1;
        if (nCurTowerId == 1)
        {
            nCurTowerId = 101;
        }

        if (nCurTowerId % 100 > 8)
        {
            nCurTowerId = (nCurTowerId / 100 + 1) * 100 + 1;
        }
        return nCurTowerId;
    }

    /// <summary>
    /// Raw last passed id, without the +1 and rollover applied by GetNextTowerId.
    /// </summary>
    public int GetCurTowerId()
    {
        return GetMissionMD(EMissionDataId.MDI_CED_PASS_BIG_TOWER_ID);
    }

    private static int GetMissionMD(EMissionDataId eMissionDataId)
    {
        return GameManager.gameManager.MissionManager.Missions.GetMissionDataById(eMissionDataId);
    }

    /// <summary>
    /// Builds ten flags indexed by floor: entries 0 and 9 are -1, floors 1 to 8 are 1 when below
    /// the id's last two digits and 0 otherwise. For example 105 marks floors 1-4 cleared and 5-8
    /// open; bIsAllGetThough forces all eight to 1.
    /// </summary>
    public static List<int> GetTowerData(int nCurBigTowerId, bool bIsAllGetThough)
    {
        List<int> towerData = new List<int>();
        int range = nCurBigTowerId % 100 - 1;
        for (int i = 0; i < 10; i++)
        {
            if (i == 0)
            {
                towerData.Add(-1);
            }
            else if (i == 9)
            {
                towerData.Add(-1);
            }
            else
            {
                if (bIsAllGetThough)
                {
                    towerData.Add(1);
                }
                else
                {
                    if (i <= range)
                    {
                        towerData.Add(1);
                    }
                    else
                    {
                        towerData.Add(0);
                    }
                }
            }
        }
        return towerData;
    }

    /// <summary>
    /// Ids above 1008 mean every floor is cleared; capping at 1008 keeps table lookups and the
    /// title sprite on tower 10, so 1101 shows TowerName_10.
    /// </summary>
    private void Init(int nBigTowerId)
    {
        m_curBigTowerId = nBigTowerId;
        m_bIsAllGetThough = nBigTowerId > 1008;
        if (m_curBigTowerId > 1008)
        {
            m_curBigTowerId = 1008;
        }
        m_towerData = TowerPanel.GetTowerData(m_curBigTowerId, m_bIsAllGetThough);
        m_towerNameSprite.spriteName = "TowerName_" + (m_curBigTowerId / 100);
        FillLeftScrollView(m_curBigTowerId, m_towerData);
        TowerPanel.InitBossRewardInfo(false, m_curBigTowerId, m_towerData, m_bossRewardContainer, m_bossRewardTipsLabel, m_bossLevelRewardTitleLabel, m_prfbRwardItem, m_bossRewardGrid, m_bossRewardScrollView);
        // With more than two boss rewards the cells shrink to 70 wide, then the grid is relaid and
        // the scroll view returned to its start.
        if (m_bossRewardGrid.transform.childCount > 2)
        {
            m_bossRewardGrid.cellWidth = 70f;
            m_bossRewardGrid.Reposition();
            m_bossRewardScrollView.ResetPosition();
        }
    }

    /// <summary>
    /// Static so other screens can reuse it with their own widgets. Finds the next uncleared boss
    /// floor, gathers its rune unlocks, writes the title and tip lines, and fills the grid with one
    /// entry per unlock, where -1 becomes the inlay icon.
    /// </summary>
    public static void InitBossRewardInfo(bool bIsStage, int nCurBigTowerId, List<int> lstTowerData, GameObject vBossRewardContainer, UILabel vBossRewardTipsLabel
                                          , UILabel vBossLevelRewardTitleLabel, GameObject vPrfbRewardItem, UIGrid vGrid, UIScrollView vScrollView)
    {
        int nBossTowerId = GetNextBossTowerId(nCurBigTowerId, lstTowerData);
        List<int> newFuWenTypeList = new List<int>();
        List<int> doublePropList = new List<int>();
        List<int> isInLayFuWenList = new List<int>();
        // Arguments bind by position: newFuWenTypeList receives rune ids matched on UnLockTowerId,
        // doublePropList those matched on UnlockTowID, and isInLayFuWenList a -1 marker when the
        // floor unlocks runes.
        List<int> fuWenData = GetUnLockFuWenList(nBossTowerId, ref newFuWenTypeList, ref doublePropList, ref isInLayFuWenList);
        // If the first boss floor yields nothing, the next qualifying floor with a different id is
        // tried; the three lists are still empty then, since the returned list is their
        // concatenation.
        if (fuWenData.Count == 0)
        {
            nBossTowerId = GetNextBossTowerId(nCurBigTowerId, lstTowerData, nBossTowerId);
            fuWenData = GetUnLockFuWenList(nBossTowerId, ref newFuWenTypeList, ref doublePropList, ref isInLayFuWenList);
        }
        vBossRewardContainer.SetActive(fuWenData.Count > 0);
        if (fuWenData.Count > 0)
        {
            Tab_CopySceneTower vCst = DataInstance<Tab_CopySceneTower>.Instance.GetDataById(nBossTowerId);
            vBossLevelRewardTitleLabel.text = StrDictionary.GetClientDictionaryString(new StringBuilder("#{").Append(8558).Append("}").ToString(), vCst.Name);
            StringBuilder rewardTips = new StringBuilder();
            // Floor 101 gets its own two-line tip; other floors get one line per non-empty list,
            // joined by newlines.
            if (nBossTowerId == 101)
            {
                rewardTips.Append(StrDictionary.GetClientDictionaryString("#{8560}"));
                rewardTips.Append("\n");
                rewardTips.Append(StrDictionary.GetClientDictionaryString("#{8602}"));
                vBossRewardTipsLabel.text = rewardTips.ToString();
            }
            else
            {
                if (isInLayFuWenList.Count > 0)
                {
                    rewardTips.Append(StrDictionary.GetClientDictionaryString("#{8559}"));
                }
                if (doublePropList.Count > 0)
                {
                    if (!string.IsNullOrEmpty(rewardTips.ToString()))
                    {
                        rewardTips.Append("\n");
                    }
                    rewardTips.Append(StrDictionary.GetClientDictionaryString("#{8557}"));
                }
                if (newFuWenTypeList.Count > 0)
                {
                    if (!string.IsNullOrEmpty(rewardTips.ToString()))
                    {
                        rewardTips.Append("\n");
                    }
                    rewardTips.Append(StrDictionary.GetClientDictionaryString("#{8556}"));
                }
                vBossRewardTipsLabel.text = rewardTips.ToString();
            }
            // Every boss reward is shown with a count of 1.
            int[] arrRewardIds = new int[fuWenData.Count];
            int[] arrRewardCounts = new int[fuWenData.Count];
            for (int i = 0; i < arrRewardIds.Length; i++)
            {
                arrRewardIds[i] = fuWenData[i];
                arrRewardCounts[i] = 1;
            }
            FillReward(bIsStage, vPrfbRewardItem, arrRewardIds, arrRewardCounts, true, vGrid, vScrollView);
        }
        else
        {
            vBossRewardTipsLabel.text = StrDictionary.GetClientDictionaryString("#{1662020}");
        }
    }

    /// <summary>
    /// Scans floors 1-8 from the bottom and returns the id of the first uncleared floor that is
    /// 101, unlocks runes, or ends in 8, skipping an id equal to nCurrBossTowerId; -1 when none
    /// qualifies. For example at 105 with no rune floors, 105-107 fail and 108 is returned.
    /// </summary>
    public static int GetNextBossTowerId(int nCurBigTowerId, List<int> lstTowerData, int nCurrBossTowerId = -1)
    {
        int nBigTowerIndex = (nCurBigTowerId / 100) * 100;
        Tab_CopySceneTower cst = null;
        for (int i = 1; i < lstTowerData.Count - 1; i++)
        {
            if (lstTowerData[i] == 0)
            {
                cst = DataInstance<Tab_CopySceneTower>.Instance.GetDataById(nBigTowerIndex + i);
                if (cst != null)
                {
                    if ((cst.Id == 101 || cst.IsUnlockRune || cst.Id % 10 == 8))
                    {
                        if (nCurrBossTowerId != -1)
                        {
                            if (nCurrBossTowerId != cst.Id)
                            {
                                return cst.Id;
                            }
                        }
                        else
                        {
                            return cst.Id;
                        }
                    }
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Collects rune ids for a floor: only runes with LevelupType other than -1 and an ID ending in
    /// 5 count, filed into lstNewFuWenType by UnlockTowID and lstDoubleProp by UnLockTowerId; an
    /// unknown floor returns empty. The result is the inlay marker, then lstNewFuWenType, then
    /// lstDoubleProp, and the ref lists are appended to, never cleared.
    /// </summary>
    public static List<int> GetUnLockFuWenList(int nTowerId, ref List<int> lstDoubleProp, ref List<int> lstNewFuWenType, ref List<int> lstInLay)
    {
        List<int> lst = new List<int>();
        Tab_CopySceneTower vCst = DataInstance<Tab_CopySceneTower>.Instance.GetDataById(nTowerId);
        if (vCst == null)
        {
            return lst;
        }
        if (vCst.IsUnlockRune == true)
        {
            lstInLay.Add(-1);
        }
        foreach (KeyValuePair<int, Tab_RuneAttr> kvp in DataInstance<Tab_RuneAttr>.Instance.GetData())
        {
            if (kvp.Value.LevelupType != -1)
            {
                if (kvp.Value.UnlockTowID != -1)
                {
                    if (kvp.Value.UnlockTowID == nTowerId)
                    {
                        if (kvp.Value.ID % 10 == 5)
                        {
                            lstNewFuWenType.Add(kvp.Value.ID);
                        }
                    }
                }
                if (kvp.Value.UnLockTowerId != -1)
                {
                    if (kvp.Value.UnLockTowerId == nTowerId)
                    {
                        if (kvp.Value.ID % 10 == 5)
                        {
                            lstDoubleProp.Add(kvp.Value.ID);
                        }
                    }
                }
            }
        }

        lst.AddRange(lstInLay);
        lst.AddRange(lstNewFuWenType);
        lst.AddRange(lstDoubleProp);
        return lst;
    }

    /// <summary>
    /// Every limit row with CopySceneType 1, in the table's enumeration order.
    /// </summary>
    private static List<Tab_CopySceneLimit> GetTowerSceneLimitList()
    {
        List<Tab_CopySceneLimit> rList = new List<Tab_CopySceneLimit>();
        foreach (KeyValuePair<int, Tab_CopySceneLimit> kvp in DataInstance<Tab_CopySceneLimit>.Instance.GetData())
        {
            if (kvp.Value.CopySceneType == 1)
            {
                rList.Add(kvp.Value);
            }
        }
        return rList;
    }

    /// <summary>
    /// Rebuilds the floor list from the renamed grid children, top floor first, resetting lock,
    /// current and selected flags; then selects the lowest uncleared floor, or a fallback, locks
    /// floors above an uncleared floor, and sets the drag limit from the lowest locked floor.
    /// </summary>
    private void FillLeftScrollView(int bigTowerId, List<int> towerData)
    {
        // Names are indexed by FloorIndex, so the grid can have at most ten children.
        string[] floorNames = new string[10] { StrDictionary.GetClientDictionaryString("#{1669258}"), StrDictionary.GetClientDictionaryString("#{1669259}"), StrDictionary.GetClientDictionaryString("#{1669260}"), StrDictionary.GetClientDictionaryString("#{1669261}"), StrDictionary.GetClientDictionaryString("#{1669262}"), StrDictionary.GetClientDictionaryString("#{1669263}"), StrDictionary.GetClientDictionaryString("#{1669264}"), StrDictionary.GetClientDictionaryString("#{1669265}"), StrDictionary.GetClientDictionaryString("#{1669266}"), StrDictionary.GetClientDictionaryString("#{1669267}") };
        GameObject go;
        TowerGateTableItem t = null;
        m_towerGateItemList.Clear();
        Tab_CopySceneTower cst = null;
        int id;
        bool isSelected = false;
        int curTowerId = (m_curBigTowerId / 100) * 100;
        int childCount = m_leftGrid.transform.childCount;
        for (int i = childCount - 1; i >= 0; i--)
        {
            go = m_leftGrid.transform.Find(i.ToString()).gameObject;
            go.SetActive(true);
            t = CheckAndAddComp<TowerGateTableItem>(go);
            t.Locked = false;
            t.IsCurrent = false;
            t.Selected = false;
            t.GridIndex = childCount - i - 1;
            t.FloorIndex = i;
            t.SetFloorName(floorNames[i]);
            m_towerGateItemList.Add(t);
            // Placeholders get DataState -1; real floors take the table row at base plus floor
            // index, for example 100 + 3 = 103.
            if (i == 0 || i == childCount - 1)
            {
                t.DataState = -1;
            }
            else
            {
                id = curTowerId + i;
                cst = DataInstance<Tab_CopySceneTower>.Instance.GetDataById(id);
                if (cst != null)
                {
                    t.m_cst = cst;
                    t.DataState = towerData[t.FloorIndex];
                }
            }
        }

        // Walking the list backwards visits floors from 0 upward, so the first 0 flag found is the
        // lowest uncleared floor; locks were all reset above, so this selection is not refused.
        for (int i = m_towerGateItemList.Count - 1; i >= 0; i--)
        {
            t = m_towerGateItemList[i];
            if (t != null && towerData[t.FloorIndex] == 0 && !isSelected)
            {
                isSelected = true;
                t.Selected = true;
                GateTableItemOnClick(t.rootObj);
                SetCurrentItemCenterByIndex(t);
            }
        }

        // After the loop t is entry 0, the top placeholder; when all floors are cleared entry 1,
        // the top real floor, is used instead.
        if (m_bIsAllGetThough)
        {
            t = m_towerGateItemList[1];
        }

        if (!isSelected && t != null)
        {
            t.Selected = true;
            GateTableItemOnClick(t.rootObj);
            SetCurrentItemCenterByIndex(t);
        }

        // Locking runs after selection so the chosen floor is not refused. An entry is locked when
        // the next entry, the floor below, has DataState 0; with floor 5 open, floors 6-8 lock.
        if (!m_bIsAllGetThough)
        {
            for (int i = 0; i < m_towerGateItemList.Count; i++)
            {
                t = m_towerGateItemList[i];
                if (!IsLastFloorExperienced(i))
                {
                    t.Locked = true;
                }
            }
        }
        // Computed after locking because GetTopIndex looks for the lowest locked floor.
        m_gridPanelTopPos = GetTopPosByIndex(GetTopIndex());
    }

    /// <summary>
    /// Returns the FloorIndex of the lowest locked floor, or of entry 0 when all floors are cleared
    /// or none is locked, never less than 2. With floors 6-8 locked it returns 6, which
    /// GetTopPosByIndex turns into stop 4, Y -680.
    /// </summary>
    private int GetTopIndex()
    {
        int nIndex = 0;
        bool bIsFind = false;
        for (int i = m_towerGateItemList.Count - 1; i >= 0; i--)
        {
            if (m_bIsAllGetThough)
            {
                if (i == 0)
                {
                    nIndex = m_towerGateItemList[i].FloorIndex;
                    bIsFind = true;
                    break;
                }
                continue;
            }
            if (m_towerGateItemList[i].Locked)
            {
                nIndex = m_towerGateItemList[i].FloorIndex;
                bIsFind = true;
                break;
            }
        }
        if (!bIsFind)
        {
            nIndex = m_towerGateItemList[0].FloorIndex;
        }
        if (nIndex < 2)
        {
            nIndex = 2;
        }
        return nIndex;
    }

    /// <summary>
    /// After 0.2 s, if a fitter is set and the selected floor is below 5, centers it with offset
    /// -230 for floor 0, -130 for floor 1 and -100 otherwise, then clears the fitter so it acts
    /// once.
    /// </summary>
    private IEnumerator delay()
    {
        yield return new WaitForSeconds(0.2f);
        if (m_autoSelectItem != null && m_currentSelectedItem != null && m_currentSelectedItem.FloorIndex < 5)
        {
            if (m_currentSelectedItem.FloorIndex == 0)
            {
                m_autoSelectItem.MoveToCenter(-230);
            }
            else if (m_currentSelectedItem.FloorIndex == 1)
            {
                m_autoSelectItem.MoveToCenter(-130);
            }
            else
            {
                m_autoSelectItem.MoveToCenter(-100);
            }
            m_autoSelectItem = null;
        }
    }

    /// <summary>
    /// Takes a list index despite its name. Both ends always pass; any other entry fails when the
    /// next list entry, one floor lower, has DataState 0.
    /// </summary>
    private bool IsLastFloorExperienced(int curFloorIndex)
    {
        if (curFloorIndex == m_towerGateItemList.Count - 1)
        {
            return true;
        }
        if (curFloorIndex == 0)
        {
            return true;
        }
        if (m_towerGateItemList[curFloorIndex + 1].DataState == 0)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Single entry point for selecting a floor: a locked floor only shows tip 8501, and the
    /// already selected floor returns early so the right panel is not rebuilt. Otherwise the arrow
    /// moves from the old floor to the new one on the tower and the right panel is refreshed.
    /// </summary>
    private void GateTableItemOnClick(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        TowerGateTableItem t = CheckAndAddComp<TowerGateTableItem>(go);
        if (t == null)
        {
            return;
        }

        if (t.Locked == true)
        {
            MessageTipManager.ShowTips(8501);
            return;
        }

        if (m_currentSelectedItem != null)
        {
            if (m_currentSelectedItem.rootObj == go)
            {
                return;
            }
            m_currentSelectedItem.Selected = false;

            SetTowerFakeObjFloorSelected(false, m_currentSelectedItem.FloorIndex);
        }

        m_currentSelectedItem = t;
        m_currentSelectedItem.Selected = true;
        SetTowerFakeObjFloorSelected(true, m_currentSelectedItem.FloorIndex);
        SetRightPanelInfo(m_currentSelectedItem);
    }

    /// <summary>
    /// Returns null until the model's animation object exists, so arrow changes made while loading
    /// do nothing.
    /// </summary>
    private Transform GetTowerFakeObjFloorContainer(int nFloorIndex)
    {
        if (m_towerShow != null)
        {
            if (m_towerShow.ObjAnim == null)
            {
                return null;
            }

            return m_towerShow.ObjAnim.AnimLogic.Animation.transform.Find(nFloorIndex.ToString());
        }
        return null;
    }

    private void SetTowerFakeObjFloorSelected(bool bSelected, int nFloorIndex)
    {
        if (m_towerShow != null)
        {
            Transform fatherTransform = GetTowerFakeObjFloorContainer(nFloorIndex);
            if (fatherTransform != null)
            {
                fatherTransform.Find("SelectArrow").gameObject.SetActive(bSelected);
            }
        }
    }

    /// <summary>
    /// Placeholders have no table row and are skipped. The enter button is enabled only on the
    /// current floor id and the finished sign shows for lower ids; when all are cleared the button
    /// is disabled and the sign always shows. Only the first entry of MonsterIDList is modeled and
    /// named.
    /// </summary>
    private void SetRightPanelInfo(TowerGateTableItem tgti)
    {
        if (tgti.m_cst == null)
        {
            return;
        }
        if (m_bIsAllGetThough)
        {
            SetEnterBtnEnable(false);
            m_finishedSign.SetActive(true);
        }
        else
        {
            SetEnterBtnEnable(tgti.m_cst.Id == m_curBigTowerId);
            m_finishedSign.SetActive(tgti.m_cst.Id < m_curBigTowerId);
        }
        Tab_CharModel tabMonster = DataInstance<Tab_CharModel>.Instance.GetDataById(tgti.m_cst.MonsterIDList[0]);
        if (tabMonster != null)
        {
            m_monsterModel.ShowUIModel("Prefab/Model/" + tabMonster.ResPath, tabMonster.Id);
        }
        m_recommendPowerLabel.text = StrDictionary.GetClientDictionaryString("#{1667054}") + tgti.m_cst.RecommendPower;
        // Green when the player's combat value meets the recommended power, red otherwise.
        if (GameManager.gameManager.PlayerDataPool.AttrData.CombatValue >= tgti.m_cst.RecommendPower)
        {
            UIManager.SetLabelColor(m_recommendPowerLabel, "[0EFF00FF]");
        }
        else
        {
            UIManager.SetLabelColor(m_recommendPowerLabel, "[ff0a0aff]");
        }
        m_levelRewardTipsLabel.text = StrDictionary.GetClientDictionaryString("#{8534}", tgti.GetFloorName());
        InitMonster(tgti.m_cst.MonsterIDList[0]);

        // Level rewards are always these two items; the second count is the floor's
        // StageClearRuneExp, which FillReward abbreviates when above 1.
        int[] arrRewardIds = { 161000999, 160000029 };
        int[] arrRewardCounts = { 1, tgti.m_cst.StageClearRuneExp };
        FillReward(false, m_prfbRwardItem, arrRewardIds, arrRewardCounts, false, m_levelRewardGrid, m_levelRewardScrollView);
    }

    /// <summary>
    /// Clears the grid and clones the template per id, scaled to 0.75 for stage use; id -1 shows
    /// the inlay icon, any other id an item control. Counts above 1 get GetExpString text. In boss
    /// mode, ids whose division by 10,000,000 gives 16, such as 161000999, hide the quality icon
    /// and blank the button sprite.
    /// </summary>
    public static void FillReward(bool bIsStage, GameObject vPrfbRewardItem, int[] arrRewardIds, int[] arrRewardCounts, bool bBossReard, UIGrid vGrid, UIScrollView vScrollView, int nCellWidth = 0)
    {
        CItem item = new CItem();
        vGrid.transform.DestroyChildren();
        for (int i = 0; i < arrRewardIds.Length; i++)
        {
            GameObject vItemObj = NGUITools.AddChild(vGrid.gameObject, vPrfbRewardItem);
            if (bIsStage)
            {
                vItemObj.transform.localScale = new Vector3(0.75f, 0.75f, 0.75f);
            }
            vItemObj.SetActive(true);

            if (arrRewardIds[i] == -1)
            {
                vItemObj.transform.Find("Item").gameObject.SetActive(false);
                vItemObj.transform.Find("InlayIcon").gameObject.SetActive(true);
            }
            else
            {
                item = new CItem();
                item.ItemId = arrRewardIds[i];
                item.ItemCount = arrRewardCounts[i];
                item.ItemShowGetPath = false;

                vItemObj.transform.Find("InlayIcon").gameObject.SetActive(false);
                if (vItemObj.transform.Find("Item") != null)
                {
                    UIItemCtrl bag = Inst.CheckAndAddComp<UIItemCtrl>(vItemObj.transform.Find("Item").gameObject);
                    bag.rootObj.SetActive(true);
                    bag.ChangeItem(item);
                    bag.SetShowGetWay(false);
                    if (arrRewardCounts[i] > 1)
                    {
                        bag.m_ItemCount.text = GetExpString(arrRewardCounts[i]);
                    }

                    if (bBossReard && arrRewardIds[i] / 10000000 == 16)
                    {
                        bag.m_QualityIcon.gameObject.SetActive(false);
                        bag.m_Button.gameObject.GetComponent<UISprite>().spriteName = "";
                    }
                }
            }
        }
        // Lays out the new clones and returns the scroll view to its start.
        vGrid.Reposition();
        vScrollView.ResetPosition();
    }

    /// <summary>
    /// Abbreviates a count with a dictionary suffix: from 100,000,000 it divides by 100,000,000,
    /// from 10,000,000 by 10,000,000, from 10,000 by 10,000, and smaller values print as they are.
    /// For example 25,000 prints 2.5 with suffix 1669005, and 15,000,000 prints 1.5 with suffix
    /// 1669256.
    /// </summary>
    private static string GetExpString(long nExp)
    {
        StringBuilder sb = new StringBuilder();
        sb.Remove(0, sb.Length);
        float f;
        if (nExp >= 100000000)
        {
            f = nExp / 100000000.0f;
            sb.Append(f).Append(StrDictionary.GetClientDictionaryString("#{1669006}"));
        }
        else if (nExp >= 10000000 && nExp < 100000000)
        {
            f = nExp / 10000000.0f;
            sb.Append(f).Append(StrDictionary.GetClientDictionaryString("#{1669256}"));
        }
        else if (nExp >= 10000 && nExp < 10000000)
        {
            f = nExp / 10000.0f;
            sb.Append(f).Append(StrDictionary.GetClientDictionaryString("#{1669005}"));
        }
        else
        {
            sb.Append(nExp);
        }
        return sb.ToString();
    }

    /// <summary>
    /// Swaps the Enable and Disable child visuals and turns the button and its scale effect off or
    /// on together.
    /// </summary>
    private void SetEnterBtnEnable(bool bEnable)
    {
        m_enterBtn.transform.Find("Enable").gameObject.SetActive(bEnable);
        m_enterBtn.transform.Find("Disable").gameObject.SetActive(!bEnable);
        m_enterBtn.GetComponent<UIButton>().enabled = bEnable;
        m_enterBtn.GetComponent<UIButtonScale>().enabled = bEnable;
    }

    /// <summary>
    /// Hides the monster model, tower texture and tower fake object before closing UI 128.
    /// </summary>
    public void CloseBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
        ChangeShader();
        UIManager.CloseUI(128);
    }

    /// <summary>
    /// Only hides the three views; the TowerChangeShader event also calls it while subscribed.
    /// </summary>
    private void ChangeShader()
    {
        m_monsterModel.rootObj.SetActive(false);
        m_texFakeObj.gameObject.SetActive(false);
        m_towerShow.HideFakeObj(true);
    }

    /// <summary>
    /// Refuses with a tip when all floors are cleared, or when the limit row, selected floor or its
    /// table row is missing; otherwise sends CG_RequestTower with the selected floor's id and
    /// stores the raw last passed id as the player's CurTowerId.
    /// </summary>
    public void EnterCopySceneBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        if (m_bIsAllGetThough)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{1669257}"));
            return;
        }
        if (m_copySceneLimit == null || m_currentSelectedItem == null || m_curBigTowerId == -1 || m_currentSelectedItem.m_cst == null)
        {
            MessageTipManager.ShowTips(8505);
            return;
        }
        GC_SearchFriend_Ret.CG_RequestTower ctsr = new GC_SearchFriend_Ret.CG_RequestTower();
        ctsr.TowerId = m_currentSelectedItem.m_cst.Id;
        NetworkSystem.Instance.SendMessage(ctsr);
        GameManager.gameManager.PlayerDataPool.CurTowerId = GetCurTowerId();
    }

    /// <summary>
    /// Requests that the main player quit the team, identified by its GUID.
    /// </summary>
    private void LeaveTeamAndGoCopyScene()
    {
        GameManager.gameManager.TeamManager.RequestQuitTeam(ObjManager.Instance.MainPlayer.GUID);
    }

    /// <summary>
    /// Presets team auto-matching from the cached limit row's PassIndex with MinLimit 70 and
    /// MaxLimit 600, opens UI 125 with a callback that fires DialogClicked, then closes UI 314;
    /// m_copySceneLimit must be non-null here.
    /// </summary>
    private void JumpTeamUI()
    {
        GameManager.gameManager.TeamManager.AutoMatchTargetId = m_copySceneLimit.PassIndex;
        GameManager.gameManager.TeamManager.MinLimit = 70;
        GameManager.gameManager.TeamManager.MaxLimit = 600;
        UIManager.ShowUI(125, delegate(bool bSync, object[] vParam)
        {
            CEventManager.Instance.FireEvent(EEventType.DialogClicked);
        });
        UIManager.CloseUI(314, true);
    }

    public void RankBtnOnClick()
    {

    }

    public void MaskOnClick()
    {

    }

    public void PopupListBtnOnClick()
    {

    }

    /// <summary>
    /// Position in m_bigTowerIdsList of the first limit row whose Name equals name, or -1.
    /// </summary>
    private int GetIndexByPopupListName(string name)
    {
        Tab_CopySceneLimit cst = null;
        for (int i = 0; i < m_bigTowerIdsList.Count; i++)
        {
            cst = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(m_bigTowerIdsList[i]);
            if (cst != null && cst.Name == name)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Always records success, but replaces floor and reward data with the server's lists and
    /// rebuilds the grid only when m_selectedBigTowerId is not -1.
    /// </summary>
    private void UpdateTowerData(GC_SearchFriend_Ret.GC_RetTowerData vMsg)
    {
        m_isRequestSuccess = true;
        if (m_selectedBigTowerId != -1)
        {
            m_towerData = vMsg.TowerData;
            m_rewardData = vMsg.TowerReward;
            FillLeftScrollView(m_selectedBigTowerId, m_towerData);
        }
    }

    private void UpdateSmallRankInfo(int nRankType, int nGroupId, List<GC_SearchFriend_Ret.SMDRankUnit> vList)
    {

    }

    /// <summary>
    /// Position of the row with this id in m_copySceneData, or -1 when the list is empty or has no
    /// match.
    /// </summary>
    private int GetFloorIndexByTowerId(int id)
    {
        if (m_copySceneData == null || m_copySceneData.Count == 0)
        {
            return -1;
        }
        int length = m_copySceneData.Count;
        for (int i = 0; i < length; i++)
        {
            if (m_copySceneData[i] != null && m_copySceneData[i].Id == id)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Shows one of the reward and boss detail panels, plus the button for the other one, and
    /// replays that panel's fade-in from the start.
    /// </summary>
    private void SwitchShow(bool bIsRewardPanel)
    {
        m_bossDetailBtn.SetActive(bIsRewardPanel);
        m_levelRewardBtn.SetActive(!bIsRewardPanel);
        m_bossDetailPanel.SetActive(!bIsRewardPanel);
        m_rewardPanel.SetActive(bIsRewardPanel);
        if (bIsRewardPanel)
        {
            m_rewardPanelTweenAlpha.ResetToBeginning();
            m_rewardPanelTweenAlpha.PlayForward();
        }
        else
        {
            m_bossPanelTweenAlpha.ResetToBeginning();
            m_bossPanelTweenAlpha.PlayForward();
        }
    }

    /// <summary>
    /// Toggles: an open reward panel switches to boss details, otherwise to rewards.
    /// </summary>
    public void RewardDetailBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (m_rewardPanel.activeSelf)
        {
            SwitchShow(false);
        }
        else
        {
            SwitchShow(true);
        }
    }

    public void BossDetailBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        if (m_bossDetailPanel.activeSelf)
        {
            SwitchShow(true);
        }
        else
        {
            SwitchShow(false);
        }
    }

    /// <summary>
    /// Writes the monster name with its level, colored by player level minus monster level: above
    /// 50 grey, below -50 red, otherwise green. For example player 120 against monster 60 gives 60
    /// and grey.
    /// </summary>
    private void InitMonster(int nMonsterId)
    {
        Tab_RoleBaseAttr tabMonster = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(nMonsterId);
        if (tabMonster == null)
        {
            return;
        }

        m_monsterNameLabel.text = new StringBuilder().Append(tabMonster.Name).Append("[").Append(tabMonster.Level).Append("级").Append("]").ToString();

        int nDifLevel = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level - tabMonster.Level;

        string strColor;
        if (nDifLevel > 50)
        {
            strColor = "[c4c4c4ff]";
        }
        else if (nDifLevel < -50)
        {
            strColor = "[ff0a0aff]";
        }
        else
        {
            strColor = "[00c200ff]";
        }
        UIManager.SetLabelColor(m_monsterNameLabel, strColor);
    }

    /// <summary>
    /// Literal backslash-n sequences in the dictionary text become real line breaks.
    /// </summary>
    public void HelpBtnOnClick()
    {
        string strTips = StrDictionary.GetClientDictionaryString("#{8533}").Replace("\\n", "\n");
        HelpTipsUI.OpenWaitBox(strTips, StrDictionary.GetClientDictionaryString("#{8532}"), NGUIText.Alignment.Left);
    }

    private void LoadTopFogEffect()
    {
        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_tongtianta_yun", m_fogEffectPointTop, 0, "BG_ui_tongtianta_yun");
    }

    /// <summary>
    /// Handles any fake-object load event without checking the id. On a first opening, set by
    /// FirstFunOpen, the slide tween starts after two seconds and floor effects wait for
    /// TextureTweenOver; otherwise the opening clip is removed from the tower animation and floor
    /// effects are applied at once.
    /// </summary>
    private void FakeObjLoadOver(int nFakeObjId)
    {
        if (IsFirstFunOpen())
        {
            this.AddAndProcessCoroutine(DelayToTweenMove());
        }
        else
        {
            Animation tmpAnim = m_towerShow.ObjAnim.AnimLogic.Animation;
            if (tmpAnim != null)
            {
                tmpAnim.RemoveClip("BG_UI_fuwenta_ta");
            }
            DelayToSetSelect();
        }
    }

    private IEnumerator DelayToTweenMove()
    {
        yield return new WaitForSeconds(2f);

        m_tweenPos.enabled = true;
        m_tweenPos.PlayForward();
    }

    /// <summary>
    /// Tween finish callback hooked in FirstFunOpen: reveals the info panel, fires
    /// TowerFirstFunOpen with true and applies floor effects.
    /// </summary>
    private void TextureTweenOver()
    {
        m_wholeInfoPanel.SetActive(true);
        CEventManager.Instance.FireEvent<bool>(EEventType.TowerFirstFunOpen, true);
        DelayToSetSelect();
    }

    /// <summary>
    /// Affects the load path only if it runs before FakeObjLoadOver, which reads the flag. Starts
    /// the fog effect with 5000 as its last argument, rewinds the tween, hooks TextureTweenOver to
    /// its end and hides the info panel until then.
    /// </summary>
    private void FirstFunOpen()
    {
        m_bFirstFunOpen = true;
        EffectManager.Instance.CreateEffect("UIEffect/BG_UI_fuwenta_wu", m_fogEffectPoint, 0, "BG_UI_fuwenta_wu", 5000);
        m_tweenPos.ResetToBeginning();
        m_tweenPos.SetOnFinished(TextureTweenOver);
        m_wholeInfoPanel.SetActive(false);
    }

    /// <summary>
    /// Ignores open events for other panels by name; each subscription here has a matching removal
    /// in HandleOnDisable.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent(EEventType.TowerOpenAnimOver, FirstFunOpen);
        CEventManager.Instance.RegisterEvent<GC_SearchFriend_Ret.GC_RetTowerData>(EEventType.CopySceneCopySceneLimitRet, UpdateTowerData);
        CEventManager.Instance.RegisterEvent<int, int, List<GC_SearchFriend_Ret.SMDRankUnit>>(EEventType.LastRankRet, UpdateSmallRankInfo);
        CEventManager.Instance.RegisterEvent<int>(EEventType.FakeObjLoadOver, FakeObjLoadOver);
        CEventManager.Instance.RegisterEvent(EEventType.TowerChangeShader, ChangeShader);
    }

    /// <summary>
    /// Besides unsubscribing, removes every effect group this panel creates, fires
    /// TowerFirstFunOpen with true, clears the tower guide flag and calls HideFakeObj(false) on the
    /// tower.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.TowerOpenAnimOver, FirstFunOpen);
        CEventManager.Instance.UnRegisterEvent<GC_SearchFriend_Ret.GC_RetTowerData>(EEventType.CopySceneCopySceneLimitRet, UpdateTowerData);
        CEventManager.Instance.UnRegisterEvent<int, int, List<GC_SearchFriend_Ret.SMDRankUnit>>(EEventType.LastRankRet, UpdateSmallRankInfo);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.FakeObjLoadOver, FakeObjLoadOver);
        CEventManager.Instance.UnRegisterEvent(EEventType.TowerChangeShader, ChangeShader);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_CAN_REDRAW);
        CEventManager.Instance.FireEvent<bool>(EEventType.TowerFirstFunOpen, true);
        GameManager.gameManager.PlayerDataPool.IsOnTowerGuide = false;
        if (m_towerShow != null)
        {
            m_towerShow.HideFakeObj(false);
        }
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_COMPLETE);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_CURRENT);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_LOCK);
        EffectManager.Instance.RemoveByGroupName("BG_UI_fuwenta_wu");
        EffectManager.Instance.RemoveByGroupName("BG_ui_tongtianta_yun");
    }

    private void OnDestroy()
    {
        if (m_towerShow != null)
        {
            m_towerShow.HideFakeObj(true);
        }
    }

    /// <summary>
    /// Runs the close cleanup with the panel's own name, drops the open and close subscriptions
    /// made in Awake, then hides the tower fake object through OnDestroy.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.TowerPanelDialogOpen, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.TowerPanelDialogClose, HandleOnDisable);
        OnDestroy();
    }
}
