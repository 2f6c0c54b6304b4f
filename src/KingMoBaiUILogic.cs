/*
 * Runs a message panel for the king NPC that the main player has selected. Awake reads widgets and
 * buttons from the AttributeList in a fixed order and fills the quick-message labels. It then
 * shows the king's rank icons, names, slogans and rendered model, loads the king's message list
 * and subscribes to the king-message event. Each Update polls the cooldown for the king's slot and
 * moves the input label when its width crosses a threshold. LateUpdate repositions the message
 * table after a rebuild. A message is sent only when the cooldown is over and the text is
 * acceptable, carrying the king guid, the filtered text and the slot index.
 */
using System;
using System.Collections.Generic;
using Games.FakeObject;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using UnityEngine;

public class KingMoBaiUILogic : ComponentBase
{
	private UISprite m_RankTitleIcon;

	private UISprite m_RankNumIcon;

	private UILabel m_GuildName;

	private UILabel m_PlayerName;

	private UITexture m_MainTex;

	private GameObject m_XuanYanRoot;

	private UIScrollView m_MsgScrollView;

	private UITable m_MsgTable;

	private GameObject m_MoBaiMessageItemObj;

	private UIInput m_KingMessage;

	private UILabel m_KingMsgLabel;

	private GameObject m_QuickMsgPanel;

	private GameObject m_QuickMsgRoot;

	private GameObject m_CDIcon;

	private UILabel m_CDLabel;

	private Obj_NPC m_King;

	private FakeObject m_FakeObject;

	/// <summary>
	/// Sprite names indexed by slot (base id % 10), so only slots 0 to 2 are valid.
	/// </summary>
	private string[] m_NumIcons;

	private string[] m_TitleIcons;

	/// <summary>
	/// Set when the message rows are rebuilt. LateUpdate clears it and repositions the table once.
	/// </summary>
	private bool m_bIsUpdate;

	/// <summary>
	/// Cooldown state that UpdateCDTime works out every frame. MoBaiBtnOnClick reads it to block
	/// sending.
	/// </summary>
	private bool m_bIsCD;

	/// <summary>
	/// The selected king's slot, 0 to 2. It stays -1 until InitKing finds a king.
	/// </summary>
	private int m_KingIndex;

	/// <summary>
	/// Whether the input label is currently pivoted right. ChangeInputLabelPos uses it so ChangePos
	/// runs only when the width crosses the threshold.
	/// </summary>
	private bool m_IsPosRight;

