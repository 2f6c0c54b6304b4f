/*
 * Shows one rune item with its attribute lines. Awake binds the UI slots once from the attribute
 * list. Init then gives a fresh CItem to the item control. For each attribute id in the rune table
 * row, Init writes one line into the grid, prefixed with "+".
 */
using UnityEngine;
using Games.Item;
using Shark;
using System.Text;

public class NewFuWenItem : ComponentBase
{
    public UILabel m_nameLabel;
    public GameObject m_onceEffectPoint;
    public GameObject m_normalEffectPoint;
    public UIItemCtrl m_itemCtrl;
    public UIGrid m_grid;

    //如果符文在背包内显示，则 给新增镶嵌的符文一个背景、用于和原有符文区分
    public GameObject m_itemInfoContainer;
    public GameObject m_inlayIcon;

    public override void Awake()
    {
        SetAttributes();
    }

    public int ItemId
    {
        get;
        set;
    }

    /// <summary>
    /// Binding is by position in the attribute list, so the prefab's list must keep this order:
    /// name label, once effect, normal effect, item control root, grid, info container, inlay icon.
    /// </summary>
    private void SetAttributes()
    {
        AttributeList attrList = GetAttrList();
        m_nameLabel = attrList.m_lstGameObj[0].GetComponent<UILabel>();
        m_onceEffectPoint = attrList.m_lstGameObj[1];
        m_normalEffectPoint = attrList.m_lstGameObj[2];
        m_itemCtrl = CheckAndAddComp<UIItemCtrl>(attrList.m_lstGameObj[3]);
        // Each Awake adds one more listener to the button, which forwards clicks to the item
        // control's own handler.
        m_itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_itemCtrl.BtnOnClick));
        m_grid = attrList.m_lstGameObj[4].GetComponent<UIGrid>();

        m_itemInfoContainer = attrList.m_lstGameObj[5];
        m_inlayIcon = attrList.m_lstGameObj[6];
    }

    public void Init(int nItemId)
    {
        // 初始化ItemCtrl
        CItem item = new CItem();
        item.ItemId = nItemId;
        item.ItemShowGetPath = false;
        m_itemCtrl.ChangeItem(item);
        m_itemCtrl.SetShowGetWay(false); //这里隐藏‘从哪获取’图标

        // Integer division drops the low seven digits. For example, 160000123 / 10000000 = 16, so
        // ids in that range hide the quality icon and blank the button sprite.
        if (nItemId / 10000000 == 16)
        {
            m_itemCtrl.m_QualityIcon.gameObject.SetActive(false);
            m_itemCtrl.m_Button.gameObject.GetComponent<UISprite>().spriteName = "";
        }

        m_nameLabel.gameObject.SetActive(false);

        // 属性
        Tab_RuneAttr runeAttr = DataInstance<Tab_RuneAttr>.Instance.GetDataById(nItemId);
        // The loop stops at the first -1 entry. The grid needs at least as many children as there
        // are valid entries, or GetChild throws. Children past that count are left as they were.
        for (int i = 0; i < runeAttr.AttrIDList.Count; ++i)
        {
            if (runeAttr.AttrIDList[i] == -1)
            {
                break;
            }
            m_grid.transform.GetChild(i).gameObject.SetActive(true);
            // For attribute id 5 the key is "#{5}". It is resolved through the client dictionary
            // and shown as "+" followed by the result.
            m_grid.transform.GetChild(i).GetComponent<UILabel>().text = new StringBuilder("+").Append(StrDictionary.GetClientDictionaryString(new StringBuilder().Append("#{").Append(runeAttr.AttrIDList[i]).Append("}").ToString())).ToString();
        }
    }
}
