/*
 * Runs the flower-giving form: the player picks a target, a flower type and a count, then sends a
 * CG_SendFlower_Ask. Awake seeds the defaults, binds widgets in InitFlowerUI, wires the buttons in
 * InitClick, and then calls Start to build the type list. State shared across handlers: itemId
 * (chosen flower), m_PlyaerId (target, 0 = none), FlowerCount and isAnonymous. The name picker
 * lists yourself plus online friends. The type picker maps a clicked name to an id through
 * m_ItemId. SendAgain lets the parent preset the target and type.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;

// 鲜花系统
public class FlowerUI : ComponentBase
{
    private UILabel m_Count;
    private UILabel m_Type;
    private UILabel m_FlowerType;
    private UILabel m_PlayerName;
    private UILabel m_Tips;
    private UILabel m_ItemCount;

    private GameObject m_AnonymousBtn;
    private GameObject m_Item;
    private GameObject m_Target;
    private GameObject m_NameScroll;

    private GameObject m_TypeScroll;
    private GameObject m_ItemTarget;
    private KeyBoardUI m_KeyBoard;
    private UIGrid m_Grid;
    private UIGrid m_ItemGrid;

    /// <summary>
    /// The amount to send. OnClickGiveBtn rereads it from m_Count's text, so whatever the label
    /// shows at send time wins.
    /// </summary>
    private int FlowerCount;
    private Shark.Tab_CommonItem vItem;
    private bool isAnonymous; //是否匿名
    /// <summary>
    /// The target player's id. 0 means none is chosen, and OnClickGiveBtn rejects that.
    /// </summary>
    private long m_PlyaerId;
    private int itemId;
    private int m_MaxNum;
    private int m_MinNum;
    /// <summary>
    /// Maps a flower display name to its item id. AddFlower fills it and OnClickItemTag reads it;
    /// it is keyed by name because each list entry's object name is the item name.
    /// </summary>
    Dictionary<string, int> m_ItemId;
    GameObject mKeyBoard;
    AttributeList m_UIList;
    UIItemCtrl ItemCtrl;
    public override void Awake()
    {
        // Set before InitFlowerUI because that method writes FlowerCount into m_Count.
        FlowerCount = 1;
        m_PlyaerId = 0;
        // These bounds are passed to the keyboard in OnClickKeyBoardBtn.
        m_MaxNum = 9999;
        m_MinNum = 0;
        // InitFlowerUI must come first: it assigns m_UIList, which InitClick reads, and creates
        // m_ItemId, which AddFlower fills.
        InitFlowerUI();
        InitClick();
        Start();
    }
    void Start()
    {
        // Adds two consecutive item ids starting at 103050001: first 103050001, then 103050002.
        AddFlower(2); //先院子两个
    }
    public override void Dispose()
    {
        base.Dispose();
        for (int i = 0; i < 12; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_UIList.m_lstUIButton[i]);
        }
        // The icon button's handler was added separately in InitFlowerUI, so it is removed here.
        ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(this.m_Item.GetComponent<UIButton>());
        m_Count = null;
        m_Type = null;
        m_FlowerType = null;
        m_PlayerName = null;
        m_Tips = null;
        m_ItemCount = null;
        m_AnonymousBtn = null;
        m_Item = null;
        m_Target = null;
        m_NameScroll = null;
        m_TypeScroll = null;
        m_ItemTarget = null;
        m_KeyBoard = null;
        m_Grid = null;
        m_ItemGrid = null;
        vItem = null;
        m_ItemId = null;
        mKeyBoard = null;
        m_UIList = null;
        ItemCtrl = null;
    }
    //初始化事件监听
    private void InitClick()
    {
        // Buttons 1 and 2 both toggle the name picker, 4 and 5 both toggle the type picker, and 3
        // and 6 both close the two pickers.
        this.m_UIList.m_lstUIButton[0].onClick.Add(new EventDelegate(this.OnClickCloseButton));
        this.m_UIList.m_lstUIButton[1].onClick.Add(new EventDelegate(this.OnClickNameBtn));
        this.m_UIList.m_lstUIButton[2].onClick.Add(new EventDelegate(this.OnClickNameBtn));
        this.m_UIList.m_lstUIButton[3].onClick.Add(new EventDelegate(this.OnClickClose));
        this.m_UIList.m_lstUIButton[4].onClick.Add(new EventDelegate(this.OnClickTypeBtn));
        this.m_UIList.m_lstUIButton[5].onClick.Add(new EventDelegate(this.OnClickTypeBtn));
        this.m_UIList.m_lstUIButton[6].onClick.Add(new EventDelegate(this.OnClickClose));
        this.m_UIList.m_lstUIButton[7].onClick.Add(new EventDelegate(this.OnClickKeyBoardBtn));
        this.m_UIList.m_lstUIButton[8].onClick.Add(new EventDelegate(this.OnClickAddCount));
        this.m_UIList.m_lstUIButton[9].onClick.Add(new EventDelegate(this.OnClickDelCount));
        this.m_UIList.m_lstUIButton[10].onClick.Add(new EventDelegate(this.OnClickAnonymousBtn));
        this.m_UIList.m_lstUIButton[11].onClick.Add(new EventDelegate(this.OnClickHelpBtn));
        this.m_UIList.m_lstUIButton[12].onClick.Add(new EventDelegate(this.OnClickGiveBtn));
    }

    private void InitFlowerUI()
    {
        //初始化构件
        m_UIList = rootTransform.GetComponent<AttributeList>();
        this.m_Count = this.m_UIList.m_lstLabel[0];
        this.m_Type = this.m_UIList.m_lstLabel[1];
        this.m_FlowerType = this.m_UIList.m_lstLabel[2];
        this.m_PlayerName = this.m_UIList.m_lstLabel[3];
        this.m_Tips = this.m_UIList.m_lstLabel[4];
        this.m_ItemCount = this.m_UIList.m_lstLabel[5];
        this.m_AnonymousBtn = this.m_UIList.m_lstGameObj[0];//匿名转赠按钮
        this.m_Item = this.m_UIList.m_lstGameObj[1];//鲜花item
        // RefresTypeview reuses this UIItemCtrl to redraw the icon whenever the type changes.
        this.ItemCtrl = this.CheckAndAddComp<UIItemCtrl>(m_Item, true);
        this.ItemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(this.ItemCtrl.BtnOnClick));
        this.ItemCtrl.SetQualityEffect(m_UIList.m_lstGameObj[9]);
        this.m_Target = this.m_UIList.m_lstGameObj[2];//赠送对象的模板
        this.m_NameScroll = this.m_UIList.m_lstGameObj[3];//赠送对象的选框
        this.m_TypeScroll = this.m_UIList.m_lstGameObj[4];//赠送鲜花类型的选框
        this.m_ItemTarget = this.m_UIList.m_lstGameObj[5];//鲜花tyoe的模板
        this.m_KeyBoard = this.CheckAndAddComp<KeyBoardUI>(m_UIList.m_lstGameObj[6], true);//键盘
        this.m_Grid = this.m_UIList.m_lstGameObj[7].GetComponent<UIGrid>();
        this.m_ItemGrid = this.m_UIList.m_lstGameObj[8].GetComponent<UIGrid>();
        // This default id is the same one used for the labels below and as AddFlower's first id,
        // so the initial display is consistent.
        this.itemId = 103050001;//默认鲜花为玫瑰

        //初始化面板界面
        this.m_PlayerName.text = StrDictionary.GetClientDictionaryString("#{1669000}");
        this.m_Count.text = FlowerCount.ToString();
        this.m_FlowerType.text = Tab_CommonItem.Instance.GetDataById(103050001).Name;
        this.m_Type.text = Tab_CommonItem.Instance.GetDataById(103050001).Name;
        // The anonymous flag mirrors whether the toggle object is active, and OnClickAnonymousBtn
        // keeps the two in step.
        this.isAnonymous = m_AnonymousBtn.activeSelf;
        this.vItem = Tab_CommonItem.Instance.GetDataById(itemId);
        this.m_Tips.text = StrDictionary.GetClientDictionaryString("#{34556}", vItem.UseParam);
        // Created before Start runs AddFlower, which adds to it.
        this.m_ItemId = new Dictionary<string, int>();
        this.RefresTypeview();
    }
    /// <summary>
    /// Inverts the object's own active flag. Used for both pickers and for the anonymous toggle.
    /// </summary>
    private void SetActive(GameObject go)
    {
        if (go.activeSelf)
        {
            go.SetActive(false);
        }
        else
            go.SetActive(true);
    }
    //私人频道的赠送List
    private void AddFlower(int count)
    {
        Shark.Tab_CommonItem item;
        // Ids are taken consecutively: with count 2 the loop looks up 103050001, then 103050002.
        // Each entry is named and labelled with the item name.
        int id = 103050001;
        for (int i = 0; i < count; i++)
        {
            item = Tab_CommonItem.Instance.GetDataById(id);
            GameObject go = NGUITools.AddChild(this.m_ItemGrid.gameObject, this.m_ItemTarget);
            go.name = item.Name;
            go.SetActive(true);
            go.GetComponent<UILabel>().text = item.Name;
            UIEventListener.Get(go).onClick = this.OnClickItemTag;
            id++;
            // Dictionary.Add throws ArgumentException on a name that is already present, so item
            // names must be distinct and the list is built once per instance.
            this.m_ItemId.Add(item.Name, item.Id);
        }

        this.m_ItemGrid.Reposition();
    }

    //刷新好友列表
    private void RefreshNameview()
    {
        List<long> friend = GameManager.gameManager.FriendManager.FriendGroup[0];

        // Clears the old entries so that reopening the picker rebuilds the list instead of
        // appending to it.
        NGUITools.DestroyChildren(this.m_Grid.transform);
        GameObject go = NGUITools.AddChild(this.m_Grid.gameObject, this.m_Target);
        // Your own entry always comes first. OnClickFriendTag recognises it by its label text, not
        // by this object name.
        go.name = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleBaseID.ToString();
        go.SetActive(true);
        go.GetComponent<UILabel>().text = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName;
#pragma warning disable
        UIEventListener.Get(go).onClick = this.OnClickFriendTag;
#pragma warning restore
        for (int i = 0, g = friend.Count; i < g; i++)
        {
            FriendUnit unit = GameManager.gameManager.FriendManager.FriendDict[friend[i]];
            // Only online friends are listed. Each entry's object name is the friend id as text,
            // which OnClickFriendTag parses back.
            if (unit != null && unit.IsOnline)
            {
                GameObject item = NGUITools.AddChild(this.m_Grid.gameObject, this.m_Target);
                item.name = friend[i].ToString();
                item.SetActive(true);
                item.GetComponent<UILabel>().text = unit.Name;
#pragma warning disable
                UIEventListener.Get(item).onClick = this.OnClickFriendTag;
#pragma warning restore
            }
        }
        this.m_Grid.Reposition();

    }

    //点击赠送函数
    public void OnClickGiveBtn()
    {
        // The count comes from the label text, not the field. int.Parse throws if the text is not
        // a number.
        FlowerCount = int.Parse(m_Count.text);
        // Checks run in order: no target shows a tip, a count of zero or less returns silently,
        // and an offline friend shows a tip.
        if (this.m_PlyaerId == 0)
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{34585}")); return;
        }
        if (FlowerCount <= 0)
        {
            return;
        }
        // Sending to yourself skips the online check. JudgeOnline also lets through ids that are
        // not in the friend dictionary.
        if (m_PlyaerId != Singleton<ObjManager>.Instance.MainPlayer.GUID && !JudgeOnline())
        {
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{34564}")); return;
        }
        //添加下扣除背包逻辑
        Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_SendFlower_Ask askMessage = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_SendFlower_Ask();
        askMessage.FlowerCount = FlowerCount;
        askMessage.isAnonymous = this.isAnonymous;
        askMessage.MainPlayerName = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName;
        askMessage.OtherPlayerId = m_PlyaerId;
        // The target name comes from the label, which InitName and OnClickFriendTag set together
        // with m_PlyaerId.
        askMessage.OtherPlayerName = this.m_PlayerName.text;
        askMessage.FlowerId = this.itemId;
        NetworkSystem.Instance.SendMessage(askMessage);
        // The shown stock is lowered locally right after sending: with 10 held and 3 sent, the
        // label shows 7. A negative result leaves the label unchanged.
        int count = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(itemId) - FlowerCount;
        if (count >= 0)
        {
            this.m_ItemCount.text = count.ToString();
        }
    }

    //点击帮助函数
    public void OnClickHelpBtn()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        HelpTipsUI.OpenWaitBox(StrDictionary.GetClientDictionaryString("#{34558}"), StrDictionary.GetClientDictionaryString("#{34557}"), NGUIText.Alignment.Left);
    }

    //点击匿名函数
    public void OnClickAnonymousBtn()
    {
        // The toggle is flipped first and the flag is then read from its new state, so the two
        // cannot disagree.
        SetActive(m_AnonymousBtn);
        if (m_AnonymousBtn.activeSelf)
        {
            this.isAnonymous = true;
        }
        else
        {
            this.isAnonymous = false;
        }
    }

    //点击玩家选框
    public void OnClickNameBtn()
    {
        // The list is rebuilt on every click, so online status is current, before the picker's
        // visibility is toggled.
        this.RefreshNameview();
        SetActive(this.m_NameScroll);
    }

    //点击类型选框
    public void OnClickTypeBtn()
    {
        SetActive(this.m_TypeScroll);
    }

    //选择赠送对象
    public void OnClickFriendTag(GameObject go)
    {
        // Your own entry is matched by comparing its label with your role name, and it takes the
        // main player's GUID.
        if (go.GetComponent<UILabel>().text.Equals(Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName))
        {
            this.m_PlyaerId = Singleton<ObjManager>.Instance.MainPlayer.GUID;
            this.m_PlayerName.text = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName;
        }
        else
        {
            // Other entries carry the friend id in the object name, as set by RefreshNameview.
            FriendUnit firendUnit = GameManager.gameManager.FriendManager.FriendDict[long.Parse(go.name)];
            if (firendUnit == null)
            {
                // A null entry leaves the selection unchanged and the picker open.
                return;
            }

            this.m_PlayerName.text = firendUnit.Name;
            this.m_PlyaerId = firendUnit.Guid;
        }
        this.m_NameScroll.SetActive(false);
    }

    //选择赠送类型
    public void OnClickItemTag(GameObject go)
    {
        this.m_FlowerType.text = go.name;
        // An unknown name leaves itemId unchanged, but m_FlowerType still shows the clicked name.
        if (m_ItemId.ContainsKey(go.name))
        {
            this.itemId = (int)this.m_ItemId[go.name];
        }
        this.RefresTypeview();
        this.m_TypeScroll.SetActive(false);
    }

    //关闭赠送名字类型的选框
    public void OnClickClose()
    {
        this.m_NameScroll.SetActive(false);
        this.m_TypeScroll.SetActive(false);
    }

    //刷新显示类型
    private void RefresTypeview()
    {
        // Copies the chosen name into m_Type, then redraws the icon, stock count and tip for
        // itemId. Callers must set itemId and m_FlowerType first.
        this.m_Type.text = this.m_FlowerType.text;

        #region 需求
        // A new CItem carrying only the id is passed to ChangeItem to redraw the icon.
        Games.Item.CItem item = new Games.Item.CItem();
        item.ItemId = itemId;
        this.CheckAndAddComp<UIItemCtrl>(m_Item, true).ChangeItem(item);
        #endregion

        vItem = Tab_CommonItem.Instance.GetDataById(itemId);
        this.m_ItemCount.text = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(itemId).ToString();
        this.m_Tips.text = StrDictionary.GetClientDictionaryString("#{34556}", vItem.UseParam);
    }
    //初始化赠送姓名
    public void InitName(string name, long playerid)
    {
        this.m_PlayerName.text = name;
        this.m_PlyaerId = playerid;
    }
    //初始化赠送类型
    public void InitType(int ItemId)
    {
        vItem = Tab_CommonItem.Instance.GetDataById(ItemId);
        this.itemId = ItemId;
        m_Type.text = vItem.Name;
        m_FlowerType.text = vItem.Name;
        RefresTypeview();
    }
    //初始化赠送对象和类型
    public void SendAgain(string name, long playerid, int itemid)
    {
        // A null name becomes the same placeholder shown at startup. playerid is used as given, so
        // 0 still means no target.
        if (name == null)
            name = StrDictionary.GetClientDictionaryString("#{1669000}");
        this.InitName(name, playerid);
        this.InitType(itemid);
    }

    //点击键盘
    public void OnClickKeyBoardBtn()
    {
        // Opens the keyboard only when it is closed, and passes the bounds 9999 and 0 set in
        // Awake.
        if (!m_KeyBoard.rootObj.activeSelf)
        {
            m_KeyBoard.rootObj.SetActive(true);
            m_KeyBoard.SetMaxMinNum(this.m_MaxNum, this.m_MinNum);
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        }
    }
    #region 加减按钮
    /// <summary>
    /// Counts up to the backpack stock, then wraps to 1: with 3 held, 1→2→3→1. If the count is
    /// above the stock, neither branch runs and the count stays unchanged.
    /// </summary>
    public void OnClickAddCount()
    {
        if (FlowerCount < GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(itemId))
        {
            this.FlowerCount++;
            this.m_Count.text = FlowerCount.ToString();
        }
        else if (FlowerCount == GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(itemId))
        {
            this.FlowerCount = 1;
            this.m_Count.text = FlowerCount.ToString();
        }
    }

    /// <summary>
    /// Counts down and wraps from 1 to the full stock: with 3 held, 3→2→1→3. With 0 held, 1 drops
    /// to 0 and is then reloaded as 0.
    /// </summary>
    public void OnClickDelCount()
    {
        if (FlowerCount > 0)
        {
            this.FlowerCount--;
        }
        if (FlowerCount == 0)
        {
            this.FlowerCount = GameManager.gameManager.PlayerDataPool.BackPack.GetItemCountByDataId(itemId);
        }
        this.m_Count.text = FlowerCount.ToString();
    }
    #endregion
    //判断对方是否在线
    private bool JudgeOnline()
    {
        if (!GameManager.gameManager.FriendManager.FriendDict.ContainsKey(m_PlyaerId))
        {
            return true;
        }
        FriendUnit friend = GameManager.gameManager.FriendManager.FriendDict[m_PlyaerId];
        if (friend != null && friend.IsOnline)
        {
            return true;
        }
        else
            return false;

    }
    //点击界面的x按钮
    public void OnClickCloseButton()
    {
        UIManager.CloseUI(399);
    }
}
