/*
 * Drives a chat side panel with five tabs (emotion floors, word emotions, send history, items,
 * missions) that either insert content into ChatRoom's input or send a Current-channel message
 * straight to ChatRoom.CacheGuid. Awake reads every widget by fixed index from the root
 * AttributeList, wires the buttons, opens the emotion tab and subscribes to the panel open and
 * close events. Each tab's Init method reuses existing grid children by position, instantiates
 * prefabs only when the grid has too few, and in most grids hides the leftovers. Big and word
 * emotion sends are also stored in ChatManager's send history and add a history row, and most
 * sends close the panel. Scroll view callbacks and Update toggle BottomSp from the content bounds.
 */
using System.Collections.Generic;
using Shark;
using static Shark.GC_DispatchEventList;
using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using Games.Item;
using Games.Chat;

/// <summary>
/// Open and close events carry a panel root name, and the handlers act only when IsEqualObjName
/// accepts that name.
/// </summary>
public class ChatEmotionForFriend : ComponentBase
{
	/// <summary>
	/// Tab objects. OnSelectPanelBtnClick compares the clicked object against these references to
	/// decide which tab to build.
	/// </summary>
	private GameObject Emotion;
	private GameObject WordEmotion;
	private GameObject WriteHistory;
	private GameObject Item;
	private GameObject Mission;
	private UIGrid EmotionGrid;
	private UIGrid WordEmotionGrid;
	private UIGrid WriteHistoryGrid;
	private UIGrid ItemGrid;
	private UIGrid MissionGrid;
	/// <summary>
	/// Supplies the input field mChatMessage, the send target CacheGuid and CacheName, and the URL
	/// data list used by history and item clicks.
	/// </summary>
	public SendMessagePanelLogic ChatRoom;
	/// <summary>
	/// Shared by every content grid. Each generated cell gets a UIDragScrollView pointing here.
	/// </summary>
	private UIScrollView ScrollView;
	private GameObject EmotionPrefab;
	private GameObject WordEmotionPrefab;
	private GameObject ItemPrefab;
	private GameObject EmotionButton;
	private TweenPosition m_TweenPosition;
	/// <summary>
	/// Shown or hidden only by OnScrollViewMove.
	/// </summary>
	private GameObject BottomSp;

	/// <summary>
	/// These properties are resolved on every access, so the send handlers check mMainPlayer for
	/// null each time.
	/// </summary>
	private Obj_MainPlayer mMainPlayer { get { return Singleton<ObjManager>.Instance.MainPlayer; } }
	private ChatManager ChatManager { get { return GameManager.gameManager.ChatManager; } }
	private EmotionData EmotionData { get { return GameManager.gameManager.PlayerDataPool.EmotionData; } }

	private UIGrid BigEmotionGrid;
	private GameObject BigEmotionPrefab;
	//emotion unit
	private GameObject EmotionListUnit;
	/// <summary>
	/// Floor buttons. Child 0 is named -1 for the small emotion floor, and later children are named
	/// by Tab_EmotionClass keys.
	/// </summary>
	private UIGrid EmotionList;
	/// <summary>
	/// Overlay toggled together with the content panel depth in SetScrollViewLock.
	/// </summary>
	private GameObject EmotionLock;
	private GameObject EmotionListGo;
	private UIScrollView EmotionListSV;
	//floor id
	private int m_EmotionFloorId = -1;
	//拖拽到底时屏蔽下条显示
	private bool m_IsDragScrollView = false;
	//send history urldatalist
	private List<UrlData> mUrlDataList;
	
	/// <summary>
	/// The indexes must match the prefab's AttributeList. Objects 0-4 are the tabs, 5-9 their
	/// grids, 10-17 the chat room, scroll view, prefabs, tween and bottom marker, and 18-24 the
	/// floor widgets.
	/// </summary>
	private void InitInspector(){
		AttributeList attrs = this.rootTransform.GetComponent<AttributeList> ();

		List<GameObject> lstObj = attrs.m_lstGameObj;

		Emotion = lstObj [0];
		WordEmotion = lstObj [1];
		WriteHistory = lstObj [2];
		Item = lstObj [3];
		Mission = lstObj [4];

		EmotionGrid = lstObj [5].GetComponent<UIGrid> ();
		WordEmotionGrid = lstObj [6].GetComponent<UIGrid> ();
		WriteHistoryGrid = lstObj [7].GetComponent<UIGrid> ();
		ItemGrid = lstObj [8].GetComponent<UIGrid> ();
		MissionGrid = lstObj [9].GetComponent<UIGrid> ();

		ChatRoom = CheckAndAddComp<SendMessagePanelLogic> (lstObj [10]);
		ScrollView = lstObj [11].GetComponent<UIScrollView> ();

		EmotionPrefab = lstObj [12];
		WordEmotionPrefab = lstObj [13];
		ItemPrefab = lstObj [14];
		EmotionButton = lstObj [15];

		m_TweenPosition = lstObj[16].GetComponent<TweenPosition> ();

		BottomSp = lstObj [17];

		//v1.9新版本添加
		//大表情
		BigEmotionGrid = lstObj [18].GetComponent<UIGrid> ();
		BigEmotionPrefab = lstObj [19];
		//表情包
		EmotionListUnit = lstObj [20];
		EmotionList = lstObj [21].GetComponent<UIGrid> ();
		EmotionLock = lstObj [22];
		EmotionListGo = lstObj [23];
		EmotionListSV = lstObj [24].GetComponent<UIScrollView> ();

		// Clears delegates assigned in the inspector first, so only the handlers added below run.
		foreach (var btn in attrs.m_lstUIButton) {
			if (btn != null) {
				btn.onClick.Clear ();
			}
		}
		// Buttons 0-4 use UIEventListener, which passes the clicked GameObject. Buttons 5 and 6
		// take parameterless EventDelegates for unlock and close.
		for (int i = 0; i < 5; i++) {
			UIEventListener.Get (attrs.m_lstUIButton [i].gameObject).onClick = OnSelectPanelChildBtnClick;
		}
		attrs.m_lstUIButton [5].onClick.Add (new EventDelegate (OnEmotionUnLockBtnClick));
		attrs.m_lstUIButton [6].onClick.Add (new EventDelegate (OnCloseEmotionUIBtnClick));
	}