	private void InitAttrbutes()
	{
		this.m_NumIcons = new string[]
		{
			"paiming_01",
			"paiming_02",
			"paiming_03"
		};
		this.m_TitleIcons = new string[]
		{
			"kingmobai_10",
			"kingmobai_06",
			"kingmobai_03"
		};
		this.m_KingIndex = -1;
		this.m_bIsUpdate = false;
		this.m_bIsCD = false;
		// The AttributeList order is fixed: entries 0 to 14 are widgets and entries 15 to 23 are
		// buttons. Any change to the prefab list's order must be matched here.
		List<GameObject> lstGameObj = base.rootObj.GetComponent<AttributeList>().m_lstGameObj;
		this.m_RankTitleIcon = lstGameObj[0].GetComponent<UISprite>();
		this.m_RankNumIcon = lstGameObj[1].GetComponent<UISprite>();
		this.m_GuildName = lstGameObj[2].GetComponent<UILabel>();
		this.m_PlayerName = lstGameObj[3].GetComponent<UILabel>();
		this.m_MainTex = lstGameObj[4].GetComponent<UITexture>();
		this.m_XuanYanRoot = lstGameObj[5];
		this.m_MsgScrollView = lstGameObj[6].GetComponent<UIScrollView>();
		this.m_MsgTable = lstGameObj[7].GetComponent<UITable>();
		this.m_MoBaiMessageItemObj = lstGameObj[8];
		this.m_KingMessage = lstGameObj[9].GetComponent<UIInput>();
		this.m_KingMsgLabel = lstGameObj[10].GetComponent<UILabel>();
		this.m_QuickMsgPanel = lstGameObj[11];
		this.m_QuickMsgRoot = lstGameObj[12];
		this.m_CDIcon = lstGameObj[13];
		this.m_CDLabel = lstGameObj[14].GetComponent<UILabel>();
		lstGameObj[15].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.CloseUIBtnOnClick)));
		lstGameObj[16].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.HelpBtnOnClick)));
		lstGameObj[17].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.QuickBtnOnClick)));
		lstGameObj[18].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.MoBaiBtnOnClick)));
		lstGameObj[19].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.Quick0BtnOnClick)));
		lstGameObj[20].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.Quick1BtnOnClick)));
		lstGameObj[21].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.Quick2BtnOnClick)));
		lstGameObj[22].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.Quick3BtnOnClick)));
		lstGameObj[23].GetComponent<UIButton>().onClick.Add(new EventDelegate(new EventDelegate.Callback(this.CloseQuickPanel)));
	}

	public override void Awake()
	{
		// The order matters. InitAttrbutes sets the arrays and widgets that InitKing uses,
		// InitKing sets the m_King that OnEnable needs to load messages, and Start shows the model
		// that InitKing built.
		this.InitAttrbutes();
		this.InitQuickMsg();
		this.InitKing();
		this.OnEnable();
		this.Start();
	}

	private void Start()
	{
		if (this.m_FakeObject != null)
		{
			this.m_FakeObject.ShowFakeObj();
		}
	}

	private void OnEnable()
	{
		// Loads the messages now, then reloads them on every king-message event.
		this.UpdateKingMessage();
		CEventManager.Instance.RegisterEvent(EEventType.KingMsg, new MyEventHandler(this.UpdateKingMessage));
	}

	private void OnDisable()
	{
		CEventManager.Instance.UnRegisterEvent(EEventType.KingMsg, new MyEventHandler(this.UpdateKingMessage));
		// This path hides the model with false. OnDestroy hides it with true, and Dispose runs
		// both in that order.
		if (this.m_FakeObject != null)
		{
			this.m_FakeObject.HideFakeObj(false);
		}
	}

	private void OnDestroy()
	{
		if (this.m_FakeObject != null)
		{
			this.m_FakeObject.HideFakeObj(true);
		}
	}

	public override void Dispose()
	{
		this.OnDisable();
		this.OnDestroy();
		this.m_RankTitleIcon = null;
		this.m_RankNumIcon = null;
		this.m_GuildName = null;
		this.m_PlayerName = null;
		this.m_MainTex = null;
		this.m_XuanYanRoot = null;
		this.m_MsgScrollView = null;
		this.m_MsgTable = null;
		this.m_MoBaiMessageItemObj = null;
		this.m_KingMessage = null;
		this.m_KingMsgLabel = null;
		this.m_QuickMsgPanel = null;
		this.m_QuickMsgRoot = null;
		this.m_CDIcon = null;
		this.m_CDLabel = null;
		this.m_King = null;
		this.m_FakeObject = null;
		this.m_NumIcons = null;
		this.m_TitleIcons = null;
		this.m_bIsUpdate = false;
		this.m_bIsCD = false;
		this.m_KingIndex = 0;
	}

	public override void Update()
	{
		this.UpdateCDTime();
		this.ChangeInputLabelPos();
		if (this.m_FakeObject != null)
		{
			this.m_FakeObject.Update();
		}
	}

	private void ChangeInputLabelPos()
	{
		// Switches at a width of 214 and remembers the state. A label 230 wide moves to the right
		// pivot once and stays there until its width drops below 214.
		if (!this.m_IsPosRight)
		{
			if (this.m_KingMsgLabel.width >= 214)
			{
				this.m_IsPosRight = true;
				this.ChangePos(this.m_IsPosRight);
			}
		}
		else if (this.m_KingMsgLabel.width < 214)
		{
			this.m_IsPosRight = false;
			this.ChangePos(this.m_IsPosRight);
		}
	}

	private void ChangePos(bool right)
	{
		if (right)
		{
			// The two anchor points are mirror images at x = 105 and x = -105.
			this.m_KingMsgLabel.pivot = UIWidget.Pivot.Right;
			this.m_KingMsgLabel.transform.localPosition = new Vector3(105f, 0f, 0f);
		}
		else
		{
			this.m_KingMsgLabel.pivot = UIWidget.Pivot.Left;
			this.m_KingMsgLabel.transform.localPosition = new Vector3(-105f, 0f, 0f);
		}
	}

	private void LateUpdate()
	{
		if (this.m_bIsUpdate)
		{
			this.m_bIsUpdate = false;
			// Runs in LateUpdate after this frame's rows exist, so the table lays them out before
			// the scroll view is reset.
			this.m_MsgTable.Reposition();
			this.m_MsgScrollView.ResetPosition();
		}
	}

	private void InitKing()
	{
		Obj_Character selectTarget = Singleton<ObjManager>.Instance.MainPlayer.SelectTarget;
		// Nothing is set up unless the target is a king NPC with avatar data. Otherwise m_King
		// stays null, and message loading, the cooldown display and sending all do nothing.
		if (selectTarget == null || selectTarget.ObjType != GameDefine_Globe.OBJ_TYPE.OBJ_NPC)
		{
			return;
		}
		Obj_NPC obj_NPC = selectTarget as Obj_NPC;
		if (obj_NPC.NPCType == NPCType.KING && obj_NPC.m_KingAvatarData != null)
		{
			this.m_King = obj_NPC;
			// The slot is the base id's last digit, so 1001 % 10 = 1 picks the second title and
			// number icons and the slot-1 slogans. The last digit must be 0 to 2 to index the
			// three-entry icon arrays.
			this.m_KingIndex = obj_NPC.BaseAttr.RoleBaseID % 10;
			this.m_RankTitleIcon.spriteName = this.m_TitleIcons[obj_NPC.RoleBaseId % 10];
			this.m_RankNumIcon.spriteName = this.m_NumIcons[obj_NPC.RoleBaseId % 10];
			this.m_GuildName.text = obj_NPC.m_KingAvatarData.GuildName;
			this.m_PlayerName.text = obj_NPC.m_KingAvatarData.Name;
			this.InitFakeObj(obj_NPC);
			int kingIndex = this.m_KingIndex;
			// Each slot reads its own pair of dictionary keys for the two slogan lines, with any
			// "Nil" or "nil" text removed.
			if (kingIndex != 0)
			{
				if (kingIndex != 1)
				{
					if (kingIndex == 2)
					{
						this.m_XuanYanRoot.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{9211}", new object[0]).Replace("Nil", string.Empty).Replace("nil", string.Empty);
						this.m_XuanYanRoot.transform.GetChild(1).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{9212}", new object[0]).Replace("Nil", string.Empty).Replace("nil", string.Empty);
					}
				}
				else
				{
					this.m_XuanYanRoot.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{9209}", new object[0]).Replace("Nil", string.Empty).Replace("nil", string.Empty);
					this.m_XuanYanRoot.transform.GetChild(1).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{9210}", new object[0]).Replace("Nil", string.Empty).Replace("nil", string.Empty);
				}
			}
			else
			{
				this.m_XuanYanRoot.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{9207}", new object[0]).Replace("Nil", string.Empty).Replace("nil", string.Empty);
				this.m_XuanYanRoot.transform.GetChild(1).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{9208}", new object[0]).Replace("Nil", string.Empty).Replace("nil", string.Empty);
			}
		}
	}

	private void InitFakeObj(Obj_NPC vNpc)
	{
		GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingAvatarData m_KingAvatarData = vNpc.m_KingAvatarData;
		if (m_KingAvatarData == null)
		{
			return;
		}
		// The model is built only if the avatar's cloth skin and that skin's model row both exist.
		// Otherwise the method returns without creating a model.
		Tab_PlayerSkinBase skin = DataInstance<Tab_PlayerSkinBase>.Instance.GetDataById(m_KingAvatarData.ClothAvatarUnit.Id);
		if (skin == null)
		{
			return;
		}
		Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(skin.ModelID);
		if (charModel == null)
		{
			return;
		}
		if (this.m_FakeObject == null)
		{
			this.m_FakeObject = new FakeObject();
		}
		// The init id is MenPai times 100 plus 1, so a MenPai of 3 gives 301.
		int iInitId = m_KingAvatarData.MenPai * 100 + 1;
		this.m_FakeObject.initFakeObject(iInitId, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.FOT_UI, -1, m_KingAvatarData.WingId, m_KingAvatarData.MenPai, m_KingAvatarData.StartNum, -1, -1, -1, EFakeObjActivityAvatarType.NORMAL);
		// The panel texture shows the fake-object camera's render target, which is how the model
		// appears in the UI.
		this.m_MainTex.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
	}

	private void UpdateKingMessage()
	{
		if (this.m_King != null && this.m_King.m_KingAvatarData != null)
		{
			List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDKingMsgUnit> kingMsgByGuid = GameManager.gameManager.ChatManager.GetKingMsgByGuid(this.m_King.m_KingAvatarData.Guid);
			if (kingMsgByGuid != null && kingMsgByGuid.Count > 0)
			{
				// Rebuilds from scratch: the old rows are destroyed and one row is cloned from the
				// template for each message. A null or empty list leaves the old rows in place.
				NGUITools.DestroyChildren(this.m_MsgTable.transform);
				for (int i = 0; i < kingMsgByGuid.Count; i++)
				{
					GameObject gameObject = NGUITools.AddChild(this.m_MsgTable.gameObject, this.m_MoBaiMessageItemObj, true);
					// Rows for VIP senders show the badge and move the name to x = 80. Other rows
					// hide the badge and put the name at x = 15.
					if (kingMsgByGuid[i].VIPLvl != 0)
					{
						gameObject.transform.Find("VIP").gameObject.SetActive(true);
						gameObject.transform.Find("VIPBG").gameObject.SetActive(true);
						gameObject.transform.Find("Name").localPosition = new Vector3(80f, -11f, 0f);
					}
					else
					{
						gameObject.transform.Find("VIP").gameObject.SetActive(false);
						gameObject.transform.Find("VIPBG").gameObject.SetActive(false);
						gameObject.transform.Find("Name").localPosition = new Vector3(15f, -11f, 0f);
					}
					// The badge sprite name is the VIP level as text, so level 5 gives "5".
					gameObject.transform.Find("VIP").GetComponent<UISprite>().spriteName = string.Concat(kingMsgByGuid[i].VIPLvl);
					gameObject.transform.Find("Name").GetComponent<UILabel>().text = kingMsgByGuid[i].UserName;
					gameObject.transform.Find("Message").GetComponent<UILabel>().text = kingMsgByGuid[i].Message;
				}
				this.m_bIsUpdate = true;
			}
		}
	}

	private void UpdateCDTime()
	{
		if (this.m_King != null)
		{
			if (this.m_KingIndex == 0)
			{
				// Each slot reads its own cooldown id. Milliseconds left are divided by 1000 and
				// truncated, so 2500 ms gives 2 and the label shows 3. A value of 800 ms gives 0,
				// which counts as ready.
				int cdSecondsLeft = GameManager.gameManager.PlayerDataPool.CoolDownData.GetCdTimeLeft(40002) / 1000;
				if (cdSecondsLeft > 0)
				{
					this.m_bIsCD = true;
					if (!this.m_CDIcon.activeSelf)
					{
						this.m_CDIcon.SetActive(true);
					}
					this.m_CDLabel.text = StrDictionary.GetSimpleString(1662267, new object[0]) + (cdSecondsLeft + 1) + ")";
				}
				else
				{
					if (this.m_CDIcon.activeSelf)
					{
						this.m_CDIcon.SetActive(false);
					}
					this.m_bIsCD = false;
					this.m_CDLabel.text = StrDictionary.GetSimpleString(1662268, new object[0]);
				}
			}
			else if (this.m_KingIndex == 1)
			{
				int cdSecondsLeft = GameManager.gameManager.PlayerDataPool.CoolDownData.GetCdTimeLeft(40003) / 1000;
				if (cdSecondsLeft > 0)
				{
					this.m_bIsCD = true;
					if (!this.m_CDIcon.activeSelf)
					{
						this.m_CDIcon.SetActive(true);
					}
					this.m_CDLabel.text = StrDictionary.GetSimpleString(1662267, new object[0]) + (cdSecondsLeft + 1) + ")";
				}
				else
				{
					if (this.m_CDIcon.activeSelf)
					{
						this.m_CDIcon.SetActive(false);
					}
					this.m_bIsCD = false;
					this.m_CDLabel.text = StrDictionary.GetSimpleString(1662268, new object[0]);
				}
			}
			else if (this.m_KingIndex == 2)
			{
				int cdSecondsLeft = GameManager.gameManager.PlayerDataPool.CoolDownData.GetCdTimeLeft(40004) / 1000;
				if (cdSecondsLeft > 0)
				{
					this.m_bIsCD = true;
					if (!this.m_CDIcon.activeSelf)
					{
						this.m_CDIcon.SetActive(true);
					}
					this.m_CDLabel.text = StrDictionary.GetSimpleString(1662267, new object[0]) + (cdSecondsLeft + 1) + ")";
				}
				else
				{
					if (this.m_CDIcon.activeSelf)
					{
						this.m_CDIcon.SetActive(false);
					}
					this.m_bIsCD = false;
					this.m_CDLabel.text = StrDictionary.GetSimpleString(1662268, new object[0]);
				}
			}
		}
	}

	private void InitQuickMsg()
	{
		for (int i = 0; i < this.m_QuickMsgRoot.transform.childCount; i++)
		{
			// Quick-message child i gets dictionary key 9200 + i, so the third child gets #{9202}.
			// This matches the key that Quick2BtnOnClick puts into the input.
			this.m_QuickMsgRoot.transform.GetChild(i).Find("Label").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{" + (9200 + i) + "}", new object[0]);
		}
	}

	public void Quick0BtnOnClick()
	{
		this.m_KingMessage.value = StrDictionary.GetClientDictionaryString("#{9200}", new object[0]);
		this.CloseQuickPanel();
	}

	public void Quick1BtnOnClick()
	{
		this.m_KingMessage.value = StrDictionary.GetClientDictionaryString("#{9201}", new object[0]);
		this.CloseQuickPanel();
	}

	public void Quick2BtnOnClick()
	{
		this.m_KingMessage.value = StrDictionary.GetClientDictionaryString("#{9202}", new object[0]);
		this.CloseQuickPanel();
	}

	public void Quick3BtnOnClick()
	{
		this.m_KingMessage.value = StrDictionary.GetClientDictionaryString("#{9203}", new object[0]);
		this.CloseQuickPanel();
	}

	public void MoBaiBtnOnClick()
	{
		// During the cooldown only a tip is shown. Otherwise the message is sent only if the text
		// is non-empty, differs from the #{1669159} string and a king with avatar data is
		// selected.
		if (this.m_bIsCD)
		{
			MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662269, new object[0]));
		}
		else if (!string.IsNullOrEmpty(this.m_KingMessage.value) && !this.m_KingMessage.value.Equals(StrDictionary.GetClientDictionaryString("#{1669159}", new object[0])) && this.m_King != null && this.m_King.m_KingAvatarData != null)
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.CG_KingMessage_Ask cg_KingMessage_Ask = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_KingMessage_Ask();
			cg_KingMessage_Ask.Type = 3;
			cg_KingMessage_Ask.KingGuid = this.m_King.m_KingAvatarData.Guid;
			// The text goes through ChatTool.CheckShieldString before it is sent. Clearing the
			// input afterwards makes a second click fail the empty check, so the same text is not
			// sent twice.
			string value = ChatTool.CheckShieldString(this.m_KingMessage.value, new List<GC_DispatchEventList.UrlData>(), (EChannalType)8, false);
			cg_KingMessage_Ask.Message = value;
			cg_KingMessage_Ask.KingIndex = this.m_KingIndex;
			NetworkSystem.Instance.SendMessage(cg_KingMessage_Ask);
			this.m_KingMessage.value = string.Empty;
		}
	}

	public void QuickBtnOnClick()
	{
		this.m_QuickMsgPanel.SetActive(true);
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
	}

	public void CloseQuickPanel()
	{
		this.m_QuickMsgPanel.SetActive(false);
	}

	public void HelpBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		// Literal "\n" sequences in the help body become real line breaks.
		HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{9205}", new object[0]).Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{9204}", new object[0]), NGUIText.Alignment.Left);
	}

	public void CloseUIBtnOnClick()
	{
		UIManager.CloseUI(298, true, false, null, new object[0]);
		GameManager.gameManager.SoundManager.PlaySoundEffect(22002, 1f);
	}
}
