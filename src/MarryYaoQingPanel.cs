/*
 * Builds the wedding invitation panel: the first grid lists invitable friends or guild members,
 * chosen by BtnStage, and the second lists guests already in MarryBinKeList, with a count over
 * maximum label. Enabling the panel snapshots and sorts both candidate lists, subscribes to
 * ET_UPDATE_HUNYIN_INFO and draws everything; that event redraws from the stored snapshots without
 * re-sorting. Each invitable row is named with the character guid, which the invite click parses
 * back into a network request. The add button asks the server to raise the guest limit, with a
 * confirmation box shown while IsHunLiAdd is false.
 */
using UnityEngine;
using System.Collections;
using Shark;
using System.Collections.Generic;
using System.Linq;

public class MarryYaoQingPanel : ComponentBase
{
	public UIScrollView m_ScrollView_1;
	public UIGrid m_Grid_1;
	public UIScrollView m_ScrollView_2;
	public UIGrid m_Grid_2;
	public GameObject m_Tag;
	public UILabel m_Time;
	public UILabel m_Label;
	public GameObject m_Active_Btn_1;
	public GameObject m_Active_Btn_2;
	public GameObject m_AddBtn;
	public GameObject m_CloseBtn;
	/// <summary>
	/// 1 selects the friend list and 2 the guild list; InitPanelInfo redraws whichever is current.
	/// </summary>
	private int BtnStage;
	private Dictionary<long, FriendUnit> vFriendList;
	private Dictionary<long, GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember> vGuildList;

	/// <summary>
	/// Online names get color_1 and offline names color_2; both prefixes are ten characters long,
	/// which OnClickYaoQing relies on when it strips the prefix.
	/// </summary>
	private string color_1;
	private string color_2;

	
	/// <summary>
	/// Objects are read by fixed index 0 to 10, so the prefab's order must match. Tab clicks come
	/// from a sibling named Bg under each active marker's parent. The dictionaries are created
	/// before HandleOnEnable, so a player with no guild gets an empty guild list.
	/// </summary>
	public override void  Awake()
	{
		List<GameObject> objList = GetAttrList().m_lstGameObj;
		m_ScrollView_1 = objList[0].GetComponent<UIScrollView>();
		m_Grid_1 = objList[1].GetComponent<UIGrid>();
		m_ScrollView_2 = objList[2].GetComponent<UIScrollView>();
		m_Grid_2 = objList[3].GetComponent<UIGrid>();
		m_Tag = objList[4];
		m_Time = objList[5].GetComponent<UILabel>();
		m_Label = objList[6].GetComponent<UILabel>();
		m_Active_Btn_1 = objList[7];
		m_Active_Btn_2 = objList[8];
		m_AddBtn = objList[9];
		m_CloseBtn = objList[10];
		UIEventListener.Get(m_AddBtn).onClick = OnClickAddBtn;
		UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
		UIEventListener.Get(m_Active_Btn_1.transform.parent.Find("Bg").gameObject).onClick = OnClickFriend;
		UIEventListener.Get(m_Active_Btn_2.transform.parent.Find("Bg").gameObject).onClick = OnClickGuid;
		BtnStage = 1;
		vFriendList = new  Dictionary<long, FriendUnit>();
		vGuildList = new Dictionary<long, GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember>();
		color_1 = "[F4EDC6FF]";
		color_2 = "[ABABABFF]";
		HandleOnEnable(rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.ET_ON_PANEL_ENABLE, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.ET_ON_PANEL_DISABLE,HandleOnDisable);
	}
    public void HandleOnEnable(string vStr)
    {
        if (!IsEqualObjName(vStr))
        {
            return;
        }
		// Sorting happens only here, so changes in online state or level keep the old order until
		// the panel is enabled again.
		InitFriendListToSort();
		InitGuildListToSort();
        CEventManager.Instance.RegisterEvent(EEventType.ET_UPDATE_HUNYIN_INFO, InitPanelInfo);
		Init();
    }

    public void HandleOnDisable(string vStr)
    {
        if (!IsEqualObjName(vStr))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent(EEventType.ET_UPDATE_HUNYIN_INFO, InitPanelInfo);
    }
	
