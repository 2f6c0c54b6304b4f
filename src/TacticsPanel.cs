using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;
using Games.Item;
using Games.LogicObj;
using ixlavo.hotfix;

public class TacticsPanel : TattoSubPanelBase
{
	private TeamManager TeamManager
	{
		get
		{
			return GameManager.gameManager.TeamManager;
		}
	}
	private ZhenFaData ZhenFaData
	{
		get
		{
			return GameManager.gameManager.PlayerDataPool.ZhenFaData;
		}
	}
	private Obj_MainPlayer vMainPlayer { get { return Singleton<ObjManager>.Instance.MainPlayer; } }
	private CItemContainer BackPack { get { return GameManager.gameManager.PlayerDataPool.BackPack; } }

	public GameObject ZhenFaListItemPrefab;
	public GameObject ZhenFaComItemPrefab;
	public UIScrollView ScrollView;
	public UITable ZhenFaList;
	public UISprite Icon;
	public UILabel Name;
	public UILabel Level;
	public GameObject NotHave;
	public UIProgressBar ExpBar;
	public UILabel ExpLabel;
	public GameObject MaxLevel;
	public GameObject ImproveBtn;
	public GameObject LearnBtn;
	public Transform[] TeamMember;
	public GameObject OpenBtn;
	public GameObject CloseBtn;
	public GameObject ImprovePanel;
	public UIScrollView IPScrollView;
	public UIGrid IPList;
	public UISprite IPIcon;
	public UILabel IPName;
	public UILabel IPLevel;
	public UIProgressBar IPCurExp;
	public UIProgressBar IPAddExp;
	public UILabel IPExpLabel;

	private int CurId = -1;
	private const string ActiveName = "Active";
	private const string LockName = "Lock";
	private GameObject CurButton;
	private Dictionary<long, int> DicSelectItem = new Dictionary<long, int>();
	private int AddExp = 0;
	private bool IsShowImprovePanel = false;
	private float CurExpX = -50f;
	private float AddExpX = -48f;
	private int CurExpWidth = 100;
	private int AddExpWidth = 98;

	public override void Awake()
	{
		InitList();
		HandleOnEnable(rootObj.name);
		Start();
		CEventManager.Instance.RegisterEvent<string>(EEventType.AfterOpenUI, HandleOnEnable);
		CEventManager.Instance.RegisterEvent<string>(EEventType.AfterHideUI, HandleOnDisable);
	}

	private void HandleOnEnable(string str)
	{
		if (IsEqualObjName(str) == false)
		{
			return;
		}
		OnListZhenFaBtnClick(GetGameObject());
		SetImprovePanelFalse();

		CEventManager.Instance.RegisterEvent(EEventType.LearnNewZhenFa, LearnNewZhenFa);
		CEventManager.Instance.RegisterEvent(EEventType.ImproveZhenFa, ImproveZhenFa);
		CEventManager.Instance.RegisterEvent(EEventType.ChangeSelectZhenFa, ChangeSelectZhenFa);
	}

	private void HandleOnDisable(string str)
	{
		if (IsEqualObjName(str) == false)
		{
			return;
		}
		CEventManager.Instance.UnRegisterEvent(EEventType.LearnNewZhenFa, LearnNewZhenFa);
		CEventManager.Instance.UnRegisterEvent(EEventType.ImproveZhenFa, ImproveZhenFa);
		CEventManager.Instance.UnRegisterEvent(EEventType.ChangeSelectZhenFa, ChangeSelectZhenFa);
	}

	private void Start()
	{
	}

	public override void Update()
	{
		CheckToClose();
	}

	// UI数据
	public void OnListZhenFaBtnClick(GameObject go)
	{
		string[] strList = go.name.Split('_');
		if (strList.Length < 2)
		{
			return;
		}
		int id = -1;
		if (int.TryParse(strList[1], out id) == false)
		{
			return;
		}
		SetAllButtonEnable();
		SetButtonActive(go.transform, false);
		CurButton = go;
		CurId = id;
		UpdateMainPanel(CurId);
		UIManager.AddCacheUIInfo(GetGameObjectIndex(go) * 10 + 4);
	}

