/*
 * Drives the star-soul ascension ("fly") panel: a scrolling grid of eligible units, the selected
 * unit's 3D model, level, attribute, combat value, skills and upgrade cost. Awake binds widgets
 * once; OnShow rebuilds the grid through InitPanel, which centers the chosen entry so
 * OnCenterSelect records it and UpdatePanel redraws the details. The upgrade button only sends a
 * network request, and the display advances in LevelUp when ET_TAB_STARSOULUP_LEVEL fires.
 * Per-level rows in Tab_StarSoulFlyBase are keyed as StarSoulId * 10000 + level. Levels are
 * grouped in sixes: level % 6 lights stars and level / 6 picks the model's effect tier.
 */
using System.Collections.Generic;
using UnityEngine;

public class StarSoulFeiShengUILogic:ComponentBase
{
	/// <summary>
	/// Shortcut to the player's live star-soul progress. SetAttr declares a local of the same name,
	/// which hides this property inside that method.
	/// </summary>
	StarSoulData StarSoulData{ get {return GameManager.gameManager.PlayerDataPool.StarSoulData;} }
	private AttributeList m_attrlist;	

	private UISprite m_Name;
	private UIScrollView m_StarSoulList;
	private UIGrid m_StarGrid;
	private GameObject m_StarSoulBtn;
	private UILabel m_Desc;

	private GameObject m_CombatList;

	private GameObject EffectRoot;

	private GameObject NowSkillSprite;
	private GameObject NowEffectParent;

	private GameObject NextSkillSprite;
	private GameObject NextEffectParent;

	private GameObject Star;
	private UIScrollView m_SkillList;
	private UIGrid m_SkillGrid;
	private GameObject m_Skill;

	private UILabel Number;
	private UILabel Title;
	private UILabel SkillTitle;

	private UILabel LevelValue;
	private UILabel NextLevel;

	private UILabel AttackValue;
	private UILabel NextAttack;


	private UILabel cost;
	private UILabel Tips;

	private int StarSoulId;
	private UITexture StarSoulTexture;
	Games.FakeObject.FakeObject FakeObj;
	GameObject DescPanel;
	UILabel DescTitle;
	UILabel DescLabel;
	UILabel Desctitle;
	UIButton LevelUpBtn;
	/// <summary>
	/// When true, units whose next fly level would reach MaxFlyLevel are hidden from the grid,
	/// except the currently selected one. It is loaded from and saved to PlayerPreferenceData.
	/// </summary>
	public bool Disappear = false;
	GameObject m_AttrEffect;
	GameObject[] m_Effectlist;

	UIItemCtrl m_CostItem;
	/// <summary>
	/// Effect tier previewed on the model; SetStarSoulEffect receives EffectCount * 6. UpdatePanel
	/// resets it to level / 6 and the arrow buttons step it.
	/// </summary>
	int EffectCount = 0;
	/// <summary>
	/// Set by InitPanel: true only when at least one unit qualified for the grid. When false,
	/// SetLevelUpBtn turns off the upgrade button's collider.
	/// </summary>
	bool isCanLevelUp = false;

	UICenterOnChild  CenterOnClild;
	GameObject SkillEffectPos;
	GameObject SkillEffectPrefab;
	/// <summary>
	/// Names of skills SetSkill found still locked. SetSkillEffect plays the unlock effect for a
	/// listed skill once its UnLockLevel is reached, then removes it.
	/// </summary>
	List<string> m_UnLockSkill;

	/// <summary>
	/// Init must run before onCenter is assigned, because Init is what fills CenterOnClild.
	/// </summary>
	public override void Awake() {
		CEventManager.Instance.RegisterEvent(EEventType.ET_TAB_STARSOULUP_LEVEL, LevelUp);
		Init();
		CenterOnClild.onCenter = OnCenterSelect;
	}



    /// <summary>
    /// Rebuilds the grid, then reruns the selection handler for whatever is centered, so the
    /// details match the current data.
    /// </summary>
    public void OnShow() {
        InitPanel();
		if(FakeObj != null)
		{
			FakeObj.ShowFakeObj();
		}
		if(CenterOnClild.centeredObject != null)
		{
			OnCenterSelect(CenterOnClild.centeredObject);
		}
    }


	/// <summary>
	/// Reverses Awake: unregisters the event and hides the model, strips click handlers from the
	/// wired buttons, the cost item and every grid child, then drops all widget references.
	/// </summary>
	public override void Dispose()
	{
		OnDisable ();
		OnDestroy ();
		// Removes handlers from button list entries 1 through 7 by index, not by enum name.
		for (int i = 1; i < 8; i++) {
			ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent (m_attrlist.m_lstUIButton [i]);
		}
		ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent (m_attrlist.m_lstGameObj [(int)EStarSoulRootChlid.GS_COST_ITEM].GetComponent<UIButton> ());
		for (int i = 0; i < m_StarGrid.transform.childCount; i++) {
			ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent (m_StarGrid.transform.GetChild(i).GetComponent<UIButton>());
		}
		for (int i = 0; i < m_SkillGrid.transform.childCount; i++) {
			ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent (m_SkillGrid.transform.GetChild(i).GetComponent<UIButton>());
		}
		m_Name = null;
		m_StarSoulList = null;
		m_StarGrid = null;
		m_StarSoulBtn = null;
		m_Desc = null;

		 m_CombatList = null;

		 EffectRoot = null;

		 NowSkillSprite = null;
		 NowEffectParent = null;

		 NextSkillSprite = null;
		 NextEffectParent = null;

		 Star = null;
		 m_SkillList = null;
		 m_SkillGrid = null;
		 m_Skill = null;

		 Number = null;
		 Title = null;
		 SkillTitle = null;

		 LevelValue = null;
		NextLevel = null;

		AttackValue = null;
		NextAttack = null;


		cost = null;
		Tips = null;

		StarSoulTexture = null;
		FakeObj = null;
		DescPanel = null;
		DescTitle = null;
		DescLabel = null;
		Desctitle = null;
		LevelUpBtn = null;
		m_AttrEffect = null;
		m_Effectlist = null;
		 m_CostItem = null;
		CenterOnClild = null;
		SkillEffectPos = null;
		SkillEffectPrefab = null;
		m_UnLockSkill = null;
		m_attrlist = null;
	}

