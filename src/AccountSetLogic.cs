/*
 * Drives an account settings panel. On Awake it binds widgets and ten button handlers by index
 * from the root object's AttributeList. It then fills the head icon, level, name and server labels
 * from player data. The handlers open UI 177 and refresh notices once it is shown, toggle a share
 * panel, send two kinds of link share built from config strings, log out to the login screen, copy
 * player details to the clipboard, and submit a suggestion of up to 50 characters. Dispose drops
 * the widget references and strips click handlers from every listed button.
 */
using Games.LogicObj;
using Shark;
using System.Collections.Generic;
using ixlavo.hotfix;
using UnityEngine;

public class AccountSetLogic : ComponentBase
{
    private UISprite m_HeadIcon;

    private UILabel m_LevelLabel;

    private UILabel m_NameLabel;

    private UILabel m_ServerName;

    private GameObject m_SharePanel;

    private GameObject m_SelectAccountBtn;

    private UILabel m_SuggestionLabel;

    private UIInput m_SuggestionInput;

    /// <summary>
    /// Text from dictionary key #{1669162}, loaded once in InitInspector. It is written into
    /// m_SuggestionLabel on Awake and again after each successful send.
    /// </summary>
    private string m_Suggestion;

    /// <summary>
    /// Depends on the AttributeList order: at least 8 game objects, with indices 0–7 bound to the
    /// fields below. It also needs at least 10 buttons, with indices 0–9 wired to the handlers. A
    /// shorter list throws when it is indexed.
    /// </summary>
    private void InitInspector()
    {
        m_Suggestion = StrDictionary.GetClientDictionaryString("#{1669162}");
        AttributeList component = base.rootObj.GetComponent<AttributeList>();
        List<GameObject> lstGameObj = component.m_lstGameObj;
        m_HeadIcon = lstGameObj[0].GetComponent<UISprite>();
        m_LevelLabel = lstGameObj[1].GetComponent<UILabel>();
        m_NameLabel = lstGameObj[2].GetComponent<UILabel>();
        m_ServerName = lstGameObj[3].GetComponent<UILabel>();
        m_SharePanel = lstGameObj[4];
        m_SelectAccountBtn = lstGameObj[5];
        m_SuggestionLabel = lstGameObj[6].GetComponent<UILabel>();
        m_SuggestionInput = lstGameObj[7].GetComponent<UIInput>();
        List<UIButton> lstUIButton = component.m_lstUIButton;
        lstUIButton[0].onClick.Add(new EventDelegate(OnClickSendBtn));
        lstUIButton[1].onClick.Add(new EventDelegate(ShowSharePanel));
        lstUIButton[2].onClick.Add(new EventDelegate(NoticeBtnOnClick));
        lstUIButton[3].onClick.Add(new EventDelegate(SelectRoleBtnOnClick));
        lstUIButton[4].onClick.Add(new EventDelegate(SelectServerBtnOnClick));
        lstUIButton[5].onClick.Add(new EventDelegate(SelectAccountBtnOnClick));
        lstUIButton[6].onClick.Add(new EventDelegate(CopyPlayerInfoBtnOnClick));
        lstUIButton[7].onClick.Add(new EventDelegate(CloseSharePanel));
        lstUIButton[8].onClick.Add(new EventDelegate(ShareFriendBtnOnClick));
        lstUIButton[9].onClick.Add(new EventDelegate(ShareQuanBtnOnClick));
    }

    public override void Awake()
    {
        // Must run first, because InitPlayerInfo and the label assignment below use the widget
        // fields it sets.
        InitInspector();
        InitPlayerInfo();
        m_SuggestionLabel.text = m_Suggestion;
    }

    public override void Dispose()
    {
        m_HeadIcon = null;
        m_LevelLabel = null;
        m_NameLabel = null;
        m_ServerName = null;
        m_SharePanel = null;
        m_SelectAccountBtn = null;
        m_SuggestionLabel = null;
        m_SuggestionInput = null;
        List<UIButton> lstUIButton = base.rootObj.GetComponent<AttributeList>().m_lstUIButton;
        for (int i = 0; i < lstUIButton.Count; i++)
        {
            Utils.RemoveButtonOnClickEnvent(lstUIButton[i]);
        }
    }

    private void InitPlayerInfo()
    {
        // Walks MenPai to occupation, then role base, then char model, then HeadPic. A -1 id or a
        // missing row at the first two steps leaves the head icon sprite unchanged.
        Tab_OccupationBase dataById = DataInstance<Tab_OccupationBase>.Instance.GetDataById(GameManager.gameManager.PlayerDataPool.AttrData.MenPai);
        if (dataById != null && dataById.RoleBaseId != -1)
        {
            Tab_RoleBaseAttr dataById2 = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(dataById.RoleBaseId);
            if (dataById2 != null && dataById2.CharModelID != -1)
            {
                Tab_CharModel dataById3 = DataInstance<Tab_CharModel>.Instance.GetDataById(dataById2.CharModelID);
                m_HeadIcon.spriteName = dataById3.HeadPic;
            }
        }
        m_LevelLabel.text = GameManager.gameManager.PlayerDataPool.AttrData.Level.ToString();
        m_NameLabel.text = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName;
        m_ServerName.text = GameManager.gameManager.LoginInfo.AccData.m_strServerName;
    }

