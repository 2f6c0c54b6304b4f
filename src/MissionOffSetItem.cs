using UnityEngine;
using ixlavo.hotfix;

/// <summary>
/// Offset item positon by label height
/// </summary>
public class MissionOffSetItem : ComponentBase
{
    private UIWidget m_Widget;

    public int m_Offset;

    private int m_CachedHeight;

    // Use this for initialization
    void Start()
    {

    }

    public override void Awake()
    {
        AttributeList attr = GetAttrList();
        if (attr == null)
        {
            // Only logs; the next line still dereferences attr and throws if it is null.
            Debug.LogError("attr is null");
        }
        m_Widget = attr.m_lstLabel[0].GetComponent<UIWidget>();
    }

    // Update is called once per frame
    public override void Update()
    {
        // Repositions only when the label height changes, keeping per-frame work small.
        if (m_Widget && m_CachedHeight != m_Widget.height)
        {
            // Places this item m_Offset below the label's bottom, e.g. label y 0, height 40,
            // offset 10 gives y = -50, assuming a top pivot.
            float offsetY = m_Widget.transform.localPosition.y - (m_Widget.height + m_Offset);
            rootTransform.localPosition = new Vector3(rootTransform.localPosition.x, offsetY, rootTransform.localPosition.z);
            m_CachedHeight = m_Widget.height;
        }

    }
}