	public  override  void Dispose()
	{
		HandleOnDisable(rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_ON_PANEL_ENABLE, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_ON_PANEL_DISABLE,HandleOnDisable);
	}
	#region 排序
	/// <summary>
	/// Without a guild the previous vGuildList is kept, the empty one from Awake on first use.
	/// OrderBy on !IsOnline puts online members (false) first, then higher CharLevel first.
	/// </summary>
	private void InitGuildListToSort()
	{
		if(GameManager.gameManager.PlayerDataPool.GuildId <= 0)
		{
			return;
		}
		vGuildList = GameManager.gameManager.GuildManager.GuildMemberDict.OrderBy( o=>!o.Value.IsOnline).ThenByDescending(o=>o.Value.CharLevel).ToDictionary(p => p.Key, o => o.Value );
	}
	private int SortToGuild(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember vMember1,Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember vMember2)
	{
		if(vMember1.IsOnline && !vMember2.IsOnline)
		{
			return 1;
		}
		else if(!vMember1.IsOnline && vMember2.IsOnline)
		{
			return -1;
		}
		else
		{
			if(vMember1.CharLevel > vMember2.CharLevel)
			{
				return 1;
			}
			else{
				return -1;
			}
		}
	}
	private void InitFriendListToSort()
	{
		vFriendList = GameManager.gameManager.FriendManager.FriendDict.OrderBy( o=>!o.Value.IsOnline).ThenByDescending(o=>o.Value.Level).ToDictionary(p => p.Key, o => o.Value );
	}
	#endregion
	private void Init()
	{
		m_Label.text = StrDictionary.GetClientDictionaryString("#{34548}");
		InitPanelInfo();
	}

	/// <summary>
	/// Redraws the current tab, the count label and the guest list, on enable and on every
	/// ET_UPDATE_HUNYIN_INFO event.
	/// </summary>
	private void InitPanelInfo()
	{
		if(BtnStage == 1)
		{
			UpdateFriendPanel();
		}
		else
		{
			UpdateGuidPanel();
		}
		UpdateMaxLabel();
		UpdateBinKeList();
	}

	private void UpdateMaxNum()
	{
		UpdateMaxLabel();
	}

	private void UpdateBinKeList()
	{
		// Guest rows are destroyed and rebuilt each time, named by guid, with their Btn child
		// hidden and no click handler attached.
		NGUITools.DestroyChildren(m_Grid_2.transform);
		for(int i = 0; i < GameManager.gameManager.PlayerDataPool.MarryBinKeList.Count; i++)
		{
			GameObject obj = NGUITools.AddChild(m_Grid_2.gameObject,m_Tag);
			obj.name = GameManager.gameManager.PlayerDataPool.MarryBinKeList[i].Guid.ToString();
			obj.SetActive(true);
			obj.transform.Find("Name").GetComponent<UILabel>().text = color_1 + GameManager.gameManager.PlayerDataPool.MarryBinKeList[i].Name;
			obj.transform.Find("Btn").gameObject.SetActive(false);
		}
		m_Grid_2.Reposition();
	}
	private void UpdateMaxLabel()
	{
		// Shows invited guests over the current maximum, for example 12/20.
		m_Time.text = GameManager.gameManager.PlayerDataPool.MarryBinKeList.Count + "/"
			+ GameManager.gameManager.PlayerDataPool.HunLiPeopleMaxNum;
	}
	private void UpdateFriendPanel()
	{
		m_Active_Btn_1.SetActive(true);
		m_Active_Btn_2.SetActive(false);
		NGUITools.DestroyChildren(m_Grid_1.transform);
		//过滤掉已经邀请的和等级不足的玩家
		System.Collections.IDictionaryEnumerator ie = vFriendList.GetEnumerator();
		while(ie.MoveNext())
		{
			bool flag = true;
			FriendUnit vFriend = ie.Value as FriendUnit;
			for (int i = 0;i < GameManager.gameManager.PlayerDataPool.MarryBinKeList.Count; i++)
			{
				if (vFriend.Guid == GameManager.gameManager.PlayerDataPool.MarryBinKeList[i].Guid)
				{
					flag = false;
					break;
				}
			}
			// A friend is skipped if they are the partner, below level 110 or in Group 5, and
			// otherwise shown only when not already a guest; the guest scan stops at the first
			// match.
			if (vFriend.Guid == GameManager.gameManager.PlayerDataPool.PartnerGuid || vFriend.Level < 110 || vFriend.Group == 5)
			{
				continue;
			}
			if (flag)//是否不在绑客列表里
			{
				GameObject shareObj = NGUITools.AddChild(m_Grid_1.gameObject, m_Tag);
				shareObj.name = vFriend.Guid.ToString();
				shareObj.SetActive(true);
				string str = color_2;
				if(vFriend.IsOnline)
				{
					str = color_1;
				}
				shareObj.transform.Find("Name").GetComponent<UILabel>().text = str + vFriend.Name;
				shareObj.transform.Find("Btn").gameObject.SetActive(true);
				//给发送按钮增加一个按钮事件。
				UIEventListener.Get(shareObj.transform.Find("Box").gameObject).onClick = OnClickYaoQing;
			}
		}
		m_Grid_1.Reposition();
		m_ScrollView_1.ResetPosition();
	}
	private void UpdateGuidPanel()
	{
		m_Active_Btn_1.SetActive(false);
		m_Active_Btn_2.SetActive(true);
		NGUITools.DestroyChildren(m_Grid_1.transform);
		//过滤掉已经邀请的和等级不足的玩家
		System.Collections.IDictionaryEnumerator ie = vGuildList.GetEnumerator();
		while(ie.MoveNext())
		{
			// Unlike the friend list, guild rows also exclude the main player, and entries that
			// fail the cast are ignored; the guest scan does not stop early but gives the same
			// result.
			Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember vMember = ie.Value as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildMember;
			if(vMember != null)
			{
				bool flag = true;
				for (int i = 0;i < GameManager.gameManager.PlayerDataPool.MarryBinKeList.Count; i++)
				{
					if (vMember.CharGuid == GameManager.gameManager.PlayerDataPool.MarryBinKeList[i].Guid)
					{
						flag = false;
					}
				}
				if(vMember.CharGuid == Singleton<ObjManager>.Instance.MainPlayer.GUID)
				{
					flag = false;
				}
				if(vMember.CharGuid == GameManager.gameManager.PlayerDataPool.PartnerGuid)
				{
					flag = false;
				}
				if(vMember.CharLevel < 110)
				{
					flag = false;
				}
				if(flag)
				{
					GameObject shareObj = NGUITools.AddChild(m_Grid_1.gameObject, m_Tag);
					shareObj.name = vMember.CharGuid.ToString();
					shareObj.SetActive(true);
					string str = color_2;
					if(vMember.IsOnline)
					{
						str = color_1;
					}
					shareObj.transform.Find("Name").GetComponent<UILabel>().text = str + vMember.CharName;
					shareObj.transform.Find("Btn").gameObject.SetActive(true);
					//给发送按钮增加一个按钮事件。
					UIEventListener.Get(shareObj.transform.Find("Box").gameObject).onClick = OnClickYaoQing;
				}
			}
		}
		m_Grid_1.Reposition();
		m_ScrollView_1.ResetPosition();
	}

