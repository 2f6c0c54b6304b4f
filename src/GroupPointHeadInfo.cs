/*
 * Head-info showing a name, a scene-point count and a countdown to an end time in server
 * milliseconds. SetLifeEndTime stores the end time and decides whether the time label is visible.
 * Update then calls UpdateTime each frame, which rewrites the label only while an end time is set,
 * is still ahead of server time and the label is shown.
 */
using UnityEngine;
using Shark;

public class GroupPointHeadInfo : ComponentBase
{
    public UILabel m_Name;
    public UILabel m_Timelabel;
    public UILabel m_ScenePoint;
    public BillBoard m_BillBoard;
    public long EndTime = -1;
    public override void Awake()
    {
        m_Name = rootTransform.Find("Offset/HeadInfo/NameLabel").GetComponent<UILabel>();
        m_Timelabel = rootTransform.Find("Offset/HeadInfo/TimeLabel").GetComponent<UILabel>();
        m_ScenePoint = rootTransform.Find("Offset/HeadInfo/ScenePoint").GetComponent<UILabel>();        
    }

    public override void Dispose()
    {
        m_Name = null;
        m_Timelabel = null;
        m_ScenePoint = null;        
        m_BillBoard = null;
    }

    public override void Update()
    {
        UpdateTime();
    }

    public void SetName(string strName)
    {
        UIManager.SetLabel(m_Name, strName); 

    }

    public void SetLifeEndTime(long nTime)
    {
        // A negative time hides the countdown and leaves EndTime unchanged.
        if (nTime < 0)
        {
            m_Timelabel.gameObject.SetActive(false);
            return;
        }
        EndTime = nTime; 
        // An end time already past leaves the label hidden, so later UpdateTime calls do nothing
        // until a new call shows it again.
        m_Timelabel.gameObject.SetActive(nTime >= ServerTimeHelper.CurServerTime);
        UpdateTime();
    }

    public void UpdateScenePoint(int nPoint)
    {
        m_ScenePoint.gameObject.SetActive(nPoint > 0);
        if (nPoint > 0)
        {
            UIManager.SetLabel(m_ScenePoint, nPoint.ToString());
        }
    }

    void UpdateTime()
    {
        if (EndTime < 0)
            return;
        if (EndTime <= ServerTimeHelper.CurServerTime)
            return;
        if (!m_Timelabel.gameObject.activeSelf)
            return;
        // Milliseconds become whole seconds, truncated: 65,400 ms left gives 65.
        SetTimeNameText((int)((EndTime - ServerTimeHelper.CurServerTime) / 1000));
    }

    void SetTimeNameText(int nLeftTime)
    {
        string strNameTime = StrDictionary.GetClientDictionaryString("#{46315}", UITool.GetTimeFromSecondFillZero(nLeftTime));
        UIManager.SetLabel(m_Timelabel, strNameTime);
    }
}
