/*
 * Shows two BenYuan equipment tips side by side, popping their anchor in with a scale tween. Awake
 * wires the left and right panels, the anchor and the close button. InitCompare then plays the
 * tween and fills both panels, passing the button flag only to the right one.
 */
using Games.Item;
using Shark;
using UnityEngine;

public class TipBenYuanEquipCompare : ComponentBase
{
	private TipBenYuanEquip m_MyEquip_Left;

	private TipBenYuanEquip m_MyEquip_Right;

	private UIWidget m_AnchorWidget;

	public override void Awake()
	{
		InitInspector();
	}

	private void InitInspector()
	{
		AttributeList attrList = GetAttrList();
		m_MyEquip_Left = this.CheckAndAddComp<TipBenYuanEquip>(attrList.m_lstGameObj[0]);
		m_MyEquip_Right = this.CheckAndAddComp<TipBenYuanEquip>(attrList.m_lstGameObj[1]);
		m_AnchorWidget = attrList.m_lstGameObj[2].GetComponent<UIWidget>();
		// Button 0 closes UI 369 through CloseUIBtnOnClick.
		attrList.m_lstUIButton[0].onClick.Add(new EventDelegate(CloseUIBtnOnClick));
	}

	private void ScaleEffect()
	{
		// Reuses an existing TweenScale or adds one, then scales from zero to full size over 0.25
		// s on unscaled time, eased by a custom curve.
		if (m_AnchorWidget != null)
		{
			TweenScale tweenScale = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
			if (tweenScale == null)
			{
				tweenScale = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
			}
			tweenScale.from = Vector3.zero;
			tweenScale.to = new Vector3(1f, 1f, 1f);
			tweenScale.style = UITweener.Style.Once;
			tweenScale.duration = 0.25f;
			tweenScale.delay = 0f;
			tweenScale.ignoreTimeScale = true;
			tweenScale.animationCurve = new AnimationCurve(new Keyframe(0f, 0.001708984f, 2.513753f, 2.513753f), new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f), new Keyframe(1f, 1f, 0.09053117f, 0.09053117f));
		}
	}

	public void InitCompare(GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit vLeft, GC_DispatchEventList.GC_SearchFriend_Ret.SMDBenYuanItemUnit vRight, bool bIsShowBtn = true)
	{
		ScaleEffect();
		m_MyEquip_Left.Init_Compare(vLeft, false, false);
		m_MyEquip_Right.Init_Compare(vRight, bIsShowBtn, true);
	}

	public void CloseUIBtnOnClick()
	{
		UIManager.CloseUI(369);
	}
}
