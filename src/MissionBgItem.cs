/*
 * Keeps a mission background sprite sized to fit the two labels it holds.
 */
using Shark;
using UnityEngine;

public class MissionBgItem : ComponentBase
{
    public UILabel m_LabelDesc;

    public UILabel m_LabelName;

    public UISprite m_Sprite;

    private int m_CachedNameHeight;

    private int m_CachedDescHeight;

    public override void Awake()
    {
        var attrList  = GetAttrList();
        m_LabelDesc = attrList.m_lstLabel[0];
        m_LabelName = attrList.m_lstLabel[1];
        m_Sprite    = attrList.m_lstSprite[0];
        Start();
    }

    private void Start()
    {
        // Replaces the sprite taken from the attribute list with the root's own UISprite.
        m_Sprite = rootObj.GetComponent<UISprite>();
    }

    public override void Update()
    {
        if (m_Sprite != null && m_LabelDesc != null && m_LabelName != null)
        {
            if (m_CachedDescHeight != m_LabelDesc.height || m_CachedNameHeight != m_LabelName.height)
            {
                // The height is both label heights plus 20, so heights of 40 and 24 give 84.
                m_Sprite.height = m_LabelDesc.height + m_LabelName.height + 20;
            }
        }
    }
}
