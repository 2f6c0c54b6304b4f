/*
 * Runs the character select screen. It fills up to four slots from a character list, shows the
 * chosen character's 3D model, camera pose and backdrop scene, and hands empty slots over to the
 * create-role panel. Awake builds everything through InitAttr, adds the select backdrop, fires the
 * list event and then calls OnEnable, which subscribes InitByCharList to CharListUpdate.
 * InitByCharList fills the slots and picks one through OnSelectRoleBtnClick, which ends in
 * SetRoleBackground. That method reuses a model cached per slot in selectModel, createModel or
 * bloodModel, or asks ObjManager to build one. The static ButtonLocked flag is set on entering the
 * game and cleared by UpdateLock after LockedDuration seconds; the button handlers check it.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using ixlavo.hotfix;

public class SelectRoleUILogic : ComponentBase {
	/// <summary>
	/// Slot objects Role_1 to Role_4. A position in this array is the slot index used for
	/// SelectIndex, GameManager.SelectRoleNum and the keys of the model caches.
	/// </summary>
	private GameObject[] RoleList = new GameObject[4];

	public CreateRoleUILogic CreateRoleUI;
	private GameObject SelectRoleUI;
	private GameObject SelectScenePrefab;

	/// <summary>
	/// Multiplier for drag rotation in RotateModelMove, which turns by delta.x * Speed *
	/// Time.deltaTime degrees.
	/// </summary>
	private float Speed = 25f;

	/// <summary>
	/// True while the create-role view is shown. SetRoleBackground reads it to pick create or
	/// select-far camera offsets and the backdrop scene, and UpdateAnima skips its idle timer while
	/// it is set.
	/// </summary>
	private bool IsRotateCamera;
	public RotateSelectRoleCamera RotateLogic;

	/// <summary>
	/// -1 means no slot is selected. The create handlers put it back to -1 after passing the slot
	/// to GameManager, so the same-slot check in OnSelectRoleBtnClick cannot block a later click.
	/// </summary>
	private int SelectIndex = -1;

	/// <summary>
	/// Holds bBloodAwaken from the last SetRoleBackground call that found its table row. The next
	/// call reads the old value to choose idle clips, the end effect and auto-rotation when leaving
	/// that state.
	/// </summary>
	public bool IsBloodAwaken;
	private Vector3 StarSoulPos;
	private Vector3 ShouHuPos;
	private GameObject DianFengLevelPrefab;
	private GameObject MessageTip;

	/// <summary>
	/// Parent for role models and backdrop scenes. InitAttr finds an existing "ShowRoot" object or
	/// creates one at the origin.
	/// </summary>
	private GameObject ShowModelRoot = null;
	private List<CharListUnit> CharList = null;
	private int RoleCount = 0;

	/// <summary>
	/// Table row of the slot shown last. ClearAllRoleAnim and UpdateAnima read its animation IDs,
	/// so SetRoleBackground assigns it before calling ClearAllRoleAnim.
	/// </summary>
	private Tab_CreatePlayer vCreatePlayer = null;
	private string MenPaiSprite = "Roleicon_";
	/// <summary>
	/// Backdrop scenes keyed by create-player ID. Key -1 holds the select-screen scene instantiated
	/// in Awake, which is shown whenever the create view is not active.
	/// </summary>
	private Dictionary<int, GameObject> menpaiScene = new Dictionary<int, GameObject>();

	/// <summary>
	/// Model caches keyed by slot index. Existing characters go in selectModel, create previews in
	/// createModel and blood-awaken previews in bloodModel, so the same slot can hold three
	/// different models.
	/// </summary>
	private Dictionary<int, Obj_SelectRole> selectModel = new Dictionary<int, Obj_SelectRole>();
	private Dictionary<int, Obj_SelectRole> createModel = new Dictionary<int, Obj_SelectRole>();
	private Dictionary<int, Obj_SelectRole> bloodModel = new Dictionary<int, Obj_SelectRole>();
	/// <summary>
	/// Model currently on display. SetRoleBackground sets it from a cache and SetSelectRole sets it
	/// from outside. UpdateAnima, RotateModelMove and OnCreateRoleGoBackBtnClick act on it.
	/// </summary>
	private Obj_SelectRole m_SelectRole = null;
	/// <summary>
	/// Cached "Model" child of m_SelectRole for drag rotation. It is cleared whenever a cached
	/// model is re-shown, so RotateModelMove looks it up again.
	/// </summary>
	private Transform RotateTrans = null;

	/// <summary>
	/// True when the displayed model belongs to an existing character rather than a create preview.
	/// </summary>
	private bool IsLogin = false;

	/// <summary>
	/// Static, so every instance shares it. LockButton sets it. UpdateLock clears it after the
	/// timeout, and Start, OnDisable and InitAttr reset it.
	/// </summary>
	public static bool ButtonLocked = false;
	/// <summary>
	/// Time.time stamped by LockBtn when the SendLockButton event arrives. UpdateLock measures
	/// LockedDuration from it.
	/// </summary>
	private float LockedTime = 0f;
	private float LockedDuration = 10f;

	/// <summary>
	/// Interval in seconds between the periodic animation plays in UpdateAnima.
	/// </summary>
	private float XiuXianTime = 12f;
	/// <summary>
	/// -1 means the idle timer is not armed; otherwise it holds the Time.time at which the next
	/// play is due.
	/// </summary>
	private float StartXiuXianTime = -1f;

	public override void Awake()
	{
		// Must run first: it finds SelectScenePrefab and ShowModelRoot used below. It also
		// replaces menpaiScene with a new dictionary, so the -1 entry added afterwards is kept.
		InitAttr();
		UIManager.CloseUI(UIInfo.Login);
		PlacardUI.inst.OnDestroy();
		IsRotateCamera = false;
		RotateLogic.IsRotateCamera = false;
        CEventManager.Instance.FireEvent(EEventType.ENABEL_ARRIVE_TIP, false);
		// The select-screen backdrop is stored under key -1, which SetRoleBackground and
		// ClearAllRoleAnim look up.
		menpaiScene.Add(-1, GameObject.Instantiate(SelectScenePrefab, ShowModelRoot.transform) as GameObject);
		CEventManager.Instance.FireEvent(EEventType.EE_USERRECOMMEND_VIEWCHARACTERLISTFROMLOGIN);
        // OnEnable and Start are called by hand here, which subscribes the list and lock handlers
        // and clears the lock.
        OnEnable();
        Start();
	}

    public override void Dispose()
    {
        // OnDisable unsubscribes and restores quality. OnDestroy destroys the scenes and empties
        // the caches. Both still need the dictionaries, so the references are nulled only
        // afterwards.
        OnDisable();
        OnDestroy();

        CreateRoleUI = null;
        SelectRoleUI = null;
        SelectScenePrefab = null;
        RoleList = null;

        RotateLogic = null;
        DianFengLevelPrefab = null;
        MessageTip = null;
        ShowModelRoot = null;
        CharList = null;
        RoleCount = 0;
        SelectIndex = -1;
        vCreatePlayer = null;
        MenPaiSprite = null;
        m_SelectRole = null;
        RotateTrans = null;
        IsLogin = false;
        menpaiScene = null;
        selectModel = null;
        createModel = null;
        bloodModel = null;
    }
    
    private void InitAttr()
	{
		// The AttributeList supplies prefabs by position: [0] select scene, [1] level widget, [3]
		// message tip. Its buttons by position are [0] enter game, [1] back, [2] back from create.
		AttributeList tAttr = rootObj.GetComponent<AttributeList>();
		SelectRoleUI = rootTransform.Find("SelectRoleUI").gameObject;
		SelectScenePrefab = tAttr.m_lstGameObj[0];

        // A fresh array is built and filled by path under SelectRoleUI/Left/RoleList, so slot
        // order follows the Role_1 to Role_4 names.
        RoleList = new GameObject[4];
        RoleList[0] = rootTransform.Find("SelectRoleUI/Left/RoleList/Role_1").gameObject;
        RoleList[1] = rootTransform.Find("SelectRoleUI/Left/RoleList/Role_2").gameObject;
        RoleList[2] = rootTransform.Find("SelectRoleUI/Left/RoleList/Role_3").gameObject;
        RoleList[3] = rootTransform.Find("SelectRoleUI/Left/RoleList/Role_4").gameObject;

        Speed = 25f;
		IsRotateCamera = true;
		IsBloodAwaken = false;

		DianFengLevelPrefab = tAttr.m_lstGameObj[1];
		MessageTip = tAttr.m_lstGameObj[3];
		// A copy of the tip prefab is added under the root and given a MessageTips component if it
		// lacks one.
		GameObject msgObj = NGUITools.AddChild(rootObj, MessageTip, true);
		CheckAndAddComp<MessageTips>(msgObj);
		ShowModelRoot = null;
		CharList = null;
		RoleCount = 0;
		SelectIndex = -1;

		vCreatePlayer = null;
		MenPaiSprite = "Roleicon_";
		menpaiScene = new Dictionary<int, GameObject>();

		selectModel = new Dictionary<int, Obj_SelectRole>();
		createModel = new Dictionary<int, Obj_SelectRole>();
		bloodModel = new Dictionary<int, Obj_SelectRole>();
		m_SelectRole = null;
		RotateTrans = null;

		IsLogin = false;

		ButtonLocked = false;
		LockedTime = 0f;
		LockedDuration = 10f;

		XiuXianTime = 12f;
		StartXiuXianTime = -1f;

        EventDelegate.Add(tAttr.m_lstUIButton[0].onClick, OnEnterGameBtnClick);
        EventDelegate.Add(tAttr.m_lstUIButton[1].onClick, OnGoBackBtnClick);
        EventDelegate.Add(tAttr.m_lstUIButton[2].onClick, OnCreateRoleGoBackBtnClick);
		
		// An object already named "ShowRoot" in the scene is reused, so models and scenes share
		// one parent across visits.
		ShowModelRoot = GameObject.Find("ShowRoot");
		if(null == ShowModelRoot)
		{
			ShowModelRoot = new GameObject("ShowRoot");
			ShowModelRoot.transform.localPosition = Vector3.zero;
			ShowModelRoot.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
			ShowModelRoot.transform.localScale = Vector3.one;
		}

		// RotateLogic gets a back-reference so the camera component can reach this logic.
		RotateLogic = CheckAndAddComp<RotateSelectRoleCamera>(rootObj);
		RotateLogic.SelectLogic = this;

		// The create panel is initialised with a reference back to this logic.
		CreateRoleUI = CheckAndAddComp<CreateRoleUILogic>(rootTransform.Find("CreateRole").gameObject);
		CreateRoleUI.InitScript(this);
    }

    private void Start()
    {      
        ButtonLocked = false;
    }

    private void OnEnable()
    {
        // Applies quality setting 4 while the screen is active. OnDisable restores the player's
        // saved GameFrameQuality.
        GameManager.gameManager.GameSettingManager.UpdateQuality(4);
        CEventManager.Instance.RegisterEvent(EEventType.SendLockButton, LockBtn);
        CEventManager.Instance.RegisterEvent<List<CharListUnit>>(EEventType.CharListUpdate, InitByCharList);
    }

    private void OnDisable()
    {
        // Unsubscribes with the same delegates OnEnable registered, so a later enable does not add
        // a second handler.
        GameManager.gameManager.GameSettingManager.UpdateQuality(PlayerPreferenceData.GameFrameQuality);
        CEventManager.Instance.UnRegisterEvent(EEventType.SendLockButton, LockBtn);
        CEventManager.Instance.UnRegisterEvent<List<CharListUnit>>(EEventType.CharListUpdate, InitByCharList);
        ButtonLocked = false;
    }

    public override void Update()
    {
        // Per frame: the periodic model animation, then the button-lock timeout.
        UpdateAnima();
        UpdateLock();
    }

    private void OnDestroy()
    {
        // Only the backdrop scenes are destroyed here. Models in the three caches are dropped from
        // the dictionaries but not destroyed by this method.
        foreach (var item in menpaiScene)
        {
            UnityEngine.Object.Destroy(item.Value);
        }
        menpaiScene.Clear();
        selectModel.Clear();
        createModel.Clear();
        bloodModel.Clear();
    }

    /// <summary>
    /// Handler for CharListUpdate. It rebuilds every slot from the incoming list and then selects
    /// one.
    /// </summary>
    public void InitByCharList(List<CharListUnit> nCharList)
    {
        UIManager.CloseUI(UIInfo.CreateNameUI);

        // Sorts the caller's list in place by ascending CharGuid, so each character keeps a stable
        // slot. For example, guids 30 and 12 land in slots 0 and 1 as 12 and 30.
        nCharList.Sort((left, right) =>
        {
            return left.CharGuid < right.CharGuid ? -1 : 1;
        });

        // Only logs; the method continues.
        if (nCharList.Count > RoleList.Length)
        {
            Debug.LogError("Char List Count is more than Role List Length !");
        }

        CharList = nCharList;
        RoleCount = nCharList.Count;
        // With no characters the screen goes straight to the create panel for slot 0.
        if (RoleCount == 0)
        {
            SetCreatePanel(RoleList[0]);
        }
        else
        {
            int mSelectIndex = 0;
            // If a guid, role name and last level were all saved, the slot whose name matches the
            // saved name is chosen. For example, names [A, B] with saved B gives slot 1. Otherwise
            // slot 0 is used.
            if (PlayerPreferenceData.CurGuid != -1 && !string.IsNullOrEmpty(PlayerPreferenceData.RoleName) && PlayerPreferenceData.LastLevel != -1)
            {
                for (int i = 0; i < CharList.Count; i++)
                {
                    if (CharList[i].CharName.Equals(PlayerPreferenceData.RoleName) == true)
                    {
                        mSelectIndex = i;
                        break;
                    }
                }
            }
            for (int i = 0; i < RoleCount; i++)
            {
                SetRole(RoleList[i], CharList[i]);
                // A model is prepared for each filled slot, and only the chosen slot passes
                // bSelect true, so only it starts the background music.
                SetRoleBackground(i, GetCreatePlayerIndex(CharList[i].CharMenPai), CharList[i], (i == mSelectIndex), false);
            }
            // Leftover slots become create slots with the create click handler.
            for (int i = RoleCount; i < RoleList.Length; i++)
            {
                SetRoleEmpty(RoleList[i]);
            }
            // Selects through OnSelectRoleBtnClick, so the lock check, the same-slot check and the
            // visual reset all apply.
            SetButtonClick(RoleList[mSelectIndex]);
        }
    }

    #region BtnCallBack
    public void OnSelectRoleChildBtnClick(GameObject go)
    {
        // The clicked child sits directly under the slot object, so its parent matches an entry of
        // RoleList in GetIndex.
        go = go.transform.parent.gameObject;
        OnSelectRoleBtnClick(go);
    }
    public void OnSelectRoleBtnClick(GameObject go)
    {
        if (ButtonLocked)
        {
            return;
        }
        // Clicking the slot that is already selected does nothing.
        if (SelectIndex >= 0 && SelectIndex < RoleList.Length && RoleList[SelectIndex] == go)
        {
            return;
        }
        ClearSelect();
        SelectRole(go);
    }

    public void SetCreatePanel(GameObject go)
    {
        if (ButtonLocked)
        {
            return;
        }
        IsRotateCamera = true;
        RotateLogic.IsRotateCamera = true;
        // GetIndex maps an unknown object to 0, so this falls back to slot 0.
        SelectIndex = GetIndex(go);
        GameManager.gameManager.SelectRoleNum = SelectIndex;
        CreateRoleUI.SetCreatePlayer();
        SelectRoleUI.SetActive(false);
        // The create view uses a field of view of 30; OnCreateRoleGoBackBtnClick restores 60.
        RotateLogic.SetCaneraFOV(30);
        SelectIndex = -1;
    }

    public void OnCreateRoleChildBtnClick(GameObject go)
    {
        go = go.transform.parent.gameObject;
        OnCreateRoleBtnClick(go);
    }

    public void OnCreateRoleBtnClick(GameObject go)
    {
        if (ButtonLocked)
        {
            return;
        }
        IsRotateCamera = true;
        RotateLogic.IsRotateCamera = true;
        // Same steps as SetCreatePanel: record the slot, open the create panel, hide the select UI
        // and narrow the camera.
        SelectIndex = GetIndex(go);
        GameManager.gameManager.SelectRoleNum = SelectIndex;
        CreateRoleUI.SetCreatePlayer();
        SelectRoleUI.SetActive(false);
        RotateLogic.SetCaneraFOV(30);
        SelectIndex = -1;
    }

    public void OnEnterGameBtnClick()
    {
		// Only logs; the lookups below still use SelectIndex.
		if(SelectIndex >= CharList.Count)
		{
			Debug.LogError("Select Role Index is more than CharList Count !");
		}


		// The character is still banned while BanTime is at or after the current server time. That
		// shows tip 11314, and this check comes before the lock check.
		if (CharList[SelectIndex].BanTime >= ServerTimeHelper.CurServerTime)
		{
			MessageTipManager.ShowTips(11314);
			return;
		}

		if (ButtonLocked)
		{
			return;
		}
        // The level is saved as LastLevel, which InitByCharList later requires when restoring the
        // last selection.
        PlayerPreferenceData.LastLevel = CharList[SelectIndex].CharLvl;
		NetworkSystem.Instance.SelectRole(CharList[SelectIndex].CharName, CharList[SelectIndex].CharGuid, CharList[SelectIndex].CharLvl);
		GameManager.Instance.PlayerDataPool.AttrData.MenPai = CharList[SelectIndex].CharMenPai;
		GameManager.Instance.PlayerDataPool.AttrData.Level = CharList[SelectIndex].CharLvl;
		// Locks the buttons and fires SendLockButton, which LockBtn handles to start the
		// LockedDuration window.
		SelectRoleUILogic.LockButton();
    }

    public void OnGoBackBtnClick()
    {
        if (ButtonLocked)
        {
            return;
        }
        // Resets the network state before returning to the login UI.
        NetworkSystem.Instance.Reset();
        UIManager.ShowUI(UIInfo.Login);
    }

    public void OnCreateRoleGoBackBtnClick()
    {
        if (ButtonLocked)
        {
            return;
        }

        // Stops the preview sound of the shown model's current animation and the create panel's
        // own sound.
        m_SelectRole.StopPreSound(m_SelectRole.AnimLogic.CurAnimData.SoundID);
        CreateRoleUI.StopPreSound();
        // With no characters there is no select list to return to, so this goes back to login.
        if (RoleCount == 0)
        {
            OnGoBackBtnClick();
            return;
        }

        // Restores the select camera: FOV 60, rotation off, and blood-awaken state cleared.
        IsRotateCamera = false;
        RotateLogic.SetCaneraFOV(60);
        RotateLogic.IsRotateCamera = false;
        IsBloodAwaken = false;

        if (CreateRoleUI != null)
        {
            CreateRoleUI.isInitCharModel = false;
        }
        CreateRoleUI.rootObj.SetActive(false);
        SelectRoleUI.SetActive(true);
        // SelectIndex is -1 after the create handlers, so selecting slot 0 passes the same-slot
        // check.
        SetButtonClick(RoleList[0]);
    }
    #endregion

    #region Private Method
    private void SelectRole(GameObject go)
    {
        // Records the slot, swaps its highlight backgrounds and disables its own button so it
        // cannot be clicked again.
        SelectIndex = GetIndex(go);
        //SelectBg
        Transform tSelectBg = go.transform.Find("SelectBg");
        if (tSelectBg != null)
            tSelectBg.gameObject.SetActive(true);
        //UnSelectBg
        tSelectBg = go.transform.Find("UnSelectBg");
        if (tSelectBg != null)
            tSelectBg.gameObject.SetActive(false);

        GameManager.gameManager.SelectRoleNum = SelectIndex;

        SetButton(go.transform, false);
        // Empty slots have no character, so no model is shown for them.
        if (SelectIndex < CharList.Count)
        {
            SetRoleBackground(SelectIndex, GetCreatePlayerIndex(CharList[SelectIndex].CharMenPai), CharList[SelectIndex]);
        }
    }

    private int GetCreatePlayerIndex(int nMenPai)
    {
        // Linear scan for the first table row with this MenPai. It returns that row's ID, or -1 if
        // none matches, and SetRoleBackground then logs and returns on -1.
        Dictionary<int, Tab_CreatePlayer> tTab = DataInstance<Tab_CreatePlayer>.Instance.GetData();
        foreach (var item in tTab)
        {
            if (item.Value.MenPai == nMenPai)
            {
                return item.Value.ID;
            }
        }
        return -1;
    }

    private void ClearSelect()
    {
        Transform tTrans = null;
        for (int i = 0; i < RoleList.Length; i++)
        {
            // Only the first CharList.Count slots are reset; empty slots keep their create look.
            if (i >= CharList.Count)
            {
                break;
            }
            tTrans = RoleList[i].transform;
            //SelectBg
            Transform tSelectBg = tTrans.Find("SelectBg");
            if (tSelectBg != null)
                tSelectBg.gameObject.SetActive(false);
            //UnSelectBg
            tSelectBg = tTrans.Find("UnSelectBg");
            if (tSelectBg != null)
                tSelectBg.gameObject.SetActive(true);

            // Re-enables each filled slot's button so any other slot can be picked.
            SetButton(tTrans, true);
        }
    }

    private void ClearAllTweenPosition()
    {
        for (int i = 0; i < RoleList.Length; i++)
        {
            // Rewinds each slot's TweenPosition to its start value and stops it.
            TweenPosition tTweenPosition = RoleList[i].GetComponent<TweenPosition>();
            if (tTweenPosition != null)
            {
                tTweenPosition.value = tTweenPosition.from;
                tTweenPosition.enabled = false;
            }
        }
    }

    private void SetTweenPositionEnd(GameObject go)
    {
        TweenPosition tTweenPosition = go.GetComponent<TweenPosition>();
        if (tTweenPosition != null)
        {
            // Snaps the tween to its end value and stops it, without animating.
            tTweenPosition.value = tTweenPosition.to;
            tTweenPosition.enabled = false;
        }
    }

    private void SetButtonClick(GameObject go)
    {
        OnSelectRoleBtnClick(go);
    }

    private void SetRole(GameObject go, CharListUnit nUnit)
    {
        Transform mTrans = null;
        Transform mChildTrans = null;
        //SelectBg
        mTrans = go.transform.Find("SelectBg");
        // Icons come from GetMenPaiSprite: the selected background gets the "_2" variant and the
        // unselected one gets "_1".
        if (mTrans != null)
        {
            mChildTrans = mTrans.Find("MenPai");
            if (mChildTrans != null)
            {
                UIManager.SetSprite(mChildTrans.GetComponent<UISprite>(), GetMenPaiSprite(true, nUnit.CharMenPai));
            }
        }
        //UnSelectBg
        mTrans = go.transform.Find("UnSelectBg");
        if (mTrans != null)
        {
            mChildTrans = mTrans.Find("MenPai");
            if (mChildTrans != null)
            {
                UIManager.SetSprite(mChildTrans.GetComponent<UISprite>(), GetMenPaiSprite(false, nUnit.CharMenPai));
            }
        }

        mTrans = go.transform.Find("NameLabel");
        if (mTrans != null)
        {
            mTrans.gameObject.SetActive(true);
            UIManager.SetLabel(mTrans.GetComponent<UILabel>(), nUnit.CharName);
        }

        //CreateRole
        mTrans = go.transform.Find("CreateRole");
        if (mTrans != null)
        {
            mTrans.gameObject.SetActive(false);
        }
        //CreateRoleLabel
        mTrans = go.transform.Find("CreateRoleLabel");
        if (mTrans != null)
        {
            mTrans.gameObject.SetActive(false);
        }

        //Level
        mTrans = go.transform.Find("Level");
        if (mTrans != null)
        {
            GameObject tGameObject = null;
            if (mTrans.childCount <= 0)
            {
                // The level widget is instantiated only the first time; later refreshes reuse
                // child 0.
                tGameObject = GameObject.Instantiate(DianFengLevelPrefab, mTrans) as GameObject;
            }
            else
            {
                tGameObject = mTrans.GetChild(0).gameObject;
            }
            DianFengLevelLogic mLevel = CheckAndAddComp<DianFengLevelLogic>(tGameObject);
            // Shows the character level using the widget's own SetLevel, with size 18 and a colour
            // tag.
            mLevel.SetLevel(nUnit.CharLvl, true, 18, "[ffffffff]");
        }
        // onClick is assigned, not added, so a slot switching between filled and empty keeps only
        // one handler.
        SetButtonEvent(go, OnSelectRoleChildBtnClick);
    }

    private void SetRoleEmpty(GameObject go)
    {
        Transform mTrans = null;
        //SelectBg
        mTrans = go.transform.Find("SelectBg");
        if (mTrans != null)
        {
            mTrans.gameObject.SetActive(false);
        }
        //UnSelectBg
        mTrans = go.transform.Find("UnSelectBg");
        if (mTrans != null)
        {
            mTrans.gameObject.SetActive(false);
        }
        //CreateRole
        mTrans = go.transform.Find("CreateRole");
        if (mTrans != null)
        {
            mTrans.gameObject.SetActive(true);
        }

        mTrans = go.transform.Find("NameLabel");
        if (mTrans != null)
        {
            mTrans.gameObject.SetActive(false);
        }
        //CreateRoleLabel
        mTrans = go.transform.Find("CreateRoleLabel");
        if (mTrans != null)
        {
            mTrans.gameObject.SetActive(true);
        }

        mTrans = go.transform.Find("LevelLabel");
        if (mTrans != null)
        {
            mTrans.gameObject.SetActive(false);
        }
        // Empty slots route clicks to the create-role flow instead of selection.
        SetButtonEvent(go, OnCreateRoleChildBtnClick);
    }

    private string GetMenPaiSprite(bool bSelect, int nMenPai)
    {
        // Builds prefix + index + "_" + variant. For example, nMenPai 25 selected gives
        // "Roleicon_02_2", and unselected gives "Roleicon_02_1".
        return MenPaiSprite + GetMenPaiIndex(nMenPai) + "_" + (bSelect == true ? "2" : "1");
    }

    private string GetMenPaiIndex(int nMenPai)
    {
        // Integer division keeps the tens digit with a fixed leading "0": 25 gives "02", 120 gives
        // "012".
        return "0" + (nMenPai / 10);
    }

    private int GetIndex(GameObject go)
    {
        for (int i = 0; i < RoleList.Length; i++)
        {
            // Compares against each slot object and returns the first match.
            if (RoleList[i].Equals(go))
            {
                return i;
            }
        }
        // Any object that is not a slot maps to slot 0.
        return 0;
    }

    private void SetButton(Transform trans, bool bActive)
    {
        Transform tChild = trans.Find("Button");
        if (tChild != null)
        {
            UIButton tBtn = tChild.GetComponent<UIButton>();
            if (tBtn != null)
            {
                // isEnabled greys the button out as well as blocking clicks.
                tBtn.isEnabled = bActive;
            }
        }
    }

    private void SetButtonEvent(GameObject go, UIEventListener.VoidDelegate vDelegate)
    {
        Transform tChild = go.transform.Find("Button");
        if (tChild != null)
        {
            // UIEventListener.Get attaches a listener if the object has none.
            UIEventListener.Get(tChild.gameObject).onClick = vDelegate;
        }
    }

    public void ClearAllRoleAnim()
    {
        int mAnimId = 0;
        // Blood models rest on the NextAnimId of the blood-awaken clip. If either table row is
        // missing, mAnimId stays 0.
        Tab_BloodPossessedModel tBloodData = DataInstance<Tab_BloodPossessedModel>.Instance.GetDataById(vCreatePlayer.BloodPossessedModelId);
        if (tBloodData != null)
        {
            Tab_Animation tAnimData = DataInstance<Tab_Animation>.Instance.GetDataById(tBloodData.AnimID);
            if (tAnimData != null)
            {
                mAnimId = tAnimData.NextAnimId;
            }
        }

        // Each cached model is set back to a resting clip before it is hidden, so it starts from
        // that clip when shown again. The IDs come from the current vCreatePlayer row, whatever
        // slot the model belongs to.
        foreach (var item in selectModel)
        {
            if (item.Value.AnimLogic != null)
            {
                item.Value.AnimLogic.Play(vCreatePlayer.LoginIdleAnimID);
                item.Value.rootObj.SetActive(false);
                item.Value.OnDisable();
            }
        }

        foreach (var item in createModel)
        {
            if (item.Value.AnimLogic != null)
            {
                item.Value.AnimLogic.Play(vCreatePlayer.IdleAniID);
                item.Value.rootObj.SetActive(false);
                item.Value.OnDisable();
            }
        }

        foreach (var item in bloodModel)
        {
            if (item.Value.AnimLogic != null)
            {
                item.Value.AnimLogic.Play(mAnimId);
                item.Value.rootObj.SetActive(false);
                item.Value.OnDisable();
            }
        }

        // Hides every backdrop, including the -1 select scene. The caller re-enables the right
        // one.
        foreach (var item in menpaiScene)
        {
            item.Value.SetActive(false);
        }
    }
    public void SetRoleBackground(int nIndex, int nCreateRoleId, CharListUnit vCharUnit = null, bool bSelect = true, bool bBloodAwaken = false)
    {
        // Reads the row for this create ID first. If it is missing, the method logs and returns
        // before any model or camera changes.
        vCreatePlayer = DataInstance<Tab_CreatePlayer>.Instance.GetDataById(nCreateRoleId);
        if (null == vCreatePlayer)
        {
            Debug.LogError("Table CreatePlayer is not find nIndex:" + nCreateRoleId + " !");
            return;
        }

        // The blood row may be null; each later use checks it.
        Tab_BloodPossessedModel tBloodData = DataInstance<Tab_BloodPossessedModel>.Instance.GetDataById(vCreatePlayer.BloodPossessedModelId);

        // IsLogin is true exactly when a character unit is passed, meaning an existing character
        // rather than a create preview.
        IsLogin = false;
        if (vCharUnit != null)
        {
            IsLogin = true;
        }

        ClearAllRoleAnim();
        int mShowModel = GetShowModel(vCharUnit, nCreateRoleId, bBloodAwaken);
        int mShowWeapon = GetShowWeapon(vCharUnit, nCreateRoleId, bBloodAwaken);

        m_SelectRole = null;
        // Picks the cache by kind: select for characters, create for previews, blood overriding
        // both when bBloodAwaken is set.
        Dictionary<int, Obj_SelectRole> tTempPersons = (true == IsLogin) ? selectModel : createModel;
        if (bBloodAwaken)
        {
            tTempPersons = bloodModel;
        }
        if (tTempPersons.ContainsKey(nIndex))
        {
            m_SelectRole = tTempPersons[nIndex];
        }

        // Music plays only for the slot being chosen, not for slots prepared in the background.
        if (bSelect)
        {
            ixlavo.hotfix.Utils.PlaySceneMusic(vCreatePlayer.BGMusic);
        }


        // A cached model is re-shown: its facing is reset to the table's CharRotateY and its
        // "Model" child is reset, which undoes any drag rotation.
        if (m_SelectRole != null)
        {
            m_SelectRole.rootObj.SetActive(true);
            m_SelectRole.rootTransform.localRotation = Quaternion.Euler(0f, vCreatePlayer.CharRotateY, 0f);
            Transform childTrans = m_SelectRole.rootTransform.Find("Model");
            if (childTrans != null)
            {
                childTrans.localRotation = Quaternion.identity;
            }
            RotateTrans = null;
            if (m_SelectRole.AnimLogic != null && m_SelectRole.EffectLogic != null)
            {
                EffectLogic mEffectLogic = m_SelectRole.EffectLogic;
                if (mEffectLogic != null && tBloodData != null)
                {
                    // Both blood effects are stopped before anything is replayed, so effects from
                    // a previous showing do not stack.
                    mEffectLogic.StopEffect(tBloodData.EffectID, true, false);
                    mEffectLogic.StopEffect(tBloodData.EndEffectID, true, false);
                    if (vCharUnit != null)
                    {
                        Tab_ActivityShowBase dataById = DataInstance<Tab_ActivityShowBase>.Instance.GetDataById(vCharUnit.ActivityAvatarId);
                        if (dataById != null)
                        {
                            // Effect list position comes from the tens digit of CharMenPai minus
                            // one. For example, 25 gives index 1.
                            int equipIndex = vCharUnit.CharMenPai / 10 - 1;
                            mEffectLogic.PlayEffect(dataById.EffectIDList[equipIndex]);
                        }
                    }
                }

                // Blood awaken plays the blood clip and its effect instead of the normal show
                // clip.
                if (bBloodAwaken)
                {
                    if (tBloodData != null)
                    {
                        m_SelectRole.AnimLogic.Play(tBloodData.AnimID);
                        if (mEffectLogic != null)
                        {
                            mEffectLogic.PlayEffect(tBloodData.EffectID);
                        }
                    }
                }
                else
                {
                    int mAnimID = -1;
                    if (IsLogin)
                    {
                        // Leaving blood awaken (IsBloodAwaken still holds the previous call's
                        // true) plays the idle clip instead of the entrance clip. The same holds
                        // for create previews below.
                        mAnimID = IsBloodAwaken == false ? vCreatePlayer.LoginAnimID : vCreatePlayer.LoginIdleAnimID;
                    }
                    else
                    {
                        mAnimID = IsBloodAwaken == false ? vCreatePlayer.ShowAniID : vCreatePlayer.IdleAniID;
                    }

                    m_SelectRole.AnimLogic.Play(mAnimID);
                    // When leaving blood awaken, its end effect plays on the same model.
                    if (IsBloodAwaken && tBloodData != null && mEffectLogic != null)
                    {
                        mEffectLogic.PlayEffect(tBloodData.EndEffectID);
                    }
                }
            }

            // Blood awaken drives the camera by a named animation from the table row.
            if (bBloodAwaken)
            {
                RotateLogic.PlayCameraAnimation(vCreatePlayer.CameraAnimaName);
            }
            else
            {
                if (IsBloodAwaken)
                {
                    // When leaving blood awaken, the camera auto-rotates toward the create offsets
                    // for this MenPai.
                    Vector3 vec = new Vector3(vCreatePlayer.CreateCameraOffsetX, vCreatePlayer.CreateCameraOffsetY, vCreatePlayer.CreateCameraOffsetZ);
                    Vector3 vec2 = new Vector3(vCreatePlayer.CreateCameraRotateX, vCreatePlayer.CreateCameraRotateY, vCreatePlayer.CreateCameraRotateZ);
                    RotateLogic.SetAutoRotate(vCreatePlayer.MenPai, vec, vec2);
                }
                else
                {
                    RotateLogic.StopAutoMove();
                    // In the create view the camera uses the create offsets and rotation; in the
                    // select view it uses the select-far ones.
                    Vector3 vec = new Vector3(IsRotateCamera == true ? vCreatePlayer.CreateCameraOffsetX : vCreatePlayer.SelectFarCameraOffsetX,
                            IsRotateCamera == true ? vCreatePlayer.CreateCameraOffsetY : vCreatePlayer.SelectFarCameraOffsetY,
                            IsRotateCamera == true ? vCreatePlayer.CreateCameraOffsetZ : vCreatePlayer.SelectFarCameraOffsetZ);
                    Quaternion quaternion = Quaternion.Euler(IsRotateCamera == true ? vCreatePlayer.CreateCameraRotateX : vCreatePlayer.SelectFarCameraRotateX,
                            IsRotateCamera == true ? vCreatePlayer.CreateCameraRotateY : vCreatePlayer.SelectFarCameraRotateY,
                            IsRotateCamera == true ? vCreatePlayer.CreateCameraRotateZ : vCreatePlayer.SelectFarCameraRotateZ);
                    RotateLogic.SetCameraPostion(vec, quaternion);
                    RotateLogic.SetCameraRotation(vCreatePlayer.CreateCameraRotateX, vCreatePlayer.CreateCameraRotateY);

                    Vector3 vec2 = new Vector3(vCreatePlayer.SelectCloseCameraOffsetX, vCreatePlayer.SelectCloseCameraOffsetY, vCreatePlayer.SelectCloseCameraOffsetZ);
                    Quaternion QuaTop2 = Quaternion.Euler(vCreatePlayer.SelectCloseCameraRotateX, vCreatePlayer.SelectCloseCameraRotateY, vCreatePlayer.SelectCloseCameraRotateZ);
                    // Gives the camera a far pose and a close pose, the close one from the
                    // SelectClose columns.
                    RotateLogic.SetPinchPos(vec, vec2, quaternion, QuaTop2);
                }
            }

            //播放菜单场景
            if (IsRotateCamera)
            {
                // The create view shows only the scene whose key equals this row's ID. The select
                // view shows the -1 scene, which ClearAllRoleAnim had hidden.
                foreach (var item in menpaiScene)
                {
                    item.Value.SetActive(item.Key == vCreatePlayer.ID && IsRotateCamera == true);
                }
            }
            else
            {
                GameObject tObj = null;
                if (menpaiScene.TryGetValue(-1, out tObj))
                {
                    tObj.SetActive(true);
                }
            }
            // Updated last so the branches above see the previous state.
            IsBloodAwaken = bBloodAwaken;
            return;
        }

        //解决角色创建没有特效问题
        GameManager.gameManager.PreLoadMgr.PreloadEffectForAnim(vCreatePlayer.ShowAniID, 30);
        ObjManager.Instance.InitCreateRoleModel(ShowModelRoot, tTempPersons, nIndex, vCreatePlayer, mShowModel, mShowWeapon, bSelect, vCharUnit, bBloodAwaken, this);

        // ObjManager builds or adds the backdrop for this row into menpaiScene before the
        // visibility pass below.
        ObjManager.Instance.InitCreateRoleSceneModel(ShowModelRoot, vCreatePlayer, menpaiScene);

        //播放菜单场景
        if (IsRotateCamera)
        {
            // Same scene visibility rule as the cached path.
            foreach (var item in menpaiScene)
            {
                item.Value.SetActive(item.Key == vCreatePlayer.ID && IsRotateCamera == true);
            }
        }
        else
        {
            GameObject tObj = null;
            if (menpaiScene.TryGetValue(-1, out tObj))
            {
                tObj.SetActive(true);
            }
        }
        IsBloodAwaken = bBloodAwaken;
    }

    private int GetShowModel(CharListUnit vCharUnit, int nIndex, bool bBloodAwaken)
    {
        // Returns -1 when the table row is missing.
        Tab_CreatePlayer tData = DataInstance<Tab_CreatePlayer>.Instance.GetDataById(nIndex);
        if (tData == null)
        {
            Debug.LogError("Table CreatePlayer is not find index:" + nIndex + " !");
            return -1;
        }
        // Blood awaken uses the blood model if its row exists; otherwise it falls through to the
        // normal choice.
        if (bBloodAwaken)
        {
            Tab_BloodPossessedModel tBloodData = DataInstance<Tab_BloodPossessedModel>.Instance.GetDataById(tData.BloodPossessedModelId);
            if (tBloodData != null)
            {
                return tBloodData.CharModelID;
            }
        }

        // Create previews with no character use the table's default model.
        if (vCharUnit == null)
        {
            return tData.CharModelID;
        }

        // Order for characters: skin cloth, then equipped cloth (component 1), then the occupation
        // default. -1 is returned if the occupation row is missing too.
        if (vCharUnit.AvatarCloth != -1)
        {
            Tab_PlayerSkinBase tSkinData = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(vCharUnit.AvatarCloth);
            if (tSkinData != null)
            {
                return tSkinData.ModelID;
            }
        }
        int clothEquiID = GetEquipModel(vCharUnit.Equip, 1);
        if (clothEquiID < 0)
        {
            Tab_OccupationBase tMenPaiData = DataInstance<Tab_OccupationBase>.Instance.GetDataById(vCharUnit.CharMenPai);
            if (tMenPaiData == null)
            {
                return clothEquiID;
            }
            return tMenPaiData.DefaultModel;
        }
        return clothEquiID;
    }

    private int GetShowWeapon(CharListUnit vCharUnit, int nIndex, bool bBloodAwaken)
    {
        Tab_CreatePlayer tData = DataInstance<Tab_CreatePlayer>.Instance.GetDataById(nIndex);
        if (tData == null)
        {
            Debug.LogError("Table CreatePlayer is not find nIndex:" + nIndex + " !");
            return -1;
        }
        // Blood awaken shows no weapon.
        if (bBloodAwaken)
        {
            return -1;
        }

        if (vCharUnit == null)
        {
            return tData.WeapenModelID;
        }
        // Same order as GetShowModel, using the weapon skin and equipment component 0.
        if (vCharUnit.AvatarWeapon != -1)
        {
            Tab_PlayerSkinBase tSkinData = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(vCharUnit.AvatarWeapon);
            if (tSkinData != null)
            {
                return tSkinData.ModelID;
            }
        }
        int weaponEquiID = GetEquipModel(vCharUnit.Equip, 0);
        if (weaponEquiID < 0)
        {
            Tab_OccupationBase tMenPaiData = DataInstance<Tab_OccupationBase>.Instance.GetDataById(vCharUnit.CharMenPai);
            if (tMenPaiData == null)
            {
                return -1;
            }
            return tMenPaiData.DefaultWeapon;
        }
        return weaponEquiID;
    }

    private int GetEquipModel(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> vEquipList, int nComponentId)
    {
        // Returns the ModelId of the first equipped item whose table Component matches, or -1 for
        // a null list or no match.
        int nShowModelId = -1;
        if (vEquipList == null) return nShowModelId;
        for (int i = 0; i < vEquipList.Count; i++)
        {
            Tab_EquipAttr tData = DataInstance<Tab_EquipAttr>.Instance.GetDataById(vEquipList[i].ItemId);
            if (tData != null && tData.Component == nComponentId)
            {
                nShowModelId = tData.ModelId;
                break;
            }
        }
        return nShowModelId;
    }

    public void RotateModelMove(Vector3 delta)
    {
        //旋转模型
        if (RotateTrans == null)
        {
            // The "Model" child is looked up once and kept in RotateTrans until a cached model is
            // re-shown.
            if (m_SelectRole == null)
            {
                return;
            }
            else
            {
                RotateTrans = m_SelectRole.rootTransform.Find("Model");
                if (RotateTrans == null)
                {
                    return;
                }
            }
        }
        if (RotateTrans == null)
        {
            return;
        }
        // Rotation happens only while the camera component reports a drag.
        if (RotateLogic.isDrag == false)
        {
            return;
        }
        // For example, delta.x 10 at Speed 25 and deltaTime 0.02 turns the model 5 degrees about
        // its own Y axis, against the drag sign.
        float rotSpeed = delta.x * Speed * Time.deltaTime;
        RotateTrans.Rotate(new Vector3(0, -rotSpeed, 0), Space.Self);
    }
    private void UpdateAnima()
    {
        if (m_SelectRole == null || m_SelectRole.AnimLogic == null || m_SelectRole.AnimLogic.Animation == null)
        {
            return;
        }

        if (vCreatePlayer == null)
        {
            return;
        }
        // Only in the select view with a loaded row and a model that has an Animation.
        if (IsRotateCamera)
        {
            return;
        }
        if (StartXiuXianTime < 0)
        {
            // The first qualifying frame arms the timer XiuXianTime seconds ahead.
            StartXiuXianTime = Time.time + XiuXianTime;
        }
        if (StartXiuXianTime < Time.time)
        {
            // Each time the due time passes, the model plays clip 4 and the timer re-arms. With 12
            // seconds, that is one play every 12 seconds.
            m_SelectRole.AnimLogic.Play(4);
            StartXiuXianTime = Time.time + XiuXianTime;
        }
    }

    private void UpdateLock()
    {
        if (ButtonLocked == false)
        {
            return;
        }
        // For example, locked at Time.time 100 with a duration of 10, the lock clears on the first
        // frame after 110.
        if (Time.time - LockedTime > LockedDuration)
        {
            ButtonLocked = false;
        }
    }
    #endregion

    #region Other Method

    public void SetSelectRole(Obj_SelectRole objAnima, bool bIsLogin)
    {
        // Lets an outside caller set the shown model and its kind, then updates the camera
        // position for it.
        m_SelectRole = objAnima;
        IsLogin = bIsLogin;
        RotateLogic.UpdatePos();
    }
	#endregion

	public void LockBtn()
	{
		// Handler for SendLockButton. It stamps the start of the lock window.
		LockedTime = Time.time;
	}

    public static void LockButton()
    {
        // Static, so it can be called without an instance. The event lets the live instance stamp
        // LockedTime.
        ButtonLocked = true;
        CEventManager.Instance.FireEvent(EEventType.SendLockButton);
    }
}
