/*
 * Fills one reward cell. Awake binds the item control, count label and star container from the
 * attribute list. Init shows the given item with its count and stars and records its index, and
 * Dispose drops the references.
 */
using UnityEngine;

public class TreasureItem : ComponentBase
{
    public UIItemCtrl m_ItemCtrl;
    public Games.Item.CItem c_Item;
    public GameObject MySelf;
    public UILabel m_ItemNum;
    public GameObject m_Star;

    public int Index;

    #region 初始化
    public override void Awake()
    {
        var uiList = GetAttrList().m_lstGameObj;

        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(uiList[0]);
        MySelf = uiList[1];
        m_ItemNum = uiList[2].GetComponent<UILabel>();
        m_Star = uiList[3];
    }

    public void Init(Games.Item.CItem vItem, int nIndex)
    {
        // Replaces the MySelf reference set in Awake with the root object.
        MySelf = rootObj;
        m_ItemCtrl.ChangeItem(vItem);

        Index = nIndex;
        c_Item = vItem;
        // The count label is shown only for more than one item; stars named "1" up to StartCount
        // are switched on.
        if (vItem.ItemCount > 1)
        {
            m_ItemNum.text = vItem.ItemCount.ToString();
            m_ItemNum.gameObject.SetActive(true);
        }
        for (int i = 1; i <= vItem.StartCount; i++)
        {
            m_Star.transform.Find(i.ToString()).gameObject.SetActive(true);
        }
    }
    #endregion

    #region 销毁
    public override void Dispose()
    {
        m_ItemCtrl = null;
        c_Item = null;
        MySelf = null;
        m_ItemNum = null;
        m_Star = null;
    }
    #endregion
}
