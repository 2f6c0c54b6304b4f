/*
 * Runs the avatar panel: a scrolling list with one item per Tab_ActivityShowBase row, a 3D preview
 * drawn by a FakeObject into a texture, and level, experience bar, combat value and three
 * attributes taken from Tab_ActivityShowLevel. Awake binds the widgets, runs Start (build the
 * list, pick the first selection, fill the info), then creates the preview and registers UIOpen
 * and UIClose handlers. Those handlers add and remove the item and ResetAvatar event handlers, so
 * the panel reacts to events only while it is open. The action buttons send CG_ActivityAvatar_Ask
 * with Type 0 (unlock or level up), 1 (show, with the ModelId) or 2 (hide), and the ResetAvatar
 * handlers refresh the view. m_CacheAvatarData holds the selected row and drives the button state.
 */
using System;
using System.Collections.Generic;
using Games;
using Games.FakeObject;
using Games.GlobeDefine;
using Shark;
using UnityEngine;

public class ActivityAvatarUI : ComponentBase
{
    private UIScrollView m_LeftScrollView;

    private UIGrid m_LeftGrid;

    private GameObject m_AvatarItemObj;

    private UICenterOnChild m_CenterOnChild;

    private UITexture m_FakeTexture;

    private GameObject m_CombatEffectRoot;

    private GameObject m_CombatEffect;

    private UIGrid m_CombatList;

    private UILabel[] m_CurAttrValues;

    private UILabel[] m_NextAttrValue;

    private GameObject[] m_Arrows;

    private GameObject[] m_AttrEffectRoots;

    private GameObject m_AttrEffect;

    private GameObject m_BarRoot;

    private UIProgressBar m_BarItem;

    private UILabel m_BarLabel;

    private GameObject m_ThumbRoot;

    private GameObject m_BarEffect;

    private GameObject m_FullLevel;

    private UILabel m_LevelLabel;

    private GameObject m_ShowBtn;

    private GameObject m_LevelUpBtn;

    private GameObject m_HideBtn;

    private GameObject m_NoOpenBtn;

    private GameObject m_NotLevelBtn;

    private GameObject m_LevelUpEffect;

    private GameObject m_RedPoint;

    private GameObject m_LevelPanel;

    private GameObject m_LockPanel;

    private UILabel[] m_LockAttrValues;

    private GameObject m_UnLockBtn;

    private GameObject m_NoLockBtn;

    /// <summary>
    /// Selected row, set by FirstOpen, by item clicks and by OnCenterSelect; UpdateBtnState reads
    /// its UnLockLevel and ID whenever the avatar level is above 0.
    /// </summary>
    private Tab_ActivityShowBase m_CacheAvatarData;

    /// <summary>
    /// Created in Awake only after Start has run, so nothing called from Start may use it.
    /// </summary>
    private FakeObject m_FakeObj;

