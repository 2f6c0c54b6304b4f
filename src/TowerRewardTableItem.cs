/*
 * Binds a reward table cell to the UIItemCtrl on its first attribute object and routes that
 * object's button clicks to the control's click handler.
 */
using UnityEngine;

using Games.GlobeDefine;

public class TowerRewardTableItem : ComponentBase
{
    public UIItemCtrl   m_itemCtrl;
    public Shark.Tab_CommonItem m_ci;

    #region 重载函数

    public override void Awake()
    {
        SetAttributes();
    }

    #endregion

    #region 私有函数

    void SetAttributes()
    {
        AttributeList attrList = GetAttrList();

        m_itemCtrl= CheckAndAddComp<UIItemCtrl>(attrList.m_lstGameObj[0]);
        m_itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_itemCtrl.BtnOnClick));
    }
    /// <summary>
    /// Only drops references; no click listener is removed here.
    /// </summary>
    public override void Dispose()
    {
        m_itemCtrl = null;
        m_ci = null;
    }
    #endregion
}
