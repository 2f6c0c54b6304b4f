/*
 * A tip panel that lists drop entries. It listens for ShowAllMapDropList only while enabled,
 * driven by OnHorseBoxTipEnable and OnHorseBoxTipDisable events whose string must match its own
 * object name. Each list event sorts the ids from largest to smallest and clears earlier entries
 * except the template. It then clones the template once per id and lets ShengLingBossDropItem fill
 * each clone. Dispose removes the button handler, the list listener and both enable/disable
 * listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ixlavo.hotfix;

public class TipShengLingDropBox : ComponentBase
{
    public UIScrollView m_DropScrollView;

    public UIGrid m_DropGrid;

    public GameObject m_DropItem;

    public UILabel m_HelpTitle;

    private void InitInspector()
    {
        var itemAttr = GetAttrList();
        var infoList = itemAttr.m_lstGameObj;
        m_DropScrollView = infoList[0].GetComponent<UIScrollView>();
        m_DropGrid = infoList[1].GetComponent<UIGrid>();
        m_DropItem = infoList[2];
        m_HelpTitle = infoList[3].GetComponent<UILabel>();

        var closeBtn = itemAttr.m_lstUIButton[0];
        closeBtn.onClick.Add(new EventDelegate(CloseUIBtnOnClick));
    }

    public override void Awake()
    {
        InitInspector();
        // Called with its own name so the list listener is live at once, without waiting for an
        // enable event.
        HandleOnEnable(rootObj.name);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnHorseBoxTipEnable, HandleOnEnable);
        CEventManager.Instance.RegisterEvent<string>(EEventType.OnHorseBoxTipDisable, HandleOnDisable);
    }

    private void HandleOnEnable(string str)
    {
        // Events meant for other tip objects are ignored; IsEqualObjName decides the match.
        if (!IsEqualObjName(str))
        {
            return;
        }

        CEventManager.Instance.RegisterEvent<List<int>>(EEventType.ShowAllMapDropList, InitShengLingAllDropList);
    }

    private void HandleOnDisable(string str)
    {
        if (!IsEqualObjName(str))
        {
            return;
        }
        CEventManager.Instance.UnRegisterEvent<List<int>>(EEventType.ShowAllMapDropList, InitShengLingAllDropList);
    }

    private void InitShengLingAllDropList(List<int> vList)
    {
        // Sorts the caller's list in place, largest first; e.g. [3, 9, 5] becomes [9, 5, 3].
        vList.Sort((left, right) => (right - left));
        // Walks backwards so removing a child does not shift the indices still to visit. The
        // template is kept because new entries are cloned from it.
        for (int c = m_DropGrid.transform.childCount - 1; c >= 0; c--)
        {
            Transform child = m_DropGrid.transform.GetChild(c);
            if (child.gameObject == m_DropItem)
            {
                continue;
            }
            // Detaching first takes the child out of the grid at once, before Reposition runs
            // below.
            child.parent = null;
            DeleteChildObj(child.gameObject, false);
        }
        for (int i = 0; i < vList.Count; i++)
        {
            // Earlier children are removed above, so repeated events do not add to the list.
            GameObject tmpGo = NGUITools.AddChild(m_DropGrid.gameObject, m_DropItem, true);
            CheckAndAddComp<ShengLingBossDropItem>(tmpGo).InitItem(vList[i]);
        }

        m_DropGrid.Reposition();
        m_DropScrollView.ResetPosition();
        m_HelpTitle.text = StrDictionary.GetClientDictionaryString("#{16013}");
    }

    #region 3.Button点击事件

    public void CloseUIBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        UIManager.CloseUI(419);
    }

    #endregion
    public override void Dispose()
    {
        var itemAttr = rootTransform.GetComponent<AttributeList>();
        var closeBtn = itemAttr.m_lstUIButton[0];
        Utils.RemoveButtonOnClickEnvent(closeBtn);
        // Disposing also drops the list listener, the same as a disable event for this object.
        HandleOnDisable(rootObj.name);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnHorseBoxTipEnable, HandleOnEnable);
        CEventManager.Instance.UnRegisterEvent<string>(EEventType.OnHorseBoxTipDisable, HandleOnDisable);
    }
}
