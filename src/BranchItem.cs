/*
 * Renders one branch mission row in a list owned by a MissionLogic_Branch. Init pulls eleven
 * widgets from the AttributeList by fixed index, writes the mission name into three labels, and
 * sets the unselected look. SetSelect alternates the background by row parity and shows one status
 * marker per mission state. Clicking the row makes its mission current in the owner, clears the
 * other selections and marks this row selected.
 */
using UnityEngine;
using System.Collections;
using Shark;

/// <summary>
/// UI 组队时某支线的显示
/// </summary>
public class BranchItem : ComponentBase
{
    private UILabel m_Label1;       // 第一个背景字的左右
    private UILabel m_Label2;       // 第二个背景字的左右
    private UILabel m_Label3;       // 第三个背景字的左右
    private GameObject m_Select;    // 是否被选择
    private GameObject m_Bg1;       // 背景1, 偶数为1
    private GameObject m_Bg2;       // 背景2, 奇数为2
    private GameObject m_Invalid;   // 无效
    private GameObject m_Accepted;  // 接受
    private GameObject m_Completed; // 完成
    private GameObject m_Failed;    // 失败
    private GameObject m_MySelf;    // 自己

    /// <summary>
    /// The index sets the alternating background in SetSelect: even rows use m_Bg1 and odd rows use
    /// m_Bg2.
    /// </summary>
    private int m_nIndex;   // 第几个支线
    private MissionLogic_Branch m_MissionLogicBranch;   // 收到UICenter中的数据
    private MissionUnit m_MissionUnit;  // 任务数据

    /// <summary>
    /// 外部调用的支线ID
    /// </summary>
    public int MissionId
    {
        get
        {
            if (null != m_MissionUnit)
            {
                return m_MissionUnit.MissionId;
            }
            // -1 signals that no mission unit was given to Init.
            return -1;
        }
    }

    /// <summary>
    /// 初始化 
    /// </summary>
    /// <param name="vMissionLogicBranch">调用这个对象的对象</param>
    /// <param name="vMissionUnit">任务单元</param>
    /// <param name="nIndex">第几个</param>
    public void Init(MissionLogic_Branch vMissionLogicBranch, MissionUnit vMissionUnit, int nIndex)
    {
        // The AttributeList order is fixed: three labels, the select mark, two backgrounds, then
        // the invalid, accepted, completed, failed and self objects at indices 6 to 10.
        AttributeList values = this.rootObj.GetComponent<AttributeList>();
        m_Label1 = values.m_lstGameObj[0].GetComponent<UILabel>();
        m_Label2 = values.m_lstGameObj[1].GetComponent<UILabel>();
        m_Label3 = values.m_lstGameObj[2].GetComponent<UILabel>();
        m_Select = values.m_lstGameObj[3];
        m_Bg1 = values.m_lstGameObj[4];
        m_Bg2 = values.m_lstGameObj[5];
        m_Invalid = values.m_lstGameObj[6];
        m_Accepted = values.m_lstGameObj[7];
        m_Completed = values.m_lstGameObj[8];
        m_Failed = values.m_lstGameObj[9];
        m_MySelf = values.m_lstGameObj[10];

        UIEventListener.Get(m_MySelf).onClick = OnBranchClick;
        m_nIndex = nIndex;
        m_MissionLogicBranch = vMissionLogicBranch;
        m_MissionUnit = vMissionUnit;

        if (null != m_MissionUnit)
        {
            Tab_MissionDictionary missionName = DataInstance<Tab_MissionDictionary>.Instance.GetDataById(m_MissionUnit.MissionId);
            if (null != missionName)
            {
                m_Label1.text = missionName.MissionName;
                m_Label2.text = missionName.MissionName;
                m_Label3.text = missionName.MissionName;
            }

            GetColorNameStr(MissionManager.GetMissionNameFormatTxt(m_MissionUnit));
        }
        SetSelect(false);
    }

    string GetColorNameStr(string str)
    {
        // The pattern matches full-width parentheses and is greedy, so the text from the first "（"
        // to the last "）" is one match. That match is wrapped in a colour tag, and the whole
        // string is prefixed with another tag. Example: "A（1/3）" becomes
        // "[1C2832]A[1851a6]（1/3）[-]".
        if (System.Text.RegularExpressions.Regex.IsMatch(str, "（.+）"))
        {
            var v = System.Text.RegularExpressions.Regex.Matches(str, "（.+）");
            System.Collections.IEnumerator noEn = v.GetEnumerator();
            while (noEn.MoveNext())
            {
                System.Text.RegularExpressions.Match m = noEn.Current as System.Text.RegularExpressions.Match;
                if (m != null && m.Groups.Count > 0)
                {
                    string str1 = "[1851a6]" + m.Groups[0].ToString() + "[-]";
                    str = str.Replace(m.Groups[0].ToString(), str1);
                }
            }
        }
        return "[1C2832]" + str;
    }

    //切换选项
    public void OnBranchClick(GameObject m_Go)
    {
        if (null != m_MissionUnit)
        {
            // ClearSelect runs before this row's SetSelect(true), so this row ends up selected
            // whatever ClearSelect resets. m_bAutoSelect is turned off because the choice came
            // from the user.
            m_MissionLogicBranch.SetCurrentMission(m_MissionUnit);
            m_MissionLogicBranch.UpdateMissionInfos();
            m_MissionLogicBranch.ClearSelect();
            SetSelect(true);
            m_MissionLogicBranch.m_bAutoSelect = false;
        }
    }
    /// <summary>
    /// 设置选中颜色
    /// </summary>
    public void SetSelect(bool bSelect)
    {
        m_Select.SetActive(bSelect);
        // A selected row hides both backgrounds. Example: index 3 unselected shows only m_Bg2.
        m_Bg1.SetActive(!bSelect && (m_nIndex % 2 == 0));
        m_Bg2.SetActive(!bSelect && (m_nIndex % 2 != 0));
        if (null == m_MissionUnit)
        {
            return;
        }
        // Each listed state shows exactly one marker. A state value outside these four leaves the
        // markers as they were.
        switch ((EMission_State)m_MissionUnit.State)
        {
            case EMission_State.EMission_None:
            {
                m_Accepted.SetActive(false);
                m_Invalid.SetActive(true);
                m_Completed.SetActive(false);
                m_Failed.SetActive(false);
            }
            break;
            case EMission_State.EMission_Accept:
            {
                m_Accepted.SetActive(true);
                m_Invalid.SetActive(false);
                m_Completed.SetActive(false);
                m_Failed.SetActive(false);
            }
            break;
            case EMission_State.EMission_Complete:
            {
                m_Accepted.SetActive(false);
                m_Invalid.SetActive(false);
                m_Completed.SetActive(true);
                m_Failed.SetActive(false);
            }
            break;
            case EMission_State.EMission_Failed:
            {
                m_Accepted.SetActive(false);
                m_Invalid.SetActive(false);
                m_Completed.SetActive(false);
                m_Failed.SetActive(true);
            }
            break;
        }
    }
}
