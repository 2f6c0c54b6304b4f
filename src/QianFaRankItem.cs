/*
 * Renders one row of a damage ranking. Init binds the widgets again on every call and then shows
 * the row's name, server, VIP level and shortened damage. The first three positions get a rank
 * sprite and a numbered marker instead of the rank text. Lower rows get a highlighted background
 * when they belong to the local player, and otherwise alternating backgrounds.
 */
using System;
using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using DataCenter;
using Games.Item;
using Games.FakeObject;


public class QianFaRankItem : ComponentBase
{
    private UILabel m_RankIndex;
    private UILabel m_Name;
    private UILabel m_Server;
    private UILabel m_Damage;
    private GameObject m_Num1;
    private GameObject m_Num2;
    private GameObject m_Num3;
    private GameObject m_Bg1;
    private GameObject m_Bg2;
    private GameObject m_Bg3;
    private UISprite m_BgIcon;
    private UILabel m_VIP;

    private AttributeList m_attrlist;

    private GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit m_Data;
    private string[] m_NumIcons;

    public override void Dispose()
    {
        m_RankIndex = null;
        m_Name      = null;
        m_Server    = null;
        m_Damage    = null;
        m_Num1      = null;
        m_Num2      = null;
        m_Num3      = null;
        m_Bg1       = null;
        m_Bg2       = null;
        m_Bg3       = null;
        m_BgIcon    = null;
        m_VIP       = null;
        m_attrlist  = null;
        m_Data      = null;
        m_NumIcons  = null;
    }

    void InitBind()
    {
        // Rank sprites for positions 0 to 2, indexed directly by the row position.
        m_NumIcons = new string[] { "paiming_01", "paiming_02", "paiming_03"};
        m_attrlist = rootTransform.GetComponent<AttributeList>();
        m_RankIndex = m_attrlist.m_lstLabel[0];
        m_Name      = m_attrlist.m_lstLabel[1];
        m_Server    = m_attrlist.m_lstLabel[2];
        m_Damage    = m_attrlist.m_lstLabel[3];
        m_VIP       = m_attrlist.m_lstLabel[4];
        m_Num1      = m_attrlist.m_lstGameObj[0];
        m_Num2      = m_attrlist.m_lstGameObj[1];
        m_Num3      = m_attrlist.m_lstGameObj[2];
        m_Bg1       = m_attrlist.m_lstGameObj[3];
        m_Bg2       = m_attrlist.m_lstGameObj[4];
        m_Bg3       = m_attrlist.m_lstGameObj[5];
        m_BgIcon    = m_attrlist.m_lstSprite[0];
    }

    /// <summary>
    /// Index is the zero-based position in the ranking list, so position 0 is displayed as first
    /// place.
    /// </summary>
    public void Init(GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit vData,int Index)
    {
        // Binding here means Init works even on an object whose fields were cleared by Dispose.
        InitBind();
        m_Data = vData;
        // Every marker and background is hidden first, because a recycled row may still show the
        // previous row's state.
        m_Num1.SetActive(false);
        m_Num2.SetActive(false);
        m_Num3.SetActive(false);
        m_Bg1.SetActive(false);
        m_Bg2.SetActive(false);
        m_Bg3.SetActive(false);
        // Example: Index 1 clears the rank text, uses "paiming_02" and shows m_Num2.
        if (Index <= 2)
        {
            m_RankIndex.text = string.Empty;
            m_BgIcon.spriteName = m_NumIcons[Index];
            m_BgIcon.gameObject.SetActive(true);
            switch(Index)
            {
                case 0:
                    {
                        m_Num1.SetActive(true);
                    }
                    break;
                case 1:
                    {
                        m_Num2.SetActive(true);
                    }
                    break;
                case 2:
                    {
                        m_Num3.SetActive(true);
                    }
                    break;
            }
        }
        else
        {
            // Example: Index 3 shows "4". If the row is not the local player's, the odd index
            // selects m_Bg2. The GUID match is checked first, so the player's own row keeps m_Bg3
            // at any position from 3 on.
            m_RankIndex.text = (Index + 1).ToString();
            m_BgIcon.gameObject.SetActive(false);
            if (m_Data.Guid == Singleton<ObjManager>.Instance.MainPlayer.GUID)
            {
                m_Bg3.SetActive(true);
            }
            else if (Index % 2 == 0)
            {
                m_Bg1.SetActive(true);
            }
            else
            {
                m_Bg2.SetActive(true);
            }
        }

        // A VIP level of 0 hides the label; level 5 shows "V5".
        if (m_Data.VipLvl == 0)
        {
            m_VIP.gameObject.SetActive(false);
        }
        else
        {
            m_VIP.text = "V" + m_Data.VipLvl.ToString();
            m_VIP.gameObject.SetActive(true);
        }

        // StrParam1, StrParam2 and LongParam1 carry the player name, server name and damage for
        // this row.
        m_Name.text = m_Data.StrParam1;
        m_Server.text = m_Data.StrParam2;
        m_Damage.text = ShowDamage(m_Data.LongParam1);
    }

    /// <summary>
    /// Shortens damage to two truncated decimals with a unit string at 10^4, 10^8 and 10^12, e.g.
    /// 123456789 gives "1.23" plus the 10^8 unit. The fraction always shows two digits: 10050
    /// gives "1.00".
    /// </summary>
    string ShowDamage(Int64 Damage)
    {
        int a = 10000;
        int b = 100000000;
        // c needs Int64 because 10^12 does not fit in an int.
        Int64 c = 1000000000000;

        if (Damage < a)
        {
            return Damage.ToString();
        }
        else if (Damage < b)
        {
            // Example: 56789 gives 5 and a remainder of 6789. 6789 / 100 is 67, so the result is
            // "5.67" plus the 10^4 unit.
            return (Damage / a).ToString() + "."
            + (Damage % a / (a / 100)).ToString("D2")
            + StrDictionary.GetClientDictionaryString("#{1669005}");
        }
        else if (Damage < c)
        {
            return (Damage / b).ToString() + "."
            + (Damage % b / (b / 100)).ToString("D2")
            + StrDictionary.GetClientDictionaryString("#{1669006}");
        }
        else
        {
            return (Damage / c).ToString() + "."
            + (Damage % c / (c / 100)).ToString("D2")
            + StrDictionary.GetClientDictionaryString("#{1669007}");
        }
    }
}
