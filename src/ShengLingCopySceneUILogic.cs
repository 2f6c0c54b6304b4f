/// <summary>
/// UIParams: closeBtnObj,selectBtnObj,goBtnObj,helpBtnObj,allDropBtnObj,
/// 			  selectNameLabel,selectArrowObj,selectPanelObj,selectGrid,bossGrid,dropRoot,desc1,desc2,rightTitle
/// </summary>
using UnityEngine;
using Games.GlobeDefine;
using System.Collections.Generic;
using Shark;

public class ShengLingCopySceneUILogic : ComponentBase
{
	#region UI控件
	UILabel m_SelectName = null;
	GameObject m_SelectArrow = null;
	GameObject m_SelectPanel = null;
	UIGrid m_SelectGrid = null;
	UIGrid m_BossGrid = null;
	GameObject m_DropRoot = null;
	UILabel m_Desc1 = null;
	UILabel m_Desc2 = null;
	UILabel m_RightTitle = null;
	//------------------------
	#endregion
	
	#region 成员变量
	Shark.Tab_ShengLingCopySceneType m_TypeData = null;
	/// <summary>
	/// Holds selected boss ids in selection order without duplicates; it is filled only through
	/// SetShengLingTarget, and its count is what ShengLingBossItem checks against the limit.
	/// </summary>
	List<int> m_BossList = new List<int>();//选中的Boss列表
	//------------------------
	#endregion
	
	#region 单例接口
	static ShengLingCopySceneUILogic m_Instance = null;
	/// <summary>
	/// Set in Awake; ShengLingBossItem reads it to learn how many bosses are selected.
	/// </summary>
	public static ShengLingCopySceneUILogic Instance
	{
		get
		{
			if(null != m_Instance)
			{
				return m_Instance;
			}
			
			return null;
		}
		
		set
		{
			m_Instance = value;
		}
	}
	//------------------------
	#endregion
	
