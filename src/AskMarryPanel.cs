/*
 * Runs the proposal panel. The player picks one of three ceremony types, picks an eligible online
 * friend from a popup list, and sends both choices to the server. Awake binds the prefab's object
 * list and the click handlers, then fills the panel once. After that, HandleOnEnable refills it
 * whenever the panel-open event passes a name that IsEqualObjName accepts. Marry_Type and
 * OtherGuid hold the shared selection: the type and friend click handlers write them, and
 * OnClickBtn reads them into a CG_MyMarry_Ask message.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;

public class AskMarryPanel : ComponentBase
{

    public GameObject m_TagList;
    public UISprite m_MySprite;
    public UISprite m_OtherSprite;
    public UILabel m_OtherName;

    public GameObject m_FriendList;
    public GameObject m_FriendTag;

    public UILabel m_MyName;
    public UIGrid m_Grid;

    public GameObject m_BtnList;
    public GameObject m_CloseBtn;
    public GameObject m_DownBtn;
    public GameObject m_HelpBtn;

    public GameObject m_FriendBtn;
    public GameObject m_CloseFriendBtn;

    /// <summary>
    /// Guid of the chosen friend, where -1 means none is chosen, which OnClickBtn refuses.
    /// InitMyInfo resets it to -1 on each open and OnClickFriendTag sets it.
    /// </summary>
    private long OtherGuid = -1;
    /// <summary>
    /// Selected ceremony type, 1 to 3. It also names the child of m_TagList whose "True" marker
    /// shows the selection.
    /// </summary>
    private int Marry_Type;
    /// <summary>
    /// Head-icon sprite names, indexed by MenPai / 10 with integer division, so MenPai 23 uses
    /// index 2.
    /// </summary>
    private string[] Icons = new string[]{"", "touxing-icon-02", "touxing-icon-04", "touxing-icon-01", "touxing-icon-05"};

    public override void Awake()
    {
        // Fields are bound by position, so the prefab's attribute list must keep this order; a
        // reordered list binds the wrong objects or yields null components.
        var list = GetAttrList().m_lstGameObj;

        m_TagList = list[0];
        m_MySprite = list[1].GetComponent<UISprite>();
        m_OtherSprite = list[2].GetComponent<UISprite>();
        m_OtherName = list[3].GetComponent<UILabel>();
        m_FriendList = list[4];
        m_FriendTag = list[5];
        m_MyName = list[6].GetComponent<UILabel>();
        m_Grid = list[7].GetComponent<UIGrid>();
        m_BtnList = list[8];
        m_CloseBtn = list[9];
        m_DownBtn = list[10];
        m_HelpBtn = list[11];
        m_FriendBtn = list[12];
        m_CloseFriendBtn = list[13];

        // The type buttons are the "Bg" children of m_BtnList's children "1" to "3".
        // OnClickMarryTag reads the type back from the parent's name.
        for (int i = 1; i <= 3; i++)
            UIEventListener.Get(m_BtnList.transform.Find(i.ToString() + "/Bg").gameObject).onClick = OnClickMarryTag;
        UIEventListener.Get(m_CloseBtn).onClick = OnClickCloseUI;
        UIEventListener.Get(m_DownBtn).onClick = OnClickBtn;
        UIEventListener.Get(m_HelpBtn).onClick = OnClickHelp;
        UIEventListener.Get(m_FriendBtn).onClick = OnClickFriend;
        UIEventListener.Get(m_CloseFriendBtn).onClick = OnClickCloseFriend;

        // The direct call fills the panel now; later opens reach it through the OnUIPanelOpen
        // subscription below.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIPanelOpen, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnUIPanelClose, HandleOnDisable);
    }

    public void HandleOnEnable(string vStr)
    {
        // Returns unless IsEqualObjName accepts the passed panel name, so open events for other
        // panels change nothing here.
        if (!IsEqualObjName(vStr))
        {
            return;
        }
        // Each open resets the type to 3 before UpdateMarryTypeList shows its marker, and
        // InitMyInfo then clears the chosen partner.
        Marry_Type = 3;
        InitFriendList();
        InitMyInfo();
        UpdateMarryList();
        UpdateMarryTypeList();
    }
    public void HandleOnDisable(string vStr)
    {
        if (!IsEqualObjName(vStr))
        {
            return;
        }
    }
    public override void Dispose()
    {
        // Runs the close handler for this panel before dropping both event subscriptions.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIPanelOpen, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnUIPanelClose, HandleOnDisable);
    }

    /// <summary>
    /// Fills every ceremony row of m_TagList, found by the table row's ID, with its required items,
    /// wedding-count text, currency icon and cost.
    /// </summary>
    private void UpdateMarryList()
    {
        foreach (Tab_MarryBaseInfo BaseInfo in DataInstance<Tab_MarryBaseInfo>.Instance.GetData().Values)
        {
            if (BaseInfo != null)
            {
                //！ 道具
                var NeedItem = m_TagList.transform.Find(BaseInfo.ID + "/ItemList").gameObject;
                // q counts items placed so far, so slots "1", "2" and "3" fill in order without
                // gaps. If the common item row is missing, the first class item goes into slot
                // "1". This method only activates slots; it never hides one.
                int q = 0;
                if (DataInstance<Tab_CommonItem>.Instance.GetDataById(BaseInfo.ItemId) != null)
                {
                    NeedItem.transform.Find((q + 1).ToString()).gameObject.SetActive(true);
                    var item = new Games.Item.CItem();
                    item.ItemId = BaseInfo.ItemId;
                    item.ItemCount = BaseInfo.ItemNum;
                    this.CheckAndAddComp<UIItemCtrl>(NeedItem.transform.Find((q + 1).ToString()).gameObject, true, null).ChangeItem(item);
                    this.CheckAndAddComp<UIItemCtrl>(NeedItem.transform.Find((q + 1).ToString()).gameObject, true, null).m_ShowGetPath = false;
                    // The click list is cleared before the item control's BtnOnClick is added, so
                    // refilling on every open does not stack duplicate handlers.
                    NeedItem.transform.Find((q + 1).ToString()).gameObject.GetComponent<UIButton>().onClick.Clear();
                    NeedItem.transform.Find((q + 1).ToString()).gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(this.CheckAndAddComp<UIItemCtrl>(NeedItem.transform.Find((q + 1).ToString()).gameObject, true, null).BtnOnClick));
                    q++;
                }
                // Class-specific item ids are picked with MenPai / 10 - 1 using integer division:
                // MenPai 23 gives 2 - 1, so index 1 of the list is used.
                if (DataInstance<Tab_CommonItem>.Instance.GetDataById(BaseInfo.FirstMenPaiItemIdList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1]) != null)
                {
                    NeedItem.transform.Find((q + 1).ToString()).gameObject.SetActive(true);
                    var item = new Games.Item.CItem();
                    item.ItemId = BaseInfo.FirstMenPaiItemIdList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1];
                    item.ItemCount = BaseInfo.FirstItemNum;
                    this.CheckAndAddComp<UIItemCtrl>(NeedItem.transform.Find((q + 1).ToString()).gameObject, true, null).ChangeItem(item);
                    this.CheckAndAddComp<UIItemCtrl>(NeedItem.transform.Find((q + 1).ToString()).gameObject, true, null).m_ShowGetPath = false;
                    NeedItem.transform.Find((q + 1).ToString()).gameObject.GetComponent<UIButton>().onClick.Clear();
                    NeedItem.transform.Find((q + 1).ToString()).gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(this.CheckAndAddComp<UIItemCtrl>(NeedItem.transform.Find((q + 1).ToString()).gameObject, true, null).BtnOnClick));
                    q++;
                }
                // Same placement as above for the second class-specific item, using SecondItemNum
                // as its count.
                if (DataInstance<Tab_CommonItem>.Instance.GetDataById(BaseInfo.SecondMenPaiItemIdList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1]) != null)
                {
                    NeedItem.transform.Find((q + 1).ToString()).gameObject.SetActive(true);
                    var item = new Games.Item.CItem();
                    item.ItemId = BaseInfo.SecondMenPaiItemIdList[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 - 1];
                    item.ItemCount = BaseInfo.SecondItemNum;
                    this.CheckAndAddComp<UIItemCtrl>(NeedItem.transform.Find((q + 1).ToString()).gameObject, true, null).ChangeItem(item);
                    this.CheckAndAddComp<UIItemCtrl>(NeedItem.transform.Find((q + 1).ToString()).gameObject, true, null).m_ShowGetPath = false;
                    NeedItem.transform.Find((q + 1).ToString()).gameObject.GetComponent<UIButton>().onClick.Clear();
                    NeedItem.transform.Find((q + 1).ToString()).gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(this.CheckAndAddComp<UIItemCtrl>(NeedItem.transform.Find((q + 1).ToString()).gameObject, true, null).BtnOnClick));
                    q++;
                }
                //！ 婚礼次数
                if (BaseInfo.HaveHunLi)
                {
                    // The wedding-count text is one of two dictionary strings, chosen by
                    // HaveHunLi.
                    m_TagList.transform.Find(BaseInfo.ID + "/HunLiTimes").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669102}");
                }
                else
                {
                    m_TagList.transform.Find(BaseInfo.ID + "/HunLiTimes").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669103}");
                }
                //！ 金钱
                if (BaseInfo.GoldType == 21)
                {
                    // GoldType 21 selects sprite gold_015; any other value selects gold_003.
                    m_TagList.transform.Find(BaseInfo.ID + "/MoneySprite").GetComponent<UISprite>().spriteName = "gold_015";
                }
                else
                {
                    m_TagList.transform.Find(BaseInfo.ID + "/MoneySprite").GetComponent<UISprite>().spriteName = "gold_003";
                }
                // The cost is shown as the raw GoldNum value.
                m_TagList.transform.Find(BaseInfo.ID + "/MoneyNum").GetComponent<UILabel>().text = BaseInfo.GoldNum.ToString();

            }
        }
    }

    private void InitMyInfo()
    {
        // Returns early when no character-model row exists for the player's MenPai / 10. In that
        // case the names, icons and OtherGuid keep their earlier values.
        if(DataInstance<Tab_CharModel>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10) == null) {
			return;
		}
		
		m_MySprite.spriteName = Icons[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10];
		m_MyName.text = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleName;
		m_OtherName.text = "";
		m_OtherSprite.spriteName = "";
		OtherGuid = -1;
    }

    /// <summary>
    /// Only turns a marker on. OnClickMarryTag hides the previous marker before changing
    /// Marry_Type.
    /// </summary>
    private void UpdateMarryTypeList()
    {
        m_TagList.transform.Find(Marry_Type + "/True").gameObject.SetActive(true);
    }

    private void InitFriendList()
    {
        // Group 0 of FriendGroup supplies the guids to list. The grid is emptied first so that
        // reopening does not duplicate entries.
        List<long> FriendList = GameManager.gameManager.FriendManager.FriendGroup[0];
        NGUITools.DestroyChildren(m_Grid.transform);
        for (int i = 0; i < FriendList.Count; i++)
        {
            FriendUnit f = GameManager.gameManager.FriendManager.FriendDict[FriendList[i]];
            if (f == null) continue;
            Tab_RoleBaseAttr MenPai = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(f.Menpai / 10);
            Tab_RoleBaseAttr MyMenPai = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10);
            // A friend is listed only when their level is 258 or more, they are online, they are
            // not in group 5, both role rows exist and the two sexes differ.
            if (f.Level >= 258 && f.IsOnline && f.Group != 5 && MenPai != null && MyMenPai != null && MenPai.Sex != MyMenPai.Sex)
            {
                GameObject g = NGUITools.AddChild(m_Grid.gameObject, m_FriendTag, true);
                // Each clone is named by the friend's guid so that OnClickFriendTag can parse it
                // back with long.Parse.
                g.name = FriendList[i].ToString();
                g.SetActive(true);
                g.GetComponent<UILabel>().text = f.Name;
                //！ 点击事件
                UIEventListener.Get(g).onClick = OnClickFriendTag;
            }
        }
        // Lays out the newly added children in the grid.
        m_Grid.Reposition();
    }

    public void OnClickFriendTag(GameObject m_Go)
    {
        // The clicked entry's name is the guid written by InitFriendList; long.Parse would throw
        // on any non-numeric name.
        FriendUnit f = GameManager.gameManager.FriendManager.FriendDict[long.Parse(m_Go.name)];
        if (f == null) return;
        m_OtherName.text = f.Name;
		// The name label is set before this check. So when the friend's MenPai / 10 has no
		// character-model row, the label changes while OtherGuid and the open popup stay as they
		// were.
		if(DataInstance<Tab_CharModel>.Instance.GetDataById(f.Menpai / 10) == null) {
			return;
		}
		m_OtherSprite.spriteName = Icons[f.Menpai / 10];
        OtherGuid = f.Guid;
        m_FriendList.SetActive(false);
    }

    public void OnClickMarryTag(GameObject m_Go)
    {
        // The handler is bound to the "Bg" child, and its parent's name holds the type.
        m_Go = m_Go.transform.parent.gameObject;
        m_TagList.transform.Find(Marry_Type + "/True").gameObject.SetActive(false);
        Marry_Type = int.Parse(m_Go.name);
        // Out-of-range names fall back to type 1, so a parent named "4" selects 1. int.Parse
        // throws on a non-numeric name.
        if (Marry_Type > 3 || Marry_Type < 1)
        {
            Marry_Type = 1;
        }
        UpdateMarryTypeList();
    }

    public void OnClickBtn(GameObject m_Go)
    {
        // Sending is refused with a tip when the player already has a partner (PartnerGuid above
        // 0) or when no friend is chosen.
        if (GameManager.gameManager.PlayerDataPool.PartnerGuid > 0)
        {
            MessageTipManager.ShowTips(34532);
            return;
        }
        if (OtherGuid == -1)
        {
            MessageTipManager.ShowTips(34578);
            return;
        }
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_MyMarry_Ask msg = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_MyMarry_Ask();
        msg.MarryType = Marry_Type;
        msg.OtherGuid = OtherGuid;
        NetworkSystem.Instance.SendMessage(msg);
    }

    public void OnClickFriend(GameObject m_Go)
    {
        m_FriendList.SetActive(!m_FriendList.activeSelf);
    }

    public void OnClickCloseFriend(GameObject m_Go)
    {
        m_FriendList.SetActive(false);
    }

    public void OnClickCloseUI(GameObject m_go)
    {
        UIManager.CloseUI(389, true, false, null);
    }

    public void OnClickHelp(GameObject m_Go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // Literal "\n" sequences in the dictionary text are turned into real line breaks before
        // the help box shows it.
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{34540}").Replace("\\n", "\n"), StrDictionary.GetClientDictionaryString("#{34539}"), NGUIText.Alignment.Left);
    }
}
