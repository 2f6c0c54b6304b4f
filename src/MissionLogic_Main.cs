/*
 * Runs the main-mission section tab: Awake binds widgets by fixed index, wires the arrow, claim
 * and center callbacks, and queues a coroutine that builds the section grid and then centers on a
 * section. Every change of centered child goes through OnSectionCenter, which records the selected
 * id, rescales the tiles, adds completion effects and refills the reward slots, progress bar and
 * claim button. Section progress values pack the section id times 1000 plus a percent, and claimed
 * rewards are bits in a byte array, with bit n-1 for section n. The refresh listener is registered
 * and unregistered only for enable or disable events carrying this root object's name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ixlavo.hotfix;
using Shark;

  /// <summary>
/// The logic of mission tab.
/// </summary>
public class MissionLogic_Main : MissionLogic_Base
{
    public GameObject m_SectionItem;

    public UIScrollView m_SectionScrollview;

    public UIGrid m_SectionGrid;

    public GameObject m_PrfbEmptyContainer;

    public GameObject m_prfbEffect;

    public UIPanel m_EffectPanel;

    public UIGrid m_EffectGrid;

    public UIGrid m_BonusGrid;

    public UILabel m_SectionDescLabel;

    public GameObject m_GetBtn;

    public UISlider m_Progress;

    public UILabel m_ProgressLabel;

    public UICenterOnChild m_Center;

    public GameObject m_GetIcon;

    public GameObject m_Effect;

    public GameObject m_EffectRoot;

    public GameObject m_prfbGrowUpEffect;

    public GameObject m_growUpEffectPoint;

    public UILabel m_SectionName;

    public GameObject m_RightBtn;

    public GameObject m_LeftBtn;

    /// <summary>
    /// -1 means no section is chosen yet; OnSectionCenter ignores every centering until
    /// UpdateSelectSection or AutoSelect assigns a real id, so early snaps leave the reward view
    /// untouched.
    /// </summary>
    private int m_nSelectSectionId = -1;

    /// <summary>
    /// Shared player section state, read by AutoSelect, GetBtnOnClick and OnSectionCenter.
    /// </summary>
    private MissionSectionData m_sectionData;

    private string EFFECT_NAME_COMPLETE = "BG_ui_renwu_zhangjie_01";

    public override void Awake()
    {
        base.Awake();
        // Each index below must match the order of objects in the root's attribute list; inserting
        // or removing one entry rebinds every later field.
        List<GameObject> lstObj = GetAttrList().m_lstGameObj;
        m_MissionInfos = CheckAndAddComp<MissionLogic_Infos>(lstObj[0]);
        m_SectionItem = lstObj[1];
        m_SectionScrollview = lstObj[2].GetComponent<UIScrollView>();
        m_SectionGrid = lstObj[3].GetComponent<UIGrid>();
        m_PrfbEmptyContainer = lstObj[4];
        m_prfbEffect = lstObj[5];
        m_EffectPanel = lstObj[6].GetComponent<UIPanel>();
        m_EffectGrid = lstObj[7].GetComponent<UIGrid>();
        m_BonusGrid = lstObj[8].GetComponent<UIGrid>();
        m_SectionDescLabel = lstObj[9].GetComponent<UILabel>();
        m_GetBtn = lstObj[10];
        m_Progress = lstObj[11].GetComponent<UISlider>();
        m_ProgressLabel = lstObj[12].GetComponent<UILabel>();
        m_Center = lstObj[13].GetComponent<UICenterOnChild>();
        m_GetIcon = lstObj[14];
        m_Effect = lstObj[15];
        m_EffectRoot = lstObj[16];
        m_prfbGrowUpEffect = lstObj[17];
        m_growUpEffectPoint = lstObj[18];
        m_SectionName = lstObj[19].GetComponent<UILabel>();
        m_RightBtn = lstObj[20];
        UIEventListener.Get(m_RightBtn).onClick = OnRightClick;
        m_LeftBtn = lstObj[21];
        UIEventListener.Get(m_LeftBtn).onClick = OnLeftClick;

        UIEventListener.Get(m_GetBtn).onClick = GetBtnOnClick;
        m_sectionData = GameManager.gameManager.PlayerDataPool.MissionSectionData;

        // The field is replaced by a clone under m_EffectRoot, so later SetActive calls toggle the
        // clone and not the source object.
        m_Effect = NGUITools.AddChild(m_EffectRoot, m_Effect);
        m_Effect.SetActive(false);
       
        // Arrow buttons, drags and direct CenterOn calls all end up here, so the reward view
        // follows whatever is centered.
        m_Center.onCenter = OnSectionCenter;

        // Gives each reward slot a SectionRewardItem up front, because OnSectionCenter reads
        // m_itemCtrl from these slots.
        for (int i = 0; i < m_BonusGrid.transform.childCount; ++i)
        {
            CheckAndAddComp<SectionRewardItem>(m_BonusGrid.transform.GetChild(i).gameObject);
        }

       
        // Registers the refresh listener for this root at once, without waiting for an
        // ET_EnableMissionMain event.
        HandleOnEnable(rootObj.name);

        // Queues DelayToCenter; no section tiles exist until that coroutine has run.
        Start();

        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_EnableMissionMain, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_DisableMissionMain, HandleOnDisable);
      
    }

    public override void UpdateCurrentMissionLogic(EMissionTabState eMissionTabState, int nMissionId, bool bAccept)
    {
        base.UpdateCurrentMissionLogic(eMissionTabState, nMissionId, bAccept);

        // Picks the main mission first, then refreshes the info panel and section selection that
        // depend on it.
        SetCurrentMission(GetMainMission());
        UpdateMissionInfos();
        UpdateSelectSection();
    }

    private void UpdateSelectSection()
    {
        if (m_CurrentMissionUnit == null)
        {
            return;
        }
        // On first use the section comes from the mission's section process, e.g. 3045 gives
        // section 3; a process of -1 leaves nothing selected.
        if (m_nSelectSectionId == -1)
        {
            int nMissionProcess = GameManager.gameManager.MissionManager.GetMissionSectionProcess(m_CurrentMissionUnit.MissionId);
            if (nMissionProcess != -1)
            {
                // select it
                m_nSelectSectionId = nMissionProcess / 1000;
                SetSelectSection(nMissionProcess);
            }
        }
        else
        {
            // update
            OnSectionCenter(m_Center.centeredObject);
        }
    }

    public override void Update()
    {
        if (m_EffectPanel != null)
        {
            // Copies the section panel's position and clip offset every frame so the effect grid
            // scrolls and clips exactly like the section grid.
            m_EffectPanel.transform.localPosition = m_SectionScrollview.panel.transform.localPosition;
            m_EffectPanel.clipOffset = m_SectionScrollview.panel.clipOffset;
        }
    }

    /// <summary>
    /// Set section position to center
    /// </summary>
    /// <param name="nSectionProcess"></param>
    private void SetSelectSection(int nSectionProcess)
    {
        // e.g. 2070 gives section 2; only a tile with that id is centered, and nothing happens if
        // the tiles have not been built yet.
        int nSectionId = nSectionProcess / 1000;
        for (int i = 0; i < m_SectionGrid.transform.childCount; ++i)
        {
            MissionSectionItem missionSectionItem = CheckAndAddComp<MissionSectionItem>(m_SectionGrid.transform.GetChild(i).gameObject);

            if (missionSectionItem != null && missionSectionItem.SectionId == nSectionId)
            {
                m_Center.CenterOn(missionSectionItem.rootTransform);
            }
        }
    }

    /// <summary>
    /// Builds one section tile and one empty effect container per non-null table row, in the same
    /// order, so child i of both grids belongs to the same section. CreateEffect and AutoSelect
    /// find children by SectionId - 1, so this order must put section 1 first, section 2 second,
    /// and so on.
    /// </summary>
    private void InitSections()
    {
        // init data 
        int nIdx = 0;
        var dict = DataInstance<Tab_MissionSectionReward>.Instance.GetData();
        GameObject go = new GameObject();
        foreach (var item in dict)
        {
            if (item.Value == null)
            {
                continue;
            }
            GameObject sectionItem = NGUITools.AddChild(m_SectionGrid.gameObject, m_SectionItem);

            // init effect greed
            GameObject go1 = NGUITools.AddChild(m_EffectGrid.gameObject, m_PrfbEmptyContainer);
            // Each clone is activated explicitly so effects parented under it later can be seen.
            go1.SetActive(true);

            MissionSectionItem missionSectionItem = CheckAndAddComp<MissionSectionItem>(sectionItem);
            if (missionSectionItem != null)
            {
                // Index is the tile's grid position, which the arrow buttons step through.
                missionSectionItem.Init(item.Key, nIdx);
            }
            nIdx += 1;
        }
        m_SectionGrid.Reposition();
        m_EffectGrid.Reposition();

    }

    private void CreateEffect(int nSectionId)
    {
        // Section id 1 maps to child 0; ids outside 1..childCount are ignored.
        if (nSectionId <= 0 || nSectionId > m_EffectGrid.transform.childCount)
        {
            return;
        }
        GameObject vEmptyObj = m_EffectGrid.transform.GetChild(nSectionId - 1).gameObject;

        // A container that already has a child keeps its effect, so centering again does not stack
        // copies.
        if (vEmptyObj.transform.childCount > 0)
        {
            // already has effect
            return;
        }

        AddAndProcessCoroutine(AddEffect(vEmptyObj));        
    }

    private IEnumerator AddEffect(GameObject vEmptyObj)
    {        
        yield return 1.0f;
        // The effect is created on a later step of the coroutine, under the section's container.
        EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_COMPLETE, vEmptyObj, 0, "BG_FirstEffect");
    }

    void Start()
    {
        AddAndProcessCoroutine(DelayToCenter());
    }

    IEnumerator DelayToCenter()
    {
        // Tiles are built and the first AutoSelect runs only when this coroutine resumes, not
        // inside Awake.
        yield return 3;
        InitSections();
        AutoSelect(true);
    }

    /// <summary>
    /// Auto selected current section on last complete progress, if have reward center present click on this reward section
    /// </summary>
    /// <param name="bShouldSelectCurrent">Default should select current</param>
    private void AutoSelect(bool bShouldSelectCurrent)
    {
        if (m_Center != null)
        {
            int index = 0;
            if (m_sectionData.IsCanGetSectionReward())
            {   // Select canGetSectionReward section
                // The unclaimed-reward section id is 1-based, so section 2 is grid child 1.
                index = m_sectionData.MissionSectionIdOfUnGetReward - 1;
                m_Center.CenterOn(m_SectionGrid.transform.GetChild(index));

                Tab_MissionSectionReward vNext = DataInstance<Tab_MissionSectionReward>.Instance.GetDataById(m_sectionData.MissionSectionId + 1);
                // The reward view is filled here only when nothing later can be centered: every
                // section is complete, or the current one is at 100 and the table has no next row.
                // Otherwise only CenterOn runs, and the view refreshes only if an id was already
                // selected.
                if (m_sectionData.IsAllSectionComplete ||
                    (m_sectionData.MissionSectionPercent == 100 && vNext == null))
                {
                    m_nSelectSectionId = m_sectionData.MissionSectionIdOfUnGetReward;
                    OnSectionCenter(m_SectionGrid.transform.GetChild(index).gameObject);
                }
                
                return;
            }
            else
            {   // Select current section
                // GetBtnOnClick passes false so that a press with nothing to claim does not scroll
                // away from the section being viewed.
                if (!bShouldSelectCurrent)
                {
                    return;
                }   

                if (m_sectionData.IsAllSectionComplete)
                {
                    // With every section complete the last tile is centered, not MissionSectionId
                    // - 1.
                    index = m_SectionGrid.transform.childCount - 1; // center on last
                }
                else
                {
                    index = m_sectionData.MissionSectionId - 1;
                }                                  
                m_Center.CenterOn(m_SectionGrid.transform.GetChild(index));

                if (m_sectionData.IsAllSectionComplete)
                {
                    // Takes the table's row count as the last section's id, so ids must run 1..N.
                    m_nSelectSectionId = DataInstance<Tab_MissionSectionReward>.Instance.GetData().Count;
                    OnSectionCenter(m_SectionGrid.transform.GetChild(m_SectionGrid.transform.childCount - 1).gameObject);
                }
                return;
            }
        }
    }

    public void GetBtnOnClick(GameObject m_Go)
    {
        if (m_GetBtn)
        {
          
            GrayUISprite getGray = m_GetBtn.GetComponent<GrayUISprite>();
            // The sprite name doubles as state: OnSectionCenter sets the "_0" look whenever the
            // selected reward cannot be claimed. A press then jumps to a claimable section if
            // there is one, or else shows tip 11449.
            if (m_GetBtn.GetComponent<UISprite>().spriteName == "1_public_btne_0")
            {
                AutoSelect(false);
                if (!m_sectionData.IsCanGetSectionReward())
                {
                    MessageTipManager.ShowTips(11449);
                }

                return;
            }
        }

        // Section n needs its predecessor's bit, n-2, to be set: selecting section 3 checks bit 1.
        // Section 1 has no predecessor and skips this check.
        if (m_nSelectSectionId > 1 && !BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.MissionSectionData.MissionSectionReward, m_nSelectSectionId - 1 - 1))
        {
            MessageTipManager.ShowTips(11444);  // tip: not complete before
            AutoSelect(false);
            return ;
        }

        // Bit n-1 set means section n's reward is already received.
        if (BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.MissionSectionData.MissionSectionReward, m_nSelectSectionId - 1))
        {
            MessageTipManager.ShowTips(11420);
            return;
        }

        // The request is sent with no fields set here.
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ReceiveMissionSectionReward_Ask vAsk = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ReceiveMissionSectionReward_Ask();
        NetworkSystem.Instance.SendMessage(vAsk);
    }
    public void OnLeftClick(GameObject m_Go)
    {
        if (m_Center && m_Center.centeredObject)
        {
            MissionSectionItem item = CheckAndAddComp<MissionSectionItem>(m_Center.centeredObject);
            // Steps to the tile before the centered one by its grid Index; at the first tile
            // nothing moves.
            int index = item.Index - 1;
            if (index >= 0 && index < m_SectionGrid.transform.childCount)
            {
                m_Center.CenterOn(m_SectionGrid.transform.GetChild(index));
            }
        }
    }

    public void OnRightClick(GameObject m_Go)
    {
        if (m_Center && m_Center.centeredObject)
        {
            MissionSectionItem item = CheckAndAddComp<MissionSectionItem>(m_Center.centeredObject);
            // Steps to the next tile by Index; at the last tile nothing moves.
            int index = item.Index + 1;
            if (index >= 0 && index < m_SectionGrid.transform.childCount)
            {
                m_Center.CenterOn(m_SectionGrid.transform.GetChild(index));
            }
        }
    }
    private void OnSectionCenter(GameObject go)
    {
        MissionSectionItem missionSectionItem = CheckAndAddComp<MissionSectionItem>(go);
        if (missionSectionItem == null)
        {
            return;
        }
        if (m_nSelectSectionId == -1)
        {
            // none section selected
            return;
        }
        m_nSelectSectionId = missionSectionItem.SectionId;

        // update background icon and effect
        for (int i = 0; i < m_SectionGrid.transform.childCount; i++)
        {
            MissionSectionItem sectionItem = CheckAndAddComp<MissionSectionItem>(m_SectionGrid.transform.GetChild(i).gameObject);
            // Relies on the effect grid having at least as many children as the section grid;
            // InitSections creates them in pairs.
            GameObject goEffect = m_EffectGrid.transform.GetChild(i).gameObject;

            if (sectionItem != null)
            {
                sectionItem.SetSelect(sectionItem.SectionId == m_nSelectSectionId);
            }

            if (goEffect != null && sectionItem != null)
            {
                // Effect containers copy the tile's scale so an effect grows with the selected
                // tile.
                goEffect.transform.localScale = sectionItem.rootTransform.localScale;

                // The bound keeps the bit index inside the reward byte array, Length * 8 bits; an
                // effect is added only for a section whose reward bit is set.
                if (sectionItem.SectionId > 0 && sectionItem.SectionId <= m_sectionData.MissionSectionReward.Length * 8 &&
                    BitOperator.GetBitFlag(m_sectionData.MissionSectionReward, sectionItem.SectionId - 1))
                {
                    CreateEffect(sectionItem.SectionId);
                }
            }
        }


        // update reward view
        Tab_MissionSectionReward missionSectionReward = DataInstance<Tab_MissionSectionReward>.Instance.GetDataById(m_nSelectSectionId);
        if (missionSectionReward != null)
        {
            m_SectionDescLabel.text = missionSectionReward.SectionDesc;
            for (int j = 0; j < m_BonusGrid.transform.childCount; j++)
            {
                GameObject rewardGrid = m_BonusGrid.transform.GetChild(j).gameObject;
                // Slot j reads entry j of both table lists, so each list needs at least as many
                // entries as there are reward slots; an id of -1 hides the slot.
                int nRewardItemId = missionSectionReward.RewardItemIDList[j];
                int nRewardItemNum = missionSectionReward.RewardItemNumList[j];
                if (nRewardItemId == -1)
                {
                    rewardGrid.SetActive(false);
                }
                else
                {
                    rewardGrid.SetActive(true);
                    SectionRewardItem sectionItem = CheckAndAddComp<SectionRewardItem>(rewardGrid);
                    Games.Item.CItem tempItem = new Games.Item.CItem();
                    
                    tempItem.ItemId = nRewardItemId;
                    tempItem.ItemCount = nRewardItemNum;

                    sectionItem.m_itemCtrl.ChangeItem(tempItem);
                    sectionItem.m_itemCtrl.m_ItemCount.text = Utils.GetBigValueString(tempItem.ItemCount);
                    sectionItem.m_itemCtrl.SetShowGetWay(false);  
                }
            }
            m_BonusGrid.Reposition();
        }


        // update section progess
        int nProgress = 0;
        int nCurSectionProc = GameManager.gameManager.PlayerDataPool.MissionSectionData.MissionSectionProc;
        // e.g. process 3045 shows 45% for section 3, 100% for sections 1 and 2, and 0% for section
        // 4 and later.
        if (nCurSectionProc / 1000 == m_nSelectSectionId)
        {
            nProgress = nCurSectionProc % 1000;
        }
        else if (nCurSectionProc / 1000 > m_nSelectSectionId)
        {
            nProgress = 100;
        } 
        m_Progress.value = nProgress * 1.0f / 100.0f;
        m_ProgressLabel.text = string.Format("{0}%", nProgress);

        // update get btn show if aviable
        GrayUISprite getGray = m_GetBtn.GetComponent<GrayUISprite>();
        bool bGet = BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.MissionSectionData.MissionSectionReward, m_nSelectSectionId - 1);
        m_GetIcon.SetActive(bGet);
        m_GetBtn.SetActive(!bGet);

        // The claimable look and glow effect appear only when the section is at 100% and its
        // reward bit is not set; otherwise the button keeps the "_0" look that GetBtnOnClick
        // checks for.
        if (!bGet && nProgress == 100)
        {
            m_GetBtn.GetComponent<UISprite>().spriteName = "1_public_btne_1";
            m_GetBtn.GetComponent<UIButton>().normalSprite = "1_public_btne_1";
            m_Effect.SetActive(true);
        }
        else
        {
            m_GetBtn.GetComponent<UISprite>().spriteName = "1_public_btne_0";
            m_GetBtn.GetComponent<UIButton>().normalSprite = "1_public_btne_0";
            m_Effect.SetActive(false);
        }

        // show section name
        Tab_MissionSectionReward vMissionSectionReward = DataInstance<Tab_MissionSectionReward>.Instance.GetDataById(m_nSelectSectionId);
        if (vMissionSectionReward != null)
        {
            // Only the text after the first eight characters of Name is shown.
            m_SectionName.text = vMissionSectionReward.Name.Substring(8);
        }
        
    }
  


    MissionUnit GetMainMission()
    {
        // An active main mission takes priority; failing that, the first acceptable main mission
        // with a table row is wrapped in a new MissionUnit, and null means there is none.
        List<MissionUnit> missionLimited = GameManager.gameManager.MissionManager.GetMissionsByType(Shark.EMission_Type.EMission_Main);
        if (missionLimited.Count > 0)
        {
            return missionLimited[0];
        }

        // next mission
        List<int> missionCanAccept = GameManager.gameManager.MissionManager.MissionCache.GetMissionCanAccept((int)EMission_Type.EMission_Main, -1);
        foreach (int nMissonId in missionCanAccept)
        {
            Tab_MissionBase tab_MissionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissonId);

            if (tab_MissionBase == null)
            {
                continue;
            }

            return new MissionUnit(nMissonId);
        }

        return null;
    }

    private void UpdateSectionProc()
    {
        // Any section-process refresh event re-centers on a claimable or current section.
        AutoSelect(true);
    }
     
    private void HandleOnEnable(string str)
    {
        // Events carry a root object name; only the instance whose root matches reacts.
        if (!IsEqualObjName(str))
            return;

        // register event
        CEventManager.Instance.RegisterEvent(EEventType.ET_RefreshSectionProcess, UpdateSectionProc);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        // UnRegister event
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_RefreshSectionProcess, UpdateSectionProc);
    }

    void OnDestroy()
    {
        
    }

    public override void Dispose()
    {
        base.Dispose();

        // Drops the refresh listener before the enable and disable listeners added in Awake are
        // removed.
        HandleOnDisable(rootObj.name);

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_EnableMissionMain, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_DisableMissionMain, HandleOnDisable);
       
    }  
    

}