	void InitInspector()
	{
		// Object slots and the five buttons must keep this order, since each index is bound to a
		// fixed control and Dispose unbinds exactly buttons 0 to 4.
		AttributeList attr = GetAttrList();
		List<GameObject> objList = attr.m_lstGameObj;

		m_SelectName = objList[0].GetComponent<UILabel>();
		m_SelectArrow = objList[1];
		m_SelectPanel = objList[2];
		m_SelectGrid = objList[3].GetComponent<UIGrid>();
		m_BossGrid = objList[4].GetComponent<UIGrid>();
		m_DropRoot = objList[5];
		m_Desc1 = objList[6].GetComponent<UILabel>();
		m_Desc2 = objList[7].GetComponent<UILabel>();
		m_RightTitle = objList[8].GetComponent<UILabel>();
		
		//绑定
		attr.m_lstUIButton[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
		attr.m_lstUIButton[1].onClick.Add(new EventDelegate(ShowSelectPanel));
		attr.m_lstUIButton[2].onClick.Add(new EventDelegate(GoBtnOnClick));
		attr.m_lstUIButton[3].onClick.Add(new EventDelegate(HelpBtnOnClick));
		attr.m_lstUIButton[4].onClick.Add(new EventDelegate(AllDropBtnOnClick));
	}
	
	public override void Awake()
	{
		Instance = this;
		
		InitInspector();
		
		// The whole screen setup runs from Awake, guarded by IsEqualObjName on the root name.
		HandleOnEnable(rootObj.name);
	}

	public override void Dispose()
	{
		HandleOnDisable(rootObj.name);
		
		AttributeList attr = rootTransform.GetComponent<AttributeList>();
		
		for(int i = 0; i < 5; i++)
		{
			ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(attr.m_lstUIButton[i]);
		}
	}
	
	//注册OnEnable事件
	void HandleOnEnable(string str)
	{
		if(!IsEqualObjName(str))
		{
			return;
		}
		
		//加入事件监听
		CEventManager.Instance.RegisterEvent<Shark.Tab_ShengLingCopySceneType>(EEventType.ShengLingTypeChanged, UpdateShengLingBossList);
		// Both listeners must be registered before SetDefaultSelect, because it selects bosses by
		// simulating clicks whose ShengLingSetTarget events must reach SetShengLingTarget to fill
		// m_BossList.
		CEventManager.Instance.RegisterEvent<int, bool>(EEventType.ShengLingSetTarget, SetShengLingTarget);
		
		// Order matters: InitTop picks the default type, UpdateShengLingBossList fills the boss
		// grid and empties the selection, and only then can SetDefaultSelect select items.
		InitTop();
		
		UpdateShengLingBossList(m_TypeData);
		
		SetDefaultSelect();
		
		InitBottom();
		
		m_RightTitle.text = StrDictionary.GetClientDictionaryString("#{16016}");
	}
	
	void HandleOnDisable(string str)
	{
		if(!IsEqualObjName(str))
		{
			return;
		}
		
		CEventManager.Instance.UnRegisterEvent<Shark.Tab_ShengLingCopySceneType>(EEventType.ShengLingTypeChanged, UpdateShengLingBossList);
		CEventManager.Instance.UnRegisterEvent<int, bool>(EEventType.ShengLingSetTarget, SetShengLingTarget);
	}
	
	#region 更新
	void InitTop()
	{
		// Starts from the default type and lists only active types, sorted by ascending Id; the
		// select grid shows one type per child and hides any extra children.
		m_TypeData = Games.Pet.PetData.GetDefaultLevel();
		m_SelectName.text = m_TypeData.TypeName;
		
		List<Shark.Tab_ShengLingCopySceneType> dataKeyList = new List<Shark.Tab_ShengLingCopySceneType>();
		
		Dictionary<int, Shark.Tab_ShengLingCopySceneType>.Enumerator typeEnumerator = Shark.DataInstance<Shark.Tab_ShengLingCopySceneType>.Instance.GetData().GetEnumerator();
		while(typeEnumerator.MoveNext())
		{
			if(typeEnumerator.Current.Value.IsActive)
			{
				dataKeyList.Add(typeEnumerator.Current.Value);
			}
		}
		typeEnumerator.Dispose();
		
		dataKeyList.Sort((Shark.Tab_ShengLingCopySceneType left, Shark.Tab_ShengLingCopySceneType right)=>
		{
			return left.Id - right.Id;
		});
		
		for(int i = 0; i < m_SelectGrid.transform.childCount; i++)
		{
			Transform child = m_SelectGrid.GetChild(i);
			
			if(i < dataKeyList.Count)
			{
				child.gameObject.SetActive(true);
				
				CheckAndAddComp<ShengLingSelectItem>(child.gameObject).InitItem(dataKeyList[i]);
			}
			else
			{
				child.gameObject.SetActive(false);
			}
		}
	}
	
	//显示/关闭SelectPanel
	public void ShowSelectPanel()
	{
		// The arrow is rotated to 0 degrees while the type picker is open and to 180 when it is
		// closed.
		m_SelectPanel.SetActive(true);
		m_SelectArrow.transform.localRotation = Quaternion.Euler(0, 0, 0);
	}
	public void CloseSelectPanel()
	{
		m_SelectPanel.SetActive(false);
		m_SelectArrow.transform.localRotation = Quaternion.Euler(0, 0, 180.0f);
	}
	
	//BossIcon
	void UpdateShengLingBossList(Shark.Tab_ShengLingCopySceneType vData)
	{
		// Called directly during setup and through ShengLingTypeChanged; switching types drops
		// every selected boss and closes the type picker.
		m_TypeData = vData;
		m_SelectName.text = m_TypeData.TypeName;
		
		m_BossList.Clear();
		
		ClearDropList();
		
		CloseSelectPanel();
		
		//处理bossList
		List<Shark.Tab_ShengLingCopyScene> dataKeyList = new List<Shark.Tab_ShengLingCopyScene>();
		
		Dictionary<int, Shark.Tab_ShengLingCopyScene>.Enumerator sceneEnumerator = Shark.DataInstance<Shark.Tab_ShengLingCopyScene>.Instance.GetData().GetEnumerator();
		while(sceneEnumerator.MoveNext())
		{
			if(sceneEnumerator.Current.Value.Type == vData.Id)
			{
				dataKeyList.Add(sceneEnumerator.Current.Value);
			}
		}
		sceneEnumerator.Dispose();
		
		// Bosses of the chosen type are ordered by Id and handed to boss grid children by
		// position, and the child index also decides the background sprite.
		dataKeyList.Sort((Shark.Tab_ShengLingCopyScene left, Shark.Tab_ShengLingCopyScene right)=>
		{
			return left.Id - right.Id;
		});
		
		for(int i = 0; i < m_BossGrid.transform.childCount; i++)
		{
			CheckAndAddComp<ShengLingBossItem>(m_BossGrid.GetChild(i).gameObject).InitItem(dataKeyList[i], i);
		}
		
		UpdateDesc1();
	}
	
	//选择默认的几个boss
	void SetDefaultSelect()
	{
		// id is the number of bosses still to pick; with a limit of zero nothing is selected.
		int id = Games.Pet.PetData.GetShengLingBossCount();
		
		if(id > 0)
		{
			//如果有缓存,那么优先从缓存取
			if(GameManager.gameManager.PlayerDataPool.PetData.CacheShengLingCopySceneType != -1)
			{
				// A cached type other than -1, which GtoToCopyScene stores, replays the cached
				// boss ids as clicks; the list is cleared first so the cap check in ItemBtnOnClick
				// counts only the replayed selections.
				m_BossList.Clear();
				
				List<int> cacheBossIdList = GameManager.gameManager.PlayerDataPool.PetData.CacheShengLingSelectBossList;
				
				for(int i = 0; i < cacheBossIdList.Count; i++)
				{
					int bossId = cacheBossIdList[i];
					
					for(int j = 0; j < m_BossGrid.transform.childCount; j++)
					{
						ShengLingBossItem item = CheckAndAddComp<ShengLingBossItem>(m_BossGrid.GetChild(j).gameObject);
						
						if(item.ID == bossId)
						{
							// A locked boss among the cached ids only shows its unlock tip and
							// stays unselected.
							item.ItemBtnOnClick();
						}
					}
				}
				
				UpdateDesc1();
			}
			else
			{
				//顺序选取n个非lock的boss
				for(int i = m_BossGrid.transform.childCount - 1; i >= 0; i--)
				{
					// Walks from the last child toward the first, selecting unlocked items until
					// the limit is used up; for example, a limit of 2 with children 0 to 4
					// unlocked selects 4 and then 3.
					if(id == 0)
					{
						break;
					}
					
					ShengLingBossItem item = CheckAndAddComp<ShengLingBossItem>(m_BossGrid.GetChild(i).gameObject);
					
					if(!item.IsLock)
					{
						item.ItemBtnOnClick();
						
						id--;
					}
				}
			}
		}
	}
	
	//回调接口
	void SetShengLingTarget(int nId, bool bIsInsert)
	{
		// Insert and remove both ignore ids already present or absent, so repeated events keep the
		// list free of duplicates; the count text and drop list are refreshed either way.
		if(bIsInsert)
		{
			if(!m_BossList.Contains(nId))
			{
				m_BossList.Add(nId);
			}
		}
		else
		{
			if(m_BossList.Contains(nId))
			{
				m_BossList.Remove(nId);
			}
		}
		
		UpdateDesc1();
		
		UpdateDropList();
	}
	
	public int GetSelectBossCout()
	{
		return m_BossList.Count;
	}
	
	//掉落列表
	void ClearDropList()
	{
		// Attaches a ShengLingBossDropItem to each drop slot child that lacks one.
		for(int i = 0; i < m_DropRoot.transform.childCount; i++)
		{
			CheckAndAddComp<ShengLingBossDropItem>(m_DropRoot.transform.GetChild(i).gameObject);
		}
	}
	
	void UpdateDropList()
	{
		//数据来源
		List<int> dataList = new List<int>();
		
		// Collects item ids of the selected bosses in selection order, skipping -1 and repeats;
		// for example, items [5,7,-1] and [7,9] give [5,7,9], and with four slots the fourth gets
		// -1 and shows its lock.
		for(int i = 0; i < m_BossList.Count; i++)
		{
			int bossId = m_BossList[i];
			
			Shark.Tab_ShengLingCopyScene bossData = Shark.DataInstance<Shark.Tab_ShengLingCopyScene>.Instance.GetDataById(bossId);
			
			for(int j = 0; j < bossData.ItemList.Count; j++)
			{
				int itemId = bossData.ItemList[j];
				
				if(itemId != -1
				   && !dataList.Contains(itemId))
				{
					dataList.Add(itemId);
				}
			}
		}
		
		//刷新
		for(int i = 0; i < m_DropRoot.transform.childCount; i++)
		{
			ShengLingBossDropItem item = CheckAndAddComp<ShengLingBossDropItem>(m_DropRoot.transform.GetChild(i).gameObject);
			
			//数据不足,clear
			if(i < dataList.Count)
			{
				item.InitItem(dataList[i]);
			}
			else
			{
				item.InitItem(-1);
			}
		}
	}
	
	void UpdateDesc1()
	{
		//可挑战圣灵数
		int maxChallengeCout = Games.Pet.PetData.GetShengLingBossCount();
		
		// Shows how many bosses are selected against the current limit.
		m_Desc1.text = StrDictionary.GetClientDictionaryString("#{16006}", m_BossList.Count, maxChallengeCout);
	}
	
	//desc2
	void InitBottom()
	{
		//当前可挑战Boss数量
		int CurBossCount = Games.Pet.PetData.GetShengLingBossCount();
		
		//max
		if(CurBossCount == 4)
		{
			// A limit of 4 shows no upgrade text.
			m_Desc2.text = string.Empty;
			
			return;
		}
		
		//下一挡数据
		int NextId = CurBossCount + 1;
		
		// The row for the current limit plus one in the limit table supplies the unlock level and
		// boss count shown.
		Shark.Tab_ShengLingCopySceneLimit nextData = Shark.DataInstance<Shark.Tab_ShengLingCopySceneLimit>.Instance.GetDataById(NextId);
		
		// At a limit of 2 the #{16008} text is used whatever the row's IsActive flag is; any other
		// limit below 4 shows #{16007} only when that row is active, so a limit of 3 reads row 4.
		if(CurBossCount == 2)//最后的增档信息
		{
			m_Desc2.text = StrDictionary.GetClientDictionaryString("#{16008}", ixlavo.hotfix.Utils.GetLvlString(nextData.UnLockParamList[0], true), nextData.BossCount);
		}
		else
		{
			if(nextData.IsActive)
			{
				m_Desc2.text = StrDictionary.GetClientDictionaryString("#{16007}", ixlavo.hotfix.Utils.GetLvlString(nextData.UnLockParamList[0], true), nextData.BossCount);
			}
			else
			{
				m_Desc2.text = string.Empty;
			}
		}
	}
	
	//帮助
	public void HelpBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundIndex.ESound_Button);
		