	public void OnLearnZhenFaBtnClick()
	{
		if (this.ZhenFaData.Active(CurId) == true)
		{
			return;
		}
		Tab_FormationBase fb = DataInstance<Tab_FormationBase>.Instance.GetDataById(CurId);
		if (fb == null)
		{
			return;
		}
		if (GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(fb.UnlockItem) <= 0)
		{
			Tab_CommonItem ci = DataInstance<Tab_CommonItem>.Instance.GetDataById(fb.UnlockItem);
			if (ci != null)
			{
				CEventManager.Instance.FireEvent(EEventType.Tips_Server, StrDictionary.GetClientDictionaryString("#{1029}", ci.Name));
			}
			return;
		}
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_LearnNewZhenFa_Ask send = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_LearnNewZhenFa_Ask();
		send.ZhenFaId = CurId;
		NetworkSystem.Instance.SendMessage(send);

	}

	public void OnImproveBtnClick()
	{
		if (this.ZhenFaData.Active(CurId) == false)
		{
			return;
		}
		bool bHaveRes = false;
		List<Games.Item.CItem> listItem = BackPack.GetList();
		for (int n = 0; n < listItem.Count; n++)
		{
			if (listItem[n].IsZhenFaItem() == true)
			{
				bHaveRes = true;
				break;
			}
		}
		if (bHaveRes == false)
		{
			MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{22506}"), null, OpenShopUI, null, CurId);
		}
		SetImprovePanelTrue();
	}

	private void OpenShopUI(object obj)
	{
		int formationId = (int)obj;
		Tab_FormationBase formationBase = DataInstance<Tab_FormationBase>.Instance.GetDataById(formationId);
		if (formationBase == null)
		{
			return;
		}
		Tab_CommonItem item = DataInstance<Tab_CommonItem>.Instance.GetDataById(formationBase.UnlockItem);
		if (item == null)
		{
			Debug.LogError("Get commonItem error");
			return;
		}
		Tab_GetPathInfo getPathInfo = DataInstance<Tab_GetPathInfo>.Instance.GetDataById(item.GetPathID);
		if (getPathInfo == null)
		{
			Debug.LogError("Get getPathInfo error");
			return;
		}
		//获取商城类型
		Tab_GetPathBase getPathBase = DataInstance<Tab_GetPathBase>.Instance.GetDataById(getPathInfo.GetPathInfoIDList[0]);
		if (getPathBase == null)
		{
			Debug.LogError("Get getPathBase error");
			return;
		}
		if (getPathBase.ParamList[3] != (int)eMallType.Guild && getPathBase.ParamList[3] != (int)eMallType.ActiveShop)
		{
			GameManager.gameManager.PlayerDataPool.IsGoToShop = true;
			UIManager.ShowUI(UIInfo.ShopPanel, new UIManager.OnOpenUIDelegate(this.OpenUIOnCall_Shop), new object[] { item.Id });
		}
		else
		{
			if (getPathBase.ParamList[3] == (int)eMallType.ActiveShop && ShopHelper.HaveEnoughGuildLevel(getPathBase) == false)
			{
				return;
			}
			GameManager.gameManager.PlayerDataPool.IsGoToShop = true;
			UIManager.ShowUI(UIInfo.GuildShopPanel, new UIManager.OnOpenUIDelegate(this.OpenUIOnCall_Shop), new object[] { item.Id });
		}
	}

	void OpenUIOnCall_Shop(bool bSucc, object[] param)
	{
		int itemId = (int)param[0];
		CEventManager.Instance.FireEvent(EEventType.Go_To_Shop, itemId * 10);
	}

	public void OnOpenBtnClick()
	{
		if (this.ZhenFaData.CurSelectZhenFaId == CurId)
		{
			return;
		}
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeZhenFa_Ask send = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeZhenFa_Ask();
		send.ZhenFaId = CurId;
		NetworkSystem.Instance.SendMessage(send);
	}

	public void OnCloseBtnClick()
	{
		if (this.ZhenFaData.CurSelectZhenFaId != CurId)
		{
			return;
		}
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeZhenFa_Ask send = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeZhenFa_Ask();
		send.ZhenFaId = -1;
		NetworkSystem.Instance.SendMessage(send);
	}

