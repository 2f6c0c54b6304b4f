/*
 * Fills one row of the guild lucky packet list and routes clicks on it. Awake binds the labels,
 * the head sprite and the state objects by fixed index, and wires the first three buttons to one
 * shared handler. SetGuildLuckyPacketUnit stores the packet Guid, fills the text and head icon,
 * and turns on action objects from the packet state, whether the main player sent it and whether
 * the player is among its receivers. OnClickOpBtn reads those active flags to choose its action,
 * so a row must be filled before it is clicked.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class GuildLuckyPacketUnit : ComponentBase
{
	private UILabel m_NameLabel;

	private UILabel m_ContentLabel;

	private UILabel m_DescLabel;

	private UILabel m_lbCount;

	private UISprite m_HeadIcon;

	private GameObject m_Send;

	private GameObject m_None;

	private GameObject m_Open;

	private GameObject m_Already;

	private GameObject m_Miss;

	private GameObject m_Check;

	private GameObject m_SendBG;

	private long m_Guid;

	public override void Awake()
	{
		InitInspector();
	}

	private void InitInspector()
	{
		// Fields are taken by position, so the lists must hold at least four labels, one sprite,
		// seven objects and three buttons in this order.
		AttributeList attrList = GetAttrList();
		List<GameObject> gameObjectLstAttr = attrList.m_lstGameObj;
		List<UILabel> uiLabelLstAttr = attrList.m_lstLabel;
		List<UISprite> uiSpriteLstAttr = attrList.m_lstSprite;
		List<UITexture> textureLstAttr = attrList.m_lstTexture;
		List<UIButton> uiBtnLstAttr = attrList.m_lstUIButton;
		m_NameLabel = uiLabelLstAttr[0];
		m_ContentLabel = uiLabelLstAttr[1];
		m_DescLabel = uiLabelLstAttr[2];
		m_lbCount = uiLabelLstAttr[3];
		m_HeadIcon = uiSpriteLstAttr[0];
		m_Send = gameObjectLstAttr[0];
		m_None = gameObjectLstAttr[1];
		m_Open = gameObjectLstAttr[2];
		m_Already = gameObjectLstAttr[3];
		m_Miss = gameObjectLstAttr[4];
		m_Check = gameObjectLstAttr[5];
		m_SendBG = gameObjectLstAttr[6];
		// All three buttons share one handler, so which action runs depends on which objects are
		// active, not on which button was pressed.
		for (int i = 0; i < 3; i++)
		{
			ixlavo.hotfix.Utils.RegistButtonOnClickEnvent(uiBtnLstAttr[i], OnClickOpBtn);
		}
	}

	/// <summary>
	/// Only the references are cleared; m_Guid keeps its last value.
	/// </summary>
	public override void Dispose()
	{
		m_NameLabel = null;
		m_ContentLabel = null;
		m_DescLabel = null;
		m_lbCount = null;
		m_HeadIcon = null;
		m_Send = null;
		m_None = null;
		m_Open = null;
		m_Already = null;
		m_Miss = null;
		m_Check = null;
		m_SendBG = null;
	}

	/// <summary>
	/// Every action object is hidden first, so a reused row never keeps an action from its previous
	/// packet. m_SendBG is not reset here, and a state outside 1–3 leaves every listed
	/// action hidden.
	/// </summary>
	public void SetGuildLuckyPacketUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket LuckyPacket)
	{
		m_Guid = LuckyPacket.Guid;
		m_NameLabel.text = LuckyPacket.SenderName;
		// The head icon comes from a chain of table lookups. If any step returns null, the sprite
		// keeps the name it already had.
		Tab_OccupationBase dataById = DataInstance<Tab_OccupationBase>.Instance.GetDataById(LuckyPacket.SenderMemPai);
		if (dataById != null)
		{
			Tab_RoleBaseAttr dataById2 = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(dataById.RoleBaseId);
			if (dataById2 != null)
			{
				Tab_CharModel dataById3 = DataInstance<Tab_CharModel>.Instance.GetDataById(dataById2.CharModelID);
				if (dataById3 != null)
				{
					m_HeadIcon.spriteName = dataById3.HeadPic;
				}
			}
		}
		m_ContentLabel.text = LuckyPacket.Content;
		m_DescLabel.text = LuckyPacket.Desc;
		long guid = Singleton<ObjManager>.Instance.MainPlayer.GUID;
		m_Send.SetActive(false);
		m_None.SetActive(false);
		m_Open.SetActive(false);
		m_Already.SetActive(false);
		m_Miss.SetActive(false);
		m_Check.SetActive(false);
		m_DescLabel.gameObject.SetActive(true);
		// Example: state 2 sent by the main player shows Send and the money count. State 2 sent by
		// anyone else shows None.
		if (LuckyPacket.State == 2)
		{
			if (LuckyPacket.SenderGuid == guid)
			{
				m_Send.SetActive(true);
				m_SendBG.SetActive(true);
				m_lbCount.text = LuckyPacket.MoneyNum.ToString();
			}
			else
			{
				m_SendBG.SetActive(false);
				m_None.SetActive(true);
			}
		}
		else if (LuckyPacket.State == 1)
		{
			// State 1: a player already listed as a receiver gets Already and Check with the
			// description hidden; anyone else gets Open.
			if (LuckyPacket.CopyReceiverGuid.Contains(guid))
			{
				m_Already.SetActive(true);
				m_Check.SetActive(true);
				m_DescLabel.gameObject.SetActive(false);
			}
			else
			{
				m_Open.SetActive(true);
				// The effect is created only while m_Open has no children, so filling the same row
				// again does not stack copies.
				if (m_Open.transform.childCount == 0)
				{
					EffectManager.Instance.CreateEffect("UIEffect/BG_UI_kaihongbao_01", m_Open, 0, "", -1, null);
				}
			}
		}
		else if (LuckyPacket.State == 3)
		{
			// State 3 always shows Check and hides the description. Already or Miss is chosen by
			// whether the player is a receiver.
			if (LuckyPacket.CopyReceiverGuid.Contains(guid))
			{
				m_Already.SetActive(true);
			}
			else
			{
				m_Miss.SetActive(true);
			}
			m_Check.SetActive(true);
			m_DescLabel.gameObject.SetActive(false);
		}
	}

	public void OnClickOpBtn()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		// Checks run in order Send, Open, then Check. When several objects are active, only the
		// first match acts.
		if (m_Send.activeSelf)
		{
			// The event payload is null if the pool no longer holds a packet with this Guid.
			CEventManager.Instance.FireEvent(EEventType.EVENT_MESSAGE_GUILD_REMOVE_PACKET, GetGuildLuckyPacketByGuid(m_Guid));
		}
		else if (m_Open.activeSelf)
		{
			// On this path, sound 22003 plays a second time after the one at the top of the
			// method.
			GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
			GC_DispatchEventList.CG_OpGuildLuckyPacket message = new GC_DispatchEventList.CG_OpGuildLuckyPacket
			{
				Guid = m_Guid,
				Op = 3
			};
			NetworkSystem.Instance.SendMessage(message);
		}
		else if (m_Check.activeSelf)
		{
			CEventManager.Instance.FireEvent(EEventType.EVENT_MESSAGE_GUILD_TO_LOOKPACKET_RECEIVER, GetGuildLuckyPacketByGuid(m_Guid));
		}
	}

	private GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket GetGuildLuckyPacketByGuid(long Guid)
	{
		// Scans linearly and returns the first packet with a matching Guid. Returns null when the
		// list is null or nothing matches.
		if (GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList != null)
		{
			List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildLuckyPacket> guildLuckyPacketList = GameManager.gameManager.PlayerDataPool.GuildLuckyPacketList;
			for (int i = 0; i < guildLuckyPacketList.Count; i++)
			{
				if (Guid == guildLuckyPacketList[i].Guid)
				{
					return guildLuckyPacketList[i];
				}
			}
		}
		return null;
	}
}
