/*
 * Drives a set of NGUI panels around the player's partner relationship: a main menu, an intro
 * panel, a divorce dialog, a procedure page, an anniversary item list and a partner view that
 * renders both characters, plus a MarryManager that opens confirm boxes and sends reply messages.
 * Each panel takes its widgets from the AttributeList of its root object by fixed index, binds
 * click handlers, and reads partner state from GameManager.gameManager.PlayerDataPool, where
 * PartnerGuid <= 0 means no partner. Panels open and close each other through UIManager. They
 * share the ET_ChangePlayerInfo event: the procedure and anniversary panels fire it with true on
 * closing, and MarryFriendUI listens to re-show its character views.
 */
using System.Collections.Generic;
using System;
using Games.GlobeDefine;
using Games.Item;
using Games.FakeObject;
using Shark;
using UnityEngine;

/// <summary>
/// Shows the player's portrait icon and the partner's side by side. The OK button opens UI 392 and
/// closes this panel.
/// </summary>
public class DiJieYinYuan : ComponentBase
{
    public override void Awake()
    {
        // m_lstGameObj is read by fixed position: 0–1 sprites, 2–4 labels, then close, cancel and
        // OK buttons at 5–7. A shorter list throws here.
        AttributeList tAtrList = GetAttrList();
        List<GameObject> tListGob = tAtrList.m_lstGameObj;

        // 获取组件
        this.m_Sprite_1 = tListGob[0].GetComponent<UISprite>();
        this.m_Sprite_2 = tListGob[1].GetComponent<UISprite>();
        this.m_Label_1 = tListGob[2].GetComponent<UILabel>();
        this.m_Label_2 = tListGob[3].GetComponent<UILabel>();
        this.m_Label_3 = tListGob[4].GetComponent<UILabel>();
        this.m_CloseBtn = tListGob[5];
        this.m_CancelBtn = tListGob[6];
        this.m_OkBtn = tListGob[7];

        // 绑定方法
        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
        UIEventListener.Get(m_CancelBtn).onClick = OnClickClose;
        UIEventListener.Get(m_OkBtn).onClick = OnClickBtn;
        // Called once directly so the panel fills on first creation. Later activations arrive
        // through the event, and both handlers ignore names other than this panel's root.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UISetActiveTrue, this.HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UISetActiveFalse, this.HandleOnDisable);
    }

    /// <summary>
    /// Rebuilds the labels and icons each time this panel's root is activated.
    /// </summary>
    public void HandleOnEnable(string vStr)
    {
        if (!this.IsEqualObjName(vStr))
        {
            return;
        }
        InitPanel();
    }

    public void HandleOnDisable(string vStr)
    {
        if (!this.IsEqualObjName(vStr))
        {
            return;
        }
    }