	public void OnGetWayBtnClick(GameObject go)
	{
		Tab_FormationBase dataBase = DataInstance<Tab_FormationBase>.Instance.GetDataById(CurId);
		if (dataBase == null)
		{
			return;
		}
		Tab_CommonItem itemBase = DataInstance<Tab_CommonItem>.Instance.GetDataById(dataBase.UnlockItem);
		if (itemBase == null)
		{
			return;
		}
		UIRoot uiRoot = null;
		if (UIRoot.list.Count > 0)
		{
			uiRoot = UIRoot.list[0];
		}
		if (uiRoot == null)
		{
			return;
		}
		Vector3 position = uiRoot.transform.InverseTransformPoint(go.transform.position);
		position.x += 43f;
		position.y -= 19f;
	}

	public void OnHelpBtnClick()
	{
		int curLevel = this.ZhenFaData.GetLevel(CurId);
		if (curLevel <= 0)
		{
			curLevel = 1;
		}
		int id = CurId + curLevel;
		Tab_FormationLevel fl = DataInstance<Tab_FormationLevel>.Instance.GetDataById(id);
		if (fl == null)
		{
			return;
		}
		HelpTipsUI.OpenWaitBox(Utils.GetClientDictionaryString_WithNameSex("#{" + fl.DictID + "}"), Name.text);
	}

	public void OnImproveItemBtnClick(GameObject go)
	{
		UIItemCtrl uiItem = CheckAndAddComp<UIItemCtrl>(go, true);
		if (uiItem == null)
		{
			return;
		}
		CItem item = uiItem.Item;
		if (item == null)
		{
			return;
		}
		Tab_FormationBase dataBase = DataInstance<Tab_FormationBase>.Instance.GetDataById(CurId);
		if (dataBase == null)
		{
			return;
		}
		int curLevel = this.ZhenFaData.GetLevel(CurId);
		int levelKey = CurId + curLevel;
		Tab_FormationLevel levelBase = DataInstance<Tab_FormationLevel>.Instance.GetDataById(levelKey);
		if (levelBase == null)
		{
			return;
		}
		if (IsCanAddItem(levelBase, item) == false)
		{
			return;
		}
		int selectCount = -1;
		if (DicSelectItem.TryGetValue(item.ItemGuid, out selectCount) == false)
		{
			Transform trans = go.transform.Find("DeleteBtn");
			if (trans != null)
			{
				trans.gameObject.SetActive(true);
			}
			selectCount = 1;
			DicSelectItem.Add(item.ItemGuid, selectCount);
		}
		else
		{
			++selectCount;
			DicSelectItem[item.ItemGuid] = selectCount;
		}
		uiItem.SetCountLabel(selectCount.ToString() + "/" + item.ItemCount.ToString());

		if (item.ItemId == dataBase.UnlockItem)
		{
			AddExp += dataBase.ExpList[2];
		}
		else if (item.ItemId == dataBase.BrokenItem)
		{
			AddExp += dataBase.ExpList[0];
		}
		else
		{
			AddExp += dataBase.ExpList[1];
		}
		float addFValue = (float)(AddExp + this.ZhenFaData.GetExp(CurId)) / (float)levelBase.LevelExp;
		IPAddExp.Set(addFValue);
		UISprite sp = IPAddExp.GetComponent<UISprite>();
		if (sp != null)
		{
			Vector3 localPos = sp.transform.localPosition;
			if (IPCurExp.value <= float.Epsilon)
			{
				localPos.x = CurExpX;
				sp.width = CurExpWidth;
			}
			else
			{
				localPos.x = AddExpX;
				sp.width = AddExpWidth;
			}
			sp.transform.localPosition = localPos;
		}
		UIManager.SetLabel(IPExpLabel, (this.ZhenFaData.GetExp(CurId) + AddExp).ToString() + "/" + levelBase.LevelExp);
	}

