/*
 * Shows one rank-base entry under a type. Awake resolves the name label and selection marker;
 * InitItem then stores the Tab_RankBase row and writes its name, so InitItem relies on Awake
 * having run.
 */
using Shark;
using UnityEngine;
using ixlavo.hotfix;

public class RankTypeSubItem : ComponentBase
{
    private UILabel m_BaseName;
    private GameObject m_Select;

    private Tab_RankBase m_Data;

    public Tab_RankBase ChartBaseData
    {
        get { return m_Data; }
    }

    public bool Selected { get; set; }

    public override void Awake()
    {
        InitAttrbutes();
    }

    public void InitItem(Tab_RankBase vData)
    {
        m_Data = vData;
        m_BaseName.text = vData.Name;
    }

    private void InitAttrbutes()
    {
        var attrList = GetAttrList();
        m_BaseName = attrList.m_lstGameObj[0].GetComponent<UILabel>();
        m_Select = attrList.m_lstGameObj[1];
    }

    /// <summary>
    /// Both setters change the marker and the name color only when the marker's active state
    /// differs, so repeated calls do nothing. Neither updates Selected.
    /// </summary>
    public void SetSelectFalse()
    {
        if (m_Select.activeSelf)
        {
            m_Select.SetActive(false);
            m_BaseName.color = Utils.GetColorByString("43596b");
        }
    }

    public void SetSelectTrue()
    {
        if (m_Select != null && !m_Select.activeSelf)
        {
            m_Select.SetActive(true);
            m_BaseName.color = Utils.GetColorByString("1C2832");
        }
    }
}