    public void NoticeBtnOnClick()
    {
        // The callback runs once the UI has been shown. It ignores the success flag.
        UIManager.ShowUI(177, OnShowPlacardUIOver, new object[0]);
    }

    private void OnShowPlacardUIOver(bool bSucc, params object[] param)
    {
        CEventManager.Instance.FireEvent(EEventType.BAG_ENABLE_REDPOINT, true);
        AccountInfo.GetSystemNotice();
    }

    public void ShowSharePanel()
    {
        // Opening an already open panel does nothing except replay the sound below.
        if (!m_SharePanel.activeSelf)
        {
            m_SharePanel.SetActive(true);
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
    }

    public void CloseSharePanel()
    {
        // Unlike ShowSharePanel, the sound plays only when the panel was actually open.
        if (m_SharePanel.activeSelf)
        {
            m_SharePanel.SetActive(false);
            GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        }
    }

    public void ShareFriendBtnOnClick()
    {
        // Config rows 17, 15 and 16 are passed to sendLinkContent in the order 16, 17, 15.
        // ShareQuanBtnOnClick sends the same strings and differs only in the first argument (0
        // here, 1 there).
        string stringParam = DataInstance<Tab_ClientConfig>.Instance.GetDataById(17).StringParam;
        string stringParam2 = DataInstance<Tab_ClientConfig>.Instance.GetDataById(15).StringParam;
        string stringParam3 = DataInstance<Tab_ClientConfig>.Instance.GetDataById(16).StringParam;
        WeiXinShareConnector.sendLinkContent(0, stringParam3, stringParam, stringParam2);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
    }

    public void ShareQuanBtnOnClick()
    {
        string stringParam = DataInstance<Tab_ClientConfig>.Instance.GetDataById(17).StringParam;
        string stringParam2 = DataInstance<Tab_ClientConfig>.Instance.GetDataById(15).StringParam;
        string stringParam3 = DataInstance<Tab_ClientConfig>.Instance.GetDataById(16).StringParam;
        WeiXinShareConnector.sendLinkContent(1, stringParam3, stringParam, stringParam2);
        GameManager.gameManager.SoundManager.PlaySoundEffect(22021);
    }

    public void SelectRoleBtnOnClick()
    {
    }

    public void SelectServerBtnOnClick()
    {
    }

    public void SelectAccountBtnOnClick()
    {
        // The order is: close UI 177, log out of the channel SDK, then return to the login flow.
        UIManager.CloseUI(177, true, false, null, new object[0]);
        ChanConnector.ManualLogout();
        GameManager.Instance.BackToLogin();
    }

    public void OnClickSendBtn()
    {
        // Validation order: an empty input shows tip 1669163, and a value longer than 50
        // characters shows tip 1669164. For example, 51 characters are rejected and exactly 50 are
        // sent. Both cases return before anything is sent.
        if (string.IsNullOrEmpty(m_SuggestionInput.value))
        {
            MessageTipManager.ShowTips(1669163);
            return;
        }
        if (m_SuggestionInput.value.Length > 50)
        {
            MessageTipManager.ShowTips(1669164);
            return;
        }
        CG_Suggest cG_Suggest = new CG_Suggest();
        cG_Suggest.PlatformId = ChanConnector.GetPlatformEnName();
        cG_Suggest.PlatformName = ChanConnector.GetPlatformCnName();
        cG_Suggest.ChannelId = ChanConnector.GetChannelId();
        cG_Suggest.ChannelName = ChanConnector.GetChannelName();
        cG_Suggest.DeviceId = SystemInfo.deviceUniqueIdentifier;
        cG_Suggest.DeviceName = SystemInfo.deviceModel;
        // Each branch assigns a fixed id and name per runtime platform. Android gets "3", iPhone
        // player gets "4" and every other platform gets "5". These are the values that end up in
        // the message.
        if (Application.platform == RuntimePlatform.Android)
        {
            cG_Suggest.DeviceId = "3";
            cG_Suggest.DeviceName = "android device";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            cG_Suggest.DeviceId = "4";
            cG_Suggest.DeviceName = "iOS device";
        }
        else
        {
            cG_Suggest.DeviceId = "5";
            cG_Suggest.DeviceName = "other device";
        }
        cG_Suggest.Suggestion = m_SuggestionInput.value;
        NetworkSystem.Instance.SendMessage(cG_Suggest);
        // After sending, the label is reset to the stored dictionary text and the input is
        // cleared, followed by tip 1669165.
        m_SuggestionLabel.text = m_Suggestion;
        m_SuggestionInput.value = null;
        MessageTipManager.ShowTips(1669165);
    }

    public void CopyPlayerInfoBtnOnClick()
    {
        // Nothing is copied when there is no main player. The text is dictionary string
        // #{1669166}, then the role name, a CRLF with "id：" and the GUID, another CRLF, then
        // #{1669167} and the server name.
        if (Singleton<ObjManager>.Instance.MainPlayer != null)
        {
            PushNotificationConnector.CopyTextToClipboard(StrDictionary.GetClientDictionaryString("#{1669166}") + Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName + "\r\nid：" + Singleton<ObjManager>.Instance.MainPlayer.GUID + "\r\n" + StrDictionary.GetClientDictionaryString("#{1669167}") + GameManager.gameManager.LoginInfo.AccData.m_strServerName);
            MessageTipManager.ShowTips(StrDictionary.GetClientDictionaryString("#{60015}"));
        }
    }
}
