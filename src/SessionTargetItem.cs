/*
 * Fills one season reward row from a Tab_Ladder record and its position in the list. Positions 0
 * to 2 get a fixed rank range and their own background, and later positions show the record's
 * Name. The parity of LadderUtils.NextMonth() selects either the S-prefixed or the D-prefixed
 * fields for the ShenQi slot, the item rewards and the money rewards. Items fill the grid's
 * children first, money follows, and leftover children are hidden.
 */
using Games.Item;
using System;
using System.Collections.Generic;
using ixlavo.hotfix;
using UnityEngine;

public class SessionTargetItem : ComponentBase
{
    private UISprite m_RankBg;
    private UILabel m_SpecialRankTitle;
    private UILabel m_SpecialRankNum;
    private UILabel m_CommonRankTitle;
    private UIItemCtrl m_ShenQiCtrl;
    private UIGrid m_ItemGrid;

    Shark.Tab_Ladder m_Data;

    private String[] m_BgIcons;

    public override void Awake()
    {
        InitInspector();
    }

    private void InitInspector()
    {
        // Background sprites by band: entries 0 to 2 go to list positions 0 to 2, and entry 3 goes
        // to every later position.
        m_BgIcons = new string []{"bg_02","bg_04","bg_05","bg_03"};
        AttributeList vTAttributeList = this.rootObj.GetComponent<AttributeList>();
        List<GameObject> gameObjs = vTAttributeList.m_lstGameObj;
        this.m_RankBg = gameObjs[0].GetComponent<UISprite>();
        this.m_SpecialRankTitle = gameObjs[1].GetComponent<UILabel>();
        this.m_SpecialRankNum = gameObjs[2].GetComponent<UILabel>();
        this.m_CommonRankTitle = gameObjs[3].GetComponent<UILabel>();
        this.m_ShenQiCtrl = this.CheckAndAddComp<UIItemCtrl>(gameObjs[4]);
        this.m_ItemGrid = gameObjs[5].GetComponent<UIGrid>();
    }

    public void InitItem(Shark.Tab_Ladder vData,int nIndex)
    {
        // Running InitInspector again here makes the bindings independent of whether Awake has
        // already run for this clone.
        InitInspector();
        this.m_Data = vData;
        // Positions 0 to 2 activate the special title with the same string and show the ranges
        // 1-10, 11-50 and 51-100. Only the title in use is activated; the other is left as the
        // template had it.
        if (nIndex== 0)
        {
            m_RankBg.spriteName = m_BgIcons[0];
            this.m_SpecialRankTitle.gameObject.SetActive(true);
            this.m_SpecialRankTitle.text = StrDictionary.GetSimpleString(1662288);
            this.m_SpecialRankNum.text = "1-10";
        }
        else if (nIndex == 1) 
        {
            m_RankBg.spriteName = m_BgIcons[1];
            this.m_SpecialRankTitle.gameObject.SetActive(true);
            this.m_SpecialRankTitle.text = StrDictionary.GetSimpleString(1662288);
            this.m_SpecialRankNum.text = "11-50";
        }
        else if (nIndex == 2) 
        {
            m_RankBg.spriteName = m_BgIcons[2];
            this.m_SpecialRankTitle.gameObject.SetActive(true);
            this.m_SpecialRankTitle.text = StrDictionary.GetSimpleString(1662288);
            this.m_SpecialRankNum.text = "51-100";
        }
        else 
        {
            m_RankBg.spriteName = m_BgIcons[3];
            this.m_CommonRankTitle.gameObject.SetActive(true);
            this.m_CommonRankTitle.text = m_Data.Name;
        }

        List<CItem> vItemList = null;
        List<CItem> vMoneyList = null;
        // An even NextMonth() value selects the S fields and an odd one the D fields, and all
        // three reward parts follow the same choice.
        if (Shark.LadderUtils.NextMonth() % 2 == 0)
        {
            InitShenQiAward(true);
            vItemList = GetItemAward(true);
            vMoneyList = GetMoneyAward(true);
        }
        else
        {
            InitShenQiAward(false);
            vItemList = GetItemAward(false);
            vMoneyList = GetMoneyAward(false);
        }

        int nItemCount = 0;
        int nCount = 0;
        if (vItemList.Count > 0)
        {
            for (int i = 0; i < vItemList.Count; i++)
            {
                // Item i goes into grid child i, so the grid template needs at least as many
                // children as items plus money entries, or GetChild throws.
                UIItemCtrl vUIItemCtrl = this.CheckAndAddComp<UIItemCtrl>(this.m_ItemGrid.transform.GetChild(i).gameObject);
                vUIItemCtrl.ChangeItem(vItemList[i]);
                vUIItemCtrl.SetShowGetWay(false);
                vUIItemCtrl.m_ShowGetPath = false;
                nItemCount++;
                nCount++;
            }
        }
        if (vMoneyList.Count > 0)
        {
            for (int i = 0; i < vMoneyList.Count; i++)
            {
                // Money entries continue after the items; with 3 items, the first money entry uses
                // child 3.
                UIItemCtrl vUIItemCtrl = this.CheckAndAddComp<UIItemCtrl>(this.m_ItemGrid.transform.GetChild(i+nItemCount).gameObject);
                vUIItemCtrl.ChangeItem(vMoneyList[i]);
                vUIItemCtrl.SetShowGetWay(false);
                vUIItemCtrl.m_ShowGetPath = false;
                // Money slots show the amount through GetBigValueString instead of the default
                // count.
                vUIItemCtrl.SetCountLabel(ixlavo.hotfix.Utils.GetBigValueString(vMoneyList[i].ItemCount));
                nCount++;
            }
        }
        // Children from nCount upward are hidden, so with 5 filled slots in a grid of 8, children
        // 7, 6 and 5 are hidden.
        for (int i = this.m_ItemGrid.transform.childCount - 1; i > nCount - 1; i--)
        {
            this.m_ItemGrid.transform.GetChild(i).gameObject.SetActive(false);
        }
        this.m_ItemGrid.Reposition();
    }

    
    private List<CItem> GetItemAward(bool bIsDouble)
    {
        List<CItem> vRewardItemList = new List<CItem>();
        //双月
        if (bIsDouble)
        {
            // Ids and counts are paired by index, so the count list must be at least as long as
            // the id list; a -1 in either one skips that pair.
            for (int i = 0; i < m_Data.SIdItemList.Count; i++)
            {
                int nItemId = m_Data.SIdItemList[i];
                int nItemCount = m_Data.SIdItemCountList[i];
                if (nItemId != -1 && nItemCount != -1)
                {
                    CItem vCItem = new CItem();
                    vCItem.ItemId = nItemId;
                    vCItem.ItemCount = nItemCount;
                    vRewardItemList.Add(vCItem);
                }
            }
        }
        //单月
        else
        {
            for (int i = 0; i < m_Data.DIdItemList.Count; i++)
            {
                int nItemId = m_Data.DIdItemList[i];
                int nItemCount = m_Data.DIdItemCountList[i];
                if (nItemId != -1 && nItemCount != -1)
                {
                    CItem vCItem = new CItem();
                    vCItem.ItemId = nItemId;
                    vCItem.ItemCount = nItemCount;
                    vRewardItemList.Add(vCItem);
                }
            }
        }
        return vRewardItemList;
    }


