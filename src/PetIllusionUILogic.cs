/*
 * Runs a pet mount panel: a scrollable grid of icons built from the Tab_PetMount table, a 3D
 * preview of the selected mount drawn into a UI texture, and a detail area that shows either
 * level-based attribute bonuses or an item-cost unlock view. Awake binds every widget by fixed
 * index from AttributeList, builds the grid, registers events and selects an icon; Dispose unhooks
 * clicks, unregisters events and hides the preview. CurId and SelectObj hold the current selection
 * and are shared by the click handlers, the detail refresh and the event callbacks. Select and
 * unlock buttons only send network requests, and the panel refreshes in the PetMountChange and
 * PetSelMountIndex handlers.
 */
using Games;
using Games.FakeObject;
using Games.GlobeDefine;
using Games.Item;
using Games.Pet;
using Shark;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All widget fields are filled in InitBind from fixed positions in the root's AttributeList, so
/// the prefab's list order and these indices must stay in step.
/// </summary>
public class PetIllusionUILogic : ComponentBase
{
    private GameObject MountIcon;
    private UIGrid Grid;
    private UIScrollView ScrollView;
    private GameObject AttrPanel;
    /// <summary>
    /// One label per pet attribute index 0 to 3; the array length sets how many attributes
    /// UpdateAttr reads, and NextAttrValue must have the same length.
    /// </summary>
    private UILabel[] CurAttrValue;
    private UILabel[] NextAttrValue;
    private GameObject PetCurAttr;
    private GameObject PetNextAttr;
    private UISprite NameSprite;
    private UIButton MountActBtn;
    private UILabel UnLockLabel;
    private GameObject UnLockPanel;
    private UITexture m_TexFakeObj;
    private GameObject MaxLevel;
    private UIGrid CombatValue;

    private GameObject DescPanel;
    private UILabel DescName;
    private UILabel DescLabel;
    private UILabel AvatarExp;
    private UILabel NextAvatarExp;

    private GameObject ItemUnlockPanel;
    private UILabel ItemUnlockDesc;
    private GameObject ItemUnlockItemPanel;
    private UIItemCtrl ItemUnLockItem;
    private UIButton ItemActiveBtn;

    private GameObject m_CombatEffectRoot;
    /// <summary>
    /// Used both as the effect path suffix and as the effect group name, so OnDisable can remove
    /// the effect created in Awake by group.
    /// </summary>
    private string EFFECT_NAME_ZhanDouli;


    /// <summary>
    /// Read again from the global data pool on every access instead of being cached.
    /// </summary>
    private PetData PlayerPetData
    {
        get { return GameManager.gameManager.PlayerDataPool.PetData; }
    }

    /// <summary>
    /// Preview model; it needs Update forwarded each frame, and ChangeFakeObj recreates it if it is
    /// null.
    /// </summary>
    private FakeObject FakeObj;
    /// <summary>
    /// Grid icon currently highlighted; its name is the mount id as a string. OnPetSelMountIndex
    /// and OnSelectMountBtnClick parse its name without a null check, so a selection must exist
    /// before those run.
    /// </summary>
    private GameObject SelectObj;
    /// <summary>
    /// Starts at -1 so the first InitMountIcon enables every icon button and highlights none.
    /// </summary>
    private int CurId;
    private AttributeList m_attrlist;
    /// <summary>
    /// Order matters: InitBind must run before InitMountIcon and the texture assignment, since
    /// every widget field stays null until bound. OnEnable and OnShow are called here directly to
    /// register events and make the first selection.
    /// </summary>
    public override void Awake()
    {
        MountIcon = null;
        Grid = null;
        ScrollView = null;
        AttrPanel = null;
        CurAttrValue = new UILabel[4];
        NextAttrValue = new UILabel[4];
        PetCurAttr = null;
        PetNextAttr = null;
        NameSprite = null;
        MountActBtn = null;
        UnLockLabel = null;
        UnLockPanel = null;
        m_TexFakeObj = null;
        MaxLevel = null;
        EFFECT_NAME_ZhanDouli = "BG_ui_zhandouli_01_pop";
        FakeObj = new FakeObject();
        SelectObj = null;
        CurId = -1;

        InitBind();
        InitMountIcon();

        // The UI texture shows the render target of the camera on the scene's FakeObjRoot, which
        // is how the 3D preview shows up in the panel.
        m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;

        EffectManager.Instance.CreateEffect("UIEffect/" + EFFECT_NAME_ZhanDouli, m_CombatEffectRoot, 0, EFFECT_NAME_ZhanDouli);
        OnEnable();
        OnShow();
    }
    