	public void OnDeleteItemBtnClick(GameObject go)
	{
		UIItemCtrl uiItem = CheckAndAddComp<UIItemCtrl>(go, true);
		if (uiItem == null)
		{
			return;
		}
		CItem item = uiItem.Item;
		if (item == null)
		{
			return;
		}
		Tab_FormationBase dataBase = DataInstance<Tab_FormationBase>.Instance.GetDataById(CurId);
		if (dataBase == null)
		{
			return;
		}
		int curLevel = this.ZhenFaData.GetLevel(CurId);
		int levelKey = CurId + curLevel;
		Tab_FormationLevel levelBase = DataInstance<Tab_FormationLevel>.Instance.GetDataById(levelKey);
		if (levelBase == null)
		{
			return;
		}
		int selectCount = -1;
		if (DicSelectItem.TryGetValue(item.ItemGuid, out selectCount) == false)
		{
			return;
		}
		--selectCount;
		DicSelectItem[item.ItemGuid] = selectCount;
		if (selectCount <= 0)
		{
			Transform trans = go.transform.Find("DeleteBtn");
			if (trans != null)
			{
				trans.gameObject.SetActive(false);
			}
			DicSelectItem.Remove(item.ItemGuid);
		}
		uiItem.SetCountLabel(selectCount.ToString() + "/" + item.ItemCount);

		if (item.ItemId == dataBase.UnlockItem)
		{
			AddExp -= dataBase.ExpList[2];
		}
		else if (item.ItemId == dataBase.BrokenItem)
		{
			AddExp -= dataBase.ExpList[0];
		}
		else
		{
			AddExp -= dataBase.ExpList[1];
		}
		if (AddExp < 0)
		{
			AddExp = 0;
		}
		float addFValue = (float)(AddExp + this.ZhenFaData.GetExp(CurId)) / (float)levelBase.LevelExp;
		IPAddExp.Set(addFValue);
		UIManager.SetLabel(IPExpLabel, (this.ZhenFaData.GetExp(CurId) + AddExp).ToString() + "/" + levelBase.LevelExp);
	}

	public void OnIPImproveBtnClick()
	{
		if (DicSelectItem.Count <= 0)
		{
			return;
		}
		Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ImproveZhenFa_Ask send = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ImproveZhenFa_Ask();
		send.ZhenFaId = CurId;
		foreach (long guid in DicSelectItem.Keys)
		{
			send.ItemGuid.Add(guid);
			send.ItemCount.Add(DicSelectItem[guid]);
		}
		NetworkSystem.Instance.SendMessage(send);
	}

	private void LearnNewZhenFa()
	{
		UpdateListItem(CurButton.transform, CurId);
		UpdateMainPanel(CurId);
	}

	private void ImproveZhenFa()
	{
		UpdateListItem(CurButton.transform, CurId);
		UpdateMainPanel(CurId);
		if (this.ZhenFaData.IsMaxLevel(CurId) == true)
		{
			SetImprovePanelFalse();
			return;
		}
		if (IsShowImprovePanel == true)
		{
			InitImproveAllItem();
			UpdateImproveZhenFa();
		}
	}

	private void ChangeSelectZhenFa()
	{
		for (int n = 0; n < ZhenFaList.GetChildList().Count; n++)
		{
			UpdateSelectItem(ZhenFaList.GetChildList()[n]);
		}
		UpdateMainPanel(CurId);
	}

	private void InitList()
	{
		GameObject go = null;
		Transform trans = null;
		UIButton uiButton = null;
		foreach (KeyValuePair<int, Tab_FormationBase> kvp in DataInstance<Tab_FormationBase>.Instance.GetData())
		{
			go = Instantiate(ZhenFaListItemPrefab) as GameObject;
			if (go == null)
			{
				continue;
			}
			trans = go.transform;
			trans.parent = ZhenFaList.transform;
			trans.localPosition = Vector3.zero;
			trans.localRotation = Quaternion.identity;
			trans.localScale = Vector3.one;
			uiButton = go.GetComponent<UIButton>();
			if (uiButton != null)
			{
				uiButton.onClick.Clear();
				UIEventListener.Get(uiButton.gameObject).onClick = OnListZhenFaBtnClick;
			}
			UpdateListItem(trans, kvp.Key);
		}
		ZhenFaList.Reposition();
		ScrollView.ResetPosition();
	}

