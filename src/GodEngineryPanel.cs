/*
 * Holds the widget and preview references of GodEngineryPanel. SetAttributes in the other part
 * fills most of them by position from the attribute list.
 */
using UnityEngine;
using Shark;

public partial class GodEngineryPanel : ComponentBase
{
    // Auto generated region, Please do not modify

    public GameObject m_SkillList;
    public GameObject m_ItemList;
    public GameObject m_BigIconLock;
    /// <summary>
    /// Created on the first fresh selection in UpdatePanel; Update forwards to it each frame.
    /// </summary>
    public Games.FakeObject.FakeObject m_BigIcon;
    public UITexture m_TexFakeObj;
    public UIScrollView m_ScrollView;
    public UIGrid m_Grid;
    public GameObject m_IsSealExp;
    public GameObject m_ActiveSealExp;
    public GameObject m_IsSealAttr;
    public GameObject m_NoSealAttr;
    public UILabel m_Tips1;
    public UILabel m_Tips2;
    public UILabel m_UseItemLabel;
    /// <summary>
    /// Template copied into m_Grid once per table row.
    /// </summary>
    public GameObject m_GodEngineryTag;
    public GameObject m_MaxSprite;
    public GameObject m_Btn;
    public GameObject m_RedPoint;
    public GameObject m_SuccessEffect;
    public GameObject m_ExpEffect;
    /// <summary>
    /// Instantiated under m_ExpEffect only when that holder has no children.
    /// </summary>
    public GameObject ExpEffectChild;
    public GameObject m_Effect;
    public UILabel m_PowerLabel;
    public GameObject m_Button1;
    public GameObject m_Button2;
    public GameObject m_CombatEffectRoot;
}
