/*
 * Shows story dialogue in one of two layouts: an in-scene view with a rendered speaker model
 * (FakeObject), or a movie-style view with left and right name labels. Three events start a
 * dialogue, from an NPC talk, a follow-player story with a duration, or a dungeon. Each stores a
 * callback and calls SetDialogContext, which fills the UI from a Tab_ClientStoryTable row. Pages
 * advance on click, or in Update when the countdown falls below zero. When a row has no next id,
 * CloseDialog brings the base UI back, closes the UI and calls the stored callback with m_Param.
 */
using System;
using UnityEngine;
using Games.LogicObj;
using Shark;
using DataCenter;
using Games.GlobeDefine;
using Games.FakeObject;
using ixlavo.hotfix;


public class MissionDialogue : ComponentBase
{
    public object m_Param;
    int m_nCurrentStoryId = -1;
    /// <summary>
    /// A value of -1 means no page countdown is running, and Update skips the timer.
    /// </summary>
    float m_nNextPageTime = -1f;
    UILabel m_LabelDialogInScene;
    UILabel m_LabelNameInScene;
    GameObject m_AnchorBottom;
    UITexture m_TexFakeObj;
    UILabel m_LabelDialogInMov;
    UILabel m_LeftLabelNameInMov;
    UILabel m_RightLabelNameInMov;
    GameObject m_MovLeft;
    GameObject m_MovRight;
    /// <summary>
    /// Starts at -1, so the first in-scene page always builds its speaker model.
    /// </summary>
    int m_PreviousSpeakerId = -1;

    GameObject m_InScene;
    GameObject m_InMov;
    GameObject m_Top;
    UILabel m_TimeLabel;

    Games.FakeObject.FakeObject m_FakeObject;

    public override void Awake()
    {
        InitAttrbutes();
        // False hides the base and message UI while the dialogue is open. CloseDialog passes true
        // to bring them back.
        ShowAndHideUI(false);
        this.rootObj.SetActive(true);
        OnEnable(this.rootObj.name);
        CEventManager.Instance.RegisterEvent<System.String>(EEventType.Event_ClickButtonDown, OnEnable);
        CEventManager.Instance.RegisterEvent<System.String>(EEventType.Event_ClickButtonUp, OnDisable);
    }
    void InitAttrbutes()
    {
        // The list must hold at least 16 entries in this fixed order, ending with two step buttons
        // and one skip button. An empty list leaves every field null, and SetDialogContext then
        // stops at its m_InScene check.
        System.Collections.Generic.List<UnityEngine.GameObject> lst = this.GetAttrList().m_lstGameObj;
        if (lst == null || lst.Count == 0)
            return;

        m_LabelDialogInScene = (UILabel)lst[0].GetComponent<UILabel>();
        m_LabelNameInScene = (UILabel)lst[1].GetComponent<UILabel>();
        m_AnchorBottom = lst[2];
        m_TexFakeObj = (UITexture)lst[3].GetComponent<UITexture>();
        m_LabelDialogInMov = (UILabel)lst[4].GetComponent<UILabel>();
        m_LeftLabelNameInMov = (UILabel)lst[5].GetComponent<UILabel>();
        m_RightLabelNameInMov = (UILabel)lst[6].GetComponent<UILabel>();
        m_MovLeft = lst[7];
        m_MovRight = lst[8];

        m_InScene = lst[9];
        m_InMov = lst[10];
        m_Top = lst[11];

        m_TimeLabel = lst[12].GetComponent<UILabel>();

        Utils.RegistButtonOnClickEnvent((UIButton)lst[13].GetComponent<UIButton>(), OnClickStep);
        Utils.RegistButtonOnClickEnvent((UIButton)lst[14].GetComponent<UIButton>(), OnClickStep);
        Utils.RegistButtonOnClickEnvent((UIButton)lst[15].GetComponent<UIButton>(), OnSkipClick);
    }

    void OnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        // Stops the main player if it is walking, so the character does not move during the
        // conversation.
        CEventManager.Instance.FireEvent(EEventType.Event_NPC_Dialog_Open);

        Obj_MainPlayer mainPlayer = ObjManager.Instance.MainPlayer;
        if (mainPlayer != null)
        {
            if (mainPlayer.IsMoving)
            {
                mainPlayer.RequestStopMove(true);
            }
        }

