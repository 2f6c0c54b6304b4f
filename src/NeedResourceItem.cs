/*
 * Fills one required-resource row with two coloured descriptions and, when clicked, opens a tip
 * window listing ways to get the item. Widget lookup and click wiring happen inside InitItem
 * rather than in Awake.
 */
using Games.Item;
using Shark;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 所需资源
/// </summary>
public class NeedResourceItem : ComponentBase
{
    private UILabel m_NameLabel;

    private UIItemCtrl m_ItemCtrl;

    private UILabel m_Describe0;

    private UILabel m_Describe1;

    public Tab_StrengthenNeedResource m_Data;

    private void InitInspector()
    {
        // Uses four fixed AttributeList slots: 0 name, 1 icon, and 2 and 3 the two descriptions.
        // There is no title slot as in the equipment row.
        AttributeList attr = rootObj.GetComponent<AttributeList>();
        List<GameObject> list = attr.m_lstGameObj;
        m_NameLabel = list[0].GetComponent<UILabel>();

        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(list[1]);
        m_Describe0 = list[2].GetComponent<UILabel>();
        m_Describe1 = list[3].GetComponent<UILabel>();

        
        EventDelegate.Add(attr.m_lstUIButton[0].onClick, NeedBtnOnClick);
    }

    public void InitItem(Tab_StrengthenNeedResource vData)
    {
        // Wired on every InitItem; the click handler is only added once per row.
        InitInspector();

        m_Data = vData;

        m_NameLabel.text = m_Data.Name;

        CItem item = new CItem();
        item.ItemId = m_Data.Icon;
        m_ItemCtrl.ChangeItem(item);

        // DescribeList[0] and [1] are both read, so the record needs at least two entries. Each
        // line gets its own NGUI colour tag.
        m_Describe0.text = "[1851a6]" + StrDictionary.GetClientDictionaryString("#{" + m_Data.DescribeList[0] + "}");
        m_Describe1.text = "[00c200]" + StrDictionary.GetClientDictionaryString("#{" + m_Data.DescribeList[1] + "}");
    }

    public void NeedBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        UIManager.ShowUI(157, delegate (bool bSync, object[] vParam) {
            GameObject tipObj = UIManager.GetUIByUIInfo(157);
            if (tipObj == null)
            {
                return;
            }

            PopTipGetPath popTipPath = CheckAndAddComp<PopTipGetPath>(tipObj);
            if (popTipPath != null)
            {
                // GetPathID and Icon are read from m_Data when the callback runs, not when the
                // button was wired.
                popTipPath.Init_New(m_Data.GetPathID, m_Data.Icon);
            }
        });
    }
}
