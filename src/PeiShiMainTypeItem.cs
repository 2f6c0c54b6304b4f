/*
 * Binds a list entry's name label and arrow on Awake, and turns the arrow to show whether the
 * entry is selected; owners set the page index and Index.
 */
using UnityEngine;

public class PeiShiMainTypeItem : ComponentBase
{

    public UILabel m_nameLabel;
    public GameObject m_arrow;
    private bool m_bSelected;
    public EPageIndex m_pageIndex;
    public int Index { get; set; }
    public override void Awake()
    {
        SetAttributes();
    }

    private void SetAttributes()
    {
        AttributeList attrList = GetAttrList();
        // Slot 0 must carry a UILabel; slot 1 is the arrow object itself.
        m_nameLabel = attrList.m_lstGameObj[0].GetComponent<UILabel>();
        m_arrow = attrList.m_lstGameObj[1];
    }

    public override void Dispose()
    {
        m_nameLabel = null;
        m_arrow = null;
    }

    public bool Selected
    { 
        get { return m_bSelected; } 
        set 
        { 
            m_bSelected = value;
            // Selecting turns the arrow 180 degrees about the z axis; deselecting restores zero
            // rotation.
            if (true == value)
            {
                m_arrow.transform.rotation = Quaternion.Euler(0, 0, 180);
            }
            else
            {
                m_arrow.transform.rotation = Quaternion.Euler(0, 0, 0);
            }
        } 
    }

    public enum EPageIndex
    {
        HeadWare = 1,
        TalkBubble = 2,
    }
}