		string dicText = StrDictionary.GetSimpleString(1662356);
		
		HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{16012}"), dicText, NGUIText.Alignment.Left);
	}
	
	//打开所有掉落列表
	public void AllDropBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundIndex.ESound_Button);
		
		if(null == m_TypeData)
		{
			return;
		}
		
		// Gathers distinct item ids other than -1 over every boss of the current type, not just
		// the selected ones.
		List<int> vList = new List<int>();
		
		Dictionary<int, Shark.Tab_ShengLingCopyScene>.Enumerator bossEnumerator = Shark.DataInstance<Shark.Tab_ShengLingCopyScene>.Instance.GetData().GetEnumerator();
		while(bossEnumerator.MoveNext())
		{
			Shark.Tab_ShengLingCopyScene bossData = bossEnumerator.Current.Value;
			
			if(bossData.Type == m_TypeData.Id)
			{
				//物品列表
				for(int i = 0; i < bossData.ItemList.Count; i++)
				{
					if(bossData.ItemList[i] != -1
					   && !vList.Contains(bossData.ItemList[i]))
					{
						vList.Add(bossData.ItemList[i]);
					}
				}
			}
		}
		bossEnumerator.Dispose();
		
		// The list is sent through ShengLingItemDropFill from inside the ShowUI callback.
		UIManager.ShowUI((int)EUIType.ShengLingAllDropList, (bool bSync, object[] vParam)=>
        {
			CEventManager.Instance.FireEvent<List<int>>(EEventType.ShengLingItemDropFill, vList);
        });
	}
	
	//点击挑战进入
	public void GoBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundIndex.ESound_Button);
		
		if(null == m_TypeData)
		{
			return;
		}
		
		
		//没有选择任何Boss
		if(m_BossList.Count == 0)
		{
			// Zero selected shows a tip; fewer than the limit asks for confirmation with
			// GtoToCopyScene as the OK action; a full selection enters at once.
			MessageTipManager.ShowTips(StrDictionary.GetSimpleString(1662357));
			
			return;
		}
		
		//当前可挑战Boss数量
		int CurBossCount = Games.Pet.PetData.GetShengLingBossCount();
		
		//如果当前选中的Boss不足最大挑战数,那么提示是否继续挑战
		if(m_BossList.Count < CurBossCount)
		{
			string textStr = StrDictionary.GetClientDictionaryString("#{16010}");
			
			MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{16011}", m_BossList.Count, CurBossCount), textStr, GtoToCopyScene);
		}
		else
		{
			//直接进入
			GtoToCopyScene();
		}
	}
	
	//进入副本场景
	void GtoToCopyScene()
	{
		// Sends the type id and the selected boss ids, then caches both so SetDefaultSelect can
		// restore this selection the next time the screen is set up.
		PlayerPreferenceData.ShengLingSelectBossCount = m_BossList.Count;
		
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ShengLingCopyScen msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ShengLingCopyScen();
		msg.TypeId = m_TypeData.Id;
		
		msg.BossList.AddRange(m_BossList);
		
		Shark.NetworkSystem.Instance.SendMessage(msg);
		
		//记录缓存
		GameManager.gameManager.PlayerDataPool.PetData.CacheShengLingCopySceneType = m_TypeData.Id;
		GameManager.gameManager.PlayerDataPool.PetData.CacheShengLingSelectBossList.Clear();
		GameManager.gameManager.PlayerDataPool.PetData.CacheShengLingSelectBossList.AddRange(m_BossList);
	}
	
	//关闭按钮
	public void CloseUIBtnOnClick()
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect((int)ESoundIndex.ESound_Button);
		UIManager.CloseUI((int)EUIType.ShengLingMain);
	}
	#endregion
}