    /// <summary>
    /// Unregisters the same delegate instances that Awake registered, so the event manager drops no
    /// other listeners.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UISetActiveTrue, this.HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UISetActiveFalse, this.HandleOnDisable);
    }

    public UISprite m_Sprite_1;
    public UISprite m_Sprite_2;
    public UILabel m_Label_1;
    public UILabel m_Label_2;
    public UILabel m_Label_3;
    public GameObject m_CloseBtn;
    public GameObject m_CancelBtn;
    public GameObject m_OkBtn;

    /// <summary>
    /// Indexed by MenPai / 10. Entry 0 is an empty name, and with five entries the index must be 0
    /// to 4.
    /// </summary>
    string[] Icons = { "", "touxing-icon-02", "touxing-icon-04", "touxing-icon-01", "touxing-icon-05" };
    private void InitPanel()
    {
        InitLabelInfo();
        
        // Row id is MenPai / 10; for example, MenPai 23 gives row 2. With no row the panel closes
        // before touching either sprite.
        Tab_RoleBaseAttr tRoleInfo = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10);
        if (tRoleInfo == null)
        {
            OnClickClose(null);
            return;
        }

        // The Sex 0 role always goes on sprite 1 and the other role on sprite 2, so the layout
        // does not depend on which of the two opens it.
        if (tRoleInfo.Sex == 0)
        {
            m_Sprite_1.spriteName = Icons[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10];
            // GetParnetMenPai rounds the partner's MenPai down to a multiple of ten, so dividing
            // by ten again gives the icon index: 47 becomes 40, then index 4.
            var tSex = GameManager.gameManager.MarryManager.GetParnetMenPai();
            if (tSex != -1)
            {
                m_Sprite_2.spriteName = Icons[tSex / 10];
            }
        }
        else
        {
            m_Sprite_2.spriteName = Icons[GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10];
            var tSex1 = GameManager.gameManager.MarryManager.GetParnetMenPai();
            if (tSex1 != -1)
            {
                m_Sprite_1.spriteName = Icons[tSex1 / 10];
            }
        }
    }

    private void InitLabelInfo()
    {
        m_Label_1.text = StrDictionary.GetClientDictionaryString("#{34545}");
        m_Label_2.text = StrDictionary.GetClientDictionaryString("#{34546}");
        m_Label_3.text = StrDictionary.GetClientDictionaryString("#{34547}");
    }

    #region 事件

    public void OnClickClose(GameObject m_Go)
    {
        UIManager.CloseUI(UIInfo.DiJieYinYuanPanel);
    }

    /// <summary>
    /// The next UI is shown before this one closes.
    /// </summary>
    public void OnClickBtn(GameObject m_Go)
    {
        UIManager.ShowUI(392);
        
        OnClickClose(null);
    }
    #endregion
}
/// <summary>
/// Menu panel with three actions, each of which closes this panel before opening the next.
/// </summary>
public class HongNiangPanel : ComponentBase
{
    /// <summary>
    /// Order in m_lstGameObj: label, three action buttons, then the close button.
    /// </summary>
    public override void Awake()
    {
        AttributeList tAtrList = GetAttrList();
        List<GameObject> tListGob = tAtrList.m_lstGameObj;

        // 获取组件

        m_Label = tListGob[0].GetComponent<UILabel>();
        m_Btn_1 = tListGob[1];
        m_Btn_2 = tListGob[2];
        m_Btn_3 = tListGob[3];
        m_CloseBtn = tListGob[4];

        UIEventListener.Get(m_Btn_1).onClick = OnClickBtn_1;
        UIEventListener.Get(m_Btn_2).onClick = OnClickBtn_2;
        UIEventListener.Get(m_Btn_3).onClick = OnClickBtn_3;
        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;

        m_Label.text = StrDictionary.GetClientDictionaryString("#{34549}");
    }

    public UILabel m_Label;
    public GameObject m_Btn_1; // 提亲
    public GameObject m_Btn_2; // 预约婚礼
    public GameObject m_Btn_3;
    public GameObject m_CloseBtn;

    /// <summary>
    /// Closes the panel registered as UIInfo.YuLaoPanel, which is the id this component's own panel
    /// is expected to have.
    /// </summary>
    public void OnClickClose(GameObject m_Go)
    {
        UIManager.CloseUI(UIInfo.YuLaoPanel);
    }

    public void OnClickBtn_1(GameObject m_Go)
    {
        OnClickClose(null);
        UIManager.ShowUI(UIInfo.MarryMainUI);
    }
    public void OnClickBtn_2(GameObject m_Go)
    {
        OnClickClose(null);
        ShopHelper.OpenShopBuyItemById(103050002);
    }
    /// <summary>
    /// Needs a partner. Without one it shows a tip and this panel stays open.
    /// </summary>
    public void OnClickBtn_3(GameObject m_Go)
    {
        if (GameManager.gameManager.PlayerDataPool.PartnerGuid <= 0)
        {
            MessageTipManager.ShowTips(34519);
            return;
        }
        OnClickClose(null);
        UIManager.ShowUI(UIInfo.JieChuGuanXiPanel);
    }
}
/// <summary>
/// Divorce dialog with two options, selected through nType. Option 1 asks the server through
/// CG_RequestDivorce_Ask; option 2 asks for confirmation and then sends CG_ForceDivorce_Ask.
/// </summary>
public class JieChuGuanXi : ComponentBase
{
    public override void Awake()
    {
        AttributeList tAtrList = GetAttrList();
        List<GameObject> tListGob = tAtrList.m_lstGameObj;

        // 获取组件
        this.m_Label_1 = tListGob[0].GetComponent<UILabel>();
        this.m_Label_2 = tListGob[1].GetComponent<UILabel>();
        this.m_Label_3 = tListGob[2].GetComponent<UILabel>();
        m_True_1 = tListGob[3];
        m_True_2 = tListGob[4];
        m_CloseBtn = tListGob[5];
        m_OkBtn = tListGob[6];

        // 绑定方法
        UIEventListener.Get(m_True_1.transform.parent.gameObject).onClick = OnClick_True_1;
        UIEventListener.Get(m_True_2.transform.parent.gameObject).onClick = OnClickTrue_2;
        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
        UIEventListener.Get(m_OkBtn).onClick = OnClickBtn;

        InitPanel();
    }

