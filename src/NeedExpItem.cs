/*
 * Fills one required-resource row and, when clicked, opens a tip window listing ways to get the
 * item. Widgets and the click handler are wired once in Awake. InitItem only refreshes the row
 * from a Tab_StrengthenNeedResource record.
 */
using Games.Item;
using Shark;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 所需愤怒值
/// </summary>
public class NeedExpItem : ComponentBase
{
    private UILabel m_NameLabel;

    private UIItemCtrl m_ItemCtrl;

    private GameObject m_Title1;

    private UILabel m_Describe0;

    private UILabel m_Describe1;

    public Tab_StrengthenNeedResource m_Data;

    public override void Awake()
    {
        InitInspector();
    }

    private void InitInspector()
    {
        AttributeList attr = rootObj.GetComponent<AttributeList>();
        List<GameObject> list = attr.m_lstGameObj;
        m_NameLabel = list[0].GetComponent<UILabel>();

        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(list[1]);
        m_Title1 = list[2];
        m_Describe0 = list[3].GetComponent<UILabel>();
        m_Describe1 = list[4].GetComponent<UILabel>();

        attr.m_lstUIButton[0].onClick.Add(new EventDelegate(NeedBtnOnClick));
    }

    public void InitItem(Tab_StrengthenNeedResource vData)
    {
        m_Data = vData;

        m_NameLabel.text = m_Data.Name;

        CItem item = new CItem();
        item.ItemId = m_Data.Icon;
        m_ItemCtrl.ChangeItem(item);

        // Only IDs 1 through 26 hide the title. For other IDs the title keeps whatever state it
        // already had.
        if (vData.ID > 0 && vData.ID < 27)
        {
            m_Title1.SetActive(false);
        }
        
        // Only DescribeList[1] is read, so the record needs at least two entries. m_Describe0 is
        // never written here.
        m_Describe1.text = "[1851a6]" + StrDictionary.GetClientDictionaryString("#{" + m_Data.DescribeList[1] + "}");

    }

    public void NeedBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003);

        // The tip is set up in the callback after UI 157 is shown. It reads m_Data at click time,
        // so it reflects the most recent InitItem.
        UIManager.ShowUI(157, delegate (bool bSync, object[] vParam) {
            GameObject tipObj = UIManager.GetUIByUIInfo(157);
            if (tipObj == null)
            {
                return;
            }

            PopTipGetPath popTipPath = CheckAndAddComp<PopTipGetPath>(tipObj);
            if (popTipPath != null)
            {
                popTipPath.Init_New(m_Data.GetPathID, m_Data.Icon);
            }
        });
    }
}
