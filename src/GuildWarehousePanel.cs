/*
 * Drives a guild warehouse window that shows the warehouse's donated-money total, a grid of stored
 * equipment and a scrolling log of donation records, and lets guild officers mark equipment and
 * send a clean-up request. Awake binds the widgets and buttons, then enable and disable
 * broadcasts, matched by object name, register and drop the five data events whose handlers
 * rebuild the money label, the grid and the log. When the MenPai filter is off, the grid is
 * addressed by position: slot 0 is an extra first cell, slot i+1 holds vCurEquipList[i], and empty
 * cells pad it to 100. The selection, clean-up and click-swapping methods all index the grid by
 * that layout. Clean-up mode changes item clicks from showing tips to toggling marks, and the tier
 * and quality tags feed a filter that pre-marks matching items.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;
using Games.GlobeDefine;
using Games.Chat;

/// <summary>
/// Listeners added in Awake and HandleOnEnable are removed by Dispose and HandleOnDisable, so the
/// two must stay paired when events are added.
/// </summary>
public class GuildWarehousePanel  : ComponentBase {

	public UIScrollView m_DonationRecordList;
	public UITable m_Table;
	public UIScrollView m_DonationItemList;
	public UIGrid m_Grid;
	public UILabel m_MoneyLabel;

	public GameObject EquipItem;
	public GameObject RecordLabel;
	public GameObject m_MoneyInfo;
	public GameObject m_CleanUpInfo;
	public GameObject m_DownButton;
	public UIScrollView m_EquipJieList;
	public UIScrollView m_EquipQualityList;
	public UIGrid m_EquipJieGrid;
	public UIGrid m_EquipQualityGrid;
	public GameObject m_SelectTag;
	public GameObject m_SelectQuality;
	public GameObject m_SelectJie;
	public UILabel m_SelectJieLabel;
	public UILabel m_SelectQualityLabel;


	public GameObject m_IsShowMyEquip;

	public GameObject m_CloseBtn;
	public GameObject m_DonationBtn;
	public GameObject m_CleanUpBtn;
	public GameObject m_ShowPlayerEquip;
	public GameObject m_SelectLevelBtn;
	public GameObject m_SelectQualityBtn;
	public GameObject m_ExitButton;
	public GameObject m_CleanUpButton;

	public GameObject m_CloseBtn_Tips1;
	public GameObject m_CloseBtn_Tips2;



	/// <summary>
	/// Number of tier tags built by Init; through SelectEquipJie they select tiers 1 to MaxJie.
	/// </summary>
	int MaxJie{get{return 17;}} // 3901
	/// <summary>
	/// Number of quality tags; with the shift in SelectEquipQuality they select quality 3 to 5.
	/// </summary>
	int MaxQuality{get{return 3;}} // 3933

	/// <summary>
	/// -1 (never set) and 0 both mean no tier limit in UpdateSelectEquip; any other value marks
	/// items at or below this tier.
	/// </summary>
	int nEquipJie = -1;
	/// <summary>
	/// -1 and 0 both mean no quality limit; any other value marks items at or below this quality.
	/// </summary>
	int nEquipQuality = -1;

	/// <summary>
	/// True once the tier and quality tags have been built. They are built only once.
	/// </summary>
	bool m_bTagsBuilt = false;

	/// <summary>
	/// Last equipment list received, sorted in place; grid slots 1..Count mirror it by index.
	/// </summary>
	List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> vCurEquipList = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>();
	/// <summary>
	/// Last record list received; RecordOnClick resolves the index inside a record's link against
	/// it.
	/// </summary>
	List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildDonationRecord> vCurDonationRecord = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildDonationRecord>();
	
	/// <summary>
	/// NGUI color tags picked by item Quality 1 to 6 when building record text; any other quality
	/// falls back to Quality_1.
	/// </summary>
	string Quality_1 = "[00C200FF]";
	string Quality_2 = "[399FF6FF]";
	string Quality_3 = "[C042DCFF]";
	string Quality_4 = "[FFBD00FF]";
	string Quality_5 = "[FF0A0AFF]";
	string Quality_6 = "[FF7800FF]";
	
	/// <summary>
	/// Color tags for the player name and for the rest of each record line.
	/// </summary>
	string NameColor = "[56D0EDFF]";
	string OtherColor = "[E3D589FF]";
	
	
	public override void Awake()
	{

		// Widgets are taken by position from the attribute list, so indices 0 to 29 must match
		// that list's order.
		List<GameObject> lstGo = GetAttrList().m_lstGameObj;
		m_DonationRecordList =  lstGo[0].GetComponent<UIScrollView>();
		m_Table =  lstGo[1].GetComponent<UITable>();
		m_DonationItemList =  lstGo[2].GetComponent<UIScrollView>();
		m_Grid =  lstGo[3].GetComponent<UIGrid>();
		m_MoneyLabel =  lstGo[4].GetComponent<UILabel>();
		EquipItem =  lstGo[5];
		RecordLabel =  lstGo[6];
		m_MoneyInfo =  lstGo[7];
		m_CleanUpInfo =  lstGo[8];
		m_DownButton =  lstGo[9];
		m_EquipJieList =  lstGo[10].GetComponent<UIScrollView>();
		m_EquipQualityList =  lstGo[11].GetComponent<UIScrollView>();
		m_EquipJieGrid =  lstGo[12].GetComponent<UIGrid>();
		m_EquipQualityGrid =  lstGo[13].GetComponent<UIGrid>();
		m_SelectTag =  lstGo[14];
		m_SelectQuality =  lstGo[15];
		m_SelectJie =  lstGo[16];
		m_SelectJieLabel =  lstGo[17].GetComponent<UILabel>();
		m_SelectQualityLabel =  lstGo[18].GetComponent<UILabel>();
		
		m_IsShowMyEquip = lstGo[19];
		
		m_CloseBtn =  lstGo[20];
		m_DonationBtn =  lstGo[21];
		m_CleanUpBtn =  lstGo[22];
		m_ShowPlayerEquip =  lstGo[23];
		m_SelectLevelBtn =  lstGo[24];
		m_SelectQualityBtn =  lstGo[25];
		m_ExitButton =  lstGo[26];
		m_CleanUpButton =  lstGo[27];
		
		m_CloseBtn_Tips1 =  lstGo[28];
		m_CloseBtn_Tips2 =  lstGo[29];
		
		// The two tips close buttons reuse the dropdown toggle handlers, so clicking one flips the
		// quality or tier dropdown just as the select buttons do.
		UIEventListener.Get(m_CloseBtn).onClick = ClosePanel;
		UIEventListener.Get(m_DonationBtn).onClick = OnClickDonation;
		UIEventListener.Get(m_CleanUpBtn).onClick = CleanUpEquipItem;
		UIEventListener.Get(m_ShowPlayerEquip).onClick = OnClickIsShowMyEquip;
		UIEventListener.Get(m_SelectLevelBtn).onClick = OnClickSelectJie;
		UIEventListener.Get(m_SelectQualityBtn).onClick = OnClickSelectQuality;
		UIEventListener.Get(m_ExitButton).onClick = ExitCleanUp;
		UIEventListener.Get(m_CleanUpButton).onClick = OnClickCleanUpItem;
		UIEventListener.Get(m_CloseBtn_Tips1).onClick = OnClickSelectQuality;
		UIEventListener.Get(m_CloseBtn_Tips2).onClick = OnClickSelectJie;

		// Runs the enable path once directly, because the enable broadcast registered below only
		// reaches later enables.
		HandleOnEnable(rootObj.name);

		// Enable and disable broadcasts carry an object name; the handlers ignore names that don't
		// match this panel.
		CEventManager.Instance.RegisterEvent<string>(EEventType.ENENT_GUILD_WAREHOUSE_DONATION_ENABLE, HandleOnEnable);	
		CEventManager.Instance.RegisterEvent<string>(EEventType.ENENT_GUILD_WAREHOUSE_DONATION_DISABLE, HandleOnDisable);	
		
		
	}
	
	public void HandleOnEnable(string str)
	{
		if(IsEqualObjName(str) == false)
		{
			return;
		}
		
		// The data events are listened to only while the panel is enabled; HandleOnDisable removes
		// each of these five.
		CEventManager.Instance.RegisterEvent<long>(EEventType.ENENT_GUILD_WAREHOUSE_DONATION_MONEY_UPDATE, UpdateGuildWarehouseMoney);		
		CEventManager.Instance.RegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>>(EEventType.ENENT_GUILD_WAREHOUSE_ITEM_UPDATE, UpdateGuildWarehouseItem);
		CEventManager.Instance.RegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildDonationRecord>>(EEventType.ENENT_GUILD_WAREHOUSE_DONATION_RECORD_UPDATE, UpdateGuildWarehouseRecord);
		CEventManager.Instance.RegisterEvent(EEventType.ENENT_GUILD_WAREHOUSICLEANUP_EXIT, ExitGuildWareManage);
		CEventManager.Instance.RegisterEvent<int, string>(EEventType.ENENT_GUILD_WAREHOUSE_CLEANUP, GuildWarehouseCleanUp);
		
		// Tags are created once per panel, so repeated enables don't add duplicate tags to the
		// grids.
		if(m_bTagsBuilt == false)
		{
			Init();
			m_bTagsBuilt = true;
		}

		// Shared flag in PlayerDataPool, set while enabled and cleared in HandleOnDisable.
		GameManager.gameManager.PlayerDataPool.IsGuildWarehouse = true;


	}
	
	public void HandleOnDisable(string str)
	{
		if(IsEqualObjName(str) == false)
		{
			return;
		}
		
		CEventManager.Instance.UnRegisterEvent<long>(EEventType.ENENT_GUILD_WAREHOUSE_DONATION_MONEY_UPDATE, UpdateGuildWarehouseMoney);		
		CEventManager.Instance.UnRegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem>>(EEventType.ENENT_GUILD_WAREHOUSE_ITEM_UPDATE, UpdateGuildWarehouseItem);
		CEventManager.Instance.UnRegisterEvent<List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildDonationRecord>>(EEventType.ENENT_GUILD_WAREHOUSE_DONATION_RECORD_UPDATE, UpdateGuildWarehouseRecord);
		CEventManager.Instance.UnRegisterEvent(EEventType.ENENT_GUILD_WAREHOUSICLEANUP_EXIT, ExitGuildWareManage);
		CEventManager.Instance.UnRegisterEvent<int, string>(EEventType.ENENT_GUILD_WAREHOUSE_CLEANUP, GuildWarehouseCleanUp);
		
		GameManager.gameManager.PlayerDataPool.IsGuildWarehouse = false;
		
	}
	
	private void Init()
	{
		
		//选阶
		for (int i = MaxJie-1; i >= 0; i--) {
			GameObject go = NGUITools.AddChild(m_EquipJieGrid.gameObject, m_SelectTag);				
			GuildWarehouseSelectTag item = CheckAndAddComp<GuildWarehouseSelectTag>(go);
			if(item != null)
			{
				item.Init(DataInstance<Tab_StrDictionary>.Instance.GetDataById(i + 3901).StrDictionary, 202 + i);
			}
		}

		// Show-all tag with id 201: SelectEquipJie maps it to tier 0, which removes the tier limit
		// but still runs the marking.
		GameObject ShowAllGo = NGUITools.AddChild(m_EquipJieGrid.gameObject, m_SelectTag);	
		{
			GuildWarehouseSelectTag item = CheckAndAddComp<GuildWarehouseSelectTag>(ShowAllGo);
			if(item != null)
			{
				item.Init(StrDictionary.GetClientDictionaryString("#{1663157}"), 201);
			}
		}

		// Default tag with id 200: resets the tier to 0, restores the default label and clears
		// marks through EmptySelect.
		GameObject DefaultGo = NGUITools.AddChild(m_EquipJieGrid.gameObject, m_SelectTag);	
		{
			GuildWarehouseSelectTag item = CheckAndAddComp<GuildWarehouseSelectTag>(DefaultGo);
			if(item != null)
			{
				item.Init(StrDictionary.GetClientDictionaryString("#{1663159}"), 200);
			}
		}

		// With MaxJie 17 this is 42 × 15 = 630: the list moves up 630 while the clip offset moves
		// down 630, pre-scrolling the content with the clip region held in place.
		m_EquipJieList.GetComponent<UIPanel>().clipOffset = new Vector2(0,-42 * (MaxJie-2));
		m_EquipJieList.gameObject.transform.localPosition = new Vector3(0,42 * (MaxJie-2));


		//选品质
		for (int i = MaxQuality-1; i >= 0; i--) {
			GameObject go = NGUITools.AddChild(m_EquipQualityGrid.gameObject, m_SelectTag);				
			GuildWarehouseSelectTag item = CheckAndAddComp<GuildWarehouseSelectTag>(go);
			if(item != null)
			{
				item.Init(DataInstance<Tab_StrDictionary>.Instance.GetDataById(i + 3933).StrDictionary, 102 + i);
			}
		}

		// Default quality tag with id 100: sets the quality filter to 0 and clears marks.
		GameObject DefaultQualigGo = NGUITools.AddChild(m_EquipQualityGrid.gameObject, m_SelectTag);	
		{
			GuildWarehouseSelectTag item = CheckAndAddComp<GuildWarehouseSelectTag>(DefaultQualigGo);
			if(item != null)
			{
				item.Init(StrDictionary.GetClientDictionaryString("#{1663159}"), 100);
			}
		}

		// MaxQuality-3 is 0 with the current count, so both offsets are 0.
		m_EquipQualityList.gameObject.transform.localPosition = new Vector3(0,42 * (MaxQuality-3));

		m_EquipQualityList.GetComponent<UIPanel>().clipOffset = new Vector2(0,-42 * (MaxQuality-3));

	}
	
	
	/// <summary>
	/// 更新行会仓库捐献累积金额
	/// </summary>
	private void UpdateGuildWarehouseMoney(long nMoneyNum)
	{
		// Also cached in PlayerDataPool so other code can read the total.
		m_MoneyLabel.text = nMoneyNum.ToString();
		GameManager.gameManager.PlayerDataPool.GuildWarehouseMoney = nMoneyNum;		
	}
	
	/// <summary>
	/// 更新行会仓库装备中心
	/// </summary>
	private void UpdateGuildWarehouseItem(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> vEquipList)
	{
		// The MenPai filter flag lives in PlayerDataPool, so it survives rebuilds;
		// OnClickIsShowMyEquip flips it.
		bool IsShowMyEquip = GameManager.gameManager.PlayerDataPool.GuildWarehouseIsShowMyEquip;
		m_IsShowMyEquip.SetActive(IsShowMyEquip);
		
		// Keeps the event's own list; the sort below reorders that same list object.
		vCurEquipList = vEquipList;
		
		SortEquip(vCurEquipList);
		
		//清除item
		NGUITools.DestroyChildren(m_Grid.transform);
		// 初始化行会仓库装备中心
		int nCount = 0;
		// 捐献的装备
		if(IsShowMyEquip == false)
		{
			// Extra first cell, slot 0, present only when the filter is off; it is initialised
			// with a fixed item id and index 0.
			GameObject go = NGUITools.AddChild(m_Grid.gameObject,EquipItem);
			GuildWarehouseItem item = CheckAndAddComp<GuildWarehouseItem>(go);
			
			if(item != null)
			{
				item.Init(103000096, 0, 1);
				UIEventListener.Get(go).onClick = ItemOnClick;
			}
			nCount++;
		}
		
		for (int i = 0; i < vEquipList.Count; i++) 
		{
			Tab_CommonItem ItemTemp = DataInstance<Tab_CommonItem>.Instance.GetDataById(vEquipList[i].ItemId);
			
			if(ItemTemp != null)
			{
				// An item is shown when the filter is off, when MenPaiRequire is -1, or when
				// MenPaiRequire and the player's MenPai agree in their tens (21 and 23 both give
				// 2).
				if((IsShowMyEquip && (ItemTemp.MenPaiRequire / 10 == GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 || ItemTemp.MenPaiRequire == -1))
				|| (IsShowMyEquip == false))
				{
					GameObject go = NGUITools.AddChild(m_Grid.gameObject,EquipItem);
					
					GuildWarehouseItem item = CheckAndAddComp<GuildWarehouseItem>(go);
					
					Games.Item.CItem vItem = new Games.Item.CItem(vEquipList[i]);
					
					// Index i+1 because slot 0 is taken by the extra cell.
					item.Init(vItem, i+1);
					
					UIEventListener.Get(go).onClick = ItemOnClick;
					
					
					nCount++;
				}
				
			}
		}
		
		// 占位
		for (int i = nCount; i < 100; i++) 
		{
			// Pads with empty cells up to 100; a grid that already has 100 cells gets none.
			GameObject go = NGUITools.AddChild(m_Grid.gameObject,EquipItem);
			
			GuildWarehouseItem item = CheckAndAddComp<GuildWarehouseItem>(go);
		}	
		
		m_Grid.Reposition();		
	}
	
	
	public void OnClickIsShowMyEquip(GameObject m_Go)
	{
		// Flips the stored flag and rebuilds from the cached list; no new data is requested.
		GameManager.gameManager.PlayerDataPool.GuildWarehouseIsShowMyEquip = !GameManager.gameManager.PlayerDataPool.GuildWarehouseIsShowMyEquip;
		
		UpdateGuildWarehouseItem(vCurEquipList);
	}
	
	public void SortEquip(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem> vEquipList)
	{
		// List.Sort works in place, so the caller's list ends up reordered.
		vEquipList.Sort(SortByItem);
		
	}
	
	
	/// <summary>
	/// Orders higher Quality first, then higher JieLvl, then more StarCount: x quality 5 against y
	/// quality 3 returns 3-5 = -2, so x sorts first. If any table row is missing for either item,
	/// it returns 1 whatever the order.
	/// </summary>
	public int SortByItem(GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem x, GC_DispatchEventList.GC_SearchFriend_Ret.SMDEquipItem y)
	{
		Shark.Tab_EquipAttr TabXEquipTemp = Shark.DataInstance<Tab_EquipAttr>.Instance.GetDataById(x.ItemId);
		Shark.Tab_CommonItem TabXEquipTemp1 = Shark.DataInstance<Tab_CommonItem>.Instance.GetDataById(x.ItemId);
		Shark.Tab_EquipAttr TabYEquipTemp = Shark.DataInstance<Tab_EquipAttr>.Instance.GetDataById(y.ItemId);
		Shark.Tab_CommonItem TabYEquipTemp1 = Shark.DataInstance<Tab_CommonItem>.Instance.GetDataById(y.ItemId);	
		
		if(TabXEquipTemp == null || TabYEquipTemp == null || TabXEquipTemp1 == null || TabYEquipTemp1 == null)
		{
			return 1;
		}
		
		if(TabXEquipTemp1.Quality != TabYEquipTemp1.Quality)
		{
			return TabYEquipTemp1.Quality - TabXEquipTemp1.Quality;
		}
		
		if(TabXEquipTemp.JieLvl != TabYEquipTemp.JieLvl)
		{
			return TabYEquipTemp.JieLvl - TabXEquipTemp.JieLvl;
		}
		
		return y.StarCount - x.StarCount;
		
	}
	
	/// <summary>
	/// 更新行会仓库捐献记录
	/// </summary>
	private void UpdateGuildWarehouseRecord(List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDGuildDonationRecord> vRecordList)
	{
		vCurDonationRecord = vRecordList;
		
		// Clears the old labels before rebuilding all records from the new list.
		NGUITools.DestroyChildren(m_Table.transform);
		
		// Starts at 685-970 = -285 and grows by each label's height; a value of 0 or more means
		// the labels are taller than that by nYMove units.
		int nYMove = 685 - 970;
		
		GuildWarehouseRecord item = null;
		// 初始化行会仓库捐献记录
		for (int i = 0; i < vRecordList.Count; i++) 
		{
			GameObject go = NGUITools.AddChild(m_Table.gameObject,RecordLabel);
			
			item = CheckAndAddComp<GuildWarehouseRecord>(go);
			
			// Equipment records link with prefix 1 and the record index; every other item type
			// links with prefix 2 to the common money item.
			if(vRecordList[i].ItemType == (int)enGuildWarehouseDonationRecord_ItemType.ItemType_Equip)
			{
				Tab_CommonItem TabEquipTemp = DataInstance<Tab_CommonItem>.Instance.GetDataById(vRecordList[i].EquipItem.ItemId);
				if(TabEquipTemp == null)
				{
					return;
				}
				
				// Maps item Quality to a color tag; values outside 1..6 keep Quality_1.
				string QualityColor = Quality_1;
				switch(TabEquipTemp.Quality)
				{
				case 1:
					QualityColor = Quality_1;
					break;
				case 2:
					QualityColor = Quality_2;
					break;
				case 3:
					QualityColor = Quality_3;
					break;
				case 4:
					QualityColor = Quality_4;
					break;
				case 5:
					QualityColor = Quality_5;
					break;
				case 6:
					QualityColor = Quality_6;
					break;
				}
				
				
				// Any OptType not listed keeps the same text as the GM clean-up case.
				string strOptType = StrDictionary.GetClientDictionaryString("#{1663160}");				
				switch(vRecordList[i].OptType)
				{
				case (int)enGuildWarehouseDonationRecord_OptType.OptType_Donation:
					strOptType = StrDictionary.GetClientDictionaryString("#{1663161}");
					break;
				case (int)enGuildWarehouseDonationRecord_OptType.OptType_RequestGet:
					strOptType = StrDictionary.GetClientDictionaryString("#{1663162}");
					break;
				case (int)enGuildWarehouseDonationRecord_OptType.OptType_GMCleanup:
					strOptType = StrDictionary.GetClientDictionaryString("#{1663160}");
					break;
				}
				// Line layout: time, player name, operation text, then the item name inside
				// [url=1_i] so RecordOnClick can find the record; [-] closes each color segment.
				item.Init( OtherColor + LongToData(vRecordList[i].OptData).ToString("MM-dd HH:mm:ss ") + "[-]" +  NameColor + vRecordList[i].OptPlayerName + "[-]" + OtherColor + strOptType + "[-]" + QualityColor + "[url=1_"+i+"]["+TabEquipTemp.Name+"][/url]" , i);
			}
			else
			{
				// Money records take their name and color from the MoneyIndex_Common item row.
				Tab_CommonItem TabEquipTemp = DataInstance<Tab_CommonItem>.Instance.GetDataById((int)enGuildWarehouseDonationRecord_MoneyIndex.MoneyIndex_Common);
				if(TabEquipTemp == null)
				{
					return;
				}
				
				string QualityColor = Quality_1;
				switch(TabEquipTemp.Quality)
				{
				case 1:
					QualityColor = Quality_1;
					break;
				case 2:
					QualityColor = Quality_2;
					break;
				case 3:
					QualityColor = Quality_3;
					break;
				case 4:
					QualityColor = Quality_4;
					break;
				case 5:
					QualityColor = Quality_5;
					break;
				case 6:
					QualityColor = Quality_6;
					break;
				}
				
				
				
				
				string strOptType = StrDictionary.GetClientDictionaryString("#{1663160}");				
				switch(vRecordList[i].OptType)
				{
				case (int)enGuildWarehouseDonationRecord_OptType.OptType_Donation:
					strOptType = StrDictionary.GetClientDictionaryString("#{1663161}");
					break;
				case (int)enGuildWarehouseDonationRecord_OptType.OptType_RequestGet:
					strOptType = StrDictionary.GetClientDictionaryString("#{1663162}");
					break;
				case (int)enGuildWarehouseDonationRecord_OptType.OptType_GMCleanup:
					strOptType = StrDictionary.GetClientDictionaryString("#{1663160}");
					break;
				}
				
				// Count shown after '*': ItemNum only if the field was sent and is positive,
				// otherwise 1 (ItemNum 0 shows *1).
				int nItemNum = 1;
				if(vRecordList[i].ItemNumSpecified)
				{
					nItemNum = vRecordList[i].ItemNum;
				}
				if(nItemNum <= 0)
				{
					nItemNum = 1;
				}
				item.Init( OtherColor + LongToData(vRecordList[i].OptData).ToString("MM-dd HH:mm:ss ") + NameColor + vRecordList[i].OptPlayerName + "[-]" + strOptType + QualityColor + "[url=2_"+i+"]["+TabEquipTemp.Name+"][/url]*" + nItemNum, i);
			}
			
			// Adds this label's rendered height to the overflow total used after the loop.
			nYMove += (int)item.rootObj.GetComponent<UILabel>().localSize.y;
			
			UIEventListener.Get(go).onClick = RecordOnClick;
		}
		
		m_Table.Reposition();
		
		// Resets the scroll first; when the records overflow, the panel moves up by the excess and
		// the clip offset moves down by it, scrolling toward the end (ten 36-unit labels give -285
		// + 360 = 75).
		m_DonationRecordList.ResetPosition();
		
		if(nYMove >= 0)
		{
			m_DonationRecordList.transform.localPosition = new Vector3(0,nYMove,0);
			m_DonationRecordList.GetComponent<UIPanel>().clipOffset = new Vector2(0,-nYMove);
		}
		
		// Gives each record label a BoxCollider the size of its text so clicks reach
		// RecordOnClick; the center sits at x 90 and half the label height downward.
		for (int i = 0; i < m_Table.GetChildList().Count; i++) 
		{
			UILabel ChildLabel = m_Table.GetChildList()[i].gameObject.GetComponent<UILabel>();
			bool bMultiLine = ChildLabel.multiLine;
			ChildLabel.multiLine = bMultiLine;
			
			BoxCollider ChildLabelVo = ChildLabel.gameObject.GetComponent<BoxCollider>();
			if(ChildLabelVo == null)
			{
				ChildLabelVo = ChildLabel.gameObject.AddComponent<BoxCollider>();
			}
			
			Vector3 vec = new Vector3(90, - ChildLabel.localSize.y / 2);
			Vector3 vec2 = ChildLabel.localSize;
			
			ChildLabelVo.center = vec;
			ChildLabelVo.size = vec2;
		}
	}
	
	
	/// <summary>
	/// Adds lTimes as milliseconds to year 1 of DateTime with Local kind, then calls ToLocalTime on
	/// the result.
	/// </summary>
	private System.DateTime LongToData(long lTimes)
	{
		System.DateTime dtStart = new System.DateTime(1, 1, 1, 0, 0, 0, System.DateTimeKind.Local); //当地时区
        System.DateTime dtResult = dtStart.AddMilliseconds(lTimes).ToLocalTime();              //得到返回值

		return dtResult;
	}
	
	
	/// <summary>
	/// 点击物品跳转
	/// </summary>
	private void ItemOnClick(GameObject vObj)
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		
		GuildWarehouseItem item = CheckAndAddComp<GuildWarehouseItem>(vObj);
		Games.Item.CItem vItem = item.vItem;
		
		// Equipment fit for the player's MenPai that shares a slot with something equipped opens
		// UI 236, with the item in PopItem and the warehouse flags set; anything else gets a plain
		// item tip.
		if (EquipUtils.IsFitMenPai(vItem.GetCommonItemTab.MenPaiRequire) && IsEquipSame(vItem))
		{
			GameManager.gameManager.PlayerDataPool.IsComareSelf = true;
			GameManager.gameManager.PlayerDataPool.PopItem = vItem;
			GameManager.gameManager.PlayerDataPool.IsGetEquipByGuildWarehouse = true;
			UIManager.ShowUI(236, null);
		}
		else
		{					
			// Converts the cell's world position into UIRoot space, then moves it half a width
			// left and half a height up to anchor the tip at the cell's corner.
			Vector3 vTemp = UIRoot.list[0].transform.InverseTransformPoint(item.rootTransform.position);
			vTemp.x -= item.rootTransform.GetComponent<UIWidget>().width/2;
			vTemp.y += item.rootTransform.GetComponent<UIWidget>().height/2;
			
			PopTip.Instance.ToPopItemTips(vItem, CheckAndAddComp<UIItemCtrl>(item.rootObj), vTemp, false,false, true, -1, 1, false, -1);
		}
			
	}
	
	/// <summary>
	/// 查找装备是否和装备栏位置上的装备相同
	/// </summary>
	bool IsEquipSame(Games.Item.CItem vData)
	{
		// Items without an equip attribute row, or with a GUID of 0 or less, never match.
		if (vData.GetEquipAttrTab == null || vData.ItemGuid <= 0)
		{
			return false;
		}
		
		List<Games.Item.CItem> vEquipList = GameManager.gameManager.PlayerDataPool.EquipPack.GetList();
		
		for (int i = 0; i < vEquipList.Count; ++i)
		{
			Games.Item.CItem pItem = vEquipList[i];
			// The first equipped item with the same Component is stored in OtherPlayerData.PopItem
			// before true is returned.
			if (pItem.GetEquipAttrTab.Component == vData.GetEquipAttrTab.Component)
			{
				GameManager.gameManager.OtherPlayerData.PopItem = pItem;
				return true;
			}
		}
		
		return false;
	}
	
	
	/// <summary>
	/// 查找装备是否和装备栏位置上的装备相同
	/// </summary>
	public bool HaveEquip( Games.Item.CItem CvItem)
	{
		// Like IsEquipSame, but looks up the row by ItemId, also requires the MenPai tens to
		// match, and stores nothing.
		Tab_EquipAttr TabEquipTemp = DataInstance<Tab_EquipAttr>.Instance.GetDataById(CvItem.ItemId);
		if(TabEquipTemp == null)
		{
			return false;
		}
		
		if(CvItem.GetCommonItemTab.MenPaiRequire / 10 != GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10)
		{
			return false;
		}
		
		for (int i = 0; i < GameManager.gameManager.PlayerDataPool.EquipPack.GetList().Count; i++) 
		{
			if(TabEquipTemp.Component == GameManager.gameManager.PlayerDataPool.EquipPack.GetList()[i].GetEquipAttrTab.Component)
			{
				return true;
			}
		}
		return false;
	}
	
	
	private void RecordOnClick(GameObject vObj)
	{
		
		// Uses the last touch position to find which [url] segment of the label was hit.
		Vector3 UrlPos = UICamera.lastWorldPosition;
		string strUrl = vObj.GetComponent<UILabel>().GetUrlAtPosition(UrlPos);
		if (!string.IsNullOrEmpty(strUrl))
		{
			// Links have the form prefix_index as built in UpdateGuildWarehouseRecord, so '1_3' is
			// the equipment in record 3.
			string[] attr = strUrl.Split('_');
			
			if(attr.Length >= 2)
			{
				if(int.Parse(attr[0]) == 1)
				{
					int i = int.Parse(attr[1]);
					
					// The index is checked against the cached record list before the record's
					// equipment is wrapped in a CItem.
					if(i < vCurDonationRecord.Count  && i >= 0)
					{
						Games.Item.CItem vItem = new Games.Item.CItem(vCurDonationRecord[i].EquipItem);
						
						GameManager.gameManager.PlayerDataPool.ItemCtrl = null;

						PopTip.Instance.ToPopItemTips(vItem,null,new Vector3(-100,400.0f-218.0f,0), true, false, true, -1, -1, false, -1);
					}
				}else if(int.Parse(attr[0]) == 2){
					int i = int.Parse(attr[1]);
					if(i < vCurDonationRecord.Count  || i >= 0)
					{
						// Money links build a bare item that carries only the money item id.
						Games.Item.CItem vItem = new Games.Item.CItem();
						vItem.ItemId = (int)enGuildWarehouseDonationRecord_MoneyIndex.MoneyIndex_Common;
						GameManager.gameManager.PlayerDataPool.ItemCtrl = null;
						
						PopTip.Instance.ToPopItemTips(vItem,null,new Vector3(-100,400.0f-218.0f,0), true, false, true, -1, -1, false, -1);
					}
				}
			}
		}
		
		
		
	}
	
	public void OnClickDonation(GameObject m_Go)
	{	
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		UIManager.ShowUI(227, null);	
	}
	
	public void CleanUpEquipItem(GameObject m_Go)
	{
		// Only guild positions AddStuff and DelStuff may enter clean-up; any other position gets a
		// tip.
		if(GameManager.gameManager.PlayerDataPool.GuildPosition == (int)enGuildXiuweiAuthority.AddStuff ||
		GameManager.gameManager.PlayerDataPool.GuildPosition == (int)enGuildXiuweiAuthority.DelStuff)
		{
			// Turns the MenPai filter off first, so the grid has slot 0 plus one slot per list
			// item, the layout the marking code indexes.
			if(GameManager.gameManager.PlayerDataPool.GuildWarehouseIsShowMyEquip)
			{
				OnClickIsShowMyEquip(null);
			}
			
			m_MoneyInfo.SetActive(false);
			m_CleanUpInfo.SetActive(true);
			m_DownButton.SetActive(false);
			EmptySelect();
			
			// Swaps item clicks to mark toggling for the clean-up session.
			WarehouseItemChangeState(true);
			
		}else
		{
			MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{3283}"));
		}
		
	}
	
	
	public void ExitCleanUp(GameObject m_Go)
	{
		// Rebuilding the grid drops every mark before the panels and click handlers are switched
		// back.
		UpdateGuildWarehouseItem(vCurEquipList);
		ExitGuildWareManage();
		
	}
	
	/// <summary>
	/// Also runs on the clean-up exit event; that path does no rebuild, so the cells stay as they
	/// are while ItemOnClick is restored.
	/// </summary>
	public void ExitGuildWareManage()
	{
		m_MoneyInfo.SetActive(true);
		m_CleanUpInfo.SetActive(false);
		m_DownButton.SetActive(true);
		
		WarehouseItemChangeState(false);
	}
	
	
	public void ClosePanel(GameObject m_Go)
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
		
		UIManager.CloseUI(226, true, false, null);	
	}
	
	public void GuildWarehouseCleanUp(int nTagId, string nTagName)
	{
		// Tag ids 100..199 are quality tags and the rest are tier tags; the value mod 100 is
		// passed on, and the matching dropdown is closed afterwards.
		if(nTagId/100 == 1)
		{
			//品质
			SelectEquipQuality(nTagId % 100, nTagName);
			m_SelectQuality.SetActive(false);
		}else{
			//阶级
			SelectEquipJie(nTagId % 100, nTagName);
			m_SelectJie.SetActive(false);
		}
	}
	
	
	
	
	
	public void SelectEquipJie(int nJie, string nTagName)
	{
		// Tag 206 passes 6, stored as 5; show-all passes 1, stored as 0; 0 stays 0, restores the
		// default label and clears marks.
		nEquipJie = nJie;
		
		if(nJie != 0)
		{
			nEquipJie--;
			m_SelectJieLabel.text = nTagName;
			
			UpdateSelectEquip();
			
		}else{
			nEquipJie = 0;
			m_SelectJieLabel.text = StrDictionary.GetClientDictionaryString("#{1663159}");
			
			EmptySelect();
		}
		
	}
	
	public void SelectEquipQuality(int nQuality, string nTagName)
	{
		// The label is set even for the default tag; a non-zero value is stored plus one, so 2
		// becomes 3.
		nEquipQuality = nQuality;
		m_SelectQualityLabel.text = nTagName;
		
		if(nQuality != 0)
		{
			nEquipQuality ++;
			
			UpdateSelectEquip();
			
		}else{
			EmptySelect();
		}
	}
	
	
	public void UpdateSelectEquip()
	{
		// Walks slots 0..Count and clears each mark first, so hand-made marks are replaced by the
		// filter result.
		for (int i = 0; i <= vCurEquipList.Count; i++) 
		{
			if (m_Grid.transform.childCount > i && 
			CheckAndAddComp<GuildWarehouseItem>(m_Grid.GetChildList()[i].gameObject) != null &&
			CheckAndAddComp<GuildWarehouseItem>(m_Grid.GetChildList()[i].gameObject).vItem != null &&
			CheckAndAddComp<GuildWarehouseItem>(m_Grid.GetChildList()[i].gameObject).vItem.GetEquipAttrTab != null)
			{
				CheckAndAddComp<GuildWarehouseItem>(m_Grid.GetChildList()[i].gameObject).m_SelectSprite.SetActive(false);
				
				// A slot is marked only if its tier is at or below nEquipJie and its quality at or
				// below nEquipQuality (0 or -1 lifts either limit), and StartCount is below
				// IS_Stall; a tier 5, quality 4 filter marks a tier 3 quality 4 item but not a
				// tier 6 one.
				if(nEquipJie == 0 || nEquipJie == -1 
				|| CheckAndAddComp<GuildWarehouseItem>(m_Grid.GetChildList()[i].gameObject).vItem.GetEquipAttrTab.JieLvl <= nEquipJie)
				{
					if(nEquipQuality == -1 || nEquipQuality == 0 ||
					CheckAndAddComp<GuildWarehouseItem>(m_Grid.GetChildList()[i].gameObject).vItem.GetQuality() <= nEquipQuality)
					{
						if(CheckAndAddComp<GuildWarehouseItem>(m_Grid.GetChildList()[i].gameObject).vItem.StartCount < (int)enItemOpType.IS_Stall)
						{
							CheckAndAddComp<GuildWarehouseItem>(m_Grid.GetChildList()[i].gameObject).m_SelectSprite.SetActive(true);								
						}
					}
				}
			}
		}
	}
	
	public void EmptySelect()
	{
		// Clears slots 1..Count only, leaving slot 0 and the padding cells untouched.
		for (int i = 1; i <= vCurEquipList.Count; i++) 
		{
			CheckAndAddComp<GuildWarehouseItem>(m_Grid.GetChildList()[i].gameObject).m_SelectSprite.SetActive(false);			
		}
	}
	
	public void WarehouseItemChangeState(bool IsMark)
	{
		// In clean-up mode slot 0 stops responding and item slots toggle their mark; leaving the
		// mode restores ItemOnClick on slots 0..Count.
		if(IsMark)
		{
			UIEventListener.Get(CheckAndAddComp<GuildWarehouseItem>(m_Grid.GetChildList()[0].gameObject).rootObj).onClick = null;

			for (int i = 1; i <= vCurEquipList.Count; i++) 
			{
				UIEventListener.Get(CheckAndAddComp<GuildWarehouseItem>(m_Grid.GetChildList()[i].gameObject).rootObj).onClick = ChangeItemState;		
			}
			
		}else{
			for (int i = 0; i <= vCurEquipList.Count; i++) 
			{
				UIEventListener.Get(CheckAndAddComp<GuildWarehouseItem>(m_Grid.GetChildList()[i].gameObject).rootObj).onClick = ItemOnClick;		
			}	
		}
	}
	
	public void ChangeItemState(GameObject go)
	{
		
		GuildWarehouseItem item = CheckAndAddComp<GuildWarehouseItem>(go);		
		
		// Flips the mark that OnClickCleanUpItem later reads.
		if(item.m_SelectSprite.activeSelf)
		{
			item.m_SelectSprite.SetActive(false);
			
		}else{
			item.m_SelectSprite.SetActive(true);		
		}
	}
	
	public void OnClickCleanUpItem(GameObject m_Go)
	{
		// Collects the GUIDs of every marked item slot into one request; an empty selection shows
		// a tip instead of sending.
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_CleanUpGuildWarehouse_Ask vCleanUp = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_CleanUpGuildWarehouse_Ask();		
		
		for (int i = 1; i <= vCurEquipList.Count; i++) 
		{
			GuildWarehouseItem item = CheckAndAddComp<GuildWarehouseItem>(m_Grid.GetChildList()[i].gameObject);
			if(item.m_SelectSprite.activeSelf)
			{
				vCleanUp.ItemList.Add(item.vItem.ItemGuid);
				
				
			}
		}
		
		if(vCleanUp.ItemList.Count > 0)
		{
			NetworkSystem.Instance.SendMessage(vCleanUp);
		}else{
			MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{3299}"));
		}
		
		
	}
	
	public void OnClickSelectQuality(GameObject m_Go)
	{
		//清理前选择品质
		if(m_SelectQuality.activeSelf)
		{
			m_SelectQuality.SetActive(false);
		}else{
			m_SelectQuality.SetActive(true);
		}
		
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
	}
	
	public void OnClickSelectJie(GameObject m_Go)
	{
		//清理前选择阶
		if(m_SelectJie.activeSelf)
		{
			m_SelectJie.SetActive(false);
		}else{
			m_SelectJie.SetActive(true);
		}
		
		GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
	}
	
	public override void Dispose()
	{
		// Runs the disable path with this panel's name so the data events are dropped, then
		// removes the enable and disable listeners added in Awake.
		HandleOnDisable(rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ENENT_GUILD_WAREHOUSE_DONATION_ENABLE, HandleOnEnable);	
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.ENENT_GUILD_WAREHOUSE_DONATION_DISABLE, HandleOnDisable);	
	}
}
