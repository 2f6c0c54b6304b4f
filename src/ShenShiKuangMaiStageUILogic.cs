/*
 * Drives a stage overlay showing a scene point bar, a leave countdown and the stage and countdown
 * of two totems. Awake binds the labels from the attribute list, subscribes Init and
 * InitScenePoint to game events, and runs Init right away. Every Update refreshes the leave time
 * and the totem countdowns from WorldBossData, then rebuilds the stage texts through InitPanel
 * when the stage of totem 0 or totem 3 has changed since the last frame, or else only refreshes
 * the countdowns through RefreshTuTengTime. Because Update writes the countdown labels first and
 * RefreshTuTengTime writes them after, the scene specific countdown wins when the scene matches.
 * Dispose unsubscribes and drops all references.
 */
using System.Collections.Generic;

public class ShenShiKuangMaiStageUILogic : ComponentBase
{
    #region UI 变量

    public UIProgressBar Bar;
    public UILabel ValueLabel;
    public UILabel Desc;
    public UILabel StateLabel;
    public UILabel CountDownLabel;
    public UILabel CountDownDesc;

    public UILabel TuTengDesc;
    public UnityEngine.GameObject TimePanel;
    public UILabel TimeLabel;

    public UILabel CountDownLabel_2;
    public UILabel CountDownDesc_2;

    #endregion

    /// <summary>
    /// Holds the raw scene point value from the last InitScenePoint call.
    /// </summary>
    private int Count;

    private WorldBossData BossData { get { return GameManager.gameManager.PlayerDataPool.WorldBossData; } }

    /// <summary>
    /// Starting at -1 makes the first Update call InitPanel for any stage value other than -1;
    /// these hold the stages of totems 0 and 3 as of the last rebuild.
    /// </summary>
    int CurState_1 = -1;
    int CurState_2 = -1;

    /// <summary>
    /// Leave end time in server milliseconds; -1 means none, which hides the time panel in
    /// InitLeaveTime and skips ResetTimeLabel.
    /// </summary>
    private long EndTime = -1;
    Dictionary<int, UILabel> m_TimeDic = new Dictionary<int, UILabel>();

    #region 初始化

    /// <summary>
    /// Unity Awake
    /// </summary>
    public override void Awake()
    {
        // Slots 0 to 10 of the attribute list map to the fields in the order they are declared.
        AttributeList attrList = rootObj.GetComponent<AttributeList>();
        Bar = attrList.m_lstGameObj[0].GetComponent<UIProgressBar>();
        ValueLabel = attrList.m_lstGameObj[1].GetComponent<UILabel>();
        Desc = attrList.m_lstGameObj[2].GetComponent<UILabel>();
        StateLabel = attrList.m_lstGameObj[3].GetComponent<UILabel>();
        CountDownLabel = attrList.m_lstGameObj[4].GetComponent<UILabel>();
        CountDownDesc = attrList.m_lstGameObj[5].GetComponent<UILabel>();
        TuTengDesc = attrList.m_lstGameObj[6].GetComponent<UILabel>();
        TimePanel = attrList.m_lstGameObj[7];
        TimeLabel = attrList.m_lstGameObj[8].GetComponent<UILabel>();
        CountDownLabel_2 = attrList.m_lstGameObj[9].GetComponent<UILabel>();
        CountDownDesc_2 = attrList.m_lstGameObj[10].GetComponent<UILabel>();
        m_TimeDic = new Dictionary<int, UILabel>();


        // Opening the world boss and a totem call both rerun Init; a scene load only refreshes the
        // point bar.
        CEventManager.Instance.RegisterEvent(EEventType.OpenWorldBoss, Init);
        CEventManager.Instance.RegisterEvent(EEventType.ScenceLoaded, InitScenePoint);
        CEventManager.Instance.RegisterEvent(EEventType.PlayerShenShiKuangMaiTuTengNeedCall, Init);

        // Runs Init immediately so the panel is filled before any event fires.
        OnEnable();
    }

    public override void Dispose()
    {
        OnDisable();

        Bar = null;
        ValueLabel = null;
        Desc = null;
        StateLabel = null;

        CountDownLabel = null;
        CountDownDesc = null;
        TuTengDesc = null;

        TimePanel = null;
        TimeLabel = null;

        CountDownLabel_2 = null;
        CountDownDesc_2 = null;

        m_TimeDic = null;
    }

    #endregion

    public void OnEnable()
    {
        Init();
    }

