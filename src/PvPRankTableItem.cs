/*
 * Binds the widgets of one PvP ranking row from its AttributeList during Awake, which overwrites
 * any references assigned in the editor.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class PvPRankTableItem : ComponentBase
{
    //名次
    public UILabel m_orderNoLabel;
    //竞技场玩家名称
    public UILabel m_roleNameLabel;
    public UILabel m_succRateLabel;
    //战斗力数值
    public UILabel m_scoreLabel;
    //奇偶数行背景色
    public GameObject m_bg1;
    public GameObject m_bg2;
    public UISprite m_rankIcon;
    public UISprite m_rankBg;

    /// <summary>
    /// The mapping is by position: game objects 0 and 1, labels 0 to 3 and sprites 0 and 1. The
    /// list order in the prefab must match these indices.
    /// </summary>
    void InitInspector()
    {
        AttributeList list = GetAttrList();
        List<GameObject> lst_gameObj = list.m_lstGameObj;
        List<UILabel> lst_Label = list.m_lstLabel;
        List<UISprite> lst_sprite = list.m_lstSprite;
        m_bg1 = lst_gameObj[0];
        m_bg2 = lst_gameObj[1];
        m_orderNoLabel = lst_Label[0];
        m_roleNameLabel = lst_Label[1];
        m_succRateLabel = lst_Label[2];
        m_scoreLabel = lst_Label[3];
        m_rankIcon = lst_sprite[0];
        m_rankBg = lst_sprite[1];
    }

    public override void Awake()
    {
        InitInspector();
    }
}