    private void InitPanel()
    { 
        InitLabelInfo();       
    }

    private void InitLabelInfo()
    {
        m_Label_1.text = StrDictionary.GetClientDictionaryString("#{34550}");
        // 100 is passed as the format argument of this string, the same value used in the confirm
        // box text.
        m_Label_2.text = StrDictionary.GetClientDictionaryString("#{34551}", 100);
        m_Label_3.text = StrDictionary.GetClientDictionaryString("#{34552}");
    }

    /// <summary>
    /// Selected option, 1 or 2, starting at 1. Awake does not set the ticks, so their first
    /// visibility comes from the prefab.
    /// </summary>
    int nType = 1;

    public UILabel m_Label_1;
    public UILabel m_Label_2;
    public UILabel m_Label_3;
    public GameObject m_True_1;
    public GameObject m_True_2;
    public GameObject m_CloseBtn;
    public GameObject m_OkBtn;

    #region 事件

    public void OnClickClose(GameObject m_Go)
    {
        UIManager.CloseUI(UIInfo.JieChuGuanXiPanel);
    }

    public void OnClickBtn(GameObject m_Go)
    {
        if (nType == 1)
        {
            // Cooldown of 60 * 1000 server-time units from the last request. With DivorceCD
            // 1,000,000, a click at 1,050,000 gives 50,000 and is blocked; at 1,060,001 it passes.
            // DivorceCD is stamped before sending, so a second click is refused even before any
            // reply.
            if (ServerTimeHelper.CurServerTime - GameManager.gameManager.PlayerDataPool.DivorceCD <= 60 * 1000)
            {
                MessageTipManager.ShowTips(34606);
                return;
            }
            GameManager.gameManager.PlayerDataPool.DivorceCD = ServerTimeHelper.CurServerTime;
            GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestDivorce_Ask tInfo = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestDivorce_Ask();
            NetworkSystem.Instance.SendMessage(tInfo);
        }
        else
        {
            // Option 2 needs a partner. OK in the box calls OK below, and Cancel does nothing.
            if (GameManager.gameManager.PlayerDataPool.PartnerGuid > 0)
            {


                MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{34524}", new object[] { 100 }), null,
                    new MessageBoxLogic.OnOKClickParam(OK), new MessageBoxLogic.OnCancelClickParam(Cancel), null, null,
                            NGUIText.Alignment.Left, -1, -1,
                            StrDictionary.GetClientDictionaryString("#{1669104}"),
                            StrDictionary.GetClientDictionaryString("#{1669105}"));
            }
            else
            {
                MessageTipManager.ShowTips(34519);
                return;
            }
        }
    }

    /// <summary>
    /// Does nothing if this option is already selected; otherwise it swaps the ticks and stores the
    /// choice.
    /// </summary>
    public void OnClick_True_1(GameObject m_Go)
    {
        if (nType == 1)
        {
            return;
        }
        m_True_1.SetActive(true);
        m_True_2.SetActive(false);
        nType = 1;
    }

    public void OnClickTrue_2(GameObject m_Go)
    {
        if (nType == 2)
        {
            return;
        }
        m_True_1.SetActive(false);
        m_True_2.SetActive(true);
        nType = 2;
    }

    void Cancel(object param)
    {

    }

    /// <summary>
    /// Sends the request only after the player confirms in the box opened by OnClickBtn.
    /// </summary>
    void OK(object param)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_ForceDivorce_Ask tInfo = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_ForceDivorce_Ask();
        NetworkSystem.Instance.SendMessage(tInfo);
    }
    #endregion
}
/// <summary>
/// Static page of four dictionary texts with a close button.
/// </summary>
public class JieHunLiuCheng : ComponentBase
{
    public override void Awake()
    {
        // Fixed at four, so m_lstLabel must hold at least four labels. m_lstGameObj supplies only
        // the close button.
        Label = new UILabel[4];
        AttributeList tAtrList = GetAttrList();
        List<GameObject> tListGob = tAtrList.m_lstGameObj;
        m_CloseBtn = tListGob[0];

        List<UILabel> tListLabel = tAtrList.m_lstLabel;
        Label[0] = tListLabel[0];
        Label[1] = tListLabel[1];
        Label[2] = tListLabel[2];
        Label[3] = tListLabel[3];

        // 绑定方法
        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;

        Start();
    }

    public void Start()
    {
        for (int i = 0; i < 4; i++)
        {
            // Keys run from 34586 to 34589; for i = 2 the key is "#{34588}".
            Label[i].text = StrDictionary.GetClientDictionaryString("#{" + (34586 + i).ToString() + "}");
        }
    }