    /// <summary>
    /// The model needs a per-frame tick, and it only gets one through this forward.
    /// </summary>
    public override void Update() 
	{
		if(FakeObj != null)
		{
			FakeObj.Update();
		}
    }

	private void OnDisable() 
	{		
		CEventManager.Instance.UnRegisterEvent(EEventType.ET_TAB_STARSOULUP_LEVEL, LevelUp);
    }

	public void OnHide(){
		if(FakeObj != null)
		{
			FakeObj.HideFakeObj(false);
		}
	}

	private void OnDestroy()
	{
		if(FakeObj != null)
		{
			FakeObj.HideFakeObj(true);
		}
	}

	/// <summary>
	/// Every widget is fetched from the root's AttributeList by enum index, so the prefab's list
	/// order must match these enums.
	/// </summary>
	private void Init() {
		Disappear = false;
		m_Effectlist = new GameObject[2];
		m_attrlist = rootTransform.GetComponent<AttributeList>();

		m_Name = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_NAME_SPRITE].GetComponent<UISprite>();
		m_StarSoulList = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_STARSOUL_LIST].GetComponent<UIScrollView>();
		m_StarGrid = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_STAR_GRID].GetComponent<UIGrid>();
		CenterOnClild = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_STAR_GRID].GetComponent<UICenterOnChild>();
		m_StarSoulBtn = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_STARSOUL_BTN];
		m_Desc = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_DESC_LABEL].GetComponent<UILabel>();
		m_CombatList = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_COMBAT_LIST];

		 EffectRoot = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GT_WORD_EFFECT];

		 NowSkillSprite = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_NOW_SKILL_ICON];
		 NowEffectParent = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_NOW_SKILL_EFFECT];

		 NextSkillSprite = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_NEXT_SKILL_ICON];
		 NextEffectParent = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_NEXT_SKILL_EFFECT];

		 Star = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_STARSOUL_STAR];
		 m_SkillList = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_SKILL_LIST].GetComponent<UIScrollView>();
		 m_SkillGrid = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_SKILL_GRID].GetComponent<UIGrid>();
		m_Skill = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_SKILL];

		DescPanel = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_DESC_PANEL];
		 Number = m_attrlist.m_lstLabel[(int)EStarSoulLabels.GS_NUMBER_LABEL];
		 Title = m_attrlist.m_lstLabel[(int)EStarSoulLabels.GS_TITLE_LABEL];
		 SkillTitle = m_attrlist.m_lstLabel[(int)EStarSoulLabels.GS_SKILL_TITLE_LABEL];

		 LevelValue = m_attrlist.m_lstLabel[(int)EStarSoulLabels.GS_LEVEL_VALUE];
		NextLevel = m_attrlist.m_lstLabel[(int)EStarSoulLabels.GS_NEXT_LEVEL];

		 AttackValue = m_attrlist.m_lstLabel[(int)EStarSoulLabels.GS_ATTACK_VALUE];
		NextAttack = m_attrlist.m_lstLabel[(int)EStarSoulLabels.GS_NEXT_ATTACK];


		 cost = m_attrlist.m_lstLabel[(int)EStarSoulLabels.GS_COST];
		 Tips = m_attrlist.m_lstLabel[(int)EStarSoulLabels.GS_TIPS];
		Desctitle = m_attrlist.m_lstLabel[(int)EStarSoulLabels.GS_DESC_TITLE];
		DescTitle = m_attrlist.m_lstLabel[(int)EStarSoulLabels.GS_DESCPANEL_TITLE];
		DescLabel = m_attrlist.m_lstLabel[(int)EStarSoulLabels.GS_DESCPANEL_LABEL];

		StarSoulTexture = m_attrlist.m_lstTexture[(int)EStarSoulTextures.GT_SHOW_TEXTURE];

		m_attrlist.m_lstUIButton[(int)EStarSoulButtons.GS_SHOW_NOWAPPEAR_BTN].onClick.Add(new EventDelegate(OnHideBtnClick));
		m_attrlist.m_lstUIButton[(int)EStarSoulButtons.GS_DESC_BTN].onClick.Add(new EventDelegate(OnDescBtnClick));
		m_attrlist.m_lstUIButton[(int)EStarSoulButtons.GS_LEFT_BTN].onClick.Add(new EventDelegate(OnLeftBtnClick));
		m_attrlist.m_lstUIButton[(int)EStarSoulButtons.GS_RIGHT_BTN].onClick.Add (new EventDelegate(OnRightBtnClick));

		m_attrlist.m_lstUIButton[(int)EStarSoulButtons.GS_LEVELUP_BTN].onClick.Add(new EventDelegate(OnLevelUpBtnClick));
		m_attrlist.m_lstUIButton[(int)EStarSoulButtons.GS_DESCPANEL_CLOSE_BTN].onClick.Add(new EventDelegate(OnDescPanelCloseBtnClick));
		m_attrlist.m_lstUIButton[(int)EStarSoulButtons.GS_CLOSE_BTN].onClick.Add(new EventDelegate(OnDescPanelCloseBtnClick));

		LevelUpBtn = m_attrlist.m_lstUIButton[(int)EStarSoulButtons.GS_LEVELUP_BTN].GetComponent<UIButton>();
		// The hide setting persists across sessions; its indicator is the first child of button
		// index 1, toggled below.
		Disappear = PlayerPreferenceData.StarSoulFlyHideMaxLevel;

		m_AttrEffect = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_ATTR_EFFECT];
		m_CostItem = CheckAndAddComp<UIItemCtrl>(m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_COST_ITEM]);
		m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_COST_ITEM].GetComponent<UIButton>().onClick.Add (new EventDelegate(m_CostItem.BtnOnClick));
		m_CostItem.SetQualityEffect (m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_COST_ITEM_QUALITY_EFFECT]);
		SkillEffectPos = m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_SKILL_EFFECT];
		SkillEffectPrefab = m_attrlist.m_lstGameObj [(int)EStarSoulRootChlid.GS_SKILL_EFFECT_PREFAB];
		// The preview texture shows whatever the fake-object camera renders, so the model appears
		// in this UI texture.
		m_attrlist.m_lstTexture [(int)EStarSoulTextures.GT_SHOW_TEXTURE].mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera> ().targetTexture;
		
		m_attrlist.m_lstUIButton [1].transform.GetChild (0).gameObject.SetActive (Disappear);
		EffectCount = 0;
		EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zhandouli_01_pop", EffectRoot, 0, "BG_ui_zhandouli_01_pop");
		m_UnLockSkill = new List<string> ();
	}

	/// <summary>
	/// Grid children are reused in order and cloned from m_StarSoulBtn only when more are needed;
	/// each is named by its unit id so later code can find it with Find(id) and int.Parse.
	/// </summary>
	private void InitPanel() {
		int setcount = 0;
		foreach(var item in Shark.DataInstance<Shark.Tab_StarSoulUnitBase>.Instance.GetData())
		{
			if(item.Value.CanFly )
			{
				// A unit qualifies only if it can fly and its ordinary star-soul level has already
				// reached MaxLevel.
				if(StarSoulData.GetStarSoulLevel(item.Key) < item.Value.MaxLevel )
				{
					continue;
				}
				GameObject obj = null;
				if(setcount < m_StarGrid.transform.childCount)
				{
					obj = m_StarGrid.transform.GetChild (setcount).gameObject;
					obj.SetActive (true);
				}
				else
				{
					obj = GameObject.Instantiate(m_StarSoulBtn, m_StarGrid.transform) as GameObject;
					obj.GetComponent<UIButton>().isEnabled = true;
					obj.GetComponent<UIButton>().normalSprite = "MP_01";
				}

				// SetUnit below may still deactivate the entry, when it is at the top level while
				// hidden or has no fly row.
				obj.name = item.Key.ToString();
				UIEventListener.Get(obj).onClick = OnStarSoulBtnClick;
				SetUnit(obj.transform, item.Value);
				setcount++;
				isCanLevelUp = true;
			}

		}

		// With no qualifying unit, row 1 is shown on child 0 as a preview with upgrading disabled.
		// This needs the grid to already own at least one child.
		if (setcount == 0)
		{
			Shark.Tab_StarSoulUnitBase item = Shark.DataInstance<Shark.Tab_StarSoulUnitBase>.Instance.GetDataById (1);
			if (item == null)
				return;
			GameObject obj = null;
			obj = m_StarGrid.transform.GetChild (0).gameObject;
			obj.SetActive (true);
			obj.name = 1.ToString ();
			UIEventListener.Get (obj).onClick = this.OnStarSoulBtnClick;
			SetUnit (obj.transform, item);
			StarSoulId = 1;
			isCanLevelUp = false;
			setcount++;
		}
		else
		{
			// A remembered selection is reused only if a grid child with that name exists.
			// Otherwise the first active child is taken, or the last child if none are active.
			// Every child name scanned must parse as an int.
			if (StarSoulData.FlySelectId > 0 && m_StarGrid.transform.Find (StarSoulData.FlySelectId.ToString ()) != null) {
				StarSoulId = StarSoulData.FlySelectId;
			} else {
				for (int i = 0; i < m_StarGrid.transform.childCount; i++) {
					StarSoulId = int.Parse (m_StarGrid.transform.GetChild (i).name);
					if (m_StarGrid.transform.GetChild (i).gameObject.active) {
						break;
					}
				}
			}
		}
		// The selected entry is forced visible even if the hide setting would hide it.
		m_StarGrid.transform.Find(StarSoulId.ToString()).gameObject.SetActive(true); 
		m_StarGrid.Reposition();
		// Children past setcount are left over from an earlier, larger build and are turned off.
		for(int i = setcount; i < m_StarGrid.transform.childCount; i++)
		{
			m_StarGrid.transform.GetChild(i).gameObject.SetActive(false);
		}
		// Centering reaches OnCenterSelect through the onCenter hook set in Awake, which selects
		// the unit and refreshes the panel.
		OnStarSoulBtnClick(m_StarGrid.transform.Find(StarSoulId.ToString()).gameObject); 
		UpdatePanel();
	}

	/// <summary>
	/// Fills one grid entry. Example: unit 3 at fly level 7 reads fly row 30007 for its level
	/// label. A missing row hides the entry and skips the red point.
	/// </summary>
	void SetUnit(Transform tran, Shark.Tab_StarSoulUnitBase data) {
		Transform trans = tran.Find("Name");
		if (trans != null) {
			UIManager.SetLabel(trans.GetComponent<UILabel>(), data.Name);
		}
		
		trans = tran.Find("Quality");
		if (trans != null) {
			UILabel l = trans.GetComponent<UILabel>();
			UIManager.SetLabel(l, ixlavo.hotfix.Utils.GetStarSoulQuality(data.Quality));
			UIManager.SetLabelColorByQuality(l, data.Quality);
		}

		int Level = StarSoulData.GetStarSoulFlyLevel(data.ID);
		// Example: with MaxFlyLevel 30, level 29 counts as top because 29 + 1 >= 30.
		bool isTop = (Level + 1) >= data.MaxFlyLevel;

		trans = tran.Find("Level");
		if (trans != null) {
			Shark.Tab_StarSoulFlyBase StarSoulFlyData = Shark.DataInstance<Shark.Tab_StarSoulFlyBase>.Instance.GetDataById(data.ID * 10000 + Level);
			if(StarSoulFlyData==null)
			{
				tran.gameObject.SetActive(false);
				return;
			}
			trans.GetComponent<UILabel>().text = StarSoulFlyData.ClassName;
		}
		SetUnitRedPoint(tran, data.ID, Level);

		bool t = true;
		if(isTop && Disappear)
		{
			t = false;
		}
		tran.gameObject.SetActive(t);
	}

	/// <summary>
	/// The red point shows whether StarSoulData reports an upgrade as possible from this level.
	/// </summary>
	void SetUnitRedPoint(Transform trans, int nId, int level) {
		Transform tran = trans.Find("RedPoint");
		if (tran != null) {
			tran.gameObject.SetActive(StarSoulData.CanStarSoulFlyLevelUp(nId, level));
		}
	}

	/// <summary>
	/// Full redraw for StarSoulId: model, icon, combat, stars, name, attributes, skills, upgrade
	/// button and cost. A missing unit row or fly row stops it early.
	/// </summary>
	void UpdatePanel() {
		Shark.Tab_StarSoulUnitBase data = Shark.DataInstance<Shark.Tab_StarSoulUnitBase>.Instance.GetDataById(StarSoulId);
		if (data == null) {
			return;
		}
		
		
		int Level = StarSoulData.GetStarSoulFlyLevel(StarSoulId);

		// Integer division gives the tier: level 14 gives 2, and the effect for level 12 is shown.
		EffectCount = Level /6;
		if(FakeObj == null)
		{
			FakeObj = new Games.FakeObject.FakeObject();
		}
		// The model is rebuilt only when the unit's FakeObjId changes. Otherwise the existing one
		// is shown and its effect tier reset.
		if(FakeObj.FakeObjectById == null || FakeObj.FakeObjectById.Id != data.FakeObjId)
		{
			FakeObj.InitStarSoulFakeObj(data.FakeObjId ,GameManager.gameManager.ActiveScene.FakeObjTrans, StarSoulId, StarSoulData.GetStarSoulFlyLevel(StarSoulId));
		}
		else
		{
			FakeObj.ShowFakeObj();
			FakeObj.SetStarSoulEffect(StarSoulId, EffectCount * 6);
		}



		Shark.Tab_StarSoulFlyBase StarSoulFlyData = Shark.DataInstance<Shark.Tab_StarSoulFlyBase>.Instance.GetDataById(StarSoulId * 10000 + Level);
		if(StarSoulFlyData==null)
		{
			return;
		}
		m_attrlist.m_lstSprite[0].spriteName = StarSoulFlyData.Icon;

		SetCombat(Level);
		// These light the star objects themselves, while SetStar toggles each star's first child.
		for(int i = 0; i < Level % 6; i++)
		{
			Star.transform.GetChild(i).gameObject.SetActive(true);
		}
		UIManager.SetSprite(m_Name, data.NameIcon);

		SetAttr(Level);
		SetSkill(Level);
		SetLevelUpBtn();

		// The cost item is filled only below the last level. The count label written here replaces
		// the one SetLevelUpBtn just wrote, and it is colored only when the player owns none.
		if(Level + 1 < data.MaxFlyLevel)
		{
			Games.Item.CItem c = new Games.Item.CItem();
			c.ItemId = StarSoulFlyData.UseItem;
			int count = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(StarSoulFlyData.UseItem);
			c.ItemCount = count;
			string countstring = "";
			if (count <= 0) {
				countstring = ChatTool.SetTextColor(ColorManager.UINeedGoldColor[1], "0");
			} else {
				countstring = count.ToString();
			}
			m_CostItem.ChangeItem (c);
			m_CostItem.SetCountLabel(countstring + "/" + StarSoulFlyData.Cost);
			m_CostItem.SetNeedCount (1, true);
		}
		SetStar();
		SetEffectBtn();
	}

	/// <summary>
	/// Only centers the grid. Selection happens in OnCenterSelect.
	/// </summary>
	private void OnStarSoulBtnClick(GameObject go){
		CenterOnClild.CenterOn (go.transform);
	}

	/// <summary>
	/// Clears any skill-unlock effect, then adopts the centered entry's name as StarSoulId.
	/// TryParse writes the field directly, so a non-numeric name leaves it at 0.
	/// </summary>
	public void OnCenterSelect(GameObject go)
	{
		
		NGUITools.DestroyChildren (SkillEffectPos.transform);
		if (!int.TryParse (go.name, out StarSoulId)) {
			return;
		}
		// Stored so InitPanel can restore this selection the next time the panel opens.
		StarSoulData.FlySelectId = StarSoulId;
		UIButton clickBtn = go.GetComponent<UIButton>();
		if (clickBtn == null) {
			return;
		}
		// A disabled button marks the entry already selected, so re-centering it does nothing.
		if(!clickBtn.isEnabled)// 当前按钮已点击
		{
			return;
		}
		// Emptied before UpdatePanel, so SetSkill records locked skills for the new unit only.
		m_UnLockSkill.Clear ();
		// 刷新界面
		UpdatePanel();

		// 清空界面
		ClearAllBtn();

		// 设置当前按钮激活
		clickBtn.isEnabled = false;
	
		// Cache key packs the unit and type: unit 3 gives 30 plus the ECTUT_TAB_STARSOUL value.
		UIManager.AddCacheUIInfo (StarSoulId * 10 + (int)ECacheUIType.ECTUT_TAB_STARSOUL);
	}

	private void OnDescBtnClick(){
		Shark.Tab_StarSoulUnitBase data = Shark.DataInstance<Shark.Tab_StarSoulUnitBase>.Instance.GetDataById(StarSoulId);
		if (null == data) {
			return;
		}
		UIAnimationUtil.AddPopUIAnimation (2, DescPanel);
		UIManager.SetLabel (DescTitle, data.Name);
		UIManager.SetLabel (DescLabel, StrDictionary.GetClientDictionaryString("#{" + data.DescStrId + "}"));
	}

	/// <summary>
	/// Toggles the hide setting and applies it to every named child except the selected one, then
	/// re-lays out the grid and saves the preference.
	/// </summary>
	private void OnHideBtnClick(){
		Disappear = !Disappear;

		for(int i = 0; i < m_StarGrid.transform.childCount; i++)
		{
			Transform tran = m_StarGrid.transform.GetChild(i);
			int id = -1;
			if(int.TryParse(tran.name,out id))
			{
				Shark.Tab_StarSoulUnitBase data = Shark.DataInstance<Shark.Tab_StarSoulUnitBase>.Instance.GetDataById(id);
				if(data != null)
				{
					bool isTop = (StarSoulData.GetStarSoulFlyLevel(id) + 1) >= data.MaxFlyLevel;
					// The selected unit is never hidden, so the details panel keeps a visible
					// entry.
					if(id != StarSoulId)
					{
						bool tt = true;
						if(isTop && Disappear)
						{
							tt = false;
						}
						tran.gameObject.SetActive(tt);
					}
				}
			}
		}
		m_StarGrid.Reposition();
		m_StarSoulList.ResetPosition();
		m_attrlist.m_lstUIButton [(int)EStarSoulButtons.GS_SHOW_NOWAPPEAR_BTN].transform.GetChild (0).gameObject.SetActive(Disappear);
		PlayerPreferenceData.StarSoulFlyHideMaxLevel = Disappear;
	}

		/// <summary>
		/// Places the skill tip beside the icon, in UIRoot-local space. Example: x = 100 is right
		/// of center, so x becomes 68 and isRight is false; y always rises by 32.
		/// </summary>
		public void OnSkillBtnClick(GameObject go){
			int nId = -1;
			if(!int.TryParse(go.name,out nId))
			{
				return;
			}

		GameManager.gameManager.SoundManager.PlaySoundEffect (22003, 1);

		bool isRight = true;
		Vector3 WorldTipBoardPos = UIRoot.list [0].transform.InverseTransformPoint (go.transform.position);
		if (WorldTipBoardPos.x > 0) {
			WorldTipBoardPos.x -= 32.0f;
			isRight = false;
		} else {
			WorldTipBoardPos.x += 32.0f;
		}

		WorldTipBoardPos.y += 32.0f;
		PopTip.Instance.ToPopStarSoulSkillTips(nId, isRight, WorldTipBoardPos, go);
	}
	
	/// <summary>
	/// Left and right step the previewed effect tier by one; SetEffectBtn hides the arrow at each
	/// end. FakeObj must already exist from UpdatePanel.
	/// </summary>
	private void OnLeftBtnClick() {
		EffectCount--;
		SetEffectBtn();
		FakeObj.SetStarSoulEffect(StarSoulId, EffectCount * 6);
	}
	
	private void OnRightBtnClick() {
		EffectCount++;
		SetEffectBtn();
		FakeObj.SetStarSoulEffect(StarSoulId, EffectCount * 6);
	}

	/// <summary>
	/// Only sends the request. The panel changes when ET_TAB_STARSOULUP_LEVEL fires and LevelUp
	/// runs.
	/// </summary>
	private void OnLevelUpBtnClick() {
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSoulFly_Ask m = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSoulFly_Ask();
		m.StarSoulId = StarSoulId;
		Shark.NetworkSystem.Instance.SendMessage(m);
	}

	private void OnDescPanelCloseBtnClick(){
		DescPanel.SetActive(false);
	}

	/// <summary>
	/// Returns the level's ClassName, or null when the row is missing. Null concatenates as empty
	/// text in the callers.
	/// </summary>
	string GetLevel(int level)
	{
		Shark.Tab_StarSoulFlyBase Level_data = Shark.DataInstance<Shark.Tab_StarSoulFlyBase>.Instance.GetDataById(StarSoulId * 10000 + level);
		if(Level_data==null)
		{
			return null;
		}
		return Level_data.ClassName;
	}

	/// <summary>
	/// Level 0 has no combat row of its own, so row 1 is used. The shown value is the row's Attr
	/// times the attribute's power Ratio.
	/// </summary>
	void SetCombat(int level) {
		if(level == 0)
		{
			level+=1;
		}
		Shark.Tab_StarSoulFlyBase uinData = Shark.DataInstance<Shark.Tab_StarSoulFlyBase>.Instance.GetDataById(StarSoulId * 10000 + level);
		if(uinData==null)
		{
			return;
		}
		Shark.Tab_AttrPowerBase data = Shark.DataInstance<Shark.Tab_AttrPowerBase>.Instance.GetDataById(uinData.AttrId);
		if(data==null)
		{
			return;
		}
		m_CombatList.GetComponent<UILabel>().text = (uinData.Attr * data.Ratio).ToString();
	}

	/// <summary>
	/// Fills current and next level text as class name plus level % 6 plus a dictionary suffix.
	/// Example: level 8 shows GetLevel(8) followed by 2.
	/// </summary>
	void SetAttr(int level, bool isLevelUp = false) {
		Shark.Tab_StarSoulFlyBase Level_data = Shark.DataInstance<Shark.Tab_StarSoulFlyBase>.Instance.GetDataById(StarSoulId * 10000 + level);
		if(Level_data == null)
			return;

		// This local is the unit table row, not the player data property.
		Shark.Tab_StarSoulUnitBase StarSoulData = Shark.DataInstance<Shark.Tab_StarSoulUnitBase>.Instance.GetDataById(StarSoulId);

		if(level + 1 >= StarSoulData.MaxFlyLevel)
		{
			// At the top level only the current values remain; the next-level labels and both
			// skill sprites are hidden.
			LevelValue.text = GetLevel(level) + (level%6).ToString() + StrDictionary.GetClientDictionaryString("#{1669310}");
			AttackValue.text = Level_data.Attr.ToString();

			NextLevel.gameObject.SetActive(false);
			NextAttack.gameObject.SetActive(false);
			NowSkillSprite.SetActive(false);
			NextSkillSprite.SetActive(false);

		}
		else
		{
			NextLevel.gameObject.SetActive(true);
			NextAttack.gameObject.SetActive(true);
			NowSkillSprite.SetActive(true);
			NextSkillSprite.SetActive(true);

			int nNextId = level + 1;
			
			Shark.Tab_StarSoulFlyBase Next_data = Shark.DataInstance<Shark.Tab_StarSoulFlyBase>.Instance.GetDataById(StarSoulId * 10000 + nNextId);
			if(Next_data==null)
			{
				return;
			}
			LevelValue.text = 	GetLevel(level) + (level%6).ToString() + StrDictionary.GetClientDictionaryString("#{1669310}");
			NextLevel.text = GetLevel(nNextId) + (nNextId%6).ToString() + StrDictionary.GetClientDictionaryString("#{1669310}");	
			AttackValue.text = Level_data.Attr.ToString();
			NextAttack.text = Next_data.Attr.ToString();
			// Only LevelUp passes isLevelUp, so the highlight effect plays on upgrades and not on
			// ordinary refreshes.
			if(isLevelUp)
			{
				EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_shuxingtisheng_01", NowEffectParent, 0, "BG_UI_SB_shuxingtisheng_01", 1000);
				EffectManager.Instance.CreateEffect("UIEffect/BG_UI_SB_shuxingtisheng_01", NextEffectParent, 0, "BG_UI_SB_shuxingtisheng_01", 1000);
			}
		}
	}

	

	/// <summary>
	/// Builds one grid entry per positive id in FlySkillList, reusing children first. A missing
	/// skill or passive row returns at once, skipping the cleanup of extra children and the
	/// Reposition.
	/// </summary>
	void SetSkill(int level) {
		Shark.Tab_StarSoulUnitBase data = Shark.DataInstance<Shark.Tab_StarSoulUnitBase>.Instance.GetDataById(StarSoulId);
		if (data == null) {
			return;
		}
		
		int setcount = 0;
		for(int i = 0; i < data.FlySkillList.Count; i++)
		{
			int skillId = data.FlySkillList[i];
			if(skillId > 0)
			{
				GameObject obj = null;
				if(setcount < m_SkillGrid.transform.childCount)
				{
					obj = m_SkillGrid.transform.GetChild (setcount).gameObject;
					obj.SetActive (true);
				}
				else
				{
					obj = GameObject.Instantiate(m_Skill, m_SkillGrid.transform) as GameObject;
				}

				// Named by skill id so SetSkillEffect can find it with Find(id).
				obj.name = skillId.ToString();
				setcount++;

				Shark.Tab_StarSoulSkill flyskill = Shark.DataInstance<Shark.Tab_StarSoulSkill>.Instance.GetDataById(skillId);
				if(flyskill == null)
				{
					return;
				}
				Shark.Tab_PassiveSkillBase skillData = Shark.DataInstance<Shark.Tab_PassiveSkillBase>.Instance.GetDataById(flyskill.PassiveSkillId);
				if(skillData == null){
					return;
				}
				
				Transform tran = obj.transform.Find("Icon");
				if(tran != null){
					UIManager.SetSprite(tran.GetComponent<UISprite>(), skillData.Icon);
				}

				tran = obj.transform.Find("Lock");
				if(tran != null){
					// Locked while UnLockLevel exceeds the level. Example: UnLockLevel 12 at level
					// 11 stays locked.
					tran.gameObject.SetActive(flyskill.UnLockLevel > level);
				}
				if (tran.gameObject.active) {
					// Duplicates are skipped, because SetSkill runs on every refresh.
					if (!m_UnLockSkill.Contains (obj.name)) {
						m_UnLockSkill.Add (obj.name);
					}
				}
				tran = obj.transform.Find("Desc");
				if(tran != null){
					tran.gameObject.SetActive(flyskill.UnLockLevel > level);

					UIManager.SetLabel(tran.GetComponent<UILabel>(), GetLevel(flyskill.UnLockLevel) + 
					                   StrDictionary.GetClientDictionaryString("#{1662177}"));
				}
				
				UIEventListener.Get(obj).onClick = OnSkillBtnClick;
			}
		}
		for(int i = setcount; i < m_SkillGrid.transform.childCount; i++)
		{
			m_SkillGrid.GetChild(i).gameObject.SetActive(false);
		}
		m_SkillGrid.Reposition();
	}

	/// <summary>
	/// Sets the button text by whether the current row is a break level. Whether the player can
	/// afford the upgrade is judged by the next row's item and Cost, and the count label shows the
	/// current row's Cost.
	/// </summary>
	private void SetLevelUpBtn() {
		int Level = StarSoulData.GetStarSoulFlyLevel(StarSoulId);
		int nNextId = Level + 1;
		
		Shark.Tab_StarSoulFlyBase CurrentData = Shark.DataInstance<Shark.Tab_StarSoulFlyBase>.Instance.GetDataById(StarSoulId * 10000 + Level);
		if (CurrentData == null) {
			return;
		}
		int ownCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(CurrentData.UseItem);
		string countString = "";
		if (ownCount <= 0) {
			countString = ChatTool.SetTextColor(ColorManager.UINeedGoldColor[1], "0");
		}

		if(!CurrentData.IsBreak){
			LevelUpBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669311}");
		}
		else{
			LevelUpBtn.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669312}");
		}

		// No next row means the maximum is reached: the button and cost area hide and the max
		// marker shows.
		Shark.Tab_StarSoulFlyBase NextData = Shark.DataInstance<Shark.Tab_StarSoulFlyBase>.Instance.GetDataById(StarSoulId * 10000 + nNextId);
		if (NextData == null) {
			LevelUpBtn.gameObject.SetActive(false);
			m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_STAR_MAX].SetActive(true);
			m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_COST_ITEM].transform.parent.gameObject.SetActive(false);
			return;
		}
		if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(NextData.UseItem) < NextData.Cost) {
			countString = ChatTool.SetTextColor(ColorManager.UINeedGoldColor[1], ownCount.ToString());
			m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_STAR_MAX].SetActive(false);
			LevelUpBtn.gameObject.SetActive(true);
			m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_COST_ITEM].transform.parent.gameObject.SetActive(true);
			LevelUpBtn.isEnabled = false;
			LevelUpBtn.transform.Find("RedPoint").gameObject.SetActive(false);
		}
		else {
			countString = ownCount.ToString();
			m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_STAR_MAX].SetActive(false);
			LevelUpBtn.gameObject.SetActive(true);
			m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_COST_ITEM].transform.parent.gameObject.SetActive(true);
			LevelUpBtn.isEnabled = true;
			LevelUpBtn.transform.Find("RedPoint").gameObject.SetActive(true);
		}
		m_CostItem.SetCountLabel(countString + "/" + CurrentData.Cost);
		// For the fallback preview unit, the button stays visible but its collider is switched
		// off.
		if (!isCanLevelUp) {
			BoxCollider bc = LevelUpBtn.GetComponent<BoxCollider> ();
			if (bc) {
				bc.enabled = false;
			}
			LevelUpBtn.transform.Find("RedPoint").gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Runs after an upgrade event and reads the level StarSoulData now reports.
	/// </summary>
	private void LevelUp() {
		int Level = StarSoulData.GetStarSoulFlyLevel(StarSoulId);
		Shark.Tab_StarSoulUnitBase data = Shark.DataInstance<Shark.Tab_StarSoulUnitBase>.Instance.GetDataById(StarSoulId);
		if (data == null)  {
			return;
		}
		
		// With hiding on, a unit that just reached the top leaves the grid. The first active
		// child, or the last if none are active, is then re-activated.
		if(Disappear)
		{
			if(Level + 1 >= data.MaxFlyLevel)
			{
				m_StarGrid.transform.Find(StarSoulId.ToString()).gameObject.SetActive(false);
				m_StarGrid.Reposition();
				m_StarSoulList.ResetPosition();
			}
			int id = 0;
			for (int i = 0; i < m_StarGrid.transform.childCount; i++) {
				id = int.Parse (m_StarGrid.transform.GetChild (i).name);
				if (m_StarGrid.transform.GetChild (i).gameObject.active) {
					break;
				}
			}
			m_StarGrid.transform.Find(id.ToString()).gameObject.SetActive(true);
		}
		
		Shark.Tab_StarSoulFlyBase StarSoulFlyData = Shark.DataInstance<Shark.Tab_StarSoulFlyBase>.Instance.GetDataById(StarSoulId * 10000 + Level);
		if(StarSoulFlyData==null)
		{
			return;
		}
		// Each sixth level starts a new tier: level 12 advances the previewed effect by one and
		// swaps the icon.
		if(Level % 6 == 0)
		{
			OnRightBtnClick();
			m_attrlist.m_lstSprite[0].spriteName = StarSoulFlyData.Icon;
		}
		SetCombat(Level);
		// Runs before SetSkill, so m_UnLockSkill still lists the skills that were locked before
		// this level.
		SetSkillEffect(Level);
		SetAttr(Level, true);
		SetSkill(Level);
		SetStar();
		SetLevelUpBtn();
		UpdateRedPoint();

		EffectManager.Instance.CreateEffect("UIEffect/BG_UI_feishengchenggong_01", m_attrlist.m_lstGameObj[(int)EStarSoulRootChlid.GS_LEVELUP_SUCCESS_EFFECT], 
		                                    0, "BG_UI_feishengchenggong_01", 1000);
	}
	private void ClearAllBtn() {
		for (int i = 0; i < m_StarGrid.transform.childCount; i++)
		{
			Transform tran = m_StarGrid.transform.GetChild(i);
			SetButtonActive(tran, true);
		}
	}
	
	private void SetButtonActive(Transform t, bool bActive) {
		UIButton curBtn = t.GetComponent<UIButton>();
		if (curBtn != null) {
			curBtn.isEnabled = bActive;
		}
	}
	
	/// <summary>
	/// Clears five star markers, then lights level % 6 of them, which is always at most five.
	/// </summary>
	private void SetStar() {
		for(int i = 0; i < 5; i++)
		{
			Star.transform.GetChild(i).GetChild(0).gameObject.SetActive(false);
		}
		int Level = StarSoulData.GetStarSoulFlyLevel(StarSoulId) % 6;
		for(int i = 0; i < Level; i++)
		{
			Star.transform.GetChild(i).GetChild(0).gameObject.SetActive(true);
		}
	}
	/// <summary>
	/// Example: with MaxFlyLevel 30 there are 30 / 6 = 5 tiers. Tier 0 shows only the right arrow,
	/// tier 4 only the left, and tiers between show both. Tier 0 wins when both tests hold.
	/// </summary>
	private void SetEffectBtn()
	{
		Shark.Tab_StarSoulUnitBase data = Shark.DataInstance<Shark.Tab_StarSoulUnitBase>.Instance.GetDataById(StarSoulId);
		if(data == null)
			return;
		if(EffectCount == 0)
		{
			m_attrlist.m_lstUIButton[(int)EStarSoulButtons.GS_LEFT_BTN].gameObject.SetActive(false);
			m_attrlist.m_lstUIButton[(int)EStarSoulButtons.GS_RIGHT_BTN].gameObject.SetActive(true);
		}
		else if(EffectCount + 1  >= data.MaxFlyLevel/6)
		{
			m_attrlist.m_lstUIButton[(int)EStarSoulButtons.GS_LEFT_BTN].gameObject.SetActive(true);
			m_attrlist.m_lstUIButton[(int)EStarSoulButtons.GS_RIGHT_BTN].gameObject.SetActive(false);
		}
		else
		{
			m_attrlist.m_lstUIButton[(int)EStarSoulButtons.GS_LEFT_BTN].gameObject.SetActive(true);
			m_attrlist.m_lstUIButton[(int)EStarSoulButtons.GS_RIGHT_BTN].gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Refreshes every grid entry's red point and level label after an upgrade. A missing fly row
	/// hides that entry and ends the whole pass, so later units stay stale.
	/// </summary>
	private void UpdateRedPoint()
	{
		foreach (var item in Shark.DataInstance<Shark.Tab_StarSoulUnitBase>.Instance.GetData()) {
			int Level =  StarSoulData.GetStarSoulFlyLevel(item.Key); 
			Transform tran = m_StarGrid.transform.Find(item.Key.ToString());
			if(tran != null)
			{
				SetUnitRedPoint(tran, item.Key, Level);

				Transform lv = tran.Find("Level");
				if(lv != null)
				{
					Shark.Tab_StarSoulFlyBase flyData = Shark.DataInstance<Shark.Tab_StarSoulFlyBase>.Instance.GetDataById(item.Key * 10000 + Level);
					if(flyData == null)
					{
						tran.gameObject.SetActive(false);
						return;
					}
					lv.GetComponent<UILabel>().text = flyData.ClassName;
				}
			}
		}
	}


	/// <summary>
	/// Plays the unlock effect on each skill that is now unlocked and was recorded as locked. The
	/// anchor is reparented onto the skill icon before the prefab is cloned under it, and the name
	/// is removed so the effect plays once.
	/// </summary>
	void SetSkillEffect(int level) {
		Shark.Tab_StarSoulUnitBase sounit = Shark.DataInstance<Shark.Tab_StarSoulUnitBase>.Instance.GetDataById(StarSoulId);
		if (sounit == null) {
			return;
		}
		for(int i = 0; i < sounit.FlySkillList.Count; i++)
		{
			Shark.Tab_StarSoulSkill skill = Shark.DataInstance<Shark.Tab_StarSoulSkill>.Instance.GetDataById(sounit.FlySkillList[i]);
			if(skill != null)
			{
				if(skill.UnLockLevel > level)
				{
					continue;
				}

				if(!m_UnLockSkill.Contains(skill.ID.ToString()))
				{
					continue;
				}
				SkillEffectPos.transform.SetParent(m_SkillGrid.transform.Find(skill.ID.ToString()));
				SkillEffectPos.transform.localPosition = Vector3.zero;
				GameObject.Instantiate(SkillEffectPrefab, SkillEffectPos.transform) ;	

				int index = m_UnLockSkill.IndexOf(skill.ID.ToString());
				m_UnLockSkill.RemoveAt(index);

			}
		}
	}
}
