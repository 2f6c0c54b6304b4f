/*
 * Sets a title sprite and adds an effect object to an item tip. InitEffect binds its objects from
 * the AttributeList and hides the title, then, for a non-null item, chooses both from whether the
 * equip tab's RMBAttribute is positive, the quality (5 or 6) and StartCount.
 */
using Games.Item;
using UnityEngine;

public class TipQualityEffect : ComponentBase
{
    private GameObject m_EffectRoot;

    private GameObject m_RedEffect;

    private GameObject m_GoldEffect;

    private GameObject m_TaiGuRedEffect;

    private GameObject m_TaiGuGoldEffect;

    private UISprite m_ItemTitle;

    private AttributeList m_attrlist;

    public void InitEffect(CItem vItem)
    {
        m_attrlist = GetAttrList();
        m_EffectRoot = m_attrlist.m_lstGameObj[0];
        m_RedEffect = m_attrlist.m_lstGameObj[1];
        m_GoldEffect = m_attrlist.m_lstGameObj[2];
        m_TaiGuRedEffect = m_attrlist.m_lstGameObj[3];
        m_TaiGuGoldEffect = m_attrlist.m_lstGameObj[4];
        if (m_attrlist.m_lstGameObj[5] != null)
        {
            m_ItemTitle = m_attrlist.m_lstGameObj[5].GetComponent<UISprite>();
        }
        // The title stays hidden when the item is null.
        m_ItemTitle.gameObject.SetActive(value: false);
        if (vItem == null)
        {
            return;
        }
        m_ItemTitle.gameObject.SetActive(value: true);
        // Cleared first so combinations that match no case leave an empty title.
        m_ItemTitle.spriteName = "";
        int startCount = vItem.StartCount;
        if (vItem.GetEquipAttrTab.RMBAttribute > 0)
        {
            switch (vItem.GetQuality())
            {
                case 5:
                    // With a positive RMBAttribute, quality 5 always gets an effect and picks one
                    // of two sprites by StartCount, so 2 and 3 differ. Every other case needs
                    // StartCount of at least 3.
                    if (startCount <= 2)
                    {
                        m_ItemTitle.spriteName = "Icon_tips17_0";
                    }
                    else
                    {
                        m_ItemTitle.spriteName = "Icon_tips14_0";
                    }
                    // An effect is added only while the root holds a single child, so repeated
                    // calls don't stack copies.
                    if (m_EffectRoot.transform.childCount == 1)
                    {
                        NGUITools.AddChild(m_EffectRoot, m_TaiGuRedEffect, isActive: true);
                    }
                    break;
                case 6:
                    if (startCount >= 3)
                    {
                        m_ItemTitle.spriteName = "Icon_tips16_0";
                        if (m_EffectRoot.transform.childCount == 1)
                        {
                            NGUITools.AddChild(m_EffectRoot, m_TaiGuGoldEffect, isActive: true);
                        }
                    }
                    break;
            }
        }
        else
        {
            switch (vItem.GetQuality())
            {
                case 5:
                    if (startCount >= 3)
                    {
                        m_ItemTitle.spriteName = "Icon_tips18_0";
                        if (m_EffectRoot.transform.childCount == 1)
                        {
                            NGUITools.AddChild(m_EffectRoot, m_RedEffect, isActive: true);
                        }
                    }
                    break;
                case 6:
                    if (startCount >= 3)
                    {
                        m_ItemTitle.spriteName = "Icon_tips15_0";
                        if (m_EffectRoot.transform.childCount == 1)
                        {
                            NGUITools.AddChild(m_EffectRoot, m_GoldEffect, isActive: true);
                        }
                    }
                    break;
            }
        }
    }
}
