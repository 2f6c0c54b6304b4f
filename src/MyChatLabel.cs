/*
 * Renders one chat message into an NGUI bubble: a sender header (name, VIP, level, server, time,
 * head icon), the message text with inline animated emotions and clickable links, an optional big
 * emotion, and a background sized to fit. Awake takes the child widgets from the root's
 * AttributeList and records their starting layout. Each SetChatInfo call runs a fixed pipeline:
 * header, text build, resize, big emotion, then head and bubble decorations. The text build starts
 * by restoring the recorded layout in Init. It then rewrites one string in stages (name prefix,
 * emotion placeholders and line breaks, link markup, colors) and shifts the start positions in
 * m_UrlDataList after every insertion or removal. Clicks on the text look up the link under the
 * pointer in that list; clicks on the head icon ask the server for the sender's details.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using ixlavo.hotfix;

public class MyChatLabel : ComponentBase
{
    /// <summary>
    /// Only a starting value: Awake replaces it with (LabelHeight - spacingY) * 2 - 2, the width
    /// and height given to every inline emotion sprite.
    /// </summary>
    private int EmotionWidth = 32;
    /// <summary>
    /// Two full-width spaces. Each inline emotion symbol is replaced by this string so the text
    /// leaves a gap for the sprite to sit over. Init also measures it to get the base line height
    /// and SPACE_WIDTH.
    /// </summary>
    private string SPACE_STRING = "　　";
    /// <summary>
    /// Guid of the message shown, -1 until SetChatInfo completes; OnHeadIconBtnClick sends it in
    /// the user-info request.
    /// </summary>
    private long SendGuid=-1;
    private string RETURN_STRING = "\n";
    /// <summary>
    /// Horizontal spacings for the header in SetChatBoardInfo. Each is multiplied by -1 when the
    /// main player sent the message, so the header layout mirrors to the other side.
    /// </summary>
    private float NameOffsetX = 4;
    private float VipPosX = -24;
    private float KuaFuPosX = -80;
    private float NormalPosX = -30;
    private float ServerNamePosX = 10;
    private float SendTimePosX = 10;
    /// <summary>
    /// Padding added to the big emotion sprite's size to get the background size in SetBigEmotion.
    /// </summary>
    private int BigEmotionOffsetX = 40;
    private int BigEmotionOffsetY = 30;
    /// <summary>
    /// Sprite names for the level badge: the first is used when the level is above 370, the second
    /// otherwise.
    /// </summary>
    private string DianFengLvl = "DianFengLvl_00";
    private string NormalLvl = "DianFengLvl_01";

    private UILabel mLabel;
    public UILabel MyLabel
    {
        get
        {
            return mLabel;
        }
    }
    private Transform mEmotionRoot;
    private UISprite mChannal;
    private UILabel mVIPLabel;
    private UILabel mName;
    private UILabel mLevel;
    private UILabel m_FriendLvl;
    private UISprite mHeadIcon;

    private UISprite mHeadPeiShi;
    private UISprite mBackGround;

    private GameObject EmotionPrefab;
    private UISprite m_SoundSprite; //语音消息图示
    private UILabel m_SendTime;
    private UILabel m_FriendVip;

    private UILabel m_ServerName;
    private Transform m_NameParent;
    /// <summary>
    /// Copied from IsMainPlayerSend in SetChatInfo; AutoChangeSize uses it to push short text
    /// against the right edge.
    /// </summary>
    bool isRight = false;

    /// <summary>
    /// Optional child named "BigEmotion" under the background, found in InitInspector;
    /// SetBigEmotion returns at once when it is missing.
    /// </summary>
    UISprite mBigEmotionSp;

    private Games.LogicObj.Obj_MainPlayer vMainPlayer
    {
        get { return ObjManager.Instance.MainPlayer; }
    }

  
    /// <summary>
    /// Maps the root's AttributeList slots to widgets by fixed index, from 0 (text label) to 15
    /// (name parent), so the list must have at least 16 entries. A null slot leaves its field null,
    /// and most later steps skip that widget.
    /// </summary>
    private void InitInspector()
    {
        AttributeList mAttributeList = rootTransform.GetComponent<AttributeList>();
        List<GameObject> alst = mAttributeList.m_lstGameObj;
        if (alst[0] != null)
        {
            mLabel = alst[0].GetComponent<UILabel>();
        }

        if (alst[1] != null)
        {
            mEmotionRoot = alst[1].transform;
        }

        if (alst[2] != null)
        {
            mChannal = alst[2].GetComponent<UISprite>();
        }

        if (alst[3] != null)
        {
            mVIPLabel = alst[3].GetComponent<UILabel>();
        }

        if (alst[4] != null)
        {
            mName = alst[4].GetComponent<UILabel>();
        }

        if (alst[5] != null)
        {
            mLevel = alst[5].GetComponent<UILabel>();
        }
        
        if (alst[6] != null)
        {
            m_FriendLvl = alst[6].GetComponent<UILabel>();
        } 

        if (alst[7] != null)
        {
            mHeadIcon = alst[7].GetComponent<UISprite>();
        }
        if (alst[8] != null)
        {
            mHeadPeiShi = alst[8].GetComponent<UISprite>();
        }

        if (alst[9] != null)
        {
            mBackGround = alst[9].GetComponent<UISprite>();
        }
        if (alst[10] != null)
        {
            EmotionPrefab = alst[10];
        }
        if (alst[11] != null)
        {
            m_SoundSprite = alst[11].GetComponent<UISprite>();
        }
        if (alst[12] != null)
        {
            m_SendTime = alst[12].GetComponent<UILabel>();
        }
        if (alst[13] != null)
        {
            m_FriendVip = alst[13].GetComponent<UILabel>();
        }

        if (alst[14] != null)
        {
            m_ServerName = alst[14].GetComponent<UILabel>();
        }
        if (alst[15] != null)
        {
            m_NameParent = alst[15].transform;
        }
        if (mBackGround != null)
        {
            Transform mBigEmotion = mBackGround.transform.Find("BigEmotion");//表情图
            if (mBigEmotion != null)
            {
                mBigEmotionSp = mBigEmotion.GetComponent<UISprite>();
            }
        }
        // Only the first UIButton in the list is wired, to OnHeadIconBtnClick, and only when the
        // list has one and it is not null.
        if (mAttributeList.m_lstUIButton.Count > 0 && mAttributeList.m_lstUIButton[0] != null)
        { 
            EventDelegate.Add(mAttributeList.m_lstUIButton[0].onClick, OnHeadIconBtnClick);
        }
    }

   
    ChatInfo m_CacheChatInfo = null;
    public ChatInfo CacheChatInfo { get { return m_CacheChatInfo; } }
    private ChatManager ChatManager { get { return GameManager.gameManager.ChatManager; } }


    /// <summary>
    /// The order matters. The window is stored first because the board and text steps check
    /// m_ChatWindow. SetChatBoardInfo sets IsContainName, which SetText reads. isRight must be set
    /// before AutoChangeSize. SetBigEmotion runs after AutoChangeSize so its background size wins.
    /// </summary>
    public void SetChatInfo(ChatInfo chatInfo, ChatWindow chatWindow)
    {
        try
        {
            m_CacheChatInfo = chatInfo;
            SetChatWindow(chatWindow);
            SetChatBoardInfo(chatInfo);
            SetText(chatInfo);
            isRight = chatInfo.IsMainPlayerSend;
            AutoChangeSize();
            SetBigEmotion(chatInfo.EmotionId);
            SetPeiShiInfo(chatInfo);
            SendGuid = chatInfo.Guid;
        }
        catch (Exception e)
        {
            // Errors are logged together with the raw message text and not rethrown, so a failing
            // message can leave the bubble partly updated.
            Debug.LogError(chatInfo.Contents);
            Debug.LogError(e);
        }
    }

    ChatWindow m_ChatWindow = null;
    /// <summary>
    /// A non-null window means this label is shown inside the chat window. In that case a big
    /// emotion is not drawn, the message text is kept even when there is an emotion id, and the
    /// root collider and drag-scroll are turned off.
    /// </summary>
    private void SetChatWindow(ChatWindow window)
    {
        m_ChatWindow = window;
        if (window != null)
        {
            UIDragScrollView mViewScroll = rootObj.GetComponent<UIDragScrollView>();
            if (mViewScroll != null) mViewScroll.enabled = false;
        }
    }

    /// <summary>
    /// Baseline layout recorded once in Awake. Init writes these values back before every render so
    /// that size and position changes from the previous message do not build up.
    /// </summary>
    int LabelHeight;
    int LabelWidth;//data label
    int LabelPosX;//data label

    
    int BackGroundWidth;
    int ChannalPosY;
    float SoundSpriteOffsetX;

	public override void Awake ()
	{
        InitInspector();
		LabelHeight = mLabel.height;
        LabelWidth = mLabel.width;
        LabelPosX = (int)mLabel.transform.localPosition.x;

        // Example: label height 30 and spacingY 4 give (30 - 4) * 2 - 2 = 50 pixels per emotion.
        EmotionWidth = (LabelHeight - mLabel.spacingY) * 2 - 2;

        if (mBackGround != null)
        {
            BackGroundWidth = mBackGround.width;
        }
        if (mChannal != null)
        {
            ChannalPosY = (int)mChannal.transform.localPosition.y;
        }

        if (m_SoundSprite != null)
        {
            SoundSpriteOffsetX = m_SoundSprite.transform.localPosition.x;
        }
	}

    /// <summary>
    /// Only clears the cached references; it does not destroy the widgets or the pooled emotion
    /// sprites they point to.
    /// </summary>
    public override void Dispose()
    {
        mLabel = null;
        mEmotionRoot = null;
        mChannal = null;
        mVIPLabel = null;
        mName = null;
        mLevel = null;
        m_FriendLvl = null;
        mHeadIcon = null;
        mHeadPeiShi = null;
        mBackGround = null;
        EmotionPrefab = null;
        m_SoundSprite = null;
        m_SendTime = null;
        m_FriendVip = null;
        m_ServerName = null;
        m_NameParent = null;
        mBigEmotionSp = null;
    }

    private const int OFFSET = 0;

    /// <summary>
    /// Runs at the start of every SetText. It resets the label x, background width, channel y and
    /// sound icon to the Awake baseline, clears the per-message link list, and measures
    /// SPACE_STRING with the label's font settings. If the label or the emotion root is missing it
    /// logs and returns early, and the rest is skipped.
    /// </summary>
    void Init()
    {
        if (mLabel == null)
        {
            Debug.LogError("MyChatLabel : memeber 'label' is Null!!");
            return;
        }
        if (mEmotionRoot == null)
        {
            Debug.LogError("MyChatLabel : memeber 'mEmotionRoot' is Null!!");
            return;
        }

        Vector3 pos = mLabel.transform.localPosition;
        pos.x = LabelPosX;
        mLabel.transform.localPosition = pos;

        if (mBackGround != null)
        {
            mBackGround.width = BackGroundWidth;
        }

        if (m_SoundSprite != null)
        {
            m_SoundSprite.gameObject.SetActive(false);
        }

        mLabel.text = "";
        // The link list is created on first use and cleared on every later call, so it only ever
        // holds the current message's links.
        if (m_UrlDataList == null)
        {
            m_UrlDataList = new List<Shark.GC_DispatchEventList.UrlData>();
        }
        if (mChannal != null)
        {
            pos = mChannal.transform.localPosition;
            pos.y = ChannalPosY;
            mChannal.transform.localPosition = pos;
        }

        m_UrlDataList.Clear();
        ChatTool.SetUpNGUIText(mLabel);
        // The printed height of the placeholder becomes the default emotion y offset;
        // MakeEmotionEnabled overwrites it when a layout pass returns a larger value.
        Vector2 size = NGUIText.CalculatePrintedSize(SPACE_STRING);
        m_ChatTextHeight = size.y;
        SPACE_WIDTH = size.x;

        // Plain assignment replaces any earlier handler, so calling Init repeatedly does not stack
        // click callbacks.
        UIEventListener.Get(mLabel.gameObject).onClick = OnClickLabel; ;
        NGUITools.AddWidgetCollider(mLabel.gameObject);

    }

    /// <summary>
    /// Finds the link under the last touch point. If there is one, it saves the link's position in
    /// UI-root space for popups, may mark a red packet as claimed, and then dispatches the link. A
    /// click that hits no link opens the chat window instead, if one is set.
    /// </summary>
    public void OnClickLabel(GameObject go)
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);

        Vector3 lastclick = UICamera.lastWorldPosition;
        string str = mLabel.GetUrlAtPosition(lastclick);
        if (!string.IsNullOrEmpty(str))
        {
            //保存点击Url的位置
            Vector3 worldPos;
            //没做偏移
            Shark.GC_DispatchEventList.UrlData mData = ChatTool.GetUrlDataByUrlstr(m_UrlDataList, str);
            // The saved position is only updated when the link string matches an entry in
            // m_UrlDataList and its full markup can be located in the label.
            if (mData != null &&
                ChatTool.GetUrlPositionInLabel(mLabel, ChatTool.GetFullUrlString(mData), out worldPos))
            {
                //世界坐标转UI坐标
                worldPos = UIRoot.list[0].transform.InverseTransformPoint(mLabel.cachedTransform.TransformPoint(worldPos));
                GameManager.gameManager.PlayerDataPool.ChatUrlPosition = worldPos;
            }

            // A red-packet link is turned into the claimed type in the cached message, and the
            // text is rebuilt at once so the change shows.
            if (mData != null && mData.UrlType == (int)Shark.EChatUrlType.UrlType_Hongbao && m_CacheChatInfo != null)
            {
                // Only the first red-packet entry is changed. SetText clones UrlData again from
                // m_CacheChatInfo, so the rebuilt text shows the new type, and SaveSysMsg then
                // stores the changed message.
                if (m_CacheChatInfo.UrlData != null && m_CacheChatInfo.UrlData.Count > 0)
                {
                    for (int i = 0; i < m_CacheChatInfo.UrlData.Count; i++)
                    {
                        if (m_CacheChatInfo.UrlData[i].UrlType == (int)Shark.EChatUrlType.UrlType_Hongbao)
                        {
                            //一个hongbao已经领取过了
                            m_CacheChatInfo.UrlData[i].UrlType = (int)Shark.EChatUrlType.UrlType_LingQuHuanBao;
                            break;
                        }
                    }
                }

                //刷新界面
                SetText(m_CacheChatInfo);
                AutoChangeSize();

                //保存系统消息
                GameManager.gameManager.FriendManager.SaveSysMsg();
            }

            //如果找到主界面
            GameObject mWindow = UIManager.GetUIByUIInfo(UIInfo.PlayerWindow);
            // With the player window open, IsRight picks the second argument from the root's name
            // and also sets FriendTip. Without it, the link is always dispatched with true and a
            // null-safe cross-server flag.
            if (mWindow != null)
            {
                if (IsRight())    //朋友界面的点击Url的事件
                {
                    ChatTool.OnClickLink(str, false, m_CacheChatInfo.IsKuaFu);
                    return;
                }
                else  //主界面的点击Url的事件
                {
                    ChatTool.OnClickLink(str, true, m_CacheChatInfo.IsKuaFu); ;
                    return;
                }
            }
            else
            {
                ChatTool.OnClickLink(str, true, m_CacheChatInfo != null ? m_CacheChatInfo.IsKuaFu : false);
                return;
            }
        }
        else
        {
            if (m_ChatWindow != null)
            {
                m_ChatWindow.OnShowChatUIBtnOnClick();
            }
        }
    }

    /// <summary>
    /// Fills the header widgets from the message and sets IsContainName, which decides whether
    /// SetText puts a "[name]" prefix into the text itself.
    /// </summary>
    private void SetChatBoardInfo(ChatInfo chatInfo)
    {
        IsContainName = !string.IsNullOrEmpty(chatInfo.Name);
        // In a bubble outside the chat window, a message with a positive guid shows its name in
        // the header widgets rather than in the text.
        if (m_ChatWindow == null && chatInfo.Guid > 0)
        {
            IsContainName = false;
        }
        // Index into ColorManager.ChatNameColor: 1 for the friend channel, 0 for every other
        // channel.
        int index = chatInfo.Channal == EChannalType.Channal_Friend ? 1 : 0;
        bool IsKuaFu = chatInfo.IsKuaFu;

        if (mVIPLabel != null)
        {
            UIManager.SetLabel(mVIPLabel, chatInfo.Vip > 0 ? "V" + chatInfo.Vip : "");
        }

        if (m_FriendVip != null)
        {
            UIManager.SetLabel(m_FriendVip, chatInfo.Vip > 0 ? "V" + chatInfo.Vip : "");
        }

        if (mName != null)
        {
            UIManager.SetLabel(mName, chatInfo.Name);
            UIManager.SetLabelColor(mName, ColorManager.ChatNameColor[index]);
        }

        if (m_ServerName != null)
        {
            m_ServerName.gameObject.SetActive(IsKuaFu);
            if (IsKuaFu)
                UIManager.SetLabel(m_ServerName, "[" + chatInfo.ServerName + "]");

            if (mName != null)
            {
                // Places the server name beside the name. Example: name at x 0 with width 60 gives
                // x 70 for another sender's message and x -70 for the main player's message.
                float mServerNameOffsetX = mName.transform.localPosition.x +
                                                    (chatInfo.IsMainPlayerSend ? -1 : 1) * (mName.width + ServerNamePosX);
                
                m_ServerName.transform.localPosition = new Vector3(mServerNameOffsetX, 0, 0);
            }
        }

        if (m_NameParent != null)
        {
            // Example: VIP > 0, VIP label width 20, not cross-server, another sender: 20 + 4 - 24
            // - 30 = -30. The same values for the main player give +30.
            float offset = mVIPLabel == null || chatInfo.Vip <= 0? 0 : (chatInfo.IsMainPlayerSend ? -1 : 1) * (mVIPLabel.width + NameOffsetX);
            offset += (chatInfo.IsMainPlayerSend ? -1 : 1) * VipPosX;
            offset += (chatInfo.IsMainPlayerSend ? -1 : 1) * (IsKuaFu ? KuaFuPosX : NormalPosX);
            Vector3 nameParentPos = m_NameParent.transform.localPosition;
            nameParentPos.x = offset;
            m_NameParent.transform.localPosition = nameParentPos;
        }

        if (m_FriendLvl != null)
        {
            m_FriendLvl.text = StrDictionary.GetClientDictionaryString("#{1672035}", Utils.GetLvlString(chatInfo.Level, true));
        }

        if (mLevel != null)
        {
            // Levels above 370 show the amount over 370 with the first badge sprite: 375 shows
            // "5". Level 100 shows "100" with the second sprite.
            bool isDianFeng = chatInfo.Level > 370;
            UIManager.SetLabel(mLevel, isDianFeng ? (chatInfo.Level - 370).ToString() : (chatInfo.Level).ToString());
            Transform lvl = mLevel.transform.Find("Sprite");
            if (lvl != null)
            {
                UIManager.SetSprite(lvl.GetComponent<UISprite>(), isDianFeng ? DianFengLvl : NormalLvl);
            }
        }

        if (mChannal != null)
        {
            // The channel icon is hidden only for a cross-server message that does not carry the
            // name in its text.
            mChannal.gameObject.SetActive(IsContainName || !IsKuaFu);
            UIManager.SetSprite(mChannal, ChatTool.GetChannelSprite(chatInfo.Channal));
        }

        if (mHeadIcon != null)
        {
            // Head picture lookup goes occupation → role base attributes → character model. The
            // chain stops quietly when a row is missing or an id is -1, and then the icon keeps
            // its previous sprite.
            Shark.Tab_OccupationBase mTab_OccupationBase = Shark.DataInstance<Shark.Tab_OccupationBase>.Instance.GetDataById(chatInfo.MenPai);

            if (mTab_OccupationBase != null && mTab_OccupationBase.RoleBaseId != -1)
            {
                Shark.Tab_RoleBaseAttr mTab_RoleBaseAttr = Shark.DataInstance<Shark.Tab_RoleBaseAttr>.Instance.GetDataById(mTab_OccupationBase.RoleBaseId);

                if (mTab_RoleBaseAttr != null && mTab_RoleBaseAttr.CharModelID != -1)
                {
                    Shark.Tab_CharModel mTab_CharModel = Shark.DataInstance<Shark.Tab_CharModel>.Instance.GetDataById(mTab_RoleBaseAttr.CharModelID);

                    if (mTab_CharModel != null)
                    {
                        UIManager.SetSprite(mHeadIcon, mTab_CharModel.HeadPic);

                        UIButton mUIButton = mHeadIcon.GetComponent<UIButton>();
                        if (mUIButton != null)
                        {
                            mUIButton.normalSprite = mTab_CharModel.HeadPic;
                        }
                    }
                }
            }
        }

        if (m_SendTime != null)
        {
            // SendTime is read as DateTime ticks and shown as zero-padded HH:mm; for example, 9
            // hours 5 minutes becomes "09:05".
            System.DateTime mTime = new System.DateTime(chatInfo.SendTime);
            string hour = mTime.Hour.ToString();
            if (mTime.Hour < 10)
            {
                hour = "0" + hour;
            }
            string min = mTime.Minute.ToString();
            if (mTime.Minute < 10)
            {
                min = "0" + min;
            }
            string timestr = hour + ":" + min;
            UIManager.SetLabel(m_SendTime, timestr);
            UIManager.SetLabelColor(m_SendTime, ColorManager.ChatNameColor[index]);
            if (mName != null)
            {
                Transform mTopBasisTf = mName.transform;
                float topWidth = mName.width;
                if (IsKuaFu && m_ServerName != null)
                {
                    mTopBasisTf = m_ServerName.transform;
                    topWidth = m_ServerName.width;
                }
                // The time goes past the server name when it is shown, otherwise past the name, on
                // the side chosen by the sender.
                float offset = mTopBasisTf.localPosition.x +
                                                    (CacheChatInfo.IsMainPlayerSend ? -1 : 1) * (topWidth +SendTimePosX);
                m_SendTime.transform.localPosition = new Vector3(offset, 0, 0);
            }
        }
        // The root collider and drag-scroll are on only outside the chat window; inside it they
        // are turned off.
        BoxCollider mBoxCollider = rootObj.GetComponent<BoxCollider>();
        if (mBoxCollider != null)
        {
            mBoxCollider.enabled = m_ChatWindow == null;
        }

        UIDragScrollView mDragScrollView = rootObj.GetComponent<UIDragScrollView>();
        if (mDragScrollView != null)
        {
            mDragScrollView.enabled = m_ChatWindow == null;
        }
    }

    float m_ChatTextHeight;
    float SPACE_WIDTH;
    List<Shark.GC_DispatchEventList.UrlData> m_UrlDataList;
    bool IsContainName = false;
    /// <summary>
    /// Builds the label text in stages. Each stage shifts the start positions in m_UrlDataList so
    /// they keep pointing at their link text: reset, copy links, optional name prefix, emotion
    /// placeholders and line breaks, link markup, then color tags.
    /// </summary>
    public void SetText(ChatInfo chatInfo)
    {
        Init();
        // Emotion sprites from the previous message are hidden, not destroyed; MakeEmotionEnabled
        // reuses them by child index.
        for (int i = 0; i < mEmotionRoot.transform.childCount; i++)
        {
            mEmotionRoot.transform.GetChild(i).gameObject.SetActive(false);
        }

        SetUrlData(chatInfo.UrlData);

        string fulltext = chatInfo.Contents;
        // Outside the chat window, a message with a big emotion (EmotionId > 0) shows no text, so
        // SetBigEmotion can size the bubble to the sprite alone.
        if (chatInfo.EmotionId > 0 && m_ChatWindow == null) fulltext = "";

        string mServerName = chatInfo.IsKuaFu ? "[" + chatInfo.ServerName + "]" : null;
        //前缀显示 其他人的名字
        //缩进2个字符
        if (IsContainName)
        {
            // Example: content "hi" with a link starting at 0 and the prefix "[Tom]" (5
            // characters). After the prefix is added, the call below receives a length difference
            // of 5 so the link's start moves past the prefix.
            int oldlen = fulltext.Length;
            string showname = "[" + chatInfo.Name + "]";
            if (!string.IsNullOrEmpty(mServerName))
            {
                showname = mServerName+showname;
            }

            //显示VIP
            if (mVIPLabel != null)
            {
                //显示VIP
                mVIPLabel.gameObject.SetActive(chatInfo.Vip > 0);
                if (chatInfo.Vip > 0)
                {
                    mVIPLabel.transform.localPosition = Vector3.zero;
                    // With VIP 3 the VIP label holds "V3", so the prefix becomes "V3v[Tom]"; the
                    // coloring step below finds that text again.
                    showname = mVIPLabel.text + "v" + showname;
                }
            }

            ChatTool.SetUpNGUIText(mLabel);
            // Measures the prefix with the label's font so the voice icon can be placed just after
            // it.
            float labwidth = NGUIText.CalculatePrintedSize(showname).x;
            labwidth += SoundSpriteOffsetX;
            if (chatInfo.IsSoundChat)
            {
                if (m_SoundSprite != null)
                {
                    m_SoundSprite.transform.localPosition = new Vector3(labwidth, 0, 0);
                    m_SoundSprite.gameObject.SetActive(true);

                    // The voice icon's width plus 3 is added to the running width, and the text
                    // gets a full-width space and a normal space so text after the name leaves a
                    // gap near the icon.
                    labwidth += m_SoundSprite.width + 3;
                }
                showname += "　 ";
            }

            fulltext = showname + fulltext;
            ChatTool.ResetUrlDataStartPosition(m_UrlDataList, 0, 0, fulltext.Length - oldlen);
        }

        // Emotions are laid out before link markup is added. ReplaceUrlData scans the text from
        // each link's start position, so the placeholders and line breaks must already be in
        // place.
        fulltext = MakeEmotionEnabled(fulltext);
        fulltext = ReplaceUrlData(chatInfo, fulltext);

        //加颜色,因为每段落字符的颜色不一样 
        if (IsContainName || chatInfo.Guid < 0)
        {
            // Messages with a name prefix, and messages with a negative guid, take the channel
            // color; other messages use the plain chat text color.
            if (chatInfo.Vip > 0)
            {
                int vipIndex = fulltext.IndexOf(mVIPLabel.text);
                if (vipIndex >= 0)
                {
                    // The extra 1 covers the "v" after the VIP text, so "V3v" is removed as a
                    // whole and added back inside a color tag.
                    int vipLen = mVIPLabel.text.Length + 1;
                    fulltext = fulltext.Remove(vipIndex, vipLen);
                    fulltext = fulltext.Insert(vipIndex, ChatTool.SetTextColor("[00000000]", mVIPLabel.text + "v"));
                }
            }
            //设置频道和玩家名称颜色
            fulltext = ChatTool.SetTextColor(ChatTool.GetChannalColor(chatInfo.Channal), fulltext);
        }
        else
        {
            //设置聊天内容的颜色
            fulltext = ChatTool.SetTextColor(ColorManager.ChatLabelColor, fulltext);
        }
        //服务器名称
        if (IsContainName && !string.IsNullOrEmpty(mServerName))
        {
            // Only the first occurrence of "[server]" is recolored, using the ChatItemQualityColor
            // entry at index 5.
            int index = fulltext.IndexOf(mServerName);
            if (index >= 0)
            {
                int len = mServerName.Length;
                fulltext = fulltext.Remove(index, len);
                fulltext = fulltext.Insert(index, ChatTool.SetTextColor(ColorManager.ChatItemQualityColor[5], mServerName));
            }
        }
        UIManager.SetLabel(mLabel, fulltext);
        NGUITools.AddWidgetCollider(mLabel.gameObject);
        // The label's collider keeps its width but is made 20 pixels taller than the text, so
        // clicks near the last line still hit it.
        BoxCollider mBoxCollider = mLabel.GetComponent<BoxCollider>();

        if (mBoxCollider != null)
            mBoxCollider.size = new Vector3(mBoxCollider.size.x,mLabel.height + 20,0);
    }
      // 转换表情字符串内容：返回 显示带表情的字符串
    #region 表情部分
    private string MakeEmotionEnabled(string fulltext)
    {
        // Setting the placeholder text and calling SetUpNGUIText prepares NGUIText with this
        // label's font, so the size checks in CalculateEmotionSpace match what will be drawn.
        mLabel.text = SPACE_STRING;
        ChatTool.SetUpNGUIText(mLabel);

        int startpos = 0;
        int endpos = 0;
        string emotionSymbol = "";

        // gettext is the working copy: placeholders and line breaks go into it, and it is
        // returned. morphtext is the part after the last emotion handled, and is passed to the
        // search so it goes on past that emotion.
        string gettext = fulltext;
        string morphtext = fulltext;

        int EmotionNum = 0;
        while (ChatTool.IsContainEmotion(gettext, morphtext, out startpos, out endpos, out emotionSymbol))
        {
            Vector2 LeftSideSpace;
            int nNextLineNum;
            List<Shark.GC_DispatchEventList.UrlData> urllist = null;
            CalculateEmotionSpace(ref gettext, emotionSymbol, out LeftSideSpace, out nNextLineNum, out urllist);

            // The y value from layout is used for this and later sprites only when it is above
            // 0.1; otherwise the last value is kept.
            m_ChatTextHeight = (LeftSideSpace.y > 0.1f ? LeftSideSpace.y : m_ChatTextHeight);

            // The symbol is found again because CalculateEmotionSpace may have put line breaks
            // before it; endpos is the first ']' at or after the symbol.
            startpos = gettext.IndexOf(emotionSymbol);
            endpos = startpos + gettext.Substring(gettext.IndexOf(emotionSymbol)).IndexOf("]");

            // The id is the symbol with its first two characters and every ']' removed; text that
            // does not parse becomes -1 and so is not found in the table.
            string symbolstr = emotionSymbol.Substring(2).Replace("]", "");
            int emotionId = -1;
            if (!int.TryParse(symbolstr, out emotionId))
            {
                emotionId = -1;
            }
            Tab_ChatExpression chatExpressionData = Shark.DataInstance<Shark.Tab_ChatExpression>.Instance.GetDataById(emotionId);
            if (chatExpressionData == null)
            {
                Debug.LogError("Emotion Id Is Not Find !");
                // An unknown id stays in the text as written; only morphtext moves past it so the
                // next search can continue. The sprite counter does not advance.
                morphtext = morphtext.Substring(morphtext.IndexOf(emotionSymbol) + emotionSymbol.Length);
                continue;
            }

            GameObject newObj = null;
            // Sprites are pooled by child index: the n-th emotion reuses the n-th child, and a new
            // one is made from EmotionPrefab only after the pool runs out.
            if (mEmotionRoot.transform.childCount > EmotionNum)
            {
                newObj = mEmotionRoot.transform.GetChild(EmotionNum).gameObject;
                newObj.SetActive(true);
            }

            if (newObj == null)
                newObj = GameObject.Instantiate(EmotionPrefab) as GameObject;

            newObj.name = emotionId.ToString();
            UISprite emotionSp = newObj.GetComponent<UISprite>();
            if (emotionSp == null)
            {
                Debug.LogError("UISprite is not Find !");
            }
            // The static sprite shows frame "01" of the icon, and the animation cycles frames
            // named with the same prefix at the table's frame rate.
            emotionSp.spriteName = chatExpressionData.Icon + "01";
            emotionSp.pivot = UIWidget.Pivot.BottomLeft;
            emotionSp.MakePixelPerfect();
            emotionSp.keepAspectRatio = UIWidget.AspectRatioSource.Free;
            emotionSp.width = EmotionWidth;
            emotionSp.height = EmotionWidth;
            UISpriteAnimation mAnimation = newObj.GetComponent<UISpriteAnimation>();
            if (mAnimation == null)
            { mAnimation = newObj.AddComponent<UISpriteAnimation>(); }
            mAnimation.framesPerSecond = chatExpressionData.Frames;
            mAnimation.namePrefix = chatExpressionData.Icon;
            mAnimation.ResetToBeginning();
            UIDragScrollView dragScroll = newObj.GetComponent<UIDragScrollView>();
            if (dragScroll != null) dragScroll.enabled = false;
            UIButton button = newObj.GetComponent<UIButton>();
            if (button != null) button.enabled = false;
            BoxCollider boxCollider = newObj.GetComponent<BoxCollider>();
            if (boxCollider != null) boxCollider.enabled = false;
            newObj.transform.parent = mEmotionRoot.gameObject.transform;
            
            // Bottom-left pivot, placed at the x from layout and the negative running height, so
            // the sprite's bottom edge sits on the line computed for it.
            newObj.transform.localPosition = new Vector3(LeftSideSpace.x + OFFSET, -m_ChatTextHeight + OFFSET, 0);
            newObj.transform.localRotation = Quaternion.identity;
            newObj.transform.localScale = Vector3.one;
           
            morphtext = gettext.Substring(endpos + 1);
            int oldlen = gettext.Length;
            // The symbol from startpos to endpos is replaced by the two-space placeholder. Links
            // after startpos are then shifted by the change in length, which is negative for any
            // symbol longer than two characters.
            gettext = gettext.Substring(0, startpos) + SPACE_STRING + gettext.Substring(endpos + 1);
            int newlen = gettext.Length;
            ChatTool.ResetUrlDataStartPosition(m_UrlDataList, 0, startpos, newlen - oldlen);
            EmotionNum++;
        }
        return gettext;
    }
    /// <summary>
    /// 表情换行计算
    /// </summary>
    private void CalculateEmotionSpace(ref string text, string symbol, out Vector2 LeftSideSpace, out int nNextLineNum, out List<Shark.GC_DispatchEventList.UrlData> list)
    {
        // Works out where the emotion will land by measuring the text without markup from the
        // start of the current line up to each character. A wrap is seen when a measured height
        // goes above LabelHeight. The result is the emotion's x and y (y counted in line heights).
        // Line breaks may be inserted into text, and link positions are shifted to match.
        nNextLineNum = 0;
        LeftSideSpace = Vector2.zero;
        list = new List<Shark.GC_DispatchEventList.UrlData>();
        string totalText = NGUIText.StripSymbols(text);
        int EmotionPos = totalText.IndexOf(symbol);
        int nLastPos = 0;
        for (int i = nLastPos; i <= EmotionPos; ++i)
        {
            // Each step measures only from nLastPos, the start of the current line, so the height
            // passes LabelHeight when the text wraps.
            float totalH = NGUIText.CalculatePrintedSize(totalText.Substring(nLastPos, i - nLastPos)).y;
            if (i == EmotionPos)
            {
                // 加上表情后超过一行	
                float totalH1 = NGUIText.CalculatePrintedSize(totalText.Substring(nLastPos, i - nLastPos) + SPACE_STRING).y;
                // Text before the emotion already wraps: the line start moves back one character
                // and x becomes the width of the last piece. That is measured from the left with a
                // TopLeft pivot, and from the right edge for any other pivot.
                if (totalH > LabelHeight)
                {
                    nNextLineNum++;
                    nLastPos = i - 1;
                    if (mLabel.pivot == UIWidget.Pivot.TopLeft)
                    {
                        LeftSideSpace.x = NGUIText.CalculatePrintedSize(totalText.Substring(nLastPos, i - nLastPos)).x;
                    }
                    else
                    {
                        float w1 = NGUIText.CalculatePrintedSize(totalText.Substring(nLastPos, i - nLastPos)).x;
                        LeftSideSpace.x = LabelWidth - w1;
                    }
                    LeftSideSpace.y += LabelHeight;
                }
                else if (totalH1 > LabelHeight)
                {
                    // The text fits but adding the placeholder would not, so the emotion starts
                    // the next line at x = 0.
                    nNextLineNum++;
                    LeftSideSpace.x = 0;
                    nLastPos = i;
                    LeftSideSpace.y += LabelHeight;
                }
                else
                {
                    // The emotion fits on the current line: x is the width of the text before it,
                    // measured from the left or the right side depending on the pivot.
                    if (mLabel.pivot == UIWidget.Pivot.TopLeft)
                    {
                        LeftSideSpace.x = NGUIText.CalculatePrintedSize(totalText.Substring(nLastPos, i - nLastPos)).x;
                    }
                    else
                    {
                        float w1 = NGUIText.CalculatePrintedSize(totalText.Substring(nLastPos, i - nLastPos)).x;
                        LeftSideSpace.x = LabelWidth - w1;
                    }
                }

                // Two line heights are added for the emotion's own row. If the current line
                // already has a placeholder (an earlier emotion on it), one is taken back and no
                // line break is added.
                LeftSideSpace.y += (LabelHeight * 2);
                if (totalText.Substring(nLastPos, i - nLastPos).Contains(SPACE_STRING))
                {
                    LeftSideSpace.y -= LabelHeight;
                    continue;
                }
                // A line break goes in at the line start, and a second one when a wrap was found.
                // This gives the taller emotion room, and each insert shifts later link positions
                // by one character.
                text = text.Insert(nLastPos, RETURN_STRING);
                ChatTool.ResetUrlDataStartPosition(m_UrlDataList, 0, nLastPos, RETURN_STRING.Length);
                if (nNextLineNum != 0)
                {
                    text = text.Insert(nLastPos, RETURN_STRING);
                    ChatTool.ResetUrlDataStartPosition(m_UrlDataList, 0, nLastPos, RETURN_STRING.Length);
                }
            }
            else
            {
                // A wrap before the emotion adds a line height and moves the line start back one
                // character, or keeps it on the character after it when that character is a line
                // break.
                if (totalH > LabelHeight)
                {
                    nNextLineNum++;
                    LeftSideSpace.y += LabelHeight;
                    nLastPos = i - 1;
                    if (totalText[nLastPos].Equals('\n'))
                    {
                        nLastPos++;
                    }
                }
            }
        }
    }

    #endregion


    /// <summary>
    /// 设置大表情的方式
    /// </summary>
    public void SetBigEmotion(int nEmotionId)
    {
        // Hidden first, so a message with a negative id, an id missing from the table, or a parent
        // chat window leaves no big emotion from an earlier message.
        if (mBigEmotionSp == null)
        {
            return;
        }
        mBigEmotionSp.gameObject.SetActive(false);
        if (nEmotionId < 0)
        {
            return;
        }
        if (m_ChatWindow != null) return;
        Tab_EmotionBase mTab_EmotionBase = Shark.DataInstance<Shark.Tab_EmotionBase>.Instance.GetDataById(nEmotionId);
        if (mTab_EmotionBase == null)
        {
            return;
        }
        mBigEmotionSp.gameObject.SetActive(true);
        mBigEmotionSp.spriteName = mTab_EmotionBase.SpriteName;
        if (mBigEmotionSp.GetAtlasSprite() != null)
        {
            mBigEmotionSp.width = mBigEmotionSp.GetAtlasSprite().width;
            mBigEmotionSp.height = mBigEmotionSp.GetAtlasSprite().height;
        }
        // The background is set from the sprite's size; for a 100x80 sprite it becomes 140x110.
        // This replaces the size AutoChangeSize gave it just before.
        mBackGround.width = mBigEmotionSp.width + BigEmotionOffsetX;
        mBackGround.height = mBigEmotionSp.height + BigEmotionOffsetY;
    }

    /// <summary>
    /// Clones are stored, so the position and text edits in this class change the per-message list
    /// and not the message's own entries; a null list adds nothing.
    /// </summary>
    private void SetUrlData(List<Shark.GC_DispatchEventList.UrlData> url)
    {
        if (url == null)
            return;
        for (int i = 0; i < url.Count; i++)
        {
            m_UrlDataList.Add(ChatTool.CloneUrlData(url[i]));
        }
    }

    //处理在Url中 需要改变显示的字符串
    private string ChangeUrldataShowName(string full)
    {
        for (int i = 0; i < m_UrlDataList.Count; i++)
        {
            int oldcount = full.Length;
            full = full.Remove(m_UrlDataList[i].StartPos, m_UrlDataList[i].ShowStr.Length);
            full = full.Insert(m_UrlDataList[i].StartPos, m_UrlDataList[i].ShowStr);
            ChatTool.ResetUrlDataStartPosition(m_UrlDataList, i + 1, m_UrlDataList[i].StartPos, full.Length - oldcount);
        }
        return full;
    }

    //添加Url格式内容
    private string ReplaceUrlData(ChatInfo chatInfo, string full)
    {
        // Turns each link's plain text into link markup. The span replaced is found again from
        // StartPos because line breaks or spaces may have been put inside it.
        for (int i = 0; i < m_UrlDataList.Count; i++)
        {
            string text = "";
            int startPos = m_UrlDataList[i].StartPos;
            //原来显示内容的长度不一致
            //需要修改显示内容
            int count = 0;
            // The scan keeps matching characters against ShowStr and takes in any extra ones.
            // Example: ShowStr "ab" over "a\nb" matches 'a', takes '\n' without moving on in
            // ShowStr, then matches 'b', so the span is "a\nb".
            for (int j = 0; j < m_UrlDataList[i].ShowStr.Length; j++)
            {
                if (startPos + count >= full.Length)
                {
                    break;
                }
                text += full[startPos + count];
                if (!full[startPos + count].Equals(m_UrlDataList[i].ShowStr[j]))
                {
                    j--;
                }
                count++;
            }

            int oldlen = full.Length;
            m_UrlDataList[i].ShowStr = text;
            // The scanned span is swapped for the full link markup; links after this one are then
            // shifted by the change in length.
            full = full.Remove(m_UrlDataList[i].StartPos, m_UrlDataList[i].ShowStr.Length);
            text = ChatTool.SetURLColor(ChatTool.GetUrlString(m_UrlDataList[i]), text);
            m_UrlDataList[i].ShowStr = text;
            full = full.Insert(m_UrlDataList[i].StartPos, ChatTool.GetFullUrlString(m_UrlDataList[i]));
            ChatTool.ResetUrlDataStartPosition(m_UrlDataList, i + 1, m_UrlDataList[i].StartPos, full.Length - oldlen);
        }

        //添加前缀名的Url格式
        if (IsContainName)
        {
            string showname = "[" + chatInfo.Name + "]";

            // A leading line break means layout pushed the first line down. The channel icon drops
            // by one line height, and the VIP label is moved down by its own height to match.
            if (full[0].Equals('\n') && mChannal != null)
            {
                Vector3 pos = mChannal.transform.localPosition;
                pos.y -= LabelHeight;
                mChannal.transform.localPosition = pos;
                pos = mVIPLabel.transform.localPosition;
                pos.y = -mVIPLabel.height;
                mVIPLabel.transform.localPosition = pos;
            }

            // Only a positive guid makes the name clickable. The first "[name]" in the text
            // becomes a UseName link that carries the guid, and the link is added to the list so
            // OnClickLabel can find it.
            if (chatInfo.Guid > 0)
            {
                string newname = showname;

                //替换
                int index = full.IndexOf(showname);
                full = full.Remove(index, showname.Length);

                Shark.GC_DispatchEventList.UrlData mUrlData = ChatTool.CreateUrlData("[" + chatInfo.Name + "]",
                    0, Shark.EChatUrlType.UrlType_UseName, new string[] { chatInfo.Guid.ToString() });
                string showstr = ChatTool.GetFullUrlString(mUrlData);

                newname = ChatTool.SetTextColor(ColorManager.MainChatNameColor, showstr);
                full = full.Insert(index, newname);
                m_UrlDataList.Add(mUrlData);
            }
        }

        return full;
    }


    //设置配饰
    private void SetPeiShiInfo(ChatInfo vInfo)
    {
        // Head and bubble decorations come from the message's decoration ids. The bubble call also
        // passes whether the main player sent the message.
        if (mHeadPeiShi != null)
        {
            PeiShiDatacs.SetPeiShi_Head(mHeadPeiShi, vInfo.HeadPeiShiId);
        }

        if (mBackGround != null)
        {
            if (vInfo.IsMainPlayerSend)
            {
                PeiShiDatacs.SetPeiShi_Chat(mBackGround, vInfo.ChatPeiShiId, true);
            }
            else
            {
                PeiShiDatacs.SetPeiShi_Chat(mBackGround, vInfo.ChatPeiShiId, false);
            }
        }
    }

    /// <summary>
    /// Fits the background to the text. It must run after SetText, whose Init has just put the
    /// width and label x back to the baseline, so each call starts from the same size.
    /// </summary>
    private void AutoChangeSize()
    {
        ChatTool.SetUpNGUIText(mLabel);
        if (mBackGround != null)
        {
            int topWidth = Mathf.CeilToInt(NGUIText.CalculatePrintedSize(mLabel.text).x);
            int topHeight = Mathf.CeilToInt(mLabel.height);
            // Only for text up to two baseline lines. Example: label width 300 and printed width
            // 120 narrow the background by 180, and for a right-side bubble the label also moves
            // 180 to the right.
            if (topHeight <= LabelHeight * 2)
            {
                if (isRight)
                {
                    //往右靠
                    mLabel.transform.localPosition += new Vector3(LabelWidth - topWidth, 0, 0);
                }
                mBackGround.width -= LabelWidth - topWidth;
            }
            // Height grows by one line height per line after the first, using integer division.
            // Example: line height 26 and label height 78 give 50 + 26 * 2 = 102, and a single
            // line gives 50.
            mBackGround.height = 50 + LabelHeight * (topHeight / LabelHeight - 1);
        }
    }

    public void OnHeadIconBtnClick()
    {
        // Cross-server senders only get a tip message; no request is sent.
        if (m_CacheChatInfo.IsKuaFu)
        {
            MessageTipManager.ShowTips(2234);
            return;
        }
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1);

        // The head icon's position is converted to UI-root space and saved with a fresh copy of
        // the message, for whatever reads PlayerDataPool when the reply arrives.
        Vector3 mPositionHead =
            UIRoot.list[0].transform.InverseTransformPoint(mHeadIcon.cachedTransform.TransformPoint(Vector3.zero));
        GameManager.gameManager.PlayerDataPool.ChatUrlPosition = mPositionHead;

        ChatInfo mChatInfo = new ChatInfo();
        mChatInfo.Init(m_CacheChatInfo, false);

        GameManager.gameManager.PlayerDataPool.CacheChatInfo = mChatInfo;
        Shark.GC_DispatchEventList.CG_ChatUserInfo_Ask mUrlAsk = new Shark.GC_DispatchEventList.CG_ChatUserInfo_Ask();
        // Uses SendGuid, which is -1 if SetChatInfo has not completed for this label.
        mUrlAsk.Guid = SendGuid;
        Shark.NetworkSystem.Instance.SendMessage(mUrlAsk);
    }

    //判断点击发生的位置，如果点击发生在右边，则置FriendTip为 true
    private bool IsRight()
    {
        // Checks the root object's name for "right". As a side effect it sets
        // PlayerDataPool.FriendTip to match the result, so every call overwrites that flag.
        if (rootObj.name.Contains("right"))
        {
            GameManager.gameManager.PlayerDataPool.FriendTip = true;
            return true;
        }
        GameManager.gameManager.PlayerDataPool.FriendTip = false;
        return false;
    }
}
