/*
 * Sets up a daily sign-in item slot. On Awake it fetches its parts from the attribute list by
 * fixed position and attaches the item control's click handler. Dispose clears those references.
 */
using Games.Item;
using Games.LogicObj;
using Shark;
using UnityEngine;

public class OppoDailySignItem : ComponentBase
{
    public UIItemCtrl m_itemCtrl;

    public GameObject m_drawSign;
    public GameObject m_missSign;

    private void SetAttributes()
    {
        // The list needs at least four entries: item root, two sign markers, then the effect and
        // title object.
        AttributeList list = GetAttrList();
        m_itemCtrl = CheckAndAddComp<UIItemCtrl>(list.m_lstGameObj[0]);
        m_itemCtrl.rootObj.GetComponent<UIButton>().onClick.Add(new EventDelegate(m_itemCtrl.BtnOnClick));
        m_drawSign = list.m_lstGameObj[1];
        m_missSign = list.m_lstGameObj[2];
        m_itemCtrl.SetQualityEffect(list.m_lstGameObj[3]);
        m_itemCtrl.SetItemTitle(list.m_lstGameObj[3]);
    }

    public override void Awake()
    {
        SetAttributes();
    }

    public override void Dispose()
    {
        m_itemCtrl = null;
        
        m_drawSign = null;
        m_missSign = null;
    }
}