        CEventManager.Instance.RegisterEvent<Games.LogicObj.Obj_NPC, int, Action<object>, object>(
            EEventType.Event_ShowPerMissionDialog, LoadDialogInfo);
        CEventManager.Instance.RegisterEvent<int, float, Action<object>>(
            EEventType.Event_Show_FollowPlayer_Dialog_Story, LoadDialogInfoByStory);
        CEventManager.Instance.RegisterEvent<int, Action<object>>(
            EEventType.Event_ShowFuBenDialog, LoadDialogInfoByFuben);
    }

    void OnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<Games.LogicObj.Obj_NPC, int, Action<object>, object>(
            EEventType.Event_ShowPerMissionDialog, LoadDialogInfo);
        CEventManager.Instance.UnRegisterEvent<int, float, Action<object>>(
            EEventType.Event_Show_FollowPlayer_Dialog_Story, LoadDialogInfoByStory);
        CEventManager.Instance.UnRegisterEvent<int, Action<object>>(
            EEventType.Event_ShowFuBenDialog, LoadDialogInfoByFuben);
    }

    void Start()
    {
    }

    public override void Update()
    {
        if (m_nNextPageTime != -1f)
        {
            m_nNextPageTime -= Time.deltaTime;
            // Shows whole seconds plus one. For example, a 3.5 s timer starts as 3 and shows 4,
            // and when it drops to 2.99 it shows 3.
            if ((int)m_nNextPageTime != m_nLeftTime)
            {
                m_nLeftTime = (int)m_nNextPageTime;
                m_TimeLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{11441}", m_nLeftTime + 1);
            }
            if (m_nNextPageTime < 0)
            {
                // GoToNextPage either loads the next row, which resets the timer from the table,
                // or closes the dialogue, which sets it back to -1.
                GoToNextPage();
            }
        }
        if (m_FakeObject != null)
        {
            m_FakeObject.Update();
        }
    }

    void OnDestroy()
    {
        if (m_FakeObject != null)
        {
            m_FakeObject.HideFakeObj(true);
        }
        // Dispose calls this method as well, so cleanup happens on both paths.
        UIManager.ClearAllCacheUI();
    }

    public override void Dispose()
    {
        OnDisable(this.rootObj.name);
        CEventManager.Instance.UnRegisterEvent<System.String>(EEventType.Event_ClickButtonDown, OnEnable);
        CEventManager.Instance.UnRegisterEvent<System.String>(EEventType.Event_ClickButtonUp, OnDisable);
        OnDestroy();
    }

    int m_nLeftTime = 0;
    public System.Action<object> m_StoryDelegate;
    public void LoadDialogInfoByStory(int nStoryId, float duration, Action<object> storyDelegate)
    {
        m_nCurrentStoryId = nStoryId;
        SetDialogContext(m_nCurrentStoryId);
        // This is set after SetDialogContext, so the given duration overrides the NextPageTime
        // that the row just wrote.
        m_nNextPageTime = duration;
        m_StoryDelegate = storyDelegate;
    }

    public void LoadDialogInfoByFuben(int nStoryId, Action<object> storyDelegate)
    {
        CEventManager.Instance.FireEvent(EEventType.Event_Fuben_Begin_And_StartBind_Camera);

        m_nCurrentStoryId = nStoryId;
        // Dungeon dialogues pass their own starting story id to the callback when they close.
        m_Param = nStoryId;
        m_StoryDelegate = storyDelegate;
        SetDialogContext(m_nCurrentStoryId);
    }

    public void LoadDialogInfo(Obj_NPC objNpc, int nStoryId, Action<object> storyDelegate, object param)
    {
        if (objNpc != null)
        {
            objNpc.FaceTo(ObjManager.GetInstance().MainPlayer.Position);
        }
        m_StoryDelegate = storyDelegate;
        m_Param = param;

        m_nCurrentStoryId = nStoryId;

        // An id of -1 stores the callback and parameter but shows no content.
        if (m_nCurrentStoryId != -1)
        {
            SetDialogContext(m_nCurrentStoryId);
        }

    }
    /// <summary>
    /// Fills one page from the story row. IsShowFakeObj chooses the in-scene or the movie layout,
    /// SpeakerID chooses the speaker side and model, and NextPageTime sets the countdown.
    /// </summary>
    void SetDialogContext(int id)
    {
        Tab_ClientStoryTable data = DataInstance<Tab_ClientStoryTable>.Instance.GetDataById(id);
        if (data == null)
        {
            return;
        }
        string showName;
        int speakId;
        bool isShowFake = data.IsShowFakeObj;
        var showFake = isShowFake;

        if (m_InScene == null)
        {
            return;
        }
        m_InScene.SetActive(showFake);
        m_InMov.SetActive(!showFake);
        // The top strip appears only in scene mode, and only when another page follows.
        m_Top.SetActive((showFake && data.NextId != -1));

        if (showFake)
        {
            m_LabelDialogInScene.text = Utils.GetClientString_WithNameSex(data.Story);
        }
        else
        {
            m_LabelDialogInMov.text = Utils.GetClientString_WithNameSex(data.Story);
        }

        m_MovLeft.SetActive(data.SpeakerID != -1);
        // A SpeakerID of -1 means the main player speaks, shown on the right. Any other id is an
        // NPC on the left.
        m_MovRight.SetActive(data.SpeakerID == -1);

        if (data.SpeakerID == -1)
        {
            // Builds the player's model id from the MenPai value. For example, MenPai 2 gives 2 *
            // 100 + 3 = 203.
            speakId = ObjManager.GetInstance().MainPlayer.MenPai * 100 + 3;
            showName = ObjManager.GetInstance().MainPlayer.BaseAttr.RoleName;

            if (showFake)
            {
                m_LabelNameInScene.text = showName;
            }
            else
            {
                m_RightLabelNameInMov.text = showName;
            }
        }
        else
        {
            speakId = data.SpeakerID;
            showName = data.RoleName;
            if (showFake)
            {
                m_LabelNameInScene.text = showName;
            }
            else
            {
                m_LeftLabelNameInMov.text = showName;
            }
        }
        
        // 如果没有了FakeObject或者说话人和原来的不一样？
        if (isShowFake && (m_FakeObject == null))
        {
            m_FakeObject = new Games.FakeObject.FakeObject();
        }
        // The model is rebuilt only when the speaker changes, so consecutive pages by one speaker
        // keep the same model.
        if ((speakId != m_PreviousSpeakerId) && isShowFake)
        {
            if(m_FakeObject != null)
            {
                m_FakeObject.initFakeObject(speakId,
                    GameManager.gameManager.ActiveScene.FakeObjTrans,
                    GameDefine_Globe.EFakeObjType.EUOBJTYPE_PLAYER,
                    data.AnimationID);
                // The texture shows what the fake-object camera renders into its target texture.
                m_TexFakeObj.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
                m_FakeObject.ShowFakeObj();
            }

            m_PreviousSpeakerId = speakId;
        }
        m_TexFakeObj.gameObject.SetActive(isShowFake);

        


        // 剧情的特殊处理，倒数进度条和翻页功能
        m_nNextPageTime = data.NextPageTime;

        if (showFake)
        {
            // The timer label is shown or hidden only in scene mode. In movie mode it keeps its
            // earlier state, but Update still writes to it.
            if (m_nNextPageTime != -1f)
            {
                m_nLeftTime = (int)m_nNextPageTime;
                m_TimeLabel.gameObject.SetActive(true);
                m_TimeLabel.text = Utils.GetClientDictionaryString_WithNameSex("#{11441}", m_nLeftTime + 1);
            }
            else
            {
                m_TimeLabel.gameObject.SetActive(false);
            }
        }
        
    }

    void GoToNextPage()
    {
        Tab_ClientStoryTable data = DataInstance<Tab_ClientStoryTable>.Instance.GetDataById(m_nCurrentStoryId);
        // A missing row and a NextId of -1 both end the dialogue.
        if (data != null && data.NextId != -1)
        {
            m_nCurrentStoryId = data.NextId;
            SetDialogContext(m_nCurrentStoryId);
        }
        else
        {
            CloseDialog();
        }
        
    }


    void CloseDialog()
    {
        ShowAndHideUI(true);
        UIManager.CloseUI(83, false);

        if (m_StoryDelegate != null)
        {
            m_StoryDelegate(m_Param);
        }
        // Resetting to -1 stops Update from calling GoToNextPage again after closing.
        m_nNextPageTime = -1f;
    }

    public void OnSkipClick()
    {
        CloseDialog();
    }

    public void OnClickStep()
    {
        GoToNextPage();
    }

    void ShowAndHideUI(bool showorhide)
    {
        UIManager.Instance().CloseOrOpenBaseUI(showorhide);
        UIManager.Instance().CloseOrOpenMesUI(showorhide);
        if (CameraEffectManager.instance != null)
        {
            // Also removes any box blur from the camera, whether the UI is being shown or hidden.
            CameraEffectManager.instance.HideBoxBlur();
        }

    }
}