	public override void Awake(){
		InitInspector ();

		// Fetched once here. OnItemBtnClick fetches it again if it is still null.
		mUrlDataList=ChatRoom.GetUrlDataDic();

		// Drag start and end toggle m_IsDragScrollView, which Update polls. Momentum moves recheck
		// BottomSp directly.
		ScrollView.onDragStarted = OnDragScrollViewStart;
		ScrollView.onDragFinished = OnDragScrollViewEnd;
		ScrollView.onMomentumMove = OnScrollViewMove;

		// Applies the open logic once at creation, selecting the emotion tab and subscribing the
		// per-open events, before listening for later open and close events.
		OnEnable(this.rootObj.name);

		CEventManager.Instance.RegisterEvent<string> (EEventType.OnEmotionPanelOpen, OnEnable);
		CEventManager.Instance.RegisterEvent<string> (EEventType.OnEmotionPanelClose, OnDisable);
	}

	public override void Dispose(){
		// Runs the close logic first so the per-open subscriptions are dropped before the
		// references are nulled.
		OnDisable (this.rootObj.name);

		CEventManager.Instance.UnRegisterEvent<string> (EEventType.OnEmotionPanelOpen, OnEnable);
		CEventManager.Instance.UnRegisterEvent<string> (EEventType.OnEmotionPanelClose, OnDisable);

		Emotion = null;
		WordEmotion = null;
		WriteHistory = null;
		Item = null;
		Mission = null;

		EmotionGrid = null;
		WordEmotionGrid = null;
		WriteHistoryGrid = null;
		ItemGrid = null;
		MissionGrid = null;

		ChatRoom = null;
		ScrollView = null;

		EmotionPrefab = null;
		WordEmotionPrefab = null;
		ItemPrefab = null;
		EmotionButton = null;

		m_TweenPosition = null;

		BottomSp = null;

		//v1.9
		BigEmotionGrid = null;
		BigEmotionPrefab = null;
		EmotionListUnit = null;
		EmotionList = null;
		EmotionLock = null;
		EmotionListGo = null;
		EmotionListSV = null;

		//event
		AttributeList attrs = this.rootObj.GetComponent<AttributeList> ();
		// Clears the click delegates left on the AttributeList buttons.
		foreach (var btn in attrs.m_lstUIButton) {
			if (btn != null) {
				btn.onClick.Clear ();
			}
		}
	}

	/// <summary>
	/// Each accepted open reselects the emotion tab and subscribes mission updates and emotion
	/// unlocks. OnDisable removes both subscriptions.
	/// </summary>
	private void OnEnable(string rootObjName){
		if (!this.IsEqualObjName(rootObjName)) {
			return;
		}

		OnSelectPanelBtnClick (this.Emotion);

		CEventManager.Instance.RegisterEvent (EEventType.UpdateMissionData, InitMission);
		CEventManager.Instance.RegisterEvent<int> (EEventType.OnGetEmotion, OnGetEmotion);
	}
	private void OnDisable(string rootObjName){
		if (!this.IsEqualObjName(rootObjName)) {
			return;
		}

		CEventManager.Instance.UnRegisterEvent (EEventType.UpdateMissionData, InitMission);
		CEventManager.Instance.UnRegisterEvent<int> (EEventType.OnGetEmotion, OnGetEmotion);
	}

	/// <summary>
	/// Does work only while a drag is in progress.
	/// </summary>
	public override void Update(){
		UpdateDragScrollView ();
	}

	#region EMOTION v1.9
	/// <summary>
	/// Slot 0 is renamed -1 and only gets the click listener, with no icon or lock refresh. Slots
	/// 1..N are named by Tab_EmotionClass keys in dictionary enumeration order. Children are reused
	/// by index, so a second call (from OnGetEmotion) refreshes lock icons without duplicating
	/// rows.
	/// </summary>
	private void InitEmotionList(){
		int nIndex = 0;
		GameObject goUnit = GetEmotionUnit (nIndex);
		goUnit.name = "-1";
		UIEventListener.Get (goUnit.transform.Find ("InActive").gameObject).onClick = OnEmotionFloorChildBtnClick;
		nIndex += 1;
		Dictionary<int, Tab_EmotionClass>.Enumerator it=DataInstance<Tab_EmotionClass>.Instance.GetData().GetEnumerator();
		while (it.MoveNext())
		{
			goUnit = GetEmotionUnit (nIndex);
			goUnit.name = it.Current.Key.ToString();
			ResetFloorBtn(goUnit.transform, it.Current.Value);
			nIndex += 1;
		}
		it.Dispose ();
	}

	/// <summary>
	/// Icon shows when the class is active and Lock when it is not. Both states route clicks
	/// through the InActive child, whose handler forwards to the parent unit.
	/// </summary>
	public void ResetFloorBtn(Transform trans, Tab_EmotionClass data){
		Transform child = trans.Find ("Icon");
		if (child != null) {
			UIManager.SetSprite (child.GetComponent<UISprite> (), data.SpriteName);
			child.gameObject.SetActive (EmotionData.IsEmotionClassActive(data.ID));
		}
		child = trans.Find ("Lock");
		if (child != null) {
			child.gameObject.SetActive (!EmotionData.IsEmotionClassActive(data.ID));
		}
		//active and inactive same listener
		UIEventListener.Get (trans.Find ("InActive").gameObject).onClick = OnEmotionFloorChildBtnClick;
	}

