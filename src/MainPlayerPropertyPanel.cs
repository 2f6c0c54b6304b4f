/*
 * Drives the main player's property window: a tabbed panel whose main tab shows combat value,
 * name, level, a sprite from UITool.GetJingJieSprite, an experience bar, base and advanced
 * attributes and a live model preview, and whose other tabs host child panels such as achievements
 * and titles. Awake binds every widget from the attribute list, builds the label caches, registers
 * listeners and then opens the tab recovered from the UI cache. SetActiveContentTab is where one
 * content panel is shown, the others are hidden and the tab number is written back to that cache.
 * Data updates arrive through CEventManager listeners that HandleOnEnable adds and HandleOnDisable
 * removes, driven by the ET_UITransparent and ET_UIOpacity events that carry this root's name. The
 * experience bar is animated by a repeating timer that moves m_curExp toward m_tgtExp in fixed
 * steps.
 */
using Shark;
using ixlavo.hotfix;
using Games.LogicObj;
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Games.FakeObject;
using Games.Animation_Modle;
using System.Text;

public class MainPlayerPropertyPanel : ComponentBase
{

	/// <summary>
	/// Each value's ordinal is a row position. It is the index into m_lstNormalPropertyValueLabel,
	/// into m_basePropertyNameId and the child index under m_normalPropertyContainer, so reordering
	/// members changes which row a value is written to.
	/// </summary>
	public enum eNormalPropIndex
	{

		NP_HpMax,

		NP_Attack,

		NP_Defence,

		NP_Critical,

		NP_Hit,

		NP_Miss
	}

	/// <summary>
	/// Ordinals index m_lstAdvPropertyValueLabel, m_advancePropertyNameId and the children of
	/// m_advanceGridContainer in the same order, so members and prefab rows must stay aligned.
	/// </summary>
	public enum eAdvancedPropIndex
	{

		ADP_AttackSpeed,

		ADP_MoveSpeed,

		ADP_ElemAttack,

		ADP_ElemDefence,

		ADP_DamageIncPercent,

		ADP_PMDamageDecPercent,

		ADP_CritDamInc,

		ADP_CritDamDec
	}

	private GameObject m_mainPlanel;

	private GameObject m_normalPropertyContainer;

	private UISlider m_exp;

	private GameObject m_advanceGridContainer;

	private GameObject m_achvRedPoint;

	private UILabel m_combatPowerLabel;

	private UILabel m_playerNamel;

	private UILabel m_levelLabel;

	private UISprite m_jingJieSprite;

	private GameObject m_titleWarePanel;

	private GameObject m_propertyIntrolPanel;

	private GameObject m_combatEffectPoint;

	private GameObject m_worldLevelInfoPanel;

	private UILabel m_worldLevelLabel;

	private UILabel m_expPercentLabel;

	private UILabel m_worldTips1Label;

	private UILabel m_worldTips2Label;

	private UILabel m_worldTips3Label;

	private GameObject m_titleRedPoint;

	private GameObject m_JuHunRedPoint;

	private GameObject m_LingBaoRedPoint;

	private UISprite m_dianFengIcon;

	private GameObject GodEngineryRedPoint;

	private UIAttributePage RightTabAttributePage;

	private GameObject m_mainPropertyTabPanel;

	private GameObject m_achievementTabPanel;

	private GameObject m_titleTabPanel;

	private GameObject m_GodEngineryPanel;

	private GameObject m_JuHunPanel;

	private GameObject m_LingBaoPanel;

	private UITexture m_TexFakeObj;

	private GameObject RightTabBtns;

	private GameObject m_RedPoint_PeiShi1;

	private GameObject m_RedPoint_PeiShi2;

	private GameObject MainPropertyRedPoint;

	private GameObject m_expBlessBtn;

	private GameObject m_expBlessRedPoint;

	private GameObject m_ShowPropBtn;

	/// <summary>
	/// Created on demand by CreatFakeObject and reused on later calls. Every other use checks it
	/// for null, because it does not exist until the main tab has been shown once.
	/// </summary>
	private FakeObject m_FakeObject;

	/// <summary>
	/// Written only by SetActiveContentTab. SwitchAchievementTab reads it to see which tab is being
	/// left.
	/// </summary>
	private GameDefine_Globe.MainProperUITabType m_currentTabIndex;

	/// <summary>
	/// Makes Init run its body once per instance; later calls return at once.
	/// </summary>
	private bool m_binit;

	private float lastX;

	/// <summary>
	/// String-dictionary ids for the six base-attribute names in eNormalPropIndex order. Adding
	/// PROPERTY_DESC_STR_DICT_ID_STA to an id gives the row's tip text. SetNormalProperties
	/// rewrites slot 1 at run time.
	/// </summary>
	private int[] m_basePropertyNameId;

	/// <summary>
	/// String-dictionary ids for the eight advanced-attribute names in eAdvancedPropIndex order.
	/// They are also offset by PROPERTY_DESC_STR_DICT_ID_STA to look up tip text.
	/// </summary>
	private int[] m_advancePropertyNameId;

	private Tab_RoleBaseAttr m_RoleBaseAttr;

	private PlayerData m_playerDataPool;

	private RoleAttrData m_roleAttrData;

	/// <summary>
	/// Set once the CheckExpUpdate timer has been created, so StartUpdateExp creates at most one
	/// timer.
	/// </summary>
	private bool m_isExpUpdateInvoked;

	/// <summary>
	/// Value the experience bar currently shows. SetExp writes it whenever the bar is not in the
	/// max-level display.
	/// </summary>
	private long m_curExp;

	/// <summary>
	/// Value the bar is animating toward, set by StartUpdateExp.
	/// </summary>
	private long m_tgtExp;

	/// <summary>
	/// Maximum recorded by StartUpdateExp. A change in it while the value is unchanged resets the
	/// animation to start from zero.
	/// </summary>
	private long m_maxExp;

	/// <summary>
	/// Signed amount added to m_curExp on each timer tick. It is never zero after StartUpdateExp.
	/// </summary>
	private long m_detaExp;

	/// <summary>
	/// Fraction of the gap covered per tick. At 0.2 an animation takes about five ticks.
	/// </summary>
	private float EXP_UPDATE_PERCENT;

	/// <summary>
	/// Offset from a name id to its description id in Tab_StrDictionary.
	/// </summary>
	private int PROPERTY_DESC_STR_DICT_ID_STA;

	/// <summary>
	/// Filled by BindPropLabelEvent. UpdateNormalPropertyLine indexes it directly, so a normal-line
	/// update before Init has run fails.
	/// </summary>
	private List<UILabel> m_lstNormalPropertyValueLabel;

	private List<UILabel> m_lstAdvPropertyValueLabel;

	private string EFFECT_NAME_COMBAT;

	/// <summary>
	/// Time.time at which UpdateAnima may next play the preview animation. Starting at 0 lets the
	/// first attempt happen right away.
	/// </summary>
	private float AnimaTime;

	private AnimationLogic AnimaLogic;

	/// <summary>
	/// Set by UpdateBlessingBtn when the blessing function is open. Nothing in this class sets it
	/// back to false, and UpdateBlessingRed checks it before counting anything.
	/// </summary>
	private bool isBlessingOpen;

