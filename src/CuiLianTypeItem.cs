/*
 * A selectable entry whose widgets are taken by position from its attribute list when Awake runs.
 * The Selected property shows the state in one of two ways. A single entry swaps between its
 * selected and unselected backgrounds. Any other entry keeps the unselected background and rotates
 * its arrow instead.
 */
using Shark;

using UnityEngine;

public class CuiLianTypeItem : ComponentBase
{
    public GameObject m_selectedBg;
    public GameObject m_unSelectedBg;
    public UILabel m_selectedNameLabel;
    public UILabel m_unSelectedNameLabel;
    public GameObject m_arrow;
    public int Index { get; set; }
    public Tab_ItemCompoundType m_itemCompoundType;
    public bool IsSingle { get; set; }
    
    public override void Awake() {
        SetAttributes();
    }
    /// <summary>
    /// The slot order of m_lstGameObj (0 selected bg, 1 unselected bg, 2 and 3 labels, 4 arrow)
    /// must match the prefab, or the wrong objects get bound.
    /// </summary>
    private void SetAttributes() {
	    AttributeList attrList = GetAttrList() ;
	    m_selectedBg = attrList.m_lstGameObj[0];
	    m_unSelectedBg = attrList.m_lstGameObj[1];
	    m_selectedNameLabel = attrList.m_lstGameObj[2].GetComponent<UILabel>();
	    m_unSelectedNameLabel = attrList.m_lstGameObj[3].GetComponent<UILabel>();
        m_arrow = attrList.m_lstGameObj[4];
    }
    public override void Dispose() {
        m_selectedBg = null;
        m_unSelectedBg = null;
        m_selectedNameLabel = null;
        m_unSelectedNameLabel = null;
        m_arrow = null;
    }
    private bool m_bSelected;
    public bool Selected
    {
        get
        {
            return m_bSelected;
        }
        set
        {
            m_bSelected = value;
            // When not single, the selected background is always hidden. Only the arrow's Z
            // rotation changes: 180 degrees when true and 0 when false.
            if (IsSingle == false)
            {
                m_selectedBg.SetActive(false);
                m_unSelectedBg.SetActive(true);
                if (value == true) {
                    
                    m_arrow.transform.rotation = Quaternion.Euler(0, 0, 180);
                }
                else {
                    m_arrow.transform.rotation = Quaternion.Euler(0, 0, 0);
                }
            }
            else {
                 m_selectedBg.SetActive(value);
                m_unSelectedBg.SetActive(!value);
            }
        }
    } 
    /// <summary>
    /// Both labels get the same text, so the name stays correct whichever background is visible.
    /// </summary>
    public void SetName(string sName)
    {
        m_selectedNameLabel.text = sName;
        m_unSelectedNameLabel.text = sName;
    }

    /// <summary>
    /// Only shows or hides the arrow object. The rotation set by Selected is kept.
    /// </summary>
    public void SetAttow(bool isShow){
        m_arrow.SetActive(isShow);
    }
}