	private void UpdateListItem(Transform nTrans, int nId)
	{
		Tab_FormationBase dataBase = DataInstance<Tab_FormationBase>.Instance.GetDataById(nId);
		if (dataBase == null)
		{
			return;
		}
		UILabel ui = null;
		UISprite sp = null;
		Transform trans = nTrans.Find("Icon");
		if (trans != null)
		{
			sp = trans.GetComponent<UISprite>();
			if (sp != null)
			{
				UIManager.SetSprite(sp, dataBase.Icon);
			}
		}
		trans = nTrans.Find("Name");
		if (trans != null)
		{
			ui = trans.GetComponent<UILabel>();
			if (ui != null)
			{
				UIManager.SetLabel(ui, dataBase.Name);
			}
		}
		bool isActive = this.ZhenFaData.Active(nId);
		trans = nTrans.Find("Level");
		if (trans != null)
		{
			trans.gameObject.SetActive(isActive);
			if (isActive == true)
			{
				ui = trans.GetComponent<UILabel>();
				if (ui != null)
				{
					UIManager.SetLabel(ui, this.ZhenFaData.GetLevel(nId).ToString() + StrDictionary.GetClientDictionaryString("#{1669144}"));
				}
			}
		}
		trans = nTrans.Find("NotHave");
		if (trans != null)
		{
			trans.gameObject.SetActive(isActive == false);
		}
		trans = nTrans.Find("Select");
		if (trans != null)
		{
			trans.gameObject.SetActive(this.ZhenFaData.CurSelectZhenFaId == nId);
		}
		trans = nTrans.Find("Tip");
		if (trans != null)
		{
			int num = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(dataBase.UnlockItem);
			trans.gameObject.SetActive(num > 0);
		}
		nTrans.name = (isActive == true ? ActiveName : LockName) + "_" + nId.ToString();
	}

	private void UpdateSelectItem(Transform nTrans)
	{
		string[] strList = nTrans.name.Split('_');
		if (strList.Length < 2)
		{
			return;
		}
		int id = -1;
		if (int.TryParse(strList[1], out id) == false)
		{
			return;
		}
		if (strList[0].Equals(LockName))
		{
			return;
		}
		Transform trans = nTrans.Find("Select");
		if (trans != null)
		{
			trans.gameObject.SetActive(this.ZhenFaData.CurSelectZhenFaId == id);
		}
	}

	private void SetAllButtonEnable()
	{
		for (int n = 0; n < ZhenFaList.transform.childCount; n++)
		{
			SetButtonActive(ZhenFaList.transform.GetChild(n), true);
		}
	}

	private void SetButtonActive(Transform nTrans, bool nActive)
	{
		UIButton uiButton = nTrans.GetComponent<UIButton>();
		if (uiButton == null)
		{
			return;
		}
		uiButton.isEnabled = nActive;
	}

	private string GetIdString(int nId)
	{
		string str = nId.ToString();
		if (nId < 10)
		{
			str = "00" + str;
		}
		else if (nId < 100)
		{
			str = "0" + str;
		}
		return str;
	}

	private void UpdateMainPanel(int nId)
	{
		UpdateZhenFa(nId);
		UpdateTeamMember(nId);
	}

	private void UpdateZhenFa(int nId)
	{
		Tab_FormationBase dataBase = DataInstance<Tab_FormationBase>.Instance.GetDataById(nId);
		if (dataBase == null)
		{
			return;
		}
		bool isActive = this.ZhenFaData.Active(nId);
		UIManager.SetSprite(Icon, dataBase.Icon);
		UIManager.SetLabel(Name, dataBase.Name);
		Level.gameObject.SetActive(isActive);
		if (isActive == true)
		{
			UIManager.SetLabel(Level, this.ZhenFaData.GetLevel(nId) + StrDictionary.GetClientDictionaryString("#{1669144}"));
		}
		NotHave.SetActive(isActive == false);
		ExpBar.gameObject.SetActive(isActive);
		if (isActive == true)
		{
			int curLevel = this.ZhenFaData.GetLevel(nId);
			int levelKey = nId + curLevel;
			Tab_FormationLevel levelBase = DataInstance<Tab_FormationLevel>.Instance.GetDataById(levelKey);
			if (levelBase != null)
			{
				if (this.ZhenFaData.IsMaxLevel(nId) == true)
				{
					ExpBar.Set(1f);
					ExpLabel.gameObject.SetActive(false);
					MaxLevel.SetActive(true);
				}
				else
				{
					int getExp = this.ZhenFaData.GetExp(nId);
					int lvExp = levelBase.LevelExp;
					float fValue = (float)getExp / (float)lvExp;
					ExpBar.Set(fValue);
					ExpLabel.gameObject.SetActive(true);
					MaxLevel.SetActive(false);
					UIManager.SetLabel(ExpLabel, getExp.ToString() + "/" + lvExp.ToString());
				}
			}
		}
		LearnBtn.SetActive(isActive == false);
		ImproveBtn.SetActive(isActive == true && this.ZhenFaData.IsMaxLevel(nId) == false);
		OpenBtn.SetActive(isActive == true && this.ZhenFaData.CurSelectZhenFaId != nId);
		CloseBtn.SetActive(isActive == true && this.ZhenFaData.CurSelectZhenFaId == nId);
	}