    public GameObject m_CloseBtn;

    public UILabel[] Label;

    #region 事件

    /// <summary>
    /// Firing ET_ChangePlayerInfo with true after closing lets MarryFriendUI's ClosePlayer show its
    /// character texture and model again.
    /// </summary>
    public void OnClickClose(GameObject m_go)
    {
        UIManager.CloseUI(UIInfo.JieHunLiuChegnPanel);

        CEventManager.Instance.FireEvent(EEventType.ET_ChangePlayerInfo, true);
    }

    #endregion
}
/// <summary>
/// Plain holder reached through GameManager.gameManager.MarryManager. It stores appearance values
/// and turns server prompts into confirm boxes whose buttons send replies.
/// </summary>
public class MarryManager
{
    /// <summary>
    /// These properties pass values through without checks. AvatarColorInfo stays null until
    /// something assigns it.
    /// </summary>
    public int StarCount
    {
        get { return m_nStarCount; }
        set { m_nStarCount = value; }
    }
    private int m_nStarCount;

    public int ModelId
    {
        get { return m_nModelId; }
        set { m_nModelId = value; }
    }
    private int m_nModelId;
    public int WeaponId
    {
        get { return m_nWeaponId; }
        set { m_nWeaponId = value; }
    }
    private int m_nWeaponId;

    public int WingId
    {
        get { return m_nWingId; }
        set { m_nWingId = value; }
    }
    private int m_nWingId;

    public List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> AvatarColorInfo
    {
        get { return m_AvatarColorInfos; }
        set { m_AvatarColorInfos = value; }
    }
    private List<GC_DispatchEventList.GC_SearchFriend_Ret.AvatarColorInfo> m_AvatarColorInfos;

    /// <summary>
    /// Writes the other name, the current server time and the type into PlayerDataPool before
    /// showing the confirm notice, so the values are already in place when it opens.
    /// </summary>
    public void RequestMarryConfirm(string OtherName, int nMarryType)
    {
        GameManager.gameManager.PlayerDataPool.MemMarryName = OtherName;
        GameManager.gameManager.PlayerDataPool.MemMarryTime = ServerTimeHelper.CurServerTime;
        GameManager.gameManager.PlayerDataPool.MemMarryType = nMarryType;
        UIManager.ShowUI(UIInfo.MarryConfirmNotice);

        // Checks the current list first, so the OTHER event type is queued at most once.
        if (!GameManager.gameManager.FuncEventManager.IsContainsCurList((int)EventCountType.OTHER))
        {
            GameManager.gameManager.FuncEventManager.AddCacheEventQueue((int)EventCountType.OTHER);
        }

    }

    /// <summary>
    /// Asks the player about the partner's divorce request. Either button sends a
    /// CG_RequestDivorce_Ret reply.
    /// </summary>
    public void RequestDivorce()
    {
        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{34521}", new object[] { GameManager.gameManager.PlayerDataPool.PartnerName }), null,
                     new MessageBoxLogic.OnOKClickParam(AgreeDivorce), new MessageBoxLogic.OnCancelClickParam(RefuseDivorce), null, null,
                    NGUIText.Alignment.Left, -1, -1,
                         StrDictionary.GetClientDictionaryString("#{1669106}"), StrDictionary.GetClientDictionaryString("#{1669107}"));
    }

    /// <summary>
    /// Same pattern as RequestDivorce, but each button sends CG_BaiTang_Ret with a true or false
    /// flag.
    /// </summary>
    public void BaiTang()
    {
        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{34596}", new object[] { GameManager.gameManager.PlayerDataPool.PartnerName }), null,
                      new MessageBoxLogic.OnOKClickParam(AgreeBaiTang), new MessageBoxLogic.OnCancelClickParam(RefuseBaiTang), null, null,
                    NGUIText.Alignment.Left, -1, -1,
                          StrDictionary.GetClientDictionaryString("#{1669106}"), StrDictionary.GetClientDictionaryString("#{1669107}"));
    }

    private void RefuseBaiTang(object param)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_BaiTang_Ret tInfo = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BaiTang_Ret();
        tInfo.BaiTang_Ret = false;
        NetworkSystem.Instance.SendMessage(tInfo);
    }

    private void AgreeBaiTang(object param)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_BaiTang_Ret tInfo = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_BaiTang_Ret();
        tInfo.BaiTang_Ret = true;
        NetworkSystem.Instance.SendMessage(tInfo);
    }

    /// <summary>
    /// Agreement replies with Ret_Type 1 and refusal with Ret_Type 3; only refusal also shows a
    /// local tip.
    /// </summary>
    public void AgreeDivorce(object param)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestDivorce_Ret tInfo = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestDivorce_Ret();
        tInfo.Ret_Type = 1;
        NetworkSystem.Instance.SendMessage(tInfo);
    }

    public void RefuseDivorce(object param)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestDivorce_Ret tInfo = new GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestDivorce_Ret();
        tInfo.Ret_Type = 3;
        NetworkSystem.Instance.SendMessage(tInfo);

        MessageTipManager.ShowTips(34522);
    }

    /// <summary>
    /// Drops the last decimal digit of the partner's MenPai: 37 gives 30. Callers divide by 10
    /// again to get an index or model offset.
    /// </summary>
    public int GetParnetMenPai()
    {
        return (GameManager.gameManager.PlayerDataPool.PartnerMenPai / 10) * 10;
    }
}
/// <summary>
/// Partner page. One side shows a FakeObject rendered into a texture, the other a UIModel, with
/// names, the partner date and buttons for travel, procedure and anniversary.
/// </summary>
public class MarryFriendUI : ComponentBase
{
    public UITexture m_Texture1;
    public UIModel m_Model;
    public UILabel m_TimeLabel;
    public FakeObject m_FakeObj1;
    public UILabel m_Label_1;
    public UILabel m_Label_2;
    public GameObject m_Go_1;
    public GameObject m_Go_2;

