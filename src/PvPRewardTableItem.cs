/*
 * Wraps one PvP reward slot. On Awake it obtains a UIItemCtrl on attribute object 0 through
 * CheckAndAddComp, routes that control's button clicks to BtnOnClick, and passes it objects 1 and
 * 2 for quality effect and title. Dispose drops the reference.
 */
using Shark;
using UnityEngine;
using Games.Item;

public class PvPRewardTableItem : ComponentBase
{

    //奖励图标容器
    public UIItemCtrl m_itemCtrl;
    //奖励物品
    public Tab_CommonItem m_ci;

    void SetAttributes()
    {
        AttributeList list = GetAttrList();
        //奖励物品图标
        m_itemCtrl = this.CheckAndAddComp<UIItemCtrl>(list.m_lstGameObj[0], true);
        m_itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_itemCtrl.BtnOnClick));
        m_itemCtrl.SetQualityEffect(list.m_lstGameObj[1]);
        m_itemCtrl.SetItemTitle(list.m_lstGameObj[2]);
    }

    public override void Awake()
    {
        SetAttributes();
    }

    public override void Dispose()
    {
        m_itemCtrl = null;
    }
}