    void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.OpenWorldBoss, Init);
        CEventManager.Instance.UnRegisterEvent(EEventType.ScenceLoaded, InitScenePoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.PlayerShenShiKuangMaiTuTengNeedCall, Init);
    }

    /// <summary>
    /// Unity Update || __GAME_LOGIC_UPDATE__
    /// </summary>
    public override void Update()
    {
        // Nothing is refreshed while the root is inactive, and CurState_1 and CurState_2 keep
        // their old values until it is active again.
        if (rootObj.activeSelf == false)
        {
            return;
        }

        ResetTimeLabel();

        // Totems 0 and 3 are the two tracked here, matching the first and second countdown labels.
        if (CurState_1 != BossData.GetShenShiTuTengStage(0) || CurState_2 != BossData.GetShenShiTuTengStage(3))
        {
            CurState_1 = BossData.GetShenShiTuTengStage(0);
            CurState_2 = BossData.GetShenShiTuTengStage(3);
            InitPanel();
        }
        else
        {
            RefreshTuTengTime();
        }
    }

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // Skips all work while hidden; InitScenePoint has the same guard because it is also called
        // on its own by the scene loaded event.
        if (rootObj.activeSelf == false)
        {
            return;
        }
        InitScenePoint();
        // Reapplies the stored end time, so the time panel's visibility follows the current server
        // time.
        InitLeaveTime(EndTime);
        UIManager.SetLabel(Desc, StrDictionary.GetClientDictionaryString("#{4701}"));
        // Writes the text to the sibling named Desc under TuTengDesc's parent, not to TuTengDesc
        // itself.
        TuTengDesc.transform.parent.Find("Desc").GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{4717}");
    }

    void InitPanel()
    {
        int state1 = BossData.GetShenShiTuTengStage(0);
        string str1 = null;
        string str2 = null;
        string color1 = null;
        // The first totem's stage picks the CountDownDesc text and whether its countdown shows;
        // stage 0 hides it, and any other value shows it.
        if (state1 == 0)
        {
            str1 = "#{4703}";
            str2 = "#{4704}";
            CountDownLabel.gameObject.SetActive(false);
            color1 = ColorManager.ItemQualityColor[5];
        }

        else if (state1 == 1)
        {
            str1 = "#{4702}";
            str2 = "#{4705}";
            CountDownLabel.gameObject.SetActive(true);
            color1 = ColorManager.ItemQualityColor[5];
        }
        else
        {
            str1 = "#{4702}";
            str2 = "#{4706}";
            CountDownLabel.gameObject.SetActive(true);
            color1 = ColorManager.ItemQualityColor[0];
        }
        // CountDownDesc must be set here, because str1 is reused for the second totem just below.
        UIManager.SetLabel(CountDownDesc, StrDictionary.GetClientDictionaryString(str1));

        int state2 = BossData.GetShenShiTuTengStage(3);
        if (state2 == 0)
        {
            str1 = "#{4719}";
            str2 = "#{4704}";
            CountDownLabel_2.gameObject.SetActive(false);
            color1 = ColorManager.ItemQualityColor[5];
        }
        else if (state2 == 1)
        {
            str1 = "#{4720}";
            str2 = "#{4705}";
            CountDownLabel_2.gameObject.SetActive(true);
            color1 = ColorManager.ItemQualityColor[5];
        }
        else
        {
            str1 = "#{4720}";
            str2 = "#{4706}";
            CountDownLabel_2.gameObject.SetActive(true);
            color1 = ColorManager.ItemQualityColor[0];
        }

        // The shared status text follows the more advanced of the two stages, 2 before 1 before 0;
        // for example state1 2 and state2 0 give text 4706 in quality color 0. The color is
        // quality color 0 when either stage is 2, otherwise the value set in the state2 branch.
        if (state2 == 2 || state1 == 2)
        {
            str2 = "#{4706}";
            color1 = ColorManager.ItemQualityColor[0];
        }
        else if (state2 == 1 || state1 == 1)
        {
            str2 = "#{4705}";
        }
        else
        {
            str2 = "#{4704}";
        }

        UIManager.SetLabel(StateLabel, ChatTool.SetTextColor(color1, StrDictionary.GetClientDictionaryString(str2)));
        UIManager.SetLabel(CountDownDesc_2, StrDictionary.GetClientDictionaryString(str1));

        RefreshTuTengTime();
    }

    void InitScenePoint()
    {
        if (rootObj.activeSelf == false)
        {
            return;
        }

        Count = GameManager.gameManager.PlayerDataPool.ScenePoint;
        // The bar shows points remaining out of 100, clamped at 0: a scene point of 30 gives
        // "70/100" and 0.7, and 120 gives "0/100" and 0.
        int val = UnityEngine.Mathf.Max(0, 100 - GameManager.gameManager.PlayerDataPool.ScenePoint);
        float pro = val / 100.0f;

        UIManager.SetLabel(ValueLabel, val.ToString() + "/100");
        Bar.Set(pro, true);
    }

    public void InitLeaveTime(long lTime)
    {
        EndTime = lTime;

        if (EndTime > ServerTimeHelper.CurServerTime)
        {
            TimePanel.SetActive(true);

            // Remaining time is counted in whole seconds rounded up and never below 1: 2500 ms
            // left gives 2500/1000 + 1 = 3, and 1 ms left gives 1.
            UIManager.SetLabel(TimeLabel, StrDictionary.GetClientDictionaryString("#{46007}",
                UnityEngine.Mathf.Max(1, (EndTime - ServerTimeHelper.CurServerTime) / 1000 + 1)));
        }
        else
        {
            TimePanel.SetActive(false);
        }
    }

    void ResetTimeLabel()
    {
        if (EndTime < 0)
        {
            return;
        }
        UIManager.SetLabel(TimeLabel, StrDictionary.GetClientDictionaryString("#{46007}", UnityEngine.Mathf.Max(1, (EndTime - ServerTimeHelper.CurServerTime) / 1000 + 1)));

        // Both countdown labels first get the shared totem time left; RefreshTuTengTime may
        // overwrite them later in the same Update.
        UIManager.SetLabel(CountDownLabel, ixlavo.hotfix.Utils.GetTimeStrByMilSec(BossData.GetTuTengLeftTime()));
        UIManager.SetLabel(CountDownLabel_2, ixlavo.hotfix.Utils.GetTimeStrByMilSec(BossData.GetTuTengLeftTime()));
    }

    void RefreshTuTengTime()
    {
        // The scene class id picks a totem pair from a list that must hold exactly 6 times: 610
        // uses indices 0 and 3, 611 uses 1 and 4, and 612 uses 2 and 5. In any other scene, or
        // with another count, the labels keep the values set by ResetTimeLabel.
        if (GameManager.gameManager.PlayerDataPool.CurSceneClassId == 610 && BossData.ShenShiTuTengTimeList.Count == 6)
        {
            // A time still in the future is drawn in quality color 0, and a time that has passed
            // in quality color 5.
            string color = BossData.ShenShiTuTengTimeList[0] > ServerTimeHelper.CurServerTime ? ColorManager.ItemQualityColor[0] : ColorManager.ItemQualityColor[5];
            UIManager.SetLabel(CountDownLabel, ChatTool.SetTextColor(color, ixlavo.hotfix.Utils.GetTimeStrByMilSec(BossData.ShenShiTuTengTimeList[0] - ServerTimeHelper.CurServerTime)));

            color = BossData.ShenShiTuTengTimeList[3] > ServerTimeHelper.CurServerTime ? ColorManager.ItemQualityColor[0] : ColorManager.ItemQualityColor[5];
            UIManager.SetLabel(CountDownLabel_2, ChatTool.SetTextColor(color, ixlavo.hotfix.Utils.GetTimeStrByMilSec(BossData.ShenShiTuTengTimeList[3] - ServerTimeHelper.CurServerTime)));
        }
        if (GameManager.gameManager.PlayerDataPool.CurSceneClassId == 611 && BossData.ShenShiTuTengTimeList.Count == 6)
        {
            string color = BossData.ShenShiTuTengTimeList[1] > ServerTimeHelper.CurServerTime ? ColorManager.ItemQualityColor[0] : ColorManager.ItemQualityColor[5];
            UIManager.SetLabel(CountDownLabel, ChatTool.SetTextColor(color, ixlavo.hotfix.Utils.GetTimeStrByMilSec(BossData.ShenShiTuTengTimeList[1] - ServerTimeHelper.CurServerTime)));

            color = BossData.ShenShiTuTengTimeList[4] > ServerTimeHelper.CurServerTime ? ColorManager.ItemQualityColor[0] : ColorManager.ItemQualityColor[5];
            UIManager.SetLabel(CountDownLabel_2, ChatTool.SetTextColor(color, ixlavo.hotfix.Utils.GetTimeStrByMilSec(BossData.ShenShiTuTengTimeList[4] - ServerTimeHelper.CurServerTime)));
        }
        if (GameManager.gameManager.PlayerDataPool.CurSceneClassId == 612 && BossData.ShenShiTuTengTimeList.Count == 6)
        {
            string color = BossData.ShenShiTuTengTimeList[2] > ServerTimeHelper.CurServerTime ? ColorManager.ItemQualityColor[0] : ColorManager.ItemQualityColor[5];
            UIManager.SetLabel(CountDownLabel, ChatTool.SetTextColor(color, ixlavo.hotfix.Utils.GetTimeStrByMilSec(BossData.ShenShiTuTengTimeList[2] - ServerTimeHelper.CurServerTime)));

            color = BossData.ShenShiTuTengTimeList[5] > ServerTimeHelper.CurServerTime ? ColorManager.ItemQualityColor[0] : ColorManager.ItemQualityColor[5];
            UIManager.SetLabel(CountDownLabel_2, ChatTool.SetTextColor(color, ixlavo.hotfix.Utils.GetTimeStrByMilSec(BossData.ShenShiTuTengTimeList[5] - ServerTimeHelper.CurServerTime)));
        }
    }
}