	/// <summary>
	/// Returns the existing child at index, or a new EmotionListUnit appended to EmotionList when
	/// index is past the last child. Example: with 3 children, index 3 creates a fourth.
	/// </summary>
	private GameObject GetEmotionUnit(int index){
		GameObject goUnit = null;
		if (index >= 0 && index < this.EmotionList.transform.childCount) {
			goUnit = this.EmotionList.transform.GetChild (index).gameObject;
		}
		if (goUnit == null) {
			goUnit = GameObject.Instantiate (this.EmotionListUnit) as GameObject;
			UITool.SetParent(goUnit.transform,this.EmotionList.transform);
		}
		return goUnit;
	}

	/// <summary>
	/// Picks the floor whose name parses to m_EmotionFloorId and falls back to child 0, the -1
	/// small emotion floor. It then scrolls the list by cellHeight times that index. Example: a
	/// match at index 4 with cellHeight 80 passes 320 before RestrictWithinBounds clamps the view.
	/// </summary>
	private void InitEmotion(){
		InitEmotionList ();

		int nIndex = 0;
		Transform trans = null;
		for (int i = 0; i < this.EmotionList.transform.childCount; ++i) {
			Transform child = this.EmotionList.transform.GetChild (i);
			int nClass = -1;
			if ((int.TryParse (child.name, out nClass)) && (nClass == this.m_EmotionFloorId)) {
				nIndex = i;
				trans = child;
				break;
			}
		}
		if (trans == null) {
			trans = this.EmotionList.transform.GetChild (0);
			nIndex = 0;
		}
		OnEmotionFloorBtnClick (trans.gameObject);

		// Reposition runs before the offset is applied, so the offset uses laid-out cell
		// positions.
		this.EmotionList.Reposition ();
		UIManager.SetScrollViewOffset (this.EmotionListSV, EmotionList.cellHeight * nIndex, true);
		EmotionListSV.RestrictWithinBounds (true);
	}

	/// <summary>
	/// Locks only when the ID names a Tab_EmotionClass row that EmotionData reports inactive.
	/// Passing -1, or any ID without a row, unlocks, which is why OnSelectPanelBtnClick passes -1.
	/// </summary>
	private void ResetLock(int nEmotinoClassId){
		bool bLock = false;
		if ((DataInstance<Tab_EmotionClass>.Instance.GetDataById(nEmotinoClassId) != null) && (!EmotionData.IsEmotionClassActive(nEmotinoClassId))) {
			bLock = true;
		}
		SetScrollViewLock (bLock);
	}

	/// <summary>
	/// Rebuilds the floor buttons after a class is obtained. If the big emotion grid is showing
	/// that same class, it re-clicks that floor to refresh the grid and the lock.
	/// </summary>
	private void OnGetEmotion(int nClass){
		this.InitEmotionList ();

		if (this.BigEmotionGrid.gameObject.activeSelf && this.m_EmotionFloorId == nClass) {
			this.OnEmotionFloorBtnClick (this.EmotionList.transform.Find (nClass.ToString ()).gameObject);
		}
	}

	/// <summary>
	/// When locked, the content panel goes one below the root panel's depth. When unlocked, it goes
	/// one below EmotionLock's panel depth.
	/// </summary>
	public void SetScrollViewLock(bool bLock){
		UIPanel panel = this.ScrollView.transform.GetComponent<UIPanel> ();
		if (panel != null) {
			panel.depth = bLock ? this.rootObj.GetComponent<UIPanel> ().depth - 1 : this.EmotionLock.GetComponent<UIPanel> ().depth - 1;
		}
		EmotionLock.SetActive (bLock);
	}
	#endregion