    public GameObject m_My_Time;

    const int HongNiangId = 100064;

    /// <summary>
    /// Widgets are bound before Start builds the models. The direct HandleOnEnable call also
    /// registers ClosePlayer for this first activation.
    /// </summary>
    public override void Awake()
    {
        InitAttrbutes();
        Start();
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UISetActiveTrue, this.HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.ET_UISetActiveFalse, this.HandleOnDisable);
    }


    /// <summary>
    /// A null m_Texture1 means HandleOnDisable has cleared the references, so widgets and button
    /// handlers are bound again. InitModel is not rerun here.
    /// </summary>
    public void HandleOnEnable(string vStr)
    {
        if (!this.IsEqualObjName(vStr))
        { return; }
        if (m_Texture1 == null)
        {
            InitAttrbutes();
        }
        // Registered on every enable and unregistered on every disable, so ClosePlayer only runs
        // while the widget references are set.
        CEventManager.Instance.RegisterEvent<bool>(EEventType.ET_ChangePlayerInfo, ClosePlayer);
    }

    public void HandleOnDisable(string vStr)
    {
        if (!this.IsEqualObjName(vStr))
        {
            return;
        }

        // InitAttrbutes adds the button handlers again on each re-enable, so every button in the
        // list goes through the removal helper here first.
        List<UIButton> tButtons = rootObj.GetComponent<AttributeList>().m_lstUIButton;
        for (int i = 0; i < tButtons.Count; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(tButtons[i]);
        }

        m_Texture1 = null;
        m_Model = null;
        m_TimeLabel = null;
        m_Label_1 = null;
        m_Label_2 = null;
        m_Go_1 = null;
        m_Go_2 = null;
        m_My_Time = null;

        CEventManager.Instance.UnRegisterEvent<bool>(EEventType.ET_ChangePlayerInfo, ClosePlayer);
    }

    /// <summary>
    /// Runs the disable cleanup, drops the activation listeners, then hides the fake object through
    /// OnDestroy.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UISetActiveTrue, this.HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.ET_UISetActiveFalse, this.HandleOnDisable);

        OnDestroy();
    }

    /// <summary>
    /// The fake object has no update of its own here, so each frame is forwarded to it.
    /// </summary>
    public override void Update()
    {
        if (m_FakeObj1 != null)
        {
            m_FakeObj1.Update();
        }
    }

    #region 功能

    /// <summary>
    /// Order: texture, model holder (UIModel added if missing), time label, two name labels, two
    /// placeholders, my-time object. Buttons 0–2 are travel, procedure and anniversary.
    /// </summary>
    private void InitAttrbutes()
    {
        AttributeList tAtrList = GetAttrList();
        List<GameObject> tListGob = tAtrList.m_lstGameObj;
        m_Texture1 = tListGob[0].GetComponent<UITexture>();
        m_Model = CheckAndAddComp<UIModel>(tListGob[1], true, null);
        m_TimeLabel = tListGob[2].GetComponent<UILabel>();

        m_Label_1 = tListGob[3].GetComponent<UILabel>();
        m_Label_2 = tListGob[4].GetComponent<UILabel>();

        m_Go_1 = tListGob[5];
        m_Go_2 = tListGob[6];
        m_My_Time = tListGob[7];

        List<UIButton> tListBtn = tAtrList.m_lstUIButton;
        tListBtn[0].onClick.Add(new EventDelegate(OnClickBtn)); // 快速传送
        tListBtn[1].onClick.Add(new EventDelegate(OnClickJieHunLiuCheng)); // 结婚流程
        tListBtn[2].onClick.Add(new EventDelegate(OnClickJiNianRi)); // 结婚纪念日	
    }

    public void Start()
    {
        Init();
    }

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void Init()
    {
        InitModel();        
    }

    /// <summary>
    /// true shows both character views, false hides them.
    /// </summary>
    private void ClosePlayer(bool bflag)
    {
        m_Texture1.gameObject.SetActive(bflag);
        m_Model.rootObj.SetActive(bflag);
    }

    private void InitModel()
    {
        if (GameManager.gameManager.PlayerDataPool.PartnerGuid <= 0)
        {
            m_TimeLabel.text = StrDictionary.GetClientDictionaryString("#{1669108}");
            m_My_Time.gameObject.SetActive(false);
        }
        else
        {
            // DateTime ticks are 100 ns, so multiplying by 10000 treats PartnerDate as
            // milliseconds since 0001-01-01. For example, 86,400,000 gives 0001-01-02.
            System.DateTime ttime = new DateTime(GameManager.gameManager.PlayerDataPool.PartnerDate * 10000L);
            string tDate = ttime.ToString("yyyy-MM-dd");
            m_TimeLabel.text = tDate;
        }

        // With no role row the method stops after the time label, leaving names and models unset.
        Tab_RoleBaseAttr tMyInfo = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleBaseID);

        if (tMyInfo == null)
        {
            return;
        }

        // Created once and reused, so later calls re-initialise the same fake object.
        if (m_FakeObj1 == null)
        {
            m_FakeObj1 = new FakeObject();
        }

        if (tMyInfo.Sex == 0) // 男
        {
            m_Label_1.text = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleName;
            m_Label_2.text = GameManager.gameManager.PlayerDataPool.PartnerName;
            if (GameManager.gameManager.PlayerDataPool.PartnerGuid > 0)
            {
                // Model id is MenPai / 10 + 91999; a partner MenPai of 30 gives 92002.
                int ParentModel = GameManager.gameManager.MarryManager.GetParnetMenPai() / 10 + 92000 - 1;
                m_FakeObj1.initFakeObject(ParentModel, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.FakeObj_Normal,
                    -1, -1, -1, -1, -1, -1, -1, EFakeObjActivityAvatarType.Marry);

                // The fake object is drawn by the camera on FakeObjRoot into its render texture,
                // which this UITexture displays.
                m_Texture1.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
                m_Texture1.gameObject.SetActive(true);
            }
            else
            {
                // Without a partner the placeholder on the partner's side is shown and the name is
                // replaced by a dictionary text.
                m_Go_2.gameObject.SetActive(true);
                m_Label_2.text = StrDictionary.GetClientDictionaryString("#{1669109}");
            }
            // The player's UIModel uses id 9101 + MenPai / 10, so MenPai 20 gives 9103. A missing
            // row leaves the model empty.
            Tab_CharModel tModelInfo = DataInstance<Tab_CharModel>.Instance.GetDataById(9101 + GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10);
            if (tModelInfo != null)
            {
                m_Model.ShowUIModel("Prefab/Model/" + tModelInfo.ResPath, tModelInfo.Id);
            }
        }
        else
        {
            // Roles swap: names are reversed, the UIModel shows the partner and the fake object
            // shows the player, so the Sex 0 role stays on the m_Label_1 side.
            m_Label_2.text = GameManager.gameManager.PlayerDataPool.MainPlayerBaseAttr.RoleName;
            m_Label_1.text = GameManager.gameManager.PlayerDataPool.PartnerName;
            if (GameManager.gameManager.PlayerDataPool.PartnerGuid > 0)
            {
                Tab_CharModel tModelInfo1 = DataInstance<Tab_CharModel>.Instance.GetDataById(9101 + GameManager.gameManager.MarryManager.GetParnetMenPai() / 10);
                if (tModelInfo1 != null)
                {
                    m_Model.ShowUIModel("Prefab/Model/" + tModelInfo1.ResPath, tModelInfo1.Id);
                }
            }
            else
            {
                m_Label_1.text = StrDictionary.GetClientDictionaryString("#{1669109}");
                m_Go_1.gameObject.SetActive(true);
            }
            

            // Same formula as the partner case, applied to the player's own MenPai. It runs with
            // or without a partner.
            int Menpai = GameManager.gameManager.PlayerDataPool.AttrData.MenPai / 10 + 92000 - 1;
            m_FakeObj1.initFakeObject(Menpai, GameManager.gameManager.ActiveScene.FakeObjTrans, GameDefine_Globe.EFakeObjType.FakeObj_Normal,
            -1, -1, -1, -1, -1, -1, -1, EFakeObjActivityAvatarType.Marry);

            m_Texture1.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
            m_Texture1.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Only hides the fake object; it stays referenced for reuse.
    /// </summary>
    public void OnDestroy()
    {
        if (m_FakeObj1 != null)
        {
            m_FakeObj1.HideFakeObj(true);
        }
    }

    #endregion

    #region 事件
    /// <summary>
    /// Auto-paths to the scene and position of NPC row HongNiangId. A missing row does nothing.
    /// </summary>
    public void OnClickBtn()
    {
        Tab_SceneNpc tNpc = DataInstance<Tab_SceneNpc>.Instance.GetDataById(HongNiangId);
        if (tNpc == null)
        {
            return;
        }

        AutoSearchPoint tPoint = new AutoSearchPoint(tNpc.SceneID, tNpc.PosX, tNpc.PosZ);
        tPoint.ChangeSenceType = 2;
        // OnSelectNPC receives this array on arrival, with the role base id as its first element.
        GameManager.gameManager.AutoSearch.BuildPath(tPoint, true, true, 2f, OnSelectNPC, new object[] { 1008037 });
    }

    /// <summary>
    /// Selects the character only if one with that id is in the scene. The relationship panel
    /// closes either way.
    /// </summary>
    private void OnSelectNPC(object[] vParams)
    {
        int tId = (int)vParams[0];
        Games.LogicObj.Obj_Character tchar = Singleton<ObjManager>.Instance.FindObjCharacterInSceneByRoleBaseId(tId);
        if (tchar != null)
        {
            Singleton<ObjManager>.Instance.MainPlayer.OnSelectTarget(tchar);
        }
        UIManager.CloseUI(UIInfo.RelationshipPanel);
    }

    public void OnClickJieHunLiuCheng()
    {
        UIManager.ShowUI(UIInfo.JieHunLiuChegnPanel);
    }

    public void OnClickJiNianRi()
    {
        UIManager.ShowUI(UIInfo.MarryDay);
    }
    #endregion
}
/// <summary>
/// Shows three reward items from client config with a close button.
/// </summary>
public class MarryJiNianRi : ComponentBase
{
    public override void Awake()
    {
        // Slots 0–2 of m_lstGameObj are item controls (added if missing); index 3 is the close
        // button.
        ItemList = new UIItemCtrl[3];

        AttributeList tAtrList = GetAttrList();
        List<GameObject> tListGob = tAtrList.m_lstGameObj;
        for (int i = 0; i < 3; i++)
        {
            ItemList[i] = CheckAndAddComp<UIItemCtrl>(tListGob[i], true, null);
        }

        // 获取组件
        m_CloseBtn = tListGob[3];

        // 绑定方法
        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;

        Start();
    }

