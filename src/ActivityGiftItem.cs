/*
 * Shows one gift item. Awake binds the widgets from the root's AttributeList by slot index.
 * InitItem then looks the id up in the common item table and fills in the icon, quality effect and
 * name. A click opens item tips beside the icon.
 */
using UnityEngine;
using System.Collections.Generic;
using Games.Item;


public class ActivityGiftItem : ComponentBase
{
    UISprite m_ItemIcon;
    UILabel m_NameLabel;

    private UIItemCtrl m_ItemCtrl;
    private GameObject m_Effect;
    /// <summary>
    /// Stays -1 until InitItem runs, so ItemBtnOnClick opens no tips before then.
    /// </summary>
    private int m_ItemId;
    void InitAttr()
    {
        m_ItemId = -1;
    }

    void InitInspector()
    {
        AttributeList attr_list = this.rootTransform.GetComponent<AttributeList>();

        List<GameObject> lstGameObj = attr_list.m_lstGameObj;
        List<UIButton> lstUIButton = attr_list.m_lstUIButton;

        // Slots are positional: 0 is the icon sprite, 1 the name label, 2 the item control holder
        // and 3 the quality effect object; button 0 is the click target.
        m_ItemIcon = lstGameObj[0].GetComponent<UISprite>();

        m_NameLabel = lstGameObj[1].GetComponent<UILabel>();

        m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(lstGameObj[2], true);

        m_Effect = lstGameObj[3];
       
        lstUIButton[0].onClick.Add(new EventDelegate(ItemBtnOnClick));
    }

    public override void Awake()
    {
        InitAttr();
        InitInspector();
    }

    public void InitItem( int nItemId)
    {
        m_ItemId = nItemId;
        Shark.Tab_CommonItem SourceData = Shark.DataInstance<Shark.Tab_CommonItem>.Instance.GetDataById(nItemId);
        if (SourceData != null)
        {
            CItem item = new CItem();
            item.ItemId = SourceData.Id;
            // Takes the control on the root object, which replaces the one bound from slot 2.
            m_ItemCtrl = CheckAndAddComp<UIItemCtrl>(rootObj, true);
            m_ItemCtrl.SetQualityEffect(m_Effect);
            m_ItemCtrl.ChangeItem(item);
            if (m_NameLabel == null)
            {
                m_NameLabel = rootTransform.Find("Label").GetComponent<UILabel>();
            }
            m_NameLabel.text = SourceData.Name;
        }
    }

    public void ItemBtnOnClick()
    {
        GameManager.gameManager.SoundManager.PlaySoundEffect(22003, 1f);
        if (m_ItemId != -1)
        {
            CItem item = new CItem();
            item.ItemId = m_ItemId;

            // Converts the icon position into the first UI root's local space, then shifts it left
            // by half the sprite's width and up by half its height: an 80 by 60 sprite moves by
            // -40, +30.
            Vector3 popPos = UIRoot.list[0].transform.InverseTransformPoint(m_ItemIcon.transform.position);

            popPos.x -= m_ItemIcon.GetComponent<UISprite>().width / 2f;
            popPos.y += m_ItemIcon.GetComponent<UISprite>().height / 2f;

            PopTip.Instance.ToPopItemTips(item, CheckAndAddComp<UIItemCtrl>(rootObj, true), popPos, false, false, true);
        }
    }
}
