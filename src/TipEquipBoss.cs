/*
 * Fills two TipEquip panels with a pair of items and pops their shared container in with a scale
 * tween. Awake must run first so that the container widget is found. If the widget is missing,
 * ScaleEffect skips the animation and only the panels are filled.
 */
using Games.Item;
using UnityEngine;

public class TipEquipBoss : ComponentBase
{
	public TipEquip m_MyEquip;
	public TipEquip m_BossEquip;

    public UIWidget m_AnchorWidget;

    //==================================================================================
    //   Awake
    //==================================================================================
    public override void Awake()
    {
        // The root must have a child named Container, because Find returns null otherwise and the
        // GetComponent call then throws.
        m_AnchorWidget = this.rootTransform.Find("Container").GetComponent<UIWidget>();
    }

    //==================================================================================
    //   TweenScale效果初始化
    //==================================================================================
    private void ScaleEffect()
    {
        if (m_AnchorWidget != null)
        {
            TweenScale scale = m_AnchorWidget.gameObject.GetComponent<TweenScale>();
            // Reusing an existing TweenScale keeps repeated InitCompare calls from adding more
            // components, while its settings are overwritten each time.
            if (scale == null)
            {
                scale = m_AnchorWidget.gameObject.AddComponent<TweenScale>();
            }
            scale.from = Vector3.zero;
            scale.to = new Vector3(1, 1, 1);
            scale.style = UITweener.Style.Once;
            scale.duration = 0.25f;
            scale.delay = 0f;
            // The pop-in still plays while the game's time scale is zero.
            scale.ignoreTimeScale = true;

            // The curve rises fast. A quarter of the way through the 0.25 s duration (0.0625 s),
            // the container is at about 0.65 scale, and it reaches 1 at the end.
            scale.animationCurve = new AnimationCurve(new Keyframe(0f, 0.001708984f, 2.513753f, 2.513753f),
                                                      new Keyframe(0.25f, 0.65f, 2.32096f, 1.031073f),
                                                      new Keyframe(1f, 1f, 0.09053117f, 0.09053117f));
        }
    }


	public void InitCompare(CItem vMyEquip, CItem vBossEquip)
	{
        //加上tweenScale效果
        ScaleEffect();
		m_MyEquip.Init_ShiLianBoss(vMyEquip);
		m_BossEquip.Init_ShiLianBoss(vBossEquip);
	}

    public void CloseUIBtnOnClick()
    {
        UIManager.CloseUI(294);
    }
};