	/// <summary>
	/// The order of the calls matters. SetAttributes must fill the widget fields before
	/// InitFunctionOpen and Init use them. Init must fill the label lists before Start reaches
	/// SetActiveContentTab and UpdateProperties. HandleOnEnable registers the data listeners before
	/// the first tab is drawn.
	/// </summary>
	public override void Awake()
	{
		this.InitVariables();
		this.SetAttributes();
		this.InitFunctionOpen();
		this.Init();
		this.CheckAndAddComp<JuHunUILogic>(this.m_JuHunPanel, true, null);
		this.HandleOnEnable(base.rootObj.name);
		this.Start();
		// These two listeners stay registered for the panel's lifetime. They toggle the other
		// listeners on and off, and only Dispose removes them.
		CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UITransparent, new MyEventHandler<string>(this.HandleOnEnable));
		CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UIOpacity, new MyEventHandler<string>(this.HandleOnDisable));
	}

	/// <summary>
	/// Gives the main panel and the tab strip their own FunctionOpen component. The listed child
	/// buttons are handed to it before CheckFunctionOpen runs, so it can evaluate them against the
	/// function-open state.
	/// </summary>
	private void InitFunctionOpen()
	{
		FunctionOpen functionOpen = this.CheckAndAddComp<FunctionOpen>(this.m_mainPlanel, true, null);
		functionOpen.m_HideObjList = new List<GameObject>();
		functionOpen.m_HideObjList.Add(this.m_mainPlanel.transform.Find("QiPaoBtn").gameObject);
		functionOpen.m_HideObjList.Add(this.m_mainPlanel.transform.Find("TouXiangKuangBtn").gameObject);
		functionOpen.CheckFunctionOpen();
		FunctionOpen tabFunctionOpen = this.CheckAndAddComp<FunctionOpen>(this.RightTabBtns, true, null);
		tabFunctionOpen.m_HideObjList = new List<GameObject>();
		tabFunctionOpen.m_HideObjList.Add(this.RightTabBtns.transform.Find("GodEngineryTab").gameObject);
		tabFunctionOpen.m_HideObjList.Add(this.RightTabBtns.transform.Find("JuHunTab").gameObject);
		tabFunctionOpen.m_HideObjList.Add(this.RightTabBtns.transform.Find("LingBaoTab").gameObject);
		tabFunctionOpen.CheckFunctionOpen();
	}

	private void InitVariables()
	{
		// Entries line up with eNormalPropIndex: HpMax, Attack, Defence, Critical, Hit, Miss. Slot
		// 1 starts at 1 and may be changed to 2 by SetNormalProperties.
		this.m_basePropertyNameId = new int[]
		{
			0,
			1,
			31,
			7,
			5,
			6
		};
		this.m_advancePropertyNameId = new int[]
		{
			47,
			13,
			60,
			61,
			27,
			45,
			11,
			12
		};
		this.EXP_UPDATE_PERCENT = 0.2f;
		this.PROPERTY_DESC_STR_DICT_ID_STA = 20000;
		this.EFFECT_NAME_COMBAT = "BG_ui_role_zhandouli_01";
		this.AnimaTime = 0f;
		this.AnimaLogic = null;
		this.isBlessingOpen = false;
	}

	/// <summary>
	/// Opens a tab the way a player tap would. The content is shown first, then the tab button's
	/// own click handler runs so the tab strip's selection matches.
	/// </summary>
	private void SwitchTab(GameDefine_Globe.MainProperUITabType type)
	{
		this.SetActiveContentTab(type);
		// Locates the tab button by the enum name. If no button has that name, the tab strip is
		// left as it is.
		Transform tabBtn = this.RightTabBtns.transform.Find(type.ToString());
		GameObject tabObj = (tabBtn != null) ? tabBtn.gameObject : null;
		if (tabObj != null)
		{
			// Invokes the InactiveBtn callback directly rather than raising a real click. Nothing
			// happens if no callback is attached.
			ProUIButton inactiveBtn = tabObj.transform.Find("InactiveBtn").GetComponent<ProUIButton>();
			if (inactiveBtn != null && inactiveBtn.onClickObj != null)
			{
				inactiveBtn.onClickObj(inactiveBtn);
			}
		}
	}

	/// <summary>
	/// Called from Awake rather than by the engine. A positive cached value is read as two decimal
	/// digits: the units digit is the tab and any tens mark that the rename window was open. For
	/// example, 12 selects tab value 2 and reopens the rename window, because 12 / 10 = 1. Zero or
	/// less opens the main tab.
	/// </summary>
	private void Start()
	{
		int cacheUIInfo = UIManager.GetCacheUIInfo();
		if (cacheUIInfo > 0)
		{
			this.SwitchTab((GameDefine_Globe.MainProperUITabType)(cacheUIInfo % 10));
			if (cacheUIInfo / 10 > 0)
			{
				this.OnChangeNameBtnClick();
			}
		}
		else
		{
			this.SetActiveContentTab(GameDefine_Globe.MainProperUITabType.MAIN_PROPERTY_TAB_TYPE);
		}
		// On a first open with the main tab, SetActiveContentTab has just created the preview. On
		// other tabs the object may still be null here.
		if (this.m_FakeObject != null)
		{
			this.m_FakeObject.ShowFakeObj();
		}
	}

	private void FixedUpdate()
	{
		this.UpdateAnima();
	}

	/// <summary>
	/// The preview's animation logic may not be ready right after initFakeObject. Until it is
	/// cached this check runs again on every update. Once found, animation 4 plays and the next
	/// attempt is pushed 15 seconds ahead, so it replays every 15 s while the panel updates.
	/// </summary>
	private void UpdateAnima()
	{
		if (!((double)this.AnimaTime >= (double)Time.time))
		{
			if (this.m_FakeObject != null)
			{
				if (this.AnimaLogic == null && this.m_FakeObject.ObjAnim != null && this.m_FakeObject.ObjAnim.AnimLogic != null)
				{
					this.AnimaLogic = this.m_FakeObject.ObjAnim.AnimLogic;
				}
				if (this.AnimaLogic != null)
				{
					this.m_FakeObject.PlayAnim(4);
					this.AnimaTime = Time.time + 15f;
				}
			}
		}
	}

	/// <summary>
	/// Builds or refreshes the player preview in the active scene's fake-object slot, passing the
	/// wing, star counts and active avatar id from the player data pool. It then points
	/// m_TexFakeObj at the render texture of the FakeObjRoot camera so the model appears inside the
	/// UI.
	/// </summary>
	private void CreatFakeObject()
	{
		if (this.m_FakeObject == null)
		{
			this.m_FakeObject = new FakeObject();
		}
		// The model id is the main player's MenPai times 100 plus 1. MenPai 3 gives model 301.
		int modelId = Singleton<ObjManager>.Instance.MainPlayer.MenPai * 100 + 1;
		this.m_FakeObject.initFakeObject(modelId, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.PERSON_TYPE, -1, GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.WingId, GameManager.gameManager.PlayerDataPool.AttrData.MenPai, GameManager.gameManager.PlayerDataPool.EquipPack.GetEquipStarCount(), GameManager.gameManager.PlayerDataPool.OldStarCount, -1, GameManager.gameManager.PlayerDataPool.ActivityAvatarData.CurActiveActivityAvatarId, EFakeObjActivityAvatarType.ACTIVITY_WING);
		this.m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
	}

	private void ShowFakeObject()
	{
		this.m_FakeObject.ShowFakeObj();
	}

	/// <summary>
	/// Called by the engine or by Dispose. It hides the preview with the true flag, while
	/// HandleOnDisable passes false.
	/// </summary>
	private void OnDestroy()
	{
		if (this.m_FakeObject != null)
		{
			this.m_FakeObject.HideFakeObj(true);
		}
	}

	/// <summary>
	/// Refreshes the whole main tab from the cached RoleAttrData and the main player's base
	/// attributes. UpdateLevel also refreshes the server-level block. This method is called
	/// whenever the main tab is selected and on ET_UI_CENTER_OPT_RESUME_INFO.
	/// </summary>
	public void UpdateProperties()
	{
		this.m_combatPowerLabel.text = this.m_roleAttrData.CombatValue.ToString();
		this.m_playerNamel.text = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName;
		this.UpdateLevel(Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.Level);
		this.UpdateNormalProperties();
		this.UpdateRealmLevel(this.m_playerDataPool.RealmData.BigLevel);
		this.UpdateExp(this.m_roleAttrData.CurExp, this.m_roleAttrData.MaxExp);
		this.UpdateAdvancedProperties();
	}

	/// <summary>
	/// Fills the server-level block. The label shows the server level with a suffix. The percentage
	/// shows the extra experience rate for the player's own level divided by 100 with integer
	/// division, so a rate of 2550 reads 25%.
	/// </summary>
	public void UpdateServerLevel()
	{
		int serverLevel = GameManager.gameManager.PlayerDataPool.ServerLevel;
		int level = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.Level;
		this.m_worldLevelLabel.text = new StringBuilder().Append(serverLevel).Append("级").ToString();
		int extraExpRate = 0;
		// The rate is only fetched when the server level is at least 150 and the player level at
		// least 110. Otherwise it stays 0 and the label reads 0%.
		if (serverLevel >= 150 && level >= 110)
		{
			GameManager.gameManager.PlayerDataPool.GetExtraExpRate(level, ref extraExpRate);
		}
		this.m_expPercentLabel.text = new StringBuilder().Append(extraExpRate / 100).Append("%").ToString();
		this.m_worldTips3Label.gameObject.SetActive(false);
		// Below level 110 the third tip previews the rate the player would get at 110, filled into
		// dictionary string 7021. It stays hidden when that rate is 0 or the player is already 110
		// or higher.
		if (level < 110)
		{
			int extraExpRateAt110 = 0;
			GameManager.gameManager.PlayerDataPool.GetExtraExpRate(110, ref extraExpRateAt110);
			if (extraExpRateAt110 > 0)
			{
				this.m_worldTips3Label.gameObject.SetActive(true);
				UIManager.SetLabel(this.m_worldTips3Label, StrDictionary.GetClientDictionaryString("#{7021}", new object[]
				{
					extraExpRateAt110 / 100
				}));
			}
		}
	}

	/// <summary>
	/// Forwards to SetExp. The maximum passed on is the one read from m_roleAttrData.MaxExp, not
	/// the argument. CheckExpUpdate calls this on each animation step.
	/// </summary>
	public void UpdateExp(long curExp, long maxExp)
	{
		this.SetExp(curExp, this.m_roleAttrData.MaxExp);
	}

	/// <summary>
	/// Timer callback. While the bar is short of its target, it adds m_detaExp, stops at the target
	/// if the step would pass it, and floors the value at 0. The timer is never cancelled here;
	/// once the target is reached each tick does nothing.
	/// </summary>
	private void CheckExpUpdate(object o)
	{
		if (this.m_curExp != this.m_tgtExp)
		{
			long nextExp = this.m_curExp + this.m_detaExp;
			// The overshoot check depends on the step's sign. From 1000 toward 2000 with a step of
			// 200, a tick from 1900 would give 2100 and is clamped to 2000.
			if ((this.m_detaExp > 0L && nextExp > this.m_tgtExp) || (this.m_detaExp < 0L && nextExp < this.m_tgtExp))
			{
				nextExp = this.m_tgtExp;
			}
			if (nextExp < 0L)
			{
				nextExp = 0L;
			}
			this.UpdateExp(nextExp, this.m_maxExp);
		}
	}

	/// <summary>
	/// Listener for ET_START_UPDATE_EXP. It records the new target and maximum and computes a step.
	/// CheckExpUpdate then moves the bar there. A new event during an animation restarts it from
	/// wherever the bar currently is.
	/// </summary>
	private void StartUpdateExp(long curValue, long maxValue)
	{
		if (!this.m_isExpUpdateInvoked)
		{
			this.m_isExpUpdateInvoked = true;
			TimerManager.Inst.CreateTimer(0f, 0.08f, -1, false, "CheckExpUpdate", new Timer.ProcessOnceCallBack(this.CheckExpUpdate), null, null, null);
		}
		this.m_tgtExp = curValue;
		// An unchanged value with a new maximum would leave no gap to animate. Resetting the
		// current value to 0 makes the bar refill from empty toward the target under the new
		// maximum.
		if (this.m_tgtExp == this.m_curExp && this.m_maxExp != maxValue)
		{
			this.m_curExp = 0L;
		}
		this.m_maxExp = maxValue;
		this.m_detaExp = 0L;
		// Each tick advances by 20% of the gap measured when the target was set, not of the
		// remaining gap. Going from 1000 to 2000 steps by 200, so it takes five ticks. A drop
		// (target below current) gives a negative step, clamped at the target by CheckExpUpdate.
		this.m_detaExp = (long)((float)(this.m_tgtExp - this.m_curExp) * this.EXP_UPDATE_PERCENT);
		// Gaps smaller than 5 truncate to a zero step, for example 3 * 0.2 = 0.6 becomes 0.
		// Forcing 1 keeps the animation moving. For a downward gap the positive step makes the
		// overshoot check clamp straight to the target on the next tick.
		if (this.m_detaExp == 0L)
		{
			this.m_detaExp = 1L;
		}
	}

	/// <summary>
	/// Writes the bar fill and its text label, found by the child names Bar and ValueLabel under
	/// the slider.
	/// </summary>
	private void SetExp(long curValue, long maxValue)
	{
		GameObject barObj = this.m_exp.transform.Find("Bar").gameObject;
		UILabel valueLabel = this.m_exp.transform.Find("ValueLabel").GetComponent<UILabel>();
		float barValue = 0f;
		// A maximum of -1 shows a full bar with fixed dictionary text. m_curExp is left unchanged
		// in this case.
		if (maxValue == -1L)
		{
			barValue = 1f;
			valueLabel.text = StrDictionary.GetClientDictionaryString("#{1667022}", new object[0]);
		}
		else
		{
			this.m_curExp = curValue;
			barValue = (float)this.m_curExp / (float)maxValue;
			// 0 / 0 in float gives NaN, so an empty current value with a zero maximum draws an
			// empty bar.
			if (float.IsNaN(barValue))
			{
				barValue = 0f;
			}
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append(Utils.GetHpString(this.m_curExp, true)).Append("/").Append(Utils.GetHpString(maxValue, true));
			valueLabel.text = stringBuilder.ToString();
		}
		this.m_exp.value = barValue;
	}

	private void UpdateRealmLevel(eBigLevel bigLevel)
	{
		this.m_jingJieSprite.spriteName = UITool.GetJingJieSprite((int)bigLevel);
	}

	public void UpdateNormalProperties()
	{
		this.SetNormalProperties();
	}

	public void UpdateAdvancedProperties()
	{
		this.SetAdvancedProperties();
	}

	/// <summary>
	/// Runs once. It caches the player data pool, attribute data and the Tab_RoleBaseAttr row for
	/// the main player, then binds labels and sets the initial red points. It also requests the
	/// achievement list and attaches the combat effect under m_combatEffectPoint with
	/// EFFECT_NAME_COMBAT as its group name.
	/// </summary>
	public void Init()
	{
		bool binit = this.m_binit;
		if (!binit)
		{
			this.m_binit = true;
			this.m_lstNormalPropertyValueLabel = new List<UILabel>();
			this.m_lstAdvPropertyValueLabel = new List<UILabel>();
			this.m_roleAttrData = GameManager.gameManager.PlayerDataPool.AttrData;
			this.m_playerDataPool = GameManager.gameManager.PlayerDataPool;
			this.m_RoleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(Singleton<ObjManager>.GetInstance().MainPlayer.BaseAttr.RoleBaseID);
			// Must run before any property line is updated, because it fills the label lists those
			// updates index.
			this.BindPropLabelEvent();
			this.ShowAchvRedPoint(false);
			this.UpdateGodEngineryRedPoint();
			this.UpdateTitleRedPoint(this.m_playerDataPool.HonorData.IsHasNewTitle());
			this.SetAdvancePropertyNames();
			GameManager.gameManager.PlayerDataPool.HonorData.RequestAchievementList();
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.Append("UIEffect/").Append(this.EFFECT_NAME_COMBAT);
			EffectManager.Instance.CreateEffect(stringBuilder.ToString(), this.m_combatEffectPoint, 0, this.EFFECT_NAME_COMBAT, -1, null);
		}
	}

	/// <summary>
	/// Reads the prefab's AttributeList by position, so each index is tied to the order of objects
	/// in the prefab. Indices 35 to 51 are buttons wired to handlers here, and 43 and 44 both close
	/// the server-level panel. The indices of m_lstGameObj used run from 0 to 53, so the list needs
	/// at least 54 entries.
	/// </summary>
	private void SetAttributes()
	{
		AttributeList attrList = base.GetAttrList();
		this.m_mainPlanel = attrList.m_lstGameObj[0];
		this.m_normalPropertyContainer = attrList.m_lstGameObj[1];
		this.m_exp = attrList.m_lstGameObj[2].GetComponent<UISlider>();
		this.m_advanceGridContainer = attrList.m_lstGameObj[3];
		this.m_achvRedPoint = attrList.m_lstGameObj[4];
		this.m_combatPowerLabel = attrList.m_lstGameObj[5].GetComponent<UILabel>();
		this.m_playerNamel = attrList.m_lstGameObj[6].GetComponent<UILabel>();
		this.m_levelLabel = attrList.m_lstGameObj[7].GetComponent<UILabel>();
		this.m_jingJieSprite = attrList.m_lstGameObj[8].GetComponent<UISprite>();
		this.m_titleWarePanel = attrList.m_lstGameObj[9];
		this.m_propertyIntrolPanel = attrList.m_lstGameObj[10];
		this.m_combatEffectPoint = attrList.m_lstGameObj[11];
		this.m_worldLevelInfoPanel = attrList.m_lstGameObj[12];
		this.m_worldLevelLabel = attrList.m_lstGameObj[13].GetComponent<UILabel>();
		this.m_expPercentLabel = attrList.m_lstGameObj[14].GetComponent<UILabel>();
		this.m_worldTips1Label = attrList.m_lstGameObj[15].GetComponent<UILabel>();
		this.m_worldTips2Label = attrList.m_lstGameObj[16].GetComponent<UILabel>();
		this.m_worldTips3Label = attrList.m_lstGameObj[17].GetComponent<UILabel>();
		this.m_titleRedPoint = attrList.m_lstGameObj[18];
		this.m_JuHunRedPoint = attrList.m_lstGameObj[19];
		this.m_LingBaoRedPoint = attrList.m_lstGameObj[20];
		this.m_dianFengIcon = attrList.m_lstGameObj[21].GetComponent<UISprite>();
		this.GodEngineryRedPoint = attrList.m_lstGameObj[22];
		this.RightTabAttributePage = attrList.m_lstGameObj[23].GetComponent<UIAttributePage>();
		this.m_mainPropertyTabPanel = attrList.m_lstGameObj[24];
		this.m_achievementTabPanel = attrList.m_lstGameObj[25];
		this.m_titleTabPanel = attrList.m_lstGameObj[26];
		this.m_GodEngineryPanel = attrList.m_lstGameObj[27];
		this.m_JuHunPanel = attrList.m_lstGameObj[28];
		this.m_LingBaoPanel = attrList.m_lstGameObj[29];
		this.m_TexFakeObj = attrList.m_lstGameObj[30].GetComponent<UITexture>();
		this.RightTabBtns = attrList.m_lstGameObj[31];
		this.m_RedPoint_PeiShi1 = attrList.m_lstGameObj[32];
		this.m_RedPoint_PeiShi2 = attrList.m_lstGameObj[33];
		this.MainPropertyRedPoint = attrList.m_lstGameObj[34];
		// NGUI EventDelegate lists are appended to. Running SetAttributes twice on the same
		// objects would add each handler again.
		attrList.m_lstGameObj[35].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.CloseBtnOnClick)));
		attrList.m_lstGameObj[36].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.ShowWorldLevelInfoBtnOnClick)));
		this.m_expBlessBtn = attrList.m_lstGameObj[37];
		this.m_expBlessBtn.GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.ShowExpBlessingBtnOnClick)));
		attrList.m_lstGameObj[38].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.ShowIntroBtnOnClick)));
		attrList.m_lstGameObj[39].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.QiPaoBtnOnClick)));
		attrList.m_lstGameObj[40].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.TouXiangKuangBtnOnClick)));
		attrList.m_lstGameObj[41].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnChangeNameBtnClick)));
		attrList.m_lstGameObj[42].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.TitleBtnOnClick)));
		attrList.m_lstGameObj[43].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.WorldLevelInfoCloseBtnOnClick)));
		attrList.m_lstGameObj[44].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.WorldLevelInfoCloseBtnOnClick)));
		attrList.m_lstGameObj[45].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.IntroCloseBtnOnClick)));
		attrList.m_lstGameObj[46].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.SwitchMainPropertyTab)));
		attrList.m_lstGameObj[47].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.SwitchAchievementTab)));
		attrList.m_lstGameObj[48].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.SwitchTitleTab)));
		attrList.m_lstGameObj[49].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.SwitchGodEngineryTag)));
		attrList.m_lstGameObj[50].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.SwitchJuHunTag)));
		attrList.m_lstGameObj[51].GetComponent<ProUIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.SwitchLingBaoTag)));
		this.m_expBlessRedPoint = attrList.m_lstGameObj[52];
		this.m_ShowPropBtn = attrList.m_lstGameObj[53];
		// Ensures the child panel components exist up front. The boolean differs per panel and is
		// passed as given.
		this.CheckAndAddComp<TitleWarePanel>(this.m_titleWarePanel, true, null);
		this.CheckAndAddComp<PropertyIntroPanel>(this.m_propertyIntrolPanel, true, null);
		this.CheckAndAddComp<TitlePanel>(this.m_titleTabPanel, false, null);
		this.CheckAndAddComp<GodEngineryPanel>(this.m_GodEngineryPanel, false, null);
		this.CheckAndAddComp<LingBaoPanel>(this.m_LingBaoPanel, false, null);
	}

	/// <summary>
	/// Caches each row's ValueLabel and renames the row object to its index, so the click handlers
	/// can recover the row with int.Parse on the object name. The containers must have at least 6
	/// and 8 children respectively.
	/// </summary>
	private void BindPropLabelEvent()
	{
		for (int i = 0; i < this.m_basePropertyNameId.Length; i++)
		{
			GameObject normalItem = this.m_normalPropertyContainer.transform.GetChild(i).gameObject;
			this.m_lstNormalPropertyValueLabel.Add(normalItem.transform.Find("ValueLabel").GetComponent<UILabel>());
			normalItem.name = i.ToString();
		}
		for (int j = 0; j < this.m_advancePropertyNameId.Length; j++)
		{
			GameObject advanceItem = this.m_advanceGridContainer.transform.GetChild(j).gameObject;
			this.m_lstAdvPropertyValueLabel.Add(advanceItem.transform.Find("ValueLabel").GetComponent<UILabel>());
			advanceItem.name = j.ToString();
		}
	}

	/// <summary>
	/// Shows the description tip for a base row. Row 2 gives 31 + 20000 = 20031 as the dictionary
	/// id. A missing entry shows nothing. A row whose name is not a number makes int.Parse throw.
	/// </summary>
	private void NormalPropertyLabelOnClick(GameObject vGo)
	{
		if (vGo != null)
		{
			int rowIndex = int.Parse(vGo.name);
			Tab_StrDictionary dataById = DataInstance<Tab_StrDictionary>.Instance.GetDataById(this.m_basePropertyNameId[rowIndex] + this.PROPERTY_DESC_STR_DICT_ID_STA);
			if (dataById != null)
			{
				string strMsg = dataById.StrDictionary;
				this.ShowTips(vGo, strMsg, rowIndex);
			}
		}
	}

	/// <summary>
	/// Places the tip beside the row from the width of its BoxCollider: even rows to the right, odd
	/// rows to the left. With a width of 200, even rows get x = 135 and odd rows x = -340. The
	/// first assignment is replaced in both branches.
	/// </summary>
	private void ShowTips(GameObject vGo, string strMsg, int nIndex)
	{
		int colliderWidth = (int)vGo.transform.GetComponent<BoxCollider>().size.x;
		int x = colliderWidth - 65;
		if (nIndex % 2 == 0)
		{
			x = colliderWidth - 65;
		}
		else
		{
			x = -colliderWidth - 140;
		}
		this.ShowProperDescTips(vGo, strMsg, new Vector3((float)x, 0f, 0f));
	}

	private void AdvancedPropertyLabelOnClick(GameObject vGo)
	{
		if (vGo != null)
		{
			int rowIndex = int.Parse(vGo.name);
			Tab_StrDictionary dataById = DataInstance<Tab_StrDictionary>.Instance.GetDataById(this.m_advancePropertyNameId[rowIndex] + this.PROPERTY_DESC_STR_DICT_ID_STA);
			if (dataById != null)
			{
				string strMsg = dataById.StrDictionary;
				this.ShowTips(vGo, strMsg, rowIndex);
			}
		}
	}

	/// <summary>
	/// Reparents the row to the first UIRoot for the moment of the call. Unity's SetParent keeps
	/// the world position by default, so localPosition is then expressed in root space, which is
	/// the space given to the popup. The original parent is restored afterwards.
	/// </summary>
	private void ShowProperDescTips(GameObject go, string msg, Vector3 offset)
	{
		Transform parent = go.transform.parent.transform;
		UIRoot rootUI = UIRoot.list[0];
		go.transform.SetParent(rootUI.transform);
		PopTip.Instance.ToPopStrMsgTips(msg, go.transform.localPosition + offset, true);
		go.transform.SetParent(parent);
	}

	/// <summary>
	/// Fires ET_MAINPROPERTY_SHADERCHANGE first, so ChangeShader hides the preview texture and
	/// combat effect before UI 16 is closed.
	/// </summary>
	public void Close()
	{
		CEventManager.Instance.FireEvent(EEventType.ET_MAINPROPERTY_SHADERCHANGE);
		UIManager.CloseUI(16, true, false, null, new object[0]);
	}

	public void CloseBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
		this.Close();
	}

	/// <summary>
	/// Reports the main tab's panel, not the whole window. It reads false while another tab is
	/// shown.
	/// </summary>
	public bool IsOnShow
	{
		get
		{
			return this.m_mainPlanel.activeSelf;
		}
	}

	public void UseBtnOnClick()
	{
	}

	/// <summary>
	/// Writes the base-attribute block. The name id for the attack row depends on the role's
	/// AttackType: 1 when it is 0, 2 otherwise. Both branches show PMAttack. Changing slot 1 also
	/// changes which tip NormalPropertyLabelOnClick finds, 20001 or 20002.
	/// </summary>
	private void SetNormalProperties()
	{
		if (this.m_RoleBaseAttr.AttackType == 0)
		{
			this.m_basePropertyNameId[1] = 1;
			this.UpdateNormalPropertyLine(MainPlayerPropertyPanel.eNormalPropIndex.NP_Attack, this.m_roleAttrData.PMAttack);
		}
		else
		{
			this.m_basePropertyNameId[1] = 2;
			this.UpdateNormalPropertyLine(MainPlayerPropertyPanel.eNormalPropIndex.NP_Attack, this.m_roleAttrData.PMAttack);
		}
		// Names are rewritten on each refresh because slot 1 may have changed since the last one.
		for (int i = 0; i < this.m_basePropertyNameId.Length; i++)
		{
			UILabel nameLabel = this.m_normalPropertyContainer.transform.GetChild(i).Find("NameLabel").gameObject.GetComponent<UILabel>();
			nameLabel.text = StrDictionary.GetClientDictionaryString("#{" + this.m_basePropertyNameId[i] + "}", new object[0]);
			this.AdjustLabelXSpace(nameLabel);
		}
		this.UpdateNormalPropertyLine(MainPlayerPropertyPanel.eNormalPropIndex.NP_Defence, this.m_roleAttrData.PMDefence);
		this.UpdateNormalPropertyLine(MainPlayerPropertyPanel.eNormalPropIndex.NP_HpMax, this.m_roleAttrData.MaxHP);
		this.UpdateNormalPropertyLine(MainPlayerPropertyPanel.eNormalPropIndex.NP_Critical, this.m_roleAttrData.Critical);
		this.UpdateNormalPropertyLine(MainPlayerPropertyPanel.eNormalPropIndex.NP_Hit, this.m_roleAttrData.Hit);
		this.UpdateNormalPropertyLine(MainPlayerPropertyPanel.eNormalPropIndex.NP_Miss, this.m_roleAttrData.Miss);
	}

	/// <summary>
	/// Listener for ET_UPDATE_NROMAL_PROPERTYLINE, also used by SetNormalProperties. It maps the
	/// row to an EPropertyType so UIManager.GetAttrValueTxt can format the value.
	/// </summary>
	public void UpdateNormalPropertyLine(MainPlayerPropertyPanel.eNormalPropIndex propertyIndex, long value)
	{
		EPropertyType propertyId = EPropertyType.EPT_Invaild;
		switch (propertyIndex)
		{
		case MainPlayerPropertyPanel.eNormalPropIndex.NP_HpMax:
			propertyId = EPropertyType.EPT_MaxHP;
			break;
		case MainPlayerPropertyPanel.eNormalPropIndex.NP_Attack:
			propertyId = EPropertyType.EPT_PHYATTACK;
			break;
		case MainPlayerPropertyPanel.eNormalPropIndex.NP_Defence:
			propertyId = EPropertyType.EPT_PDEF;
			break;
		case MainPlayerPropertyPanel.eNormalPropIndex.NP_Critical:
			propertyId = EPropertyType.EPT_CRIT;
			break;
		case MainPlayerPropertyPanel.eNormalPropIndex.NP_Hit:
			propertyId = EPropertyType.EPT_HIT;
			break;
		case MainPlayerPropertyPanel.eNormalPropIndex.NP_Miss:
			propertyId = EPropertyType.EPT_MISS;
			break;
		}
		// Indexes the label list without a range check. It relies on BindPropLabelEvent having
		// added one label per enum member.
		this.m_lstNormalPropertyValueLabel[(int)propertyIndex].text = UIManager.GetAttrValueTxt(value, propertyId, 0);
	}

	/// <summary>
	/// Called once from Init. Unlike the base names, the advanced names are not rewritten on later
	/// refreshes.
	/// </summary>
	private void SetAdvancePropertyNames()
	{
		for (int i = 0; i < this.m_advancePropertyNameId.Length; i++)
		{
			UILabel nameLabel = this.m_advanceGridContainer.transform.GetChild(i).Find("NameLabel").gameObject.GetComponent<UILabel>();
			nameLabel.text = StrDictionary.GetClientDictionaryString("#{" + this.m_advancePropertyNameId[i] + "}", new object[0]);
			this.AdjustLabelXSpace(nameLabel);
		}
	}

	/// <summary>
	/// Writes all eight advanced rows from RoleAttrData and the base attributes.
	/// </summary>
	public void SetAdvancedProperties()
	{
		this.UpdateAdvancedPropertyLine(MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_AttackSpeed, (int)this.m_roleAttrData.AttackSpeed);
		// Move speed is scaled by 20 and truncated, so 6.5 is shown from 130.
		this.UpdateAdvancedPropertyLine(MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_MoveSpeed, (int)(this.m_playerDataPool.MainPlayerBaseAttr.MoveSpeed * 20f));
		this.UpdateAdvancedPropertyLine(MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_ElemAttack, this.m_roleAttrData.ElemAttack);
		this.UpdateAdvancedPropertyLine(MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_ElemDefence, this.m_roleAttrData.ElemDefence);
		this.UpdateAdvancedPropertyLine(MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent, this.m_roleAttrData.GetDamageIncPercent());
		this.UpdateAdvancedPropertyLine(MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent, this.m_roleAttrData.GetPMDamageDecPercent());
		this.UpdateAdvancedPropertyLine(MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_CritDamInc, this.m_roleAttrData.CritDamInc);
		this.UpdateAdvancedPropertyLine(MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_CritDamDec, this.m_roleAttrData.CritDamDec);
	}

	/// <summary>
	/// Listener for ET_UPDATE_ADVANCE_PROPERTYLINE. The label write only happens when the index is
	/// inside the cached list, so events that arrive before Init or carry an out-of-range value are
	/// ignored.
	/// </summary>
	public void UpdateAdvancedPropertyLine(MainPlayerPropertyPanel.eAdvancedPropIndex adPropertyIndex, int value)
	{
		EPropertyType propertyId = EPropertyType.EPT_Invaild;
		switch (adPropertyIndex)
		{
		case MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_AttackSpeed:
			propertyId = EPropertyType.EPT_ATTACKSPEED;
			break;
		case MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_CritDamDec:
			propertyId = EPropertyType.EPT_CRITDAMDEC;
			break;
		case MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_CritDamInc:
			propertyId = EPropertyType.EPT_CRITDAMINC;
			break;
		case MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_DamageIncPercent:
			propertyId = EPropertyType.EPT_PMDAMAGEINCPERCENT;
			break;
		case MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_ElemAttack:
			propertyId = EPropertyType.EPT_ELEMATTACK;
			break;
		case MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_ElemDefence:
			propertyId = EPropertyType.EPT_ELEMDEF;
			break;
		case MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_MoveSpeed:
			propertyId = EPropertyType.EPT_MOVESPEEDRATE;
			break;
		case MainPlayerPropertyPanel.eAdvancedPropIndex.ADP_PMDamageDecPercent:
			propertyId = EPropertyType.EPT_PMDAMAGEDECPERCENT;
			break;
		}
		if ((int)adPropertyIndex >= 0 && (int)adPropertyIndex < this.m_lstAdvPropertyValueLabel.Count)
		{
			this.m_lstAdvPropertyValueLabel[(int)adPropertyIndex].text = UIManager.GetAttrValueTxt(value, propertyId, 0);
		}
	}

	/// <summary>
	/// Widens letter spacing for short names so rows line up: 36 for two characters, 10 for three.
	/// Other lengths leave the label's current spacing as it was, including a value set on an
	/// earlier refresh.
	/// </summary>
	private void AdjustLabelXSpace(UILabel vLabel)
	{
		if (vLabel.text.Length == 2)
		{
			vLabel.floatSpacingX = 36f;
		}
		else
		{
			if (vLabel.text.Length == 3)
			{
				vLabel.floatSpacingX = 10f;
			}
		}
	}

	/// <summary>
	/// Shows one content tab and hides the rest. The TitlePanel, LingBaoPanel and GodEngineryPanel
	/// components also get SetRootObjActive, true only for their own tab. A value not listed in the
	/// switch changes only the stored index and plays the sound.
	/// </summary>
	private void SetActiveContentTab(GameDefine_Globe.MainProperUITabType tabIndex)
	{
		this.m_currentTabIndex = tabIndex;
		// Mirrored into HonorData so code outside this panel can read the selected tab.
		GameManager.gameManager.PlayerDataPool.HonorData.MainProperUICurTabIndex = tabIndex;
		switch (tabIndex)
		{
		case GameDefine_Globe.MainProperUITabType.MAIN_PROPERTY_TAB_TYPE:
			// Main tab: refresh the values before showing the panel.
			this.UpdateProperties();
			this.m_mainPlanel.SetActive(true);
			// Order matters here. UpdateBlessingBtn sets isBlessingOpen, which UpdateBlessingRed
			// needs.
			this.UpdateBlessingBtn();
			this.UpdateBlessingRed();
			this.m_achievementTabPanel.SetActive(false);
			this.m_titleTabPanel.SetActive(false);
			this.m_GodEngineryPanel.SetActive(false);
			this.m_JuHunPanel.SetActive(false);
			this.m_LingBaoPanel.SetActive(false);
			this.CheckAndAddComp<TitlePanel>(this.m_titleTabPanel, true, null).SetRootObjActive(false);
			this.CheckAndAddComp<LingBaoPanel>(this.m_LingBaoPanel, true, null).SetRootObjActive(false);
			this.CheckAndAddComp<GodEngineryPanel>(this.m_GodEngineryPanel, true, null).SetRootObjActive(false);
			// The preview is rebuilt on every switch to the main tab. Other tabs leave it as it
			// was.
			this.CreatFakeObject();
			// Tab numbers 0 to 5 are cached here and decoded by Start on the next open.
			UIManager.AddCacheUIInfo(0);
			break;
		case GameDefine_Globe.MainProperUITabType.ACHIEVEMENT_TAB_TYPE:
			this.m_mainPlanel.SetActive(false);
			this.m_achievementTabPanel.SetActive(true);
			this.m_titleTabPanel.SetActive(false);
			this.m_GodEngineryPanel.SetActive(false);
			this.m_JuHunPanel.SetActive(false);
			this.m_LingBaoPanel.SetActive(false);
			this.CheckAndAddComp<TitlePanel>(this.m_titleTabPanel, true, null).SetRootObjActive(false);
			this.CheckAndAddComp<LingBaoPanel>(this.m_LingBaoPanel, true, null).SetRootObjActive(false);
			this.CheckAndAddComp<GodEngineryPanel>(this.m_GodEngineryPanel, true, null).SetRootObjActive(false);
			// The achievement panel is re-initialised on every visit.
			this.CheckAndAddComp<AchievementPanel>(this.m_achievementTabPanel, true, null).Init();
			UIManager.AddCacheUIInfo(1);
			break;
		case GameDefine_Globe.MainProperUITabType.TITLE_TAB_TYPE:
			this.m_mainPlanel.SetActive(false);
			this.m_achievementTabPanel.SetActive(false);
			this.m_titleTabPanel.SetActive(true);
			this.m_GodEngineryPanel.SetActive(false);
			this.m_JuHunPanel.SetActive(false);
			this.m_LingBaoPanel.SetActive(false);
			this.CheckAndAddComp<TitlePanel>(this.m_titleTabPanel, true, null).SetRootObjActive(true);
			// The title panel gets SetRootObjActive, ProcessInit and Init with this panel, in that
			// order.
			this.CheckAndAddComp<TitlePanel>(this.m_titleTabPanel, true, null).ProcessInit(null);
			this.CheckAndAddComp<LingBaoPanel>(this.m_LingBaoPanel, true, null).SetRootObjActive(false);
			this.CheckAndAddComp<GodEngineryPanel>(this.m_GodEngineryPanel, true, null).SetRootObjActive(false);
			this.CheckAndAddComp<TitlePanel>(this.m_titleTabPanel, true, null).Init(this);
			UIManager.AddCacheUIInfo(2);
			break;
		case GameDefine_Globe.MainProperUITabType.GOD_ENGINERY_TAB_TYPE:
			this.m_mainPlanel.SetActive(false);
			this.m_achievementTabPanel.SetActive(false);
			this.m_titleTabPanel.SetActive(false);
			this.m_GodEngineryPanel.SetActive(true);
			this.m_JuHunPanel.SetActive(false);
			this.m_LingBaoPanel.SetActive(false);
			this.CheckAndAddComp<TitlePanel>(this.m_titleTabPanel, true, null).SetRootObjActive(false);
			this.CheckAndAddComp<LingBaoPanel>(this.m_LingBaoPanel, true, null).SetRootObjActive(false);
			this.CheckAndAddComp<GodEngineryPanel>(this.m_GodEngineryPanel, true, null).SetRootObjActive(true);
			this.CheckAndAddComp<GodEngineryPanel>(this.m_GodEngineryPanel, true, null).ProcessInit(null);
			UIManager.AddCacheUIInfo(3);
			break;
		case GameDefine_Globe.MainProperUITabType.JUHUN_TAB_TYPE:
			this.m_mainPlanel.SetActive(false);
			this.m_achievementTabPanel.SetActive(false);
			this.m_titleTabPanel.SetActive(false);
			this.m_GodEngineryPanel.SetActive(false);
			this.m_JuHunPanel.SetActive(true);
			this.m_LingBaoPanel.SetActive(false);
			this.CheckAndAddComp<TitlePanel>(this.m_titleTabPanel, true, null).SetRootObjActive(false);
			this.CheckAndAddComp<LingBaoPanel>(this.m_LingBaoPanel, true, null).SetRootObjActive(false);
			this.CheckAndAddComp<GodEngineryPanel>(this.m_GodEngineryPanel, true, null).SetRootObjActive(false);
			UIManager.AddCacheUIInfo(4);
			break;
		case GameDefine_Globe.MainProperUITabType.LINGBAO_TAB_TYPE:
			this.m_mainPlanel.SetActive(false);
			this.m_achievementTabPanel.SetActive(false);
			this.m_titleTabPanel.SetActive(false);
			this.m_GodEngineryPanel.SetActive(false);
			this.m_JuHunPanel.SetActive(false);
			this.m_LingBaoPanel.SetActive(true);
			this.CheckAndAddComp<TitlePanel>(this.m_titleTabPanel, true, null).SetRootObjActive(false);
			this.CheckAndAddComp<GodEngineryPanel>(this.m_GodEngineryPanel, true, null).SetRootObjActive(false);
			this.CheckAndAddComp<LingBaoPanel>(this.m_LingBaoPanel, true, null).SetRootObjActive(true);
			this.CheckAndAddComp<LingBaoPanel>(this.m_LingBaoPanel, true, null).ProcessInit(null);
			UIManager.AddCacheUIInfo(5);
			break;
		}
		// Plays on every call, including the first tab Start opens.
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
	}

	/// <summary>
	/// The six tab handlers act only when the page now active in RightTabAttributePage has one of
	/// the names GetMainProperUITabType knows. The requested tab is then shown regardless of which
	/// known page that is.
	/// </summary>
	public void SwitchMainPropertyTab()
	{
		string name = this.RightTabAttributePage.curActivePage.gameObject.name;
		if (this.GetMainProperUITabType(name) != GameDefine_Globe.MainProperUITabType.INVALID_TYPE)
		{
			this.SetActiveContentTab(GameDefine_Globe.MainProperUITabType.MAIN_PROPERTY_TAB_TYPE);
		}
	}

	public void SwitchAchievementTab()
	{
		// Leaving the GodEnginery tab for achievements asks the server for the achievement list
		// again before switching.
		if (this.m_currentTabIndex == GameDefine_Globe.MainProperUITabType.GOD_ENGINERY_TAB_TYPE)
		{
			GameManager.gameManager.PlayerDataPool.HonorData.RequestAchievementList();
		}
		string name = this.RightTabAttributePage.curActivePage.gameObject.name;
		if (this.GetMainProperUITabType(name) != GameDefine_Globe.MainProperUITabType.INVALID_TYPE)
		{
			this.SetActiveContentTab(GameDefine_Globe.MainProperUITabType.ACHIEVEMENT_TAB_TYPE);
		}
	}

	public void SwitchTitleTab()
	{
		string name = this.RightTabAttributePage.curActivePage.gameObject.name;
		if (this.GetMainProperUITabType(name) != GameDefine_Globe.MainProperUITabType.INVALID_TYPE)
		{
			this.SetActiveContentTab(GameDefine_Globe.MainProperUITabType.TITLE_TAB_TYPE);
		}
	}

	public void SwitchGodEngineryTag()
	{
		string name = this.RightTabAttributePage.curActivePage.gameObject.name;
		if (this.GetMainProperUITabType(name) != GameDefine_Globe.MainProperUITabType.INVALID_TYPE)
		{
			this.SetActiveContentTab(GameDefine_Globe.MainProperUITabType.GOD_ENGINERY_TAB_TYPE);
		}
	}

	public void SwitchJuHunTag()
	{
		string name = this.RightTabAttributePage.curActivePage.gameObject.name;
		if (this.GetMainProperUITabType(name) != GameDefine_Globe.MainProperUITabType.INVALID_TYPE)
		{
			this.SetActiveContentTab(GameDefine_Globe.MainProperUITabType.JUHUN_TAB_TYPE);
		}
	}

	public void SwitchLingBaoTag()
	{
		string name = this.RightTabAttributePage.curActivePage.gameObject.name;
		if (this.GetMainProperUITabType(name) != GameDefine_Globe.MainProperUITabType.INVALID_TYPE)
		{
			this.SetActiveContentTab(GameDefine_Globe.MainProperUITabType.LINGBAO_TAB_TYPE);
		}
	}

	/// <summary>
	/// Maps a tab object's name to a tab type. Null and unknown names give INVALID_TYPE, which the
	/// Switch handlers treat as 'do nothing'.
	/// </summary>
	private GameDefine_Globe.MainProperUITabType GetMainProperUITabType(string tab_Name)
	{
		if (tab_Name != null)
		{
			if (tab_Name == "MainPropertyTab")
			{
				return GameDefine_Globe.MainProperUITabType.MAIN_PROPERTY_TAB_TYPE;
			}
			if (tab_Name == "AchievementTab")
			{
				return GameDefine_Globe.MainProperUITabType.ACHIEVEMENT_TAB_TYPE;
			}
			if (tab_Name == "TitleTab")
			{
				return GameDefine_Globe.MainProperUITabType.TITLE_TAB_TYPE;
			}
			if (tab_Name == "GodEngineryTab")
			{
				return GameDefine_Globe.MainProperUITabType.GOD_ENGINERY_TAB_TYPE;
			}
			if (tab_Name == "JuHunTab")
			{
				return GameDefine_Globe.MainProperUITabType.GOD_ENGINERY_TAB_TYPE;
			}
			if (tab_Name == "LingBaoTab")
			{
				return GameDefine_Globe.MainProperUITabType.LINGBAO_TAB_TYPE;
			}
		}
		return GameDefine_Globe.MainProperUITabType.INVALID_TYPE;
	}

	/// <summary>
	/// Builds the level text. Above 370 the extra icon is shown and the count restarts, so level
	/// 375 reads 5 with a different prefix. Then it refreshes the server-level block, because the
	/// extra-rate rules there depend on the player level.
	/// </summary>
	private void UpdateLevel(int nLevel)
	{
		StringBuilder stringBuilder = new StringBuilder();
		if (nLevel > 370)
		{
			this.m_dianFengIcon.gameObject.SetActive(true);
			stringBuilder.Append("[00000000]lv.[-]").Append(nLevel - 370);
		}
		else
		{
			this.m_dianFengIcon.gameObject.SetActive(false);
			stringBuilder.Append("lv.").Append(nLevel);
		}
		UIManager.SetLabel(this.m_levelLabel, stringBuilder.ToString());
		this.UpdateServerLevel();
	}

	private void ShowAchvRedPoint(bool isShow)
	{
		this.m_achvRedPoint.SetActive(isShow);
	}

	/// <summary>
	/// Listener for ET_GO_TOACHIEVEMENT. It only records the achievement to show and caches tab 1,
	/// so the achievement tab opens the next time this window opens.
	/// </summary>
	private void SwitchToAchievementPanel(int nAchvId)
	{
		GameManager.gameManager.PlayerDataPool.HonorData.ToShowAchvId = nAchvId;
		UIManager.AddCacheUIInfo(1);
	}

	/// <summary>
	/// Listener for ET_SWITCH_TOACHIEVEMENT. It records the achievement and switches to that tab at
	/// once, through the tab button.
	/// </summary>
	private void SwitchToAchievementPage(int nAchvId)
	{
		GameManager.gameManager.PlayerDataPool.HonorData.ToShowAchvId = nAchvId;
		this.SwitchTab(GameDefine_Globe.MainProperUITabType.ACHIEVEMENT_TAB_TYPE);
	}

	public void VitalityBtnOnClick()
	{
		UIManager.ShowUI(176, null, new object[0]);
	}

	public void OnAvatarBtnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22001, 1f);
		Singleton<FittingManager>.Instance.ShowFittingUI(-1, null);
	}

	/// <summary>
	/// Pops the title ware panel with animation style 1 and re-initialises it on each open.
	/// </summary>
	public void TitleBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		UIAnimationUtil.AddPopUIAnimation(1, this.m_titleWarePanel.gameObject);
		this.CheckAndAddComp<TitleWarePanel>(this.m_titleWarePanel, true, null).Init(null);
	}

	public TitleWarePanel GetTitleWarePanel()
	{
		return this.CheckAndAddComp<TitleWarePanel>(this.m_titleWarePanel, true, null);
	}

	/// <summary>
	/// Turns on the red point if any weapon row allows progress. Either one of its listed items is
	/// held 10 or more times while that weapon's level is under 600, or the level table has a row
	/// whose Exp does not exceed the stored experience. All rows are checked even after a match.
	/// </summary>
	public void UpdateGodEngineryRedPoint()
	{
		bool showRedPoint = false;
		Dictionary<int, Tab_GodWeaponBase> data = DataInstance<Tab_GodWeaponBase>.Instance.GetData();
		if (data != null)
		{
			using (Dictionary<int, Tab_GodWeaponBase>.Enumerator enumerator = data.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Tab_GodWeaponBase value = enumerator.Current.Value;
					for (int i = 0; i < value.ItemIDList.Count; i++)
					{
						// GodEngineryLvl and GodEngineryExp are indexed by ID - 1. Weapon ids are
						// expected to start at 1 and fit those arrays.
						if ((long)GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(value.ItemIDList[i]) >= 10L && GameManager.gameManager.PlayerDataPool.GodEngineryLvl[value.ID - 1] < 600)
						{
							showRedPoint = true;
						}
					}
					// Level rows are keyed as ID * 10000 + level, so weapon 2 at level 35 looks up
					// 20035.
					int levelKey = value.ID * 10000 + GameManager.gameManager.PlayerDataPool.GodEngineryLvl[value.ID - 1];
					Tab_GodWeaponLevel dataById = DataInstance<Tab_GodWeaponLevel>.Instance.GetDataById(levelKey);
					if (dataById != null && (long)dataById.Exp <= GameManager.gameManager.PlayerDataPool.GodEngineryExp[value.ID - 1])
					{
						showRedPoint = true;
					}
				}
			}
		}
		this.GodEngineryRedPoint.SetActive(showRedPoint);
	}

	/// <summary>
	/// Pops the intro panel and re-initialises it on each open.
	/// </summary>
	public void ShowIntroBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		UIAnimationUtil.AddPopUIAnimation(1, this.m_propertyIntrolPanel.gameObject);
		this.CheckAndAddComp<PropertyIntroPanel>(this.m_propertyIntrolPanel, true, null).Init();
	}

	public void ShowExpBlessingBtnOnClick()
	{
		UIManager.ShowUI(423, null, new object[0]);
	}

	/// <summary>
	/// Plays the close tween. The panel is deactivated only when the tween finishes, in
	/// IntroPanelCloseFinished.
	/// </summary>
	public void IntroCloseBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		UIAnimationUtil.CommonCloseUI(this.m_propertyIntrolPanel.gameObject, new EventDelegate.Callback(this.IntroPanelCloseFinished));
	}

	private void IntroPanelCloseFinished()
	{
		this.m_propertyIntrolPanel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Opens the server-level panel with animation style 2 and fills the first two tips from
	/// dictionary strings 7019 and 7020. The third tip is handled by UpdateServerLevel.
	/// </summary>
	public void ShowWorldLevelInfoBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		UIAnimationUtil.AddPopUIAnimation(2, this.m_worldLevelInfoPanel);
		this.m_worldTips1Label.text = StrDictionary.GetClientDictionaryString("#{7019}", new object[0]);
		this.m_worldTips2Label.text = StrDictionary.GetClientDictionaryString("#{7020}", new object[0]);
	}

	/// <summary>
	/// Bound to two buttons. The panel is hidden in OnTweenDisappearOver once the close tween ends.
	/// </summary>
	public void WorldLevelInfoCloseBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		UIAnimationUtil.CommonCloseUI(this.m_worldLevelInfoPanel, new EventDelegate.Callback(this.OnTweenDisappearOver));
	}

	public void OnTweenDisappearOver()
	{
		this.m_worldLevelInfoPanel.SetActive(false);
	}

	private void UpdateTitleRedPoint(bool bShow)
	{
		this.m_titleRedPoint.SetActive(bShow);
	}

	/// <summary>
	/// Runs when the ET_UITransparent event names this panel's root, and once from Awake. It
	/// registers all data listeners, shows the preview if it exists and refreshes the JuHun,
	/// LingBao and PeiShi red points.
	/// </summary>
	private void HandleOnEnable(string str)
	{
		if (base.IsEqualObjName(str))
		{
			CEventManager.Instance.RegisterEvent(EEventType.ET_ON_CHANGE_CATEGORY_LEVEL, new MyEventHandler(this.UpdateServerLevel));
			CEventManager.Instance.RegisterEvent<int>(EEventType.ET_ON_CHANGE_LEVEL, new MyEventHandler<int>(this.UpdateLevel));
			CEventManager.Instance.RegisterEvent<eBigLevel>(EEventType.ET_UPDATE_BIG_REALM_LEVEL, new MyEventHandler<eBigLevel>(this.UpdateRealmLevel));
			CEventManager.Instance.RegisterEvent<bool>(EEventType.ET_UPDATE_ACHV_REDPOINT, new MyEventHandler<bool>(this.ShowAchvRedPoint));
			CEventManager.Instance.RegisterEvent<long, long>(EEventType.ET_START_UPDATE_EXP, new MyEventHandler<long, long>(this.StartUpdateExp));
			CEventManager.Instance.RegisterEvent<MainPlayerPropertyPanel.eNormalPropIndex, long>(EEventType.ET_UPDATE_NROMAL_PROPERTYLINE, new MyEventHandler<MainPlayerPropertyPanel.eNormalPropIndex, long>(this.UpdateNormalPropertyLine));
			CEventManager.Instance.RegisterEvent<MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ET_UPDATE_ADVANCE_PROPERTYLINE, new MyEventHandler<MainPlayerPropertyPanel.eAdvancedPropIndex, int>(this.UpdateAdvancedPropertyLine));
			CEventManager.Instance.RegisterEvent<int>(EEventType.ET_GO_TOACHIEVEMENT, new MyEventHandler<int>(this.SwitchToAchievementPanel));
			CEventManager.Instance.RegisterEvent<int>(EEventType.ET_SWITCH_TOACHIEVEMENT, new MyEventHandler<int>(this.SwitchToAchievementPage));
			CEventManager.Instance.RegisterEvent(EEventType.ET_UPDATE_GOD_ENGINERY_REDPOINT, new MyEventHandler(this.UpdateGodEngineryRedPoint));
			CEventManager.Instance.RegisterEvent<bool>(EEventType.ET_UPDATE_TITLE_REDPOINT, new MyEventHandler<bool>(this.UpdateTitleRedPoint));
			CEventManager.Instance.RegisterEvent(EEventType.ET_REFRESH_JUHUN_RENDPOINT, new MyEventHandler(this.UpdateJuHunPoint));
			CEventManager.Instance.RegisterEvent(EEventType.ET_UI_CENTER_OPT_RESUME_INFO, new MyEventHandler(this.UpdateProperties));
			CEventManager.Instance.RegisterEvent(EEventType.ET_UPDATE_LINGBAO_REDPOINT, new MyEventHandler(this.UpdateLingBaoRedPoint));
			CEventManager.Instance.RegisterEvent(EEventType.ET_UPDATE_BLESSING_RED, new MyEventHandler(this.UpdateBlessingRed));
			if (this.m_FakeObject != null)
			{
				this.m_FakeObject.ShowFakeObj();
			}
			// Removes effects grouped under EFFECT_NAME_COMBAT, the same group name Init uses when
			// it attaches the combat effect.
			EffectManager.Instance.RemoveByGroupName(this.EFFECT_NAME_COMBAT);
			CEventManager.Instance.RegisterEvent(EEventType.ET_MAINPROPERTY_SHADERCHANGE, new MyEventHandler(this.ChangeShader));
			this.UpdateJuHunPoint();
			this.UpdateLingBaoRedPoint();
			this.UpdatePeiShiRedPoint();
		}
	}

	/// <summary>
	/// Mirror of HandleOnEnable for ET_UIOpacity. Each handler is removed by passing a new delegate
	/// to the same method on this instance. C# delegate equality compares target and method, so
	/// these match the ones registered.
	/// </summary>
	private void HandleOnDisable(string str)
	{
		if (base.IsEqualObjName(str))
		{
			CEventManager.Instance.UnRegisterEvent(EEventType.ET_ON_CHANGE_CATEGORY_LEVEL, new MyEventHandler(this.UpdateServerLevel));
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_ON_CHANGE_LEVEL, new MyEventHandler<int>(this.UpdateLevel));
			CEventManager.Instance.UnRegisterEvent<eBigLevel>(EEventType.ET_UPDATE_BIG_REALM_LEVEL, new MyEventHandler<eBigLevel>(this.UpdateRealmLevel));
			CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ET_UPDATE_ACHV_REDPOINT, new MyEventHandler<bool>(this.ShowAchvRedPoint));
			CEventManager.Instance.UnRegisterEvent<long, long>(EEventType.ET_START_UPDATE_EXP, new MyEventHandler<long, long>(this.StartUpdateExp));
			CEventManager.Instance.UnRegisterEvent<MainPlayerPropertyPanel.eNormalPropIndex, long>(EEventType.ET_UPDATE_NROMAL_PROPERTYLINE, new MyEventHandler<MainPlayerPropertyPanel.eNormalPropIndex, long>(this.UpdateNormalPropertyLine));
			CEventManager.Instance.UnRegisterEvent<MainPlayerPropertyPanel.eAdvancedPropIndex, int>(EEventType.ET_UPDATE_ADVANCE_PROPERTYLINE, new MyEventHandler<MainPlayerPropertyPanel.eAdvancedPropIndex, int>(this.UpdateAdvancedPropertyLine));
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_GO_TOACHIEVEMENT, new MyEventHandler<int>(this.SwitchToAchievementPanel));
			CEventManager.Instance.UnRegisterEvent<int>(EEventType.ET_SWITCH_TOACHIEVEMENT, new MyEventHandler<int>(this.SwitchToAchievementPage));
			CEventManager.Instance.UnRegisterEvent(EEventType.ET_UPDATE_GOD_ENGINERY_REDPOINT, new MyEventHandler(this.UpdateGodEngineryRedPoint));
			CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ET_UPDATE_TITLE_REDPOINT, new MyEventHandler<bool>(this.UpdateTitleRedPoint));
			CEventManager.Instance.UnRegisterEvent(EEventType.ET_REFRESH_JUHUN_RENDPOINT, new MyEventHandler(this.UpdateJuHunPoint));
			CEventManager.Instance.UnRegisterEvent(EEventType.ET_UI_CENTER_OPT_RESUME_INFO, new MyEventHandler(this.UpdateProperties));
			CEventManager.Instance.UnRegisterEvent(EEventType.ET_UPDATE_LINGBAO_REDPOINT, new MyEventHandler(this.UpdateLingBaoRedPoint));
			CEventManager.Instance.UnRegisterEvent(EEventType.ET_UPDATE_BLESSING_RED, new MyEventHandler(this.UpdateBlessingRed));
			// Removes the experience timer by name if StartUpdateExp created it.
			// m_isExpUpdateInvoked itself is not cleared here.
			bool isExpUpdateInvoked = this.m_isExpUpdateInvoked;
			if (isExpUpdateInvoked)
			{
				base.RemoveTimer("CheckExpUpdate");
			}
			if (this.m_FakeObject != null)
			{
				this.m_FakeObject.HideFakeObj(false);
			}
			CEventManager.Instance.UnRegisterEvent(EEventType.ET_MAINPROPERTY_SHADERCHANGE, new MyEventHandler(this.ChangeShader));
			// Also drops several effect groups by fixed name that this class never creates.
			EffectManager.Instance.RemoveByGroupName("BG_UI_lingqu_list_01");
			EffectManager.Instance.RemoveByGroupName("BG_UI_VIP_01");
			EffectManager.Instance.RemoveByGroupName("BG_UI_VIP_02");
			EffectManager.Instance.RemoveByGroupName("BG_UI_VIP_03");
			EffectManager.Instance.RemoveByGroupName("BG_UI_VIP_04");
			EffectManager.Instance.RemoveByGroupName("BG_UI_VIP_05");
		}
	}

	/// <summary>
	/// Listener for ET_MAINPROPERTY_SHADERCHANGE, fired by Close. Despite the event's name it only
	/// deactivates the preview texture and the combat effect anchor, each if present.
	/// </summary>
	private void ChangeShader()
	{
		if (this.m_TexFakeObj != null)
		{
			this.m_TexFakeObj.gameObject.SetActive(false);
		}
		if (this.m_combatEffectPoint != null)
		{
			this.m_combatEffectPoint.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// The JuHun and LingBao tab dots simply mirror flags computed in their data classes.
	/// </summary>
	private void UpdateJuHunPoint()
	{
		this.m_JuHunRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.JuHunData.CanShowRedPoint());
	}

	private void UpdateLingBaoRedPoint()
	{
		this.m_LingBaoRedPoint.SetActive(GameManager.gameManager.PlayerDataPool.LingBaoData.CanShowLingBaoTabRedPoint());
	}

	/// <summary>
	/// Caches 10, the tens digit that Start reads as 'reopen the rename window'.
	/// </summary>
	public void OnChangeNameBtnClick()
	{
		UIManager.ShowUI(351, null, new object[0]);
		UIManager.AddCacheUIInfo(10);
	}

	/// <summary>
	/// Checks the function-open bit flag 191. When it is set the blessing button is shown and the
	/// show-property button moves to x = 310 beside it. Otherwise the blessing button is hidden and
	/// the other button sits at x = 230.
	/// </summary>
	private void UpdateBlessingBtn()
	{
		bool bitFlag = BitOperator.GetBitFlag(GameManager.gameManager.PlayerDataPool.FunctionOpen, 191);
		if (bitFlag)
		{
			this.m_expBlessBtn.SetActive(true);
			this.m_expBlessBtn.transform.localPosition = new Vector3(160f, -222f, 0f);
			this.m_ShowPropBtn.transform.localPosition = new Vector3(310f, -222f, 0f);
			this.isBlessingOpen = true;
		}
		else
		{
			this.m_expBlessBtn.SetActive(false);
			this.m_ShowPropBtn.transform.localPosition = new Vector3(230f, -222f, 0f);
		}
	}

	/// <summary>
	/// Works out the blessing red point. It counts only after UpdateBlessingBtn has marked the
	/// function open.
	/// </summary>
	private void UpdateBlessingRed()
	{
		bool showRedPoint = false;
		if (this.isBlessingOpen)
		{
			Tab_LevelSealAttr dataById = DataInstance<Tab_LevelSealAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.BlessingLevel);
			// With no Tab_LevelSealAttr row for the current blessing level, it returns before
			// touching either red point, so both keep their previous state.
			if (dataById == null)
			{
				return;
			}
			int itemId = 103000710;
			// Checks three consecutive item ids starting at 103000710. Holding any of them marks
			// the point.
			for (int i = 0; i < 3; i++)
			{
				if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(itemId) > 0)
				{
					this.m_expBlessRedPoint.transform.localScale = Vector3.one;
					showRedPoint = true;
				}
				itemId++;
			}
			if (GameManager.gameManager.PlayerDataPool.BlessingExp + GameManager.gameManager.PlayerDataPool.curBlessingExp >= dataById.Exp)
			{
				this.m_expBlessRedPoint.transform.localScale = Vector3.one;
				showRedPoint = true;
			}
		}
		// A blessing level of 1000 or more turns the point off even when the item or experience
		// checks matched.
		if (GameManager.gameManager.PlayerDataPool.BlessingLevel >= 1000)
		{
			showRedPoint = false;
		}
		// The blessing dot is hidden by scaling it to zero rather than deactivating it, while the
		// tab-level MainPropertyRedPoint uses SetActive.
		if (!showRedPoint)
		{
			this.m_expBlessRedPoint.transform.localScale = Vector3.zero;
		}
		this.MainPropertyRedPoint.SetActive(showRedPoint);
	}

	/// <summary>
	/// Opens UI 427 and, in its callback, fires ET_PEISHI_SELECTPAGE so it opens on the head page.
	/// QiPaoBtnOnClick does the same for the chat-frame page.
	/// </summary>
	public void TouXiangKuangBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		UIManager.ShowUI(427, delegate(bool bSync, object[] vParam)
		{
			CEventManager.Instance.FireEvent<EPeiShiType>(EEventType.ET_PEISHI_SELECTPAGE, EPeiShiType.EPST_HEAD);
		}, new object[0]);
		// Clears the shared GameManager.PeiShiOpRedPoint flag. The assignment yields false, which
		// hides this button's dot. The other PeiShi dot stays on until UpdatePeiShiRedPoint runs
		// again.
		this.m_RedPoint_PeiShi2.SetActive(GameManager.PeiShiOpRedPoint = false);
	}

	public void QiPaoBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		UIManager.ShowUI(427, delegate(bool bSync, object[] vParam)
		{
			CEventManager.Instance.FireEvent<EPeiShiType>(EEventType.ET_PEISHI_SELECTPAGE, EPeiShiType.EPST_CHATKUANG);
		}, new object[0]);
		this.m_RedPoint_PeiShi1.SetActive(GameManager.PeiShiOpRedPoint = false);
	}

	/// <summary>
	/// Both PeiShi dots follow the one shared flag.
	/// </summary>
	public void UpdatePeiShiRedPoint()
	{
		this.m_RedPoint_PeiShi1.gameObject.SetActive(GameManager.PeiShiOpRedPoint);
		this.m_RedPoint_PeiShi2.gameObject.SetActive(GameManager.PeiShiOpRedPoint);
	}

	/// <summary>
	/// Called by the ComponentBase host each update. It runs the animation timer check through
	/// FixedUpdate and then advances the preview.
	/// </summary>
	public override void Update()
	{
		this.FixedUpdate();
		if (this.m_FakeObject != null)
		{
			this.m_FakeObject.Update();
		}
	}

	/// <summary>
	/// Hides the preview and calls HandleOnDisable with its own root name so every data listener
	/// and the timer are removed. It then drops the cached widget references and finally removes
	/// the two listeners Awake registered.
	/// </summary>
	public override void Dispose()
	{
		this.OnDestroy();
		this.HandleOnDisable(base.rootObj.name);
		this.m_basePropertyNameId = null;
		this.m_advancePropertyNameId = null;
		AttributeList attrList = base.GetAttrList();
		this.m_mainPlanel = null;
		this.m_normalPropertyContainer = null;
		this.m_exp = null;
		this.m_advanceGridContainer = null;
		this.m_achvRedPoint = null;
		this.m_combatPowerLabel = null;
		this.m_playerNamel = null;
		this.m_levelLabel = null;
		this.m_jingJieSprite = null;
		this.m_titleWarePanel = null;
		this.m_propertyIntrolPanel = null;
		this.m_combatEffectPoint = null;
		this.m_worldLevelInfoPanel = null;
		this.m_worldLevelLabel = null;
		this.m_expPercentLabel = null;
		this.m_worldTips1Label = null;
		this.m_worldTips2Label = null;
		this.m_worldTips3Label = null;
		this.m_titleRedPoint = null;
		this.m_JuHunRedPoint = null;
		this.m_LingBaoRedPoint = null;
		this.m_dianFengIcon = null;
		this.GodEngineryRedPoint = null;
		this.RightTabAttributePage = null;
		this.m_mainPropertyTabPanel = null;
		this.m_achievementTabPanel = null;
		this.m_titleTabPanel = null;
		this.m_GodEngineryPanel = null;
		this.m_JuHunPanel = null;
		this.m_LingBaoPanel = null;
		this.m_TexFakeObj = null;
		this.RightTabBtns = null;
		this.m_RedPoint_PeiShi1 = null;
		this.m_RedPoint_PeiShi2 = null;
		this.MainPropertyRedPoint = null;
		this.m_expBlessRedPoint = null;
		this.m_ShowPropBtn = null;
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UITransparent, new MyEventHandler<string>(this.HandleOnEnable));
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UIOpacity, new MyEventHandler<string>(this.HandleOnDisable));
	}
}
