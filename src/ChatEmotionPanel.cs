/*
 * Builds the chat window's picker panel, which has tabs for emotions, word emotes, sent history,
 * inventory items and missions, and fills each tab's grid from game tables or player data. Every
 * grid refresh uses the same pattern: reuse existing children by position, instantiate a prefab
 * when a cell is missing, then hide the cells left over. A click on a cell either edits the chat
 * input (small emotions, history copies, item links) or sends a chat message at once and closes
 * the panel. The remembered emotion floor and the link list taken from the chat window are shared
 * between methods. Init must run before any cell is clicked.
 */
using System.Collections.Generic;
using Games;
using Games.Chat;
using Games.Item;
using Games.LogicObj;
using Shark;
using UnityEngine;

public class ChatEmotionPanel : ComponentBase
{
	#region 基础属性
	public UISprite EmotionBg;//背景
	public GameObject Emotion;
	public GameObject WordEmotion;
	public GameObject WriteHistory;
	public GameObject Item;
	public GameObject Mission;
	public UIGrid EmotionGrid;
	public UIGrid BigEmotionGrid;
	public UIGrid WordEmotionGrid;
	public UIGrid WriteHistoryGrid;
	public UIGrid ItemGrid;
	public UIGrid MissionGrid;
	/// <summary>
	/// Assigned only by Init, not by InitAttr; every send and input edit goes through it.
	/// </summary>
	public ChatWindow ChatRoom;
	public UIScrollView ScrollView;
	public GameObject EmotionPrefab;
	public GameObject BigEmotionPrefab;
	public GameObject WordEmotionPrefab;
	public GameObject ItemPrefab;
	public GameObject BottomSp;
	//----------三级目录-----------
	public GameObject EmotionListGo;
	public UIScrollView EmotionListSV;
	public GameObject EmotionListUnit;
	public UIGrid EmotionList;
	//----------未解锁-------------
	public GameObject EmotionLock;
	#endregion

	#region property
	/// <summary>
	/// These properties look the value up again on every access, so nothing is cached between
	/// calls.
	/// </summary>
	private Obj_MainPlayer mMainPlayer { get { return Singleton<ObjManager>.Instance.MainPlayer; }}
	private ChatManager ChatManager { get { return GameManager.gameManager.ChatManager; } }
	private EmotionData EmotionData { get { return GameManager.gameManager.PlayerDataPool.EmotionData; }}
	#endregion

	/// <summary>
	/// Selected emotion floor. Values of 0 or less show the small emotion grid (the small floor is
	/// named "-1"), and positive values are Tab_EmotionClass ids. It survives tab switches, but
	/// opening the Emotion tab replaces it with UnlockEmotionClass when that is positive.
	/// </summary>
	private int m_EmotionFloorId = -1;
	//---------------------基础部分---------------------
	public override void Awake()
	{
		//----------------初始化ui---------------------
		InitAttr();
		// Buttons need the AttributeList and fields from InitAttr, so this runs second.
		InitButton();

		// The drag callbacks and the momentum callback all end in OnScrollViewMove, which keeps
		// BottomSp in step with the scroll position.
		ScrollView.onDragStarted = OnDragScrollViewStart;
		ScrollView.onDragFinished = OnDragScrollViewEnd;
		ScrollView.onMomentumMove = OnScrollViewMove;

		// Awake calls OnEnable directly, which opens the Emotion tab and registers the event
		// handlers; Dispose calls OnDisable to remove them.
		OnEnable();
	}

	private void InitAttr()
	{
		// Every lookup uses a fixed hierarchy path under the root, so renaming a node in the
		// prefab makes these lookups return null.
		EmotionBg = rootTransform.Find("BG").GetComponent<UISprite>();
		Emotion = rootTransform.Find("BG/Emotion").gameObject;
		WordEmotion = rootTransform.Find("BG/WordEmotion").gameObject;
		WriteHistory = rootTransform.Find("BG/WriteHistory").gameObject;
		Item = rootTransform.Find("BG/Item").gameObject;
		Mission = rootTransform.Find("BG/Mission").gameObject;
		EmotionGrid = rootTransform.Find("BG/Scroll View/EmotionGrid").GetComponent<UIGrid>();
		BigEmotionGrid = rootTransform.Find("BG/Scroll View/BigEmotionGrid").GetComponent<UIGrid>();
		WordEmotionGrid = rootTransform.Find("BG/Scroll View/WordEmotionGrid").GetComponent<UIGrid>();
		WriteHistoryGrid = rootTransform.Find("BG/Scroll View/WriteHistoryGrid").GetComponent<UIGrid>();
		ItemGrid = rootTransform.Find("BG/Scroll View/ItemGrid").GetComponent<UIGrid>();
		MissionGrid = rootTransform.Find("BG/Scroll View/MissionGrid").GetComponent<UIGrid>();
		ScrollView = rootTransform.Find("BG/Scroll View").GetComponent<UIScrollView>();

		//-----------------预置----------------------
		AttributeList attrList = rootObj.GetComponent<AttributeList>();
		// The prefabs come from AttributeList by index: 0 small emotion, 1 big emotion, 2 text row
		// (also used for history and missions), 3 item cell.
		EmotionPrefab = attrList.m_lstGameObj[0];
		BigEmotionPrefab = attrList.m_lstGameObj[1];
		WordEmotionPrefab = attrList.m_lstGameObj[2];
		ItemPrefab = attrList.m_lstGameObj[3];
		BottomSp = rootTransform.Find("BG/Sprite").gameObject;
		//----------------------------
		EmotionListGo = rootTransform.Find("BG/EmotionFloor").gameObject;
		EmotionListSV = rootTransform.Find("BG/EmotionFloor/EmotionFloorSV").GetComponent<UIScrollView>();
		// This template is itself the first child of the floor list and is named "-1", so
		// GetEmotionUnit(0) returns it and it becomes the small emotion floor.
		EmotionListUnit = rootTransform.Find("BG/EmotionFloor/EmotionFloorSV/EmotionFloorList/-1").gameObject;
		EmotionList = rootTransform.Find("BG/EmotionFloor/EmotionFloorSV/EmotionFloorList").GetComponent<UIGrid>();
		EmotionLock = rootTransform.Find("BG/EmotionLock").gameObject;
	}

