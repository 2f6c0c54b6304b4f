/*
 * Shows a mission's bottom dialogue: a story line, the speaker's name and a speaker model drawn
 * through the scene's fake-object camera into a texture. InitData arms a timer of DELAY_TIME plus
 * the row's BottomDelay; Update, through FixedUpdate, counts it down, shows the panel once less
 * than DELAY_TIME remains and hides it at zero. With BottomDelay 2 the timer starts at 7, so the
 * panel appears after about 2 seconds and stays about 5. The Show and Hide events are subscribed
 * only while this root is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;
using GlobeDefine = Games.GlobeDefine;
using FakeObject = Games.FakeObject.FakeObject;

public class MissionBottomDesc : ComponentBase
{

    GameObject m_Child = null;
    UILabel m_Label = null;
    UILabel NameLable = null;
    UITexture FakeTexture = null;
    /// <summary>
    /// Timer in seconds, exactly -1 when idle; HideBottomDesc assigns -1.0f, so the equality test
    /// in FixedUpdate matches it.
    /// </summary>
    float m_fTime = 0.0f;   
    float DELAY_TIME = 5.0f;     
    int m_nMissionId = 0;
    /// <summary>
    /// Mission whose dialogue is pending or shown; -1 means none, which makes HideBottomDesc do
    /// nothing.
    /// </summary>
    int CurMissionId = 0;
    FakeObject FakeObj;

    void InitAttr()
    {
        DELAY_TIME = 5.0f;
    }
    void InitInspector()
    {
        AttributeList tempAttrList = GetAttrList();
        List<GameObject> tempObj = tempAttrList.m_lstGameObj;
        List<UILabel> tempLabel = tempAttrList.m_lstLabel;
        List<UITexture> tempTex = tempAttrList.m_lstTexture;

        m_Child = tempObj[0];
        m_Label = tempLabel[0];
        NameLable = tempLabel[1];
        FakeTexture = tempTex[0];
    }
    public override void Awake()
    {
        InitAttr();
        InitInspector();
        CurMissionId = -1;
        m_Child.SetActive(false);
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.On_Enable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.On_Disable, HandleOnDisable);
    }

    void HandleOnEnable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.RegisterEvent<int>(EEventType.MissionBottomDesc_Show, InitData);
        CEventManager.Instance.RegisterEvent<int>(EEventType.MissionBottomDesc_Hide, HideBottomDesc);
        
    }

    void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.MissionBottomDesc_Show, InitData);
        CEventManager.Instance.UnRegisterEvent<int>(EEventType.MissionBottomDesc_Hide, HideBottomDesc);
    }

     public override void Update()
    {
        if (FakeObj != null)
            FakeObj.Update();
        FixedUpdate();
    }

     public override void Dispose()
    {
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.On_Enable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.On_Disable, HandleOnDisable);
        OnDestroy();
    }

     void FixedUpdate()
    {
        // Before the first InitData the timer starts at 0 and goes negative, so HideBottomDesc is
        // called each frame but returns at once while CurMissionId is -1.
        if (m_fTime != -1.0f)
        {
            m_fTime -= Time.deltaTime;
            // Show is retried every frame inside the window while the panel is hidden, so a
            // missing story row leaves it hidden until the timer runs out.
            if (m_fTime > 0 && m_fTime < DELAY_TIME && m_Child.activeSelf == false)
            {             
                ShowBottomDesc(CurMissionId);
            }
            if (m_fTime <= 0.0f)
            {             
                HideBottomDesc(m_nMissionId);
            }
        }
    }
     void OnDestroy()
    {
        if (FakeObj != null)
            FakeObj.HideFakeObj(true);
    }
    public void InitData(int nMissionId)
    {       
        Tab_MissionDictionary missionDic = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(nMissionId);
        if (null != missionDic && missionDic.BottomDict != -1)
        {
            // A dialogue already on screen is closed before the new timer replaces the old one.
            if (m_Child.activeSelf)
                HideBottomDesc(CurMissionId);
            m_fTime = DELAY_TIME + missionDic.BottomDelay;
            CurMissionId = nMissionId;
        }
    }
    void ShowBottomDesc(int nMissionId)
    {
        Tab_MissionDictionary missionDic = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(nMissionId);
        if (null != missionDic && missionDic.BottomDict != -1)
        {
            // All popup and tip UIs are closed before the dialogue appears.
            UIManager.Instance().CloseAllPopUI();
            UIManager.CloseAllTipUI();

            InitFakeObj(missionDic.BottomDict);
        }
    }
    public void InitFakeObj(int DicId)
    {
        Tab_ClientStoryTable missionStory = DataInstance<Tab_ClientStoryTable>.Instance.GetDataById(DicId);
        if (null != missionStory)
        {
            m_Label.text = missionStory.Story;
            m_Child.SetActive(true);

            FakeTexture.mainTexture = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>().targetTexture;
            NameLable.text = missionStory.RoleName;

            // One FakeObject is created on first use and reused for every later dialogue.
            if (FakeObj == null)
                FakeObj = new FakeObject();

            FakeObj.initFakeObject(missionStory.SpeakerID, GameManager.gameManager.ActiveScene.FakeObjTrans,
               GlobeDefine.GameDefine_Globe.EFakeObjType.EFOT_OBJ_ONLY, -1, -1, -1, -1, -1, -1, -1, GlobeDefine.EFakeObjActivityAvatarType.EAT_NPC);

            FakeObj.ShowFakeObj();
        }
    }
    void HideBottomDesc(int nMissionId)
    {
        // Acts only when CurMissionId is above zero; setting the timer to -1 stops FixedUpdate
        // from ticking.
        if (CurMissionId > 0)
        {
            m_Child.SetActive(false);
            m_fTime = -1.0f;
            m_Label.text = string.Empty;
            if (FakeObj != null)
                FakeObj.HideFakeObj(true);
            CurMissionId = -1;
        }
    }
}