    /// <summary>
    /// Looked up again on each access, so it always shows the current player data and is never
    /// stored.
    /// </summary>
    private ActivityAvatarData AvatarData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.ActivityAvatarData;
        }
    }

    /// <summary>
    /// Indices must match the prefab's AttributeList order; index 3 is not bound here. Buttons 0 to
    /// 5 are close, show, level up, hide, unlock and help.
    /// </summary>
    private void InitInspector()
    {
        AttributeList attrList = this.rootTransform.GetComponent<AttributeList>();
        List<GameObject> lstGameObj = attrList.m_lstGameObj;
        List<UIButton> lstUIButton = attrList.m_lstUIButton;
        
        m_LeftScrollView = lstGameObj[0].GetComponent<UIScrollView>();
        m_LeftGrid = lstGameObj[1].GetComponent<UIGrid>();
        m_AvatarItemObj = lstGameObj[2];
        m_FakeTexture = lstGameObj[4].GetComponent<UITexture>();
        m_CombatEffectRoot = lstGameObj[5];
        m_CombatEffect = lstGameObj[6];
        m_CombatList = lstGameObj[7].GetComponent<UIGrid>();
        m_CurAttrValues = new UILabel[]
        {
            lstGameObj[8].GetComponent<UILabel>(), 
            lstGameObj[9].GetComponent<UILabel>(), 
            lstGameObj[10].GetComponent<UILabel>()
        };
        m_NextAttrValue = new UILabel[]
        {
            lstGameObj[11].GetComponent<UILabel>(),
            lstGameObj[12].GetComponent<UILabel>(),
            lstGameObj[13].GetComponent<UILabel>()
        };
        m_Arrows = new GameObject[]
        {
            lstGameObj[14], 
            lstGameObj[15], 
            lstGameObj[16]
        };
        m_AttrEffectRoots = new GameObject[]
        {
            lstGameObj[17], 
            lstGameObj[18], 
            lstGameObj[19]
        };
        m_AttrEffect = lstGameObj[20];
        m_BarRoot = lstGameObj[21];
        m_BarItem = lstGameObj[22].GetComponent<UIProgressBar>();
        m_BarLabel = lstGameObj[23].GetComponent<UILabel>();
        m_ThumbRoot = lstGameObj[24];
        m_BarEffect = lstGameObj[25];
        m_FullLevel = lstGameObj[26];
        m_LevelLabel = lstGameObj[27].GetComponent<UILabel>();
        m_ShowBtn = lstGameObj[28];
        m_LevelUpBtn = lstGameObj[29];
        m_HideBtn = lstGameObj[30];
        m_NoOpenBtn = lstGameObj[31];
        m_NotLevelBtn = lstGameObj[32];
        m_LevelUpEffect = lstGameObj[33];
        m_RedPoint = lstGameObj[34];
        m_LevelPanel = lstGameObj[35];
        m_LockPanel = lstGameObj[36];
        m_LockAttrValues = new UILabel[]
        {
            lstGameObj[37].GetComponent<UILabel>(), 
            lstGameObj[38].GetComponent<UILabel>(), 
            lstGameObj[39].GetComponent<UILabel>()
        };
        m_UnLockBtn = lstGameObj[40];
        m_NoLockBtn = lstGameObj[41];
        lstUIButton[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
        lstUIButton[1].onClick.Add(new EventDelegate(ShowBtnOnClick));
        lstUIButton[2].onClick.Add(new EventDelegate(LeveUpBtnOnClick));
        lstUIButton[3].onClick.Add(new EventDelegate(HideBtnOnClick));
        lstUIButton[4].onClick.Add(new EventDelegate(UnLockBtnOnClick));
        lstUIButton[5].onClick.Add(new EventDelegate(HelpBtnOnClick));
    }

    /// <summary>
    /// Calls the disable handler with its own name first, so that the per-panel event handlers are
    /// removed and the preview is hidden; then it drops the open and close listeners and finally
    /// hides the preview with true.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIOpen, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.UIClose, HandleOnDisable);
        OnDestroy();
    }

    /// <summary>
    /// Start runs before the FakeObject exists; the preview is then built for the active avatar,
    /// and HandleOnEnable is called directly with the panel's own name so the event handlers are
    /// registered now rather than on a later UIOpen.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        Start();

        m_FakeObj = new FakeObject();
        // The preview texture is the render target of the camera on the scene's fake object root,
        // so the model appears in the UI through that camera.
        m_FakeTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
        // A value of -1 means no avatar is active, and the preview is then built with id 1 in both
        // avatar slots.
        if (AvatarData.CurActiveActivityAvatarId != -1)
        {
            m_FakeObj.initFakeObject(15000, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.FAKEOBJTYPE_Human, -1, -1, -1, -1, -1, AvatarData.CurActiveActivityAvatarId, AvatarData.CurActiveActivityAvatarId, EFakeObjActivityAvatarType.Curtain);
        }
        else
        {
            m_FakeObj.initFakeObject(15000, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.FAKEOBJTYPE_Human, -1, -1, -1, -1, -1, 1, 1, EFakeObjActivityAvatarType.Curtain);
        }
        InitEffect();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIOpen, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.UIClose, HandleOnDisable);
    }

    private void Start()
    {
        UpdateAvatarList();
        FirstOpen();
        UpdateInfo();
    }

    /// <summary>
    /// Acts only when IsEqualObjName accepts the opened UI's name; it registers the same six
    /// handlers that HandleOnDisable removes, so the two must stay in step.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        m_FakeObj.ResetPosition();
        CEventManager.Instance.RegisterEvent(EEventType.ActivityAvatarBtnSelectTrue, (MyEventHandler)SetAcvtivityAvatarAllFalse);
        CEventManager.Instance.RegisterEvent<GameObject>(EEventType.ActivityAvatarBtnOnClick, (MyEventHandler<GameObject>)ActivityAvatarBtnOnClick);
        CEventManager.Instance.RegisterEvent(EEventType.ResetAvatarAfterChangeModel, (MyEventHandler)AfterAvatarChangeModel);
        CEventManager.Instance.RegisterEvent(EEventType.ResetAvatarAfterHideModel, (MyEventHandler)AfterAvatarHideModel);
        CEventManager.Instance.RegisterEvent(EEventType.ResetAvatarAfterLevelUp, (MyEventHandler)AfterAvatarLevelUp);
        CEventManager.Instance.RegisterEvent(EEventType.ResetAvatarAferUnLockNewModel, (MyEventHandler)AfterAvatarUnLockNewModel);
    }

    /// <summary>
    /// Passing false to HideFakeObj here, against true in OnDestroy, keeps closing and destroying
    /// apart.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        m_FakeObj.HideFakeObj(false);
        CEventManager.Instance.UnRegisterEvent(EEventType.ActivityAvatarBtnSelectTrue, (MyEventHandler)SetAcvtivityAvatarAllFalse);
        CEventManager.Instance.UnRegisterEvent<GameObject>(EEventType.ActivityAvatarBtnOnClick, (MyEventHandler<GameObject>)ActivityAvatarBtnOnClick);
        CEventManager.Instance.UnRegisterEvent(EEventType.ResetAvatarAfterChangeModel, (MyEventHandler)AfterAvatarChangeModel);
        CEventManager.Instance.UnRegisterEvent(EEventType.ResetAvatarAfterHideModel, (MyEventHandler)AfterAvatarHideModel);
        CEventManager.Instance.UnRegisterEvent(EEventType.ResetAvatarAfterLevelUp, (MyEventHandler)AfterAvatarLevelUp);
        CEventManager.Instance.UnRegisterEvent(EEventType.ResetAvatarAferUnLockNewModel, (MyEventHandler)AfterAvatarUnLockNewModel);
    }

    private void OnDestroy()
    {
        if (m_FakeObj != null)
        {
            m_FakeObj.HideFakeObj(true);
        }
    }

    /// <summary>
    /// Each frame advances the preview and closes this panel whenever UIManager finds no UI for
    /// info 142, so this panel cannot stay open without that one.
    /// </summary>
    public override void Update()
    {
        if (this.m_FakeObj != null)
        {
            this.m_FakeObj.Update();
        }
        if (UIManager.GetUIByUIInfo(142) == null)
        {
            UIManager.CloseUI(UIInfo.ActivityAvatarUI, true, false, null, new object[0]);
        }
    }

    /// <summary>
    /// Clears the old children, then adds one item per table row in the dictionary's enumeration
    /// order; grid child index therefore follows that order, which FirstOpen's scroll positions
    /// rely on. Reposition lays out the new children.
    /// </summary>
    private void UpdateAvatarList()
    {
        NGUITools.DestroyChildren(this.m_LeftGrid.transform);
        using (Dictionary<int, Tab_ActivityShowBase>.Enumerator enumerator = DataInstance<Tab_ActivityShowBase>.Instance.GetData().GetEnumerator())
        {
            while (enumerator.MoveNext())
            {
                Tab_ActivityShowBase data = enumerator.Current.Value;
                GameObject avatarItemObj = NGUITools.AddChild(this.m_LeftGrid.gameObject, this.m_AvatarItemObj, true);
                this.CheckAndAddComp<ActivityAvatarItem>(avatarItemObj, true, null).InitItem(data);
            }
        }
        this.m_LeftGrid.Reposition();
    }

    /// <summary>
    /// Handler of the SelectTrue event that every item click fires before it selects itself.
    /// </summary>
    private void SetAcvtivityAvatarAllFalse()
    {
        for (int i = 0; i < this.m_LeftGrid.transform.childCount; i++)
        {
            ComponetFactory.Inst.GetComponent<ActivityAvatarItem>(this.m_LeftGrid.transform.GetChild(i).gameObject, null).SetSelectFalse();
        }
    }

    /// <summary>
    /// Shared path of item clicks: it caches the clicked row, switches the preview model to its ID
    /// and recomputes the buttons for it.
    /// </summary>
    private void ActivityAvatarBtnOnClick(GameObject go)
    {
        ActivityAvatarItem avatarItem = ComponetFactory.Inst.GetComponent<ActivityAvatarItem>(go, null);
        if (avatarItem != null)
        {
            this.m_CacheAvatarData = avatarItem.AvatarData;
            int iId = this.m_CacheAvatarData.ID;
            this.UpdateFakeObjAvatar(iId);
            this.UpdateBtnState();
        }
    }

    /// <summary>
    /// Same steps as a click, for an item chosen by centering the list.
    /// </summary>
    public void OnCenterSelect(GameObject go)
    {
        ActivityAvatarItem avatarItem = ComponetFactory.Inst.GetComponent<ActivityAvatarItem>(go, null);
        if (avatarItem != null)
        {
            this.m_CacheAvatarData = avatarItem.AvatarData;
            int iId = this.m_CacheAvatarData.ID;
            this.UpdateFakeObjAvatar(iId);
            this.UpdateBtnState();
        }
    }

    /// <summary>
    /// Active ids above 0 select the matching item; children at index 4 or less scroll the list to
    /// y 2, later ones to y 306, so an active avatar at child 6 scrolls to 306. With no active
    /// avatar, child 0 is selected, which needs at least one table row.
    /// </summary>
    private void FirstOpen()
    {
        ActivityAvatarData activityAvatarData = GameManager.gameManager.PlayerDataPool.ActivityAvatarData;
        if (activityAvatarData.CurActiveActivityAvatarId > 0)
        {
            for (int i = 0; i < this.m_LeftGrid.transform.childCount; i++)
            {
                ActivityAvatarItem avatarItem = ComponetFactory.Inst.GetComponent<ActivityAvatarItem>(this.m_LeftGrid.transform.GetChild(i).gameObject, null);
                if (avatarItem.AvatarData.ID == activityAvatarData.CurActiveActivityAvatarId)
                {
                    if (i <= 4)
                    {
                        SpringPanel.Begin(this.m_LeftScrollView.gameObject, new Vector3(0f, 2f, 0f), 20f);
                    }
                    else
                    {
                        SpringPanel.Begin(this.m_LeftScrollView.gameObject, new Vector3(0f, 306f, 0f), 20f);
                    }
                    avatarItem.SetSelectTrue();
                    this.m_CacheAvatarData = avatarItem.AvatarData;
                }
            }
            return;
        }
        SpringPanel.Begin(this.m_LeftScrollView.gameObject, new Vector3(0f, 2f, 0f), 20f);
        ComponetFactory.Inst.GetComponent<ActivityAvatarItem>(this.m_LeftGrid.transform.GetChild(0).gameObject, null);
        ActivityAvatarItem firstItem = ComponetFactory.Inst.GetComponent<ActivityAvatarItem>(this.m_LeftGrid.transform.GetChild(0).gameObject, null);
        firstItem.SetSelectTrue();
        this.m_CacheAvatarData = firstItem.AvatarData;
    }

    /// <summary>
    /// After a successful show the tip is shown, the buttons are recomputed and the list highlight
    /// moves to the now active avatar.
    /// </summary>
    private void AfterAvatarChangeModel()
    {
        MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662047));
        this.UpdateBtnState();
        this.SelectCurAvatar();
    }

    /// <summary>
    /// After hiding, every item is refreshed so its show marker goes off; the selection stays where
    /// it was.
    /// </summary>
    private void AfterAvatarHideModel()
    {
        MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662048));
        this.UpdateBtnState();
        for (int i = 0; i < this.m_LeftGrid.transform.childCount; i++)
        {
            ComponetFactory.Inst.GetComponent<ActivityAvatarItem>(this.m_LeftGrid.transform.GetChild(i).gameObject, null).UpdateItem();
        }
    }

    /// <summary>
    /// Level-up refresh: values, attributes with the effect replayed, bar and buttons, then the red
    /// point shows whether another level-up is possible now.
    /// </summary>
    private void AfterAvatarLevelUp()
    {
        this.UpdateCombatValeue();
        this.UpdateAttr();
        this.AttrUpdateEffect();
        this.UpdateBar();
        this.UpdateBtnState();
        this.m_RedPoint.SetActive(this.AvatarData.CanLevelUp());
    }

    /// <summary>
    /// Runs the level-up refresh, then finds the newly active avatar, shows a tip with its name and
    /// clicks it in code, which deselects all, selects it and updates the preview and
    /// m_CacheAvatarData; every item then refreshes its lock state.
    /// </summary>
    private void AfterAvatarUnLockNewModel()
    {
        AfterAvatarLevelUp();
        for (int i = 0; i < m_LeftGrid.transform.childCount; i++)
        {
            ComponetFactory.Inst.GetComponent<ActivityAvatarItem>(m_LeftGrid.transform.GetChild(i).gameObject, null);
            ActivityAvatarItem avatarItem = ComponetFactory.Inst.GetComponent<ActivityAvatarItem>(m_LeftGrid.transform.GetChild(i).gameObject, null);
            if (avatarItem.AvatarData.ID == AvatarData.CurActiveActivityAvatarId)
            {
                MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662049) + avatarItem.AvatarData.Name);
                avatarItem.ItemBtnOnClick();
            }
            avatarItem.UpdateItem();
        }
    }

    /// <summary>
    /// Clears every highlight, sets it only on the item whose ID matches the active id, and
    /// refreshes each item's lock and show state.
    /// </summary>
    private void SelectCurAvatar()
    {
        for (int i = 0; i < this.m_LeftGrid.transform.childCount; i++)
        {
            ActivityAvatarItem activityAvatarItem = this.CheckAndAddComp<ActivityAvatarItem>(this.m_LeftGrid.transform.GetChild(i).gameObject, true, null);
            activityAvatarItem.SetSelectFalse();
            if (activityAvatarItem.AvatarData.ID == this.AvatarData.CurActiveActivityAvatarId)
            {
                activityAvatarItem.SetSelectTrue();
            }
            activityAvatarItem.UpdateItem();
        }
    }

    /// <summary>
    /// Passes the old id so the FakeObject can swap models, then stores the new id so the next
    /// switch starts from it.
    /// </summary>
    private void UpdateFakeObjAvatar(int nNewId)
    {
        this.m_FakeObj.ChangeFakeObjActivityAvator(this.m_FakeObj.OldActivityAvatarId, nNewId);
        this.m_FakeObj.OldActivityAvatarId = nNewId;
    }

    private void UpdateInfo()
    {
        this.UpdateCombatValeue();
        this.UpdateAttr();
        this.UpdateBar();
        this.UpdateBtnState();
    }

    /// <summary>
    /// Combat value is HpMax, PMAttack and PMDefence of the current level row, each weighted by the
    /// Ratio of Tab_AttrPowerBase rows 0, 30 and 31, summed and cut to int; for example 1000*0.1 +
    /// 50*2 + 40*1.5 = 260. Nothing changes if the level row is missing.
    /// </summary>
    private void UpdateCombatValeue()
    {
        ActivityAvatarData activityAvatarData = GameManager.gameManager.PlayerDataPool.ActivityAvatarData;
        Tab_ActivityShowLevel dataById = DataInstance<Tab_ActivityShowLevel>.Instance.GetDataById(activityAvatarData.ActivityAvatarLevel);
        if (dataById != null)
        {
            UITool.SetCombat((int)(((float)dataById.HpMax * DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(0).Ratio) + ((float)dataById.PMAttack * DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(30).Ratio) + ((float)dataById.PMDefence * DataInstance<Tab_AttrPowerBase>.Instance.GetDataById(31).Ratio)), this.m_CombatList, "");
        }
    }

    /// <summary>
    /// Level 0 shows the lock panel with level-0 stats. Higher levels show current stats and, below
    /// the top level, the next level's stats with arrows. This assumes level ids run 0 to count-1:
    /// with 11 rows, level 9 shows level 10 next, while level 10 hides the arrows and next values.
    /// </summary>
    private void UpdateAttr()
    {
        if (this.AvatarData.ActivityAvatarLevel == 0)
        {
            if (this.m_LevelPanel.activeSelf)
            {
                this.m_LevelPanel.SetActive(false);
            }
            if (!this.m_LockPanel.activeSelf)
            {
                this.m_LockPanel.SetActive(true);
            }
            Tab_ActivityShowLevel dataById = DataInstance<Tab_ActivityShowLevel>.Instance.GetDataById(0);
            if (dataById != null)
            {
                this.m_LockAttrValues[0].text = dataById.PMAttack.ToString();
                this.m_LockAttrValues[1].text = dataById.PMDefence.ToString();
                this.m_LockAttrValues[2].text = dataById.HpMax.ToString();
                return;
            }
        }
        else
        {
            if (!this.m_LevelPanel.activeSelf)
            {
                this.m_LevelPanel.SetActive(true);
            }
            if (this.m_LockPanel.activeSelf)
            {
                this.m_LockPanel.SetActive(false);
            }
            Tab_ActivityShowLevel curLevelTab = DataInstance<Tab_ActivityShowLevel>.Instance.GetDataById(this.AvatarData.ActivityAvatarLevel);
            if (curLevelTab != null)
            {
                this.m_CurAttrValues[0].text = curLevelTab.PMAttack.ToString();
                this.m_CurAttrValues[1].text = curLevelTab.PMDefence.ToString();
                this.m_CurAttrValues[2].text = curLevelTab.HpMax.ToString();
            }
            int count = DataInstance<Tab_ActivityShowLevel>.Instance.GetData().Count;
            if (this.AvatarData.ActivityAvatarLevel < count - 1)
            {
                Tab_ActivityShowLevel nextLevelTab = DataInstance<Tab_ActivityShowLevel>.Instance.GetDataById(this.AvatarData.ActivityAvatarLevel + 1);
                if (nextLevelTab != null)
                {
                    for (int i = 0; i < this.m_Arrows.Length; i++)
                    {
                        this.m_Arrows[i].SetActive(true);
                    }
                    for (int j = 0; j < this.m_NextAttrValue.Length; j++)
                    {
                        this.m_NextAttrValue[j].gameObject.SetActive(true);
                    }
                    this.m_NextAttrValue[0].text = nextLevelTab.PMAttack.ToString();
                    this.m_NextAttrValue[1].text = nextLevelTab.PMDefence.ToString();
                    this.m_NextAttrValue[2].text = nextLevelTab.HpMax.ToString();
                    return;
                }
            }
            else
            {
                for (int k = 0; k < this.m_Arrows.Length; k++)
                {
                    this.m_Arrows[k].SetActive(false);
                }
                for (int l = 0; l < this.m_NextAttrValue.Length; l++)
                {
                    this.m_NextAttrValue[l].gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// The label always updates. The bar shows current experience against the current level row's
    /// Exp, so 30/120 gives 0.25; at the top level the bar hides and the full-level marker shows.
    /// Nothing more changes if the row is missing.
    /// </summary>
    private void UpdateBar()
    {
        this.m_LevelLabel.text = "LV." + this.AvatarData.ActivityAvatarLevel;
        Tab_ActivityShowLevel dataById = DataInstance<Tab_ActivityShowLevel>.Instance.GetDataById(this.AvatarData.ActivityAvatarLevel);
        if (dataById != null)
        {
            int count = DataInstance<Tab_ActivityShowLevel>.Instance.GetData().Count;
            if (this.AvatarData.ActivityAvatarLevel < count - 1)
            {
                this.m_BarRoot.SetActive(true);
                this.m_FullLevel.SetActive(false);
                this.m_BarLabel.text = this.AvatarData.ActivityAvatarExp + "/" + dataById.Exp;
                float value = (float)this.AvatarData.ActivityAvatarExp / (float)dataById.Exp;
                this.m_BarItem.value = value;
                return;
            }
            this.m_BarRoot.SetActive(false);
            this.m_FullLevel.SetActive(true);
        }
    }

    /// <summary>
    /// Places one copy of the combat effect and one attribute effect under each root; Awake calls
    /// it once, and each further call would add more copies.
    /// </summary>
    public void InitEffect()
    {
        NGUITools.AddChild(this.m_CombatEffectRoot, this.m_CombatEffect, true);
        for (int i = 0; i < this.m_AttrEffectRoots.Length; i++)
        {
            NGUITools.AddChild(this.m_AttrEffectRoots[i], this.m_AttrEffect, true);
        }
    }

    /// <summary>
    /// Turning each root off and then on again restarts its effects, so they replay on every
    /// level-up.
    /// </summary>
    public void AttrUpdateEffect()
    {
        for (int i = 0; i < this.m_AttrEffectRoots.Length; i++)
        {
            this.m_AttrEffectRoots[i].SetActive(false);
            this.m_AttrEffectRoots[i].SetActive(true);
        }
        this.m_LevelUpEffect.SetActive(false);
        this.m_LevelUpEffect.SetActive(true);
    }

    /// <summary>
    /// All seven buttons are hidden first, then only the relevant ones are shown. At level 0,
    /// unlock shows if experience reaches the level-0 Exp, else the disabled unlock shows. Above 0,
    /// the selected avatar gets hide if it is active, show if it is unlocked, or not-open if it is
    /// still locked; level up or not-level follows from experience against the current Exp, and
    /// level up is hidden again at the top level.
    /// </summary>
    private void UpdateBtnState()
    {
        this.m_ShowBtn.SetActive(false);
        this.m_HideBtn.SetActive(false);
        this.m_NoOpenBtn.SetActive(false);
        this.m_NotLevelBtn.SetActive(false);
        this.m_LevelUpBtn.SetActive(false);
        this.m_UnLockBtn.SetActive(false);
        this.m_NoLockBtn.SetActive(false);
        if (this.AvatarData.ActivityAvatarLevel == 0)
        {
            Tab_ActivityShowLevel dataById = DataInstance<Tab_ActivityShowLevel>.Instance.GetDataById(0);
            if (dataById != null)
            {
                if (this.AvatarData.ActivityAvatarExp >= dataById.Exp)
                {
                    this.m_UnLockBtn.SetActive(true);
                    return;
                }
                this.m_NoLockBtn.SetActive(true);
                return;
            }
        }
        else
        {
            if (this.AvatarData.ActivityAvatarLevel >= this.m_CacheAvatarData.UnLockLevel)
            {
                if (this.AvatarData.CurActiveActivityAvatarId == this.m_CacheAvatarData.ID)
                {
                    this.m_HideBtn.SetActive(true);
                }
                else
                {
                    this.m_ShowBtn.SetActive(true);
                }
            }
            else
            {
                this.m_NoOpenBtn.SetActive(true);
            }
            Tab_ActivityShowLevel curLevelTab = DataInstance<Tab_ActivityShowLevel>.Instance.GetDataById(this.AvatarData.ActivityAvatarLevel);
            if (curLevelTab != null)
            {
                if (this.AvatarData.ActivityAvatarExp >= curLevelTab.Exp)
                {
                    this.m_LevelUpBtn.SetActive(true);
                }
                else
                {
                    this.m_NotLevelBtn.SetActive(true);
                }
            }
            int count = DataInstance<Tab_ActivityShowLevel>.Instance.GetData().Count;
            if (this.AvatarData.ActivityAvatarLevel == count - 1)
            {
                this.m_LevelUpBtn.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sends Type 0 only when CanUnLock allows it; the panel then refreshes through its ResetAvatar
    /// handlers, not here.
    /// </summary>
    public void UnLockBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        if (this.AvatarData.CanUnLock())
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_ActivityAvatar_Ask cg_ActivityAvatar_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ActivityAvatar_Ask();
            cg_ActivityAvatar_Ask.Type = 0;
            NetworkSystem.Instance.SendMessage(cg_ActivityAvatar_Ask);
        }
    }

    /// <summary>
    /// Hides the preview texture and the combat effect before asking UIManager to close the panel.
    /// </summary>
    public void CloseUIBtnOnClick()
    {
        this.m_FakeTexture.gameObject.SetActive(false);
        this.m_CombatEffectRoot.SetActive(false);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22002);
        UIManager.CloseUI(UIInfo.ActivityAvatarUI, true, false, null, new object[0]);
    }

    /// <summary>
    /// Uses the same Type 0 request as unlock, gated by CanLevelUp instead.
    /// </summary>
    public void LeveUpBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        if (this.AvatarData.CanLevelUp())
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_ActivityAvatar_Ask cg_ActivityAvatar_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ActivityAvatar_Ask();
            cg_ActivityAvatar_Ask.Type = 0;
            NetworkSystem.Instance.SendMessage(cg_ActivityAvatar_Ask);
        }
    }

    /// <summary>
    /// Refused with a tip, and without the click sound, while the main player's BloodAwakenId is
    /// above 0; otherwise it asks to show the selected row's ID.
    /// </summary>
    public void ShowBtnOnClick()
    {
        if (Singleton<ObjManager>.Instance.MainPlayer.BloodAwakenId > 0)
        {
            MessageTipManager.ShowTips(1662050);
            return;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ActivityAvatar_Ask cg_ActivityAvatar_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ActivityAvatar_Ask();
        cg_ActivityAvatar_Ask.Type = 1;
        cg_ActivityAvatar_Ask.ModelId = this.m_CacheAvatarData.ID;
        NetworkSystem.Instance.SendMessage(cg_ActivityAvatar_Ask);
    }

    /// <summary>
    /// Same guard as show, with its own tip; Type 2 carries no model id.
    /// </summary>
    public void HideBtnOnClick()
    {
        if (Singleton<ObjManager>.Instance.MainPlayer.BloodAwakenId > 0)
        {
            MessageTipManager.ShowTips(1662051);
            return;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ActivityAvatar_Ask cg_ActivityAvatar_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ActivityAvatar_Ask();
        cg_ActivityAvatar_Ask.Type = 2;
        NetworkSystem.Instance.SendMessage(cg_ActivityAvatar_Ask);
    }

    /// <summary>
    /// Opens a left-aligned help box with two strings from the client dictionary.
    /// </summary>
    public void HelpBtnOnClick()
    {
        string clientDictionaryString = StrDictionary.GetClientDictionaryString("#{1801}");
        string clientDictionaryString2 = StrDictionary.GetClientDictionaryString("#{1800}");
        HelpTipsUI.OpenWaitBox(clientDictionaryString, clientDictionaryString2, NGUIText.Alignment.Left);
    }
}
