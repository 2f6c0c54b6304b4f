/*
 * Fills one guild member row and opens a member popup when the row is clicked. Awake sets two
 * color prefixes, binds the fields by fixed index and adds the click handler to the first button.
 * SetGuildListItem formats every label with the online or offline prefix, picks the realm sprite
 * and badge state, and turns join and last-login times into text. The click handler reads the
 * member guid from the root object's name and uses the child objects "Idx", "SelectIcon" and
 * "BGOdd" to mark the selection and place the popup.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class GuildMemberItem : ComponentBase
{
	private GrayUISprite m_Paragon;

	private UISprite m_MenPaiIcon;

	private UISprite m_RealmIcon;

	private UILabel m_NameLabel;

	private UILabel m_VipLabel;

	private UILabel m_Level;

	private UILabel m_MenPai;

	private UILabel m_Position;

	private UILabel m_CurWeekContribution;

	private UILabel m_CurHaveContribution;

	private UILabel m_HistoryContribution;

	private UILabel m_JoinTime;

	private UILabel m_LastTime;

	private UILabel m_CurMonthDonate;

	private UILabel m_CurMonthGet;

	private UILabel m_HistoryDonate;

	private UILabel m_Realm;

	private string normalColor;

	private string unOnlineColor;

	private void InitVariables()
	{
		// Bracketed hex strings are NGUI color tags. Prepending one to a label's text colors the
		// whole row by online state.
		normalColor = "[1C2832]";
		unOnlineColor = "[7b848b]";
	}

	private void InitInspector()
	{
		AttributeList attrList = GetAttrList();
		List<GameObject> gameObjectLstAttr = attrList.m_lstGameObj;
		List<UILabel> uiLabelLstAttr = attrList.m_lstLabel;
		List<UISprite> uiSpriteLstAttr = attrList.m_lstSprite;
		List<UITexture> textureLstAttr = attrList.m_lstTexture;
		List<UIButton> uibtnLstAttr = attrList.m_lstUIButton;
		// m_Paragon comes from the GrayUISprite component on the first game object, not from the
		// sprite list.
		m_Paragon = gameObjectLstAttr[0].GetComponent<GrayUISprite>();
		m_MenPaiIcon = uiSpriteLstAttr[0];
		m_RealmIcon = uiSpriteLstAttr[1];
		m_NameLabel = uiLabelLstAttr[0];
		m_VipLabel = uiLabelLstAttr[1];
		m_Level = uiLabelLstAttr[2];
		m_MenPai = uiLabelLstAttr[3];
		m_Position = uiLabelLstAttr[4];
		m_CurWeekContribution = uiLabelLstAttr[5];
		m_CurHaveContribution = uiLabelLstAttr[6];
		m_HistoryContribution = uiLabelLstAttr[7];
		m_JoinTime = uiLabelLstAttr[8];
		m_LastTime = uiLabelLstAttr[9];
		m_CurMonthDonate = uiLabelLstAttr[10];
		m_CurMonthGet = uiLabelLstAttr[11];
		m_HistoryDonate = uiLabelLstAttr[12];
		m_Realm = uiLabelLstAttr[13];
		uibtnLstAttr[0].onClick.Add(new EventDelegate(GuildMemberItemBtnOnClick));
	}

	private string GetOnlineColor(bool isOnline)
	{
		if (isOnline)
		{
			return normalColor;
		}
		return unOnlineColor;
	}

	public override void Awake()
	{
		InitVariables();
		InitInspector();
	}

	public void SetGuildListItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember item)
	{
		string onlineColor = GetOnlineColor(item.IsOnline);
		m_MenPaiIcon.spriteName = GuildChooseTabUI.GetMenPaiIconName(item.MenPai, item.IsOnline);
		m_NameLabel.text = onlineColor + item.CharName;
		if (item.VipLevel > 0)
		{
			m_VipLabel.text = "V" + item.VipLevel;
		}
		else
		{
			m_VipLabel.text = string.Empty;
		}
		// Pads the realm level to two digits: level 3 gives "JJ03" and level 12 gives "JJ12".
		if (item.RealmBigLevel < 10)
		{
			m_RealmIcon.spriteName = "JJ0" + item.RealmBigLevel;
		}
		else
		{
			m_RealmIcon.spriteName = "JJ" + item.RealmBigLevel;
		}
		m_Level.text = onlineColor + ixlavo.hotfix.Utils.GetLvlString(item.CharLevel, true);
		// The badge shows only above level 370, and it is grayed while the member is offline.
		m_Paragon.gameObject.SetActive(item.CharLevel > 370);
		if (item.IsOnline)
		{
			m_Paragon.ClearGray();
		}
		else
		{
			m_Paragon.SetGray();
		}
		// The job name is looked up by the sum of the two fields. For example, MenPai 10 with
		// ChangeJobLevel 2 looks up id 12.
		m_MenPai.text = onlineColor + GuildManager.GetMenPaiName(item.MenPai + item.ChangeJobLevel);
		m_Position.text = onlineColor + GetPositionName(item.GuildPosition, item.GroupId);
		m_CurHaveContribution.text = onlineColor + item.CurContribute;
		m_CurWeekContribution.text = onlineColor + item.ThisWeekContribute;
		m_HistoryContribution.text = onlineColor + item.TotalContribute;
		m_CurMonthDonate.text = onlineColor + item.NowDonationNum;
		m_CurMonthGet.text = onlineColor + item.NowRequestNum;
		m_HistoryDonate.text = onlineColor + item.AllDonationNum;
		// JoinTime is read as DateTime ticks, in 100-nanosecond units since year 1.
		DateTime dateTime = new DateTime(item.JoinTime);
		m_JoinTime.text = onlineColor + dateTime.ToString("yyyy-MM-dd");
		// Online members get a fixed string, and offline members with LastLoginTime 0 get another.
		// All other members get the elapsed time.
		if (item.IsOnline)
		{
			m_LastTime.text = onlineColor + StrDictionary.GetClientDictionaryString("#{1663139}");
		}
		else if (item.LastLoginTime == 0L)
		{
			m_LastTime.text = onlineColor + StrDictionary.GetClientDictionaryString("#{1663140}");
		}
		else
		{
			// CurServerTime is multiplied by 10000 to become ticks (10,000 ticks per millisecond).
			// Example: a gap of 90 minutes gives TotalHours 1.5, shown as "1" plus the hour
			// suffix; a gap of 30 hours shows "1" plus the day suffix.
			TimeSpan timeSpan = new DateTime(ServerTimeHelper.CurServerTime * 10000) - new DateTime(item.LastLoginTime);
			if (timeSpan.TotalHours < 1.0)
			{
				m_LastTime.text = onlineColor + (int)timeSpan.TotalMinutes + StrDictionary.GetClientDictionaryString("#{1663141}");
			}
			else if (timeSpan.TotalDays < 1.0)
			{
				m_LastTime.text = onlineColor + (int)timeSpan.TotalHours + StrDictionary.GetClientDictionaryString("#{1663142}");
			}
			else
			{
				m_LastTime.text = onlineColor + (int)timeSpan.TotalDays + StrDictionary.GetClientDictionaryString("#{1663143}");
			}
		}
	}

	/// <summary>
	/// Returns null and logs an error when the position is not in the table. Positions 4 and 5 get
	/// the group number placed between two dictionary strings ahead of the name.
	/// </summary>
	private string GetPositionName(int position, int groupId)
	{
		string result = null;
		Tab_GuildPermission dataById = DataInstance<Tab_GuildPermission>.Instance.GetDataById(position);
		if (dataById == null)
		{
			Debug.LogError("未找到，职位是否正确");
			return result;
		}
		result = dataById.Name;
		if (position == 5 || position == 4)
		{
			result = StrDictionary.GetClientDictionaryString("#{1663089}") + groupId + StrDictionary.GetClientDictionaryString("#{1663090}") + result;
		}
		return result;
	}

	/// <summary>
	/// Returns the name from the advanced data for the big level, cast to eBigLevel. If there is
	/// none, it returns null and logs an error.
	/// </summary>
	private string GetRealmName(int bigLevel, int smallLevel)
	{
		string result = null;
		Tab_AdvancedBase advancedDataByLevel = RealmData.GetAdvancedDataByLevel((eBigLevel)bigLevel);
		if (advancedDataByLevel != null)
		{
			result = advancedDataByLevel.Name;
		}
		else
		{
			Debug.LogError("未能成功获取境界名字");
		}
		return result;
	}

	public void GuildMemberItemBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		// The root object's name must parse as a long and the "Idx" label as an int, or Parse
		// throws.
		long guid = long.Parse(base.rootObj.name);
		int num = int.Parse(base.rootObj.transform.Find("Idx").GetComponent<UILabel>().text);
		base.rootObj.transform.Find("SelectIcon").gameObject.SetActive(true);
		GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember guildMemberData = GameManager.gameManager.GuildManager.GetGuildMemberData(guid);
		// Converts BGOdd's world position into the first UIRoot's local space, then lowers it by
		// half the sprite's height so the popup anchors at the row's bottom edge.
		Vector3 localPosition = UIRoot.list[0].transform.InverseTransformPoint(base.rootObj.transform.Find("BGOdd").transform.position);
		localPosition.y -= base.rootObj.transform.Find("BGOdd").GetComponent<UISprite>().height / 2;
		PopTip.Instance.ShowPopGuildMemberUI(localPosition, true, guildMemberData);
		// Passes the row's root object so that listeners know which row was selected.
		CEventManager.Instance.FireEvent(EEventType.EVENT_SELECT_GUILDMEMBER_ITEM, base.rootObj);
	}

	private void UpdateMessage()
	{
		// Fires the event without any payload.
		CEventManager.Instance.FireEvent(EEventType.EVENT_UI_GUILD_UPDATE_DSTROY_TIME);
	}
}
