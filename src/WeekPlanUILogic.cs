/*
 * Builds a weekly schedule grid of seven day rows by five time columns and highlights today. Awake
 * order matters: InitAttr allocates the collections InitInspector fills, InitArr loads slot keys
 * and creates the label array that InitActivityLabel fills, InitWeekPlanData indexes activities by
 * name and by day-and-time key, InitWeekPlan writes names into matching cells, and InitSelect
 * marks today's day marker. Clicking a cell looks its text up by activity name and opens a detail
 * window for that activity.
 */
using System;
using System.Collections.Generic;
using Games.LogicObj;
using Shark;
using UnityEngine;

public class WeekPlanUILogic : ComponentBase
{
    private GameObject m_LabelParent;
    private GameObject m_SelectParent;
    private List<UILabel> m_TimeLabelList;
    /// <summary>
    /// Slot keys per [day, column], compared against m_TimeDict keys, which InitWeekPlanData builds
    /// as day * 10000 + time.
    /// </summary>
    private int[,] m_TargetTimeArr;
    private UILabel[,] m_ActivityLabelArr;
    /// <summary>
    /// Activity name to row, used to resolve a clicked cell's text; the first activity with a given
    /// name wins.
    /// </summary>
    private Dictionary<string, Tab_ActivityBase> m_NameDict;
    /// <summary>
    /// Slot key to the first activity that claimed it.
    /// </summary>
    private Dictionary<int, Tab_ActivityBase> m_TimeDict;
    

    enum EWeekOfDay
    {
        Mondat = 0x01,
        Tuseday = 0x02,
        Wednesdat = 0x03,
        Thuesday = 0x04,
        Fridat = 0x05,
        Saturday = 0x06,
        Sundat = 0x07,
    }

    void InitAttr()
    {
        // Fixes the grid at seven day rows and five time columns; the label grid and the time
        // headings are sized from these.
        m_TargetTimeArr = new int[7, 5];
        m_NameDict = new Dictionary<string, Tab_ActivityBase>();
        m_TimeDict = new Dictionary<int, Tab_ActivityBase>();
        m_TimeLabelList = new List<UILabel>();
    }