    public override void Dispose()
    {

        // Indices 1 to 7 are exactly the buttons that InitBind wires, so this loop has to change
        // whenever that wiring does.
        for (int i = 1; i < 8; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstUIButton[i]);
        }


        // Entry 29 is the unlock item control whose button click was added in InitBind.
        ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstGameObj[29].GetComponent<UIButton>());

        // Clears click handlers from each icon the grid built, including any reused children.
        for (int i = 0; i < Grid.transform.childCount; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(Grid.transform.GetChild(i).GetComponent<UIButton>());
        }


        // Runs before the fields are nulled, because OnDestroy uses FakeObj and OnDisable needs
        // EFFECT_NAME_ZhanDouli to remove the effect group.
        OnDestroy();
        OnDisable();
        MountIcon = null;
        Grid = null;
        ScrollView = null;
        AttrPanel = null;
        CurAttrValue = null;
        NextAttrValue = null;
        PetCurAttr = null;
        PetNextAttr = null;
        NameSprite = null;
        MountActBtn = null;
        UnLockLabel = null;
        UnLockPanel = null;
        m_TexFakeObj = null;
        MaxLevel = null;
        CombatValue = null;

        DescPanel = null;
        DescName = null;
        DescLabel = null;
        AvatarExp = null;
        NextAvatarExp = null;

        ItemUnlockPanel = null;
        ItemUnlockDesc = null;
        ItemUnlockItemPanel = null;
        ItemUnLockItem = null;
        ItemActiveBtn = null;

        m_CombatEffectRoot = null;
        EFFECT_NAME_ZhanDouli = " ";

        FakeObj = null;
        SelectObj = null;
        m_attrlist = null;
    }

    /// <summary>
    /// Each of these three registrations must be undone in OnDisable with the same handler.
    /// </summary>
    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<int>(EEventType.PetMountChange, OnMountChange);
        CEventManager.Instance.RegisterEvent(EEventType.PetSelMountIndex, OnPetSelMountIndex);
        CEventManager.Instance.RegisterEvent(EEventType.PetIllusionShowChange, ChangeShader);
    }

    /// <summary>
    /// Picks a selection if there is none and refreshes the detail area, then shows the preview
    /// again and resets its position.
    /// </summary>
    public void OnShow()
    {
        OnPetIllusionEnable();
        if (FakeObj != null)
        {
            FakeObj.ShowFakeObj();
            FakeObj.ResetPosition();
        }
    }

    public override void Update()
    {
        if (FakeObj != null)
        {
            FakeObj.Update();
        }
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.PetMountChange, OnMountChange);
        CEventManager.Instance.UnRegisterEvent(EEventType.PetSelMountIndex, OnPetSelMountIndex);
        CEventManager.Instance.UnRegisterEvent(EEventType.PetIllusionShowChange, ChangeShader);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_ZhanDouli);
    }

    /// <summary>
    /// Hides the preview with false, while OnDestroy passes true.
    /// </summary>
    public void OnHide()
    {
        if (FakeObj != null)
        {
            FakeObj.HideFakeObj(false);
        }
    }

    private void OnDestroy()
    {
        if (FakeObj != null)
        {
            FakeObj.HideFakeObj(true);
        }
    }

    //绑定
    private void InitBind()
    {
        // Index map: 0 icon template, 1 grid, 2 scroll view, 3 to 13 attribute area, 14 to 20
        // name, activate button, lock info, preview texture, max level and combat grid, 21 to 25
        // description and avatar labels, 26 to 30 item unlock area, 31 effect root, 32 quality
        // effect.
        m_attrlist = rootTransform.GetComponent<AttributeList>();

        MountIcon = m_attrlist.m_lstGameObj[0];

        Grid = m_attrlist.m_lstGameObj[1].GetComponent<UIGrid>();
        ScrollView = m_attrlist.m_lstGameObj[2].GetComponent<UIScrollView>();

        AttrPanel = m_attrlist.m_lstGameObj[3];
        CurAttrValue[0] = m_attrlist.m_lstGameObj[4].GetComponent<UILabel>();
        CurAttrValue[1] = m_attrlist.m_lstGameObj[5].GetComponent<UILabel>();
        CurAttrValue[2] = m_attrlist.m_lstGameObj[6].GetComponent<UILabel>();
        CurAttrValue[3] = m_attrlist.m_lstGameObj[7].GetComponent<UILabel>();

        NextAttrValue[0] = m_attrlist.m_lstGameObj[8].GetComponent<UILabel>();
        NextAttrValue[1] = m_attrlist.m_lstGameObj[9].GetComponent<UILabel>();
        NextAttrValue[2] = m_attrlist.m_lstGameObj[10].GetComponent<UILabel>();
        NextAttrValue[3] = m_attrlist.m_lstGameObj[11].GetComponent<UILabel>();

        PetCurAttr = m_attrlist.m_lstGameObj[12];
        PetNextAttr = m_attrlist.m_lstGameObj[13];

        NameSprite = m_attrlist.m_lstGameObj[14].GetComponent<UISprite>();
        MountActBtn = m_attrlist.m_lstGameObj[15].GetComponent<UIButton>();

        UnLockLabel = m_attrlist.m_lstGameObj[16].GetComponent<UILabel>();
        UnLockPanel = m_attrlist.m_lstGameObj[17];

        m_TexFakeObj = m_attrlist.m_lstGameObj[18].GetComponent<UITexture>();
        MaxLevel = m_attrlist.m_lstGameObj[19];
        CombatValue = m_attrlist.m_lstGameObj[20].GetComponent<UIGrid>();

        DescPanel = m_attrlist.m_lstGameObj[21];
        DescName = m_attrlist.m_lstGameObj[22].GetComponent<UILabel>();
        DescLabel = m_attrlist.m_lstGameObj[23].GetComponent<UILabel>();
        AvatarExp = m_attrlist.m_lstGameObj[24].GetComponent<UILabel>();
        NextAvatarExp = m_attrlist.m_lstGameObj[25].GetComponent<UILabel>();

        ItemUnlockPanel = m_attrlist.m_lstGameObj[26];
        ItemUnlockDesc = m_attrlist.m_lstGameObj[27].GetComponent<UILabel>();
        ItemUnlockItemPanel = m_attrlist.m_lstGameObj[28];
        // Gets or adds a UIItemCtrl on entry 29; its own button forwards clicks to BtnOnClick,
        // which OnUnlockMountBtnClick also calls directly.
        ItemUnLockItem = this.CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[29]);
        ItemUnLockItem.rootTransform.GetComponent<UIButton>().onClick.Add(new EventDelegate(ItemUnLockItem.BtnOnClick));
        ItemUnLockItem.SetQualityEffect(m_attrlist.m_lstGameObj[32]);
        ItemActiveBtn = m_attrlist.m_lstGameObj[30].GetComponent<UIButton>();


        m_CombatEffectRoot = m_attrlist.m_lstGameObj[31];

        // Buttons 2 and 3 both request the mount selection and buttons 5 and 6 both close the
        // description panel, so either of each pair behaves the same.
        m_attrlist.m_lstUIButton[1].onClick.Add(new EventDelegate(OnShiZhuangBtnClick));
        m_attrlist.m_lstUIButton[2].onClick.Add(new EventDelegate(OnSelectMountBtnClick));
        m_attrlist.m_lstUIButton[3].onClick.Add(new EventDelegate(OnSelectMountBtnClick));
        m_attrlist.m_lstUIButton[4].onClick.Add(new EventDelegate(OnUnlockMountBtnClick));

        m_attrlist.m_lstUIButton[5].onClick.Add(new EventDelegate(OnCloseDescPanelBtnClick));
        m_attrlist.m_lstUIButton[6].onClick.Add(new EventDelegate(OnCloseDescPanelBtnClick));
        m_attrlist.m_lstUIButton[7].onClick.Add(new EventDelegate(OnShowDescPanelBtnClick));
    }

    /// <summary>
    /// Rebuilds the icon grid, reusing existing children by position and cloning the MountIcon
    /// template only when more are needed. Each icon is named after its mount id, and the other
    /// methods map icons back to ids through that name. Example: table ids 1, 2, 3 where 2 is not
    /// flagged IsActiveShow and not active give children named "1" and "3".
    /// </summary>
    private void InitMountIcon()
    {
        if (MountIcon == null)
        {
            return;
        }

        if (PlayerPetData == null)
        {
            return;
        }

        GameObject go = null;
        // Cleared here and set again only if CurId is among the listed mounts; otherwise it stays
        // null after the rebuild.
        SelectObj = null;

        int count = 0;
        // The enumerator is disposed by hand after the loop.
        Dictionary<int, Tab_PetMount>.Enumerator it = Tab_PetMount.Instance.GetData().GetEnumerator();
        while (it.MoveNext())
        {
            bool active = PlayerPetData.IsActiveMount(it.Current.Key);

            // A mount is listed if it is flagged IsActiveShow or the player has already activated
            // it.
            if (it.Current.Value.IsActiveShow == false && active == false)
            {
                continue;
            }

            go = null;
            if (count < Grid.transform.childCount)
            {
                go = Grid.transform.GetChild(count).gameObject;
            }

            if (go == null)
            {
                go = GameObject.Instantiate(MountIcon, Grid.transform) as GameObject;
            }

            go.name = it.Current.Key.ToString();
            UIButton btn = go.GetComponent<UIButton>();
            if (btn == null)
            {
                btn = go.AddComponent<UIButton>();
            }
            UIEventListener.Get(go).onClick = OnMountIconBtnClick;
            // The shown mount's button is disabled so it can't be clicked again, and only that
            // icon gets its SelectIcon highlight.
            btn.isEnabled = CurId != it.Current.Key;
            if (CurId == it.Current.Key)
            {
                SelectObj = go;
            }

            Transform trans = go.transform.Find("SelectIcon");
            if (trans != null)
            {
                trans.gameObject.SetActive(CurId == it.Current.Key);
            }

            trans = go.transform.Find("Icon");
            if (trans != null)
            {
                UIManager.SetSprite(trans.GetComponent<UISprite>(), it.Current.Value.Icon);
            }

            UIDragScrollView dragScrollView = go.GetComponent<UIDragScrollView>();
            if (dragScrollView == null)
            {
                dragScrollView = go.AddComponent<UIDragScrollView>();
            }
            dragScrollView.scrollView = ScrollView;

            Transform tbtn = go.transform;
            // Reparenting and resetting the transform give reused and new icons the same layout
            // before Grid.Reposition places them.
            tbtn.parent = Grid.transform;
            tbtn.localPosition = Vector3.zero;
            tbtn.localRotation = Quaternion.identity;
            tbtn.localScale = Vector3.one;

            // The mask covers mounts the player has not activated.
            trans = go.transform.Find("Mask");
            if (trans != null)
            {
                trans.gameObject.SetActive(!active);
            }

            UpdateButtonIcon(it.Current.Key, go.transform);

            ++count;
        }

        it.Dispose();

        Grid.Reposition();
        ScrollView.ResetPosition();
    }

    /// <summary>
    /// The "Mount" marker is shown only on the icon whose mount is both active and the pet's chosen
    /// SelMountIdx.
    /// </summary>
    private void UpdateButtonIcon(int nId, Transform trans)
    {
        bool active = PlayerPetData.IsActiveMount(nId);
        Transform tbtn = trans.Find("Mount");
        if (tbtn != null)
        {
            tbtn.gameObject.SetActive(active && nId == PlayerPetData.SelMountIdx);
        }
    }

    private void UpdateAllButton()
    {
        // Children whose names don't parse as ids are skipped.
        for (int i = 0; i < Grid.transform.childCount; ++i)
        {
            Transform trans = Grid.transform.GetChild(i);
            int nId = -1;
            if (Int32.TryParse(trans.name, out nId))
            {
                UpdateButtonIcon(nId, trans);
            }
        }
    }

    //坐骑状态改变
    private void OnMountChange(int nId)
    {
        InitMountIcon();

        if (CurId == nId)
        {
            SelectMount(CurId);
        }
    }

    /// <summary>
    /// Runs after the chosen mount changes: both activate buttons are disabled if the displayed
    /// mount is now the chosen one, a tip names the new choice and every icon's marker is
    /// refreshed.
    /// </summary>
    private void OnPetSelMountIndex()
    {
        if (PlayerPetData == null)
        {
            return;
        }

        int nMountIdx = -1;
        if (!Int32.TryParse(SelectObj.name, out nMountIdx))
        {
            return;
        }

        bool bSelect = nMountIdx == PlayerPetData.SelMountIdx;
        MountActBtn.isEnabled = !bSelect;
        ItemActiveBtn.isEnabled = !bSelect;
        // The tip uses the pet's new SelMountIdx, not the displayed mount.
        Tab_PetMount info = Tab_PetMount.Instance.GetDataById(PlayerPetData.SelMountIdx);
        if (info != null)
        {
            MessageTipManager.ShowTips(2467, info.Name);
        }
        UpdateAllButton();
    }

    //坐骑图标点击选中
    public void OnMountIconBtnClick(GameObject go)
    {
        ClearMountSelect();

        int nId = -1;
        if (!Int32.TryParse(go.name, out nId))
        {
            return;
        }

        Transform trans = go.transform.Find("SelectIcon");
        if (trans == null)
        {
            return;
        }
        SelectObj = go;
        CurId = nId;

        var btn = SelectObj.GetComponent<UIButton>();
        if (btn == null)
        {
            return;
        }

        btn.isEnabled = false;
        trans.gameObject.SetActive(true);
        SelectMount(nId);
        ChangeFakeObj(CurId);

        // Caches the selection as id times 10 plus 2; for example CurId 7 stores 72, which
        // GetSelectButton decodes back to 7.
        UIManager.AddCacheUIInfo(CurId * 10 + 2);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }


    //坐骑激活
    public void OnSelectMountBtnClick()
    {
        if (PlayerPetData == null)
        {
            return;
        }

        int nMountIdx = -1;
        if (!Int32.TryParse(SelectObj.name, out nMountIdx))
        {
            return;
        }

        if (!PlayerPetData.IsActiveMount(nMountIdx))
        {
            return;
        }

        if (PlayerPetData.SelMountIdx == nMountIdx)
        {
            return;
        }

        Shark.GC_DispatchEventList.CG_PetSetSelMountIdx_Ask mPetSetSelMountIdx_Ask =
            new Shark.GC_DispatchEventList.CG_PetSetSelMountIdx_Ask();
        mPetSetSelMountIdx_Ask.Index = nMountIdx;
        NetworkSystem.Instance.SendMessage(mPetSetSelMountIdx_Ask);
    }

    //时装界面
    public void OnShiZhuangBtnClick()
    {
        // Opens the fitting UI for the mount on display.
        Singleton<FittingManager>.Instance.ShowFittingUI(CurId);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22001);
    }

    public void OnShowDescPanelBtnClick()
    {
        ShowDescPanel();
    }

    public void OnCloseDescPanelBtnClick()
    {
        // Plays the shared close animation and deactivates the panel in its callback.
        UIAnimationUtil.CommonCloseUI(DescPanel, CloseDescPanel);
    }
    private void CloseDescPanel()
    {
        DescPanel.SetActive(false);
    }

    /// <summary>
    /// Only UnLockType 2 mounts unlock with items. If the backpack holds fewer than UnLockParamSec
    /// of item UnLockParam, for example 3 of 5, the item control's own click runs and no request is
    /// sent.
    /// </summary>
    public void OnUnlockMountBtnClick()
    {
        Tab_PetMount tabMountInfo = Tab_PetMount.Instance.GetDataById(CurId);
        if (tabMountInfo == null)
        {
            return;
        }

        if (tabMountInfo.UnLockType != 2)
        {
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tabMountInfo.UnLockParam) <
            tabMountInfo.UnLockParamSec)
        {
            ItemUnLockItem.BtnOnClick();
            return;
        }

        Shark.GC_DispatchEventList.CG_UnlockPetMount unlockMount = new Shark.GC_DispatchEventList.CG_UnlockPetMount();
        unlockMount.Id = CurId;
        NetworkSystem.Instance.SendMessage(unlockMount);
    }


    /// <summary>
    /// Re-enables the old icon's button and hides its highlight, but leaves SelectObj pointing at
    /// it.
    /// </summary>
    private void ClearMountSelect()
    {
        if (SelectObj == null)
        {
            return;
        }

        UIButton btn = SelectObj.GetComponent<UIButton>();
        if (btn == null)
        {
            return;
        }

        btn.isEnabled = true;
        Transform trans = SelectObj.transform.Find("SelectIcon");
        if (trans == null)
        {
            return;
        }

        trans.gameObject.SetActive(false);
    }

    /// <summary>
    /// With no selection yet, it picks the icon cached by OnMountIconBtnClick, else the pet's
    /// chosen mount, else the first icon, and selects it as if clicked. The scroll offset is index
    /// times cellHeight minus 6, so index 3 with cellHeight 100 gives 294, and RestrictWithinBounds
    /// then clamps it.
    /// </summary>
    public void OnPetIllusionEnable()
    {
        if (SelectObj == null)
        {
            GameObject btn = GetSelectButton();
            if (btn == null)
            {
                btn = GetActiveBtn();
            }
            OnMountIconBtnClick(btn);

            int nIndex = 0;
            for (int i = 0; i < Grid.transform.childCount; ++i)
            {
                if (Grid.transform.GetChild(i).gameObject == btn)
                {
                    nIndex = i;
                    break;
                }
            }
            UIManager.SetScrollViewOffset(ScrollView, nIndex * (Grid.cellHeight) - 6);
            ScrollView.RestrictWithinBounds(true);
        }

        // Refreshes the detail area even when a selection already exists, for example after the
        // panel is shown again.
        SelectMount(CurId);
    }

    /// <summary>
    /// Falls back to the grid's first child when no listed icon matches the pet's chosen mount.
    /// </summary>
    private GameObject GetActiveBtn()
    {
        for (int i = 0; i < Grid.transform.childCount; ++i)
        {
            GameObject btn = Grid.transform.GetChild(i).gameObject;
            int nMountIdx = -1;
            if (System.Int32.TryParse(btn.name, out nMountIdx) && PlayerPetData.SelMountIdx == nMountIdx)
            {
                return btn;
            }
        }

        return Grid.GetChild(0).gameObject;
    }

    /// <summary>
    /// Only cached values ending in 2 belong to this panel; for example 72 gives 72 % 10 = 2 and 72
    /// / 10 = 7, which matches the icon named "7". Any other value, or an id not in the grid,
    /// returns null.
    /// </summary>
    private GameObject GetSelectButton()
    {
        int nGetCacheInfo = UIManager.GetCacheUIInfo();
        if (nGetCacheInfo % 10 != 2)
        {
            return null;
        }
        int nBtnValue = Mathf.Max(0, nGetCacheInfo / 10);

        for (int i = 0; i < Grid.transform.childCount; ++i)
        {
            GameObject btn = Grid.GetChild(i).gameObject;
            int nMountIdx = -1;
            if (System.Int32.TryParse(btn.name, out nMountIdx) && nBtnValue == nMountIdx)
            {
                return btn;
            }
        }
        return null;
    }

    //坐骑信息
    private void SelectMount(int nIndex)
    {
        var data_id = Tab_PetMount.Instance.GetDataById(nIndex);

        if (data_id == null)
        {
            Debug.LogError("Table PetMount do not have data at:" + nIndex);
            return;
        }

        int petLvl = PlayerPetData.Level;
        var t = Tab_PetBase.Instance.GetDataById(petLvl);
        if (t == null)
        {
            Debug.LogError("Table PetBase do not have data at:" + petLvl);
            return;
        }

        bool active = PlayerPetData.IsActiveMount(nIndex);
        ChangeMount(data_id, active);
    }

    /// <summary>
    /// UnLockType 1 mounts show the attribute panel and every other type shows the item unlock
    /// panel; the activate button appears only for active mounts.
    /// </summary>
    private void ChangeMount(Tab_PetMount vPetMountInfo, bool bActive)
    {
        UIManager.SetSprite(NameSprite, vPetMountInfo.NameSprite);
        MountActBtn.gameObject.SetActive(bActive);

        MaxLevel.SetActive(IsMountMaxLevel(vPetMountInfo));

        if (vPetMountInfo.UnLockType == 1)
        {
            UpdateAttrPanel(vPetMountInfo, bActive);
        }
        else
        {
            UpdateItemUnLockPanel(vPetMountInfo, bActive);
        }
    }

    //解锁机制相应设置
    private void UpdateItemUnLockPanel(Tab_PetMount vPetMountInfo, bool bActive)
    {
        ItemUnlockPanel.SetActive(true);
        AttrPanel.SetActive(false);

        UIManager.SetLabel(ItemUnlockDesc, StrDictionary.GetClientDictionaryString("#{"+ vPetMountInfo.AvatarDesc + "}"));
        ItemUnlockItemPanel.SetActive(!bActive);
        ItemActiveBtn.gameObject.SetActive(bActive);
        if (bActive)
        {
            ItemActiveBtn.isEnabled = PlayerPetData.SelMountIdx != vPetMountInfo.Id;
        }

        if (!bActive)
        {
            // Reuses the control's existing item after CleanUp, or a new one when it has none.
            CItem tempItem = ItemUnLockItem.Item;
            if (tempItem == null)
            {
                tempItem = new CItem();
            }
            tempItem.CleanUp();
            tempItem.ItemId = vPetMountInfo.UnLockParam;
            ItemUnLockItem.SetNeedCount(vPetMountInfo.UnLockParamSec);
            ItemUnLockItem.ChangeItem(tempItem);

            int nHas = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(tempItem.ItemId);
            string sCnt = "";
            if (nHas < vPetMountInfo.UnLockParamSec)
            {
                sCnt = ChatTool.SetTextColor(ColorManager.ItemQualityColor[5], nHas.ToString());
            }
            else
            {
                sCnt = nHas.ToString();
            }

            ItemUnLockItem.SetCountLabel(sCnt + "/" + vPetMountInfo.UnLockParamSec);
        }
    }

    //属性加成
    private void UpdateAttrPanel(Tab_PetMount vPetMountInfo, bool bActive)
    {
        ItemUnlockPanel.SetActive(false);
        AttrPanel.SetActive(true);

        if (bActive)
        {
            //锁定不可点
            bool bSelect = vPetMountInfo.Id == PlayerPetData.SelMountIdx;
            MountActBtn.isEnabled = !bSelect;

            UnLockPanel.SetActive(false);
        }
        else
        {
            if (vPetMountInfo.UnLockType == 1)
            {
                UnLockPanel.SetActive(true);

                Tab_PetBase levelInfo = Tab_PetBase.Instance.GetDataById(vPetMountInfo.UnLockParam);
                if (levelInfo != null)
                {
                    UIManager.SetLabel(UnLockLabel, StrDictionary.GetClientDictionaryString("#{2468}", vPetMountInfo.UnlockStep));
                }
            }
            else
            {
                UnLockPanel.SetActive(false);
            }
        }

        UpdateAttr();
    }

    /// <summary>
    /// Applies only to UnLockType 1 and treats UnLockParam as a pet level. It returns true if the
    /// current level has no row, if the unlock level's Step is below the current Step, or if no row
    /// exists for the next level. Example: unlock Step 2 and current Step 3 give true.
    /// </summary>
    private bool IsMountMaxLevel(Tab_PetMount vPetMountInfo)
    {
        if (vPetMountInfo.UnLockType != 1)
        {
            return false;
        }

        Tab_PetBase levelInfo = Tab_PetBase.Instance.GetDataById(vPetMountInfo.UnLockParam);
        if (levelInfo == null)
        {
            return false;
        }
        Tab_PetBase curInfo = Tab_PetBase.Instance.GetDataById(PlayerPetData.Level);
        if (curInfo == null)
        {
            return true;
        }
        if (levelInfo.Step < curInfo.Step)
        {
            return true;
        }
        else if (Tab_PetBase.Instance.GetDataById(PlayerPetData.Level + 1) == null)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Loads the mount's FakeObjID as a puppet at the scene's FakeObjTrans; it returns with no
    /// change if the mount row is missing.
    /// </summary>
    private void ChangeFakeObj(int nId)
    {
        var mount = Tab_PetMount.Instance.GetDataById(nId);
        if (mount == null)
        {
            return;
        }

        if (FakeObj == null)
        {
            FakeObj = new FakeObject();
        }
        FakeObj.initFakeObject(mount.FakeObjID, GameManager.gameManager.ActiveScene.FakeObjTrans,
            GameDefine_Globe.EFakeObjType.EFakeObj_Puppet, -1, -1, -1, -1, -1, -1, -1, EFakeObjActivityAvatarType.EEquipment);
    }

    /// <summary>
    /// Works only for UnLockType 1. The level used is UnLockParam when the pet is below it,
    /// otherwise the pet level capped at UnLockParam + 11; with UnLockParam 10, pet level 5 uses
    /// 10, level 15 uses 15 and level 30 uses 21.
    /// </summary>
    private void UpdateAttr()
    {
        var mount = Tab_PetMount.Instance.GetDataById(CurId);
        if (mount == null)
        {
            return;
        }

        if (mount.UnLockType != 1)
        {
            return;
        }

        int petLvl = PlayerPetData.Level;
        if (petLvl < mount.UnLockParam)
        {
            petLvl = mount.UnLockParam;
        }
        else
        {
            petLvl = Mathf.Min(mount.UnLockParam + 11, PlayerPetData.Level); //当前属性
        }

        Tab_PetBase curInfo = Tab_PetBase.Instance.GetDataById(petLvl);
        if (curInfo == null)
        {
            return;
        }
        // Combat power adds each attribute value times the Ratio of its Tab_AttrPowerBase row,
        // then truncates to int for display.
        float fPower = 0;
        for (int i = 0; i < CurAttrValue.Length; i++)
        {
            int nValue = PlayerPetData.GetPetAttrBaseValueByIndex(i, curInfo);
            UIManager.SetLabel(CurAttrValue[i], nValue.ToString());
            fPower += nValue * Tab_AttrPowerBase.Instance.GetDataById(PlayerPetData.GetPetAttrId(i)).Ratio;
        }
        UITool.SetCombat((int)fPower, CombatValue, "cp_");

        UpdateAvatar();
        // Next-level gains are shown only for active mounts, and only if a row exists for the next
        // level and its Step doesn't go up.
        if (!PlayerPetData.IsActiveMount(CurId))
        {
            PetNextAttr.SetActive(false);
            return;
        }


        PetNextAttr.SetActive(true);

        Tab_PetBase nextTab_PetBase = Tab_PetBase.Instance.GetDataById(petLvl + 1);
        if (nextTab_PetBase == null)
        {
            PetNextAttr.SetActive(false);
            return;
        }
        if (nextTab_PetBase.Step > curInfo.Step)
        {
            PetNextAttr.SetActive(false);
            return;
        }
        for (int i = 0; i < NextAttrValue.Length; i++)
        {
            float fAddValue = PlayerPetData.GetPetAttrBaseValueByIndex(i, nextTab_PetBase);
            fAddValue -= PlayerPetData.GetPetAttrBaseValueByIndex(i, curInfo);
            // A gain that is zero or negative hides its label instead of showing "+0".
            if (fAddValue < float.Epsilon)
            {
                NextAttrValue[i].gameObject.SetActive(false);
            }
            else
            {
                NextAttrValue[i].gameObject.SetActive(true);
                UIManager.SetLabel(NextAttrValue[i], "+" + fAddValue);
            }
        }
    }

    /// <summary>
    /// Pops the description panel with animation type 2 and fills it with the mount's name and the
    /// dictionary text keyed by DescStrId.
    /// </summary>
    private void ShowDescPanel()
    {
        var mount = Tab_PetMount.Instance.GetDataById(CurId);
        if (mount == null)
        {
            return;
        }

        UIAnimationUtil.AddPopUIAnimation(2, DescPanel);
        UIManager.SetLabel(DescName, mount.Name);  //坐骑名字
        UIManager.SetLabel(DescLabel, StrDictionary.GetClientDictionaryString("#{" + mount.DescStrId + "}"));

    }

    /// <summary>
    /// Runs on the PetIllusionShowChange event; this class has no code that shows the preview
    /// texture again.
    /// </summary>
    private void ChangeShader()
    {
        m_TexFakeObj.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows the mount's AvatarExp value; the next-value label is always hidden.
    /// </summary>
    private void UpdateAvatar()
    {
        var mount = Tab_PetMount.Instance.GetDataById(CurId);
        if (mount == null)
        {
            return;
        }

        UIManager.SetLabel(AvatarExp, mount.AvatarExp.ToString());
        NextAvatarExp.gameObject.SetActive(false);
    }
}
