/*
 * Runs the login screen. Awake takes widget references from fixed AttributeList slots, wires five
 * buttons and calls Start, which loads the server table, picks a default server, builds the range
 * buttons and begins SDK login. SDK results arrive as CEventManager events that copy credentials
 * into GameManager's LoginData, and the account-list event feeds the owned-character page. The
 * picker shows owned characters, recommended servers or a block of ten, and each item click writes
 * into m_selectedServerObj. Entering the game connects to that server, after which Update sends
 * the login request once the connection is up.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Shark;
using LitJson;
using Games.LogicObj;
using ixlavo.hotfix;

public partial class LoginUI : ComponentBase
{
    /// <summary>
    /// One character the account owns, as delivered to UpdateAccountList. nServerId is matched
    /// against Tab_ServerList.WorldId, an nLevel above 370 is shown with a separate icon, and
    /// nMenPai divided by 10 picks the face sprite.
    /// </summary>
    public class OwnedAccountData
    {
        public long lCharId = 0;
        public int nServerId = 0;
        public String charName;
        public int nMenPai = 0;
        public int nTransfer = 0;
        public int nLevel = 0;
    }

    /// <summary>
    /// Host and port for the HTTP request built in RequestQuickLogin; it is readonly, so changing
    /// it means editing this initializer.
    /// </summary>
    public readonly string SERVERHTTP = "192.168.5.200:8080";

    #region 成员
    //连接界面的L根节点
    GameObject m_loginMount;           
    //警告界面的跟节点
    GameObject m_serverMount;
    //经典区的父节点
    UIGrid m_CommonServerGrid;
    //推荐服的父节点
    UIGrid m_RecommendServerGrid;
    //所有在推荐服注册过账号的列表
    UIGrid m_serverListGrid;
    //推荐服到服务器的列表
    UIGrid m_TuijianGrid;                
    //服务器列表项对象
    GameObject m_serverListItemObj;
    //经典区按钮对象
    GameObject m_CommonServerBtn;   
    /// <summary>
    /// The "LastLogin" button made in InitCommonServerBtn, which opens the owned-character panel.
    /// OnClickSelectedServerButton destroys it when the account has no characters, and a null check
    /// there rebuilds the row later.
    /// </summary>
    GameObject m_RecommendBtn;
    /// <summary>
    /// The "TuiJian" button, created right after LastLogin, which opens the recommended-server
    /// panel.
    /// </summary>
    GameObject m_TuiJianBtn;
    //经典区按钮的ScrollView   
    UIScrollView m_BtnScrolView;     
    //经典区列表的ScrollView       
    UIScrollView m_CommonScrolView;     
    //推荐区列表的ScrollView       
    UIScrollView m_RecommendScrolView;
    //推荐按钮列表的ScrSollView     
    UIScrollView m_TuiJianScrolView;    
    //经典区显示这个panel   
    GameObject m_CommonServerPanel;   
    //推荐区显示这个panel
    GameObject m_RecommendServerPanel;
    //推荐上显示这个panel    
    GameObject m_TuiJianPanel;
    /// <summary>
    /// Static, so the highlighted list item is shared by every LoginUI instance. OnServerItemClick
    /// clears the old item's Selected flag before taking the new one, and InitServerItemInfo
    /// reassigns it when a rebuilt item matches the current selection.
    /// </summary>
    public static ServerItemProperty m_selectedServerItemProperty;
    //正在拨测的服务器的包含物
    SelectedServerInfo m_selectedServerObj;
    //进入游戏的时候
    UIButton m_enterGameButton;
    //选择服务器的Button
    UIButton m_selectedServerButton;
    //腾讯交叉验证登录成功后的Panel
    GameObject m_afterYYBSDKLoginPanel;
    //登录QQ微信的Panel
    GameObject m_beforeYYBSDKLoginPanel;
    //显示引擎版本号的Label
    private UILabel EngineVersionLabel;
    //显示产品版本号的Label
    private UILabel ProductVersionLabel;
    //MessageTips
    GameObject m_MessageTips;
    //游戏注册 用于显示硬件信息的按钮
    GameObject m_SelectAccountBtn;
    //后登录按钮特效根节点
    GameObject m_loginBtnEffectPoint;
    //后游戏名字特效根节点
    GameObject m_gameNameEffectPoint;
    //账户输入的Label
    UILabel m_lblAccount;
    /// <summary>
    /// Sprite names indexed by Tab_ServerList.ServerState. Slot 3 is also forced whenever a
    /// server's start time lies in the future, so a ServerState outside 0 to 3 would index past
    /// this array.
    /// </summary>
    String[] m_ServerState;
    private int topInset;
    private int bottomInset;
    private int leftInset;
    private int rightInset;
    public bool flag;
    //新版公告资源路径
    GameObject m_ResPlaCard = null;
    /// <summary>
    /// Instance of m_ResPlaCard placed under PopUIRoot. Toggling its active state is how the notice
    /// panel is shown and hidden, and m_PlacardComponentBase is the PlacardUI component that drives
    /// it.
    /// </summary>
    GameObject m_GOPlacard = null;
    ComponentBase m_PlacardComponentBase = null;

    #endregion

    /// <summary>
    /// Server table rows in the order the table's dictionary yields them. A position in this list
    /// is what StartGameLogin and CreateRole read from m_selectedServerObj.IndexNumber and save as
    /// LastServer.
    /// </summary>
    List<Shark.Tab_ServerList> m_lstServer;

    /// <summary>
    /// Resets per-instance state. Awake runs it first because Start and the list builders use these
    /// lists. fLastClickTime starts at -10 so that the first Enter Game press is more than 5
    /// seconds past it and passes the throttle.
    /// </summary>
    void InitVariables()
    {
        m_ServerState = new String[] { "1_status", "2_status", "3_status", "4_status" };
        m_ResPlaCard = null;
        m_GOPlacard = null;
        m_lstServer = new List<Tab_ServerList>();
        EFFECT_NAME_LOGIN_BTN = "BG_UI_login_anniu_01";
        EFFECT_NAME_GAME_NAME = "BG_UI_login_zi_01";
        m_lstOwnedAccount = new List<OwnedAccountData>();
        fLastClickTime = -10;
        fLastClickTime2 = 0;
        // Minimum seconds between SDK login presses on iPhone while not logged in; it is compared
        // against fLastClickTime2.
        NEXT_PRESS_TIME_DELAY = 10.0f;
    }
    //LoginUI初始化调用的一次
    public override void Awake()
    {
        // Called once when LoginUI is initialised. The order matters: the variables must exist
        // before the widget lookups, the event handlers must be registered, and Start runs last
        // inside this call.
        InitVariables();
        // The AttributeList on the root holds the prefab's references in fixed slots. Every index
        // below must match the prefab's list order, or the wrong widget or a null component is
        // picked up.
        attrLst = rootObj.GetComponent<AttributeList>();
        m_lblAccount = attrLst.m_lstLabel[2];

        //get UIPanel
        m_loginMount = attrLst.m_lstGameObj[0];
        m_serverMount = attrLst.m_lstGameObj[1];
        //get parent UIGrid
        m_CommonServerGrid = attrLst.m_lstGameObj[2].GetComponent<UIGrid>();
        m_RecommendServerGrid = attrLst.m_lstGameObj[3].GetComponent<UIGrid>();
        m_serverListGrid = attrLst.m_lstGameObj[4].GetComponent<UIGrid>();
        m_TuijianGrid = attrLst.m_lstGameObj[5].GetComponent<UIGrid>();
        //get serverListItem Object
        m_serverListItemObj = attrLst.m_lstGameObj[6];
        m_CommonServerBtn = attrLst.m_lstGameObj[7];
        
        //get UIScrollView
        m_BtnScrolView = attrLst.m_lstGameObj[8].GetComponent<UIScrollView>();//经典区按钮 
        m_CommonScrolView = attrLst.m_lstGameObj[9].GetComponent<UIScrollView>();//经典区
        m_RecommendScrolView = attrLst.m_lstGameObj[10].GetComponent<UIScrollView>();
        m_TuiJianScrolView = attrLst.m_lstGameObj[11].GetComponent<UIScrollView>();

        m_CommonServerPanel = attrLst.m_lstGameObj[12];
        m_RecommendServerPanel = attrLst.m_lstGameObj[13];
        m_TuiJianPanel = attrLst.m_lstGameObj[14];
        // The result is the holder that InitSelectedServerButton, OnServerItemClick and
        // UpdateAccountList write the chosen server into, and that StartGameLogin reads back.
        m_selectedServerObj = CheckAndAddComp<SelectedServerInfo>(attrLst.m_lstGameObj[15].gameObject, true);
        m_enterGameButton = attrLst.m_lstGameObj[16].GetComponent<UIButton>();
        m_selectedServerButton = attrLst.m_lstGameObj[17].GetComponent<UIButton>();
        m_afterYYBSDKLoginPanel = attrLst.m_lstGameObj[18];
        m_beforeYYBSDKLoginPanel = attrLst.m_lstGameObj[19];

        EngineVersionLabel = attrLst.m_lstLabel[0];
        ProductVersionLabel = attrLst.m_lstLabel[1];
        m_MessageTips = attrLst.m_lstGameObj[20];
        m_SelectAccountBtn = attrLst.m_lstGameObj[21];
        m_loginBtnEffectPoint = attrLst.m_lstGameObj[22];
        m_gameNameEffectPoint = attrLst.m_lstGameObj[23];
        m_ResPlaCard = attrLst.m_lstGameObj[24];

        //以下均为针对控件直接使用C#添加事件
        attrLst.m_lstUIButton[0].onClick.Add(new EventDelegate(ShowPlacardBtnOnClick));
        attrLst.m_lstUIButton[1].onClick.Add(new EventDelegate(OnClickSelectedServerButton));
        attrLst.m_lstUIButton[2].onClick.Add(new EventDelegate(OnClickEnetrGame));
        attrLst.m_lstUIButton[3].onClick.Add(new EventDelegate(CreateRole));
        // Buttons 0 to 4 get the placard, server picker, enter game, create role and close picker
        // handlers. Dispose clears onClick on exactly these five slots.
        attrLst.m_lstUIButton[4].onClick.Add(new EventDelegate(OnClickCloseServerButton));

        // The SDK, account-list and anti-addiction handlers are registered before Start, because
        // Start may begin SDK login, whose results arrive as OnLoginSuccess or OnLoginFail events.
        HandleOnEnable(rootObj.name);
        Start();

        // Later enter and exit events carry a UI name, and HandleOnEnable and HandleOnDisable
        // ignore any name that is not this root's.
        CEventManager.Instance.RegisterEvent<string>(EEventType.E_UI_Enter, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.E_UI_Exit, HandleOnDisable);        
    }


    /// <summary>
    /// Builds the visible state and starts login. Awake calls it directly, after the widget lookups
    /// and event registration.
    /// </summary>
    void Start()
    {
        // Background music plays only when the stored setting is 1 and BGM is enabled in the
        // SoundManager.
        if(PlayerPreferenceData.SystemMusic == 1)
        {
            if (GameManager.gameManager.SoundManager.EnableBGM)
                Utils.PlaySceneMusic(11002);
        }

        // Only in the editor is the account typed by hand. The last account is restored into both
        // the label and its UIInput, and the account selector is shown; elsewhere the SDK supplies
        // the account.
        if (EnvHelper.instance.IsUnity_Editor())
        {
            m_lblAccount.text = PlayerPreferenceData.LastAccount;
            m_lblAccount.parent.GetComponent<UIInput>().value = m_lblAccount.text;
            m_SelectAccountBtn.SetActive(true);
        }
        else
        {
            m_SelectAccountBtn.SetActive(false);
        }
        // += appends to whatever prefix text the labels were authored with.
        EngineVersionLabel.text += Application.unityVersion;
        ProductVersionLabel.text += GameManager.gameManager.GameVersion;
        // Both values are DateTime ticks of 100 ns, so the TimeSpan turns the gap since
        // m_nGameStartTime into milliseconds. For example, a gap of 50,000,000 ticks reports 5000.
        long processDelayTime = DateTime.Now.Ticks - GameManager.gameManager.m_LoginData.AccData.m_nGameStartTime;
        TimeSpan ts = new TimeSpan(processDelayTime);
        ChanConnector.onFinishLoaded((long)ts.TotalMilliseconds);
        GameManager.gameManager.m_LoginData.AccData.m_bIsSavedAccount = false;

        // InitServerList must come first, because InitSelectedServerButton and InitCommonServerBtn
        // both read m_lstServer. With an empty table, no default server is picked and no range
        // buttons are added.
        InitServerList();
        InitSelectedServerButton();
        InitCommonServerBtn();
        var www = new WWW("file:///");

        // MessageTips is instantiated from the template in slot 20 as a child of the root and
        // given its component.
        GameObject obj = NGUITools.AddChild(rootObj, m_MessageTips);
        CheckAndAddComp<MessageTips>(obj, true);

        // The placard is parented under the popup root, found by path. An existing PlacardUI is
        // reused through ComponetFactory before a new component is attached, and the panel starts
        // hidden.
        GameObject go = GameObject.Find("UI Root/PopUIRoot");
        m_GOPlacard = NGUITools.AddChild(go, m_ResPlaCard);

        if (PlacardUI.inst != null) m_PlacardComponentBase = ComponetFactory.Inst.GetComponent((ComponentBase)PlacardUI.inst);
        if (m_PlacardComponentBase == null)
            m_PlacardComponentBase = CheckAndAddComp<PlacardUI>(m_GOPlacard, true);
        m_GOPlacard.SetActive(false);

        // On the YSDK channel, the QQ/WeChat panel shows until the SDK reports a login; on other
        // channels the post-login panel shows at once.
        if (ChanConnector.IsYSDKChannel() && !ChanConnector.s_IsLogined)
        {
            m_afterYYBSDKLoginPanel.SetActive(false);
            m_beforeYYBSDKLoginPanel.SetActive(true);
        }
        else
        {
            m_afterYYBSDKLoginPanel.SetActive(true);
            m_beforeYYBSDKLoginPanel.SetActive(false);
        }

        //设置特效
        InitEffects();

        // There are three login starts. The editor passes an empty message straight to
        // SDKLoginSuccess, a session not yet logged in starts SDK login, and one already logged in
        // fetches the accounts and shows the placard.
        if (EnvHelper.instance.IsUnity_Editor())
        {
            SDKLoginSuccess(string.Empty);
        }
        else if (!ChanConnector.s_IsLogined)
        {
            StartSDKLogin();
        }
        else
        {
            AccountInfo.StartGetAccount();
            ShowPlacardPanel();
        }

        GameStatics.DeviceActivationMonitor(330);//激活监控点3.30
    }

    public void WeiXinBtnOnClick()
    {
        ChanConnector.ysdkStartLogin(ChanConnector.EYSDKLoginType.ELoginType_WeiXin);
    }

    public void QQBtnOnClick()
    {
        ChanConnector.ysdkStartLogin(ChanConnector.EYSDKLoginType.ELoginType_QQ);
    }

    /// <summary>
    /// Stamps fLastClickTime2, so the iPhone throttle in OnClickEnetrGame blocks another press for
    /// NEXT_PRESS_TIME_DELAY seconds. SDKLoginSuccess and SDKLoginFail move the stamp back to lift
    /// that block.
    /// </summary>
    private void StartSDKLogin()
    {
        fLastClickTime2 = Time.time;
        ChanConnector.StartLogin();
    }

    void ShowGongGao()
    {
    }

    /// <summary>
    /// Builds each effect path as "UIEffect/" plus its name and attaches the effect at its anchor.
    /// The name doubles as the group, so HandleOnDisable can remove both effects by group name.
    /// </summary>
    void InitEffects()
    {
        StringBuilder builder = new StringBuilder();
        builder.Append("UIEffect/").Append(EFFECT_NAME_LOGIN_BTN);
        EffectManager.Instance.CreateEffect(builder.ToString(), m_loginBtnEffectPoint, 0, EFFECT_NAME_LOGIN_BTN);
        // Emptying the builder keeps the second path from carrying the first.
        builder.Remove(0, builder.Length);
        builder.Append("UIEffect/").Append(EFFECT_NAME_GAME_NAME);
        EffectManager.Instance.CreateEffect(builder.ToString(), m_gameNameEffectPoint, 0, EFFECT_NAME_GAME_NAME);
    }


    Obj_MainPlayer MainPlayer
    {
        get { return Singleton<ObjManager>.GetInstance().MainPlayer; }
    }

    //显示公告界面
    public void ShowPlacardBtnOnClick()
    {
        //显示公告界面
        ShowPlacardPanel();
    }

    void ShowPlacardPanel()
    {
        m_GOPlacard.SetActive(true);
    }

    /// <summary>
    /// 初始化ServerList 
    /// </summary>
    private void InitServerList()
    {
        // Copies every table row in dictionary enumeration order. The list is only ever appended
        // to, so calling this twice would duplicate the entries.
        foreach (Tab_ServerList tab_ServerList in DataInstance<Tab_ServerList>.Instance.GetData().Values)
        {
            m_lstServer.Add(tab_ServerList);
        }
    }

    /// <summary>
    /// Rebuilds the row of category buttons: LastLogin, TuiJian, then one button per block of ten
    /// servers, newest block first. Each range button carries a CommonServerBtnInfo with a 1-based
    /// Begin and End, which CommomServerBtnOnClick passes to RefreshServerListview.
    /// </summary>
    void InitCommonServerBtn()
    {
        //先清除掉之前的所有子节点
        for (int i = 0; i<m_CommonServerGrid.transform.childCount; i++)
        {
            // GameObject.Destroy is deferred to the end of the frame, so childCount does not
            // shrink while this loop walks it.
            GameObject.Destroy(m_CommonServerGrid.transform.GetChild(i).gameObject);
        }

        GameObject obj = NGUITools.AddChild(m_CommonServerGrid.gameObject, m_CommonServerBtn);
        m_RecommendBtn = obj;
        obj.name = "LastLogin";
        String serverinfo = StrDictionary.GetClientDictionaryString("#{1667009}");
        m_RecommendBtn.transform.Find("Label").GetComponent<UILabel>().text = serverinfo;
        m_RecommendBtn.transform.Find("Sprite").GetComponent<UISprite>().gameObject.transform.Find("Label").GetComponent<UILabel>().text = serverinfo;
        // The LastLogin button shows the owned-character panel; the TuiJian button below shows the
        // recommended list.
        UIEventListener.Get(m_RecommendBtn).onClick = RecommendServierBtnOnClick;

        obj = NGUITools.AddChild(m_CommonServerGrid.gameObject, m_CommonServerBtn);
        m_TuiJianBtn = obj;
        m_TuiJianBtn.name = "TuiJian";
        String uijianInfo = StrDictionary.GetClientDictionaryString("#{1667010}");
        m_TuiJianBtn.transform.Find("Label").GetComponent<UILabel>().text = uijianInfo;
        m_TuiJianBtn.transform.Find("Sprite").GetComponent<UISprite>().gameObject.transform.Find("Label").GetComponent<UILabel>().text = uijianInfo;
        UIEventListener.Get(m_TuiJianBtn).onClick = TuiJianServerBtnOnclick;

        if(m_lstServer.Count > 0)
        {
            // Worked case with 25 servers: groupCount is 3 and beginIndex is 20. Pass i=2 labels
            // "21~30" with Begin 21 and End 30. beginIndex then becomes 21-11=10, so pass i=1
            // gives 11~20 and pass i=0 gives 1~10. End may exceed the server count, and
            // RefreshServerListview clamps it.
            int groupCount = m_lstServer.Count / 10 + 1;
            int beginIndex = (groupCount - 1) * 10;
            for(int i = groupCount-1; i>=0; i--)
            {
                string serverinfo2 = (beginIndex + 1) + "~" + (i + 1) * 10 + StrDictionary.GetClientDictionaryString("#{1667011}");
                UnityEngine.GameObject obj2 = NGUITools.AddChild(m_CommonServerGrid.gameObject, m_CommonServerBtn);

                var commonSerInfo = CheckAndAddComp<CommonServerBtnInfo>(obj2, true);
                commonSerInfo.Begin = beginIndex + 1;
                commonSerInfo.End = (i + 1) * 10;
                // Begin is 1-based, so Begin minus 11 is the 0-based start of the previous block
                // of ten.
                beginIndex = commonSerInfo.Begin - 11;
                UIDragScrollView vu = obj2.GetComponent<UIDragScrollView>();
                if (vu == null)
                {
                    vu = obj2.AddComponent<UIDragScrollView>();
                }
                // Linking the button to the button row's scroll view lets a drag that starts on
                // the button scroll the row.
                vu.scrollView = m_BtnScrolView;

                obj2.transform.Find("Label").GetComponent<UILabel>().text = serverinfo2;
                obj2.transform.Find("Sprite").GetComponent<UISprite>().gameObject.transform.Find("Label").GetComponent<UILabel>().text = serverinfo2;
                UIEventListener.Get(obj2).onClick = CommomServerBtnOnClick;
            }
          
        }
    }

    /// <summary>
    /// Rebuilds the owned-character grid only when there is at least one character; with none, the
    /// grid keeps whatever it held.
    /// </summary>
    private void InitRecommendServerList()
    {
        if(m_lstOwnedAccount.Count > 0)
        {
            RefreshAllSreverListView();
        }
    }

    /// <summary>
    /// Chooses the server shown on the selection button at startup. A returning player gets
    /// PlayerPreferenceData.LastServer, and a first-time player gets a random server with IsTuiJian
    /// equal to 1, or the last list entry when none qualifies.
    /// </summary>
    void InitSelectedServerButton()
    {
        if(m_lstServer.Count > 0)
        {
            int index = PlayerPreferenceData.LastServer;
            if (!PlayerPreferenceData.HaveLogin)
            {
                index = -1;
                List<int> recommendIndexlst = new List<int>();
                for (int i = 0; i < m_lstServer.Count-1; i++)
                {
                    if (m_lstServer[i].IsTuiJian == 1)
                    {
                        recommendIndexlst.Add(i);
                    }
                }
                // The bounds check rejects any result outside the candidate list, including when
                // the list is empty, and index then stays -1.
                int value = RandomHelper.Instance.Range(0, recommendIndexlst.Count);
                if (value >= 0 && value < recommendIndexlst.Count)
                {
                    index = recommendIndexlst[value];
                }

                if (index == -1)
                {
                    index = m_lstServer.Count - 1;
                }
            }

            // A saved index at or past the end of the list falls back to the first server.
            if (index >= m_lstServer.Count)
                index = 0;
            Tab_ServerList server = m_lstServer[index];
            m_selectedServerObj.ServerIP = server.Ip;
            m_selectedServerObj.ServerName = server.ServerName;
            m_selectedServerObj.IndexNumber = index;
            //这里判定是否是关闭扫地僧
            m_selectedServerObj.m_stateIcon.spriteName = m_ServerState[server.ServerState];
            m_selectedServerObj.m_ServerList = m_lstServer[index];

            // A ServerStartTime of -1 skips this check. Otherwise, a start time later than
            // GetNowTime, both in yyMMddHHmm form, swaps the icon to state slot 3.
            if (server.ServerStartTime != -1)
            {
                if (GetNowTime() < server.ServerStartTime)
                {
                    m_selectedServerObj.m_stateIcon.spriteName = m_ServerState[3];
                }                
            }
        }        
    }

    /// <summary>
    /// Copies the clicked item's server data into m_selectedServerObj, moves the highlight and
    /// closes the picker. Only while the picker is open, and only for an item from the
    /// owned-character page (m_ownedAccountData set), are that character's id, name and level saved
    /// to PlayerPreferenceData.
    /// </summary>
    public void OnServerItemClick(GameObject serverGo)
    {
        if (m_selectedServerItemProperty != null)
        {
            m_selectedServerItemProperty.Selected = false;
        }
        m_selectedServerItemProperty = CheckAndAddComp<ServerItemProperty>(serverGo, true);
        m_selectedServerItemProperty.Selected = true;

        m_selectedServerObj.ServerName = m_selectedServerItemProperty.ServerName;
        m_selectedServerObj.m_ServerList = m_selectedServerItemProperty.m_ServerList;
        m_selectedServerObj.ServerIP = m_selectedServerItemProperty.ServerIP;
        m_selectedServerObj.IndexNumber = m_selectedServerItemProperty.IndexNumber;

        //这里根据是否开服，给选中服务器前面的图标赋值
        m_selectedServerObj.m_stateIcon.spriteName = m_selectedServerItemProperty.m_flag.spriteName;
        
        if(m_serverMount.activeSelf)
        {
            if (m_selectedServerItemProperty.m_ownedAccountData != null)
            {
                PlayerPreferenceData.CurGuid = m_selectedServerItemProperty.m_ownedAccountData.lCharId;
                PlayerPreferenceData.RoleName = m_selectedServerItemProperty.m_ownedAccountData.charName;
                PlayerPreferenceData.LastLevel = m_selectedServerItemProperty.m_ownedAccountData.nLevel;
            }
        }

        OnClickCloseServerButton();
    }

    /// <summary>
    /// Begin and End are 1-based and inclusive, and End is clamped to the list size. For example,
    /// Begin 21 and End 30 with 25 servers builds items for indices 20 to 24.
    /// </summary>
    private void RefreshServerListview(int vBegin, int vEnd)
    {
        // Old items are destroyed before new ones are added, and the grid and scroll view are
        // re-laid out afterwards.
        NGUITools.DestroyChildren(m_serverListGrid.transform);//此处要释放内存
        long nowTime = GetNowTime();
        GameObject go = null;
        ServerItemProperty item = null;


        for(int i = vBegin-1 ; i<(vEnd > m_lstServer.Count ? m_lstServer.Count : vEnd);i++)
        {
            go = NGUITools.AddChild(m_serverListGrid.gameObject, m_serverListItemObj);
            item = CheckAndAddComp<ServerItemProperty>(go, true);

            InitServerItemInfo(item, m_lstServer[i], m_CommonScrolView);
        }
        m_serverListGrid.Reposition();
        m_CommonScrolView.ResetPosition();
    }


    /// <summary>
    /// Looks up a server by WorldId, first in the server table and then in LoginInfo.SecServerList.
    /// The first match wins, and null means neither holds it.
    /// </summary>
    private Tab_ServerList GetServerListLineByWorldId(int nWorldId)
    {
        Dictionary<int, Tab_ServerList> lstUsed = DataInstance<Tab_ServerList>.Instance.GetData();
        Dictionary<int, Tab_ServerList>.Enumerator it = lstUsed.GetEnumerator();
        while (it.MoveNext())
        {
            if (it.Current.Value.WorldId == nWorldId)
                return it.Current.Value;
        }

        // SecServerList may be null, in which case the second search is skipped.
        lstUsed = GameManager.Instance.LoginInfo.SecServerList;
        if (lstUsed != null)
        {
            Dictionary<int, Tab_ServerList>.Enumerator itSec = lstUsed.GetEnumerator();
            while (itSec.MoveNext())
            {
                if (itSec.Current.Value.WorldId == nWorldId)
                    return itSec.Current.Value;
            }
        }
        return null;
    }

    public static string GetMacAddress()
    {
        return GameManager.gameManager.MacAddr;
    } 

    /// <summary>
    /// Rebuilds the owned-character grid from m_lstOwnedAccount, one item per character with its
    /// name, level, face and the server found by nServerId. Every item is hooked to
    /// OnServerItemClick, which saves the character's data because m_ownedAccountData is set here.
    /// </summary>
    public void RefreshAllSreverListView()
    {
        NGUITools.DestroyChildren(m_RecommendServerGrid.transform);
        GameObject go = null;
        ServerItemProperty item = null;
        String[] arrFaceSpriteName = new String[] { "touxing-icon-02", "touxing-icon-04", "touxing-icon-01", "touxing-icon-05" };
        
        foreach (OwnedAccountData it in m_lstOwnedAccount)
        {
            go = NGUITools.AddChild(m_RecommendServerGrid.gameObject, m_serverListItemObj);
            item = CheckAndAddComp<ServerItemProperty>(go, true);
            item.Selected = false;
            item.m_roleInfoContainer.gameObject.SetActive(true);
            item.m_roleNameLabel.text = it.charName;

            // Levels above 370 show the extra icon and the amount over 370; for example, level 375
            // shows 5. Other levels show " Lv." and the plain level.
            if (it.nLevel > 370)
            {
                item.m_dianFengIcon.gameObject.SetActive(true);
                item.m_roleLevelLabel.text = new StringBuilder().Append("[00000000]Lvv[-]").Append(it.nLevel - 370).ToString();
            }
            else
            {
                item.m_dianFengIcon.gameObject.SetActive(false);
                item.m_roleLevelLabel.text = new StringBuilder().Append(" Lv.").Append(it.nLevel).ToString();
            }

            item.m_faceContainer.SetActive(true);              
            
            Tab_ServerList serverLn = GetServerListLineByWorldId(it.nServerId);

            // These flags are set even when no server matches nServerId. In that case the item's
            // IP, name and flag keep the prefab's values.
            item.IsOwnedAccountPage = true;
            item.m_ownedAccountData = it;
            if (serverLn != null)
            {
                item.ServerIP = serverLn.Ip;
                item.ServerName = serverLn.ServerName;
                item.m_ServerList = serverLn;
                item.SetServerNameOffset(10);
                item.IndexNumber = serverLn.Id;
                item.m_flag.spriteName = m_ServerState[serverLn.ServerState];

                if (serverLn.ServerStartTime != -1)
                {
                    if (GetNowTime() < serverLn.ServerStartTime)
                    {
                        item.m_flag.spriteName = m_ServerState[3];
                    }
                }
            }

            // Integer division maps nMenPai 10-19 to sprite 0, 20-29 to 1, up to 40-49 to 3.
            // Values below 10 or from 50 up fail the range check and keep the prefab's face.
            int spriteIndex = it.nMenPai / 10 - 1;
            if(spriteIndex >= 0 && spriteIndex < arrFaceSpriteName.Length)
                item.m_faceIconSprite.spriteName = arrFaceSpriteName[spriteIndex];

            UIDragScrollView vu = go.GetComponent<UIDragScrollView>();
            if(vu == null)
            {
                vu = go.AddComponent<UIDragScrollView>();
            }
            vu.scrollView = m_RecommendScrolView;
            UIEventListener.Get(go.gameObject).onClick = OnServerItemClick;
        }
        m_RecommendServerGrid.Reposition();
        m_RecommendScrolView.ResetPosition();
    }

    /// <summary>
    /// Polls each frame for the connection started by StartGameLogin or CreateRole, then sends
    /// Msg_CS_Ask_Login filled from GameManager's LoginData.
    /// </summary>
    public override void Update()
    {
        while (NetworkSystem.Instance.IsConnected && !NetworkSystem.Instance.IsSendLogin)
        {
            // IsSendLogin is set before the message is built, which ends the loop and keeps later
            // frames from sending another request while the flag stays set.
            NetworkSystem.Instance.IsSendLogin = true;

            Msg_CS_Ask_Login cslogin = new Msg_CS_Ask_Login();
            LoginData dat = GameManager.gameManager.LoginInfo;
            // In the editor, the typed label text becomes the account: it is saved as LastAccount
            // and written into LoginData before it is copied into the request.
            if (EnvHelper.instance.IsUnity_Editor())
            {
                if (m_lblAccount == null)
                {
                    Debug.LogError("m_lblAccount is null here");
                }

                PlayerPreferenceData.LastAccount = m_lblAccount.text;
                dat.AccData.m_account = PlayerPreferenceData.LastAccount;
            }

            cslogin.strAccount = dat.AccData.m_account;

            cslogin.channelId = dat.AccData.m_nIdChannel;

            cslogin.strSign = dat.AccData.m_strSign;
            cslogin.sessionId = dat.AccData.m_strSession;
            cslogin.token = dat.AccData.m_strToken;
            cslogin.verifyUrl = dat.AccData.m_strVerifyUrl;
            cslogin.channelData = dat.AccData.m_strChannelData;
            cslogin.strGameId = dat.AccData.m_strGameId;
            cslogin.strGameKey = dat.AccData.m_strGameKey;
            cslogin.pf = dat.AccData.m_pf;
            cslogin.pfKey = dat.AccData.m_pfkey;
            cslogin.accessToken = dat.AccData.m_accessToken;
            cslogin.isYSDK = ChanConnector.IsYSDKChannel();
            cslogin.ysdkLoginType = dat.AccData.ysdkLoginType;

            // Device identifiers come from Unity's SystemInfo and from GameManager, and the MAC
            // address comes from GetMacAddress.
            cslogin.IMEI = SystemInfo.deviceUniqueIdentifier;
            cslogin.DeviceSN = GameManager.gameManager.DeviceSN;
            cslogin.IDFA = GameManager.gameManager.Idfa;
            cslogin.MacAddress = GetMacAddress();

            // Channels "301", "300" and "1000" add the time and sub-platform fields, and channel
            // "19" adds sdkUserId. Other channels leave those fields unset here.
            if (ChanConnector.GetChannelId().Equals("301") || ChanConnector.GetChannelId().Equals("300") || ChanConnector.GetChannelId().Equals("1000"))
            {
                cslogin.time = GameManager.gameManager.LoginInfo.AccData.m_time;
                cslogin.subPlatformId = GameManager.gameManager.LoginInfo.AccData.m_subPlatformId;
                cslogin.subGameId = GameManager.gameManager.LoginInfo.AccData.m_subGameId;
            }
            else if (ChanConnector.GetChannelId().Equals("19"))
            {
                cslogin.sdkUserId = GameManager.gameManager.LoginInfo.AccData.m_sdkUserId;
            }

            // Sets a platform name and a device id string: Android gets "3", iPhone gets "4", and
            // anything else, including the editor, gets "5".
            if (Application.platform == RuntimePlatform.Android)
            {
                cslogin.strPlatform = "android";
                cslogin.deviceId = "3";
                cslogin.deviceName = "android device";
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                cslogin.strPlatform = "iOS";
                cslogin.deviceId = "4";
                cslogin.deviceName = "iOS device";
            }
            else
            {
                cslogin.strPlatform = "other";
                cslogin.deviceId = "5";
                cslogin.deviceName = "other device";
            }
            cslogin.platformId = ChanConnector.GetPlatformEnName();
            cslogin.platformName = ChanConnector.GetPlatformCnName();
            cslogin.channelId2 = ChanConnector.GetChannelId();
            cslogin.channelName = ChanConnector.GetChannelName();

            cslogin.provinceId = "";
            cslogin.provinceName = "";
            cslogin.cityId = "";
            cslogin.cityName = "";
            // The send result is only logged.
            bool bResult = NetworkSystem.Instance.SendMessage(cslogin);
            Debug.Log("Send " + bResult);
        }
    }

    #region 功能方法
    /// <summary>
    /// Plays the shared close animation on the picker and deactivates it in the completion
    /// callback.
    /// </summary>
    public void OnClickCloseServerButton()
    {
        UIAnimationUtil.CommonCloseUI(m_serverMount, OnCloseServerListPanelFinished);
    }
    void OnCloseServerListPanelFinished()
    {
        m_serverMount.SetActive(false);
    }

    public void OnClickSelectedServerButton()
    {
        //判断是否登录，如果有账号，弹出已拥有账号的panel，  如果有推荐的服，加载推荐的服，如果没有，加载最后一个服
        if (ChanConnector.s_IsLogined)
        {
            // The picker's pop animation starts first, and its contents are then chosen by whether
            // the account owns characters.
            UIAnimationUtil.AddPopUIAnimation((int)UIAnimationUtil.ANIM_TYPE.GENERAL, m_serverMount);

            if (m_lstOwnedAccount.Count <= 0)//没有账号，加载推荐服和新服
            {
                // With no characters, the LastLogin button is removed with DestroyImmediate rather
                // than Destroy, so the grid's children shift at once. Child 0 then becomes TuiJian
                // and child 1 the newest range button, which the two calls below rely on. The
                // destroyed reference afterwards compares equal to null, so a later account with
                // characters rebuilds the row.
                if (m_CommonServerGrid.transform.childCount > 0)
                {
                    if (m_RecommendBtn != null)
                    {
                        GameObject.DestroyImmediate(m_RecommendBtn);
                    }
                    m_CommonServerGrid.Reposition();
                    m_BtnScrolView.ResetPosition();
                    if (IsHaveRecomentServers())
                    {
                        TuiJianServerBtnOnclick(m_CommonServerGrid.transform.GetChild(0).gameObject);
                    }
                    else
                    {
                        CommomServerBtnOnClick(m_CommonServerGrid.transform.GetChild(1).gameObject);
                    }
                }
            }
            else
            {
                //这里默认注册过，现实账号
                if (m_RecommendBtn == null)
                {
                    // The row is rebuilt only when LastLogin was removed earlier, and
                    // repositionNow asks the grid to lay it out again.
                    InitCommonServerBtn();
                    m_CommonServerGrid.repositionNow = true;
                }
                RecommendServierBtnOnClick(m_RecommendBtn);
                // Fills the owned-character grid that the call above made visible.
                InitRecommendServerList();
            }
        }
        else
        {
            StartSDKLogin();
        }
    }

    /// <summary>
    /// Returns true when any server row has IsTuiJian equal to 1.
    /// </summary>
    bool IsHaveRecomentServers()
    {
        if(m_lstServer.Count > 0)
        {
            for(int i = 0; i<m_lstServer.Count; i++)
            {
                if(m_lstServer[i].IsTuiJian == 1)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Connects to the selected server, falling back to the list entry at IndexNumber when the
    /// holder has no row. It saves that index as LastServer and sets HaveLogin, so the next
    /// InitSelectedServerButton restores this server instead of picking a random one. Update then
    /// sends the login once connected.
    /// </summary>
    void StartGameLogin()
    {
        //这里是点击登录游戏的选中的服务器
        int index = m_selectedServerObj.IndexNumber;
        Tab_ServerList server = m_selectedServerObj.m_ServerList;
        if (server == null)
        {
            server = m_lstServer[index];
        }
        if (server != null)
        {
            PlayerPreferenceData.LastServer = index;
            GameManager.gameManager.LoginInfo.AccData.m_strServerName = server.ServerName;
            NetworkSystem.Instance.ConnectServer(server.Ip, server.Port);
            PlayerPreferenceData.HaveLogin = true;
        }
    }

    private long GetNowTime()
    {
        // The factor 10000 is the number of DateTime ticks per millisecond, so CurServerTime is
        // read as a millisecond count.
        DateTime dt = new DateTime((long) ServerTimeHelper.CurServerTime * 10000);
        // Packs the time as yyMMddHHmm into one long, so start times compare as plain integers. For
        // example year 25, month 3, day 5, 14:07 packs to 2503051407.
        return dt.Year % 100 * 100000000L + dt.Month * 1000000 + dt.Day * 10000 + dt.Hour * 100 + dt.Minute; 
    }

    /// <summary>
    /// Returns an empty string once the start time has passed. Otherwise it cuts the packed value
    /// into four two-digit parts by place value: for 2503051407 they are 03, 05, 14 and 07, giving
    /// "03-05 14:07". The two leading digits never reach the output.
    /// </summary>
    private string GetOpenTime(long nServerStartTime)
    {
        long now = GetNowTime();
        if (now < nServerStartTime)
        {
            long year = nServerStartTime % 100000000 / 1000000;
            // A single-digit part gets a leading zero, and a zero part becomes "00".
            string yearStr = (year > 9 ? (string.Empty + year) : ("0" + year));
            long month = nServerStartTime % 1000000 / 10000;
            string monthStr = (month > 9 ? (string.Empty + month) : ("0" + month));
            long day = nServerStartTime % 10000 / 100;
            string dayStr = "";
            if(day == 0)
                dayStr = "00";
            else
                dayStr = (day > 9 ? (string.Empty + day) : ("0" + day));            
            long hour = nServerStartTime % 100;
            string hourStr = "";
            if(hour == 0)
                hourStr = "00";
            else
                hourStr = (hour > 9 ? (string.Empty + hour) : ("0" + hour));
            return string.Format("{0}-{1} {2}:{3}", yearStr, monthStr, dayStr, hourStr);
        }
        return string.Empty;
    }

    /// <summary>
    /// When logged in, a server whose start time is still ahead opens a box with the formatted time
    /// and stops. Otherwise, presses within 5 seconds of the last accepted one show tip 2132, and
    /// an accepted press connects through StartGameLogin. When not logged in, it starts SDK login,
    /// throttled on iPhone. OnShowOver fires on every path that does not return early.
    /// </summary>
    public void OnClickEnetrGame()
    {
        if (ChanConnector.s_IsLogined)
        {
            //这里要的是这个按钮上面有的服务器的列表 如果开服时间到了 就给提示
            Tab_ServerList server = m_selectedServerObj.m_ServerList;
            if (server == null)
            {
                // This is the same fallback as in StartGameLogin: the list entry at IndexNumber.
                server = m_lstServer[m_selectedServerObj.IndexNumber];
            }
            if (server != null && server.ServerStartTime != -1)
            {
                long serverStartTime = server.ServerStartTime;
                long serverNowTime = GetNowTime();
                if ( serverNowTime < serverStartTime)
                {
                    string openTime = GetOpenTime(serverStartTime);
                    string boxStr = StrDictionary.GetClientDictionaryString("#{11149}", openTime);
                    string btnMsg = StrDictionary.GetClientDictionaryString("#{1667012}");
                    MessageBoxLogic.OpenOKBox(boxStr, null, null, NGUIText.Alignment.Center, btnMsg);
                    return;
                }
            }

            //正常的进游戏逻辑
            if (Time.time - fLastClickTime > 5)
            {
                fLastClickTime = Time.time;
            }
            else
            {
                MessageTipManager.ShowTips(2132);
                return;
            }
            fLastClickTime = Time.time;
            StartGameLogin();
        }
        else
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                // Here the gap is NEXT_PRESS_TIME_DELAY against fLastClickTime2, which
                // StartSDKLogin and both SDK callbacks also set.
                if (Time.time - fLastClickTime2 > NEXT_PRESS_TIME_DELAY)
                {
                    fLastClickTime2 = Time.time;
                }
                else
                {
                    MessageTipManager.ShowTips(2132);
                    return;
                }

                // While the placard is open, the press does not start login.
                if (m_GOPlacard.activeSelf)
                {
                    return;
                }
                ChanConnector.StartLogin();
            }
            else
            {
                ChanConnector.StartLogin();
            }
        }
        CEventManager.Instance.FireEvent(EEventType.OnShowOver);
    }

    //SDK的登录回调
    private void SDKLoginSuccess(string jsonMsg)
    {
        // Handles the OnLoginSuccess payload, a JSON object whose optional keys fill LoginData. A
        // missing key leaves its field as an empty string or 0. Any exception goes to the catch
        // and skips the remaining steps, so s_IsLogined is not set on that path.
        try
        {
            JsonData jd = JsonMapper.ToObject(jsonMsg);
            IDictionary obj = jd as IDictionary;

            string account = string.Empty;
            string accountName = string.Empty;
            string sessionId = string.Empty;
            string touken = string.Empty;
/**
      * 大厅服务器验证地址
      */
            string verifyUrl = string.Empty;
            string pf = string.Empty;
            string pfKey = string.Empty;
            int ysdkLoginType = 0;
            string time = string.Empty;
            string sdkUserId = string.Empty;
            string subPlatformId = string.Empty;
            string subGameId = string.Empty;


            string accessToken = string.Empty;

            // Moving the stamp back by the full delay lets the next iPhone press pass the check in
            // OnClickEnetrGame.
            fLastClickTime2 = Time.time - NEXT_PRESS_TIME_DELAY;

            if (obj != null)
            {
                if (obj.Contains("userId"))
                {
                    // userId is stored directly as LastAccount, and the comparison below uses it
                    // to detect a change of account.
                    PlayerPreferenceData.LastAccount = (string)jd["userId"];
                }
                if (obj.Contains("userName"))
                {
                    accountName = (string)jd["userName"];
                }

                if (obj.Contains("sessionId"))
                {
                    sessionId = (string)jd["sessionId"];
                }
                if (obj.Contains("token"))
                {
                    touken = (string)jd["token"];
                }
                if (obj.Contains("verifyUrl"))
                {
                    verifyUrl = (string)jd["verifyUrl"];
                }
                if (obj.Contains("pf"))
                {
                    pf = (string)jd["pf"];
                }
                if (obj.Contains("pfkey"))
                {
                    pfKey = (string)jd["pfkey"];
                }
                if (obj.Contains("accessToken"))
                {
                    accessToken = (string)jd["accessToken"];
                }
                if (obj.Contains("time"))
                {
                    time = (string)jd["time"];
                }
                if (obj.Contains("sdkUserId"))
                {
                    sdkUserId = (string)jd["sdkUserId"];
                }
                if (obj.Contains("subPlatformId"))
                {
                    subPlatformId = (string)jd["subPlatformId"];
                }
                if (obj.Contains("subGameId"))
                {
                    subGameId = (string)jd["subGameId"];
                }
                // ysdkLoginType arrives as a string. A value that the cast or Convert.ToInt32
                // rejects is swallowed here and leaves the type at 0.
                try
                {
                    if (obj.Contains("ysdkLoginType"))
                    {
                        ysdkLoginType = Convert.ToInt32((string)jd["ysdkLoginType"]);
                    }

                }
                catch
                { }



                LoginData dat = GameManager.gameManager.LoginInfo;
                // When the account differs from the one already in LoginData, the owned-character
                // grid is emptied and HaveLogin is cleared.
                if (dat.AccData.m_account != PlayerPreferenceData.LastAccount)
                {
                    NGUITools.DestroyChildren(m_RecommendServerGrid.transform);
                    PlayerPreferenceData.HaveLogin = false;
                }

                dat.AccData.m_account = PlayerPreferenceData.LastAccount;
                dat.AccData.m_accountName = accountName;

                // Channel id, channel data, game id and game key come from ChanConnector, not from
                // the payload.
                dat.AccData.m_nIdChannel = ChanConnector.GetPlatformId();
                dat.AccData.m_strSession = sessionId;
                dat.AccData.m_strToken = touken;
                dat.AccData.m_strVerifyUrl = verifyUrl;
                dat.AccData.m_strChannelData = ChanConnector.getChannelData();
                dat.AccData.m_strGameId = ChanConnector.getGameId();
                dat.AccData.m_strGameKey = ChanConnector.getGameKey();
                dat.AccData.m_pf = pf;
                dat.AccData.m_pfkey = pfKey;
                dat.AccData.ysdkLoginType = ysdkLoginType;
                dat.AccData.m_accessToken = accessToken;

                dat.AccData.m_time = time;
                dat.AccData.m_sdkUserId = sdkUserId;
                dat.AccData.m_subPlatformId = subPlatformId;
                dat.AccData.m_subGameId = subGameId;

                // On the YSDK channel, a successful login swaps the QQ/WeChat panel for the
                // post-login panel.
                if (ChanConnector.IsYSDKChannel())
                {
                    m_beforeYYBSDKLoginPanel.SetActive(false);
                    m_afterYYBSDKLoginPanel.SetActive(true);
                }
            }

            // These steps also run when the payload is not a JSON object, as long as parsing did
            // not throw.
            AccountInfo.StartGetAccount();
            ShowPlacardPanel();
            // OnClickEnetrGame and OnClickSelectedServerButton read s_IsLogined to choose between
            // server login and SDK login.
            ChanConnector.s_IsLogined = true;

            GameStatics.DeviceActivationMonitor(400);//激活监控点4.0

            ChanConnector.onLoginSuccess(PlayerPreferenceData.LastAccount);
            // Channel "19" also records a login point through BillingManager, as SDKLoginFail
            // does.
            if (ChanConnector.GetChannelId() == "19")
            {
                BillingManager.Instance.OppoPrintPoint(Shark.EOppoPrintType.EOPT_Login);
            }
        }
        catch (Exception e)
        {
            OutLog.Log(123, new object[] { "[Error]:Exception:" + e.Message + "\n" + e.StackTrace });
            Debug.LogErrorFormat("[Error]:Exception:{0}\n{1}", new object[] { e.Message, e.StackTrace });
        }
    }

    private void SDKLoginFail(string jsonMsg)
    {
        // s_IsLogined is cleared before parsing, so a payload that fails to parse still leaves the
        // UI logged out. The iPhone press throttle is also lifted, so the player can retry at
        // once.
        try
        {
            ChanConnector.s_IsLogined = false;

            JsonData jd = JsonMapper.ToObject(jsonMsg);
            IDictionary obj = jd as IDictionary;

            string errorInfo = string.Empty;
            fLastClickTime2 = Time.time - NEXT_PRESS_TIME_DELAY;

            if (obj != null)
            {
                if (obj.Contains("errorInfo"))
                {
                    errorInfo = (string)jd["errorInfo"];
                }
            }


            if (ChanConnector.GetChannelId() == "19")
            {
                BillingManager.Instance.OppoPrintPoint(Shark.EOppoPrintType.EOPT_Login);
            }
        }
        catch (Exception e)
        {
            Debug.LogErrorFormat("[Error]:Exception:{0}\n{1}", new object[] { e.Message, e.StackTrace });
        }
    }

    /// <summary>
    /// Creates a fresh account by using the current DateTime tick count as its name, stores it in
    /// the label, the preferences and LoginData, and connects to the selected server by list index.
    /// HaveLogin is set false here, unlike in StartGameLogin, so the next startup picks a random
    /// recommended server.
    /// </summary>
    public void CreateRole()
    {
        PlayerPreferenceData.LastAccount = DateTime.Now.Ticks.ToString();
        m_lblAccount.text = PlayerPreferenceData.LastAccount;
        GameManager.gameManager.LoginInfo.AccData.m_account = PlayerPreferenceData.LastAccount;

        //这里是点击登录游戏的选中的服务器
        int index = m_selectedServerObj.IndexNumber;
        if (m_lstServer[index] != null)
        {
            PlayerPreferenceData.LastServer = index;
            GameManager.gameManager.LoginInfo.AccData.m_strServerName = m_lstServer[index].ServerName;
            NetworkSystem.Instance.ConnectServer(m_lstServer[index].Ip, m_lstServer[index].Port);
            PlayerPreferenceData.HaveLogin = false;
        }
    }

    /// <summary>
    /// Shows the recommended panel only when one of the other two panels is showing. It moves the
    /// highlight by hiding every grid button's Sprite child and showing the pressed one's, then
    /// rebuilds the recommended list.
    /// </summary>
    private void TuiJianServerBtnOnclick(GameObject go)
    {
        if (m_RecommendServerPanel.activeSelf || m_CommonServerPanel.activeSelf)
        {
            if(!m_TuiJianPanel.activeSelf)
            {
                m_RecommendServerPanel.SetActive(false);
                m_CommonServerPanel.SetActive(false);
                m_TuiJianPanel.SetActive(true);
            }
        }

        for(int i = 0; i< m_CommonServerGrid.GetChildList().Count; i++)
        {
            m_CommonServerGrid.transform.GetChild(i).transform.Find("Sprite").GetComponent<UISprite>().gameObject.SetActive(false);
        }
        go.transform.Find("Sprite").GetComponent<UISprite>().gameObject.SetActive(true);

        InitTuiJianServer();
    }

    /// <summary>
    /// Rebuilds the recommended grid with one item per server whose IsTuiJian is 1, in list order,
    /// then re-lays out the grid and resets its scroll view.
    /// </summary>
    private void InitTuiJianServer()
    {
        NGUITools.DestroyChildren(m_TuijianGrid.transform);//此处要释放内存            
        if (m_lstServer.Count > 0)
        {
            GameObject go = null;
            ServerItemProperty item = null;
            for (int i = 0; i < m_lstServer.Count; i++)
            {
                if (m_lstServer[i].IsTuiJian == 1)
                {
                    go = NGUITools.AddChild(m_TuijianGrid.gameObject, m_serverListItemObj);
                    item = CheckAndAddComp<ServerItemProperty>(go, true);

                    InitServerItemInfo(item, m_lstServer[i], m_CommonScrolView);
                }
            }
        }

        m_TuijianGrid.Reposition();
        m_TuiJianScrolView.ResetPosition();
    }
    /// <summary>
    /// Fills one picker item from a table row. IndexNumber is the row's Id, and it is compared with
    /// the holder's IndexNumber to re-highlight the current server. Items whose start time is still
    /// ahead show the formatted opening time.
    /// </summary>
    void InitServerItemInfo(ServerItemProperty vServerItemProperty, Tab_ServerList vTabServerList, UIScrollView vUiScrollView)
    {
        vServerItemProperty.ServerIP = vTabServerList.Ip;
        vServerItemProperty.IsOwnedAccountPage = false;
        vServerItemProperty.IndexNumber = vTabServerList.Id;
        vServerItemProperty.ServerName = vTabServerList.ServerName;
        vServerItemProperty.m_ServerList = vTabServerList;
        vServerItemProperty.Selected = false;
        vServerItemProperty.m_flag.spriteName = m_ServerState[vTabServerList.ServerState];
        if (vTabServerList.ServerStartTime != -1)
        {
            if(GetNowTime() < vTabServerList.ServerStartTime)
            {                
                vServerItemProperty.SetOpenTime(GetOpenTime(vTabServerList.ServerStartTime));
            }
        }

        // Recommended rows, and the row whose Id equals the list count minus one, get the new and
        // recommend sprites. For 25 servers, that extra row is Id 24.
        if(vTabServerList.IsTuiJian == 1 || vTabServerList.Id == m_lstServer.Count-1)
        {
            vServerItemProperty.m_NewSignSprite.SetActive(true);
            vServerItemProperty.m_TuijianSprite.SetActive(true);
        }

        UIDragScrollView vu = vServerItemProperty.rootObj.GetComponent<UIDragScrollView>();
        if (vu == null)
        {
            vServerItemProperty.rootObj.AddComponent<UIDragScrollView>();
        }

        // An item matching the current selection is highlighted and becomes the static selected
        // item, so the next click can clear its flag.
        if(vServerItemProperty.IndexNumber == m_selectedServerObj.IndexNumber)
        {
            vServerItemProperty.Selected = true;
            m_selectedServerItemProperty = vServerItemProperty;
        }
        UIEventListener.Get(vServerItemProperty.rootObj).onClick = OnServerItemClick;
    }

    /// <summary>
    /// Shows the owned-character panel only when one of the other two panels is showing, then
    /// highlights m_RecommendBtn after hiding every grid button's Sprite child.
    /// </summary>
    public void RecommendServierBtnOnClick(GameObject obj)
    {
        if (!m_RecommendServerPanel.activeSelf)
        {
            if (m_CommonServerPanel.activeSelf || m_TuiJianPanel.activeSelf)
            {
                m_RecommendServerPanel.SetActive(true);
                m_CommonServerPanel.SetActive(false);
                m_TuiJianPanel.SetActive(false);
            }
        }
        for (int i = 0; i< m_CommonServerGrid.GetChildList().Count; i++)
        {
            m_CommonServerGrid.transform.GetChild(i).transform.Find("Sprite").GetComponent<UISprite>().gameObject.SetActive(false);
        }
        m_RecommendBtn.transform.Find("Sprite").GetComponent<UISprite>().gameObject.SetActive(true);
    }

    /// <summary>
    /// Reads the pressed range button's Begin and End, highlights it and lists those servers in the
    /// classic panel.
    /// </summary>
    private void CommomServerBtnOnClick(GameObject go)
    {
        if(m_RecommendServerPanel.activeSelf || m_TuiJianPanel.activeSelf)
        {
            if (!m_CommonServerPanel.activeSelf)
            {
                m_RecommendServerPanel.SetActive(false);
                m_TuiJianPanel.SetActive(false);
                m_CommonServerPanel.SetActive(true);
            }
        }

        CommonServerBtnInfo vCommonServerBtnInfo = CheckAndAddComp<CommonServerBtnInfo>(go, true);
        for (int i = 0; i < m_CommonServerGrid.GetChildList().Count; i++)
        {
            m_CommonServerGrid.transform.GetChild(i).transform.Find("Sprite").GetComponent<UISprite>().gameObject.SetActive(false);
        }
        go.transform.Find("Sprite").GetComponent<UISprite>().gameObject.SetActive(true);

        RefreshServerListview(vCommonServerBtnInfo.Begin, vCommonServerBtnInfo.End);
    }


    /// <summary>
    /// Sends a GET to the auth path on SERVERHTTP. It must run as a coroutine so that the yield
    /// waits for the request, and it calls ShowErrorInfo(true) on a transport error or an empty
    /// body.
    /// </summary>
    public IEnumerator RequestQuickLogin()
    {
        string url = "http://" + SERVERHTTP + "/web/auth?";
        WWW ret = new WWW(url);
        yield return ret;

        if (ret.error != null)
        {
            Debug.LogError("error:" + ret.error);
            ShowErrorInfo(true);
            yield break;
        }

        if (string.IsNullOrEmpty(ret.text))
        {
            ShowErrorInfo(true);
            yield break;
        }

 

    }


    public void ShowErrorInfo(bool isShow)
    {
    }

    /// <summary>
    /// Handles ON_UPDATE_ACCOUNT_LIST. A null or empty list is ignored, so the previous characters
    /// stay. Otherwise the list is replaced, the owned-character grid is refreshed when it is on
    /// screen, and the current selection is checked against the characters.
    /// </summary>
    private void UpdateAccountList(List<OwnedAccountData> lst)
    {
        if (lst == null || lst.Count == 0)
            return;

        m_lstOwnedAccount.Clear();
        m_lstOwnedAccount.AddRange(lst);
        if (m_serverMount.activeSelf && m_RecommendServerPanel.activeSelf)
        {
            InitRecommendServerList();
        }

        // If LastServer is a valid list index and some character is on that server's WorldId, the
        // current selection stands.
        int nOldServerIndex = PlayerPreferenceData.LastServer;
        bool bExist = false;
        if (nOldServerIndex > -1 && nOldServerIndex < m_lstServer.Count)
        {
            Tab_ServerList oldServer = m_lstServer[nOldServerIndex];
            for (int i = 0; i < m_lstOwnedAccount.Count; i++)
            {
                if (m_lstOwnedAccount[i].nServerId == oldServer.WorldId)
                {
                    bExist = true;
                    break;
                }
            }
        }

        // Otherwise LastServer is tried as a key into SecServerList. When a character lives on
        // that server, the server becomes the selection, using the same icon rule as
        // InitSelectedServerButton; with no match, the selection is left as it was.
        if (!bExist)
        {
            Dictionary<int, Tab_ServerList> secServerLsts = GameManager.Instance.LoginInfo.SecServerList;
            Tab_ServerList oldServer = null;
            if (secServerLsts != null && secServerLsts.TryGetValue(nOldServerIndex, out oldServer))
            {
                for (int i = 0; i < m_lstOwnedAccount.Count; i++)
                {
                    if (m_lstOwnedAccount[i].nServerId == oldServer.WorldId)
                    {
                        m_selectedServerObj.ServerIP = oldServer.Ip;
                        m_selectedServerObj.ServerName = oldServer.ServerName;
                        m_selectedServerObj.IndexNumber = nOldServerIndex;
                        m_selectedServerObj.m_stateIcon.spriteName = m_ServerState[oldServer.ServerState];
                        m_selectedServerObj.m_ServerList = oldServer;
                        if (oldServer.ServerStartTime != -1)
                        {
                            if (GetNowTime() < oldServer.ServerStartTime)
                            {
                                m_selectedServerObj.m_stateIcon.spriteName = m_ServerState[3];
                            }
                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs on ANTIADDICTION_CONNECT_FINISH and starts SDK login without stamping the iPhone
    /// throttle.
    /// </summary>
    private void LoginSDK()
    {
        ChanConnector.StartLogin();
    }

    public bool IsPlacardPanelOnShow()
    {
        if (m_GOPlacard != null && m_GOPlacard.activeSelf)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Registers the login, account-list and anti-addiction handlers only for an enter event naming
    /// this UI's root. Awake calls it once with that name, so the handlers exist from the first
    /// show.
    /// </summary>
    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.RegisterEvent<string>(EEventType.OnLoginSuccess, SDKLoginSuccess);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnLoginFail, SDKLoginFail);
        CEventManager.Instance.RegisterEvent<List<OwnedAccountData>>(EEventType.ON_UPDATE_ACCOUNT_LIST, UpdateAccountList);
        CEventManager.Instance.RegisterEvent(EEventType.ANTIADDICTION_CONNECT_FINISH, LoginSDK);
    }

    /// <summary>
    /// Mirror of HandleOnEnable that also removes both effect groups by name.
    /// </summary>
    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
            return;

        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnLoginSuccess, SDKLoginSuccess);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnLoginFail, SDKLoginFail);
        CEventManager.Instance.UnRegisterEvent<List<OwnedAccountData>>(EEventType.ON_UPDATE_ACCOUNT_LIST, UpdateAccountList);
        CEventManager.Instance.UnRegisterEvent(EEventType.ANTIADDICTION_CONNECT_FINISH, LoginSDK);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_LOGIN_BTN);
        EffectManager.Instance.RemoveByGroupName(EFFECT_NAME_GAME_NAME);
    }

    /// <summary>
    /// HandleOnDisable runs first because it needs the effect names and handlers that the lines
    /// below blank out. attrLst is left set so the final loop can clear onClick on the same five
    /// buttons Awake wired.
    /// </summary>
    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.E_UI_Enter, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.E_UI_Exit, HandleOnDisable);


        m_ServerState = null;
        m_ResPlaCard = null;
        m_GOPlacard = null;
        m_lstServer = null;
        EFFECT_NAME_LOGIN_BTN = "";
        EFFECT_NAME_GAME_NAME = "";
        m_lstOwnedAccount = null;
        fLastClickTime = -1;
        fLastClickTime2 = 0;
        NEXT_PRESS_TIME_DELAY = 0;

        m_loginMount = null;
        m_serverMount = null;
        m_CommonServerGrid = null;
        m_RecommendServerGrid = null;
        m_serverListGrid = null;
        m_TuijianGrid = null;
        m_serverListItemObj = null;
        m_CommonServerBtn = null;
        m_BtnScrolView = null;
        m_CommonScrolView = null;
        m_RecommendScrolView = null;
        m_TuiJianScrolView = null;
        m_CommonServerPanel = null;
        m_RecommendServerPanel = null;
        m_TuiJianPanel = null;
        m_selectedServerObj = null;
        m_enterGameButton = null;
        m_selectedServerButton = null;
        m_afterYYBSDKLoginPanel = null;
        m_beforeYYBSDKLoginPanel = null;
        EngineVersionLabel = null;
        ProductVersionLabel = null;
        m_MessageTips = null;
        m_SelectAccountBtn = null;
        m_loginBtnEffectPoint = null;
        m_gameNameEffectPoint = null;
        m_ResPlaCard = null;

        for (int i = 0; i < 5; ++i)
        {
            Utils.RemoveButtonOnClickEnvent(attrLst.m_lstUIButton[i]);
        }

        m_lblAccount = null;        
    }

    #endregion

}
