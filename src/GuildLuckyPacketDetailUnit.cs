/*
 * Fills one entry of a lucky-packet detail list: a head icon, the receiver's name and an amount
 * with a currency sprite.
 */
using System.Collections.Generic;
using UnityEngine;
using Shark;

public class GuildLuckyPacketDetailUnit : ComponentBase 
{
    UISprite m_HeadIcon;
    UISprite m_ShowSprite;
    UILabel m_NameLabel;
    UILabel m_ShowLabel;

    public override void Awake()
    {
        InitInspector();
    }

    private void InitInspector()
    {
        AttributeList al = GetAttrList();
        List<GameObject> lstGameObj = al.m_lstGameObj;
        List<UILabel> lstLabel = al.m_lstLabel;
        List<UISprite> lstSprite = al.m_lstSprite;
        List<UITexture> lstTexture = al.m_lstTexture;
        List<UIButton> lstUIButton = al.m_lstUIButton;
        m_HeadIcon = lstSprite[0];
        m_ShowSprite = lstSprite[1];
        m_NameLabel = lstLabel[0];
        m_ShowLabel = lstLabel[1];
    }

    public void SetGuildLuckyPacketDetailUnit(int menPai, string name, int money, int moneyType, long guild)
    {
        // The icon comes from a chain of lookups: occupation, then role base attributes, then
        // character model. A missing row at any step leaves the icon sprite unchanged.
        Tab_OccupationBase occupationBase = DataInstance<Tab_OccupationBase>.Instance.GetDataById((int)menPai);
        if (occupationBase != null)
        {
            Tab_RoleBaseAttr roleBaseAttr = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(occupationBase.RoleBaseId);
            if (roleBaseAttr != null)
            {
                Tab_CharModel charModel = DataInstance<Tab_CharModel>.Instance.GetDataById(roleBaseAttr.CharModelID);
                if (charModel != null)
                {
                    m_HeadIcon.spriteName = charModel.HeadPic;
                }
            }
        } 

        // The name gets an NGUI color tag prefix only when the id passed in equals the main
        // player's GUID.
        if (guild == Singleton<ObjManager>.Instance.MainPlayer.GUID)
        {
            m_NameLabel.text = "[29D3FF]" + name;
        }
        else
        {
            m_NameLabel.text = name;
        }
        m_ShowLabel.text = money.ToString();
        // A moneyType of 1 picks the first sprite; any other value picks the second.
        m_ShowSprite.spriteName = moneyType == 1 ? "gold_003" : "gold_015";
    }
}