	private void UpdateTeamMember(int nId)
	{
		if (this.TeamManager == null)
		{
			return;
		}
		int curLevel = this.ZhenFaData.GetLevel(nId);
		if (curLevel <= 0)
		{
			curLevel = 1;
		}
		int levelKey = nId + curLevel;
		Tab_FormationLevel levelBase = DataInstance<Tab_FormationLevel>.Instance.GetDataById(levelKey);
		if (levelBase == null)
		{
			return;
		}
		TeamMemberUnit unit = null;
		Transform trans = null;
		for (int i = 0; i < TeamMember.Length; i++)
		{
			unit = this.TeamManager.GetMemberByIndex(i);
			TeamMember[i].gameObject.SetActive(unit != null);
			if (unit != null)
			{
				trans = TeamMember[i].Find("Name");
				if (trans != null)
				{
					UIManager.SetLabel(trans.GetComponent<UILabel>(), unit.Name);
				}
				trans = TeamMember[i].Find("HeadIcon");
				if (trans != null)
				{
					Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(TeamManager.GetModelId(unit));
					if (charModel != null)
					{
						UIManager.SetSprite(trans.GetComponent<UISprite>(), charModel.HeadPic);
					}
				}
				trans = TeamMember[i].Find("EffectDesc");
				if (trans != null)
				{
					UIManager.SetLabel(trans.GetComponent<UILabel>(), StrDictionary.GetClientDictionaryString("#{" + levelBase.BuffDictIDList[i] + "}"));
				}
			}
		}
	}

	private void SetImprovePanelTrue()
	{
		ImprovePanel.SetActive(true);
		IsShowImprovePanel = true;

		InitImproveAllItem();
		UpdateImproveZhenFa();
	}

	private void SetImprovePanelFalse()
	{
		ImprovePanel.SetActive(false);
		IsShowImprovePanel = false;
	}

	private void InitImproveAllItem()
	{
		DicSelectItem.Clear();
		AddExp = 0;
		CItem item = null;
		GameObject go = null;
		Transform trans = null;
		int count = 0;
		for (int i = 0; i < BackPack.ItemList.Count; i++)
		{
			item = BackPack.ItemList[i];
			if (item.IsZhenFaItem() == true)
			{
				if (IPList.transform.childCount > count)
				{
					go = IPList.transform.GetChild(count).gameObject;
					go.SetActive(true);
				}
				else
				{
					go = Instantiate(ZhenFaComItemPrefab) as GameObject;
				}
				if (go == null)
				{
					continue;
				}
				go.name = count.ToString();
				trans = go.transform;
				trans.parent = IPList.transform;
				trans.localPosition = Vector3.zero;
				trans.localRotation = Quaternion.identity;
				trans.localScale = Vector3.one;
				++count;
				InitImproveItem(trans, item);
			}
		}
		for (int i = count; i < IPList.transform.childCount; i++)
		{
			InitImproveItem(IPList.transform.GetChild(i), null);
		}
		IPList.Reposition();
		IPScrollView.ResetPosition();
	}

	private void InitImproveItem(Transform nTrans, CItem nItem)
	{
		if (nTrans == null)
		{
			return;
		}
		UIButton btn = nTrans.GetComponent<UIButton>();
		if (btn != null)
		{
			btn.onClick.Clear();
			UIEventListener.Get(btn.gameObject).onClick = OnImproveItemBtnClick;
		}
		UILabel ui = null;
		Transform trans = null;
		UIItemCtrl uiItem = CheckAndAddComp<UIItemCtrl>(nTrans.gameObject, true);
		if (uiItem != null)
		{
			uiItem.ChangeItem(nItem);
		}
		if (nItem == null)
		{
			nTrans.gameObject.SetActive(false);
			return;
		}
		uiItem.SetCountLabel("0/" + nItem.ItemCount);
		trans = nTrans.Find("ItemName");
		if (trans != null)
		{
			ui = trans.GetComponent<UILabel>();
			if (ui != null)
			{
				UIManager.SetLabel(ui, nItem.GetName());
			}
		}
		trans = nTrans.Find("DeleteBtn");
		if (trans != null)
		{
			trans.gameObject.SetActive(false);
			btn = trans.GetComponent<UIButton>();
			if (btn != null)
			{
				btn.onClick.Clear();
				UIEventListener.Get(btn.gameObject).onClick = OnDeleteItemBtnClick;
			}
		}
	}