	#region EMOTION
	/// <summary>
	/// Builds one animated cell per Tab_ChatExpression row, named by its key so OnEmotionBtnClick
	/// can look the row up. The static sprite starts at Icon + "01", and UISpriteAnimation cycles
	/// frames with the Icon prefix at Frames per second.
	/// </summary>
	private void InitSmallEmotion(){
		int index = 0;
		Dictionary<int, Tab_ChatExpression>.Enumerator it=DataInstance<Tab_ChatExpression>.Instance.GetData().GetEnumerator();
		while (it.MoveNext()){

			GameObject go = null;
			if (index < this.EmotionGrid.transform.childCount)
			{
				go = this.EmotionGrid.transform.GetChild(index).gameObject;
			}
			if (go == null)
			{
				go = GameObject.Instantiate(EmotionPrefab) as GameObject;
				UITool.SetParent(go.transform, this.EmotionGrid.transform);
			}
			go.SetActive (true);
			go.name = it.Current.Key.ToString ();
			Transform trans = go.transform.Find ("Bg");
			if (trans != null) {
				trans.gameObject.SetActive (true);
			}

			UISpriteAnimation spriteAni = go.GetComponent<UISpriteAnimation> ();
			if(spriteAni == null) {
				spriteAni = go.AddComponent<UISpriteAnimation>();
			}
			spriteAni.framesPerSecond = it.Current.Value.Frames;
			spriteAni.namePrefix = it.Current.Value.Icon;
			UISprite sprite = go.GetComponent<UISprite> ();
			if (sprite == null) {
				UnityEngine.Debug.LogError ("UISprite is not Find !");
			}
			sprite.spriteName = it.Current.Value.Icon + "01";

			UIDragScrollView scroll = go.GetComponent<UIDragScrollView> ();
			if (scroll == null) {
				scroll = go.AddComponent<UIDragScrollView> ();
			}
			// Lets drags that start on a cell scroll the shared ScrollView.
			scroll.scrollView = ScrollView;

			if (go.GetComponent<UIButton> () == null) {
				go.AddComponent<UIButton> ();
			}
			UIEventListener.Get (go).onClick = OnEmotionBtnClick;

			index++;
		}
		it.Dispose ();
		// Hides cells left over from a longer earlier list.
		for (int i = index; i < EmotionGrid.transform.childCount; ++i) {
			EmotionGrid.transform.GetChild(i).gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Uses the same reuse pattern over Tab_EmotionBase but keeps only rows whose Class equals
	/// nClass, so index counts matches only. Example: if keys 1, 2 and 3 have classes 2, 5 and 2
	/// and nClass is 2, cells 0 and 1 are named 1 and 3, and cells from 2 up are hidden.
	/// </summary>
	private void InitBigEmotion(int nClass){
		int index = 0;
		Dictionary<int, Tab_EmotionBase>.Enumerator it=DataInstance<Tab_EmotionBase>.Instance.GetData().GetEnumerator();
		while (it.MoveNext())
		{
			if (it.Current.Value.Class == nClass) {
				GameObject go = null;
				if (index < this.BigEmotionGrid.transform.childCount)
				{
					go = this.BigEmotionGrid.transform.GetChild(index).gameObject;
				}
				if (go == null)
				{
					go = GameObject.Instantiate(BigEmotionPrefab) as GameObject;
					UITool.SetParent(go.transform, this.BigEmotionGrid.transform);
				}
				go.SetActive(true);
				go.name = it.Current.Key.ToString();

				UISprite sprite = go.GetComponent<UISprite>();
				if (sprite != null)
				{
					sprite.spriteName = it.Current.Value.SpriteName;
				}

				UIDragScrollView scroll = go.GetComponent<UIDragScrollView>();
				if (scroll == null)
				{
					scroll = go.AddComponent<UIDragScrollView>();
				}
				scroll.scrollView = ScrollView;

				if (go.GetComponent<UIButton>() == null)
				{
					go.AddComponent<UIButton>();
				}
				UIEventListener.Get(go).onClick = OnBigEmotionBtnClick;

				index++;
			}
		}
		it.Dispose ();
		for (int i = index; i < BigEmotionGrid.transform.childCount; ++i) {
			BigEmotionGrid.transform.GetChild(i).gameObject.SetActive(false);
		}
	}
	#endregion

	#region WORD EMOTION
	/// <summary>
	/// Reuses or creates one cell per Tab_ChatWordExpression row and puts its Name on the Contain
	/// label. Instantiate with a parent attaches new cells directly, and no cell's active state is
	/// changed here.
	/// </summary>
	private void InitWordEmotion(){
		int index = 0;
		Dictionary<int, Tab_ChatWordExpression>.Enumerator it=DataInstance<Tab_ChatWordExpression>.Instance.GetData().GetEnumerator();
		while (it.MoveNext())
		{
			GameObject go = null;
			if (index < WordEmotionGrid.transform.childCount) {
				go = WordEmotionGrid.transform.GetChild (index).gameObject;
			}
			if (go == null) {
				go = GameObject.Instantiate(WordEmotionPrefab, WordEmotionGrid.transform) as GameObject;
			}
			index++;
			go.name = it.Current.Key.ToString ();
			Transform trans = go.transform.Find ("Contain");
			if (trans != null) {
				UIManager.SetLabel(trans.GetComponent<UILabel>(), it.Current.Value.Name);
			}

			if (go.GetComponent<UIButton>() == null) {
				go.AddComponent<UIButton>();
			}
			UIEventListener.Get (go).onClick = OnWordEmotionBtnClick;
		}
		it.Dispose ();
	}
	#endregion

	#region Write History
	/// <summary>
	/// 历史记录，因button.onClick只能运行在编辑器状态下，无法应用，所以用其他办法实现此按钮功能
	/// </summary>
	private bool InitWriteHistory(){
		// Rows are created by AddWriteHistory when a message is sent. This only makes all of them
		// visible.
		for(int i = 0; i < WriteHistoryGrid.transform.childCount; ++i){
			WriteHistoryGrid.transform.GetChild(i).gameObject.SetActive(true);
		}
		return true;
	}
	#endregion

	#region ITEM
	/// <summary>
	/// Lists equipped items first, then backpack items sorted by ItemTool.ItemSort. nEquipCount
	/// marks the boundary, so SetEquiped is true only for the first nEquipCount cells. Example: 2
	/// equipped and 5 bag items give 7 cells, with cells 0-1 flagged.
	/// </summary>
	private void InitItem(){
		List<CItem> lstItem = new List<CItem> ();
		lstItem.AddRange(GameManager.gameManager.PlayerDataPool.EquipPack.GetList());
		int nEquipCount = lstItem.Count;
		List<CItem> lstBagItem = new List<CItem>();
		lstBagItem.AddRange(GameManager.gameManager.PlayerDataPool.BackPack.GetList());
		ItemTool.ItemSort(lstBagItem);
		lstItem.AddRange(lstBagItem);

		Transform traGrid = this.ItemGrid.transform;
		for (int i = 0; i < lstItem.Count; ++i) {
			GameObject go = null;
			if(i< traGrid.childCount) {
				go = traGrid.GetChild (i).gameObject;
				go.SetActive (true);
			}
			if (go == null) {
				// New cells are parented with an identity local transform.
				go = GameObject.Instantiate (this.ItemPrefab)as GameObject;
				go.transform.parent = traGrid;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localScale = Vector3.one;
			}

			// The cell name holds the item GUID, which OnItemBtnClick parses back for equipment
			// links.
			go.name = lstItem[i].ItemGuid.ToString();
			UIItemCtrl itemCtrl = CheckAndAddComp<UIItemCtrl> (go);
			if (itemCtrl != null) {
				itemCtrl.ChangeItem (lstItem [i]);
				itemCtrl.SetEquiped (i < nEquipCount);
			}

			UIEventListener.Get (go).onClick = OnItemBtnClick;
		}
		for (int i = lstItem.Count; i < traGrid.childCount; ++i) {
			traGrid.GetChild (i).gameObject.SetActive (false);
		}
	}
	#endregion

	#region MISSION
	/// <summary>
	/// Lists every mission not in Submit state, using WordEmotionPrefab as the row. index advances
	/// only for shown missions, so rows stay contiguous and rows past index are hidden. It also
	/// runs on UpdateMissionData while the panel is open.
	/// </summary>
	private void InitMission(){
		List<MissionUnit> lstAllMission = GameManager.gameManager.MissionManager.GetMissionList ();
		Transform trans = this.MissionGrid.transform;

		int index = 0;
		for (int i = 0; i < lstAllMission.Count; i++) {
			if (lstAllMission [i].State == (int)EMission_State.Submit) continue;
			GameObject go = null;
			if (index < trans.childCount) {
				go = trans.GetChild (index).gameObject;
			}
			if (go == null) {
				go = GameObject.Instantiate (this.WordEmotionPrefab, this.MissionGrid.transform) as GameObject;
			}
			go.SetActive (true);
			go.name = lstAllMission [i].MissionId.ToString ();
			index++;

			Transform traText = go.transform.Find ("Contain");
			if (traText != null) {
				Tab_MissionDictionary missionDesc = DataInstance<Tab_MissionDictionary>.Instance.GetDataById (lstAllMission [i].MissionId);
				if (missionDesc != null) {
					UIManager.SetLabel(traText.GetComponent<UILabel>(), missionDesc.MissionName);
				}
			}

			if (go.GetComponent<UIButton> () == null) {
				go.AddComponent<UIButton> ();
			}
			UIEventListener.Get (go).onClick = OnMissionBtnClick;
		}

		for(int i = index; i < trans.childCount; ++i){
			trans.GetChild (i).gameObject.SetActive (false);
		}
	}
	#endregion

	#region LISTENERS
	public void OnSelectPanelChildBtnClick(GameObject go){
		//set btn correct
		go = go.transform.parent.parent.gameObject;
		OnSelectPanelBtnClick (go);
	}

	public void OnSelectPanelBtnClick(GameObject go){
		// Resets the tab highlights and the lock and hides the floor list before building the
		// chosen tab. An unrecognised object logs an error but is still highlighted.
		SetAllButtonFalse ();
		//表情组件可能存在bug，导致打开界面也有可能锁定
		ResetLock (-1);
		this.EmotionListGo.SetActive (false);

		UIGrid needActiveGrid = null;

		if (go == Emotion) {
			// The emotion tab handles its grid through InitEmotion and leaves needActiveGrid null,
			// so ResetScrollView is skipped below.
			this.EmotionListGo.SetActive (true);
			// A positive UnlockEmotionClass replaces the remembered floor. Otherwise the last
			// chosen floor, or -1, is reopened.
			if (this.EmotionData.UnlockEmotionClass > 0) {
				m_EmotionFloorId = this.EmotionData.UnlockEmotionClass;
			}
			InitEmotion ();
		} else if (go == WordEmotion) {
			needActiveGrid = WordEmotionGrid;
			InitWordEmotion ();
		} else if (go == WriteHistory) {
			needActiveGrid = WriteHistoryGrid;
			InitWriteHistory ();
		} else if (go == Item) {
			needActiveGrid = ItemGrid;
			InitItem ();
		} else if (go == Mission) {
			needActiveGrid = MissionGrid;
			InitMission ();
		} else {
			UnityEngine.Debug.LogError ("Emotion Panel Select Error !");
		}

		SetBtnActive (go, true);

		if (needActiveGrid == null) {
			return;
		}
		ResetScrollView (needActiveGrid);
	}

	/// <summary>
	/// Shows only the given grid, lays it out, resets the scroll position and rechecks BottomSp for
	/// the new content size.
	/// </summary>
	private void ResetScrollView(UIGrid grid){
		this.SetAllGridFalse ();
		grid.gameObject.SetActive (true);
		grid.Reposition ();
		ScrollView.ResetPosition ();
		OnScrollViewMove ();
	}

	/// <summary>
	/// Active and InActive children are toggled to opposite states, and missing children are
	/// skipped.
	/// </summary>
	private void SetBtnActive(GameObject go, bool bActive){
		Transform trans = go.transform.Find ("Active");
		if (trans != null) {
			trans.gameObject.SetActive (bActive);
		}
		trans = go.transform.Find ("InActive");
		if (trans != null) {
			trans.gameObject.SetActive (!bActive);
		}
	}

	private void SetAllButtonFalse(){
		SetBtnActive (Emotion, false);
		SetBtnActive (WordEmotion, false);
		SetBtnActive (WriteHistory, false);
		SetBtnActive (Item, false);
		SetBtnActive (Mission, false);
	}

	public void OnEmotionFloorChildBtnClick(GameObject go){
		// Floor clicks land on the InActive child, so its parent floor unit is used instead.
		go = go.transform.parent.gameObject;

		OnEmotionFloorBtnClick (go);
	}

	/// <summary>
	/// The floor is identified only by the object's name, and unparseable names are ignored. Names
	/// of 0 or below show small emotions; positive names show that class's big emotions, and the
	/// lock is then set for it. Example: "-1" shows EmotionGrid unlocked, while "3" shows class 3
	/// and locks it if inactive.
	/// </summary>
	public void OnEmotionFloorBtnClick(GameObject go){
		if (go == null) {
			return;
		}
		int nClass = -1;
		if (!int.TryParse (go.name, out nClass)) {
			return;
		}

		SetAllFloorBtnFlase ();
		SetBtnActive (go, true);

		this.m_EmotionFloorId = nClass;
		UIGrid grid = null;
		if (nClass <= 0) {
			InitSmallEmotion ();
			grid = this.EmotionGrid;
		} else {
			InitBigEmotion (nClass);
			grid = this.BigEmotionGrid;
		}
		ResetScrollView (grid);
		this.ResetLock (this.m_EmotionFloorId);
	}

	public void OnEmotionUnLockBtnClick(){
		// Does nothing on the small emotion floor or for any ID without a Tab_EmotionClass row.
		// Otherwise it calls UIManager.ShowUI with TipEmotion.OnShowUI and the arguments {ID,
		// true}.
		Tab_EmotionClass lockData = DataInstance<Tab_EmotionClass>.Instance.GetDataById (m_EmotionFloorId);
		if (lockData != null) {
			UIManager.ShowUI (451, TipEmotion.OnShowUI, new object[] { lockData.ID, true });
		}
	}

	/// <summary>
	/// Small emotions are not sent. The cell name selects a Tab_ChatExpression row, and "[:" + Name
	/// + "]" is appended to the input. Example: a row named smile appends "[:smile]".
	/// </summary>
	public void OnEmotionBtnClick(GameObject go){
		int nEmotionId = -1;
		if (!int.TryParse (go.name, out nEmotionId)) {
			nEmotionId = -1;
		}

        Tab_ChatExpression data = DataInstance<Tab_ChatExpression>.Instance.GetDataById(nEmotionId);
        if (data == null)
		{
            UnityEngine.Debug.LogError("Emotion is null !");
			return;
		}
        UIInput inputComponent = ChatRoom.mChatMessage;
        inputComponent.value = inputComponent.value + "[:" + data.Name + "]";
	}

	/// <summary>
	/// Sends the big emotion immediately, stores a ChatInfo carrying the emotion ID in send
	/// history, adds a history row and closes the panel.
	/// </summary>
	public void OnBigEmotionBtnClick(GameObject go){
		if (mMainPlayer == null) {
			return;
		}
		// Stops silently when the main player is missing or ChatManager refuses the Current
		// channel.
		if (!ChatManager.CanSendChatMessage (EChannalType.Current)) {
			return;
		}
		int nEmotionId = -1;
		if (!int.TryParse (go.name, out nEmotionId)) {
			nEmotionId = -1;
		}

		Tab_EmotionBase data = DataInstance<Tab_EmotionBase>.Instance.GetDataById (nEmotionId);
		if (data == null) {
			UnityEngine.Debug.LogError ("EmotionBase is null !");
			return;
		}

		//发送“当前”频道信息
		CG_ChatSendMsg outpacket = new CG_ChatSendMsg();
		outpacket.MsgType = (byte)EChannalType.Current;
		outpacket.Message = data.Name;
		outpacket.EmotionId = nEmotionId;

		outpacket.TargetId = ChatRoom.CacheGuid;
		NetworkSystem.Instance.SendMessage(outpacket);

		//记录存储一些特殊内容信息
		ChatInfo info = ChatTool.AllocChat();
		info.Init (EChannalType.Current, outpacket.Message,outpacket.UrlData, mMainPlayer.ServerID, mMainPlayer.BaseAttr.RoleName,
			GameManager.gameManager.PlayerDataPool.VipLvl, mMainPlayer.MenPai, mMainPlayer.BaseAttr.Level, true, true,-1,-1,-1,null,-1,-1,outpacket.EmotionId);
		ChatManager.AddSendHistoryMessage(info);
		// The history row is named with the send-history count taken after this message is
		// stored. OnWriteHistoryBtnClick subtracts one from that name.
		AddWriteHistory (ChatManager.GetSendHistoryMsgCount (), outpacket.Message);

		OnCloseEmotionUIBtnClick ();
	}

	public void OnWordEmotionBtnClick(GameObject go){
		if (mMainPlayer == null) {
			return;
		}
		if (!ChatManager.CanSendChatMessage (EChannalType.Current)) {
			return;
		}
		int nTableId = -1;
		if (!int.TryParse (go.name, out nTableId)) {
			nTableId = -1;
		}

		Tab_ChatWordExpression data = DataInstance<Tab_ChatWordExpression>.Instance.GetDataById (nTableId);
		if (data == null) {
			UnityEngine.Debug.LogError ("Word Emotion is null !");
			return;
		}

		//发送“当前”频道信息
		CG_ChatSendMsg outpacket = new CG_ChatSendMsg();
		outpacket.MsgType = (byte)EChannalType.Current;
		// Templates with two or more entries use the second, formatted with the player's name and
		// ChatRoom.CacheName. Otherwise the first is formatted with the player's name only.
		// Example: "{0} waves at {1}" with A and B yields "A waves at B".
		if (data.ContentList.Count > 1) {
			outpacket.Message = string.Format (data.ContentList[1], mMainPlayer.BaseAttr.RoleName, this.ChatRoom.CacheName);
		} else {
			outpacket.Message = string.Format (data.ContentList[0], mMainPlayer.BaseAttr.RoleName);
		}

		outpacket.TargetId = ChatRoom.CacheGuid;
		NetworkSystem.Instance.SendMessage(outpacket);

		//记录存储一些特殊内容信息
		ChatInfo info = ChatTool.AllocChat();
		info.Init (EChannalType.Current, outpacket.Message,outpacket.UrlData, mMainPlayer.ServerID, mMainPlayer.BaseAttr.RoleName,
			GameManager.gameManager.PlayerDataPool.VipLvl, mMainPlayer.MenPai, mMainPlayer.BaseAttr.Level, true, false,-1,-1,-1,null,-1,-1,-1);
		ChatManager.AddSendHistoryMessage(info);
		AddWriteHistory (ChatManager.GetSendHistoryMsgCount (), outpacket.Message);

		OnCloseEmotionUIBtnClick ();
	}

	/// <summary>
	/// History row names are send-history counts, so one is subtracted to get the ChatManager
	/// index. Example: a row named 3 reads entry 2. AutoSend entries are resent at once, and other
	/// entries are copied into the input.
	/// </summary>
	public void OnWriteHistoryBtnClick(GameObject go){
		int nIndex = -1;
		if (!int.TryParse (go.name, out nIndex)) {
			UnityEngine.Debug.LogError ("Not Find WriteHistory By Id !");
		}
		nIndex--;
		
		ChatInfo info = ChatManager.GetSendHistoryCharInfo (nIndex);
		if (info == null) {
			return;
		}
		if (info.AutoSend) {
			WriteHistoryAutoSendMessage (nIndex);
		} else {
			WriteHistorySendMessage(nIndex);
		}
	}
	/// <summary>
	/// 填写到输入框
	/// </summary>
	private void WriteHistorySendMessage(int nIndex){
		// Replaces both the input text and the URL data list with the stored entry, so the link
		// positions recorded in UrlData refer to the restored text.
		ChatInfo info = ChatManager.GetSendHistoryCharInfo (nIndex);
		if (info == null) {
			return;
		}
		ChatRoom.mChatMessage.value = info.Contents;
		mUrlDataList.Clear ();
		mUrlDataList.AddRange (info.UrlData);
	}
	/// <summary>
	/// 直接发送
	/// </summary>
	private void WriteHistoryAutoSendMessage(int nIndex){
		// Resends a stored entry with its URL data and any positive EmotionId, adds no new history
		// entry, then closes the panel.
		if (mMainPlayer == null) {
			return;
		}
		if (!ChatManager.CanSendChatMessage (EChannalType.Current)) {
			return;
		}

		//发送“当前”频道信息
		ChatInfo info = ChatManager.GetSendHistoryCharInfo (nIndex);
		if (info == null) {
			return;
		}
		CG_ChatSendMsg outpacket = new CG_ChatSendMsg();
		outpacket.MsgType = (byte)EChannalType.Current;
		outpacket.Message = info.Contents;
		outpacket.UrlData.AddRange (info.UrlData);
		outpacket.TargetId = ChatRoom.CacheGuid;
		if (info.EmotionId > 0) {
			outpacket.EmotionId = info.EmotionId;
		}
		NetworkSystem.Instance.SendMessage(outpacket);

		OnCloseEmotionUIBtnClick ();
	}

	/// <summary>
	/// Inserts an item link into the input rather than sending. Items without an equip attribute
	/// table link by ItemId as Item. Equipment links by the GUID parsed from the cell name as
	/// Equip.
	/// </summary>
	public void OnItemBtnClick(GameObject go){
		GameManager.gameManager.SoundManager.PlaySoundEffect (22021, 1f);
		
		long lTempid = -1;
		if(!long.TryParse(go.name, out lTempid))
		{
			lTempid = -1;
		}

		CItem chatItem = null;
		chatItem = CheckAndAddComp <UIItemCtrl>(go).Item;
		if (chatItem == null) {
			UnityEngine.Debug.LogError ("Chat Item Is Not Find !");
			return;
		}
		Tab_CommonItem commonItem=chatItem.GetCommonItemTab;
		if (commonItem == null) {
			return;
		}

		string strValue = null;
		int nType=-1;
		if (chatItem.GetEquipAttrTab == null) {
			//为物品
			strValue = chatItem.ItemId.ToString();
			nType = (byte)EChatUrlType.Item;
		} else {
			//为装备
			strValue = lTempid.ToString ();
			nType = (byte)EChatUrlType.Equip;
		}
		// Fetches the list again if Awake did not obtain one.
		if (mUrlDataList == null) {
			mUrlDataList = ChatRoom.GetUrlDataDic ();
		}
		// If CanAddUrlData refuses this link, nothing is changed.
		if (!ChatTool.CanAddUrlData (mUrlDataList, commonItem.Name, nType, strValue)) {
			return;
		}

		UrlData data = null;
		//只可添加两个物品
		if (mUrlDataList.Count >= 3) {
			data = mUrlDataList [2];
		}
		if (data == null) {
			// A new link gets the current input length as its position, and its ShowStr is
			// appended to the input.
			data = ChatTool.CreateUrlData (commonItem.Name, ChatRoom.mChatMessage.value.Length, (EChatUrlType)nType, strValue);
			mUrlDataList.Add (data);
			ChatRoom.mChatMessage.value += data.ShowStr;
		} else {
			string strTemp=ChatRoom.mChatMessage.value;
			strTemp = strTemp.Remove (data.StartPos, data.ShowStr.Length);
			data = ChatTool.ResetUrlData (data, commonItem.Name, strTemp.Length, (EChatUrlType)nType, strValue);
			// The new text goes in at the StartPos returned by ResetUrlData.
			strTemp = strTemp.Insert (data.StartPos, data.ShowStr);
			ChatRoom.mChatMessage.value = strTemp;
		}
	}

	/// <summary>
	/// Sends a mission link at once and adds nothing to send history. The message is the bracketed
	/// type name plus the row label, and one Mission URL entry is created from position 0 over that
	/// message with the mission ID.
	/// </summary>
	public void OnMissionBtnClick(GameObject go){
		if(mMainPlayer == null){
			return;
		}
		if (!ChatManager.CanSendChatMessage (EChannalType.Current)) {
			return;
		}
		int nID = -1;
		if(!int.TryParse(go.name, out nID)){
			UnityEngine.Debug.LogError ("Not Find WriteHistory By Id !");
		}

		Tab_MissionBase missionBase = DataInstance<Tab_MissionBase>.Instance.GetDataById (nID);
		if (missionBase == null) {
			return;
		}

		// Reads the UILabel of the row's first child.
		UILabel missionLabel = go.transform.GetChild (0).GetComponent<UILabel>();
		if (missionLabel == null) {
			return;
		}

		//发送“当前”频道信息
		CG_ChatSendMsg outpacket = new CG_ChatSendMsg();
		outpacket.MsgType = (byte)EChannalType.Current;
		outpacket.Message = "【"+GetMissionType(missionBase.MissionType)+"】" + missionLabel.text;
		outpacket.UrlData.Add (ChatTool.CreateUrlData (outpacket.Message, 0, EChatUrlType.Mission, nID.ToString ()));

		outpacket.TargetId = ChatRoom.CacheGuid;
		NetworkSystem.Instance.SendMessage(outpacket);
		OnCloseEmotionUIBtnClick ();
	}

	/// <summary>
	/// Mission types not listed give an empty string, leaving the brackets empty.
	/// </summary>
	private string GetMissionType(int type) {
		string desc = "";
		switch ((EMission_Type)type) {
		case EMission_Type.Daily:
			desc =	StrDictionary.GetSimpleString(1672037);
			break;
		case EMission_Type.Guide:
			desc = StrDictionary.GetSimpleString(1672038);
			break;
		case EMission_Type.Main:
			desc = StrDictionary.GetSimpleString(1672039);
			break;
		case EMission_Type.School:
			desc = StrDictionary.GetSimpleString(1672040);
			break;
		}
		return desc;
	}

	public void OnCloseEmotionUIBtnClick(){
		// Reverses m_TweenPosition and deactivates the root in the same call.
		this.m_TweenPosition.PlayReverse ();
		this.rootObj.SetActive (false);
	}

	/// <summary>
	/// Each call appends a new row built from WordEmotionPrefab, named by nIndex and labelled with
	/// the message on its first child. The grid is laid out later, when the history tab goes
	/// through ResetScrollView.
	/// </summary>
	public void AddWriteHistory(int nIndex, string nStr){
		GameObject go = GameObject.Instantiate (WordEmotionPrefab)as GameObject;
		go.name = nIndex.ToString();
		UILabel label = go.transform.GetChild (0).GetComponent<UILabel>();
		if (label == null) {
			label = go.transform.GetChild (0).gameObject.AddComponent<UILabel>();
		}
		label.text = nStr;

		if (go.GetComponent<UIButton>() == null) {
			go.AddComponent<UIButton>();
		}
		UIEventListener.Get (go).onClick = OnWriteHistoryBtnClick;

		go.transform.parent = WriteHistoryGrid.transform;
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
		go.transform.localScale = Vector3.one;
	}
	#endregion

	#region HELP METHODE
	/// <summary>
	/// Covers all six content grids, so after ResetScrollView only the chosen grid is visible.
	/// </summary>
	private void SetAllGridFalse(){
		EmotionGrid.gameObject.SetActive(false);
		WordEmotionGrid.gameObject.SetActive (false);
		WriteHistoryGrid.gameObject.SetActive (false);
		ItemGrid.gameObject.SetActive (false);
		MissionGrid.gameObject.SetActive (false);
		BigEmotionGrid.gameObject.SetActive (false);
	}

	/// <summary>
	/// Clears the highlight on every floor unit before the chosen one is lit.
	/// </summary>
	private void SetAllFloorBtnFlase(){
		for (int i = 0; i < EmotionList.transform.childCount; ++i) {
			SetBtnActive (this.EmotionList.transform.GetChild (i).gameObject, false);
		}
	}
	#endregion

	#region 拖拽底部屏蔽下条
	public void OnDragScrollViewStart(){
		this.m_IsDragScrollView = true;
	}

	public void OnDragScrollViewEnd(){
		this.m_IsDragScrollView = false;
	}

	/// <summary>
	/// Polls each frame while a drag is active. Movement after release arrives through
	/// onMomentumMove.
	/// </summary>
	public void UpdateDragScrollView(){
		if (!this.m_IsDragScrollView) {
			return;
		}

		this.OnScrollViewMove ();
	}

	/// <summary>
	/// Shows BottomSp when the y of CalculateConstrainOffset for the content bounds is zero or more
	/// and the content height reaches the clip height, baseClipRegion.w. Example: content 600 high
	/// in a 400 clip shows it once vec.y is at least 0; content 300 high never does.
	/// </summary>
	public void OnScrollViewMove(){
		if (this.ScrollView.panel == null) {
			return;
		}
		var b = this.ScrollView.bounds;
		Vector3 vec = this.ScrollView.panel.CalculateConstrainOffset(b.min, b.max);
		BottomSp.SetActive(vec.y >= 0 && Mathf.Abs(ScrollView.bounds.min.y - ScrollView.bounds.max.y) >= ScrollView.panel.baseClipRegion.w);
	}
	#endregion
}
