/*
 * Shows two TipXingZhangEquip panels side by side to compare two items. Only the right panel may
 * show buttons, and this class plays the shared pop-in on the anchor widget, since Init_Compare
 * plays none itself. The close button closes UI 460.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;

public class TipXingZhangEquipCompare : ComponentBase
{
    private TipXingZhangEquip m_MyEquip_Left;
    private TipXingZhangEquip m_MyEquip_Right;
    private UIWidget m_AnchorWidget = null;
    // 初始化
    public override void Awake()
    {
        InitInspector();
    }

    private void InitInspector()
    {
        AttributeList attr_list = GetAttrList();

        List<GameObject> game_list = attr_list.m_lstGameObj;
        List<UIButton> btn_list = attr_list.m_lstUIButton;

        // The indices follow the prefab's list order: the two panels, then the anchor widget. The
        // first button in the list is the close button.
        m_MyEquip_Left = CheckAndAddComp<TipXingZhangEquip>(game_list[0]);
        m_MyEquip_Right = CheckAndAddComp<TipXingZhangEquip>(game_list[1]);
        m_AnchorWidget = game_list[2].GetComponent<UIWidget>();
        btn_list[0].onClick.Add(new EventDelegate(this.CloseUIBtnOnClick));
    }


    // 缩放
    private void ScaleEffect()
    {
        // This is the same pop-in tween as the single tip, but without a pivot change or child
        // shifts.
        if (m_AnchorWidget != null)
        {

            TweenScale ts = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if (ts == null)
            {
                ts = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            ts.from = Vector3.zero;
            ts.to = new Vector3(1f, 1f, 1f);
            ts.style = UITweener.Style.Once;
            ts.duration = 0.25f;
            ts.delay = 0f;
            ts.ignoreTimeScale = true;
            ts.animationCurve = new AnimationCurve(new Keyframe[] { 
                new Keyframe(0, 0.001708984f, 2.513753f, 2.513753f), 
                new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f), 
                new Keyframe(1, 1, 0.09053117f, 0.09053117f)
            });
        }
    }
    public void InitCompare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit vLeft, GC_DispatchEventList.GC_SearchFriend_Ret.SMDXingZhangItemUnit vRight, bool bIsShowBtn = true)
    {
        ScaleEffect();
        // The left panel is never given buttons. The right panel receives the caller's flag and
        // the compare marker.
        m_MyEquip_Left.Init_Compare(vLeft, false);
        m_MyEquip_Right.Init_Compare(vRight, bIsShowBtn, true);
    }


    public void CloseUIBtnOnClick()
    {
        UIManager.CloseUI(460);
    }
}