	private void UpdateImproveZhenFa()
	{
		Tab_FormationBase dataBase = DataInstance<Tab_FormationBase>.Instance.GetDataById(CurId);
		if (dataBase == null)
		{
			return;
		}
		int curLevel = this.ZhenFaData.GetLevel(CurId);
		int levelKey = CurId + curLevel;
		Tab_FormationLevel levelBase = DataInstance<Tab_FormationLevel>.Instance.GetDataById(levelKey);
		if (levelBase == null)
		{
			return;
		}
		UIManager.SetSprite(IPIcon, dataBase.Icon);
		UIManager.SetLabel(IPName, dataBase.Name);
		UIManager.SetLabel(IPLevel, curLevel + StrDictionary.GetClientDictionaryString("#{1669144}"));
		int getExp = this.ZhenFaData.GetExp(CurId);
		int lvExp = levelBase.LevelExp;
		float fValue = (float)getExp / (float)lvExp;
		IPCurExp.Set(fValue);
		IPAddExp.Set(0f);
		UIManager.SetLabel(IPExpLabel, getExp.ToString() + "/" + lvExp.ToString());
	}

    bool IsCanAddItem(Tab_FormationLevel nLevel, CItem nItem)
    {
        if (nItem.ItemCount <= 0)
        {
            return false;
        }
        int count = -1;
        if (DicSelectItem.TryGetValue(nItem.ItemGuid, out count) == true && count >= nItem.ItemCount)
        {
            return false;
        }
        int getExp = this.ZhenFaData.GetExp(CurId);
		int lvExp = nLevel.LevelExp;
		if (getExp + AddExp >= lvExp)
		{
			return false;
		}
		return true;
	}

	GameObject GetGameObject()
    {
        GameObject go = ZhenFaList.transform.GetChild(0).gameObject;
        int n = UIManager.GetCacheUIInfo() / 10;
        if (n < 0 || n >= ZhenFaList.transform.childCount)
        {
            return go;
        }
        go = ZhenFaList.transform.GetChild(n).gameObject;
        return go;
    }

    int GetGameObjectIndex(GameObject go)
    {
        int n = 0;
        for (int i = 0; i < ZhenFaList.transform.childCount; i++)
        {
            if (ZhenFaList.transform.GetChild(i).gameObject == go)
            {
                n = i;
                break;
            }
        }
        return n;
    }

	private void CheckToClose()
	{
		if (IsShowImprovePanel == false)
		{
			return;
		}
		if (Input.touchCount > 0)
		{
			bool bCheckToCloseFlag = true;
			bool bHasChecked = false;
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch point = Input.GetTouch(i);

#if !UNITY_EDITOR
				if(point.phase != TouchPhase.Began)
				{
					continue;
				}
#endif
				bHasChecked = true;
				Ray ray = UICamera.mainCamera.ScreenPointToRay(point.position);
				RaycastHit[] raycastHitSet = Physics.RaycastAll(ray);
				foreach (RaycastHit raycastHit in raycastHitSet)
				{
					if (raycastHit.collider.gameObject == ImprovePanel || raycastHit.collider.gameObject == ImproveBtn)
					{
						bCheckToCloseFlag = false;
						break;
					}
				}
				if (bCheckToCloseFlag == false)
				{
					break;
				}
			}
			if (bCheckToCloseFlag == true && bHasChecked == true)
			{
				SetImprovePanelFalse();
			}
		}
	}

	public override void Dispose()
	{
		HandleOnDisable(rootObj.name);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.AfterOpenUI, HandleOnEnable);
		CEventManager.Instance.UnRegisterEvent<string>(EEventType.AfterHideUI, HandleOnDisable);
	}
}
