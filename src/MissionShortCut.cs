/*
 * Drives a mission panel: it fills a scrolling table with one MissionShortCutItem per mission from
 * the mission manager, and shows progress toward a section reward as a slider, a percent label, an
 * icon and effects. Progress changes arrive as events: FlySectionEffect queues a target percent
 * and tweens a fly effect, and when the effect lands CheckFlyOver hands that target to the
 * per-tick slider animation in UpdateSectionSliderBar. OnEnable and OnDisable add and remove the
 * data handlers, driven by the tower menu show and close events and keyed to the root object's
 * name, while Dispose drops those outer subscriptions. Awake must run first, since SetAttributes
 * binds the UI references everything else uses.
 */
using Shark;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class MissionShortCut : ComponentBase
{
    /// <summary>
    /// These references are overwritten in SetAttributes from fixed indexes of the root's
    /// AttributeList, so any inspector value is replaced at Awake.
    /// </summary>
    public GameObject missionItem;
    public GameObject missionItemContainer;
    public UISlider m_sectionProcSlider;
    public UITexture m_sectionIconTexture;
    public UILabel m_sectionNameLabel;
    public UILabel m_orderNameLabel;
    public GameObject m_prfbBlueFlyEffect;
    public GameObject m_prfbFullEffect;
    public GameObject m_prfbGrowUpEffect;
    public GameObject m_flyEffectPoint;
    public GameObject m_fullEffectPoint;
    public GameObject m_growUpEffectPoint;
    public UIScrollView m_ScrollView;
    public GameObject m_MissionHelpItemObj;
    public UIPanel m_HelpPanel;
    public UILabel m_rewardTipsLabel;
    public UILabel m_percentLabel;
    public GameObject m_SectionArrow;

    /// <summary>
    /// Replaced on each UpdateMissionList; entry i is shown by container child i.
    /// </summary>
    private List<MissionUnit> m_MissionList;
    /// <summary>
    /// Number of upcoming ticks on which LateUpdate repositions the table; WaitReposition sets it
    /// to 2, so the layout is redone on two consecutive ticks after a list refresh.
    /// </summary>
    public int m_bNeedReposition = 0;
    private MissionSectionData m_missionSectionData;

    private bool m_bIsNeedUpdateSectionProc = false;
    /// <summary>
    /// Percent currently shown; UpdateSectionSliderBar steps it toward m_nTargetPercent by
    /// m_nDetaPercent each tick.
    /// </summary>
    private int m_nCurrPercent = 5;
    private int m_nTargetPercent = 0;
    private int m_nDetaPercent = 1;
    /// <summary>
    /// Fraction of the remaining gap used as the per-tick step: a gap of 50 gives a step of 5 and
    /// ten ticks.
    /// </summary>
    private float EXP_UPDATE_PERCENT = 0.1f;
    private Tab_MissionSectionReward m_missionSectionReward;
    /// <summary>
    /// m_flyEffectList and m_targetPercentList are kept index-aligned: the target queued in
    /// FlySectionEffect pairs with the effect StartFlyEffect appends, and CheckFlyOver removes both
    /// at the same index.
    /// </summary>
    private List<GameObject> m_flyEffectList;
    /// <summary>
    /// Landed fly effects wait here until DelayToClear destroys them.
    /// </summary>
    private List<GameObject> m_delayToDeleteEffectList;
    private List<int> m_targetPercentList;
    private Vector3 m_flyTargetPos;
    private MissionShortCutItem m_mainMissionItem = null;
    /// <summary>
    /// True while the full-progress effect should be visible; ControlEffect2 reads it when the menu
    /// effect switch changes.
    /// </summary>
    private bool m_bIsShowFullEffect = false;
    public MissionHelpItem m_MissionHelpItem;
    /// <summary>
    /// Mission id to flag map passed to each item's SetHighLight; ClickHLMission only clears
    /// entries already present.
    /// </summary>
    private Dictionary<int, bool> m_HighLightClickCache;
    /// <summary>
    /// Whether the help item may reappear after scrolling stops; set by UpdateMissionList.
    /// </summary>
    private bool m_bHelpNeeded = false;

    /// <summary>
    /// Resets the mutable state to its starting values; the shown percent starts at 5, not 0.
    /// </summary>
    void InitVariables()
    {
        m_MissionList = new List<MissionUnit>();
        m_bNeedReposition = 0;
        m_bIsNeedUpdateSectionProc = false;
        m_nCurrPercent = 5;
        m_nTargetPercent = 0;
        m_nDetaPercent = 1;
        EXP_UPDATE_PERCENT = 0.1f;
        m_bIsShowFullEffect = false;
        m_HighLightClickCache = new Dictionary<int, bool>();
    }
    /// <summary>
    /// Order matters: SetAttributes must bind the UI references before the fly point, scroll view
    /// and grow-up point are touched below.
    /// </summary>
    public override void Awake()
    {
        InitVariables();
        SetAttributes();

        m_missionSectionData = GameManager.gameManager.PlayerDataPool.MissionSectionData;     

        m_flyEffectList = new List<GameObject>();
        m_delayToDeleteEffectList = new List<GameObject>();
        m_targetPercentList = new List<int>();
        // Captured once; every fly tween ends here, and CheckFlyOver and DelayToClear compare
        // positions against it.
        m_flyTargetPos = this.m_flyEffectPoint.transform.localPosition + new Vector3(0, 0, 0);
        m_ScrollView.onDragStarted += OnDragStart;
        // Plain assignment replaces any earlier stopped-moving handler, while the drag handler is
        // added with +=.
        m_ScrollView.onStoppedMoving = OnMoveEnd;

        // Creates the grow-up effect child, then hides its point until SetSectionPercent sees a
        // non-zero percent.
        AddGrowUpEffect();
        m_growUpEffectPoint.SetActive(false);


        // Runs the initial subscription and refresh through OnEnable, using the root's name for
        // its name check.
        OnEnable(rootObj.name);
        // These two subscriptions last until Dispose, while the data handlers are added and
        // removed by OnEnable and OnDisable.
        CEventManager.Instance.RegisterEvent<string>(EEventType.TowerMenuShow, OnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.TowerMenuClose, OnDisable);
    }

    /// <summary>
    /// Indexes 0 through 18 must match the order of the root's AttributeList; a shorter list throws
    /// here.
    /// </summary>
    void SetAttributes()
    {
        AttributeList attrList = rootObj.GetComponent<AttributeList>();
        missionItem = attrList.m_lstGameObj[0];
        missionItemContainer = attrList.m_lstGameObj[1];
        m_sectionProcSlider = attrList.m_lstGameObj[2].GetComponent<UISlider>();
        m_sectionIconTexture = attrList.m_lstGameObj[3].GetComponent<UITexture>();
        m_sectionNameLabel = attrList.m_lstGameObj[4].GetComponent<UILabel>();
        m_orderNameLabel = attrList.m_lstGameObj[5].GetComponent<UILabel>();
        m_prfbBlueFlyEffect = attrList.m_lstGameObj[6];
        m_prfbFullEffect = attrList.m_lstGameObj[7];
        m_prfbGrowUpEffect = attrList.m_lstGameObj[8];
        m_flyEffectPoint = attrList.m_lstGameObj[9];
        m_fullEffectPoint = attrList.m_lstGameObj[10];
        m_growUpEffectPoint = attrList.m_lstGameObj[11];
        m_ScrollView = attrList.m_lstGameObj[12].GetComponent<UIScrollView>();
        m_MissionHelpItemObj = attrList.m_lstGameObj[13];
        m_HelpPanel = attrList.m_lstGameObj[14].GetComponent<UIPanel>();
        m_rewardTipsLabel = attrList.m_lstGameObj[15].GetComponent<UILabel>();
        m_percentLabel = attrList.m_lstGameObj[16].GetComponent<UILabel>();
        m_SectionArrow = attrList.m_lstGameObj[17];

        m_MissionHelpItem = CheckAndAddComp<MissionHelpItem>(m_MissionHelpItemObj);
        // Index 18 is used only to hook the section progress button and is not stored.
        attrList.m_lstGameObj[18].GetComponent<UIButton>().onClick.Add(new EventDelegate(SectionProcBtnOnClick));
    }

    /// <summary>
    /// Ignores events for other objects. After subscribing, it refreshes the list and the section
    /// progress so the panel matches current data when shown.
    /// </summary>
    void OnEnable(string str)
    {
        if (!IsEqualObjName(str)) return;

        CEventManager.Instance.RegisterEvent(EEventType.MissionListUpdate, UpdateMissionList);
        CEventManager.Instance.RegisterEvent(EEventType.SectionProcUpdate, UpdateSectionProc);
        CEventManager.Instance.RegisterEvent<int>(EEventType.FlySectionEffect, FlySectionEffect);
        CEventManager.Instance.RegisterEvent<int>(EEventType.SetCurrentSection, SetCurrentSection);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.ShowMissionFullEffect, ShowSectionEffect);
        CEventManager.Instance.RegisterEvent<bool>(EEventType.SwitchTowerMenuEffect, this.ControlEffect2);

        UpdateMissionList();
        UpdateSectionProc();
    }


    /// <summary>
    /// An unknown id leaves the labels and m_missionSectionReward unchanged. A RewardTips value of
    /// "-1" hides the tips label; any other value is shown in it.
    /// </summary>
    private void SetCurrentSection(int nSectionId)
    {
        Tab_MissionSectionReward vtab = DataInstance<Tab_MissionSectionReward>.Instance.GetDataById(nSectionId);
        if (vtab == null)
        {
            return;
        }
        // InitSectionRewardInfo reads this field right after this call to build the icon path.
        m_missionSectionReward = vtab;
        m_sectionNameLabel.text = m_missionSectionReward.Name;
        m_orderNameLabel.text = m_missionSectionReward.SectionOrder;
        if (m_missionSectionReward.RewardTips != "-1")
        {
            if (!m_rewardTipsLabel.gameObject.activeSelf)
            {
                m_rewardTipsLabel.gameObject.SetActive(true);
            }
            m_rewardTipsLabel.text = m_missionSectionReward.RewardTips;
        }
        else if (m_rewardTipsLabel.gameObject.activeSelf)
        {
            m_rewardTipsLabel.gameObject.SetActive(false);
        }
        
    }
    /// <summary>
    /// Tears down through OnDisable with the root's own name, then drops the show and close
    /// subscriptions.
    /// </summary>
    public override void Dispose()
    {
        OnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.TowerMenuShow, OnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.TowerMenuClose, OnDisable);
    }
    /// <summary>
    /// Removes the full, grow-up and fly effects, then unsubscribes every handler OnEnable added.
    /// </summary>
    void OnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;

        RemoveFullEffect();
        RemoveGrowUpEffect();
        DestroyFlyEffect();

        CEventManager.Instance.UnRegisterEvent(EEventType.MissionListUpdate, UpdateMissionList);
        CEventManager.Instance.UnRegisterEvent(EEventType.SectionProcUpdate, UpdateSectionProc);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.FlySectionEffect, FlySectionEffect);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.SetCurrentSection, SetCurrentSection);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ShowMissionFullEffect, ShowSectionEffect);
        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.SwitchTowerMenuEffect, this.ControlEffect2);

    }

    /// <summary>
    /// Toggles only the first full effect child. Showing recomputes progress; hiding discards
    /// in-flight fly effects and queued targets.
    /// </summary>
    private void ShowSectionEffect(bool bShow)
    {
        if (m_fullEffectPoint.transform.childCount > 0)
        {
            m_fullEffectPoint.transform.GetChild(0).gameObject.SetActive(bShow);
        }
        if (bShow)
        {
            UpdateSectionProc();
        }
        else
        {
            DestroyFlyEffect();
        }
    }

    /// <summary>
    /// Sizes the container to the mission count, binds child i to mission i, and keeps the last
    /// mission whose Tab_MissionBase row has MissionType 0 as m_mainMissionItem, the fly start used
    /// by StartFlyEffect. While a section reward is claimable no highlighting is done; otherwise
    /// SetHighLight is called on items in order until one returns an index other than -1.
    /// </summary>
    private void UpdateMissionList()
    {
        m_MissionList = GameManager.gameManager.MissionManager.GetMissionList();

        InitMissionItems(m_MissionList.Count);

        int nHasHLIndex = -1;//有需要高亮的任务
        m_mainMissionItem = null;
        Tab_MissionBase vMBase = null;
        bool bHasSectionPrize = m_missionSectionData.IsCanGetSectionReward();
        for (int i = 0; i < m_MissionList.Count; i++)
        {
            MissionUnit vMUnit = m_MissionList[i];
            GameObject capsule = missionItemContainer.transform.GetChild(i).gameObject;
            MissionShortCutItem comp = CheckAndAddComp<MissionShortCutItem>(capsule);
            comp.InitShortCutItem(this, vMUnit, i);

            vMBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(vMUnit.MissionId);
            if (null != vMBase && vMBase.MissionType == 0)
            {
                //主线任务
                m_mainMissionItem = comp;
            }

            if(-1 == nHasHLIndex && !bHasSectionPrize)
            {
                nHasHLIndex = comp.SetHighLight(m_HighLightClickCache);
            }
        }

        // This method only hides the help item; OnMoveEnd is where it can be shown again.
        m_bHelpNeeded = -1 != nHasHLIndex && !bHasSectionPrize;
        if (-1 == nHasHLIndex || bHasSectionPrize)
        {
            m_MissionHelpItem.Hide();
        }

        if (m_MissionList.Count > 0)
        {
            // The reposition flag is set at the end of the frame, so the table lays out the
            // children after this frame's additions and removals.
            AddAndProcessCoroutine(WaitReposition());
        }
    }

    IEnumerator WaitReposition()
    {
        yield return new WaitForEndOfFrame();
        m_bNeedReposition = 2;
    }
    /// <summary>
    /// Picks one of three displays: a claimable reward shows its section at 100% with the full
    /// effect; when all sections are complete, a fixed text, 100%, a full slider and the last table
    /// entry's icon and order; otherwise the current section at its stored percent. It first stops
    /// any slider animation and clears fly effects, so this jump overrides an animation in
    /// progress.
    /// </summary>
    private void UpdateSectionProc()
    {
        m_bIsNeedUpdateSectionProc = false;
        DestroyFlyEffect();
        Tab_MissionSectionReward vMissionSectionReward = null;
        int nCurrentPercent = 0;

        if (m_missionSectionData.IsCanGetSectionReward())
        {
            vMissionSectionReward = DataInstance<Tab_MissionSectionReward>.Instance.GetDataById(m_missionSectionData.MissionSectionIdOfUnGetReward);
            nCurrentPercent = 100;
            AddFullEffect();
            InitSectionRewardInfo(vMissionSectionReward, nCurrentPercent);
        }
        else if (m_missionSectionData.IsAllSectionComplete)
        {
            // The last entry in the table's enumeration order supplies the icon and order label
            // for the completed state.
            List<KeyValuePair<int, Tab_MissionSectionReward>> lstMSR = DataInstance<Tab_MissionSectionReward>.Instance.GetData().ToList();

            m_sectionNameLabel.text = StrDictionary.GetClientDictionaryString("#{11421}");
            m_percentLabel.text = "100%";  
            m_rewardTipsLabel.gameObject.SetActive(false);
            m_sectionProcSlider.value = 1;

            if (lstMSR.Count > 0)
            {
                Tab_MissionSectionReward vtab = lstMSR[lstMSR.Count - 1].Value;
                GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne(
                    new StringBuilder().Append("Texture/Section/").Append(vtab.Icon).ToString(), m_sectionIconTexture));
                m_orderNameLabel.text = vtab.SectionOrder;
            }

            RemoveFullEffect();
            RemoveGrowUpEffect();
        }
        else
        {
            vMissionSectionReward = DataInstance<Tab_MissionSectionReward>.Instance.GetDataById(m_missionSectionData.MissionSectionId);
            nCurrentPercent = m_missionSectionData.MissionSectionPercent;
            RemoveFullEffect();
            InitSectionRewardInfo(vMissionSectionReward, nCurrentPercent);
        }
    }

    /// <summary>
    /// Showing the arrow hides the help item, but only on the change from hidden to shown. The
    /// prefab is instantiated at most once; later calls just reactivate the point.
    /// </summary>
    private void AddFullEffect()
    {
        m_bIsShowFullEffect = true;
        if (m_SectionArrow)
        {
            if (!m_SectionArrow.activeInHierarchy)
            {
                m_SectionArrow.SetActive(true);
                m_MissionHelpItem.Hide();
            }
        }
        if (!m_fullEffectPoint.activeSelf)
        {
            m_fullEffectPoint.SetActive(true);
        }
        if (m_fullEffectPoint.transform.childCount > 0)
            return;
        NGUITools.AddChild(m_fullEffectPoint, m_prfbFullEffect);
    }
    /// <summary>
    /// Hiding the arrow triggers UpdateMissionList, so highlighting and help are worked out again
    /// once the arrow is gone.
    /// </summary>
    private void RemoveFullEffect()
    {
        m_bIsShowFullEffect = false;
        // The null check lets this run from OnDisable after the effect point has been destroyed.
        if (m_fullEffectPoint == null)
        {
            return;
        }
        m_fullEffectPoint.SetActive(false);
        if (m_SectionArrow)
        {
            if (m_SectionArrow.activeInHierarchy)
            {
                m_SectionArrow.SetActive(false);
                UpdateMissionList();
            }
        }
    }

    /// <summary>
    /// Adds the grow-up prefab under its point only when the point has no child yet.
    /// </summary>
    private void AddGrowUpEffect()
    {
        if (!m_growUpEffectPoint.activeSelf)
        {
            m_growUpEffectPoint.SetActive(true);
        }
        if (m_growUpEffectPoint.transform.childCount > 0)
            return;

        NGUITools.AddChild(m_growUpEffectPoint, m_prfbGrowUpEffect);
        if (!m_growUpEffectPoint.activeSelf)
        {
            m_growUpEffectPoint.SetActive(true);
        }
    }
    private void RemoveGrowUpEffect()
    {
        if (this.m_growUpEffectPoint != null)
        {
            m_growUpEffectPoint.SetActive(false);
        }
    }
    /// <summary>
    /// 初始化阶段赐赏进度信息
    /// </summary>
    private void InitSectionRewardInfo(Tab_MissionSectionReward vMissionSectionReward, int nPercent)
    {
        // A null row leaves the display untouched; otherwise the percent is set at once, without
        // animation.
        if (vMissionSectionReward == null)
        {
            return;
        }
        m_nCurrPercent = nPercent;
        m_sectionProcSlider.value = (float)nPercent / 100;

        // Must run before the icon load, whose path uses the m_missionSectionReward this call
        // assigns.
        SetCurrentSection(vMissionSectionReward.ID);
        GameManager.gameManager.ABManager.AddLoadTask(new TexutrueLoadTask().CreateOne(
            new StringBuilder().Append("Texture/Section/").Append(m_missionSectionReward.Icon).ToString(), m_sectionIconTexture));

        SetSectionPercent(nPercent);
    }
    /// <summary>
    /// Writes the label, e.g. 40 as "40%", and shows the grow-up effect for any non-zero percent.
    /// </summary>
    private void SetSectionPercent(int nPercent)
    {
        StringBuilder vStrTemp = new StringBuilder();
        vStrTemp.Append(nPercent).Append("%");
        m_percentLabel.text = vStrTemp.ToString();

        if (nPercent == 0)
        {
            if (m_growUpEffectPoint.activeSelf)
            {
                m_growUpEffectPoint.SetActive(false);
            }
        }
        else
        {
            if (!m_growUpEffectPoint.activeSelf)
            {
                m_growUpEffectPoint.SetActive(true);
            }
        }
    }
    /// <summary>
    /// Each Update does LateUpdate's work: any pending table reposition, then one step of the
    /// slider animation.
    /// </summary>
    public override void Update()
    {
        LateUpdate();
    }
    void LateUpdate()
    {
        if (m_bNeedReposition > 0)
        {
            if (missionItemContainer)
            {
                missionItemContainer.GetComponent<UITable>().Reposition();

                // The help item is repositioned along with the table, but only while it is active
                // in the hierarchy.
                if (m_MissionHelpItem != null && m_MissionHelpItem.rootObj.activeInHierarchy)
                {
                    m_MissionHelpItem.Reposition();
                }

                m_bNeedReposition--;
            }
        }
        UpdateSectionSliderBar();
    }
    /// <summary>
    /// Each tick adds m_nDetaPercent and clamps at the target, which ends the animation. Example:
    /// from 20 toward 65 with step 4, the value goes 24, 28 … 64, then 68 clamps to 65 on the
    /// twelfth tick. A target below the current value also clamps on the first tick. Reaching
    /// exactly 100 adds the full effect; any other value removes it if it exists.
    /// </summary>
    private void UpdateSectionSliderBar()
    {
        if (m_bIsNeedUpdateSectionProc)
        {
            // A zero target never animates.
            if (m_nTargetPercent == 0)
            {
                return;
            }
            if (m_nCurrPercent != m_nTargetPercent)
            {
                m_nCurrPercent += m_nDetaPercent;

                if (m_nCurrPercent >= m_nTargetPercent)
                {
                    m_nCurrPercent = m_nTargetPercent;
                    m_bIsNeedUpdateSectionProc = false;

                }

                if (m_nCurrPercent == 100)
                {
                    AddFullEffect();

                }
                else
                {
                    if (m_fullEffectPoint.transform.childCount > 0)
                    {
                        RemoveFullEffect();

                    }
                }
                SetSectionPercent(m_nCurrPercent);

                m_sectionProcSlider.value = (float)m_nCurrPercent / 100;
            }
        }
    }
    private void ResetScrollView()
    {
        if (m_ScrollView)
        {
            m_ScrollView.ResetPosition();
        }
    }

    void UpdateCsStage(string count)
    {
        ShowMonsoterLabel(true);
    }

    void CloseCsStage()
    {
        ShowMonsoterLabel(false);
    }
    /// <summary>
    /// Hides or shows the whole mission table by toggling its container.
    /// </summary>
    void CloseCs()
    {
        missionItemContainer.gameObject.SetActive(false);
    }

    void OpenCs()
    {
        missionItemContainer.gameObject.SetActive(true);
    }
    int i = 1;
    void ShowMonsoterLabel(bool isShow)
    {
    }

    
    /// <summary>
    /// Clears the selected state on every child, adding the item component to any child that lacks
    /// it.
    /// </summary>
    public void UpdateMissionSelect()
    {
        if (missionItemContainer)
        {
            for (int i = 0; i < missionItemContainer.transform.childCount; i++)
            {
                GameObject item = missionItemContainer.transform.GetChild(i).gameObject;
                if (item)
                {
                    MissionShortCutItem comp = CheckAndAddComp<MissionShortCutItem>(item);
                    comp.SetSelect(false);
                }
            }
        }
    }

    /// <summary>
    /// The help item is hidden while dragging and may return in OnMoveEnd.
    /// </summary>
    void OnDragStart()
    {
        if (this.m_MissionHelpItem.rootObj.activeInHierarchy == true)
        {
            this.m_MissionHelpItem.Hide();
        }
    }
    /// <summary>
    /// Shows help again only if the last list refresh found a highlighted item and no section
    /// reward is waiting.
    /// </summary>
    void OnMoveEnd()
    {
        if (this.m_MissionHelpItem.rootObj.activeInHierarchy == false && m_bHelpNeeded && !m_missionSectionData.IsCanGetSectionReward())
        {
            this.m_MissionHelpItem.Show();
        }
    }

    /// <summary>
    /// Works in the scroll view's local space. NGUI's worldCorners run bottom-left, top-left,
    /// top-right, bottom-right, so corners[1].y is the top edge and corners[0].y the bottom. An
    /// item is visible when its position is at or below the top and, if it has a UIWidget, its
    /// position minus its height is not below the bottom. Example: top 200, bottom -100, item at y
    /// 40 with height 60 gives -20, so it is visible. Without a UIWidget only the top test applies.
    /// </summary>
    public bool IsVisible(MissionShortCutItem vCutItem)
    {
        bool bVisible = false;
        if (vCutItem != null && m_ScrollView && m_ScrollView.panel)
        {
            Vector3[] corners = m_ScrollView.panel.worldCorners;
            for (int i = 0; i < 4; ++i)
            {
                corners[i] = m_ScrollView.transform.InverseTransformPoint(corners[i]);
            }

            Vector3 vp = m_ScrollView.transform.InverseTransformPoint(vCutItem.rootTransform.position);

            if (vp.y <= corners[1].y)
            {
                float itemHeigth = 50;
                UIWidget widget = vCutItem.rootObj.GetComponent<UIWidget>();
                if (widget != null)
                {
                    itemHeigth = widget.height;
                    if (vp.y - itemHeigth < corners[0].y)
                    {
                        return bVisible;
                    }
                }
                bVisible = true;

            }
        }
        return bVisible;
    }

    /// <summary>
    /// Only ids already in the cache are cleared; an unknown id is ignored.
    /// </summary>
    public void ClickHLMission(int nMissionId)
    {
        if (m_HighLightClickCache.ContainsKey(nMissionId))
        {
            m_HighLightClickCache[nMissionId] = false;
        }
    }

    /// <summary>
    /// Grows by cloning the template and shrinks from the last child. DestroyImmediate makes
    /// childCount equal count on return, which UpdateMissionList relies on when it maps child i to
    /// mission i. A count of 0 removes every child.
    /// </summary>
    void InitMissionItems(int count)
    {
        while (missionItemContainer.transform.childCount < count)
        {
            GameObject capsule = GameObject.Instantiate(missionItem) as GameObject;
            capsule.transform.parent = missionItemContainer.transform;
            capsule.transform.localScale = Vector3.one;
            capsule.SetActive(true);
            // Names use the new child's index, e.g. the third child becomes MissionItem_2.
            capsule.gameObject.name = "MissionItem_" + (missionItemContainer.transform.childCount - 1);
            CheckAndAddComp<MissionShortCutItem>(capsule);
        }

        for (int i = missionItemContainer.transform.childCount; i > count; i--)
        {
            GameObject.DestroyImmediate(missionItemContainer.transform.GetChild(i - 1).gameObject);
        }
    }

    /// <summary>
    /// Shows the item's Select child while pressed and hides it on release.
    /// </summary>
    void OnMissionItemPress(GameObject go, bool isPress)
    {
        if (go)
        {
            go.transform.Find("Select").gameObject.SetActive(isPress);
        }
    }

    /// <summary>
    /// Skips a target equal to the shown percent or to the last queued target, so repeated events
    /// for one value start a single flight.
    /// </summary>
    private void FlySectionEffect(int nTargetPercent)
    {
        int count = m_targetPercentList.Count;
        if (this.m_nCurrPercent == nTargetPercent || (count > 0 && m_targetPercentList[count - 1] == nTargetPercent))
        {
            return;
        }
        m_targetPercentList.Add(nTargetPercent);
        StartFlyEffect();
    }

    /// <summary>
    /// The effect sits far off at x -10000 until the tween positions it. It flies for half a second
    /// from the main mission item, offset by (90, 30), or from the scroll view origin when there is
    /// no main item, to m_flyTargetPos; CheckFlyOver runs when it finishes.
    /// </summary>
    private void StartFlyEffect()
    {
        Vector3 startPos;
        GameObject flyEffect = NGUITools.AddChild(m_flyEffectPoint.gameObject, m_prfbBlueFlyEffect) as GameObject;
        flyEffect.transform.localPosition = new Vector3(-10000, 0, 0);
        flyEffect.SetActive(true);

        if (m_mainMissionItem != null)
        {
            startPos = this.m_ScrollView.transform.localPosition + m_mainMissionItem.rootTransform.localPosition - new Vector3(90, 30, 0);
        }
        else
        {
            startPos = this.m_ScrollView.transform.localPosition;
        }
        TweenPosition tweenPos = flyEffect.AddComponent<TweenPosition>();
        if (tweenPos != null)
        {
            tweenPos.from = startPos;
            tweenPos.to = m_flyTargetPos;
            tweenPos.duration = 0.5f;
            tweenPos.PlayForward();
            tweenPos.SetOnFinished(new EventDelegate.Callback(CheckFlyOver));
            m_flyEffectList.Add(flyEffect);
        }
    }

    /// <summary>
    /// Handles every effect that has landed within 0.1 units of the target, not only the one that
    /// finished. Each moves to the delayed-delete list, and its paired target becomes
    /// m_nTargetPercent, with a step of a tenth of the gap, at least 1: from 95 to 100 the step is
    /// 0, raised to 1. When several land together, the last one processed sets the target. The
    /// index steps back because both lists shrank at i.
    /// </summary>
    private void CheckFlyOver()
    {
        for (int i = 0; i < m_flyEffectList.Count; ++i)
        {
            if ((this.m_flyTargetPos - m_flyEffectList[i].transform.localPosition).sqrMagnitude < 0.01f)
            {
                if (!m_delayToDeleteEffectList.Contains(m_flyEffectList[i]))
                {
                    m_delayToDeleteEffectList.Add(m_flyEffectList[i]);
                }
                m_flyEffectList.RemoveAt(i);
                m_bIsNeedUpdateSectionProc = true;
                m_nTargetPercent = m_targetPercentList[i];
                //经验更新速度
                m_nDetaPercent = (int)((m_nTargetPercent - m_nCurrPercent) * EXP_UPDATE_PERCENT);
                if(m_nDetaPercent < 1)
                {
                    m_nDetaPercent = 1;
                }
                m_targetPercentList.RemoveAt(i);

                AddAndProcessCoroutine(DelayToClear());

                i--;
            }
        }
    }

    /// <summary>
    /// After 0.8 seconds destroys the delayed effects that sit at the target point, stepping the
    /// index back after each removal.
    /// </summary>
    IEnumerator DelayToClear()
    {
        yield return new WaitForSeconds(.8f);

        for (int i = 0; i < m_delayToDeleteEffectList.Count; ++i)
        {
            if ((this.m_flyTargetPos - m_delayToDeleteEffectList[i].transform.localPosition).sqrMagnitude < 0.01f)
            {
                GameObject.Destroy(m_delayToDeleteEffectList[i]);
                m_delayToDeleteEffectList.RemoveAt(i);
                i--;
            }
        }
    }

    /// <summary>
    /// Destroys every child of the fly point and empties all three lists together, so the pairing
    /// of effects with target percents restarts from empty.
    /// </summary>
    private void DestroyFlyEffect()
    {
        if (this.m_fullEffectPoint == null)
        {
            return;
        }
        NGUITools.DestroyChildren(this.m_flyEffectPoint.transform);
        m_flyEffectList.Clear();
        m_delayToDeleteEffectList.Clear();
        m_targetPercentList.Clear();
        AddAndProcessCoroutine(DelayToClear());
    }

    /// <summary>
    /// A claimable reward opens the claim message box with a sound; otherwise the section reward
    /// overview opens.
    /// </summary>
    public void SectionProcBtnOnClick()
    {
        if (m_missionSectionData.IsCanGetSectionReward() == true)
        {
            UIManager.ShowUI(UIInfo.MessageBoxSectionReward);
            GameManager.gameManager.SoundManager.PlaySoundEffect(EMusicSoundName.EM_SOUND__UI_WINDOW_OPEN);
        }
        else
        {
            UIManager.ShowUI(UIInfo.MissionSectionReward);
        }
    }

    /// <summary>
    /// The full effect point is active only when the flag, the player's menu effect setting and
    /// m_bIsShowFullEffect are all true.
    /// </summary>
    private void ControlEffect2(bool bFlag)
    {
        m_fullEffectPoint.SetActive(bFlag && GameManager.gameManager.PlayerDataPool.IsShowMenuEffect && m_bIsShowFullEffect);
    }
}
