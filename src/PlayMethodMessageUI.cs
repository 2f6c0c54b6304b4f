/*
 * Shows short gameplay-tip broadcasts in a banner, only for players at or below a
 * server-configured level. A random 180–300 second countdown, advanced from Update, picks the next
 * broadcast-table row that fits the player's level and queues it. It then shows the oldest queued
 * entry unless the open UI or the current scene blocks it. Messages raised through the
 * HomeUIShowPlayMethodTips event with type 0 skip the queue and show at once. Each shown message
 * is also added to the chat system, stays four seconds, and is then hidden along with its effect.
 */
using System.Collections;
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class PlayMethodMessageUI : ComponentBase
{
    /// <summary>
    /// One pending broadcast. Type 0 is shown immediately by AddPlayMethodChat; any other value is
    /// queued, and type 1 is also filtered by CheckLimit. ID is the broadcast-table row that is
    /// saved as the last shown ID unless it is -1.
    /// </summary>
    public class PlayMethodChat
    {
        public int Type { get; set; }

        public int ID { get; set; }

        public ChatInfo ChatUnit { get; set; }

        public PlayMethodChat(int nType, int nId, ChatInfo vChat)
        {
            Type      = nType;
            ID        = nId;
            ChatUnit  = vChat;
        }
    }

    #region Properties
    
    public GameObject    m_Main;
    public UILabel       m_Label;
    public UISprite      m_BgIcon;
    public CommonEffect  m_Effect;
    
    #endregion

    #region MemberVariables

    private bool   m_isOnShow;
    /// <summary>
    /// Seconds left before the next broadcast attempt; reset to a random 180–300 each time it runs
    /// out.
    /// </summary>
    private float  m_TotalTime;
    /// <summary>
    /// Seconds the current message has been visible; UpdateShoutEnd hides the message once this
    /// reaches 4.
    /// </summary>
    private float  m_EndTime;

    Queue<PlayMethodChat> m_ChatQueue = new Queue<PlayMethodChat>();

    //播报配置表
    private Tab_PlayMethodBroadcast m_CacheData;

    #endregion

    public override void Awake()
    {
        InitAttribute();
        m_ChatQueue.Clear();

        // The first broadcast comes only after this initial countdown, not at startup.
        m_TotalTime = RandomHelper.Instance.Range(180, 300);

        Clear();

        // Passes this object's own name to the enable handler, which subscribes to the tips event
        // when IsEqualObjName accepts the name.
        HandleOnEnable(rootObj.name);

        CEventManager.Instance.RegisterEvent<string>(EEventType.EnableButton, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.DisableButton, HandleOnDisable);
    }

    public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.EnableButton, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.DisableButton, HandleOnDisable);

        m_Main      = null;
        m_Label     = null;
        m_BgIcon    = null;
        m_Effect    = null;
        m_ChatQueue = null;
    }

    // 初始化UI资源.
    private void InitAttribute()
    {
        var t_Attr = rootObj.GetComponent<AttributeList>();
        m_Main      = t_Attr.m_lstGameObj[0];
        m_Label     = t_Attr.m_lstGameObj[1].GetComponent<UILabel>();
        m_BgIcon    = t_Attr.m_lstGameObj[2].GetComponent<UISprite>();
        m_Effect    = CheckAndAddComp<CommonEffect>(t_Attr.m_lstGameObj[3], true);

        m_isOnShow = false;
        m_ChatQueue = new Queue<PlayMethodChat>();
    }

    private void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str)) return;

        CEventManager.Instance.RegisterEvent<int, int, ChatInfo>(EEventType.HomeUIShowPlayMethodTips, AddPlayMethodChat);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str)) return;

        CEventManager.Instance.UnRegisterEvent<int, int, ChatInfo>(EEventType.HomeUIShowPlayMethodTips, AddPlayMethodChat);
    }

    public override void Update()
    {
        UpdateShoutEnd();
        FixedUpdate();
    }

    private void FixedUpdate()
    {
        // Above the level limit the countdown is frozen rather than skipped, so it resumes from
        // the same value if the check later passes.
        if (GameManager.gameManager.PlayerDataPool.AttrData.Level > GameManager.gameManager.ServerCfg.PlayMethodBroadcastLimit) return;

        // The countdown keeps running while a message is shown. If it expires then,
        // UpdateShoutMessage returns early and that round is lost, while the timer still resets.
        if (m_TotalTime <= 0)
        {
            var cell = RandomHelper.Instance.Range(180, 300);
            m_TotalTime = cell;
            UpdateShoutMessage();
        }
        else m_TotalTime -= Time.deltaTime;
    }

    private void AddPlayMethodChat(int nType, int nId, ChatInfo vChat)
    {
        if (nType == 0)
        {
            GameManager.gameManager.ChatManager.AddMianSystemMsgByPlayMothod(vChat);

            // Restarting the visible time lets an immediate message replace one already showing
            // and still get its full four seconds.
            m_EndTime       = 0;
            ReSetShoutMessage(vChat.Contents);
            m_isOnShow      = true;
            m_Main.SetActive(m_isOnShow);

            vChat.Recycle();
            return;
        }

        var t_Cmd = new PlayMethodChat(nType, nId, vChat);
        m_ChatQueue.Enqueue(t_Cmd);
    }

    private void GetMessage(int nId)
    {
        Tab_PlayMethodBroadcast vData = DataInstance<Tab_PlayMethodBroadcast>.Instance.GetDataById(nId);
        if (vData.MinLvl <= GameManager.gameManager.PlayerDataPool.AttrData.Level && vData.MaxLvl >= GameManager.gameManager.PlayerDataPool.AttrData.Level)
        {
            m_CacheData = vData;
        }
        else
        {
            // A row outside the player's level range is skipped by trying the next ID, wrapping
            // modulo 11; for example, 10 goes to 0.
            var t_nextID = (nId + 1) % 11;
            GetMessage(t_nextID);
        }
    }

    private void CreatePlayMethodMessage()
    {
        // The search starts after the last shown ID; with a stored 10 it starts at 0.
        var MsgID = (PlayerPreferenceData.LastPlayMethodMessageID + 1) % 11;
        GetMessage(MsgID);

        // m_CacheData is set only by a successful GetMessage and is never cleared in this class,
        // so the fallback to row 0 is reached only before any match.
        if (m_CacheData == null)
        {
            m_CacheData = DataInstance<Tab_PlayMethodBroadcast>.Instance.GetDataById(0);
            string t_str = StrDictionary.GetClientDictionaryString("#{" + m_CacheData.StrDic + "}");
            ChatInfo c = ChatTool.AllocChat();
            c.Init(t_str, false);

            AddPlayMethodChat(1, 0, c);
        }
        else
        {
            string t_str = StrDictionary.GetClientDictionaryString("#{" + m_CacheData.StrDic + "}");
            ChatInfo c = ChatTool.AllocChat();
            c.Init(t_str, false);

            MsgID = m_CacheData.ID;
            AddPlayMethodChat(1, MsgID, c);
        }
    }

    private void UpdateShoutMessage()
    {
        if (LoadingWindow.IsLoading) return;
        if (m_isOnShow) return;

        // Each attempt enqueues a new message first and then shows the oldest entry, so earlier
        // entries are shown before this one.
        CreatePlayMethodMessage();

        if (m_ChatQueue.Count == 0) return;

        var temp = m_ChatQueue.Dequeue();
        if (temp == null) return;

        // A blocked entry has already been dequeued and is not put back.
        if (!CheckLimit(temp.Type)) return;

        if (temp.ID != -1)
        {
            PlayerPreferenceData.LastPlayMethodMessageID = temp.ID;
        }

        // The chat text is read for both the chat system and the label before Recycle returns the
        // ChatInfo.
        GameManager.gameManager.ChatManager.AddMianSystemMsgByPlayMothod(temp.ChatUnit);

        ReSetShoutMessage(temp.ChatUnit.Contents);
        m_isOnShow = true;
        m_Main.SetActive(m_isOnShow);
        temp.ChatUnit.Recycle();
    }

    private void UpdateShoutEnd()
    {
        if (m_isOnShow)
        {
            m_EndTime += Time.deltaTime;

            if (m_EndTime >= 4.0f)
            {
                Clear();
                m_isOnShow = false;
                m_Main.SetActive(m_isOnShow);

                m_EndTime = 0;

                m_Effect.EffectInactive();
            }
        }
    }

    bool CheckLimit(int nType)
    {
        // Only type 1 entries are filtered; every other type passes.
        if (nType == 1)
        {
            //如果打造界面已经打开  不显示玩法系统 喊话
            if (UIManager.GetUIByUIInfo(222) != null || UIManager.GetUIByUIInfo(223))
                return false;
            //活动场景、战斗场景、副本场景  不显示玩法系统 喊话
            if (GameManager.gameManager.RunningScene == (int)ESceneID.TestTwo || GameManager.gameManager.RunningScene == (int)ESceneID.KnightHideout
                || GameManager.gameManager.RunningScene == (int)ESceneID.DefendaceCar)
                return false;
        }

        return true;
    }

    public void ReSetShoutMessage(string msg)
    {
        Clear();

        UIManager.SetLabel(m_Label, msg);

        StartCoroutineManager.inst.StartCoroutine(PlayEffect());
    }

    IEnumerator PlayEffect()
    {
        yield return new WaitForEndOfFrame();
        // Waiting until the end of the frame means the background sprite's size is read after the
        // new label text was set. The effect's height is 80% of the sprite's, so a height of 50
        // gives 40.
        m_Effect.EffectActive(m_BgIcon.width, (int)(m_BgIcon.height * 0.8f));
    }

    private void Clear()
    {
        m_Label.text = "";
    }
}
