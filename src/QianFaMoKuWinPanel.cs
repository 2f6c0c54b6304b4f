/*
 * Shows the winning end screen for a boss fight result: a grid of reward items with counts, the
 * player's damage and rank, and an exit countdown. Awake clears the count flag and binds widgets,
 * and Init binds them again before reading the message. Init rebuilds the grid, starts the
 * parent's countdown and writes damage in shortened units. When the countdown ends or the mask is
 * clicked, the CombatDamageResultUI window is closed through UIManager. Dispose removes the click
 * handlers of the grid children, then drops every widget reference.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;
using Games.Item;
using Games.GlobeDefine;


public class QianFaMoKuWinPanel : CopyEndBasePanel
{
    #region 属性

    UIGrid m_Grid;

    UILabel m_ExitTime;
    GameObject m_ItemCtrl;
    UILabel m_Damage;
    UILabel m_Rank;

    List<int> vItemList = null;

    AttributeList m_attrlist;

    //江湖历练相关
    private long m_jingHuaSum;
    private bool m_bIsOnShowJingHuaCount;
    private long m_jingHuaCouter;

    #endregion

    public override void Awake()
    {
        m_bIsOnShowJingHuaCount = false;
        OnEnable();
    }

    public override void Dispose()
    {
        // Needs m_Grid still bound, so it must run before the nulling below.
        for (int i = 0; i < m_Grid.transform.childCount; i++)
        {
            ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(m_Grid.transform.GetChild(i).GetComponent<UIButton>());
        }

        m_Grid = null;
        m_ExitTime = null;
        m_ItemCtrl = null;
        m_Damage = null;
        m_Rank = null;
        vItemList = null;
        m_attrlist = null;
    }

    void OnEnable()
    {
        InitBind();
    }

    #region 初始化

    private Games.LogicObj.Obj_MainPlayer vMainPlayer { get { return Singleton<ObjManager>.Instance.MainPlayer; } }


    void InitBind()
    {
        vItemList = new List<int>();
        m_attrlist = GetAttrList();
        // Game object slots 0 and 1 are the grid and the item template. Label slots 0 to 2 are
        // exit time, damage and rank.
        m_Grid = m_attrlist.m_lstGameObj[0].GetComponent<UIGrid>();
        m_ExitTime = m_attrlist.m_lstLabel[0];
        m_ItemCtrl = m_attrlist.m_lstGameObj[1];
        m_Damage = m_attrlist.m_lstLabel[1];
        m_Rank = m_attrlist.m_lstLabel[2];
    }

    public override void Init(PveCopyEndUI parent, object vObjMsg)
    {
        InitBind();
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_BossGongChengEnd message = vObjMsg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_BossGongChengEnd;
        // A message of another type returns here, leaving m_parent unset and no countdown running.
        if (message == null) return;

        m_parent = parent;

        #region //更新内容

        // Old reward entries are destroyed before new clones are added.
        NGUITools.DestroyChildren(m_Grid.transform);
        // Counts are read from ItemCount at the same index as ItemId, so both lists must line up.
        for (int i = 0; i < message.ItemId.Count; ++i)
        {
            Games.Item.CItem vItem = new Games.Item.CItem();
            vItem.ItemId = message.ItemId[i];
            vItem.ItemShowGetPath = false;
            GameObject newItem = NGUITools.AddChild(m_Grid.gameObject, m_ItemCtrl, true);

            UIItemCtrl uiItemCtrl = this.CheckAndAddComp<UIItemCtrl>(newItem);
            // Each clone's button is wired to its own UIItemCtrl, whose item is set right after.
            newItem.GetComponent<UIButton>().onClick.Add(new EventDelegate(uiItemCtrl.BtnOnClick));
            uiItemCtrl.ChangeItem(vItem);
            uiItemCtrl.SetShowGetWay(false);
            uiItemCtrl.m_ShowGetPath = false;

            newItem.SetActive(true);
            // The template must contain a child named NumLabel.
            newItem.transform.Find("NumLabel").GetComponent<UILabel>().text = message.ItemCount[i].ToString();
        }
        m_Grid.Reposition();

        #endregion

        if (m_parent != null)
        {
            m_parent.StartCountDown();
        }

        m_Damage.text = ShowDamage(message.Damage);
        // One is added to MyRank for display, so 0 appears as 1.
        m_Rank.text = (message.MyRank + 1).ToString();
    }

    public override void MaskOnClck()
    {
        UIManager.CloseUI(UIInfo.CombatDamageResultUI);
    }

    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        m_ExitTime.SetLabel(StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }

    public override void CountDownEnd()
    {
        MaskOnClck();
    }

    /// <summary>
    /// Each tier divides by its unit and keeps two truncated decimals from the remainder. For
    /// example, 2500000000000 gives 2500000000000 / 1000000000000 = 2 and 500000000000 /
    /// 10000000000 = 50, so "2.50" plus the third suffix. Values under 10,000 print as they are,
    /// and negative values print "0".
    /// </summary>
    private string ShowDamage(long Damage)
    {
        int nWanWei = 10000;
        int nYiWei = 100000000;
        long nBeyondYiWei = 1000000000000;

        if (Damage < 0)
            return (0.ToString());

        if (Damage < nWanWei)
            return Damage.ToString();

        if (Damage < nYiWei)
            return (Damage / nWanWei).ToString() + "." + ((Damage % nWanWei) / (nWanWei / 100)).ToString("D2") + StrDictionary.GetClientDictionaryString("#{1669005}");

        if (Damage < nBeyondYiWei)
            return (Damage / nYiWei).ToString() + "." + ((Damage % nYiWei) / (nYiWei / 100)).ToString("D2") + StrDictionary.GetClientDictionaryString("#{1669006}");

        return (Damage / nBeyondYiWei).ToString() + "." + ((Damage % nBeyondYiWei) / (nBeyondYiWei / 100)).ToString("D2") + StrDictionary.GetClientDictionaryString("#{1669007}");
    }
    #endregion
}
