/*
 * Fills and refreshes the player's info panel: name, level, combat power, HP bar, VIP level and
 * countdown, head icon and ornament, job-name sprite and PK button. Awake binds widgets from the
 * attribute list, then calls OnEnable, which paints level, HP and combat power and subscribes
 * handlers to game events, then calls Start, which paints the rest and spawns effect copies.
 * Dispose unsubscribes through OnDisable and drops the widget references. Each frame, Update
 * redraws HP and runs the VIP expiry and countdown logic against server time. The event handlers
 * repaint single widgets as the player's data changes.
 */
using UnityEngine;
using Games.Item;
using Games.LogicObj;
using ixlavo.hotfix;

public class PlayerInfoBoardLogic : ComponentBase
{
	private GameObject m_BackGroundSprite;

	private UILabel m_LevelLabel;

	private UILabel m_labelCombatPower;

	private UILabel m_NameLabel;

	private UILabel m_CurAndMaxHP;

	private UILabel m_HPPercent;

	private UISprite m_HeadIcon;

	private UILabel m_VipLabel;

	private GameObject m_RedPoint;

	private UISprite m_HpIcon;

	private GameObject m_PvpBtn;

	private GameObject m_CombatEffectRoot;

	private GameObject m_CombatEffect;

	private GameObject m_NoOpenVip;

	private GameObject m_VipTimeInfo;

	private GameObject m_VipEffectRoot;

	private GameObject m_VipEffect;

	private UISprite m_NameSpirte;

	private UISprite m_DianFengLvl;

	private TweenText m_TweenText;

	private GameObject m_SealEffect;

	private UISprite m_HeadPeiShi;

	private GameObject m_ImpactUI;

	private GameObject m_PVPPanel;

