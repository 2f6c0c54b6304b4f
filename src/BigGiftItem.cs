/*
 * Shows one gift entry, an item icon built from an item id and a name label. Awake finds both
 * under the prefab root, so it must run before InitItem.
 */
using UnityEngine;

public class BigGiftItem : ComponentBase
{
    public UIItemCtrl m_ItemCtrl;//道具条目
    public UILabel m_NameLabel;//道具条目

    public override void Awake()
    {
        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(rootTransform.Find("YunGouGiftItem/Item").gameObject);
        m_ItemCtrl.SetQualityEffect(rootTransform.GetComponent<AttributeList>().m_lstGameObj[0]);
        m_NameLabel = rootTransform.Find("Label").GetComponent<UILabel>();
    }

    /// <summary>
    /// Builds a new CItem that holds only the id, shows it, and turns off both the get-way button
    /// and the get-path option.
    /// </summary>
    public void InitItem(int nItemId,string strName)
    {
        m_NameLabel.text = strName;
        Games.Item.CItem citem = new Games.Item.CItem();
        citem.ItemId = nItemId;
        m_ItemCtrl.ChangeItem(citem);
        m_ItemCtrl.SetShowGetWay(false);
        m_ItemCtrl.m_ShowGetPath = false;
    }
}