    /// <summary>
    /// 金币相关奖励
    /// </summary>
    public List<CItem> GetMoneyAward(bool bIsDouble)
    {
        List<CItem> vMoneyList = new List<CItem>();
        //双月
        if (bIsDouble)
        {
            // Only positive amounts produce an entry, the BangYuan amount first and then BangYin,
            // each under its fixed item id.
            if (m_Data.SBangYuan > 0)
            {
                CItem vCItem = new CItem();
                vCItem.ItemId = 107000321;
                vCItem.ItemCount = m_Data.SBangYuan;
                vMoneyList.Add(vCItem);
            }
            if (m_Data.SBangYin > 0)
            {
                CItem vCItem = new CItem();
                vCItem.ItemId = 107000322;
                vCItem.ItemCount = m_Data.SBangYin;
                vMoneyList.Add(vCItem);
            }
        }
        //单月
        else
        {
            if (m_Data.DBangYuan > 0)
            {
                CItem vCItem = new CItem();
                vCItem.ItemId = 107000321;
                vCItem.ItemCount = m_Data.DBangYuan;
                vMoneyList.Add(vCItem);

            }
            if (m_Data.DBangYin > 0)
            {
                CItem vCItem = new CItem();
                vCItem.ItemId = 107000322;
                vCItem.ItemCount = m_Data.DBangYin;
                vMoneyList.Add(vCItem);
            }
        }
        return vMoneyList;
    }

    public void InitShenQiAward(bool bIsDouble)
    {
        // With no record set, the ShenQi slot is left as it is.
        if (m_Data != null)
        {
            CItem vCItem = new CItem();
            if (bIsDouble)
            {
                vCItem.ItemId = m_Data.SIdShenQiShowId;
            }
            else
            {
                vCItem.ItemId = m_Data.DidShenQiShowId;
            }
            vCItem.ShenQiLvl = m_Data.ShenQiLevel;
            m_ShenQiCtrl.ChangeItem(vCItem);
            // The ShenQi level drives both the quality frame and the count label, so level 5 shows
            // "Lv.5".
            int nQuality = PopTip.GetShenQiQuality(m_Data.ShenQiLevel);
            m_ShenQiCtrl.SetShenQiItemQuality(nQuality);
            m_ShenQiCtrl.SetCountLabel("Lv."+m_Data.ShenQiLevel);
            m_ShenQiCtrl.SetShowGetWay(false);
            m_ShenQiCtrl.m_ShowGetPath = false; //不显示神器弹出信息提示
        }
    }
}
