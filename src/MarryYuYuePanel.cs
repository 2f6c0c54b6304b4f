/*
 * Shows the wedding booking panel: a fixed row of reward items, the couple's names, a status line,
 * and a grid of time slots built from Tab_MarrySceneInfo. Awake binds the controls from the
 * attribute list and calls Start, which asks the server for the booking list and fills in the
 * static parts. Each enable rebuilds the slot grid and subscribes UpdateHunLiStage, which copies
 * the received list into MyStageList and labels each slot. Clicking a slot stores its zero-based
 * index in nTagId. The booking button checks that index against the table, MyStageList and the
 * current server time before it sends an order request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class MarryYuYuePanel : ComponentBase
{
	public UIScrollView m_ScrollView;
	public UIGrid m_Grid;
	public GameObject m_Tag;
	public UILabel m_TimeLabel;
	public GameObject m_ItemList;
	public UILabel m_Name_1;
	public UILabel m_Name_2;
	public GameObject m_YuYueBtn;
	public GameObject m_HelpBtn;
	public GameObject m_CloseBtn;
	
	/// <summary>
	/// ItemListCount and ItemFirst select config rows ItemFirst+1 through ItemFirst+ItemListCount,
	/// here 2504 to 2509, one for each child named "1" to "6" under m_ItemList.
	/// </summary>
	int ItemListCount = 6;
	int ItemFirst = 2503;
	/// <summary>
	/// Zero-based index of the selected slot, matching the grid child names; -1 means nothing has
	/// been selected yet.
	/// </summary>
	int nTagId = -1;
	
	/// <summary>
	/// Last slot list received, indexed like the grid; OnClickBtn reads Stage from it at nTagId.
	/// </summary>
	List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMarryInfo>  MyStageList;
	
	/// <summary>
	/// Set once any received slot belongs to the main player; only Start clears it, and OnClickBtn
	/// refuses to book while it is set.
	/// </summary>
	bool bFlag;
	
	public override void Awake ()
	{
		// The indices below must follow the order of objects in the attribute list; shifting that
		// list rebinds every field.
		List<GameObject> list = GetAttrList().m_lstGameObj;
		
		m_ScrollView = list[0].GetComponent<UIScrollView>();
		m_Grid = list[1].GetComponent<UIGrid>();
		m_Tag = list[2];
		m_TimeLabel = list[3].GetComponent<UILabel>();
		m_ItemList = list[4];
		m_Name_1 = list[5].GetComponent<UILabel>();
		m_Name_2 = list[6].GetComponent<UILabel>();
		m_YuYueBtn = list[7];
		m_CloseBtn = list[8];
		m_HelpBtn = list[9];
		
		UIEventListener.Get(m_YuYueBtn).onClick = OnClickBtn;
		UIEventListener.Get(m_HelpBtn).onClick = OnClickHelp;
		UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
		
		// Start is called directly here, so the list request and InitPanel both run during Awake.
		Start();
		
		// Runs the enable handler once by hand for this root, then listens for later enable and
		// disable events, which IsEqualObjName filters to this object.
		HandleOnEnable(rootObj.name);
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnEnable,HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.OnDisable,HandleOnDisable);
	}
	
	public void Start()
	{
		MyStageList =new List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMarryInfo>();
		MyStageList.Clear();
		
		GC_DispatchEventList.GC_SearchFriend_Ret.CG_UpdateYuYueList_Ask Msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_UpdateYuYueList_Ask();
		NetworkSystem.Instance.SendMessage(Msg);
		
		InitPanel();
		
		bFlag = false;
	}
	
	public void HandleOnEnable(string vStr)
	{
		if(!IsEqualObjName(vStr))
			return;
		
		InitHunLiList();
		
		// Paired with HandleOnDisable so that slot updates are handled only while this panel is
		// enabled.
		CEventManager.Instance.RegisterEvent<List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDMarryInfo> >(EEventType.UpDateHunLiStage,UpdateHunLiStage);
	}
	
	public void HandleOnDisable(string vStr)
	{
		if(!IsEqualObjName(vStr))
			return;
		
		CEventManager.Instance.UnRegisterEvent<List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDMarryInfo> >(EEventType.UpDateHunLiStage,UpdateHunLiStage);
	}
	
	public override void Dispose ()
	{
		HandleOnDisable(rootObj.name);
		
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnEnable,HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnDisable,HandleOnDisable);
	}

	//主界面代码
	void InitPanel()
	{
		InitItemList();
		InitName();
		UpdateTime();
	}
	
	void InitItemList()
	{
		for(int i=1;i<=ItemListCount;i++)
		{
			// Rows missing from the table are skipped, and that child's item stays as it was.
			Shark.Tab_ClientConfig vTab = DataInstance<Tab_ClientConfig>.Instance.GetDataById(ItemFirst+i);
			
			if(vTab == null) continue;
			
			Games.Item.CItem item = new Games.Item.CItem();
			item.ItemId = vTab.Param;
			// CheckAndAddComp is called on the same object each time, so the lines below reach the
			// one UIItemCtrl set up here.
			CheckAndAddComp<UIItemCtrl>(m_ItemList.transform.Find(i.ToString()).gameObject, true, null).ChangeItem(item);
			CheckAndAddComp<UIItemCtrl>(m_ItemList.transform.Find(i.ToString()).gameObject, true, null).m_ShowGetPath = false;
			
			// Clearing first keeps a rerun of InitItemList from stacking duplicate click handlers.
			m_ItemList.transform.Find(i.ToString()).gameObject.GetComponent<UIButton>().onClick.Clear();
			m_ItemList.transform.Find(i.ToString()).gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(CheckAndAddComp<UIItemCtrl>(m_ItemList.transform.Find(i.ToString()).gameObject, true, null).BtnOnClick));
		}
	}
	
	void InitName()
	{
		// MenPai/10 is used as the role table id, e.g. MenPai 23 gives id 2.
		Tab_RoleBaseAttr vTab = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AttrData.MenPai/10);
		if(vTab == null) return;
		
		// Sex 1 puts the partner in m_Name_1 and the player in m_Name_2; any other value swaps
		// them.
		if(vTab.Sex == 1)
		{
			m_Name_1.text =GameManager.gameManager.PlayerDataPool.PartnerName;
			m_Name_2.text = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleName;
		}
		else
		{
			m_Name_2.text = GameManager.gameManager.PlayerDataPool.PartnerName;
			m_Name_1.text = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleName;
		}
	}
	
	void UpdateTime()
	{
		// The mission flag picks one of two dictionary strings; OnClickBtn checks the same flag
		// before it allows a booking.
		if(GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((int)EMissionFlagId.MissionFlag_334))
		{
			m_TimeLabel.text = StrDictionary.GetClientDictionaryString("#{1669114}");
		}
		else
		{
			m_TimeLabel.text = StrDictionary.GetClientDictionaryString("#{1669115}");
		}
	}
	
	void UpdateHunLiStage(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDMarryInfo> StageList)
	{
		// The list is replaced on each update, so MyStageList index i matches StageList index i.
		MyStageList.Clear();
		MyStageList.AddRange(StageList);
		
		UpdateTime();
		
		// Multiplying by 10000 turns milliseconds into DateTime ticks of 100 ns, so CurServerTime
		// is read as milliseconds counted from year 1.
		DateTime nDate = new DateTime(ServerTimeHelper.CurServerTime*10000);
		for(int i=0;i<StageList.Count;i++)
		{
			// Slot i is matched to table id i+1, the same offset InitHunLiList uses when it names
			// children ID-1.
			Tab_MarrySceneInfo vTab = DataInstance<Tab_MarrySceneInfo>.Instance.GetDataById(i+1);
			if(vTab == null) continue;
			
			// The time is packed as HHMMSS to compare with StartTime, e.g. 19:30:05 becomes
			// 193005; a slot whose start has passed is shown as ended before ownership or stage
			// are checked.
			if(nDate.Hour*10000 + nDate.Minute*100 + nDate.Second>vTab.StartTime)
			{
				m_Grid.GetChild(i).Find("2").GetComponent<UILabel>().text =  StrDictionary.GetClientDictionaryString("#{1669116}");//已结束
			}
			else if(Singleton<ObjManager>.Instance.MainPlayer.GUID == StageList[i].XinRen_1.Guid || Singleton<ObjManager>.Instance.MainPlayer.GUID == StageList[i].XinRen_2.Guid)
			{
				m_Grid.GetChild(i).Find("2").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669117}");//我预约
				// true.ToString() gives "True", so this shows the child named "True" under the
				// slot.
				m_Grid.GetChild(i).Find(true.ToString()).gameObject.SetActive(true);
				bFlag = true;
			}
			else if(StageList[i].Stage == 1)
			{
				m_Grid.GetChild(i).Find("2").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669118}");//已预约
			}
			else
			{
				m_Grid.GetChild(i).Find("2").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669119}");//可预约
			}
		}
	}
	
	private void InitHunLiList()
	{
		// Rebuilding from scratch on each enable drops the old children together with their Active
		// markers and click handlers.
		NGUITools.DestroyChildren(m_Grid.transform);
		
		foreach(KeyValuePair<int, Tab_MarrySceneInfo> pair in DataInstance<Tab_MarrySceneInfo>.Instance.GetData())
		{
			Tab_MarrySceneInfo m_cConfig = pair.Value;
			
			if(m_cConfig == null)continue;
			
			GameObject  m_Content = NGUITools.AddChild(m_Grid.gameObject,m_Tag,true);
			// Naming the child ID-1 lets OnClickTag parse it straight into the zero-based nTagId.
			m_Content.name = (m_cConfig.ID-1).ToString();
			m_Content.SetActive(true);
			// Times are HHMMSS integers, so StartTime 193000 displays as "19:30".
			m_Content.transform.Find("1").GetComponent<UILabel>().text = (m_cConfig.StartTime/10000).ToString("00") + ":" + (m_cConfig.StartTime/100%100).ToString("00") + "-" + (m_cConfig.EndTime/10000).ToString("00") + ":" + (m_cConfig.EndTime/100%100).ToString("00");

			
			UIEventListener.Get(m_Content).onClick = OnClickTag;
		}
	}
	
	//点击标签
	public void OnClickTag(GameObject Go)
	{
		if(nTagId!=-1)
		{
			// The previous selection is found by path under the grid, so this depends on the child
			// names set in InitHunLiList.
			m_Grid.transform.Find(nTagId.ToString()+"/Active").gameObject.SetActive(false);
		}
		
		nTagId = int.Parse(Go.name);
		Go.transform.Find("Active").gameObject.SetActive(true);
	}
	
	//预约
	public void OnClickBtn(GameObject m_Go)
	{
		// Table ids are one above nTagId; with nothing selected nTagId is -1, so the lookup uses
		// id 0.
		Tab_MarrySceneInfo vTab = DataInstance<Tab_MarrySceneInfo>.Instance.GetDataById(nTagId+1);
		if(vTab == null)
		{
			MessageTipManager.ShowTips(34612);
			return;
		}
		
		if(bFlag)
		{
			MessageTipManager.ShowTips(34609);//你当前已预约过婚礼
			return;
		}
		
		if(GameManager.gameManager.MissionManager.Missions.GetMissionFlagById((int)EMissionFlagId.MissionFlag_334))
		{
			DateTime nDate = new DateTime(ServerTimeHelper.CurServerTime*10000);
			// Checks run in order: first whether the slot's start has been reached, then whether
			// MyStageList marks the slot as taken; the order is sent only when both pass.
			if(nDate.Hour*10000 + nDate.Minute*100 + nDate.Second>=vTab.StartTime)
			{
				MessageTipManager.ShowTips(34566);//预约时间已过
				return;
			}
			else if(MyStageList[nTagId].Stage==1)
			{
				MessageTipManager.ShowTips(34567);//该时段已预约
				return;
			}
			
			GC_DispatchEventList.GC_SearchFriend_Ret.CG_OrderWedding_Ask Msg =new GC_DispatchEventList.GC_SearchFriend_Ret.CG_OrderWedding_Ask();
			// TimeId carries the zero-based slot index, not the table id.
			Msg.TimeId=nTagId;
			NetworkSystem.Instance.SendMessage(Msg);	
		}
		else
		{
			MessageTipManager.ShowTips(34504);
		}
	}
	
	//关闭
	public void OnClickClose(GameObject m_Go)
	{
		UIManager.CloseUI(UIInfo.MarryYuYuePanel);
	}
	
	public void OnClickHelp(GameObject m_Go)
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect ( 22003 , 1 );
		// Plays sound 22003, then opens help with the body string's literal "\n" sequences turned
		// into line breaks.
		HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{34544}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{34543}"), NGUIText.Alignment.Left);
	}
}
