/*
 * Shows two item tips side by side for comparison. InitCompare plays the opening scale tween on
 * the shared anchor and sets up each child tip from the item unit given for that side. The close
 * button closes the whole comparison UI.
 */
using Shark;
using UnityEngine;

/// <summary>
/// 简易界元物品对比界面。
/// </summary>
public class TipJieYuanEquipCompare : ComponentBase
{
    private TipJieYuanEquip m_MyEquip_Left;
    private TipJieYuanEquip m_MyEquip_Right;

    private UIWidget m_AnchorWidget;

    public override void Awake()
    {
        InitInspector();
    }

    private void InitInspector()
    {
        AttributeList attrList = GetAttrList();

        var gameObjects = attrList.m_lstGameObj;
        var buttons = attrList.m_lstUIButton;

        // The two child tips are positioned by this prefab, since Init_Compare does not move their
        // roots.
        m_MyEquip_Left = CheckAndAddComp<TipJieYuanEquip>(gameObjects[0]);
        m_MyEquip_Right = CheckAndAddComp<TipJieYuanEquip>(gameObjects[1]);
        m_AnchorWidget = gameObjects[2].GetComponent<UIWidget>();

        buttons[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
    }

    void ScaleEffect()
    {
        if (m_AnchorWidget != null)
        {
            TweenScale scale = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            if (scale == null)
            {
                scale = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            scale.from = Vector3.zero;
            scale.to = new Vector3(1, 1, 1);
            scale.style = UITweener.Style.Once;
            scale.duration = 0.25f;
            scale.delay = 0;
            scale.ignoreTimeScale = true;
            scale.animationCurve = new AnimationCurve(new Keyframe[]
            {
                new Keyframe(0f, 0.001708984f, 2.513753f, 2.513753f),
                new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f),
                new Keyframe(1f, 1f, 0.09053117f, 0.09053117f)
            });
        }
    }

    /// <summary>
    /// The left tip is never in comparison mode and shows the strength suffix but no buttons. The
    /// right tip is in comparison mode, so it has no strength suffix but may show buttons.
    /// </summary>
    public void InitCompare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vLeft, GC_DispatchEventList.GC_SearchFriend_Ret.SMDJieYuanItemUnit vRight, bool bIsShowBtn = true)
    {
        ScaleEffect();
        m_MyEquip_Left.Init_Compare(vLeft, false);
        m_MyEquip_Right.Init_Compare(vRight, bIsShowBtn, true);
    }

    public void CloseUIBtnOnClick()
    {
        UIManager.CloseUI(UIInfo.TipJieYuanEquipCompare);
    }

}
