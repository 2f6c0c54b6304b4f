/*
 * Drives a guild summons popup: a received summons message fills in the caller's head icon, level,
 * name, VIP level and guild position, then starts a ten-step countdown that closes the popup when
 * it runs out. InitAttrbutes binds every widget by index from the root's AttributeList and
 * subscribes to events, while Dispose unsubscribes and releases them, so the two must stay paired.
 * InitGuildZhaoJi is the entry point for each summons, Update ticks the countdown once per server
 * second, and the close and go-to buttons end it. The shared flags bIsChat and m_bIsCountDown keep
 * the popup, the main chat show/hide event and the timer in step.
 */
using UnityEngine;
using Games.GlobeDefine;
using Shark;
using System;
using System.Collections.Generic;

public class GuildZhaoJiLogic : ComponentBase
{
    GameObject m_ActivityObj;
    UILabel m_TimeLimitl;
    UISprite m_MenPai;
    UILabel m_LevelLabel;
    UISprite m_LevelBg;
    UILabel m_NameLabel;
    UILabel m_VipLvl;
    UILabel m_GuildPosition;
    GameObject m_EffectRoot1;
    GameObject m_EffectRoot2;
    GameObject m_Effect2;

    /// <summary>
    /// Set by InitGuildZhaoJi once the popup is filled in, and cleared on close, so Update only
    /// counts while a summons is showing.
    /// </summary>
    bool m_bIsCountDown;
    int m_nCountDownTime;
    /// <summary>
    /// Second component of the last server time Update handled. -1 means none yet, so the first
    /// Update after a summons ticks at once.
    /// </summary>
    int m_nLastSecond;
    /// <summary>
    /// Index 0 is empty and entries 1 to 6 come from the string dictionary. It is indexed directly
    /// by the message's GuildPosition.
    /// </summary>
    string[] m_GuildPostitionStr;

    Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildZhaoJi_Ret m_Data;

    /// <summary>
    /// True while this popup has asked the main chat to show. It makes InitGuildZhaoJi fire the
    /// show event only once per open, and CloseBtnOnClick clears it.
    /// </summary>
    bool bIsChat;

    public override void Awake()
    {
        InitAttrbutes();
    }

    private void InitAttrbutes()
    {
        m_nCountDownTime = -1;
        m_nLastSecond = -1;
        bIsChat = false;
        m_bIsCountDown = false;
        m_GuildPostitionStr = new string[] {"",
            StrDictionary.GetSimpleString(1662291, new object[] {}),
            StrDictionary.GetSimpleString(1662292, new object[] {}),
            StrDictionary.GetSimpleString(1662293, new object[] {}),
            StrDictionary.GetSimpleString(1662294, new object[] {}),
            StrDictionary.GetSimpleString(1662295, new object[] {}),
            StrDictionary.GetSimpleString(1662296, new object[] {})
            };

        // The widgets come from the prefab's AttributeList by position, so indices 0 to 13 and 23
        // must match that list's order. Dispose reads the same indices 11 to 13.
        List<GameObject> _lstGameObj = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        m_ActivityObj = _lstGameObj[0];
        m_TimeLimitl = _lstGameObj[1].GetComponent<UILabel>();
        m_MenPai = _lstGameObj[2].GetComponent<UISprite>();
        m_LevelLabel = _lstGameObj[3].GetComponent<UILabel>();
        m_LevelBg = _lstGameObj[4].GetComponent<UISprite>();
        m_NameLabel = _lstGameObj[5].GetComponent<UILabel>();
        m_VipLvl = _lstGameObj[6].GetComponent<UILabel>();
        m_GuildPosition = _lstGameObj[7].GetComponent<UILabel>();
        m_EffectRoot1 = _lstGameObj[8];
        m_EffectRoot2 = _lstGameObj[9];
        m_Effect2 = _lstGameObj[10];

        // When the scale tween on object 11 finishes, it resets the effect of a LimitActivityLogic
        // on object 23. That component is added if it is absent.
        _lstGameObj[11].GetComponent<TweenScale>().onFinished.Add(new EventDelegate(CheckAndAddComp<LimitActivityLogic>(_lstGameObj[23], true).ResetEffect));

        _lstGameObj[12].GetComponent<UIButton>().onClick.Add(new EventDelegate(CloseBtnOnClick));
        _lstGameObj[13].GetComponent<UIButton>().onClick.Add(new EventDelegate(GoToBtnOnClick));

        // Subscribes to the chat and summons events right after binding, so a summons can't arrive
        // before the widgets exist.
        OnEnable();
    }