	public override void Dispose()
	{
		// Unregisters the event handlers before the references they use are cleared.
		OnDisable();
		EmotionBg = null;
		Emotion = null;
		WordEmotion = null;
		WriteHistory = null;
		Item = null;
		Mission = null;
		EmotionGrid = null;
		BigEmotionGrid = null;
		WordEmotionGrid = null;
		WriteHistoryGrid = null;
		ItemGrid = null;
		MissionGrid = null;
		ScrollView = null;
		EmotionPrefab = null;
		BigEmotionPrefab = null;
		WordEmotionPrefab = null;
		ItemPrefab = null;
		BottomSp = null;

		EmotionListGo = null;
		EmotionListSV = null;
		EmotionListUnit = null;
		EmotionList = null;
		EmotionLock = null;

		// This clears only the NGUI onClick delegates; UIEventListener handlers assigned through
		// UIEventListener.Get are not removed here.
		AttributeList attrList = rootObj.GetComponent<AttributeList>();
		for (int i = 0; i < attrList.m_lstUIButton.Count; ++i)
		{
			attrList.m_lstUIButton[i].onClick.Clear();
		}
	}

	private void InitButton()
	{
		AttributeList attrList = rootObj.GetComponent<AttributeList>();
		// Clears the delegates first so a repeated InitButton does not stack duplicate handlers.
		for (int i = 0; i < attrList.m_lstUIButton.Count; ++i)
		{
			attrList.m_lstUIButton[i].onClick.Clear();
		}

		// Tab buttons 0 to 4 get a listener on the button object, and OnSelectPanelChildBtnClick
		// climbs two parents to reach the tab root. Buttons 6 and 7 are unlock and close, so the
		// list needs at least eight entries.
		for (int i = 0; i <= 4; ++i)
		{
			UIEventListener.Get(attrList.m_lstUIButton[i].gameObject).onClick = OnSelectPanelChildBtnClick;
		}
		EventDelegate.Add(attrList.m_lstUIButton[6].onClick, OnEmotionUnLockBtnClick);
		EventDelegate.Add(attrList.m_lstUIButton[7].onClick, OnCloseEmotionUIBtnClick);
	}

	//-------------------初始化------------------
	public void Init(ChatWindow chatWindow)
	{
		ChatRoom = chatWindow;
		// Item and history clicks clear and append to this list, so it must be set before those
		// clicks arrive.
		mUrlDataList = ChatRoom.GetUrlDataDic();
	}

	private void OnEnable()
	{
		// Each enable resets the panel to the Emotion tab.
		OnSelectPanelBtnClick(Emotion);
       
		CEventManager.Instance.RegisterEvent(EEventType.UpdateMissionInfo, InitMission);  
        
		CEventManager.Instance.RegisterEvent<int>(EEventType.GetEmotion, OnGetEmotion);
	}

	private void OnDisable()
	{
		CEventManager.Instance.UnRegisterEvent(EEventType.UpdateMissionInfo, InitMission);  
        
		CEventManager.Instance.UnRegisterEvent<int>(EEventType.GetEmotion, OnGetEmotion);
	}

	//-------------------逻辑处理--------------
	public override void Update()
	{
		// The bottom sprite is recomputed every frame, but only while a drag is in progress.
		UpdateDragScrollView();
	}

	//----------处理表情楼层列表信息
	void InitEmotionList()
	{
		// Position 0 is reserved for the small emotion floor, and the class floors follow in table
		// order at positions 1 onward.
		int nIndex = 0;
        
		//-------------小表情-----
		GameObject smallEmoGO = GetEmotionUnit(nIndex);
		smallEmoGO.name = "-1";
		// The small floor has no icon or lock state; it only needs its click handler.
		UIEventListener.Get(smallEmoGO.transform.Find("InActive").gameObject).onClick = OnEmotionChildBtnClick;
		nIndex++;

		foreach (var element in DataInstance<Tab_EmotionClass>.Instance.GetData())
		{
			GameObject emoGo = GetEmotionUnit(nIndex);
			emoGo.name = element.Key.ToString();
			// Floor children are named by class id so that OnEmotionFloorBtnClick can parse the id
			// back from the name.
			ResetFloorBtn(emoGo.transform, element.Value);
			nIndex++;
		}
	}

	public void ResetFloorBtn(Transform trans, Tab_EmotionClass data)
	{
		Transform t = trans.Find("Icon");
		if (t != null)
		{
			UIManager.SetSprite(t.GetComponent<UISprite>(), data.SpriteName);
			// The icon and the lock are set to opposite states, so exactly one of them shows for a
			// class.
			t.gameObject.SetActive(EmotionData.IsEmotionClassActive(data.ID));
		}
        
		t = trans.Find("Lock");
		if (t != null)
		{
			t.gameObject.SetActive(!EmotionData.IsEmotionClassActive(data.ID));
		}
		// The click lands on the InActive child, and OnEmotionChildBtnClick moves up to the parent
		// to read the floor name.
		UIEventListener.Get(trans.Find("InActive").gameObject).onClick = OnEmotionChildBtnClick;
	}
    
