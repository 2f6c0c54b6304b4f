/*
 * Shows one guild member's name and position title, and remembers the member's guid so callers can
 * tell which member the unit displays.
 */
using System;
using System.Collections.Generic;
using Shark;
using UnityEngine;

public class GuildBattleMemberUnit : ComponentBase
{
    UILabel m_NameLabel = null;
    UILabel m_PositionLabel = null;
    // 玩家Guid
    private long m_MemberGuid;

    public override void Awake()
    {
        InitInspector();
    }

    void InitInspector()
    {
        AttributeList attributeList = GetAttrList();

        List<GameObject> objList = attributeList.m_lstGameObj;
        List<UILabel> labList = attributeList.m_lstLabel;
        List<UISprite> spriteList = attributeList.m_lstSprite;
        List<UITexture> txtList = attributeList.m_lstTexture;
        List<UIButton> btnList = attributeList.m_lstUIButton;

        m_NameLabel = labList[0];
        m_PositionLabel = labList[1];
    }

    /// <summary>
    /// position is a Tab_GuildPermission row id; when no row exists, the position label keeps its
    /// previous text, which matters when a unit is reused for another member.
    /// </summary>
    public void SetGuildBattleMember(string name, int position, Int64 guid)
    {
        m_NameLabel.text = name;
        Tab_GuildPermission perData = DataInstance<Tab_GuildPermission>.Instance.GetDataById(position);
        if (null != perData)
        {
            m_PositionLabel.text = perData.Name;
        }
        m_MemberGuid = guid;
    }

    public Int64 GetMemberGuid()
    {
        return m_MemberGuid;
    }
}