    public void Start()
    {
        for (int i = 0; i < 3; i++)
        {
            // Config rows 2501 to 2503 each give an item id in Param. A missing row leaves that
            // slot unchanged.
            Tab_ClientConfig tConfig = DataInstance<Tab_ClientConfig>.Instance.GetDataById(2501 + i);
            if (tConfig != null)
            {
                CItem tCitem = new CItem();
                tCitem.ItemId = tConfig.Param;
                tCitem.BindFlag = true;
                ItemList[i].ChangeItem(tCitem);
                ItemList[i].m_ShowGetPath = false;
                // Clearing first leaves the item control's BtnOnClick as the only click handler on
                // the slot.
                ItemList[i].rootTransform.gameObject.GetComponent<UIButton>().onClick.Clear();
                ItemList[i].rootTransform.gameObject.GetComponent<UIButton>().onClick.Add(new EventDelegate(CheckAndAddComp<UIItemCtrl>(ItemList[i].rootTransform.gameObject, true, null).BtnOnClick));
            }
        }
    }

    public UIItemCtrl[] ItemList;
    public GameObject m_CloseBtn;

    #region 事件

    /// <summary>
    /// Fires ET_ChangePlayerInfo with true so MarryFriendUI's character views become visible again.
    /// </summary>
    public void OnClickClose(GameObject m_Go)
    {
        UIManager.CloseUI(UIInfo.MarryDay);

        CEventManager.Instance.FireEvent(EEventType.ET_ChangePlayerInfo, true);
    }
    #endregion
}
/// <summary>
/// Menu of five actions, most of which need a partner.
/// </summary>
public class MarryMainUI : ComponentBase
{
    public override void Awake()
    {
        AttributeList tAtrList = GetAttrList();
        List<GameObject> tListGob = tAtrList.m_lstGameObj;

        // 获取组件
        m_Label = tListGob[0].GetComponent<UILabel>();
        m_Sprite = tListGob[1];
        m_BtnList = tListGob[2];
        m_CloseBtn = tListGob[3];

        // 绑定方法
        UIEventListener.Get(m_BtnList.transform.Find("1").gameObject).onClick = OnClickTiQin;
        UIEventListener.Get(m_BtnList.transform.Find("2").gameObject).onClick = OnClickYuYue;
        UIEventListener.Get(m_BtnList.transform.Find("3").gameObject).onClick = OnClickYaoQing;
        UIEventListener.Get(m_BtnList.transform.Find("4").gameObject).onClick = OnClickHunYan;
        UIEventListener.Get(m_BtnList.transform.Find("5").gameObject).onClick = OnClickJiNian;
        UIEventListener.Get(m_CloseBtn).onClick = OnClickClose;
        Start();
    }

