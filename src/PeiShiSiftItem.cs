/*
 * Shows one filter option and reports its choice as a (group, value) pair through
 * PeiShiSiftSelectItem. Group 0 lists Tab_PeiShiCompoundType rows, with index 0 standing for no
 * filter (-1). Any other group has six fixed options whose labels come from the string dictionary.
 * There is no Awake, so InitItem binds the widgets and must run before the cell can be clicked.
 */
using System;
using System.Collections.Generic;
using Games.GlobeDefine;
using Shark;
using UnityEngine;

using Games.Item;
using Games.Mission;

using Object = UnityEngine.Object;


public class PeiShiSiftItem : ComponentBase
{
    private UILabel m_NameLabel;

    private Tab_PeiShiCompoundType m_Data;

    private int m_Type;
    private int m_Index;

    private void InitInspector()
    {
        AttributeList attrList = (AttributeList)rootTransform.GetComponent<AttributeList>();
        List<GameObject> lstGameObject = attrList.m_lstGameObj;
        m_NameLabel = lstGameObject[0].GetComponent<UILabel>();
        attrList.m_lstUIButton[0].onClick.Add(new EventDelegate(ItemBtnOnClick));
    }

    /// <summary>
    /// For group 0, index 0 gets a dictionary label and later indices take the row's Name. For
    /// other groups, indices 0–5 take fixed labels and larger indices keep their current label.
    /// </summary>
    public void InitItem(int nType, int nIndex, Tab_PeiShiCompoundType vData)
    {
        InitInspector();
        m_Type = nType;
        m_Index = nIndex;
        m_Data = vData;
        if (nType == 0)
        {
            if (nIndex == 0)
            {
                m_NameLabel.text = StrDictionary.GetClientDictionaryString("#{8118}");
            }
            else
            {
                m_NameLabel.text = vData.Name;
            }
            
        }
        else
        {
            switch (nIndex)
            {
                case 0:
                    m_NameLabel.text = StrDictionary.GetClientDictionaryString("#{8112}");
                    break;
                case 1:
                    m_NameLabel.text = StrDictionary.GetClientDictionaryString("#{8113}");
                    break;
                case 2:
                    m_NameLabel.text = StrDictionary.GetClientDictionaryString("#{8114}");
                    break;
                case 3:
                    m_NameLabel.text = StrDictionary.GetClientDictionaryString("#{8115}");
                    break;
                case 4:
                    m_NameLabel.text = StrDictionary.GetClientDictionaryString("#{8116}");
                    break;
                case 5:
                    m_NameLabel.text = StrDictionary.GetClientDictionaryString("#{8117}");
                    break;
            }
        }
        
    }

    /// <summary>
    /// Group 0 sends the row's ID, or -1 for index 0, and sends nothing when no row was given.
    /// Other groups send -1 for index 0 and 6 - index for indices 1–5 (index 2 sends 4); indices
    /// past 5 send nothing.
    /// </summary>
    public void ItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1.0f);
        if (m_Type == 0)
        {
            if (m_Index == 0)
            {
                CEventManager.Instance.FireEvent<int, int>(EEventType.PeiShiSiftSelectItem, 0, -1);
            }
            else if (m_Data != null)
            {
                CEventManager.Instance.FireEvent<int,int>(EEventType.PeiShiSiftSelectItem, 0, m_Data.ID);
            }
        }
        else
        {
            switch (m_Index)
            {
                case 0:
                    CEventManager.Instance.FireEvent<int, int>(EEventType.PeiShiSiftSelectItem, 1, -1);
                    break;
                case 1:
                    CEventManager.Instance.FireEvent<int, int>(EEventType.PeiShiSiftSelectItem, 1, 5);
                    break;
                case 2:
                    CEventManager.Instance.FireEvent<int, int>(EEventType.PeiShiSiftSelectItem, 1, 4);
                    break;
                case 3:
                    CEventManager.Instance.FireEvent<int, int>(EEventType.PeiShiSiftSelectItem, 1, 3);
                    break;
                case 4:
                    CEventManager.Instance.FireEvent<int, int>(EEventType.PeiShiSiftSelectItem, 1, 2);
                    break;
                case 5:
                    CEventManager.Instance.FireEvent<int, int>(EEventType.PeiShiSiftSelectItem, 1, 1);
                    break;
            }
        }
        
    }

    public override void Dispose()
    {
        m_NameLabel = null;
        // Targets the same button InitInspector added the click handler to.
        ixlavo.hotfix.Utils.RemoveButtonOnClickEnvent(rootTransform.GetComponent<AttributeList>().m_lstUIButton[0]);
    }
}