	public void OnClickClose(GameObject m_Go)
	{
		UIManager.CloseUI(UIInfo.MarryYaoQingPanel);
	}

	/// <summary>
	/// 点击发起邀请按钮时生成CG_InviteGuest_Ask协议消息并发送。
	/// 因为 GameObject的名字是是用角色的ID修改的，所以将协议中的角色ID用这个名字转换赋值。
	/// </summary>
	public void OnClickYaoQing(GameObject m_Go)
	{
		// The click lands on the Box child, so its parent row holds the guid name and the Name
		// label.
		m_Go = m_Go.transform.parent.gameObject;
		GC_DispatchEventList.GC_SearchFriend_Ret.CG_InviteGuest_Ask vReq = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_InviteGuest_Ask();
		vReq.PlayerGuid = long.Parse(m_Go.name);
		// Strips the first ten characters, the color prefix added when the row was built, to send
		// the bare name.
		vReq.PlayerName = m_Go.transform.Find("Name").GetComponent<UILabel>().text.Remove(0,10);
		NetworkSystem.Instance.SendMessage(vReq);
	}

	/// <summary>
	/// Switching tabs redraws only the first grid; the count label and guest list stay as they are.
	/// </summary>
	public void OnClickFriend(GameObject m_Go)
	{
		BtnStage = 1;
		UpdateFriendPanel();
	}
	public void OnClickGuid(GameObject m_Go)
	{
		BtnStage = 2;
		UpdateGuidPanel();
	}
	public void OnClickAddBtn(GameObject m_Go)
	{
		// A maximum already at 50 or more shows tip 34513 and sends nothing.
		if(GameManager.gameManager.PlayerDataPool.HunLiPeopleMaxNum >= 50)
		{
			MessageTipManager.ShowTips(34513);
			return;
		}
		// While IsHunLiAdd is false a box formatted with 5 is shown and SrueOpen runs from it;
		// once true, the request goes out directly with no box.
		if(GameManager.gameManager.PlayerDataPool.IsHunLiAdd == false)
		{
			string str_Tag = StrDictionary.GetClientDictionaryString("#{34579}",new object[]{5});
			string str_MoneyTag = StrDictionary.GetClientDictionaryString("#{34580}");
			MessageBoxLogic.OpenOptionOkCancelBox(str_Tag,null, SrueOpen,null,str_MoneyTag);
		}
		else
		{
			GC_DispatchEventList.GC_SearchFriend_Ret.CG_AddWeddingMaxNum_Ask vAdd = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_AddWeddingMaxNum_Ask();
			NetworkSystem.Instance.SendMessage(vAdd);
		}
	}

	/// <summary>
	/// The box's param is cast to bool and stored in IsHunLiAdd before the request is sent, so a
	/// true value skips the box on later clicks.
	/// </summary>
	public void SrueOpen(object param)
	{
		GameManager.gameManager.PlayerDataPool.IsHunLiAdd = (bool)param;
		GC_DispatchEventList.GC_SearchFriend_Ret.CG_AddWeddingMaxNum_Ask vAdd = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_AddWeddingMaxNum_Ask();
		NetworkSystem.Instance.SendMessage(vAdd);
	}
}
