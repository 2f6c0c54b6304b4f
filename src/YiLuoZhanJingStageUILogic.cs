/*
 * Stage panel with a scene-point bar, a TuTeng state line with its countdown, and a leave-time
 * timer. Awake takes nine widgets from AttributeList slots 0 to 8, registers three events that
 * rerun Init or InitScenePoint, and calls OnEnable. Init works only while the root is active and
 * sets the state text, the bar and the leave time. Update then refreshes both timers each frame
 * and calls InitPanel only when the TuTeng state returned by WorldBossData changes.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class YiLuoZhanJingStageUILogic : ComponentBase
{
    public UIProgressBar    Bar;
    public UILabel          ValueLabel;
    public UILabel          Desc;
    public UILabel          StateLabel;
    public UILabel          CountDownLabel;
    public UILabel          CountDownDesc;
    public UILabel          TuTengDesc;

    public GameObject       TimePanel;

    public UILabel          TimeLabel;
    private int             Count;


    /// <summary>
    /// Last TuTeng state passed to InitPanel; Update compares against it so the state texts are
    /// rebuilt only on a change.
    /// </summary>
    private int CurState;
    
    private WorldBossData BossData
    {
        get
        {
            return GameManager.gameManager.PlayerDataPool.WorldBossData;
        }
    }

    /// <summary>
    /// Leave time in server milliseconds; -1 means none was set, which stops ResetTimeLabel.
    /// </summary>
    private long EndTime = -1;

    private Dictionary<int, UILabel> m_TimeDic = new Dictionary<int, UILabel>();

	public override void Awake()
	{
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
        m_TimeDic = new Dictionary<int, UILabel>();
        
        CEventManager.Instance.RegisterEvent(EEventType.ResetTuTeng, Init);
        CEventManager.Instance.RegisterEvent(EEventType.OnScenePointChange, InitScenePoint);
        CEventManager.Instance.RegisterEvent(EEventType.OnRefreshScenePointTime, Init);
        OnEnable();
	}

	public override void Dispose()
	{
        // OnDisable unregisters the three events that Awake registered.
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
        m_TimeDic = null;
    }
    public void OnEnable()
    {
        Init();
    }

    public void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.ResetTuTeng, Init);
        CEventManager.Instance.UnRegisterEvent(EEventType.OnScenePointChange, InitScenePoint);
        CEventManager.Instance.UnRegisterEvent(EEventType.OnRefreshScenePointTime, Init);
    }

	public override void Update()
	{
        if (rootObj.activeSelf == false)
        {
            return;
        }

        ResetTimeLabel();

        // A changed state rebuilds the texts, and InitPanel refreshes the countdown itself, so one
        // refresh happens either way.
        int nState = BossData.GetTuTengState();
        if (nState != CurState)
        {
            InitPanel(nState);
        }
        else
        {
            RefreshTuTengTime();
        }
	} 

    public void Init()
    {
        if (rootObj.activeSelf == false)
        {
            return;
        }

        int nState = BossData.GetTuTengState();
        InitPanel(nState);
        InitScenePoint();
        InitLeaveTime(EndTime);

        UIManager.SetLabel(Desc, StrDictionary.GetClientDictionaryString("#{46308}"));
    }

    private void InitPanel(int nState)
    {
        CurState = nState;
        string strCountDown = null;
        string strDescKeyId = null;
        string strColor = null;
        // State 0, state 1 and any other value each pick their own texts; states 0 and 1 share
        // colour index 5, and the rest use index 0.
        if (nState == 0)
        {
            strCountDown = "#{46311}";
            strDescKeyId = "#{46314}";
            strColor = ColorManager.ItemQualityColor[5];
        }
        else if (nState == 1)
        {
            strCountDown = "#{46310}";
            strDescKeyId = "#{46312}";
            strColor = ColorManager.ItemQualityColor[5];
        }
        else
        {
            strCountDown = "#{46310}";
            strDescKeyId = "#{46313}";
            strColor = ColorManager.ItemQualityColor[0];
        }
        UIManager.SetLabel(StateLabel, ChatTool.SetTextColor(strColor, StrDictionary.GetClientDictionaryString(strDescKeyId)));
        UIManager.SetLabel(CountDownDesc, StrDictionary.GetClientDictionaryString(strCountDown));
        RefreshTuTengTime();
    }

    private void InitScenePoint()
    {
        if (rootObj.activeSelf == false)
        {
            return;
        }
        Count = GameManager.gameManager.PlayerDataPool.ScenePoint;        
        // Shows what is left of 100, never below zero: ScenePoint 30 gives 70/100 and a bar at
        // 0.7, while ScenePoint 120 gives 0/100.
        int nValue = Mathf.Max(0, 100 - GameManager.gameManager.PlayerDataPool.ScenePoint);
        float fValue = nValue / 100.0f;
        UIManager.SetLabel(ValueLabel, nValue.ToString() + "/100");
        Bar.Set(fValue);
    }

    public void InitLeaveTime(long lTime)
    {
        EndTime = lTime;
        // The panel is shown only while the end time is ahead of server time.
        if (EndTime > ServerTimeHelper.CurServerTime)
        {
            TimePanel.SetActive(true);
            // Seconds are truncated by long division before one is added, and at least 1 is shown:
            // 2,500 ms left gives 2 + 1 = 3.
            UIManager.SetLabel(TimeLabel, StrDictionary.GetClientDictionaryString("#{46007}", Mathf.Max(1.0f, ((EndTime - ServerTimeHelper.CurServerTime) / 1000) + 1)));
        }
        else
        {
            TimePanel.SetActive(false);
        }
    }

    private void ResetTimeLabel()
    {
        // Without a leave time, this returns before either label is written; the TuTeng countdown
        // is still written by RefreshTuTengTime or InitPanel in Update.
        if (EndTime < 0)
        {
            return;
        }
        // Past the end time the value bottoms out at 1: 5,000 ms over gives -5 + 1 = -4, which is
        // raised to 1.
        UIManager.SetLabel(TimeLabel, StrDictionary.GetClientDictionaryString("#{46007}", Mathf.Max(1.0f, ((EndTime - ServerTimeHelper.CurServerTime) / 1000) + 1)));
        UIManager.SetLabel(CountDownLabel, ixlavo.hotfix.Utils.GetTimeStrByMilSec(BossData.GetTuTengLeftTime()));
    }

    private void RefreshTuTengTime()
    {
        // Uses colour index 0 while TuTengLifeTime is still ahead of server time, and index 5 once
        // it has passed.
        string color = BossData.TuTengLifeTime > ServerTimeHelper.CurServerTime ? ColorManager.ItemQualityColor[0] : ColorManager.ItemQualityColor[5];
        UIManager.SetLabel(CountDownLabel, ChatTool.SetTextColor(color, ixlavo.hotfix.Utils.GetTimeStrByMilSec(BossData.GetTuTengLeftTime())));
    }
}
