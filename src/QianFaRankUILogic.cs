/*
 * Shows the damage ranking list for the boss activity in a recycling scroll view, plus a fixed row
 * for the local player. When the refresh event fires, RefreshRank takes the list from
 * QianFaMoKuData and sets the scroll's item count. The scroll then calls OnUIWrapContentRank for
 * each visible cell, and that method fills a QianFaRankItem by list index. CheckMyself finds the
 * player's position in the same list and fills the fixed row. Dispose unregisters the event and
 * the close button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Games.GlobeDefine;
using Games.LogicObj;
using Shark;
using DataCenter;
using Games.Item;
using Games.FakeObject;
using ixlavo.hotfix;

public class QianFaRankUILogic : ComponentBase
{
    private UICustomWrapContent m_RankScrollView;
    private GameObject m_Tips;
    private GameObject m_MyRank;

    private AttributeList m_attrlist;

    private UIWrapContentHelper m_UIWrapContentHelper;

    private List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit> m_list;
    /// <summary>
    /// Becomes true after the first refresh, so the scroll position is reset only once per panel
    /// lifetime.
    /// </summary>
    private bool poscount;
    private string[] m_NumIcons;

    public override void Awake()
    {
        Init();
        // The wrap helper recycles the scroll's child objects and asks OnUIWrapContentRank to
        // render each visible index.
        m_UIWrapContentHelper = UIWrapContentHelper.Create(m_RankScrollView);
        m_UIWrapContentHelper.OnRenderEvent = OnUIWrapContentRank;
        OnEnable();
    }

    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent(EEventType.REFRESH_TIA_PAI_HANG_BANG, RefreshRank);
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent(EEventType.REFRESH_TIA_PAI_HANG_BANG, RefreshRank);
    }

    public override void Dispose()
    {
        OnDisable();
        Utils.RemoveButtonOnClickEnvent(m_attrlist.m_lstUIButton[0]);
        m_RankScrollView = null;
        m_Tips = null;
        m_MyRank = null;
        m_attrlist = null;
        m_UIWrapContentHelper = null;
        m_list = null;
        m_NumIcons = null;
    }

    void Init()
    {
        poscount = false;
        m_NumIcons = new string[] { "paiming_01", "paiming_02", "paiming_03" };
        m_attrlist = rootTransform.GetComponent<AttributeList>();
        m_RankScrollView = m_attrlist.m_lstGameObj[0].GetComponent<UICustomWrapContent>();
        m_Tips = m_attrlist.m_lstGameObj[1];
        m_MyRank = m_attrlist.m_lstGameObj[2];

        // Attaches a row script to every existing cell up front. Cells rendered later reuse it
        // through CheckAndAddComp.
        for (int i = 0; i < m_RankScrollView.transform.childCount; i++)
        {
            CheckAndAddComp<QianFaRankItem>(m_RankScrollView.transform.GetChild(i).gameObject, true);
        }

        m_attrlist.m_lstUIButton[0].onClick.Add(new EventDelegate(OnCloseBtnClick));
        m_MyRank.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669015}");
        m_MyRank.transform.GetChild(1).GetComponent<UILabel>().text = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName;
        m_MyRank.transform.GetChild(2).GetComponent<UILabel>().text = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.ServerName;
        // Until the first refresh, the player's row shows a placeholder rank and zero damage.
        m_MyRank.transform.GetChild(3).GetComponent<UILabel>().text = "0";
        if (GameManager.gameManager.PlayerDataPool.VipLvl > 0)
        {
            m_MyRank.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = "V" + GameManager.gameManager.PlayerDataPool.VipLvl.ToString(); ;
        }
        m_MyRank.transform.GetChild(4).gameObject.SetActive(true);
    }

    void OnUIWrapContentRank(GameObject vObj, int Index)
    {
        if (m_list != null && m_list.Count > 0)
        {
            QianFaRankItem Script = this.CheckAndAddComp<QianFaRankItem>(vObj, true);
            // Index comes from the wrap helper and must be below the count passed to Refresh,
            // which is m_list.Count.
            Script.Init(m_list[Index], Index);
        }
    }

    void RefreshRank()
    {
        List<GC_DispatchEventList.GC_SearchFriend_Ret.SMDRankUnit> vList = GameManager.gameManager.PlayerDataPool.QianFaMoKuData.m_list;
        if(poscount == false)
        {
            // Resets the scroll only on the first refresh. Later refreshes keep the player's
            // scroll position.
            m_UIWrapContentHelper.ResetScroll();
            poscount = true;
        }
        m_list = vList;
        if (vList.Count == 0 || vList == null)
        {
            if (GameManager.gameManager.PlayerDataPool.QianFaMoKuData.m_list.Count != 0)
            {
                m_list = GameManager.gameManager.PlayerDataPool.QianFaMoKuData.m_list;
                m_UIWrapContentHelper.Refresh(m_list.Count);
                m_Tips.SetActive(false);
            }
            else
            {
                m_UIWrapContentHelper.Refresh(0);
                m_Tips.SetActive(true);
            }
        }
        else
        {
            m_UIWrapContentHelper.Refresh(vList.Count);
            m_Tips.SetActive(false);
        }
        // Runs after m_list is set, because CheckMyself searches it.
        CheckMyself();
    }

    void CheckMyself()
    {
        // Children 4 to 7 are the rank markers. All are hidden first so that exactly one is shown
        // below.
        m_MyRank.transform.GetChild(4).gameObject.SetActive(false);
        m_MyRank.transform.GetChild(5).gameObject.SetActive(false);
        m_MyRank.transform.GetChild(6).gameObject.SetActive(false);
        m_MyRank.transform.GetChild(7).gameObject.SetActive(false);
        Int64 GUID = Singleton<ObjManager>.Instance.MainPlayer.GUID;
        int index = -1;
        // Linear search for the local player's GUID. index stays -1 when the player is not in the
        // list.
        for (int i = 0; i < m_list.Count; i++)
        {
            if (m_list[i].Guid == GUID)
            {
                index = i;
                break;
            }
        }
        if (index != -1)
        {
            // Example: a match at index 6 displays "7".
            m_MyRank.transform.GetChild(0).GetComponent<UILabel>().text = (index + 1).ToString();
        }
        else
        {
            m_MyRank.transform.GetChild(0).GetComponent<UILabel>().text = StrDictionary.GetClientDictionaryString("#{1669015}");
        }
        m_MyRank.transform.GetChild(1).GetComponent<UILabel>().text = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.RoleName;
        m_MyRank.transform.GetChild(2).GetComponent<UILabel>().text = Singleton<ObjManager>.Instance.MainPlayer.BaseAttr.ServerName;
        // Damage comes from QianFaMoKuData.Damage rather than from the list entry, so it shows
        // even when the player is unranked.
        m_MyRank.transform.GetChild(3).GetComponent<UILabel>().text = ShowDamage(GameManager.gameManager.PlayerDataPool.QianFaMoKuData.Damage);
        if (GameManager.gameManager.PlayerDataPool.VipLvl > 0)
        {
            m_MyRank.transform.GetChild(1).GetChild(0).GetComponent<UILabel>().text = "V" + GameManager.gameManager.PlayerDataPool.VipLvl.ToString();
        }
        else
        {
            m_MyRank.transform.GetChild(1).GetChild(0).gameObject.SetActive(false);
        }

        // Positions 0 to 2 show markers 5 to 7. Any other position, including -1 for unranked,
        // shows marker 4.
        switch (index)
        {
            case 0:
                {
                    m_MyRank.transform.GetChild(5).gameObject.SetActive(true);
                    break;
                }
            case 1:
                {
                    m_MyRank.transform.GetChild(6).gameObject.SetActive(true);
                    break;
                }
            case 2:
                {
                    m_MyRank.transform.GetChild(7).gameObject.SetActive(true);
                    break;
                }
            default:
                {
                    m_MyRank.transform.GetChild(4).gameObject.SetActive(true);
                    break;
                }
        }

        // For index 0 or 1, the rank text is replaced by the matching sprite on the label's first
        // child.
        if (index < 2 && index >=0)
        {      
            m_MyRank.transform.GetChild(0).GetComponent<UILabel>().text = string.Empty;
            m_MyRank.transform.GetChild(0).GetChild(0).GetComponent<UISprite>().spriteName = m_NumIcons[index];
            m_MyRank.transform.GetChild(0).GetChild(0).gameObject.SetActive(true);
        }
    }

    private void OnCloseBtnClick()
    {
        UIManager.CloseUI(445, true);
    }

    /// <summary>
    /// Produces the same shortening as the row script; the "00" format pads the fraction like "D2"
    /// does. Example: 1234567890123 gives 1 and a remainder of 234567890123. Divided by 10^10 that
    /// remainder is 23, so the result is "1.23" plus the 10^12 unit.
    /// </summary>
    string ShowDamage(Int64 Damage)
    {
        int a = 10000;
        int b = 100000000;
        Int64 c = 1000000000000;

        if (Damage < a)
        {
            return Damage.ToString();
        }
        else if (Damage < b)
        {
            return (Damage / a).ToString() + "."
            + (Damage % a / (a / 100)).ToString("00")
            + StrDictionary.GetClientDictionaryString("#{1669005}");
        }
        else if (Damage < c)
        {
            return (Damage / b).ToString() + "."
            + (Damage % b / (b / 100)).ToString("00")
            + StrDictionary.GetClientDictionaryString("#{1669006}");
        }
        else
        {
            return (Damage / c).ToString() + "."
            + (Damage % c / (c / 100)).ToString("00")
            + StrDictionary.GetClientDictionaryString("#{1669007}");
        }
    }
}