	/// <summary>
	/// Widgets come from fixed slots 0 to 23 of the AttributeList on rootObj, so reordering that
	/// list breaks the binding. Buttons 0 to 3 route to combat power, level seal, VIP and identity,
	/// in that order.
	/// </summary>
	private void InitInspector()
	{
		AttributeList attrList = this.rootObj.GetComponent<AttributeList>();
		System.Collections.Generic.List<GameObject> lstGameObj = attrList.m_lstGameObj;
		System.Collections.Generic.List<UIButton> lstButton = attrList.m_lstUIButton;
		this.m_BackGroundSprite = lstGameObj[0];
		this.m_LevelLabel = lstGameObj[1].GetComponent<UILabel>();
		this.m_labelCombatPower = lstGameObj[2].GetComponent<UILabel>();
		this.m_NameLabel = lstGameObj[3].GetComponent<UILabel>();
		this.m_CurAndMaxHP = lstGameObj[4].GetComponent<UILabel>();
		this.m_HPPercent = lstGameObj[5].GetComponent<UILabel>();
		this.m_HeadIcon = lstGameObj[6].GetComponent<UISprite>();
		this.m_VipLabel = lstGameObj[7].GetComponent<UILabel>();
		this.m_RedPoint = lstGameObj[8];
		this.m_HpIcon = lstGameObj[9].GetComponent<UISprite>();
		this.m_PvpBtn = lstGameObj[10];
		this.m_CombatEffectRoot = lstGameObj[11];
		this.m_CombatEffect = lstGameObj[12];
		this.m_NoOpenVip = lstGameObj[13];
		this.m_VipTimeInfo = lstGameObj[14];
		this.m_VipEffectRoot = lstGameObj[15];
		this.m_VipEffect = lstGameObj[16];
		this.m_NameSpirte = lstGameObj[17].GetComponent<UISprite>();
		this.m_DianFengLvl = lstGameObj[18].GetComponent<UISprite>();
		this.m_TweenText = lstGameObj[19].GetComponent<TweenText>();
		this.m_SealEffect = lstGameObj[20];
		this.CheckAndAddComp<ZhuanEffect>(this.m_SealEffect, true, null);
		this.m_HeadPeiShi = lstGameObj[21].GetComponent<UISprite>();
		this.m_ImpactUI = lstGameObj[22];
		this.m_PVPPanel = lstGameObj[23];
		lstButton[0].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.CombatPowetBtnOnClick)));
		lstButton[1].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnLevelSealBtnClick)));
		lstButton[2].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.VipBtnOnClick)));
		lstButton[3].onClick.Add(new EventDelegate(new EventDelegate.Callback(this.OnClick)));
		this.CheckAndAddComp<ImpactUILogic>(this.m_ImpactUI, true, null);
		this.CheckAndAddComp<PvpModelUILogic>(this.m_PVPPanel, true, null);
	}

	/// <summary>
	/// InitInspector has to run first because OnEnable and Start write to the widgets it binds.
	/// Here OnEnable and Start are called by hand, in this order.
	/// </summary>
	public override void Awake()
	{
		this.InitInspector();
		this.OnEnable();
		this.Start();
	}

	/// <summary>
	/// Unsubscribes before nulling the fields, so no event handler runs against the cleared
	/// widgets.
	/// </summary>
	public override void Dispose()
	{
		this.OnDisable();
		this.m_BackGroundSprite = null;
		this.m_LevelLabel = null;
		this.m_labelCombatPower = null;
		this.m_NameLabel = null;
		this.m_CurAndMaxHP = null;
		this.m_HPPercent = null;
		this.m_HeadIcon = null;
		this.m_VipLabel = null;
		this.m_RedPoint = null;
		this.m_HpIcon = null;
		this.m_PvpBtn = null;
		this.m_CombatEffectRoot = null;
		this.m_CombatEffect = null;
		this.m_NoOpenVip = null;
		this.m_VipTimeInfo = null;
		this.m_VipEffectRoot = null;
		this.m_VipEffect = null;
		this.m_NameSpirte = null;
		this.m_DianFengLvl = null;
		this.m_TweenText = null;
		this.m_SealEffect = null;
		this.m_HeadPeiShi = null;
		this.m_ImpactUI = null;
		this.m_PVPPanel = null;
	}

	private void Start()
	{
		this.m_NameLabel.text = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName;
		// Levels above 370 show as an offset with the DianFengLvl_00 badge: level 375 shows "5".
		// Level 370 or lower shows as is with DianFengLvl_01.
		int curDianFengLvl = 370;
		if (GameManager.gameManager.PlayerDataPool.AttrData.Level > curDianFengLvl)
		{
			this.m_LevelLabel.text = (GameManager.gameManager.PlayerDataPool.AttrData.Level - curDianFengLvl).ToString();
			this.m_DianFengLvl.spriteName = "DianFengLvl_00";
		}
		else
		{
			this.m_LevelLabel.text = GameManager.gameManager.PlayerDataPool.AttrData.Level.ToString();
			this.m_DianFengLvl.spriteName = "DianFengLvl_01";
		}
		this.m_labelCombatPower.text = GameManager.gameManager.PlayerDataPool.AttrData.CombatValue.ToString();
		this.SetVipLvl();
		this.SetHeadIcon();
		this.SetChangJobName();
		// Spawns a copy of the combat effect template under its root and forces the copy active in
		// case the template was inactive. The VIP effect copy below is not forced on.
		GameObject go = NGUITools.AddChild(this.m_CombatEffectRoot, this.m_CombatEffect, true);
		if (!go.activeSelf)
		{
			go.SetActive(true);
		}
		NGUITools.AddChild(this.m_VipEffectRoot, this.m_VipEffect, true);
		this.SetHeadPieShi();
	}

	/// <summary>
	/// Runs every frame. The HP redraw is guarded on the data pool, but the VIP code below reads
	/// the pool without that check.
	/// </summary>
	public override void Update()
	{
		if (GameManager.gameManager.PlayerDataPool != null)
		{
			this.UpdateBoold();
		}
		if (this.m_VipTimeInfo.activeSelf)
		{
			// VipTime is compared against CurServerTime / 1000, and the countdown below treats
			// their difference as seconds.
			if (GameManager.gameManager.PlayerDataPool.VipTime < ServerTimeHelper.CurServerTime / 1000L)
			{
				this.m_VipTimeInfo.SetActive(false);
			}
			// Hides the countdown once VIP has expired or more than 30 minutes remain: 1900
			// seconds gives 1900 / 60 = 31, which is over 30.
			if ((GameManager.gameManager.PlayerDataPool.VipTime - ServerTimeHelper.CurServerTime / 1000L) / 60L > 30L)
			{
				this.m_VipTimeInfo.SetActive(false);
			}
			this.SetVipLvl();
			// Formats the remaining time as minutes and seconds: 125 seconds left gives "02:05".
			this.m_VipTimeInfo.transform.Find("TimeLabel").GetComponent<UILabel>().text = ((GameManager.gameManager.PlayerDataPool.VipTime - ServerTimeHelper.CurServerTime / 1000L) / 60L).ToString("00") + ":" + ((GameManager.gameManager.PlayerDataPool.VipTime - ServerTimeHelper.CurServerTime / 1000L) % 60L).ToString("00");
		}
		// Once expired, VipLvl is forced to 0 and redrawn every frame. CheckVIPExpires runs only
		// when VipTime is non-zero, OldVipLvl is non-zero and the EMFI_HasCalcedVIP mission flag
		// is set.
		if (GameManager.gameManager.PlayerDataPool.VipTime < ServerTimeHelper.CurServerTime / 1000L)
		{
			GameManager.gameManager.PlayerDataPool.VipLvl = 0;
			this.SetVipLvl();
			if (GameManager.gameManager.PlayerDataPool.VipTime != 0L && GameManager.gameManager.PlayerDataPool.OldVipLvl != 0)
			{
				if (GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(Shark.EMissionFlagId.EMFI_HasCalcedVIP))
				{
					GameManager.gameManager.FuncEventManager.CheckVIPExpires(true);
				}
			}
		}
		else if ((GameManager.gameManager.PlayerDataPool.VipTime - ServerTimeHelper.CurServerTime / 1000L) / 60L <= 30L)
		{
			// 30 minutes or less remain, for example 1800 seconds giving 30, so the countdown is
			// shown and the block above updates it from the next frame on.
			this.m_VipTimeInfo.SetActive(true);
		}
	}

	/// <summary>
	/// Painting is skipped when no data pool exists yet, but the subscriptions always happen.
	/// EquipPKModel hides the PK button and CancelPKModel shows it.
	/// </summary>
	private void OnEnable()
	{
		if (GameManager.gameManager.PlayerDataPool != null)
		{
			this.UpdateLevelLabel();
			this.UpdateBoold();
			this.UpdateCombatPower(GameManager.gameManager.PlayerDataPool.AttrData.CombatValue);
		}
		CEventManager.Instance.RegisterEvent(EEventType.OnHpChange, new MyEventHandler(this.UpdateBoold));
		CEventManager.Instance.RegisterEvent(EEventType.OnLevelChange, new MyEventHandler(this.UpdateLevelLabel));
		CEventManager.Instance.RegisterEvent<long, long>(EEventType.OnCombatChange, new MyEventHandler<long, long>(this.SetCombatPower));
		CEventManager.Instance.RegisterEvent(EEventType.UpVipLvl, new MyEventHandler(this.SetVipLvl));
		CEventManager.Instance.RegisterEvent(EEventType.EquipPKModel, new MyEventHandler(this.CancelPKModel));
		CEventManager.Instance.RegisterEvent(EEventType.CancelPKModel, new MyEventHandler(this.ShowPKModel));
		CEventManager.Instance.RegisterEvent<bool>(EEventType.OnUIEvent_SetMenuEffect, new MyEventHandler<bool>(this.ControlEffect));
		CEventManager.Instance.RegisterEvent(EEventType.OnLoadPkUI, new MyEventHandler(this.ShowVipTimeInfo));
		CEventManager.Instance.RegisterEvent<bool>(EEventType.AutoSetAnalyzeBtnState, new MyEventHandler<bool>(this.SetAnalyzeBtnState));
		CEventManager.Instance.RegisterEvent(EEventType.ChangeJobLevelChange, new MyEventHandler(this.SetChangJobName));
		CEventManager.Instance.RegisterEvent(EEventType.On_Buff_Flag_Update, new MyEventHandler(this.SetHeadPieShi));
		CEventManager.Instance.RegisterEvent(EEventType.UpdateSealState, new MyEventHandler(this.SetSealEffect));
	}

	/// <summary>
	/// Mirrors every subscription made in OnEnable. A subscription added there needs a matching
	/// line here.
	/// </summary>
	private void OnDisable()
	{
		CEventManager.Instance.UnRegisterEvent(EEventType.OnHpChange, new MyEventHandler(this.UpdateBoold));
		CEventManager.Instance.UnRegisterEvent<long, long>(EEventType.OnCombatChange, new MyEventHandler<long, long>(this.SetCombatPower));
		CEventManager.Instance.UnRegisterEvent(EEventType.OnLevelChange, new MyEventHandler(this.UpdateLevelLabel));
		CEventManager.Instance.UnRegisterEvent(EEventType.UpVipLvl, new MyEventHandler(this.SetVipLvl));
		CEventManager.Instance.UnRegisterEvent(EEventType.CancelPKModel, new MyEventHandler(this.ShowPKModel));
		CEventManager.Instance.UnRegisterEvent(EEventType.EquipPKModel, new MyEventHandler(this.CancelPKModel));
		CEventManager.Instance.UnRegisterEvent<bool>(EEventType.OnUIEvent_SetMenuEffect, new MyEventHandler<bool>(this.ControlEffect));
		CEventManager.Instance.UnRegisterEvent(EEventType.OnLoadPkUI, new MyEventHandler(this.ShowVipTimeInfo));
		CEventManager.Instance.UnRegisterEvent<bool>(EEventType.AutoSetAnalyzeBtnState, new MyEventHandler<bool>(this.SetAnalyzeBtnState));
		CEventManager.Instance.UnRegisterEvent(EEventType.ChangeJobLevelChange, new MyEventHandler(this.SetChangJobName));
		CEventManager.Instance.UnRegisterEvent(EEventType.On_Buff_Flag_Update, new MyEventHandler(this.SetHeadPieShi));
		CEventManager.Instance.UnRegisterEvent(EEventType.UpdateSealState, new MyEventHandler(this.SetSealEffect));
	}

	private void ShowVipTimeInfo()
	{
		this.m_VipTimeInfo.SetActive(true);
	}

	/// <summary>
	/// Visibility depends only on whether OtherRedPointList has entries; the argument is replaced
	/// before use. SetActive is called only when the state actually changes.
	/// </summary>
	private void ShowTotalRedPoint(bool isShow)
	{
		isShow = (GameManager.gameManager.UpAndRedPointManager.OtherRedPointList.Count > 0);
		if (isShow)
		{
			if (!this.m_RedPoint.activeSelf)
			{
				this.m_RedPoint.SetActive(true);
			}
		}
		else if (this.m_RedPoint.activeSelf)
		{
			this.m_RedPoint.SetActive(false);
		}
	}

	/// <summary>
	/// The "not opened" marker shows whenever VipLvl is 0 or below.
	/// </summary>
	private void SetVipLvl()
	{
		this.m_VipLabel.text = GameManager.gameManager.PlayerDataPool.VipLvl.ToString();
		if (GameManager.gameManager.PlayerDataPool.VipLvl > 0)
		{
			this.m_NoOpenVip.SetActive(false);
		}
		else
		{
			this.m_NoOpenVip.SetActive(true);
		}
	}

	/// <summary>
	/// Restarts the text tween from the old value to the new total: old 1000 plus 250 tweens from
	/// 1000 to 1250.
	/// </summary>
	private void SetCombatPower(long nOld, long nAdd)
	{
		this.m_TweenText.ResetToBeginning();
		this.m_TweenText.from = nOld;
		this.m_TweenText.to = nOld + nAdd;
		this.m_TweenText.PlayForward();
	}

	private void UpdateCombatPowerAnimation(int nNowValue)
	{
		this.m_labelCombatPower.text = nNowValue.ToString();
	}

	private void UpdateCombatPower(long nCombat)
	{
		this.m_labelCombatPower.text = nCombat.ToString();
	}

	/// <summary>
	/// The fill is updated only when maxHp is non-zero, which avoids dividing by zero. Any positive
	/// ratio below 0.01 is raised to 0.01 so the bar never looks empty while HP remains: 5 of 1000
	/// gives 0.005, shown as 0.01. A zero or negative ratio gives an empty bar.
	/// </summary>
	private void UpdateBoold()
	{
		long curHp = GameManager.gameManager.PlayerDataPool.AttrData.CurHp;
		long maxHp = GameManager.gameManager.PlayerDataPool.AttrData.MaxHP;
		this.m_HPPercent.text = Utils.GetHpString(curHp, true) + "/" + Utils.GetHpString(maxHp, true);
		if (maxHp != 0L)
		{
			float rate = (float)curHp * 1f / (float)maxHp;
			if (rate > 0f && (double)rate < 0.01)
			{
				rate = 0.01f;
			}
			if (rate > 0f)
			{
				this.m_HpIcon.fillAmount = rate;
			}
			else
			{
				this.m_HpIcon.fillAmount = 0f;
			}
		}
	}

	/// <summary>
	/// In scene class 600, or in a scene Utils.IsInKuaFuActivityScene accepts, tip 99115 is shown
	/// instead of opening IdentityUI.
	/// </summary>
	public void OnClick()
	{
		int curSceneClassId = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
		if (curSceneClassId == 600)
		{
			MessageTipManager.ShowTips(99115, new object[0]);
		}
		else
		{
			if (Utils.IsInKuaFuActivityScene(curSceneClassId))
			{
				MessageTipManager.ShowTips(99115, new object[0]);
				return;
			}
			UIManager.ShowUI(UIInfo.IdentityUI, null, new object[0]);
		}
	}

	/// <summary>
	/// SetLabel first writes the raw level, then the 370 split, the same as in Start, overwrites
	/// the text and picks the badge.
	/// </summary>
	private void UpdateLevelLabel()
	{
		UIManager.SetLabel(this.m_LevelLabel, GameManager.gameManager.PlayerDataPool.AttrData.Level.ToString());
		int curDianFengLvl = 370;
		if (GameManager.gameManager.PlayerDataPool.AttrData.Level > curDianFengLvl)
		{
			this.m_LevelLabel.text = (GameManager.gameManager.PlayerDataPool.AttrData.Level - curDianFengLvl).ToString();
			this.m_DianFengLvl.spriteName = "DianFengLvl_00";
		}
		else
		{
			this.m_LevelLabel.text = GameManager.gameManager.PlayerDataPool.AttrData.Level.ToString();
			this.m_DianFengLvl.spriteName = "DianFengLvl_01";
		}
	}

	/// <summary>
	/// Follows occupation, then role base, then character model. A missing row or an id of -1 at
	/// the first two steps leaves the icon unchanged.
	/// </summary>
	private void SetHeadIcon()
	{
		Shark.Tab_OccupationBase curOccu = Shark.DataInstance<Shark.Tab_OccupationBase>.Instance.GetDataById(Singleton<ObjManager>.Instance.MainPlayer.MenPai);
		if (curOccu != null && curOccu.RoleBaseId != -1)
		{
			Shark.Tab_RoleBaseAttr curBaseAttr = Shark.DataInstance<Shark.Tab_RoleBaseAttr>.Instance.GetDataById(curOccu.RoleBaseId);
			if (curBaseAttr != null && curBaseAttr.CharModelID != -1)
			{
				Shark.Tab_CharModel curCharMode = Shark.DataInstance<Shark.Tab_CharModel>.Instance.GetDataById(curBaseAttr.CharModelID);
				this.m_HeadIcon.spriteName = curCharMode.HeadPic;
			}
		}
	}

	/// <summary>
	/// The lookup id is the sum of ChangeJobLevel and MenPai: 2 and 10 give row 12.
	/// MakePixelPerfect resizes the sprite to its source size after the swap.
	/// </summary>
	private void SetChangJobName()
	{
		Games.LogicObj.Obj_MainPlayer mainPlayer = Singleton<ObjManager>.Instance.MainPlayer;
		// The Unity object check is false for a null or destroyed player.
		if (mainPlayer)
		{
			int nChangeLv = mainPlayer.BaseAttr.ChangeJobLevel + mainPlayer.MenPai;
			Shark.Tab_ChangeJobBase data = Shark.DataInstance<Shark.Tab_ChangeJobBase>.Instance.GetDataById(nChangeLv);
			if (data != null)
			{
				this.m_NameSpirte.spriteName = data.HeadPic;
				this.m_NameSpirte.MakePixelPerfect();
			}
		}
	}

	private void CancelPKModel()
	{
		this.m_PvpBtn.SetActive(false);
	}

	private void ShowPKModel()
	{
		this.m_PvpBtn.SetActive(true);
	}

	public void CombatPowetBtnOnClick()
	{
	}

	/// <summary>
	/// Both effect roots show only when IsShowMenuEffect is set and either the argument or
	/// IsCopySceneUI is true.
	/// </summary>
	private void ControlEffect(bool bIsShow)
	{
		this.m_CombatEffectRoot.SetActive((bIsShow || GameManager.gameManager.PlayerDataPool.IsCopySceneUI) && GameManager.gameManager.PlayerDataPool.IsShowMenuEffect);
		this.m_VipEffectRoot.SetActive((bIsShow || GameManager.gameManager.PlayerDataPool.IsCopySceneUI) && GameManager.gameManager.PlayerDataPool.IsShowMenuEffect);
	}

	/// <summary>
	/// Has the same scene block as OnClick, and also returns without a tip when
	/// Utils.IsInOtherWorld is true. Otherwise it opens SetUI, fires VipSetUI_IndexTo with 6 from
	/// the open callback, and plays sound 22001.
	/// </summary>
	public void VipBtnOnClick()
	{
		int curSceneClassId = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
		if (curSceneClassId == 600)
		{
			MessageTipManager.ShowTips(99115, new object[0]);
			return;
		}
		if (Utils.IsInKuaFuActivityScene(curSceneClassId))
		{
			MessageTipManager.ShowTips(99115, new object[0]);
			return;
		}
		if (Utils.IsInOtherWorld(true, 0))
		{
			return;
		}
		UIManager.ShowUI(UIInfo.SetUI, new UIManager.OnOpenUIDelegate(delegate(bool bSync, object[] vParam)
		{
			CEventManager.Instance.FireEvent<int>(EEventType.VipSetUI_IndexTo, 6);
		}), new object[0]);
		GameManager.gameManager.SoundManager.PlaySoundEffect(22001, 1f);
	}

	private void SetAnalyzeBtnState(bool bSet)
	{
	}

	public void OnLevelSealBtnClick()
	{
		UIManager.ShowUI(UIInfo.ZhuanShiTongMingUI, null, new object[0]);
	}

	public void SetHeadPieShi()
	{
		if (this.m_HeadPeiShi != null)
		{
			PeiShiDatacs.SetPeiShi_Head(this.m_HeadPeiShi, GameManager.gameManager.PlayerDataPool.PeiShiData.CurHeadPeiShiID);
		}
	}

	public void SetSealEffect()
	{
		this.m_SealEffect.SetActive(GameManager.gameManager.PlayerDataPool.Seal);
	}
}
