/*
 * Binds a section reward entry on Awake. The item control comes from object 0 of the
 * AttributeList, and its button forwards clicks to the control. Objects 1-4 become the two effect
 * points, the quality effect and the item title.
 */
using UnityEngine;

public class SectionRewardItem : ComponentBase
{
    public UIItemCtrl m_itemCtrl;

    public GameObject m_normalEffectPoint;//通常特效点
    public GameObject m_fadeInEffectPoint;//淡入特效点

    public override void Awake()
    {
        SetAttributes();
    }

    private void SetAttributes()
    {
        AttributeList attributeList = GetAttrList();

        //添加控件组
        m_itemCtrl = this.CheckAndAddComp<UIItemCtrl>(attributeList.m_lstGameObj[0]);
        m_itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_itemCtrl.BtnOnClick));

        //容器GameObject
        m_normalEffectPoint = attributeList.m_lstGameObj[1];
        m_fadeInEffectPoint = attributeList.m_lstGameObj[2];

        //添加控件组

        m_itemCtrl.SetQualityEffect ( attributeList.m_lstGameObj[3] );
        m_itemCtrl.SetItemTitle ( attributeList.m_lstGameObj[4] );

    }


}