    void InitInspector()
    {
        var inspector = rootTransform.GetComponent<AttributeList>();
        List<GameObject> liGo = inspector.m_lstGameObj;
        List<UIButton> liBtn = inspector.m_lstUIButton;

        m_LabelParent = liGo[0];
        m_SelectParent = liGo[1];
        m_TimeLabelList.Add(liGo[2].GetComponent<UILabel>());
        m_TimeLabelList.Add(liGo[3].GetComponent<UILabel>());
        m_TimeLabelList.Add(liGo[4].GetComponent<UILabel>());
        m_TimeLabelList.Add(liGo[5].GetComponent<UILabel>());
        m_TimeLabelList.Add(liGo[6].GetComponent<UILabel>());

        liBtn[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();
        InitArr();
        InitWeekPlanData();
        InitActivityLabel();
        InitWeekPlan();
        InitSelect();
    }

    void InitArr()
    {
        
        int iDay = m_TargetTimeArr.GetLength(0);
        int iTime = m_TargetTimeArr.GetLength(1);
        Dictionary<int, Tab_WeekPlan> weekPlanDict = DataInstance<Tab_WeekPlan>.Instance.GetData();
        for (int i = 0; i < iDay; i++)
        {
            for (int j = 0; j < iTime; j++)
            {
                Tab_WeekPlan weekPlan = null;
                // Tab_WeekPlan rows are read with keys 0 to 6; a missing row leaves that day's
                // slots at 0.
                if (weekPlanDict.TryGetValue(i, out weekPlan))
                {
                    // Only row 0 supplies the column headings. The day part is stripped with %
                    // 10000, then hours and minutes split at 100: e.g. 11930 becomes 1930 and
                    // shows "19:30".
                    if (i == 0 && m_TimeLabelList.Count>0)
                    {
                        for (int k = 0; k < weekPlan.TimeList.Count; k++)
                        {
                            int time = weekPlan.TimeList[k] % 10000;
                            m_TimeLabelList[k].text = time / 100 + ":" + ((time % 100 == 0) ? "00" : (time % 100).ToString());
                        }
                    }

                    m_TargetTimeArr[i, j] = weekPlan.TimeList[j];
                }
            }
        }
        m_ActivityLabelArr = new UILabel[iDay, iTime];
    }
    
    void InitWeekPlanData()
    {
        var dictionary = DataInstance<Tab_ActivityBase>.Instance.GetData().GetEnumerator();
        while(dictionary.MoveNext())
        {
            Tab_ActivityBase item = dictionary.Current.Value;
            // ActivityUtils.CanInsertActivity decides which activities enter both dictionaries.
            if (ActivityUtils.CanInsertActivity(item))
            {
                if (!m_NameDict.ContainsKey(item.Name))
                {
                    m_NameDict.Add(item.Name, item);
                }

                List<int> timeList = item.OpenTimeList;
                for (int i = 0; i < timeList.Count; i++)
                {
                   int timetype = item.OpenTimeType;
                    //0 表示自动开启玩法时间，-1表示此处无开启玩法时间 10000表示每日0点开启
                    switch (timetype)
                    {
                        // Type 0 repeats one time of day across all seven days: time 2030 yields
                        // keys 12030, 22030 and so on up to 72030. Entries of -1, or with a zero
                        // remainder modulo 10000, are skipped.
                        case 0: //按周开启，若为每日开启，则改为 周一到周日一致
                            {
                                if (timeList[i] == -1 || timeList[i] % 10000 == 0)
                                {
                                    continue;
                                }

                                for (int j = 1; j < 8; j++)
                                {
                                    int key = j * 10000 + timeList[i];
                                    if (!m_TimeDict.ContainsKey(key))
                                    {
                                        m_TimeDict.Add(key, item);
                                    }
    
                                }
                                continue;
                            }                                
                        // Type 1 values are stored as keys unchanged after the same -1 and
                        // remainder checks; any other type is skipped.
                        case 1://按日开启
                            break;
                        default:
                            continue;
                    }
                    if (timeList[i] != -1 && timeList[i] % 10000 != 0)
                    {

                        if (!m_TimeDict.ContainsKey(timeList[i]))
                        {
                            m_TimeDict.Add(timeList[i], item);
                        }
                    }
                }
            }
        }
    }
    
    void InitActivityLabel()
    {
        if (m_LabelParent.transform.childCount > 0)
        {
            for (int i = 0; i < m_LabelParent.transform.childCount; i++)
            {
                GameObject childObj = m_LabelParent.transform.GetChild(i).gameObject;
                // Child names must be "row_column", e.g. "2_4" fills cell [2, 4]; int.Parse throws
                // on any other form, and indices outside 7 by 5 throw as well.
                string[] indexArr = childObj.name.Split('_');
                int row = int.Parse(indexArr[0]);
                int list = int.Parse(indexArr[1]);
                m_ActivityLabelArr[row, list] = childObj.GetComponent<UILabel>();
            }
        }
    }
    
    void InitWeekPlan()
    {
        int rowLength1 = m_TargetTimeArr.GetLength(0);
        int listLength1 = m_TargetTimeArr.GetLength(1);

        int rowLength2 = m_ActivityLabelArr.GetLength(0);
        int listLength2 = m_ActivityLabelArr.GetLength( 1);

        DateTime dt = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        // DayOfWeek puts Sunday at 0, so it is remapped to 7 to make Monday 1; row day - 1 is then
        // today, with Monday as row 0.
        int day = (dt.DayOfWeek == DayOfWeek.Sunday) ? 7 : (int)dt.DayOfWeek;

        // The grid is written only when both arrays share dimensions; otherwise labels keep their
        // existing text.
        if (rowLength1 == rowLength2 && listLength1 == listLength2)
        {
            for (int i = 0; i < rowLength1; i++)
            {
                for (int j = 0; j < listLength1; j++)
                {
                    int time = m_TargetTimeArr[i, j];
                    UILabel label = m_ActivityLabelArr[i, j];
                    Tab_ActivityBase trg = null;
                    // Cells whose key is found show the activity name, get the click handler and
                    // take the highlight color on today's row; cells with no key are blanked.
                    if (m_TimeDict.TryGetValue(time, out trg))
                    {
                        if (trg != null)
                        {
                            label.text = trg.Name;
                            UIEventListener.Get(label.gameObject).onClick = CommonBtnOnClick;

                            if (i == (day - 1))
                            {
                                label.color = ixlavo.hotfix.Utils.GetColorByString("1851a6");
                            }
                        }
                    }
                    else
                    {
                        label.text = string.Empty;
                    }
                }
            }
        }
    }

    void InitSelect()
    {
        DateTime dt = new DateTime(ServerTimeHelper.CurServerTime * TimeSpan.TicksPerMillisecond);
        int day = (dt.DayOfWeek == DayOfWeek.Sunday) ? 7 : (int)dt.DayOfWeek;
        // Day markers under m_SelectParent are indexed like the rows, Monday first; the chosen
        // child must contain children named "Select" and "Label".
        Transform getTran = m_SelectParent.transform.GetChild(day - 1);

        getTran.transform.Find("Select").gameObject.SetActive(true);
        getTran.transform.Find("Label").gameObject.GetComponent<UILabel>().color = ixlavo.hotfix.Utils.GetColorByString("1851a6");
    }

    void CommonBtnOnClick(GameObject vGo)
    {
        string labelStr = vGo.GetComponent<UILabel>().text;
        Tab_ActivityBase activityInfo = null;
        // The lookup uses the displayed text, so a name shared by two activities resolves to the
        // one stored first. The choice is stored in PlayerDataPool before UI 144 is shown.
        if (m_NameDict.TryGetValue(labelStr, out activityInfo))
        {
            GameManager.gameManager.PlayerDataPool.SelectActivityItem = activityInfo;
            UIManager.ShowUI(144);
        }

    }

    public void CloseUIBtnOnClick()
    {
        // Plays sound effect 22003 before closing UI 209.
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);
        UIManager.CloseUI(209);
    }
}