    public void Start()
    {

        m_Label.text = StrDictionary.GetClientDictionaryString("#{34603}");
        // The sprite is only ever switched on here, so with a partner its prefab state is kept.
        if (GameManager.gameManager.PlayerDataPool.PartnerGuid <= 0)
        {
            m_Sprite.SetActive(true);
        }
    }

    public UILabel m_Label;
    public GameObject m_Sprite;
    public GameObject m_BtnList;

    public GameObject m_CloseBtn;


    #region 事件

    public void OnClickClose(GameObject m_go)
    {
        UIManager.CloseUI(UIInfo.MarryMainUI);
    }

    public void OnClickTiQin(GameObject m_go)
    {
        UIManager.ShowUI(389);
    }

    public void OnClickYuYue(GameObject m_go)
    {
        if (GameManager.gameManager.PlayerDataPool.PartnerGuid <= 0)
        {
            MessageTipManager.ShowTips(34505);
            return;
        }
        UIManager.ShowUI(392);
    }

    /// <summary>
    /// Needs both a partner and MyHunLiId &gt;= 0; in either failure case the same tip is shown.
    /// </summary>
    public void OnClickYaoQing(GameObject m_go)
    {
        if (GameManager.gameManager.PlayerDataPool.PartnerGuid <= 0)
        {
            MessageTipManager.ShowTips(34506);
            return;
        }

        if (GameManager.gameManager.PlayerDataPool.MyHunLiId >= 0)
        {
            UIManager.ShowUI(UIInfo.HunYanYaoQingPanel);
        }
        else
        {
            MessageTipManager.ShowTips(34506);
        }        
    }
    /// <summary>
    /// Checks run in order: partner, mission flag already set, main player present, then MyHunLiId.
    /// </summary>
    public void OnClickHunYan(GameObject m_go)
    {
        if (GameManager.gameManager.PlayerDataPool.PartnerGuid <= 0)
        {
            MessageTipManager.ShowTips(34536);
            return;
        }

        if (GameManager.gameManager.MissionManager.Missions.GetMissionFlagById(EMissionFlagId.Flag_Marry))
        {
            MessageTipManager.ShowTips(34538);
            return;
        }
        if (Singleton<ObjManager>.Instance.MainPlayer == null)
        {
            return;
        }

        // The callback passed to ShowUI fires ET_GiveMarryGift with 1.
        if (GameManager.gameManager.PlayerDataPool.MyHunLiId != -1)
        {
            UIManager.ShowUI(UIInfo.GiveHunLi, delegate(bool bSync, object[] vParam)
            {
                CEventManager.Instance.FireEvent(EEventType.ET_GiveMarryGift, 1);
            });
        }
        else
        {
            MessageTipManager.ShowTips(34504);
        }
    }
    /// <summary>
    /// Only shows a tip.
    /// </summary>
    public void OnClickJiNian(GameObject m_go)
    {
        MessageTipManager.ShowTips(34507);
    }

    #endregion    
}
