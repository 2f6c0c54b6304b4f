/*
 * Watches frame rate outside the editor and offers a frame-rate dialog when the game runs slowly
 * for a sustained time. Update counts frames in roughly one-second windows; a window of 15 frames
 * or fewer adds one to CheckCount, and every 30 seconds the count is judged and reset. A positive
 * RefuseTime pauses all counting for 180 seconds.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Games.GlobeDefine;
using Shark;

/// <summary>
/// FrameCheck
/// </summary>
public class FrameCheck : ComponentBase
{

    private float m_fDeltaTime = 0;
    private int nFramCount;

    private float NextTime;

    private float RefuseDuration = 180f;
    public static float RefuseTime = -1f;
    private int CheckCount;
    public override void Awake()
    {
        RefuseTime = -1;
        ShowMessage();
        TimerManager.Inst.AddComponentBase(this);
    }
    public override void Update()
    {
        if (EnvHelper.instance.IsUnity_Editor())
        {
            return;
        }

        // While paused the counters keep their values; once 180 seconds have passed RefuseTime
        // returns to -1.
        if (RefuseTime > 0 && RefuseTime + RefuseDuration > Time.time)
        {
            return;
        }
        RefuseTime = -1;

        nFramCount++;
        m_fDeltaTime += Time.deltaTime;
        if (m_fDeltaTime >= 1f)
        {
            Func();
            m_fDeltaTime = 0;
            nFramCount = 0;
        }

    }

    private void ShowMessage()
    {
        if (PlayerPreferenceData.SystemSeniorShielding)
        {
            GameManager.gameManager.ChatManager.AddPersonMessage(ESystemMessageType.ArpgTips, 60014);
        }
    }

    void Func()
    {
        if (nFramCount <= 15)
        {
            CheckCount++;
        }

        // Example: if 20 or more of the last 30 one-second windows had at most 15 frames, ShowUI
        // runs. NextTime starts at 0, so the first judgement comes at 30 seconds of game time.
        if (Time.time - NextTime >= 30)
        {
            if (CheckCount >= 20)
            {
                ShowUI();
            }
            CheckCount = 0;
            NextTime = Time.time;
        }
    }

    void ShowUI()
    {
        Tab_SceneClass data = DataInstance<Tab_SceneClass>.Instance.GetDataById(GameManager.gameManager.RunningScene);
        // A scene type of -1, scene class 101, an already open dialog or senior shielding already
        // on each suppress the dialog.
        if (data != null && data.Type == -1) { return; }

        if (GameManager.gameManager.PlayerDataPool.CurSceneClassId == 101) { return; }

        if (UIManager.GetUIByUIInfo(UIInfo.FameCheckPingBiDialog) || UIManager.GetUIByUIInfo(UIInfo.FrameCheckDialog)) { return; }

        if (PlayerPreferenceData.SystemSeniorShielding) { return; }

        if (PlayerPreferenceData.SystemChuJiPingBi)
        {
            UIManager.ShowUI(UIInfo.FameCheckPingBiDialog);
        }
        else
        {
            UIManager.ShowUI(UIInfo.FrameCheckDialog);
        }
    }

    void GaoJiPingBi()
    {
        PlayerPreferenceData.SystemSeniorShielding = true;
        GameManager.gameManager.GameSettingManager.GojiPingBiSetting(true);
        CEventManager.Instance.FireEvent(EEventType.OnUpdateSettingVal);
    }

    void ChuJiPingBi()
    {
        GameManager.gameManager.GameSettingManager.ChujiPingBiSetting();
        CEventManager.Instance.FireEvent(EEventType.OnUpdateSettingVal);
    }
}
