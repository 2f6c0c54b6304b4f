/*
 * Shows one attribute row from a Tab_EquipFuLingAttr entry: a tier title taken from the last digit
 * of the row ID, then either the unlocked attribute text or a locked state with an optional limit
 * description. A row counts as open when the player's ghost level for the row's Component is at
 * least its UnlockLevel. Widgets are bound in Awake from the root AttributeList and released in
 * Dispose.
 */
using UnityEngine;
using System.Collections.Generic;
using ixlavo.hotfix;

public class GhostAttrItem : ComponentBase
{
    //吉级
    private UILabel m_JieTitle;
    //限制文字
    private UILabel m_LimitLabel;
    //属性文字
    private UILabel m_AttrLabel;
    //未开启
    private GameObject m_NoOpen;
    //未开启对应属性文字
    private UILabel m_NoOpenAttr;

    public override void Awake()
    {
        InitInspector();
    }

    /// <summary>
    /// The AttributeList must hold these five objects at indices 0 to 4 in this order.
    /// </summary>
    private void InitInspector()
    {
        AttributeList items = this.rootTransform.GetComponent<AttributeList>();
        List<GameObject> objlist = items.m_lstGameObj;

        m_JieTitle = objlist[0].GetComponent<UILabel>();
        m_LimitLabel = objlist[1].GetComponent<UILabel>();
        m_AttrLabel = objlist[2].GetComponent<UILabel>();
        m_NoOpen = objlist[3];
        m_NoOpenAttr = objlist[4].GetComponent<UILabel>();
    }

    public void InitItem(Shark.Tab_EquipFuLingAttr vData)
    {
        // ID % 10 selects the tier: ID 1023 gives 3. Digits 0 and 1 produce an empty title.
        m_JieTitle.text = GetJieTitle(vData.ID % 10);
        bool isOpen = GameManager.gameManager.PlayerDataPool.EquipGhostData.GetGhostLevelByComponent(vData.Component) >= vData.UnlockLevel;

        int jie = -1;

        if (isOpen == true)
        {
            // jie is only set on open rows, where it selects the colour prefix for the attribute
            // text.
            jie = vData.ID % 10;
            m_LimitLabel.gameObject.SetActive(false);
            m_NoOpen.SetActive(false);
            m_AttrLabel.gameObject.SetActive(true);
            // The attribute name comes from the dictionary key "#{AttrId}", followed by "+" and
            // the value formatted for that property type.
            m_AttrLabel.text = EquipGhostData.GetAttrColor(jie) + StrDictionary.GetClientDictionaryString("#{" + vData.AttrId + "}") + "+" + UIManager.GetAttrValueTxt(vData.AttrValue, (Shark.EPropertyType)vData.AttrId, 0);
        }
        else
        {
            // Level-up rows are keyed by Component * 10000 + UnlockLevel, so component 3 at unlock
            // level 12 gives 30012. If that row or its Tab_JuLingCSbase unlock row is missing, the
            // method returns and the locked widgets keep their previous state.
            int nId = vData.Component * 10000 + vData.UnlockLevel;
            Shark.Tab_EquipFuLingLevelUp tabFuLingLevelUp = Shark.DataInstance<Shark.Tab_EquipFuLingLevelUp>.Instance.GetDataById(nId);

            if (tabFuLingLevelUp == null)
            {
                return;
            }

            Shark.Tab_JuLingCSbase tabJuLingR = Shark.DataInstance<Shark.Tab_JuLingCSbase>.Instance.GetDataById(tabFuLingLevelUp.UnlockId);

            if (tabJuLingR == null)
            {
                return;
            }
            //如果符灵等级满足了 则不显示限制文字
            if (EquipGhostData.IsUnLockFuLingLevel(tabFuLingLevelUp))
            {
                m_LimitLabel.gameObject.SetActive(false);
            }
            else
            {
                m_LimitLabel.gameObject.SetActive(true);
                m_LimitLabel.text = tabJuLingR.LimitDesc;
            }
           
            m_NoOpen.SetActive(true);
            m_AttrLabel.gameObject.SetActive(false);
            // A locked row still shows the attribute and value, but without the colour prefix.
            m_NoOpenAttr.text = StrDictionary.GetClientDictionaryString("#{" + vData.AttrId + "}") + "+" + UIManager.GetAttrValueTxt(vData.AttrValue, (Shark.EPropertyType)vData.AttrId, 0);

        }

    }

    /// <summary>
    /// Digits 2 to 9 each map to their own dictionary entry; any other digit gives an empty string.
    /// </summary>
    private string GetJieTitle(int nJie)
    {
        switch (nJie)
        {
            case 2:
                return StrDictionary.GetSimpleString(1662422);
            case 3:
                return StrDictionary.GetSimpleString(1662423);
            case 4:
                return StrDictionary.GetSimpleString(1662424);
            case 5:
                return StrDictionary.GetSimpleString(1662425);
            case 6:
                return StrDictionary.GetSimpleString(1662426);
            case 7:
                return StrDictionary.GetSimpleString(1662427);
            case 8:
                return StrDictionary.GetSimpleString(1662428);
            case 9:
                return StrDictionary.GetSimpleString(1662429);
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Only drops widget references; no events or handlers are registered in this class.
    /// </summary>
    public override void Dispose()
    {

        m_JieTitle = null;
        m_LimitLabel = null;
        m_AttrLabel = null;
        m_NoOpen = null;
        m_NoOpenAttr = null;
    }
}
