/*
 * A panel of pre-placed grid slots showing level-up rows. InitInspector gives every slot's item an
 * item control and a click handler, and the panel listens for OnShenLingSpecial from Awake until
 * Dispose. Each event drops -1 entries from the id list and fills one slot per remaining id, in
 * order, with that row's item, count and a numbered label. Slots beyond the list are hidden. The
 * slot count in the grid caps how many ids are shown; extra ids are ignored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ixlavo.hotfix;

public class TipShengLingSpecialItem : ComponentBase
{
    private UIScrollView m_SkillScrollView;

    private UIGrid m_SkillGrid;

    private void InitInspector()
    {
        var itemAttr = rootTransform.GetComponent<AttributeList>();
        var infoList = itemAttr.m_lstGameObj;

        m_SkillScrollView = infoList[0].GetComponent<UIScrollView>();
        m_SkillGrid = infoList[1].GetComponent<UIGrid>();

        // Each slot's first child is its item. Every item control is given the same quality-effect
        // and title objects from attribute slots 2 and 3.
        for (int i = 0; i < m_SkillGrid.transform.childCount; i++)
        {
            var itemCtrl = CheckAndAddComp<UIItemCtrl>(m_SkillGrid.transform.GetChild(i).GetChild(0).gameObject);
            itemCtrl.SetQualityEffect(infoList[2]);
            itemCtrl.SetItemTitle(infoList[3]);
            itemCtrl.rootTransform.GetComponent<UIButton>().onClick.Add(new EventDelegate(itemCtrl.BtnOnClick));
        }


        var closeBtn = itemAttr.m_lstUIButton[0];
        closeBtn.onClick.Add(new EventDelegate(CloseUIBtnOnClick));
    }

    /// <summary>
    /// OnEnable here is a plain method called from Awake, and Dispose calls OnDisable, so the
    /// listener lasts for the component's lifetime.
    /// </summary>
    public override void Awake()
    {
        InitInspector();
        OnEnable();
    }

    public override void Dispose()
    {
        var itemAttr = rootTransform.GetComponent<AttributeList>();
        for (int i = 0; i < m_SkillGrid.transform.childCount; i++)
        {
            // Walks the slots the same way as InitInspector, so the handler added to each slot's
            // first child is removed.
            Utils.RemoveButtonOnClickEnvent(m_SkillGrid.transform.GetChild(i).GetChild(0).GetComponent<UIButton>());
        }

        var closeBtn = itemAttr.m_lstUIButton[0];
        Utils.RemoveButtonOnClickEnvent(closeBtn);
        OnDisable();
        m_SkillScrollView = null;
        m_SkillGrid = null;
    }

    private void OnEnable()
    {
        CEventManager.Instance.RegisterEvent<List<int>>(EEventType.OnShenLingSpecial, InitShengLingSpecial);
    }

    private void OnDisable()
    {
        CEventManager.Instance.UnRegisterEvent<List<int>>(EEventType.OnShenLingSpecial, InitShengLingSpecial);
    }

    public void InitShengLingSpecial(List<int> vList)
    {
        List<int> mSkillId = GetSkillList(vList);

        for (int i = 0; i < m_SkillGrid.transform.childCount; i++)
        {
            // Slots beyond the filtered list are hidden; slots within it are shown again.
            Transform mItem = m_SkillGrid.GetChild(i);
            // Slot i shows the i-th valid id; e.g. ids [101, -1, 203] with four slots fill slots 0
            // and 1 and hide 2 and 3.
            if (i < mSkillId.Count)
            {
                mItem.gameObject.SetActive(true);
                Shark.Tab_ShengLingLevelUp mData = Shark.DataInstance<Shark.Tab_ShengLingLevelUp>.Instance.GetDataById(mSkillId[i]);
                // A missing row leaves the slot visible with whatever it showed before.
                if (mData != null)
                {
                    var vItem = new Games.Item.CItem {ItemId = mData.ItemId, ItemCount = mData.ItemCount, ItemShowGetPath = false };
                    // The child named "Item" is expected to be the same first child that
                    // InitInspector prepared.
                    var itemCtrl = CheckAndAddComp<UIItemCtrl>(mItem.Find("Item").gameObject);
                    itemCtrl.ChangeItem(vItem);
                    itemCtrl.m_ShowGetPath = false;
                    itemCtrl.SetShowGetWay(false);
                    // The last three digits of the row id give the number shown, e.g. id 2005
                    // shows 5 between two fixed strings.
                    var nIndex = mData.Id % 1000;
                    mItem.Find("Label").GetComponent<UILabel>().text = StrDictionary.GetSimpleString(1662365) + nIndex + StrDictionary.GetSimpleString(1662366);
                }
            }
            else
            {
                mItem.gameObject.SetActive(false);
            }
        }
        m_SkillGrid.Reposition();
        m_SkillScrollView.ResetPosition();
    }

    private List<int> GetSkillList(List<int> vList)
    {
        // Keeps the order, drops every -1 and returns a new list, leaving the caller's list
        // unchanged. An empty result hides every slot.
        List<int> mSkillLst = new List<int>();
        for (int i = 0; i < vList.Count; i++)
        {
            if (vList[i] != -1)
            {
                mSkillLst.Add(vList[i]);
            }
        }
        return mSkillLst;
    }

    #region 3.Button点击事件

    public void CloseUIBtnOnClick()
    {
        UIManager.CloseUI(416);
    }

    #endregion
}
