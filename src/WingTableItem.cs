/*
 * Two list-cell components for a UI table. WingPropertyLine looks up its child labels and arrow by
 * name in Awake. Its Init then fills a name, current value and next value, and shows the arrow
 * only when a next value exists. WingTableItem binds its child objects by position from an
 * AttributeList in Awake. Its State setter then maps the three states onto which of the on-show
 * label and lock face are visible.
 */
using Shark;
using System;
using ixlavo.hotfix;
using UnityEngine;

public class WingPropertyLine : ComponentBase
{
    public UILabel m_nameLabel;
    public UILabel m_curValueLabel;
    public UILabel m_nextValueLabel;
    public GameObject m_arrow;

    public override void Awake()
    {
        // Children are found by exact name, so renaming NameLabel, CurValueLabel, NextValueLabel
        // or Arrow in the prefab breaks these lookups.
        m_nameLabel = rootTransform.Find("NameLabel").GetComponent<UILabel>();
        m_curValueLabel = rootTransform.Find("CurValueLabel").GetComponent<UILabel>();
        m_nextValueLabel = rootTransform.Find("NextValueLabel").GetComponent<UILabel>();
        m_arrow = rootTransform.Find("Arrow").gameObject;
    }

    public void Init(string sName, string sCurValue, string sNextValue)
    {
        m_nameLabel.text = sName;
        // Called after the text is assigned, so the adjustment works on the new name.
        UITool.AdjustLabelXSpace(m_nameLabel, ":");
        m_curValueLabel.text = sCurValue;
        m_nextValueLabel.text = sNextValue;
        // A null or empty next value hides the arrow; for example, Init(name, "10", "") shows only
        // the current value.
        m_arrow.SetActive(!string.IsNullOrEmpty(sNextValue));
    }
}

public class WingTableItem : ComponentBase
{
    public enum eState
    {
        CURRENT_SHOW = 0,   // 当前展示
        CHANGE_SHOW = 1,    // 你可以变成此展示
        NOT_GET = 2,        // 你未获得此外观
    }

    public UIItemCtrl m_itemCtrl;
    public GameObject m_lockFace;
    public GameObject m_onShowLabel;
    public GameObject m_unLockableFlag;
    public GameObject m_selected;

    public int Index { get; set; }
    /// <summary>
    /// Reads and writes the active flag of m_selected directly, so the selection holds no separate
    /// field.
    /// </summary>
    public bool Selected
    {
        get { return m_selected.activeSelf; }
        set { m_selected.SetActive(value); }
    }

    private eState m_state;
    public eState State
    {
        get { return m_state; }
        // Each state sets both the on-show label and the lock face; m_unLockableFlag is not
        // touched here.
        set
        {
            m_state = value;

            switch (value)
            {
                case eState.CHANGE_SHOW:
                    {
                        m_onShowLabel.gameObject.SetActive(false);
                        m_lockFace.gameObject.SetActive(false);
                        break;
                    }
                case eState.CURRENT_SHOW:
                    {
                        m_onShowLabel.gameObject.SetActive(true);
                        m_lockFace.gameObject.SetActive(false);
                        break;
                    }
                case eState.NOT_GET:
                    {
                        m_onShowLabel.gameObject.SetActive(false);
                        m_lockFace.gameObject.SetActive(true);
                        break;
                    }
            }
        }
    }

    public Tab_WingTransmog m_wtm;

    public override void Awake()
    {
        SetAttributes();
    }

    private void SetAttributes()
    {
        // Slots are read by position: 0 item control, 1 lock face, 2 on-show label, 3 unlockable
        // flag, 4 selection marker. The prefab's list order must match, and Awake must run before
        // State or Selected is used.
        AttributeList a = rootObj.GetComponent<AttributeList>();
        m_itemCtrl = CheckAndAddComp<UIItemCtrl>(a.m_lstGameObj[0], true);
        m_lockFace = a.m_lstGameObj[1];
        m_onShowLabel = a.m_lstGameObj[2];
        m_unLockableFlag = a.m_lstGameObj[3];
        m_selected = a.m_lstGameObj[4];
    }
}