	GameObject GetEmotionUnit(int index)
	{
		GameObject unitGo = null;
		// Reuses the child at this position when it exists, otherwise clones the template. For
		// example, with 3 children, index 3 creates a new unit.
		if (index >= 0 && index < EmotionList.transform.childCount)
		{
			unitGo = EmotionList.transform.GetChild(index).gameObject;
		}
		if (unitGo == null)
		{
			unitGo = GameObject.Instantiate(EmotionListUnit);
			UITool.SetParent(unitGo.transform, EmotionList.transform);
		}

		return unitGo;
	}

	//-------------大表情------------
	private void InitEmotion()
	{
		// Rebuilds the floors first, so the name search below sees the current classes and lock
		// states.
		InitEmotionList();

		int resetIndex = 0;
		Transform resetTrans = null;

		// Finds the floor whose numeric name matches the remembered id; an id of -1 matches the
		// small floor.
		for (int i = 0; i < EmotionList.transform.childCount; ++i)
		{
			Transform t = EmotionList.transform.GetChild(i);
			int id = -1;
			if (int.TryParse(t.name, out id))
			{
				if (id == m_EmotionFloorId)
				{
					resetIndex = i;
					resetTrans = t;
					break;
				}
			}
		}

		// If the remembered id has no floor, falls back to the first child, which is the small
		// emotion floor.
		if (resetTrans == null)
		{
			resetTrans = EmotionList.transform.GetChild(0);
			resetIndex = 0;
		}

		// Selecting the floor fills and shows the matching content grid, which the Emotion tab
		// needs because it sets no contentGrid of its own.
		OnEmotionFloorBtnClick(resetTrans.gameObject);
        
		EmotionList.Reposition();
		// Scrolls the floor list so the chosen floor is in view, then clamps it. For example, a
		// cellHeight of 60 and index 3 give an offset of 180.
		UIManager.SetScrollViewOffset(EmotionListSV, EmotionList.cellHeight * resetIndex, true);
		EmotionListSV.RestrictWithinBounds(true);
	}

	void ResetLock(int nEmotinoClassId)
	{
		//-------------未解锁
		bool bLock = false;
		// A floor is locked only when its id exists in Tab_EmotionClass and the class is not
		// active; ids with no row, such as -1, always unlock.
		if (DataInstance<Tab_EmotionClass>.Instance.GetDataById(nEmotinoClassId) != null &&
			!EmotionData.IsEmotionClassActive(nEmotinoClassId))
		{
			bLock = true;
		}

		SetScrollViewLock(bLock);
	}
    
	/// <summary>
	/// Runs when an emotion class is gained. The floor icons and locks are always rebuilt, but the
	/// content is reloaded only when big emotions are showing and the gained class is the current
	/// floor.
	/// </summary>
	private void OnGetEmotion(int nClass)
	{
		InitEmotionList();
		//--------------若当前激活楼层id有变化 重新刷新
		if (BigEmotionGrid.gameObject.activeSelf)
		{
			//-------------更新解锁楼层 判断在不在 重新刷新
			if (m_EmotionFloorId == nClass )
			{
				OnEmotionFloorBtnClick(EmotionList.transform.Find(nClass.ToString()).gameObject);
			}
		}
	}

	public void SetScrollViewLock(bool bLock)
	{
		UIPanel panel = ScrollView.transform.GetComponent<UIPanel>();
		if ( panel != null )
		{
			// The scroll panel's sorting order is 4 while locked and 5 otherwise, and the lock
			// overlay is toggled along with it.
			panel.sortingOrder = bLock ? 4 : 5;
		}
		EmotionLock.SetActive(bLock);
	}
    
