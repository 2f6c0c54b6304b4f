/*
 * Builds the screen-overlay layer at startup. Awake first copies fifteen object references out of
 * the AttributeList on rootObj by fixed position. It then clones each of the twelve widget objects
 * under one of three anchor roots and gives each clone its logic component. Positions 0–2 are the
 * top, bottom and center roots, 3–7 the top widgets, 8–10 the center widgets and 11–14 the bottom
 * widgets, so the list in the scene must keep that order and hold at least fifteen entries. Only
 * the source objects are kept in fields; the clones made here are not stored.
 */
using UnityEngine;

public class NoLimitUILogic : ComponentBase
{
    public GameObject m_TopRoot;
    public GameObject m_BottomRoot;
    public GameObject m_CenterRoot;

    public GameObject m_Top_ShoutMessageUI;
    public GameObject m_Top_SystemShoutMessageUI;
    public GameObject m_Top_EquipMessageTips;
    public GameObject m_Top_MiniMapTip;
    public GameObject m_Top_PlayMethodMessageUI;

    public GameObject m_Center_MessageTipUI;
    public GameObject m_Center_CombatPowerUI;
    public GameObject m_Center_JuHuaZhuanZhuanZhuan;

    public GameObject m_Bottom_PropertyChangeUI;
    public GameObject m_Bottom_BagEffectUI;
    public GameObject m_Bottom_ItemFlyUI;
    public GameObject m_Bottom_SpecialMessageTips;

    public override void Awake()
    {
        // InitAttr has to run first, because InitTop, InitCenter and InitBottom read the root and
        // widget fields it fills; while those are still null, AddChild would have no parent or
        // source to work with.
        InitAttr();
        InitMainUI();
    }

    public override void Dispose()
    {
        // Only the references are cleared here: neither the clones made in Awake nor the objects
        // the fields pointed to are destroyed.
        m_TopRoot = null;
        m_BottomRoot = null;
        m_CenterRoot = null;
        m_Top_ShoutMessageUI = null;
        m_Top_SystemShoutMessageUI = null;
        m_Top_EquipMessageTips = null;
        m_Top_MiniMapTip = null;
        m_Top_PlayMethodMessageUI = null;
        m_Center_MessageTipUI = null;
        m_Center_CombatPowerUI = null;
        m_Center_JuHuaZhuanZhuanZhuan = null;
        m_Bottom_PropertyChangeUI = null;
        m_Bottom_BagEffectUI = null;
        m_Bottom_ItemFlyUI = null;
        m_Bottom_SpecialMessageTips = null;
    }

    private void InitAttr()
    {
        AttributeList attr = rootObj.GetComponent<AttributeList>();

        m_TopRoot = attr.m_lstGameObj[0];
        m_BottomRoot = attr.m_lstGameObj[1];
        m_CenterRoot = attr.m_lstGameObj[2];

        m_Top_ShoutMessageUI = attr.m_lstGameObj[3];
        m_Top_SystemShoutMessageUI = attr.m_lstGameObj[4];
        m_Top_EquipMessageTips = attr.m_lstGameObj[5];
        m_Top_MiniMapTip = attr.m_lstGameObj[6];
        m_Top_PlayMethodMessageUI = attr.m_lstGameObj[7];

        m_Center_MessageTipUI = attr.m_lstGameObj[8];
        m_Center_CombatPowerUI = attr.m_lstGameObj[9];
        m_Center_JuHuaZhuanZhuanZhuan = attr.m_lstGameObj[10];

        m_Bottom_PropertyChangeUI = attr.m_lstGameObj[11];
        m_Bottom_BagEffectUI = attr.m_lstGameObj[12];
        m_Bottom_ItemFlyUI = attr.m_lstGameObj[13];
        m_Bottom_SpecialMessageTips = attr.m_lstGameObj[14];
    }

    private void InitMainUI()
    {
        InitTop();
        InitCenter();
        InitBottom();
    }

    private void InitTop()
    {
        GameObject obj = null;

        // Each step clones the widget object as a new child of the anchor root. It then attaches
        // the named logic type to the clone through CheckAndAddComp, so the component lives on the
        // copy and not on the source object.
        obj = NGUITools.AddChild(m_TopRoot, m_Top_ShoutMessageUI);
        CheckAndAddComp<ShoutChatWindow>(obj);

        obj = NGUITools.AddChild(m_TopRoot, m_Top_SystemShoutMessageUI);
        CheckAndAddComp<SystemShoutChatWindow>(obj);

        obj = NGUITools.AddChild(m_TopRoot, m_Top_EquipMessageTips);
        CheckAndAddComp<EquipMessageTips>(obj);

        obj = NGUITools.AddChild(m_TopRoot, m_Top_MiniMapTip);
        CheckAndAddComp<MiniMapTip>(obj);

        obj = NGUITools.AddChild(m_TopRoot, m_Top_PlayMethodMessageUI);
        CheckAndAddComp<PlayMethodMessageUI>(obj);
    }

    private void InitCenter()
    {
        GameObject obj = null;

        // The combat power widget is added before the message tip widget, even though the fields
        // and the list put the message tip first, so the two clones become siblings in this order
        // under the center root.
        obj = NGUITools.AddChild(m_CenterRoot, m_Center_CombatPowerUI);
        CheckAndAddComp<CombatPower>(obj);
        
        obj = NGUITools.AddChild(m_CenterRoot, m_Center_MessageTipUI);
        CheckAndAddComp<MessageTips>(obj);

        obj = NGUITools.AddChild(m_CenterRoot, m_Center_JuHuaZhuanZhuanZhuan);
        CheckAndAddComp<JuHuaZhuanZhuanZhuan>(obj);
    }

    private void InitBottom()
    {
        GameObject obj = null;

        // The bottom row uses the same clone-then-attach pattern as the top row, under
        // m_BottomRoot.
        obj = NGUITools.AddChild(m_BottomRoot, m_Bottom_PropertyChangeUI);
        CheckAndAddComp<PropertyChangeLogic>(obj);

        obj = NGUITools.AddChild(m_BottomRoot, m_Bottom_BagEffectUI);
        CheckAndAddComp<BagEffectLogic>(obj);

        obj = NGUITools.AddChild(m_BottomRoot, m_Bottom_ItemFlyUI);
        CheckAndAddComp<ItemFlyEffectUILogic>(obj);

        obj = NGUITools.AddChild(m_BottomRoot, m_Bottom_SpecialMessageTips);
        CheckAndAddComp<SpecialMessageTips>(obj);
    }
}
