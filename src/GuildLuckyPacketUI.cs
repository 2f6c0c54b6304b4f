/*
 * Drives the guild lucky-packet window: it lists the packets held in
 * PlayerDataPool.GuildLuckyPacketList, builds and sends a packet whose amount and copy count the
 * player sets (panel 1) or one chosen by guid from a share event (panel 2), and shows detail and
 * open views for a single packet. Awake binds widgets by inspector index, builds the lists and
 * hooks enable/disable events. HandleOnEnable and HandleOnDisable then add and remove the
 * per-packet event handlers and the opening effect, and Dispose undoes all of it. Amount and count
 * live in m_VipMoney and m_VipCount, changed by +/- buttons or by a digit calculator whose value
 * reaches those fields only when it is closed. The static helpers rank packets and decide on an
 * alert from the same shared list.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using Shark;

public class GuildLuckyPacketUI : ComponentBase
{
	UIGrid m_GuildLuckyPacketGrid;
	UIGrid m_GuildLuckyPacketNoticeGrid;
	UIGrid m_GuildLuckyPacketDetailGrid;

	GameObject m_Notice;
	GameObject m_SendBtn;
	GameObject m_NoneBtn;
	GameObject m_SendLuckyPacket1;
	GameObject m_SendLuckyPacket2;
	GameObject m_AddBtn2;
	GameObject m_SubBtn2;
	GameObject m_PrefGuildLuckyPacketUnit;
	GameObject m_PrefGuildLuckyPacketNoticeUnit;
	GameObject m_PrefGuildLuckyPacketDetailUnit;
	GameObject m_CheckLuckyPacket;
	GameObject m_OpenLuckyPacket;
	GameObject m_OpenEffectPos;
	GameObject m_Calculator;
	UIInput m_VipContentInput;
	GameObject m_LuckyPacket;
	GameObject m_LuckyPacketScrollView;
	GameObject m_Help;

	UILabel m_OpenContentLabel;
	UILabel m_VipMoneyLabel;
	UILabel m_VipLimitLabel;
	UILabel m_VipCountLabel;
	UILabel m_VipContentLabel;
	UILabel m_VipShowLabel;
	UILabel m_SystemMoneyLabel;
	UILabel m_SystemCountLabel;
	UILabel m_SystemShowLabel;
	UILabel m_CheckNameLabel;
	UILabel m_CheckShowLabel;
	UILabel m_CheckDetailLabel;
	UILabel m_OpenNameLabel;
	UILabel m_OpenDescLabel;
	UILabel m_HelpLabel;

	UISprite m_CheckHeadIcon;
	UISprite m_CheckShowSprite;
	UISprite m_OpenHeadIcon;

	/// <summary>
	/// Amount for panel 1. OnClickSendBtn resets it to 2, and the sub button and calculator close
	/// never let it fall below 2.
	/// </summary>
	int m_VipMoney;
	/// <summary>
	/// Placeholder until OnClickSendBtn replaces it with the VIP table entry for the player's
	/// level; it caps amount plus the day's mission counter.
	/// </summary>
	int m_LuckyPacketLimit;
	string m_VipContent;
	/// <summary>
	/// Copies for panel 1, kept between 1 and the smaller of m_VipMoney and the guild member count
	/// by the +/- buttons.
	/// </summary>
	int m_VipCount;
	/// <summary>
	/// Copies for panel 2. OnShare sets it either to the packet's fixed CopyCount or to
	/// m_SystemMinCount.
	/// </summary>
	int m_SystemCount;
	/// <summary>
	/// Guid of the packet last passed to OnShare; OnClickSendLuckyPacketBtn2 sends it back.
	/// </summary>
	private long m_SystemGuid;
	private int m_SystemMinCount;
	private int m_SystemMaxCount;
	string m_OpenEffectName;
	long m_OpenGuid;

	/// <summary>
	/// Must run before InitInspector and RefreshGuildLuckyPacket so the limits and the effect name
	/// exist when HandleOnEnable creates the effect.
	/// </summary>
	void InitVariables()
	{
		// Default only; OnClickSendBtn overwrites it per VIP level before panel 1 can be used.
		m_LuckyPacketLimit = 1000;
		// Bounds for the panel 2 copy count: the +/- handlers keep it within 10..50 when the
		// packet does not fix it.
		m_SystemMinCount = 10;
		m_SystemMaxCount = 50;
		m_OpenEffectName = "BG_UI_kaihongbao_01";
	}

	/// <summary>
	/// Every index below depends on the order of the lists in the attribute component, so adding or
	/// moving a widget there means renumbering here.
	/// </summary>
	void InitInspector()
	{
		AttributeList kAttrLst = GetAttrList();
		List<GameObject> objLst = kAttrLst.m_lstGameObj;
		List<UILabel> lableLst = kAttrLst.m_lstLabel;
		List<UISprite> spriteLst = kAttrLst.m_lstSprite;
		List<UITexture> texLst = kAttrLst.m_lstTexture;
		List<UIButton> uibtnLst = kAttrLst.m_lstUIButton;

		m_GuildLuckyPacketGrid = objLst[0].GetComponent<UIGrid>();
		m_GuildLuckyPacketNoticeGrid = objLst[1].GetComponent<UIGrid>();
		m_GuildLuckyPacketDetailGrid = objLst[2].GetComponent<UIGrid>();
		m_Notice = objLst[3];
		m_SendBtn = objLst[4];
		m_NoneBtn = objLst[5];
		m_SendLuckyPacket1 = objLst[6];
		m_SendLuckyPacket2 = objLst[7];
		m_AddBtn2 = objLst[8];
		m_SubBtn2 = objLst[9];
		m_PrefGuildLuckyPacketUnit = objLst[10];
		m_PrefGuildLuckyPacketNoticeUnit = objLst[11];
		m_PrefGuildLuckyPacketDetailUnit = objLst[12];
		m_CheckLuckyPacket = objLst[13];
		m_OpenLuckyPacket = objLst[14];
		m_OpenEffectPos = objLst[15];
		m_Calculator = objLst[16];
		// The UIInput whose text becomes the packet content in OnClickSendLuckyPacketBtn1; it is
		// limited to 8 characters there.
		m_VipContentInput = objLst[17].GetComponent<UIInput>();
		m_LuckyPacket = objLst[18];
		m_LuckyPacketScrollView = objLst[19];
		m_Help = objLst[20];

		m_OpenContentLabel = lableLst[0];
		m_VipMoneyLabel = lableLst[1];
		m_VipLimitLabel = lableLst[2];
		m_VipCountLabel = lableLst[3];
		m_VipContentLabel = lableLst[4];
		m_VipShowLabel = lableLst[5];
		m_SystemMoneyLabel = lableLst[6];
		m_SystemCountLabel = lableLst[7];
		m_SystemShowLabel = lableLst[8];
		m_CheckNameLabel = lableLst[9];
		m_CheckShowLabel = lableLst[10];
		m_CheckDetailLabel = lableLst[11];
		m_OpenNameLabel = lableLst[12];
		m_OpenDescLabel = lableLst[13];
		m_HelpLabel = lableLst[14];

		m_CheckHeadIcon = spriteLst[0];
		m_CheckShowSprite = spriteLst[1];
		m_OpenHeadIcon = spriteLst[2];

		uibtnLst[0].onClick.Add(new EventDelegate(OnClickCloseBtn));
		uibtnLst[1].onClick.Add(new EventDelegate(OnClickHelpBtn));
		uibtnLst[2].onClick.Add(new EventDelegate(OnClickSendBtn));
		uibtnLst[3].onClick.Add(new EventDelegate(OnClickNoneBtn));
		// Two different buttons (indexes 4 and 10) share the handler that hides both send panels.
		uibtnLst[4].onClick.Add(new EventDelegate(OnClickMaskBtn1));
		uibtnLst[5].onClick.Add(new EventDelegate(OnClickSendLuckyPacketBtn1));
		uibtnLst[6].onClick.Add(new EventDelegate(OnClickAddMoneyBtn1));
		uibtnLst[7].onClick.Add(new EventDelegate(OnClickSubMoneyBtn1));
		uibtnLst[8].onClick.Add(new EventDelegate(OnClickAddCountBtn1));
		uibtnLst[9].onClick.Add(new EventDelegate(OnClickSubCountBtn1));
		uibtnLst[10].onClick.Add(new EventDelegate(OnClickMaskBtn1));
		uibtnLst[11].onClick.Add(new EventDelegate(OnClickAddCountBtn2));
		uibtnLst[12].onClick.Add(new EventDelegate(OnClickSubCountBtn2));
		uibtnLst[13].onClick.Add(new EventDelegate(OnClickSendLuckyPacketBtn2));
		uibtnLst[14].onClick.Add(new EventDelegate(OnClickMaskCheck));
		uibtnLst[15].onClick.Add(new EventDelegate(OnClickMaskOpen));
		uibtnLst[16].onClick.Add(new EventDelegate(OnClickOpenBtn));
		uibtnLst[17].onClick.Add(new EventDelegate(OnClickCalcBtnType1));
		uibtnLst[18].onClick.Add(new EventDelegate(OnClickCalcBtnType2));
		uibtnLst[19].onClick.Add(new EventDelegate(OnClickCalcMaskBtn));
		uibtnLst[20].onClick.Add(new EventDelegate(OnClickCalcClearBtn));
		uibtnLst[21].onClick.Add(new EventDelegate(OnClickCalcOkBtn));

        // Objects 21 to 30 are the ten calculator digit keys. OnClickCalcNumBtn reads the digit
        // from each key's child named "Label", so that child and its text must stay in place.
        UIEventListener.Get(objLst[21]).onClick = OnClickCalcNumBtn;
        UIEventListener.Get(objLst[22]).onClick = OnClickCalcNumBtn;
        UIEventListener.Get(objLst[23]).onClick = OnClickCalcNumBtn;
        UIEventListener.Get(objLst[24]).onClick = OnClickCalcNumBtn;
        UIEventListener.Get(objLst[25]).onClick = OnClickCalcNumBtn;
        UIEventListener.Get(objLst[26]).onClick = OnClickCalcNumBtn;
        UIEventListener.Get(objLst[27]).onClick = OnClickCalcNumBtn;
        UIEventListener.Get(objLst[28]).onClick = OnClickCalcNumBtn;
        UIEventListener.Get(objLst[29]).onClick = OnClickCalcNumBtn;
        UIEventListener.Get(objLst[30]).onClick = OnClickCalcNumBtn;
	}

	/// <summary>
	/// Sets up the window once: variables, widget bindings, default content text, the packet lists,
	/// then the send button state and event hooks.
	/// </summary>
	public override void Awake()
	{
		InitVariables();
		InitInspector();
		m_VipContent = StrDictionary.GetClientDictionaryString("#{1663098}");
		RefreshGuildLuckyPacket();
		// Below VIP level 6 the real send button is hidden and m_NoneBtn is shown, which only
		// plays a sound and shows a tip.
		if (GameManager.gameManager.PlayerDataPool.VipLvl < 6){
			m_SendBtn.SetActive(false);
            m_NoneBtn.SetActive(true);
        }else{
			m_SendBtn.SetActive(true);
            m_NoneBtn.SetActive(false);
        }
        // Called directly once so the per-packet handlers and the effect are in place at once,
        // without waiting for an enable event; the two registrations after it stay until Dispose.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.AddOnEnableListener, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.AddOnDisableListener, HandleOnDisable);
    } 

    /// <summary>
    /// Enable events carry an object name, and the handler acts only when IsEqualObjName accepts
    /// it. Each Register here is paired with an UnRegister of the same event and type parameter in
    /// HandleOnDisable; a mismatch would leave a handler attached.
    /// </summary>
    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;
		CEventManager.Instance.RegisterEvent(EEventType.SendSuccess, OnSendSuccess);
		CEventManager.Instance.RegisterEvent<long>(EEventType.OpenGuildLuckyPacket, OpenLuckyPacket);
		CEventManager.Instance.RegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket>(EEventType.CheckGuildLuckyPacketHelper, CheckLuckyPacket);
		CEventManager.Instance.RegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket>(EEventType.GuildLuckyPacketShareHelper, OnShare);
		// The effect is created with m_OpenEffectName as its group name, which is what
		// RemoveByGroupName uses in HandleOnDisable to remove it.
		EffectManager.Instance.CreateEffect("UIEffect/" + m_OpenEffectName, m_OpenEffectPos, 0, m_OpenEffectName, -1, null);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;
		CEventManager.Instance.UnRegisterEvent(EEventType.SendSuccess, OnSendSuccess);
		CEventManager.Instance.UnRegisterEvent<long>(EEventType.OpenGuildLuckyPacket, OpenLuckyPacket);
		CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket>(EEventType.CheckGuildLuckyPacketHelper, CheckLuckyPacket);
		CEventManager.Instance.UnRegisterEvent<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket>(EEventType.GuildLuckyPacketShareHelper, OnShare);
		EffectManager.Instance.RemoveByGroupName(m_OpenEffectName);
    }

	public void OnClickCloseBtn()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
		UIManager.CloseUI(308);
	}

	/// <summary>
	/// Builds the help tip from the mission counter. At 0 it shows a fixed second line. Otherwise
	/// it takes the first AccomplishList entry greater than the counter and shows the gap in NGUI
	/// color markup. Example: entries [100, 300] and counter 150 give 300 - 150 = 150. If the
	/// counter reaches every entry, helpStr stays empty and only the first line shows.
	/// </summary>
	public void OnClickHelpBtn()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
		string helpStr = "";
		Tab_GuildRedPacket guildRedPacket = DataInstance<Tab_GuildRedPacket>.Instance.GetDataById(201);
		if(guildRedPacket != null)
		{
			int m_MissionValue = GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDGuildLuckyPacketValue);
			if(m_MissionValue == 0)
			{
				helpStr = StrDictionary.GetClientDictionaryString("#{130006}") + "\n" + StrDictionary.GetClientDictionaryString("#{1663099}");
			}else{
				for(int i = 0; i < guildRedPacket.AccomplishList.Count; i++)
				{
					if(m_MissionValue < guildRedPacket.AccomplishList[i])
					{
						helpStr = StrDictionary.GetClientDictionaryString("#{130006}") + "\n" + "[00C200]" + (guildRedPacket.AccomplishList[i] - m_MissionValue).ToString() + "[-]" + StrDictionary.GetClientDictionaryString("#{1663100}");
						break;
					}
				}
			}
		}
		HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{130005}") + "\n"
			+ helpStr, StrDictionary.GetClientDictionaryString("#{1663101}"), NGUIText.Alignment.Left);
	}

	public void OnClickHelpCloseBtn()
	{
		
	}

	/// <summary>
	/// Opens panel 1 and resets it to amount 2 and count 1. The limit label reads "(day
	/// counter/limit)". If the VIP table row is missing, the panel stays open with its old values
	/// and only a debug line is logged.
	/// </summary>
	public void OnClickSendBtn()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
		m_SendLuckyPacket1.SetActive(true);
		Tab_VIPLimit vipLimit = DataInstance<Tab_VIPLimit>.Instance.GetDataById(9);
		if(vipLimit == null)
		{
			NGUIDebug.Log("表Tab_VIPLimit中的ID为9的字段缺失");
			return;
		}
		// VIPList is indexed directly by VIP level, so the row needs an entry for every level a
		// player can have.
		m_LuckyPacketLimit = vipLimit.VIPList[GameManager.gameManager.PlayerDataPool.VipLvl];
		m_VipMoney = 2;
		m_VipMoneyLabel.text = m_VipMoney.ToString();
		m_VipLimitLabel.text = "(" + GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDGuildLuckyPacketDay) + "/" + m_LuckyPacketLimit + ")";
		m_VipCount = 1;
		m_VipCountLabel.text = m_VipCount.ToString();
		m_VipContentLabel.text = m_VipContent;
		m_VipShowLabel.text = m_VipMoney.ToString();
	}

	public void OnClickNoneBtn()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
		MessageTipManager.ShowTips(1663102);
	}

	public void OnClickMaskBtn1()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
		m_SendLuckyPacket1.SetActive(false);
		m_SendLuckyPacket2.SetActive(false);
	}

	/// <summary>
	/// Checks run in this order, each with its own tip: calculator still open, more copies than
	/// amount (every copy needs at least 1), more copies than guild members, amount plus the day
	/// counter over the limit, and content over 8 characters.
	/// </summary>
	public void OnClickSendLuckyPacketBtn1()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
		// A typed calculator value is only committed to m_VipMoney and m_VipCount when the
		// calculator closes, so sending while it is open is ignored.
		if(m_Calculator.activeSelf)
			return;
		if(m_VipCount > m_VipMoney)
		{
			MessageTipManager.ShowTips(1663103);
			return;
		}
		if(m_VipCount > GameManager.gameManager.GuildManager.GetGuildMemList().Count)
		{
			MessageTipManager.ShowTips(1663104);
			return;
		}
		// Uses > while the add button uses >=, so an amount that exactly reaches the limit can be
		// sent. Example: limit 20, counter 15, amount 5 gives 20, which passes.
		if(m_VipMoney + GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDGuildLuckyPacketDay) > m_LuckyPacketLimit)
		{
			MessageTipManager.ShowTips(1663105);
			return;
		}
		if(!string.IsNullOrEmpty(m_VipContentInput.value) && m_VipContentInput.value.Length > 8)
		{
			MessageTipManager.ShowTips(1663106);
			return;
		}
		GC_DispatchEventList.CG_SendVipGuildLuckyPacket msg = new GC_DispatchEventList.CG_SendVipGuildLuckyPacket();
		msg.MoneyType = 1;
		msg.MoneyNum = m_VipMoney;
		msg.CopyCount = m_VipCount;
		// Empty input falls back to the same dictionary text that Awake put in m_VipContent.
		msg.Content = string.IsNullOrEmpty(m_VipContentInput.value) ? StrDictionary.GetClientDictionaryString("#{1663098}") : m_VipContentInput.value;
		msg.Desc = StrDictionary.GetClientDictionaryString("#{1663107}");
		NetworkSystem.Instance.SendMessage(msg);
	}

	/// <summary>
	/// Raises the amount by 1 unless it has reached the player's GetMoney_YuanBao balance or amount
	/// plus the day counter has reached the limit. Example: limit 20 and counter 15 stop it at 5.
	/// </summary>
	public void OnClickAddMoneyBtn1()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
		if(m_VipMoney >= GameManager.gameManager.PlayerDataPool.Money.GetMoney_YuanBao())
		{
			MessageTipManager.ShowTips(1663108);
			return;
		}
		if(m_VipMoney + GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDGuildLuckyPacketDay) >= m_LuckyPacketLimit)
		{
			MessageTipManager.ShowTips(1663105);
			return;
		}
		m_VipMoney ++;
		m_VipMoneyLabel.text = m_VipMoney.ToString();
		m_VipShowLabel.text = m_VipMoney.ToString();
	}

	public void OnClickSubMoneyBtn1()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
		if(m_VipMoney <= 2)
		{
			MessageTipManager.ShowTips(1663109);
			return;
		}
		m_VipMoney --;
		m_VipMoneyLabel.text = m_VipMoney.ToString();
		m_VipShowLabel.text = m_VipMoney.ToString();
	}

	/// <summary>
	/// Count can rise only while it is below both the amount and the guild member count, so
	/// increasing the count never breaks the send checks.
	/// </summary>
	public void OnClickAddCountBtn1()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
		int guildMemCount = GameManager.gameManager.GuildManager.GetGuildMemList().Count;
		if(m_VipCount >= m_VipMoney)
		{
			MessageTipManager.ShowTips(1663103);
			return;
		}
		if(m_VipCount >= guildMemCount)
		{
			MessageTipManager.ShowTips(1663166);
			return;
		}
		m_VipCount ++;
		m_VipCountLabel.text = m_VipCount.ToString();
	}

	public void OnClickSubCountBtn1()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
		if(m_VipCount <= 1)
			return;
		m_VipCount --;
		m_VipCountLabel.text = m_VipCount.ToString();
	}

	/// <summary>
	/// Sends whatever m_SystemGuid and m_SystemCount hold; their values come only from OnShare and
	/// the panel 2 +/- buttons.
	/// </summary>
	public void OnClickSendLuckyPacketBtn2()
	{
		GC_DispatchEventList.CG_SendSystemGuildLuckyPacket msg = new GC_DispatchEventList.CG_SendSystemGuildLuckyPacket();
		msg.Guid = m_SystemGuid;
		msg.CopyCount = m_SystemCount;
		NetworkSystem.Instance.SendMessage(msg);
	}

	public void OnClickAddCountBtn2()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
		if(m_SystemCount >= m_SystemMaxCount)
		{
			MessageTipManager.ShowTips(1663110);
			return;
		}
		m_SystemCount ++;
		m_SystemCountLabel.text = m_SystemCount.ToString();
	}

	public void OnClickSubCountBtn2()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
		if(m_SystemCount <= m_SystemMinCount)
		{
			MessageTipManager.ShowTips(1663111);
			return;
		}
		m_SystemCount --;
		m_SystemCountLabel.text = m_SystemCount.ToString();
	}

	/// <summary>
	/// Fills the detail panel for one packet and hides the open panel. The sender's head icon comes
	/// from occupation, then role base attributes, then char model, and stays unchanged if any
	/// lookup fails.
	/// </summary>
	public void CheckLuckyPacket(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket LuckyPacket)
	{
		m_CheckLuckyPacket.SetActive(true);
		m_OpenLuckyPacket.SetActive(false);
		m_CheckNameLabel.text = LuckyPacket.SenderName;
		Tab_OccupationBase OccupationBase = DataInstance<Tab_OccupationBase>.Instance.GetDataById(LuckyPacket.SenderMemPai);
		if(OccupationBase != null)
		{
			Tab_RoleBaseAttr RoleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(OccupationBase.RoleBaseId);
			if(RoleBaseAttr != null)
			{
				Tab_CharModel CharModel = DataInstance<Tab_CharModel>.Instance.GetDataById(RoleBaseAttr.CharModelID);
				if(CharModel != null)
				{
					m_CheckHeadIcon.spriteName = CharModel.HeadPic;
				}
			}
		}
		NGUITools.DestroyChildren(m_GuildLuckyPacketDetailGrid.gameObject.transform);
		m_GuildLuckyPacketDetailGrid.gameObject.SetActive(true);
		List<long> CopyReceiverGuid = LuckyPacket.CopyReceiverGuid;
		List<int> CopyReceiverMenPai = LuckyPacket.CopyReceiverMenPai;
		List<string> CopyReceiverName = LuckyPacket.CopyReceiverName;
		List<int> CopyMoneyNum = LuckyPacket.CopyMoneyNum;
		// The four receiver lists are read in parallel by the index of CopyReceiverGuid, so each
		// of the others must be at least as long.
		for(int i = 0; i < CopyReceiverGuid.Count; i ++)
		{
			GameObject obj = NGUITools.AddChild(m_GuildLuckyPacketDetailGrid.gameObject, m_PrefGuildLuckyPacketDetailUnit);
			GuildLuckyPacketDetailUnit kGuildLuckyPacketDetailUnit = CheckAndAddComp<GuildLuckyPacketDetailUnit>(obj);
			kGuildLuckyPacketDetailUnit.SetGuildLuckyPacketDetailUnit(CopyReceiverMenPai[i], CopyReceiverName[i], CopyMoneyNum[i], LuckyPacket.MoneyType, CopyReceiverGuid[i]);
			// When the main player is among the receivers, their own share is shown with a sprite
			// picked by MoneyType (1 or any other value); the check after the loop hides it
			// otherwise.
			if(CopyReceiverGuid[i] == ObjManager.Instance.MainPlayer.GUID)
			{
				m_CheckShowLabel.text = CopyMoneyNum[i].ToString();
				m_CheckShowSprite.spriteName = LuckyPacket.MoneyType == 1 ? "gold_003" : "gold_015";
				m_CheckShowLabel.gameObject.SetActive(true);
				m_CheckShowSprite.gameObject.SetActive(true);
			}
		}
		if(!CopyReceiverGuid.Contains(ObjManager.Instance.MainPlayer.GUID))
		{
			m_CheckShowLabel.gameObject.SetActive(false);
			m_CheckShowSprite.gameObject.SetActive(false);
		}
		m_GuildLuckyPacketDetailGrid.transform.GetComponent<UIGrid>().Reposition();
		m_GuildLuckyPacketDetailGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		// The summary shows the receivers so far over CopyCount, then the total MoneyNum, followed
		// by a unit text chosen by MoneyType.
		m_CheckDetailLabel.text = StrDictionary.GetClientDictionaryString("#{1663112}") + LuckyPacket.CopyReceiverGuid.Count + "/" + LuckyPacket.CopyCount + StrDictionary.GetClientDictionaryString("#{1663113}") + LuckyPacket.MoneyNum +  (LuckyPacket.MoneyType == 1 ? StrDictionary.GetClientDictionaryString("#{1663114}") : StrDictionary.GetClientDictionaryString("#{1663115}"));
	}

	/// <summary>
	/// Closes the detail view and rebuilds both packet grids the same way RefreshGuildLuckyPacket
	/// does, but leaves the scroll views where they were.
	/// </summary>
	public void OnClickMaskCheck()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
		m_CheckLuckyPacket.SetActive(false);
		m_Notice.SetActive(true);
		if(GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList != null)
		{
			List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket> GuildLuckyPacketList = GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList;
			NGUITools.DestroyChildren(m_GuildLuckyPacketGrid.gameObject.transform);
			m_GuildLuckyPacketGrid.gameObject.SetActive(true);
			for(int i = 0; i < GuildLuckyPacketList.Count ; i ++)
			{
				GameObject obj = NGUITools.AddChild(m_GuildLuckyPacketGrid.gameObject, m_PrefGuildLuckyPacketUnit);
				GuildLuckyPacketUnit kGuildLuckyPacketUnit = CheckAndAddComp<GuildLuckyPacketUnit>(obj);
				kGuildLuckyPacketUnit.SetGuildLuckyPacketUnit(GuildLuckyPacketList[i]);
			}
			m_GuildLuckyPacketGrid.transform.GetComponent<UIGrid>().Reposition();

			NGUITools.DestroyChildren(m_GuildLuckyPacketNoticeGrid.gameObject.transform);
			m_GuildLuckyPacketNoticeGrid.gameObject.SetActive(true);
			// OrderBy is stable and sorts by Time ascending; walking it backwards adds the newest
			// packet first. Ties end up in reverse list order.
			List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket> GuildLuckyPacketNoticeList = GuildLuckyPacketList.OrderBy(o => o.Time).ToList();
			for(int i = GuildLuckyPacketNoticeList.Count - 1; i > -1 ; i --)
			{
				GameObject obj = NGUITools.AddChild(m_GuildLuckyPacketNoticeGrid.gameObject, m_PrefGuildLuckyPacketNoticeUnit);
				GuildLuckyPacketNoticeUnit kGuildLuckyPacketNoticeUnit = CheckAndAddComp<GuildLuckyPacketNoticeUnit>(obj);
				kGuildLuckyPacketNoticeUnit.SetGuildLuckyPacketNoticeUnit(GuildLuckyPacketNoticeList[i]);
			}
			m_GuildLuckyPacketNoticeGrid.transform.GetComponent<UIGrid>().Reposition();
		}
	}

	/// <summary>
	/// After a send, both send panels close and the grids are rebuilt from whatever the pool list
	/// holds at that moment.
	/// </summary>
	public void OnSendSuccess()
	{
		m_SendLuckyPacket1.SetActive(false);
		m_SendLuckyPacket2.SetActive(false);
		RefreshGuildLuckyPacket();
	}

	/// <summary>
	/// Opens panel 2 for the shared packet. A positive CopyCount fixes the count and hides +/-.
	/// Zero or less starts it at m_SystemMinCount and lets +/- move it within 10..50.
	/// </summary>
	public void OnShare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket LuckyPacket)
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
		m_SendLuckyPacket2.SetActive(true);
		m_SystemMoneyLabel.text = LuckyPacket.MoneyNum.ToString();
		if(LuckyPacket.CopyCount > 0)
		{
			m_SystemCount = LuckyPacket.CopyCount;
			m_SystemCountLabel.text = m_SystemCount.ToString();
			m_AddBtn2.SetActive(false);
			m_SubBtn2.SetActive(false);
		}else{
			m_SystemCount = m_SystemMinCount;
			m_SystemCountLabel.text = m_SystemCount.ToString();
			m_AddBtn2.SetActive(true);
			m_SubBtn2.SetActive(true);
		}
		m_SystemShowLabel.text = LuckyPacket.MoneyNum.ToString();
		m_SystemGuid = LuckyPacket.Guid;
	}

	/// <summary>
	/// Looks up the guid in the pool list and fills the open panel from the first match. If the
	/// list is null or has no match, nothing on screen changes.
	/// </summary>
	public void OpenLuckyPacket(long guid)
	{
		if(GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList != null)
		{
			List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket> GuildLuckyPacketList = GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList;
			for(int i = 0; i < GuildLuckyPacketList.Count; i ++)
			{
				if(GuildLuckyPacketList[i].Guid == guid)
				{
					m_OpenLuckyPacket.SetActive(true);
					m_OpenNameLabel.text = GuildLuckyPacketList[i].SenderName;
					Tab_OccupationBase OccupationBase = DataInstance<Tab_OccupationBase>.Instance.GetDataById(GuildLuckyPacketList[i].SenderMemPai);
					if(OccupationBase != null)
					{
						Tab_RoleBaseAttr RoleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(OccupationBase.RoleBaseId);
						if(RoleBaseAttr != null)
						{
							Tab_CharModel CharModel = DataInstance<Tab_CharModel>.Instance.GetDataById(RoleBaseAttr.CharModelID);
							if(CharModel != null)
							{
								m_OpenHeadIcon.spriteName = CharModel.HeadPic;
							}
						}
					}
					m_OpenDescLabel.text = GuildLuckyPacketList[i].Desc;
					m_OpenContentLabel.text = GuildLuckyPacketList[i].Content;
					// Keeps the guid of the packet shown in the open panel.
					m_OpenGuid = GuildLuckyPacketList[i].Guid;
					break;
				}
			}
		}
	}

	public void OnClickMaskOpen()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
		m_OpenLuckyPacket.SetActive(false);
	}

	public void OnClickOpenBtn()
	{

	}

	/// <summary>
	/// Rebuilds both grids from the pool list: the main grid in list order, so after
	/// SortGuildLuckyPacket it follows priority, and the notice grid newest first. It then resets
	/// both scroll views. A null list leaves the old rows in place.
	/// </summary>
	void RefreshGuildLuckyPacket()
	{
		m_Notice.SetActive(true);
		if(GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList != null)
		{
			List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket> GuildLuckyPacketList = GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList;
			NGUITools.DestroyChildren(m_GuildLuckyPacketGrid.gameObject.transform);
			m_GuildLuckyPacketGrid.gameObject.SetActive(true);
			for(int i = 0; i < GuildLuckyPacketList.Count ; i ++)
			{
				GameObject obj = NGUITools.AddChild(m_GuildLuckyPacketGrid.gameObject, m_PrefGuildLuckyPacketUnit);
				GuildLuckyPacketUnit kGuildLuckyPacketUnit = CheckAndAddComp<GuildLuckyPacketUnit>(obj);
				kGuildLuckyPacketUnit.SetGuildLuckyPacketUnit(GuildLuckyPacketList[i]);
			}
			m_GuildLuckyPacketGrid.transform.GetComponent<UIGrid>().Reposition();
			m_GuildLuckyPacketGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();

			NGUITools.DestroyChildren(m_GuildLuckyPacketNoticeGrid.gameObject.transform);
			m_GuildLuckyPacketNoticeGrid.gameObject.SetActive(true);
			List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket> GuildLuckyPacketNoticeList = GuildLuckyPacketList.OrderBy(o => o.Time).ToList();
			for(int i = GuildLuckyPacketNoticeList.Count - 1; i > -1 ; i --)
			{
				GameObject obj = NGUITools.AddChild(m_GuildLuckyPacketNoticeGrid.gameObject, m_PrefGuildLuckyPacketNoticeUnit);
				GuildLuckyPacketNoticeUnit kGuildLuckyPacketNoticeUnit = CheckAndAddComp<GuildLuckyPacketNoticeUnit>(obj);
				kGuildLuckyPacketNoticeUnit.SetGuildLuckyPacketNoticeUnit(GuildLuckyPacketNoticeList[i]);
			}
			m_GuildLuckyPacketNoticeGrid.transform.GetComponent<UIGrid>().Reposition();
			m_GuildLuckyPacketNoticeGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
		}
	}

	/// <summary>
	/// Static so it can be checked without the window. It is true for the first packet with State 1
	/// the player has not received, or with State 2 sent by the player; otherwise false, including
	/// when the list is null or empty.
	/// </summary>
	public static bool CheckGuildLuckyPacketAlert()
	{
		if(GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList != null)
		{
			List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket> GuildLuckyPacketList = GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList;
			for(int i = 0; i < GuildLuckyPacketList.Count; i ++)
			{
				if(GuildLuckyPacketList[i].State == 1 && !GuildLuckyPacketList[i].CopyReceiverGuid.Contains(ObjManager.Instance.MainPlayer.GUID))
					return true;
				if(GuildLuckyPacketList[i].State == 2 && GuildLuckyPacketList[i].SenderGuid == ObjManager.Instance.MainPlayer.GUID)
					return true;
			}
		}	
		return false;
	}

	/// <summary>
	/// Sorts the shared list in place in descending priority by negating CompareTo, so priorities
	/// 2, 5, 4 come out as 5, 4, 2. List.Sort is not stable, so packets with the same priority may
	/// change places.
	/// </summary>
	public static void SortGuildLuckyPacket()
	{
		if(GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList != null)
		{
			GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList.Sort((x, y) => -GetGuildLuckyPacketPriority(x).CompareTo(GetGuildLuckyPacketPriority(y)));
		}
	}

	/// <summary>
	/// The checks run in order. Null gives 0. A packet the player already received gives 2,
	/// whatever its state. State 1 gives 5. State 2 gives 4 if the player sent it, else 3. Anything
	/// else gives 1.
	/// </summary>
	private static int GetGuildLuckyPacketPriority(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket vGuildLuckyPacket)
	{
		if (vGuildLuckyPacket == null) 
			return 0;
		
		long playerId = ObjManager.Instance.MainPlayer.GUID;
		
		if (vGuildLuckyPacket.CopyReceiverGuid.Contains(playerId))
        {
            return 2;
        }
		
        if (vGuildLuckyPacket.State == 1)
        {
            if (!vGuildLuckyPacket.CopyReceiverGuid.Contains(playerId))
            {
                return 5;
            }
            return 2;
        }
		
        if (vGuildLuckyPacket.State == 2)
        {
            if (vGuildLuckyPacket.SenderGuid == playerId)
            {
                return 4;
            }
            return 3;
        }
		
        return 1;
	}

	/// <summary>
	/// Calculator mode 1 edits the amount and mode 2 the count; OnClickCalcNumBtn and
	/// OnClickCalcClearBtn act on m_CurCalculatorType.
	/// </summary>
	public void OnClickCalcBtnType1()
	{
		m_CurCalculatorType = 1;
		m_Calculator.SetActive(true);
	}

	public void OnClickCalcBtnType2()
	{
		m_CurCalculatorType = 2;
		m_Calculator.SetActive(true);
	}

	/// <summary>
	/// Digits typed since the calculator opened. Null means none yet, and string concatenation with
	/// null yields just the new digit.
	/// </summary>
	private string mVipMoneyInput = null;
	private string mVipCountInput = null;

    /// <summary>
    /// Appends the pressed digit to the buffer for the current mode and updates only the labels. A
    /// result of 0 is ignored, so a leading 0 does nothing. With mode 0 (no calculator opened yet)
    /// nothing happens.
    /// </summary>
    public void OnClickCalcNumBtn(GameObject go)
    {
        string t = go.transform.Find("Label").GetComponent<UILabel>().text;
        if (m_CurCalculatorType == 1)
        {
            string n_t = mVipMoneyInput + t;
            if (int.Parse(n_t) == 0)
            {
                return;
            }
            else
            {
                int money = int.Parse(n_t);
                // The largest amount still allowed today. Example: limit 1000 and counter 990 give
                // 10, so typing "15" becomes 10 with a tip. If the cap is below 2, the amount is
                // raised to 2.
                int moneyMax = m_LuckyPacketLimit - GameManager.gameManager.MissionManager.Missions.GetMissionDataById(EMissionDataId.EMDGuildLuckyPacketDay);
                if (money > moneyMax)
                {
                    money = moneyMax;
                    if (money < 2)
                    {
                        money = 2;
                    }
					MessageTipManager.ShowTips(1663105);
                }
                // The buffer keeps the clamped value, so further digits append to it. Example:
                // with a cap of 10, "10" plus 3 is "103", which clamps back to 10.
                mVipMoneyInput = money.ToString();
                m_VipMoneyLabel.text = money.ToString();
				m_VipShowLabel.text = money.ToString();
            }
        }
        if (m_CurCalculatorType == 2)
        {
            string n_t = mVipCountInput + t;
            if (int.Parse(n_t) == 0)
            {
                return;
            }
            else
            {
                int num = int.Parse(n_t);
                // The count is capped only by the guild member count here; a count above the
                // amount is caught later by the send check.
                int numMax = GameManager.gameManager.GuildManager.GetGuildMemList().Count;
                if (num > numMax)
                {
                    num = numMax;
                    MessageTipManager.ShowTips(1663166);
                }
                mVipCountInput = num.ToString();
                m_VipCountLabel.text = num.ToString();
            }
        }
    }

	/// <summary>
	/// Closes the calculator, clears both buffers, and parses the labels into m_VipMoney and
	/// m_VipCount with minimums 2 and 1. Only this handler and OnClickCalcMaskBtn commit calculator
	/// input.
	/// </summary>
	public void OnClickCalcOkBtn()
	{
		m_Calculator.SetActive(false);
        mVipMoneyInput = null;
        mVipCountInput = null;
		if (string.IsNullOrEmpty(m_VipMoneyLabel.text))
        {
			m_VipMoneyLabel.text = "2";
			m_VipMoney = 2;
			m_VipShowLabel.text = m_VipMoneyLabel.text;
		}else{
			m_VipMoney = int.Parse(m_VipMoneyLabel.text);
			if(m_VipMoney < 2)
			{
				m_VipMoneyLabel.text = "2";
				m_VipMoney = 2;
				m_VipShowLabel.text = m_VipMoneyLabel.text;
			}
		}
        if (string.IsNullOrEmpty(m_VipCountLabel.text))
        {
			m_VipCountLabel.text = "1";
			m_VipCount = 1;
        }else{
			m_VipCount = int.Parse(m_VipCountLabel.text);
			if(m_VipCount < 1)
			{
				m_VipCountLabel.text = "1";
				m_VipCount = 1;
			}
		}
	}

	/// <summary>
	/// Does exactly what OnClickCalcOkBtn does, so closing by the mask also keeps the typed values.
	/// </summary>
	public void OnClickCalcMaskBtn()
	{
		m_Calculator.SetActive(false);
        mVipMoneyInput = null;
        mVipCountInput = null;
		if (string.IsNullOrEmpty(m_VipMoneyLabel.text))
        {
			m_VipMoneyLabel.text = "2";
			m_VipMoney = 2;
			m_VipShowLabel.text = m_VipMoneyLabel.text;
        }else{
			m_VipMoney = int.Parse(m_VipMoneyLabel.text);
			if(m_VipMoney < 2)
			{
				m_VipMoneyLabel.text = "2";
				m_VipMoney = 2;
				m_VipShowLabel.text = m_VipMoneyLabel.text;
			}
		}
        if (string.IsNullOrEmpty(m_VipCountLabel.text))
        {
			m_VipCountLabel.text = "1";
			m_VipCount = 1;
        }else{
			m_VipCount = int.Parse(m_VipCountLabel.text);
			if(m_VipCount < 1)
			{
				m_VipCountLabel.text = "1";
				m_VipCount = 1;
			}
		}
	}

	/// <summary>
	/// Drops the last digit by integer division by 10, e.g. "157" becomes 15. When the result is 0,
	/// as with "7", it becomes the minimum (2 for amount, 1 for count) and the buffer is cleared,
	/// so the next digit starts a new number.
	/// </summary>
	public void OnClickCalcClearBtn()
	{
		if (m_CurCalculatorType == 1)
        {
			if (string.IsNullOrEmpty(m_VipMoneyLabel.text))
				return;
			string n_2 = m_VipMoneyLabel.text;
			int n_1 = int.Parse(n_2) / 10;
            n_2 = n_1.ToString();
            if (int.Parse(n_2) == 0)
            {
                n_2 = "2";
                mVipMoneyInput = null;
            }
            int n = int.Parse(n_2);
            string s = n.ToString();
			m_VipMoneyLabel.text = s;
			m_VipShowLabel.text = s;
            // A buffer that is still null stays null, so after a clear with nothing typed, the
            // next digit replaces the label value instead of appending to it.
            if (mVipMoneyInput != null)
            {
                mVipMoneyInput = s;
            }
        }else if (m_CurCalculatorType == 2)
        {
			if (string.IsNullOrEmpty(m_VipCountLabel.text))
				return;
			string n_2 = m_VipCountLabel.text;
			int n_1 = int.Parse(n_2) / 10;
            n_2 = n_1.ToString();
            if (int.Parse(n_2) == 0)
            {
                n_2 = "1";
                mVipCountInput = null;
            }
            int n = int.Parse(n_2);
            string s = n.ToString();
            m_VipCountLabel.text = s;
            if (mVipCountInput != null)
            {
                mVipCountInput = s;
            }
        }
	}
	/// <summary>
	/// 0 until a calculator button is pressed, then 1 or 2. It keeps its last value after the
	/// calculator closes.
	/// </summary>
	int m_CurCalculatorType;

	/// <summary>
	/// Runs the disable cleanup for this window, then removes the enable and disable listeners that
	/// Awake registered.
	/// </summary>
	public override void Dispose()
	{
		HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.AddOnEnableListener, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.AddOnDisableListener, HandleOnDisable);
    }
}
