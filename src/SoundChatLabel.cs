/*
 * Shows one voice chat message as a bubble that can be reused for message after message. Awake
 * binds the widgets, records the bubble's starting layout sizes and subscribes to
 * EVENT_CHAT_PLAYSOUND. SetChatInfo must then be called for each message: Init restores that
 * layout, SetChatBoardInfo fills in the texts and stores the sound data, AutoChangeSize resizes
 * the bubble and the sound bar, and SetPeiShiInfo applies frames. A click either plays stored
 * sound data at once or queues its guid on ChatManager, and Update stops the playback tweens after
 * SoundDataLength seconds. Two static fields are shared by every instance and record which
 * bubble's tweens were started last, so a new click can reset them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Shark;
using ixlavo.hotfix;
internal class SoundChatLabel : ComponentBase
{
    //--------------------------Inspector。注意修改Init方法-------------------------
    private UILabel m_Label;
    private UISprite m_Channal;
    private UILabel m_VIPLabel;
    private UILabel m_UserName;
    private UILabel m_Level;
    private UILabel m_FriendLvl;
    private UISprite m_HeadIcon;
    private UISprite m_HeadPeiShi;
    private UISprite m_BackGround;
    private UISprite m_SoundSprite;
    private UILabel m_SoundLength;
    private UILabel m_SendTime;
    private TweenColor m_TweenColor;
    private TweenScale m_TweenScale;
    private UILabel m_FriendVip;
    private UILabel m_ServerName;//所在服务器名称
    private Transform m_NameParent;
    //---------------------------其他参数-----------------
    private ChatManager ChatManager { get { return GameManager.gameManager.ChatManager; } }
    /// <summary>
    /// Lower bound for the measured text width, and the sound bar's width when the clip has no
    /// length.
    /// </summary>
    private float MinWidth = 70;
    /// <summary>
    /// Awake replaces this with the sound sprite's prefab width, which becomes the width of a
    /// full-length clip.
    /// </summary>
    private float SoundMaxWidth = 190;//根据不同的语音时间动态设置语音块的长度。
    /// <summary>
    /// Sender guid that OnHeadIconBtnClick puts in its user-info request.
    /// </summary>
    private long SendGuid = -1;
    /// <summary>
    /// Length in seconds. It sets the sound bar width, the shown duration and how long the playback
    /// tweens run.
    /// </summary>
    private float SoundDataLength = 1;
    //----------------------
    private bool isRight;
    /// <summary>
    /// These baselines are captured once in Awake. AutoChangeSize changes the label x and the
    /// background width relative to their current values, so Init must restore them before each
    /// reuse or the changes would pile up.
    /// </summary>
    private float LabelPosX;
    private int SoundSpriteHeight;
    private int BackGroundWidth;
    private int LabelHeight;
    private int LabelWidth;
    private float NameOffsetX = 4;
    private float TimeOffsetX = 10;
    private ulong SoundDataGuid;
    private string SoundData;
    bool IsPlaySound;
    float PlayStartTime;
    /// <summary>
    /// Awake sets this to true and SetActiveFalse clears it; Update does nothing while it is false.
    /// </summary>
    bool ScriptActive;

    /// <summary>
    /// Added to the user name x, and mirrored for messages sent by the player.
    /// </summary>
    private float VipPosX = -24;
    /// <summary>
    /// Offsets for m_NameParent: the KuaFu offset applies when chatInfo.IsKuaFu is set. Both are
    /// negated for the player's own messages.
    /// </summary>
    private float KuaFuPosX = -80;
    private float NormalPosX = -30;

    private string DianFengLvl = "DianFengLvl_00";
    private string NormalLvl = "DianFengLvl_01";

    /// <summary>
    /// Binds fields by fixed index: slots 0 to 16 of m_lstGameObj and slots 0 and 1 of
    /// m_lstUIButton. The lists must be at least that long, because each index is read directly. A
    /// null slot leaves its field null.
    /// </summary>
    private void InitInspector()
    {
        AttributeList list = rootObj.GetComponent<AttributeList>();
        List<GameObject> lstGameObj = list.m_lstGameObj;
        //GameObject--------------
        if (lstGameObj[0] != null)
        {
            m_Label = lstGameObj[0].GetComponent<UILabel>();
        }
        if (lstGameObj[1] != null)
        {
            m_Channal = lstGameObj[1].GetComponent<UISprite>();
        }
        if (lstGameObj[2] != null)
        {
            m_VIPLabel = lstGameObj[2].GetComponent<UILabel>();
        }
        if (lstGameObj[3] != null)
        {
            m_UserName = lstGameObj[3].GetComponent<UILabel>();
        }
        if (lstGameObj[4] != null)
        {
            m_Level = lstGameObj[4].GetComponent<UILabel>();
        }
        if (lstGameObj[5] != null)
        {
            m_FriendLvl = lstGameObj[5].GetComponent<UILabel>();
        }
        if (lstGameObj[6] != null)
        {
            m_HeadIcon = lstGameObj[6].GetComponent<UISprite>();
        }

        if (lstGameObj[7] != null)
        {
            m_HeadPeiShi = lstGameObj[7].GetComponent<UISprite>();
        }
        if (lstGameObj[8] != null)
        {
            m_BackGround = lstGameObj[8].GetComponent<UISprite>();
        }
        if (lstGameObj[9] != null)
        {
            m_SoundSprite = lstGameObj[9].GetComponent<UISprite>();
        }
        if (lstGameObj[10] != null)
        {
            m_SoundLength = lstGameObj[10].GetComponent<UILabel>();
        }
        if (lstGameObj[11] != null)
        {
            m_SendTime = lstGameObj[11].GetComponent<UILabel>();
        }
        if (lstGameObj[12] != null)
        {
            m_TweenColor = lstGameObj[12].GetComponent<TweenColor>();
        }
        if (lstGameObj[13] != null)
        {
            m_TweenScale = lstGameObj[13].GetComponent<TweenScale>();
        }
        if (lstGameObj[14] != null)
        {
            m_FriendVip = lstGameObj[14].GetComponent<UILabel>();
        }
        if (lstGameObj[15] != null)
        {
            m_ServerName = lstGameObj[15].GetComponent<UILabel>();
        }
        if (lstGameObj[16] != null)
        {
            m_NameParent = lstGameObj[16].transform;
        }

        //UIButton ------------------------
        List<UIButton> lstUIButton = list.m_lstUIButton;
        if (lstUIButton[0] != null)
        {
            EventDelegate.Add(lstUIButton[0].onClick, OnHeadIconBtnClick);
        }
        if (lstUIButton[1] != null)
        {
            EventDelegate.Add(lstUIButton[1].onClick, OnSoundBtnClick);
        }
    }
    /// <summary>
    /// InitInspector has to run first, because the reads below assume the label, sound sprite and
    /// background slots were filled. OnEnable is called directly so that the event subscription is
    /// made here.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        LabelPosX = m_Label.transform.localPosition.x;
        SoundSpriteHeight = m_SoundSprite.height;
        BackGroundWidth = m_BackGround.width;
        LabelHeight = m_Label.height;
        LabelWidth = m_Label.width;
        SoundMaxWidth = m_SoundSprite.width;
        OnEnable();
        ScriptActive = true;
    }
    /// <summary>
    /// Unsubscribes before the fields are nulled, so a later EVENT_CHAT_PLAYSOUND cannot reach this
    /// instance's cleared tweens.
    /// </summary>
    public override void Dispose()
    {
        OnDisable();
        m_Label = null;
        m_Channal = null;
        m_VIPLabel = null;
        m_UserName = null;
        m_Level = null;
        m_FriendLvl = null;
        m_HeadIcon = null;
        m_HeadPeiShi = null;
        m_BackGround = null;
        m_SoundSprite = null;
        m_SoundLength = null;
        m_SendTime = null;
        m_TweenColor = null;
        m_TweenScale = null;
        m_FriendVip = null;
        m_ServerName = null;
        m_NameParent = null;
    }

    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<ulong>(EEventType.EVENT_CHAT_PLAYSOUND, OnPlaySound);
    }
    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<ulong>(EEventType.EVENT_CHAT_PLAYSOUND, OnPlaySound);
    }
    public override void Update()
    {
        if (!ScriptActive)
            return;
        if (!IsPlaySound)
            return;
        // Example: SoundDataLength 5 and playback started at Time.time 10 give a reset on the
        // first frame after 15.
        if ((Time.time - PlayStartTime) > SoundDataLength)
        {
            IsPlaySound = false;
            ResetTween(m_TweenColor, m_TweenScale);
        }
    }
    /// <summary>
    /// isRight is set after SetChatBoardInfo and before AutoChangeSize, which reads it. Init runs
    /// first, so sound fields left over from the previous message are cleared before the new ones
    /// are stored.
    /// </summary>
    public void SetChatInfo(ChatInfo chatInfo)
    {
        SendGuid = chatInfo.Guid;
        Init();
        SetChatBoardInfo(chatInfo);
        isRight = chatInfo.IsMainPlayerSend;//weather message sent from myself.
        AutoChangeSize(chatInfo.Channal);
        SetPeiShiInfo(chatInfo);
    }

    /// <summary>
    /// If m_Label is null this returns early. The sound fields and layout then keep the previous
    /// message's values.
    /// </summary>
    private void Init()
    {
        if (m_Label == null)
        {
            Debug.LogError("MyChatLabel : memeber 'label' is Null!!");
            return;
        }

        Vector3 localPosition = m_Label.transform.localPosition;
        localPosition.x = LabelPosX;
        m_Label.transform.localPosition = localPosition;

        if (m_BackGround != null)
        {
            m_BackGround.width = BackGroundWidth;
        }

        SoundDataGuid = 0;
        SoundData = null;
        IsPlaySound = false;
    }
    public void SetActiveFalse()
    {
        ScriptActive = false;
    }
    private void SetChatBoardInfo(ChatInfo chatInfo)
    {
        // World channel messages use entry 1 of ChatNameColor; every other channel uses entry 0.
        int colorType = ((EChannalType)chatInfo.Channal == EChannalType.EC_world) ? 1 : 0;
        SoundDataGuid = chatInfo.SoundDataGuid;
        SoundData = chatInfo.SoundData;
        SoundDataLength = chatInfo.SoundDataLength;
        bool isKuaFu = chatInfo.IsKuaFu;//true is kuafu
        if (m_Label != null)
        {
            string fullText = ChatTool.SetTextColor(ColorManager.ChatLabelColor, chatInfo.Contents);
            UIManager.SetLabel(m_Label, fullText);
            if (String.IsNullOrEmpty(chatInfo.Contents))
            {
                // The label stays hidden only until AutoChangeSize has used this state to pick the
                // bubble height.
                m_Label.enabled = false;
            }
        }
        if (m_SoundLength != null)
        {
            // Whole seconds with a floor of 1: a length of 0.3 converts to 0 and is shown as 1.
            UIManager.SetLabel(m_SoundLength, Mathf.Max(1, Convert.ToInt32(SoundDataLength)).ToString() + StrDictionary.GetClientDictionaryString("#{1663130}"));
        }
        if (m_VIPLabel != null)
        {
            UIManager.SetLabel(m_VIPLabel, chatInfo.Vip > 0 ? ("V" + chatInfo.Vip.ToString()) : "");
        }
        if (m_FriendVip != null)
        {
            UIManager.SetLabel(m_FriendVip, chatInfo.Vip > 0 ? ("V" + chatInfo.Vip.ToString()) : "");
        }
        if (m_UserName != null)
        {
            UIManager.SetLabel(m_UserName, chatInfo.Name);
            UIManager.SetLabelColor(m_UserName, ColorManager.ChatNameColor[colorType]);

            //位置设置
            float x = (m_VIPLabel != null && chatInfo.Vip > 0) ? ((chatInfo.IsMainPlayerSend ? -1 : 1) * (m_VIPLabel.width + NameOffsetX)) : 0;

            x += (chatInfo.IsMainPlayerSend ? -1 : 1) * VipPosX;
            Vector3 uNamePos = m_UserName.transform.localPosition;
            uNamePos.x = x;
            m_UserName.transform.localPosition = uNamePos;
        }

        if (m_NameParent != null)
        {
            // Example: a KuaFu message from another player gives -80; the same message from the
            // player gives +80.
            float x = isKuaFu ? KuaFuPosX : NormalPosX;
            x *= chatInfo.IsMainPlayerSend ? -1 : 1;
            Vector3 namePosition = new Vector3(x, 0, 0);
            m_NameParent.localPosition = namePosition;
        }

        if (m_FriendLvl != null)
        {
            m_FriendLvl.text = StrDictionary.GetClientDictionaryString("#{1672035}", Utils.GetLvlString(chatInfo.Level, true));
        }

        if (m_Level != null)
        {
            // Levels above 370 are shown with 370 subtracted and the DianFengLvl badge. For
            // example, 375 shows "5", while 370 shows "370" with NormalLvl.
            bool isDianFengLvl = chatInfo.Level > 370;
            UIManager.SetLabel(m_Level, isDianFengLvl ? (chatInfo.Level - 370).ToString() : chatInfo.Level.ToString());

            // The badge is found by the child name "Sprite" and is skipped when that child is
            // missing.
            Transform tr = m_Level.transform.Find("Sprite");
            if (tr != null)
                UIManager.SetSprite(tr.GetComponent<UISprite>(), isDianFengLvl ? DianFengLvl : NormalLvl);
        }

        if (m_Channal != null)
        {
            // The channel icon is hidden for KuaFu messages, but its sprite is still set.
            m_Channal.gameObject.SetActive(!isKuaFu);
            UIManager.SetSprite(m_Channal, ChatTool.GetChannelSprite(chatInfo.Channal));
        }

        if (m_HeadIcon != null)
        {
            //每个主角职业类型
            Tab_OccupationBase occupationBase = DataInstance<Tab_OccupationBase>.Instance.GetDataById(chatInfo.MenPai);
            if (occupationBase != null && occupationBase.RoleBaseId != -1)
            {
                Tab_RoleBaseAttr roleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(occupationBase.RoleBaseId);
                if (roleBaseAttr != null && roleBaseAttr.CharModelID != -1)
                {
                    //模型数据
                    Tab_CharModel tCharModel = DataInstance<Tab_CharModel>.Instance.GetDataById(roleBaseAttr.CharModelID);
                    if (tCharModel != null)
                    {
                        //头像
                        UIManager.SetSprite(m_HeadIcon, tCharModel.HeadPic);
                        UIButton btn = m_HeadIcon.GetComponent<UIButton>();
                        if (btn != null)
                        {
                            // The button's normalSprite is set to the same picture, so the
                            // button's normal state shows the new head and not the old one.
                            btn.normalSprite = tCharModel.HeadPic;
                        }
                    }
                }
            }
        }

        if (m_SendTime != null)
        {
            // SendTime is treated as DateTime ticks. Hour and minute are zero-padded, so 9:05
            // becomes "09:05".
            DateTime SendTime = new DateTime(chatInfo.SendTime);
            string hourText = SendTime.Hour.ToString();
            if (SendTime.Hour < 10)
            {
                hourText = "0" + hourText;
            }
            string minuteText = SendTime.Minute.ToString();
            if (SendTime.Minute < 10)
            {
                minuteText = "0" + minuteText;
            }
            string timeText = hourText + ":" + minuteText;
            UIManager.SetLabel(m_SendTime, timeText);
            UIManager.SetLabelColor(m_SendTime, ColorManager.ChatNameColor[colorType]);
        }
    }
    private void SetPeiShiInfo(ChatInfo vInfo)
    {
        if (m_HeadPeiShi != null)
        {
            PeiShiDatacs.SetPeiShi_Head(m_HeadPeiShi, vInfo.HeadPeiShiId);
        }
        if (m_BackGround != null)
        {
            if (vInfo.IsMainPlayerSend)//我发出的话
            {
                PeiShiDatacs.SetPeiShi_Chat(m_BackGround, vInfo.ChatPeiShiId, true);
            }
            else
            {
                PeiShiDatacs.SetPeiShi_Chat(m_BackGround, vInfo.ChatPeiShiId, false);
            }
        }
    }

    /// <summary>
    /// Sizes the bubble from both the text and the clip length. Example: a clip of 4.7s with a
    /// limit of 10 and widths 70 and 190 gives a=0.4 and a sound bar width of 0.6*70 + 0.4*190 =
    /// 118. deltaWidth is then the smaller of the unused label width and 190-118 = 72.
    /// </summary>
    private void AutoChangeSize(EChannalType type)
    {
        if (m_BackGround != null)
        {
            //计算NGUI中label的内容真实大小////////////////////////////////////////////////
            ChatTool.SetUpNGUIText(m_Label);
            Vector2 size = NGUIText.CalculatePrintedSize(m_Label.text);
            //修改聊天框宽度/////////////////////////////////////////////////
            float labelWidth = Mathf.Max(MinWidth, size.x);
            // Used when the channel has no Tab_ChatLimit row.
            float maxspeechDuration = 10f;
            Tab_ChatLimit chatLimit = DataInstance<Tab_ChatLimit>.Instance.GetDataById((int)type);
            if (chatLimit != null)
            {
                maxspeechDuration = chatLimit.MaxSpeechDuration;
            }
            // The cast truncates, so 4.7 seconds counts as 4. The division is done in float
            // because the divisor is a float.
            int x = (int)SoundDataLength;
            float a = Mathf.Min(1, x / maxspeechDuration);
            float soundSpritewidth = (1 - a) * MinWidth + a * SoundMaxWidth;
            float deltaWidth = Mathf.Min(LabelWidth - labelWidth, SoundMaxWidth - soundSpritewidth);

            // The bubble shrinks only when the text is at most two label heights tall; taller text
            // keeps the full width. For right-side bubbles, the label moves along x by the same
            // amount that the background narrows.
            if (size.y <= LabelHeight * 2)
            {
                if (isRight)
                {
                    //修改聊天框位置/////////////////////////////////////////////////
                    m_Label.transform.localPosition += new Vector3(deltaWidth, 0, 0);
                }

                if (String.IsNullOrEmpty(m_Label.text))
                {
                    m_Label.enabled = false;
                }
                m_BackGround.width -= (int)deltaWidth;
            }
            m_SoundSprite.width = (int)soundSpritewidth;
            // The duration text sits half the bar width out from the bar, on the left for the
            // player's own messages.
            m_SoundLength.transform.localPosition = new Vector3((isRight ? (-1) : 1) * m_SoundSprite.width / 2f, 0, 0);

            //修改聊天框高度////////////////////////////////////////////
            if (!m_Label.enabled)
            {
                m_BackGround.height = 56;
            }
            else
            {
                m_BackGround.height = 80 + (m_Label.height / LabelHeight - 1) * LabelHeight;
            }
            // Re-enabled so the next reuse starts with a visible label.
            m_Label.enabled = true;
        }
    }
    /// <summary>
    /// Does nothing when Utils.IsInOtherWorld(true) is true. Otherwise it stops current audio and
    /// resets the tweens of whichever bubble started last. Without stored data only the guid is
    /// queued, and this bubble then animates only when an EVENT_CHAT_PLAYSOUND carrying its guid
    /// reaches OnPlaySound.
    /// </summary>
    public void OnSoundBtnClick()
    {
        if (Utils.IsInOtherWorld(true))
        {
            return;
        }
        ChatManager.stopPcmAudio();
        ResetTween(sTweenColor, sTweenScale);
        if (SoundData != null)
        {
            ChatManager.playPcmAudioWithData(SoundData, SoundDataGuid);
            FriendOnPlaySound();
        }
        else
        {
            ChatManager.AddSoundQueue(SoundDataGuid);
        }
    }
    /// <summary>
    /// Starts the playback tweens here and records them as the last started, so the next click
    /// anywhere can reset them.
    /// </summary>
    private void FriendOnPlaySound()
    {
        IsPlaySound = true;
        PlayStartTime = Time.time;
        m_TweenColor.ResetToBeginning();
        m_TweenColor.PlayForward();
        m_TweenScale.ResetToBeginning();
        m_TweenScale.PlayForward();
        sTweenColor = m_TweenColor;
        sTweenScale = m_TweenScale;
    }
    /// <summary>
    /// Every subscribed instance receives the event. Only the one whose SoundDataGuid matches
    /// animates, and after Init that value is 0.
    /// </summary>
    private void OnPlaySound(ulong guid)
    {
        if (SoundDataGuid != guid)
        {
            return;
        }
        IsPlaySound = true;
        PlayStartTime = Time.time;
        m_TweenColor.ResetToBeginning();
        m_TweenColor.PlayForward();
        m_TweenScale.ResetToBeginning();
        m_TweenScale.PlayForward();
        sTweenColor = m_TweenColor;
        sTweenScale = m_TweenScale;
    }
    /// <summary>
    /// Static, so they are shared across all instances: they hold the last tweens started by any
    /// bubble.
    /// </summary>
    private static TweenColor sTweenColor;
    private static TweenScale sTweenScale;
    /// <summary>
    /// Snaps each tween back to its from value and disables it. Each half runs only once a static
    /// tween has been recorded.
    /// </summary>
    private void ResetTween(TweenColor tColor, TweenScale tScale)
    {
        if (sTweenColor != null)
        {
            tColor.value = tColor.from;
            tColor.enabled = false;
        }
        if (sTweenScale != null)
        {
            tScale.value = tScale.from;
            tScale.enabled = false;
        }
    }
    public void OnHeadIconBtnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        // Converts the head icon's world position into the local space of the first UIRoot, and
        // stores it before the request is sent.
        Vector3 head_iconLocalPos = UIRoot.list[0].transform.InverseTransformPoint(m_HeadIcon.cachedTransform.TransformPoint(Vector3.zero));
        GameManager.gameManager.PlayerDataPool.ChatUrlPosition = head_iconLocalPos;
        GC_DispatchEventList.CG_ChatUserInfo_Ask msg = new GC_DispatchEventList.CG_ChatUserInfo_Ask();
        msg.Guid = SendGuid;
        NetworkSystem.Instance.SendMessage(msg);
    }
}