	private void InitSmallEmotion()
	{
		int index = 0;
		foreach (var element in DataInstance<Tab_ChatExpression>.Instance.GetData())
		{
			GameObject child = null;
			if (index < EmotionGrid.transform.childCount)
			{
				child = EmotionGrid.transform.GetChild(index).gameObject;
			}

			if (child == null)
			{
				child = GameObject.Instantiate(EmotionPrefab);
				UITool.SetParent(child.transform, EmotionGrid.transform);
			}

			child.SetActive(true);
			child.name = element.Key.ToString();
			Transform bgTrans = child.transform.Find("Bg");
			if (bgTrans != null)
			{
				bgTrans.gameObject.SetActive(true);
			}

			UISpriteAnimation spriteAni = child.GetComponent<UISpriteAnimation>();
			if (spriteAni == null)
			{
				spriteAni = child.AddComponent<UISpriteAnimation>();
			}
			// The animation plays frames named from the table Icon prefix, and the static sprite
			// starts on frame "01". For example, the Icon "smile" shows "smile01".
			spriteAni.framesPerSecond = element.Value.Frames;
			spriteAni.namePrefix = element.Value.Icon;
			UISprite sprite = child.GetComponent<UISprite>();
			if (sprite == null)
			{
				Debug.LogError("UISprite is not Find !");
			}
			sprite.spriteName = element.Value.Icon + "01";

			UIDragScrollView uiDragScrollView = child.GetComponent<UIDragScrollView>();
			if(uiDragScrollView == null)
			{
				uiDragScrollView = child.AddComponent<UIDragScrollView>();
			}
            // Forwards drags on the cell to the shared scroll view, so the grid scrolls even when
            // the drag starts on a button.
            uiDragScrollView.scrollView = this.ScrollView;

			if (child.GetComponent<UIButton>() == null)
			{
				child.AddComponent<UIButton>();
			}

			// The cell name holds the Tab_ChatExpression key, which OnEmotionBtnClick parses.
			UIEventListener.Get(child).onClick = OnEmotionBtnClick;
			index++;
		}

		// Hides the cells left over from a longer earlier fill instead of destroying them.
		for (int i = index; i < EmotionGrid.transform.childCount; ++i)
		{
			EmotionGrid.transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	private void InitBigEmotion(int nClass)
	{
		int index = 0;
		foreach (var element in DataInstance<Tab_EmotionBase>.Instance.GetData())
		{
			// Only rows of the requested class are shown, and index counts only those rows, so the
			// cells stay packed from position 0.
			if (element.Value.Class == nClass)
			{
				GameObject child = null;
				if (index < BigEmotionGrid.transform.childCount)
				{
					child = BigEmotionGrid.transform.GetChild(index).gameObject;
				}

				if (child == null)
				{
					child = GameObject.Instantiate(BigEmotionPrefab);
					UITool.SetParent(child.transform, BigEmotionGrid.transform);
				}

				child.SetActive(true);
				child.name = element.Key.ToString();
				UISprite sprite = child.GetComponent<UISprite>();
				if (sprite != null)
				{
					sprite.spriteName = element.Value.SpriteName;
				}

				UIDragScrollView uiDragScrollView = child.GetComponent<UIDragScrollView>();
				if(uiDragScrollView == null)
				{
					uiDragScrollView = child.AddComponent<UIDragScrollView>();
				}
                uiDragScrollView.scrollView = this.ScrollView;

				if (child.GetComponent<UIButton>() == null)
				{
					child.AddComponent<UIButton>();
				}
				UIEventListener.Get(child).onClick = OnBigEmotionBtnClick;
				index++;
			}
		}

		for (int i = index; i < BigEmotionGrid.transform.childCount; ++i)
		{
			BigEmotionGrid.transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	//-------------文字表情----------
	private void InitWordEmotion()
	{
		int index = 0;
		foreach (var element in DataInstance<Tab_ChatWordExpression>.Instance.GetData())
		{
			// Word emoticon cells are reused by position; leftover cells are hidden below.
			GameObject child = null;
			if (index < WordEmotionGrid.transform.childCount)
			{
				child = WordEmotionGrid.transform.GetChild(index).gameObject;
			}
			if (child == null)
			{
				// Instantiates the prefab directly under the grid, unlike the other grids, which
				// use UITool.SetParent.
				child = GameObject.Instantiate(WordEmotionPrefab, WordEmotionGrid.transform) as GameObject;
			}
			child.SetActive(true);
			index++;
			child.name = element.Key.ToString();
			Transform lable = child.transform.Find("Contain");
			if (lable != null)
			{
				UIManager.SetLabel(lable.GetComponent<UILabel>(), element.Value.Name);
			}
			if (child.GetComponent<UIButton>() == null)
			{
				child.AddComponent<UIButton>();
			}
			UIEventListener.Get(child).onClick = OnWordEmotionBtnClick;
		}

		for (int i = index; i < WordEmotionGrid.transform.childCount; ++i)
		{
			WordEmotionGrid.transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	//-------------历史纪录----------------
	private void InitWriteHistory()
	{
		int index = 0;
		// Walks the history from the last index down to 0, so the last stored entry is listed
		// first. Each cell keeps the history index as its name; for example, 3 entries give cells
		// named "2", "1" and "0" in that order.
		for (int i = this.ChatManager.GetSendHistoryMsgCount() - 1; i >= 0; --i)
		{
			ChatInfo chatInfo = this.ChatManager.GetSendHistoryCharInfo(i);
			// A null entry is skipped without using up a cell, so the shown cells stay contiguous.
			if (chatInfo == null) continue;
			GameObject child = null;
			if (index < WriteHistoryGrid.transform.childCount)
			{
				child = WriteHistoryGrid.transform.GetChild(index).gameObject;
			}

			if (child == null)
			{
				child = GameObject.Instantiate(WordEmotionPrefab, WriteHistoryGrid.transform) as GameObject;
			}

			child.SetActive(true);
			child.name = i.ToString();
			index++;

			Transform lable = child.transform.Find("Contain");
			if (lable != null)
			{
				UIManager.SetLabel(lable.GetComponent<UILabel>(), chatInfo.Contents);
			}

			UIButton uiBtn = child.GetComponent<UIButton>();
			if (uiBtn != null)
			{
				// Clears any UIButton delegates so that only the UIEventListener click below
				// fires.
				uiBtn.onClick.Clear();
			}

			UIEventListener.Get(child).onClick = OnWriteHistoryBtnClick;
		}

		for (int i = index; i < WriteHistoryGrid.transform.childCount; ++i)
		{
			WriteHistoryGrid.transform.GetChild(i).gameObject.SetActive(false);
		}
		// Repositions here because hidden cells may have changed the layout.
		WriteHistoryGrid.Reposition();
	}

	private void InitItem()
	{
		// Equipped items come first in their own order, then the backpack sorted by ItemTool.
		// nEquipCount marks the boundary: with 2 equipped items, cells 0 and 1 are flagged
		// equipped.
		List<CItem> itemList = new List<CItem>();
		itemList.AddRange(GameManager.gameManager.PlayerDataPool.EquipPack.GetList());
		int nEquipCount = itemList.Count;
		List<CItem> propList = new List<CItem>();
		propList.AddRange(GameManager.gameManager.PlayerDataPool.BackPack.GetList());
		ItemTool.ItemSort(propList);
		itemList.AddRange(propList);

		Transform gridTransform = ItemGrid.transform;
		for (int i = 0; i < itemList.Count; ++i)
		{
			GameObject itemGo = null;
			if (i < gridTransform.childCount)
			{
				itemGo = gridTransform.GetChild(i).gameObject;
				itemGo.SetActive(true);
			}
			if (itemGo == null)
			{
				itemGo = GameObject.Instantiate(ItemPrefab);
				// Item cells are parented by hand and their local transform is reset, so a new
				// cell sits at the grid origin until Reposition.
				itemGo.transform.parent = gridTransform;
				itemGo.transform.localPosition = Vector3.zero;
				itemGo.transform.localRotation = Quaternion.identity;
				itemGo.transform.localScale = Vector3.one;
			}
			// The name holds the item GUID, which OnItemBtnClick parses as a long.
			itemGo.name = itemList[i].ItemGuid.ToString();

			// The item given to the control here is what OnItemBtnClick reads back when the cell
			// is clicked.
			UIItemCtrl itemCtrl = this.CheckAndAddComp<UIItemCtrl>(itemGo, true);
			if (itemCtrl != null)
			{
				itemCtrl.ChangeItem(itemList[i]);
				itemCtrl.SetEquiped(i < nEquipCount);
			}

			UIButton uiBtn = itemGo.GetComponent<UIButton>();
			if (uiBtn != null)
			{
				uiBtn.onClick.Clear();
			}
			UIEventListener.Get(itemGo).onClick = OnItemBtnClick;
		}

		for (int i = itemList.Count; i < gridTransform.childCount; ++i)
		{
			gridTransform.GetChild(i).gameObject.SetActive(false);
		}
	}

	private void InitMission()
	{
		List<MissionUnit> missionList = GameManager.gameManager.MissionManager.GetMissionList();
		Transform gridTransform = MissionGrid.transform;
		int goIndex = 0;
		for (int i = 0; i < missionList.Count; ++i)
		{
			// Missions with State 2 get no cell; goIndex counts only the missions that are shown.
			if (missionList[i].State == 2) continue;
			GameObject goMission = null;
			if (goIndex < gridTransform.childCount)
			{
				goMission = gridTransform.GetChild(goIndex).gameObject;
			}
			if (goMission == null)
			{
				goMission = GameObject.Instantiate(WordEmotionPrefab, MissionGrid.transform) as GameObject;
			}
			goMission.SetActive(true);
			// The cell name is the mission id, which OnMissionBtnClick uses to look up
			// Tab_MissionBase.
			goMission.name = missionList[i].MissionId.ToString();
			goIndex++;
            
			Transform lable = goMission.transform.Find("Contain");
			if (lable != null)
			{
				Tab_MissionDictionary missionTab = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(missionList[i].MissionId);
				if (missionTab != null)
				{
					UIManager.SetLabel(lable.GetComponent<UILabel>(), missionTab.MissionName);
				}
			}
            
			UIButton uiBtn = goMission.GetComponent<UIButton>();
			if (uiBtn != null)
			{
				uiBtn.onClick.Clear();
			}
			UIEventListener.Get(goMission).onClick = OnMissionBtnClick;
		}

		for (int i = goIndex; i < gridTransform.childCount; ++i)
		{
			gridTransform.GetChild(i).gameObject.SetActive(false);
		}
	}

	//-------------------按钮回调--------------
	public void OnSelectPanelChildBtnClick(GameObject go)
	{
		// Tab clicks arrive from an object two levels below the tab root, which is what the
		// comparisons in OnSelectPanelBtnClick expect.
		go = go.transform.parent.parent.gameObject;
		OnSelectPanelBtnClick(go);
	}
    
	public void OnSelectPanelBtnClick(GameObject go)
	{
		// Clears every tab highlight and any floor lock before the chosen tab is built.
		SetAllButtonFalse();
		ResetLock(-1);
		EmotionListGo.SetActive(false);

		UIGrid contentGrid = null;
		//------------------表情---------------
		if (go == Emotion)
		{
			// The Emotion tab leaves contentGrid null; InitEmotion shows its grid through
			// OnEmotionFloorBtnClick, and the method returns before ResetScrollView.
			EmotionListGo.SetActive(true);

			if (EmotionData.UnlockEmotionClass > 0)
			{
				m_EmotionFloorId = EmotionData.UnlockEmotionClass;
			}

			InitEmotion();
		}
		else if (go == WordEmotion)
		{
			contentGrid = WordEmotionGrid;
			InitWordEmotion();
		}
		else if (go == WriteHistory)
		{
			contentGrid = WriteHistoryGrid;
			InitWriteHistory();
		}
		else if (go == Item)
		{
			contentGrid = ItemGrid;
			InitItem();
		}
		else if (go == Mission)
		{
			contentGrid = MissionGrid;
			InitMission();
		}
		else
		{
			Debug.LogError("Emotion Panel Select Error !");
		}

		// The clicked tab is highlighted even when it matched no known tab.
		SetBtnActive(go, true);
		if (contentGrid == null) return;
		ResetScrollView(contentGrid);
	}

	private void ResetScrollView(UIGrid grid)
	{
		// Hides all six grids, big emotions included, so only the requested one is visible. It
		// then lays the grid out, rewinds the scroll and recomputes BottomSp.
		SetAllGridFalse();
		grid.gameObject.SetActive(true);
		grid.Reposition();
		ScrollView.ResetPosition();
		OnScrollViewMove();
	}

	/// <summary>
	/// Taken from the chat window in Init. Item clicks add to it, and history copies replace its
	/// contents.
	/// </summary>
	List<GC_DispatchEventList.UrlData> mUrlDataList;

	//----------------小表情回调--------------
	public void OnEmotionChildBtnClick(GameObject go)
	{
		go = go.transform.parent.gameObject;
		OnEmotionFloorBtnClick(go);
	}
    
	public void OnEmotionFloorBtnClick(GameObject go)
	{
		int nIndex = -1;
		// A name that is not numeric, such as a stray child, is ignored without changing the
		// selection.
		if (!int.TryParse(go.name, out nIndex))
		{
			return;
		}

		SetAllFloorBtnFlase();
		SetBtnActive(go, true);
		m_EmotionFloorId = nIndex;

		UIGrid contentGrid = null;
		// An id of 0 or less selects the small emotion table; any other id filters the big
		// emotions by class.
		if (nIndex <= 0)
		{
			InitSmallEmotion();
			contentGrid = EmotionGrid;
		}
		else
		{
			InitBigEmotion(nIndex);
			contentGrid = BigEmotionGrid;
		}
		ResetScrollView(contentGrid);

		// The lock is applied after the content is built, so it reflects the floor now showing.
		ResetLock(m_EmotionFloorId);
	}

	public void OnEmotionUnLockBtnClick()
	{
		// Opens the unlock tip only for a real class floor; the small floor's id of -1 has no row,
		// so nothing opens.
		Tab_EmotionClass emotionClass = DataInstance<Tab_EmotionClass>.Instance.GetDataById(m_EmotionFloorId);
		if (null != emotionClass)
		{
			UIManager.ShowUI((int)EUIWindow.TipEmotion, TipEmotion.OnShowUI, emotionClass.ID, true);
		}
	}

	public void OnEmotionBtnClick(GameObject go)
	{
		int nEmotionId = -1;
		if (!int.TryParse(go.name, out nEmotionId))
		{
			nEmotionId = -1;
		}

		Tab_ChatExpression tabEmotion = DataInstance<Tab_ChatExpression>.Instance.GetDataById(nEmotionId);
		if (tabEmotion == null)
		{
			Debug.LogError("Emotion is null !");
			return;
		}
        
		UIInput inputWindow = ChatRoom.InputWindow;
		// Only appends a token to the input and sends nothing. For example, the Name "smile" adds
		// "[:smile]".
		inputWindow.value += "[:" + tabEmotion.Name + "]";
	}

	public void OnBigEmotionBtnClick(GameObject go)
	{
		//--------------未发送内容
		if (!ChatManager.CanSendChatMessage(ChatRoom.CurrentChannel)) return;

		int nEmotionId = -1;
		if (!int.TryParse(go.name, out nEmotionId))
		{
			nEmotionId = -1;
		}

		Tab_EmotionBase tabEmotion = DataInstance<Tab_EmotionBase>.Instance.GetDataById(nEmotionId);
		if (tabEmotion == null)
		{
			Debug.LogError("EmotionBase is null !");
			return;
		}

		// A big emotion is sent at once, with the table Name as its text and the emotion id
		// carried in EmotionId.
		GC_DispatchEventList.CG_ChatSendMsg csmsg = new GC_DispatchEventList.CG_ChatSendMsg();
		csmsg.MsgType = (int)ChatRoom.CurrentChannel;
		csmsg.Message = tabEmotion.Name;//消息
		csmsg.EmotionId = nEmotionId;
		NetworkSystem.Instance.SendMessage(csmsg);

		ChatInfo sendInfo = ChatTool.AllocChat();
		sendInfo.Init(ChatRoom.CurrentChannel, csmsg.Message, csmsg.UrlData, mMainPlayer.ServerID,
			mMainPlayer.BaseAttr.RoleName, GameManager.gameManager.PlayerDataPool.VipLvl, mMainPlayer.MenPai,
			mMainPlayer.BaseAttr.Level, true, true, nEmotionId: nEmotionId);
		// Stores a local copy in the send history with its emotion id, which
		// WriteHistoryAutoSendMessage copies back when resending.
		ChatManager.AddSendHistoryMessage(sendInfo);

		OnCloseEmotionUIBtnClick();
	}
    
	public void OnWordEmotionBtnClick(GameObject go)
	{
		if (mMainPlayer == null) return;
		//--------------未发送内容
		if (!ChatManager.CanSendChatMessage(ChatRoom.CurrentChannel)) return;

		int nWordEmotionId = -1;
		if (!int.TryParse(go.name, out nWordEmotionId))
		{
			nWordEmotionId = -1;
		}

		Tab_ChatWordExpression tabEmotion = DataInstance<Tab_ChatWordExpression>.Instance.GetDataById(nWordEmotionId);
		if (tabEmotion == null)
		{
			Debug.LogError("Word Emotion is null !");
		}
		GC_DispatchEventList.CG_ChatSendMsg csmsg = new GC_DispatchEventList.CG_ChatSendMsg();
		csmsg.MsgType = (int)ChatRoom.CurrentChannel;
		// Template choice: with no target, ContentList[0] gets the player's name; with a target
		// and at least two templates, ContentList[1] gets both names; otherwise ContentList[0]
		// again. For example, "{0} waves at {1}" needs a target.
		if (mMainPlayer.SelectTarget == null)
		{
			csmsg.Message = string.Format(tabEmotion.ContentList[0], mMainPlayer.BaseAttr.RoleName);//消息
		}
		else if (tabEmotion.ContentList.Count > 1)
		{
			csmsg.Message = string.Format(tabEmotion.ContentList[1], mMainPlayer.BaseAttr.RoleName, mMainPlayer.SelectTarget.BaseAttr.RoleName);//消息
		}
		else
		{
			csmsg.Message = string.Format(tabEmotion.ContentList[0], mMainPlayer.BaseAttr.RoleName);//消息
		}
		NetworkSystem.Instance.SendMessage(csmsg);

		ChatInfo sendInfo = ChatTool.AllocChat();
		sendInfo.Init(ChatRoom.CurrentChannel, csmsg.Message, csmsg.UrlData, mMainPlayer.ServerID, mMainPlayer.BaseAttr.RoleName, GameManager.gameManager.PlayerDataPool.VipLvl,
			mMainPlayer.MenPai, mMainPlayer.BaseAttr.Level, true, false);
		ChatManager.AddSendHistoryMessage(sendInfo);

		OnCloseEmotionUIBtnClick();
	}
    
	public void OnWriteHistoryBtnClick(GameObject go)
	{
		int nIndex = -1;
		if (!int.TryParse(go.name, out nIndex))
		{
			Debug.LogError("Not Find WriteHistory By Id !");
		}

		//-------------自动发送---------
		ChatInfo chatInfo = this.ChatManager.GetSendHistoryCharInfo(nIndex);
		if (chatInfo == null) return;
		// Entries flagged AutoSend are resent at once; all others are only copied into the input
		// for editing.
		if (chatInfo.AutoSend)
		{
			WriteHistoryAutoSendMessage(nIndex);

			return;
		}

		WriteHistorySendMessage(nIndex);
	}

	private void WriteHistorySendMessage(int nIndex)
	{
		ChatInfo chatInfo = this.ChatManager.GetSendHistoryCharInfo(nIndex);
		if (chatInfo == null) return;
		// Replaces the input text and the link list together, so the links match the copied text.
		ChatRoom.InputWindow.value = chatInfo.Contents;
		mUrlDataList.Clear();
		mUrlDataList.AddRange(chatInfo.UrlData);
	}

	private void WriteHistoryAutoSendMessage(int nIndex)
	{
		if (mMainPlayer == null) return;
		//--------------未发送内容
		if (!ChatManager.CanSendChatMessage(ChatRoom.CurrentChannel)) return;

		ChatInfo chatInfo = this.ChatManager.GetSendHistoryCharInfo(nIndex);
		if (chatInfo == null) return;

		GC_DispatchEventList.CG_ChatSendMsg csmsg = new GC_DispatchEventList.CG_ChatSendMsg();
		csmsg.MsgType = (int)ChatRoom.CurrentChannel;
		csmsg.Message = chatInfo.Contents;//消息
		// Resends the stored links, and copies the emotion id only when it is positive. The resend
		// is not added to the history again.
		csmsg.UrlData.AddRange(chatInfo.UrlData);
		if (chatInfo.EmotionId > 0)
		{
			csmsg.EmotionId = chatInfo.EmotionId;
		}
		NetworkSystem.Instance.SendMessage(csmsg);
        
		OnCloseEmotionUIBtnClick();
	}

	public void OnItemBtnClick(GameObject go)
	{
		GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
        
		long nItemId = -1;
		if (!long.TryParse(go.name, out nItemId))
		{
			nItemId = -1;
		}

		CItem item = null;
		// The item comes from the cell's UIItemCtrl, not from the parsed name; the GUID is used
		// only as a link parameter.
		item = this.CheckAndAddComp<UIItemCtrl>(go, true).Item;

		if (item == null)
		{
			Debug.LogError("Chat Item Is Not Find !");
			return;
		}

		Tab_CommonItem itemTab = item.GetCommonItemTab;
		if (itemTab == null) return;

		string param = null;
		int nType = -1;
		// Link parameter: with no equipment table, the ItemId and type 0; a posture book uses the
		// ItemId and type 18; other equipment uses the GUID and type 1.
		if (item.GetEquipAttrTab == null)
		{
			param = item.ItemId.ToString();
			nType = 0;
		}
		else if (ItemTool.GetItemClass(item.ItemId) == EItemClass.EIC_PostureBook)
		{
			param = item.ItemId.ToString();
			nType = 18;
		}
		else
		{
			param = nItemId.ToString();
			nType = 1;
		}
        
		// Returns without any change when ChatTool refuses the link.
		if (!ChatTool.CanAddUrlData(mUrlDataList, itemTab.Name, nType, param)) return;
		GC_DispatchEventList.UrlData urlData = null;
		// With three or more links already present, the third link is reused instead of adding a
		// new one.
		if (mUrlDataList.Count >= 3)
		{
			urlData = mUrlDataList[2];
		}
		if (urlData == null)
		{
			// A new link starts at the current input length, so its text is appended at the end.
			urlData = ChatTool.CreateUrlData(itemTab.Name, ChatRoom.InputWindow.value.Length, (EChatUrlType)nType, param);
			mUrlDataList.Add(urlData);
			ChatRoom.InputWindow.value += urlData.ShowStr;
		}
		else
		{
			string value = ChatRoom.InputWindow.value;
			// The old link text is cut out, ResetUrlData receives the shortened length, and the
			// new text is inserted at the link's StartPos. For example, "ab[X]cd" with StartPos 2
			// becomes "abcd" before the insert.
			value = value.Remove(urlData.StartPos, urlData.ShowStr.Length);
			urlData = ChatTool.ResetUrlData(urlData, itemTab.Name, value.Length, (EChatUrlType)nType, param);
			value = value.Insert(urlData.StartPos, urlData.ShowStr);
			ChatRoom.InputWindow.value = value;
		}
	}
    
	public void OnMissionBtnClick(GameObject go)
	{
		if (mMainPlayer == null) return;
		//--------------未发送内容
		if (!ChatManager.CanSendChatMessage(ChatRoom.CurrentChannel)) return;

		int nMissionId = -1;
		if (!int.TryParse(go.name, out nMissionId))
		{
			Debug.LogError("Not Find WriteHistory By Id !");
		}
		Tab_MissionBase missionTab = DataInstance<Tab_MissionBase>.Instance.GetDataById(nMissionId);
		if (missionTab == null) return;

		// The mission title is read from the first child's label, which is the text the cell
		// shows.
		UILabel missionName = go.transform.GetChild(0).GetComponent<UILabel>();
		if (missionName == null) return;

		// The link starts at 0 because the message text is only this link, in the form
		// "【type】name".
		GC_DispatchEventList.UrlData urlData = ChatTool.CreateUrlData("【"+GetMissionType(missionTab.MissionType) + "】" + missionName.text, 0, EChatUrlType.Mission, nMissionId.ToString());
        
		GC_DispatchEventList.CG_ChatSendMsg csmsg = new GC_DispatchEventList.CG_ChatSendMsg();
		csmsg.MsgType = (int)ChatRoom.CurrentChannel;
		csmsg.Message = urlData.ShowStr;
		csmsg.UrlData.Add(urlData);
		NetworkSystem.Instance.SendMessage(csmsg);

		OnCloseEmotionUIBtnClick();
	}

	private string GetMissionType(int type)
	{
		string name = "";
		// A mission type with no case returns an empty string, which gives "【】name".
		switch ((EMission_Type)type)
		{
			case EMission_Type.EMission_Type_Main:
				name = StrDictionary.GetSimpleString(1672037);
				break;
			case EMission_Type.EMission_Type_Branch:
				name = StrDictionary.GetSimpleString(1672038);
				break;
			case EMission_Type.EMission_Type_World:
				name = StrDictionary.GetSimpleString(1672039);
				break;
			case EMission_Type.EMission_Type_Daily:
				name = StrDictionary.GetSimpleString(1672040);
				break;
		}
		return name;
	}
    
	public void OnCloseEmotionUIBtnClick()
	{
		// Hides the panel and lets the chat window adjust its height; every direct send ends here.
		this.rootObj.SetActive(false);
		ChatRoom.ResetChatHeight();
	}
    
	//-------------------设置部分--------------
	private void SetAllGridFalse()
	{
		EmotionGrid.gameObject.SetActive(false);
		WordEmotionGrid.gameObject.SetActive(false);
		WriteHistoryGrid.gameObject.SetActive(false);
		ItemGrid.gameObject.SetActive(false);
		MissionGrid.gameObject.SetActive(false);
		BigEmotionGrid.gameObject.SetActive(false);
	}
    
	private void SetBtnActive(GameObject go, bool bActive)
	{
		// The Active and InActive children are set to opposite states, and a missing child is
		// skipped.
		Transform btn = go.transform.Find("Active");
		if (btn != null)
		{
			btn.gameObject.SetActive(bActive);
		}
		btn = go.transform.Find("InActive");
		if (btn != null)
		{
			btn.gameObject.SetActive(!bActive);
		}
	}
    
	private void SetAllButtonFalse()
	{
		SetBtnActive(Emotion, false);
		SetBtnActive(WordEmotion, false);
		SetBtnActive(WriteHistory, false);
		SetBtnActive(Item, false);
		SetBtnActive(Mission, false);
	}

	private void SetAllFloorBtnFlase()
	{
		for (int i = 0; i < EmotionList.transform.childCount; ++i)
		{
			SetBtnActive(EmotionList.transform.GetChild(i).gameObject, false);
		}
	}
    
	public void SetScrollViewHeight(int nHeight)
	{
		// Falls back to GetComponent when the scroll view has no cached panel.
		UIPanel panel = ScrollView.panel;
		if (panel == null)
		{
			panel = ScrollView.GetComponent<UIPanel>();
		}
		Vector4 V = panel.baseClipRegion;
		// Only the clip height (w) changes; the clip centre and width are kept.
		V.w = nHeight;
		panel.baseClipRegion = V;
	}

	/// <summary>
	/// Set by drag start and cleared by drag finish; Update polls it.
	/// </summary>
	private bool m_IsDragScrollView;
	public void OnDragScrollViewStart()
	{
		m_IsDragScrollView = true;
	}

	public void OnDragScrollViewEnd()
	{
		m_IsDragScrollView = false;
	}

	public void UpdateDragScrollView()
	{
		if (!m_IsDragScrollView) return;
		OnScrollViewMove();
	}

	public void OnScrollViewMove()
	{
		if (this.ScrollView.panel == null) return;
		Vector3 constraint = this.ScrollView.panel.CalculateConstrainOffset(ScrollView.bounds.min, ScrollView.bounds.max);

		// BottomSp shows only when the constraint offset's y is 0 or more and the content is at
		// least as tall as the clip region; otherwise it hides.
		if (constraint.y >= 0f && Mathf.Abs(ScrollView.bounds.min.y - ScrollView.bounds.max.y) >= ScrollView.panel.baseClipRegion.w)
		{
			BottomSp.SetActive(true);
		}
		else
		{
			BottomSp.SetActive(false);
		}
	}
}
