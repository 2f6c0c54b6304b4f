/*
 * Hosts two TipPetEquip panels to compare two pet equipment items. InitCompare plays the open
 * tween, binds both panels from the first two AttributeList objects, and wires the first button to
 * close this dialog. It then fills the left panel as the equipped item and the right one with
 * compare arrows and the action button.
 */
using Shark;
using UnityEngine;

public class TipPetEquipCompare: ComponentBase
{
    private TipPetEquip m_MyEquip_Left;
    private TipPetEquip m_MyEquip_Right;
    private UIWidget m_AnchorWidget;
    private AttributeList m_attrlist;

    public override void Dispose()
    {
        m_MyEquip_Left = null;
        m_MyEquip_Right = null;
        m_AnchorWidget = null;
        m_attrlist = null;
    }

    //缩放效果
    private void ScaleEffect()
    {
        // Plays the same grow tween as the single tip, without the pivot change or child shift.
        if (m_AnchorWidget != null)
        {
            TweenScale twScale = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if (twScale == null)
            {
                twScale = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            twScale.from = Vector3.zero;
            twScale.to = new Vector3(1f, 1f, 1f);
            twScale.style = UITweener.Style.Once;
            twScale.duration = 0.25f;
            twScale.delay = 0f;
            twScale.ignoreTimeScale = true;
            twScale.animationCurve = new AnimationCurve(new Keyframe(0, 0.001708984f, 2.513753f, 2.513753f),
                new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f),
                new Keyframe(1, 1, 0.09053117f, 0.09053117f));
        }
    }

    //初始化装备对比
    public void InitCompare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vLeft, GC_DispatchEventList.GC_SearchFriend_Ret.SMDShenShouItem vRight, int nUnitId)
    {
        ScaleEffect();
        m_attrlist = rootTransform.GetComponent<AttributeList>();
        m_MyEquip_Left = CheckAndAddComp<TipPetEquip>(m_attrlist.m_lstGameObj[0]);
        m_MyEquip_Right = CheckAndAddComp<TipPetEquip>(m_attrlist.m_lstGameObj[1]);
        UIEventListener.Get(m_attrlist.m_lstUIButton[0].gameObject).onClick = CloseUIBtnOnClick;
        // Both panels receive the same pair, and the flag alone picks which item each shows, so
        // swapping the arguments swaps the sides.
        m_MyEquip_Left.Init_Compare(vLeft, vRight, false, nUnitId);
        m_MyEquip_Right.Init_Compare(vLeft, vRight, true, nUnitId);
    }

    public void CloseUIBtnOnClick(GameObject go)
    {
        UIManager.CloseUI(UIInfo.TipPetDlgCompare);
    }
}