    void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<bool, EMainChatBtnOpt>(EEventType.ET_CHAT_MAIN_CHAT_SHOW_Or_HIDE, MainChatBtnOpt);
        CEventManager.Instance.RegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildZhaoJi_Ret>(EEventType.ET_REEIVE_GUILD_ZHAOJIN, InitGuildZhaoJi);
    }
    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<bool, EMainChatBtnOpt>(EEventType.ET_CHAT_MAIN_CHAT_SHOW_Or_HIDE, MainChatBtnOpt);
        CEventManager.Instance.UnRegisterEvent<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildZhaoJi_Ret>(EEventType.ET_REEIVE_GUILD_ZHAOJIN, InitGuildZhaoJi);
    }

    public override void Update()
    {
        if (m_bIsCountDown)
        {
            DateTime dtTemp = TimeCheckHelp.GetCurServerDateTime();
            // Only the change of the Seconds field counts as a tick, so at most one step happens
            // per server second whatever the frame rate.
            if (m_nLastSecond != dtTemp.Second)
            {
                m_nLastSecond = dtTemp.Second;
                // Starting from 10, ten ticks show 00:09 down to 00:00, and the eleventh tick
                // finds 0 and closes the popup.
                if (m_nCountDownTime <= 0)//倒计时结束
                {
                    m_bIsCountDown = false;
                    CloseBtnOnClick();
                }
                --m_nCountDownTime;
                SetTime();
            }
        }
    }

    void MainChatBtnOpt(bool bIsOpen, EMainChatBtnOpt eType)
    {
        // Only OpenMain events move the popup. The MainChat events this class fires are ignored
        // here.
        if (eType != EMainChatBtnOpt.OpenMain)
        {
            return;
        }
        if (bIsOpen)
        {
            // Lifts the popup 120 units while the main chat is open and lowers it back on close.
            // The offsets must stay symmetric or the popup drifts.
            this.m_ActivityObj.transform.localPosition += new Vector3(0f, 120f, 0f);
        }
        else
        {
            this.m_ActivityObj.transform.localPosition -= new Vector3(0f, 120f, 0f);
        }
    }
    void SetTime()
    {
        // Pads single digits: 7 gives "00:07" and 10 gives "00:10".
        m_TimeLimitl.text = "00:" + (m_nCountDownTime > 9 ? m_nCountDownTime.ToString() : "0" + m_nCountDownTime);
    }
    void InitGuildZhaoJi(Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildZhaoJi_Ret vMsg)
    {
        // Stops the countdown while the new summons is applied, so a second message restarts the
        // timer at 10 instead of carrying on the old count.
        m_bIsCountDown = false;
        m_nCountDownTime = 10;
        SetTime();
        m_Data = vMsg;
        if (bIsChat == false)
        {
            CEventManager.Instance.FireEvent(EEventType.ET_CHAT_MAIN_CHAT_SHOW_Or_HIDE, true, EMainChatBtnOpt.MainChat);
            bIsChat = true;
            m_ActivityObj.SetActive(true);
        }

        // Integer division drops the last digit, so 23 becomes 20. That rounded id is what the
        // occupation table is looked up by.
        int i = vMsg.TargetMenPai / 10 * 10;
        Tab_OccupationBase tabOccupationBase = DataInstance<Tab_OccupationBase>.Instance.GetDataById(i);
        // The head picture is found through a chain of table lookups, occupation to role base to
        // char model. It is only changed when each step exists and isn't -1, otherwise the
        // previous sprite stays.
        if (tabOccupationBase != null && tabOccupationBase.RoleBaseId != -1)
        {
            Tab_RoleBaseAttr tabRoleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(tabOccupationBase.RoleBaseId);
            if (tabRoleBaseAttr != null && tabRoleBaseAttr.CharModelID != -1)
            {
                Tab_CharModel tabCharModel = DataInstance<Tab_CharModel>.Instance.GetDataById(tabRoleBaseAttr.CharModelID);
                m_MenPai.spriteName = tabCharModel.HeadPic;
            }
        }

        int zhuanSheng = 370;
        // A level above 370 shows the excess on the first background: 400 shows "30" with
        // DianFengLvl_00, and 370 shows "370" with DianFengLvl_01.
        if (vMsg.TargetLvl > zhuanSheng)  // 转生一次
        {
            m_LevelLabel.text = (vMsg.TargetLvl - zhuanSheng).ToString();
            m_LevelBg.spriteName = "DianFengLvl_00";
        }
        else
        {
            m_LevelLabel.text = vMsg.TargetLvl.ToString();
            m_LevelBg.spriteName = "DianFengLvl_01";
        }
        m_NameLabel.text = vMsg.TargetName;
        m_VipLvl.text = "VIP" + vMsg.TargetVipLvl;
        m_GuildPosition.text = m_GuildPostitionStr[vMsg.GuildPosition];

        // The Effect2 prefab is instantiated under EffectRoot2 only when that root is empty, so
        // repeated summonses reuse one instance.
        if (m_EffectRoot2.transform.childCount == 0)
        {
            NGUITools.AddChild(m_EffectRoot2, m_Effect2);
        }
        m_bIsCountDown = true;
    }

    public void GoToBtnOnClick()
    {
        int curSceneID = GameManager.gameManager.PlayerDataPool.CurSceneClassId;
        // Navigation is refused when the current scene class id is 600 or the hotfix utility
        // reports a KuaFu activity scene. No effect or sound plays in that case.
        if (curSceneID == 600 || ixlavo.hotfix.Utils.IsInKuaFuActivityScene(curSceneID))
        {
            return;
        }

        EffectManager.Instance.CreateEffect("UIEffect/BG_ui_zjm_huodong_Guild_01", m_EffectRoot1, 0, "BG_ui_zjm_huodong_Guild_01");
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        // m_Data is null until the first summons arrives, so the button then only plays feedback.
        if (m_Data != null)
        {
            ChatTool.GoToPosition(m_Data.SceneId, m_Data.SceneInstId, m_Data.PosX, m_Data.PosZ);
        }
    }
    public void CloseBtnOnClick()
    {
        m_ActivityObj.SetActive(false);

        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        // Tells the main chat to hide and resets the flags so the next summons fires the show
        // event again and restarts the countdown.
        CEventManager.Instance.FireEvent(EEventType.ET_CHAT_MAIN_CHAT_SHOW_Or_HIDE, false, EMainChatBtnOpt.MainChat);
        bIsChat = false;
        m_bIsCountDown = false;
    }

    public override void Dispose()
    {
        // Unsubscribes first so no event can reach the widgets after they are nulled.
        OnDisable();
        m_nCountDownTime = -1;
        m_nLastSecond = -1;
        bIsChat = false;
        m_bIsCountDown = false;
        m_GuildPostitionStr = new string[] {"",
            StrDictionary.GetSimpleString(1662291, new object[] {}),
            StrDictionary.GetSimpleString(1662292, new object[] {}),
            StrDictionary.GetSimpleString(1662293, new object[] {}),
            StrDictionary.GetSimpleString(1662294, new object[] {}),
            StrDictionary.GetSimpleString(1662295, new object[] {}),
            StrDictionary.GetSimpleString(1662296, new object[] {})
            };

        List<GameObject> _lstGameObj = rootTransform.GetComponent<AttributeList>().m_lstGameObj;
        m_ActivityObj = null;
        m_TimeLimitl = null;
        m_MenPai = null;
        m_LevelLabel = null;
        m_LevelBg = null;
        m_NameLabel = null;
        m_VipLvl = null;
        m_GuildPosition = null;
        m_EffectRoot1 = null;
        m_EffectRoot2 = null;
        m_Effect2 = null;

        // Clears the listeners added in InitAttrbutes on the same objects 11 to 13.
        _lstGameObj[11].GetComponent<TweenScale>().onFinished.Clear();
        _lstGameObj[12].GetComponent<UIButton>().onClick.Clear();
        _lstGameObj[13].GetComponent<UIButton>().onClick.Clear();
    }
}
