/*
 * Holds one rank-type tab. IninItem resolves its label and selection marker from the attribute
 * list, stores the Tab_RankType row and index, and shows its name.
 */
using Shark;
using UnityEngine;

public class RankTypeItem : ComponentBase
{
    private UILabel m_TypeName;
    private GameObject m_Select;

    private Tab_RankType m_Data;

    public Tab_RankType ChartTypeData
    {
        get { return m_Data; }
    }

    public int Index { get; set; }
    public bool Selected { get; set; }

    public void IninItem(Tab_RankType vData, int nIndex)
    {
        InitAttrbutes();
        m_Data = vData;
        m_TypeName.text = vData.Name;
        Index = nIndex;
    }

    private void InitAttrbutes()
    {
        var attrList = GetAttrList();
        m_TypeName = attrList.m_lstGameObj[0].GetComponent<UILabel>();
        m_Select = attrList.m_lstGameObj[1];
    }

    public void SetSelectFalse()
    {
        m_Select.transform.localRotation = Quaternion.Euler(0, 0, 0);
    }

    /// <summary>
    /// Selection is shown by rotating the marker 180 degrees about Z, and SetSelectFalse restores
    /// zero rotation. Neither method changes Selected.
    /// </summary>
    public void SetSelectTrue()
    {
        m_Select.transform.localRotation = Quaternion.Euler(0, 0, 180);
    }
}
