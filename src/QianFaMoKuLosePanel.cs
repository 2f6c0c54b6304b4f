/*
 * Shows the losing end screen for a boss fight result: reward items, the player's damage and rank,
 * and a countdown until it closes. Widgets are bound in Awake and bound again at the start of
 * Init. Init then rebuilds the reward grid from the message, starts the parent's countdown and
 * formats damage as a short string with a unit suffix. Both the countdown end and a mask click
 * close the CombatDamageResultUI window through UIManager instead of calling the parent. Dispose
 * unhooks the reward buttons before dropping its references.
 */
using System.Collections.Generic;
using Shark;
using UnityEngine;
using Games.Item;
using Games.GlobeDefine;


public class QianFaMoKuLosePanel : CopyEndBasePanel
{
    #region 属性

    UILabel m_ExitTime;
    UILabel m_Damage;
    UILabel m_Rank;

    UIGrid m_Grid;
    GameObject m_ItemCtrl;

    List<int> vItemList = null;

    AttributeList m_attrlist;

    #endregion

    public override void Awake()
    {
        OnEnable();
    }

    public override void Dispose()
    {
        // Walks every grid child, so it needs m_Grid still bound; it runs before the fields below
        // are nulled.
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

    /// <summary>
    /// Writes the remaining counter into the exit label through a dictionary format string.
    /// </summary>
    public override void UpdateReturnBtnCountDownTxt(int counter)
    {
        m_ExitTime.SetLabel(StrDictionary.GetClientDictionaryString("#{50403}", counter));
    }

    void InitBind()
    {
        vItemList = new List<int>();
        m_attrlist = GetAttrList();
        // Game object slot 0 is the reward grid and slot 1 is the item template that Init clones.
        // Label slots 0 to 2 are the exit time, damage and rank.
        m_Grid = m_attrlist.m_lstGameObj[0].GetComponent<UIGrid>();
        m_ExitTime = m_attrlist.m_lstLabel[0];
        m_ItemCtrl = m_attrlist.m_lstGameObj[1];
        m_Damage = m_attrlist.m_lstLabel[1];
        m_Rank = m_attrlist.m_lstLabel[2];
    }

    public override void Init(PveCopyEndUI vParent, object vObjMsg)
    {
        InitBind();
        // m_parent is set before the message check, so a mismatched message still keeps the parent
        // but starts no countdown.
        m_parent = vParent;

        #region //更新内容

        GC_DispatchEventList.GC_SearchFriend_Ret.GC_BossGongChengEnd message = vObjMsg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_BossGongChengEnd;
        if (message == null) return;

        // Clearing first keeps repeated Init calls from stacking old rewards.
        NGUITools.DestroyChildren(m_Grid.transform);
        // ItemId and ItemCount are read at the same index, so ItemCount needs at least as many
        // entries as ItemId.
        for (int i = 0; i < message.ItemId.Count; ++i)
        {
            Games.Item.CItem vItem = new Games.Item.CItem();
            vItem.ItemId = message.ItemId[i];
            vItem.ItemShowGetPath = false;
            // The clone must contain a child named NumLabel for the count assignment below.
            GameObject newItem = NGUITools.AddChild(m_Grid.gameObject, m_ItemCtrl, true);

            UIItemCtrl uiItemCtrl = this.CheckAndAddComp<UIItemCtrl>(newItem);
            newItem.GetComponent<UIButton>().onClick.Add(new EventDelegate(uiItemCtrl.BtnOnClick));
            uiItemCtrl.ChangeItem(vItem);
            uiItemCtrl.SetShowGetWay(false);
            uiItemCtrl.m_ShowGetPath = false;

            newItem.SetActive(true);
            newItem.transform.Find("NumLabel").GetComponent<UILabel>().text = message.ItemCount[i].ToString();
        }
        // Lays out the new children only after all have been added.
        m_Grid.Reposition();

        if (m_parent != null)
        {
            m_parent.StartCountDown();
        }
        m_Damage.text = ShowDamage(message.Damage);
        // MyRank is shown one higher, so a value of 0 displays as 1.
        m_Rank.text = (message.MyRank + 1).ToString();

        #endregion
    }

    public override void CountDownEnd()
    {
        MaskOnClck();
    }

    public override void MaskOnClck()
    {
        UIManager.CloseUI(UIInfo.CombatDamageResultUI);
    }

    /// <summary>
    /// Truncates, without rounding, to two decimals in units of 10,000, 100,000,000 or
    /// 1,000,000,000,000, each with its own dictionary suffix. For 56789: 56789 / 10000 = 5 and
    /// (56789 % 10000) / 100 = 67, giving "5.67" plus the first suffix. For 123456789: 1 and
    /// 23456789 / 1000000 = 23, giving "1.23" plus the second suffix. Negative damage shows "0".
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
