/*
 * One selectable entry in a combat-power category list, holding an index that chooses its label
 * and is reported when clicked.
 */
using UnityEngine;

public class CombatUpItem : ComponentBase
{
    UILabel m_ItemName;
    GameObject m_Select;
    int m_Index;



    public override void Awake()
    {

        InitInspector();
    }



    void InitInspector()
    {
        m_Index = 0;
        var item = this.rootObj.GetComponent<AttributeList>();
        var list = item.m_lstGameObj;
        m_ItemName = list[0].GetComponent<UILabel>();
        m_Select = list[1];
        item.m_lstUIButton[0].onClick.Add(new EventDelegate(ItemBtnOnClick));
    }
    public void InitItem(int nIndex)
    {
        m_Index = nIndex;
        // Indexes 0 to 4 each take their own dictionary string; any other index leaves the name
        // text unchanged.
        switch (m_Index)
        {
            case 0:
                 m_ItemName.text = StrDictionary.GetSimpleString(1662223);
                break;
            case 1:
                 m_ItemName.text = StrDictionary.GetSimpleString(1662224);
                break;
            case 2:
                 m_ItemName.text = StrDictionary.GetSimpleString(1662225);
                break;
            case 3:
                m_ItemName.text = StrDictionary.GetSimpleString(1662226);
                break;
            case 4:
                m_ItemName.text = StrDictionary.GetSimpleString(1662227);
                break;
            default:
                break;
        }

    }

    /// <summary>
    /// Selected and deselected states differ in both the marker object and the name color.
    /// </summary>
    public void SetSelectFalse()
    {
        m_Select.SetActive(false);
        m_ItemName.color = ixlavo.hotfix.Utils.GetColorByString("43596b");
    }

    public void SetSelectTrue()
    {
        m_Select.SetActive(true);
        m_ItemName.color = ixlavo.hotfix.Utils.GetColorByString("1c2832");
    }

    public void ItemBtnOnClick()
    {
        
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        // The general click event fires before this item selects itself, so if a handler clears
        // every item's selection, the following SetSelectTrue still leaves this one marked.
        CEventManager.Instance.FireEvent(EEventType.CombatUpItemClick);
        SetSelectTrue();
        CEventManager.Instance.FireEvent(EEventType.FindCombatPowerEvent, m_Index);
        UIManager.AddCacheUIInfo(m_Index);
    }
}
