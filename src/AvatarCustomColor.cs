/*
 * Keeps three sliders for hue, saturation and brightness in step with an avatar part's dye colour,
 * and turns slider moves into a new part colour. Init and OnColorChange push an int colour into
 * the sliders and labels without raising their change events. The slider handlers are registered
 * after a one-frame delay; each updates its cached component and calls SetPartColor. SetPartColor
 * rebuilds the colour from all three cached values and sends it, with the part's custom colour
 * cost, to FittingDyeLogic. Init must run before any slider moves, because SetPartColor uses the
 * dye logic that Init stores.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 自定义颜色滑动条
/// </summary>
public class AvatarCustomColor : ComponentBase
{
    private UISlider m_HProgress;
    private UISlider m_LProgress;
    private UISlider m_SProgress;
    private UILabel m_LLabel;
    private UILabel m_SLabel;
    private UISprite m_SSprite;

    private FittingDyeLogic m_FittingDyeLogic;
    private AvatarPartUnit m_AvatarPartUnit;
    /// <summary>
    /// Cached HSV components of the current colour. SetPartColor always combines all three, so each
    /// slider handler updates only its own component.
    /// </summary>
    private float m_fH;
    private float m_fS;
    private float m_fL;

    public override void Awake()
    {
        InitAttr();
        // Start is called directly here, so the delayed registration coroutine begins as soon as
        // the component wakes.
        Start();
    }

    public override void Dispose()
    {
        m_HProgress = null;
        m_LProgress = null;
        m_SProgress = null;
        m_LLabel = null;
        m_SLabel = null;
        m_SSprite = null;
    }

    private void InitAttr()
    {
        m_HProgress = rootTransform.Find("hProgressbar").GetComponent<UISlider>();
        m_LProgress = rootTransform.Find("lProgressbar").GetComponent<UISlider>();
        m_SProgress = rootTransform.Find("sProgressbar").GetComponent<UISlider>();
        m_LLabel = rootTransform.Find("lProgressbar/Rate").GetComponent<UILabel>();
        m_SLabel = rootTransform.Find("sProgressbar/Rate").GetComponent<UILabel>();
        m_SSprite = rootTransform.Find("sProgressbar").GetComponent<UISprite>();
    }

    private void Start()
    {
        AddAndProcessCoroutine(RegisterProgressBar());
    }

    private IEnumerator RegisterProgressBar()
    {
        //1、延迟注册事件，否则事件会在首次OnInit时被调用，导致颜色设置出错，默认为红色
        yield return null;
        EventDelegate.Add(m_HProgress.onChange, OnHValueChange);
        EventDelegate.Add(m_LProgress.onChange, OnLValueChange);
        EventDelegate.Add(m_SProgress.onChange, OnSValueChange);
    }

    public void Init(FittingDyeLogic vFittingDyeLogic, AvatarPartUnit vUnit)
    {
        m_FittingDyeLogic = vFittingDyeLogic;
        m_AvatarPartUnit = vUnit;
        //1、设置颜色
        OnColorChange(vUnit.Color);
        // OnColorChange only moves the sliders, so the same colour is converted again here to fill
        // the cached fields that SetPartColor reads. Without this, the first move of one slider
        // would be combined with stale values for the other two.
        Color color = FittingTool.ConvetIntToColor(vUnit.Color);
        Color.RGBToHSV(color, out m_fH, out m_fS, out m_fL);
        SetLLabelValue(m_fL);
        SetSLabelValue(m_fS);
        SetSColor(m_fH);
    }

    public void OnColorChange(int nColor)
    {
        float H, S, L;
        Color.RGBToHSV(FittingTool.ConvetIntToColor(nColor), out H, out S, out L);
        // The false argument keeps the slider from raising onChange, so showing a colour does not
        // write it back to the part.
        m_HProgress.Set(H, false);
        m_SProgress.Set(S, false);
        m_LProgress.Set(L, false);
        SetLLabelValue(L);
        SetSLabelValue(S);
        SetSColor(H);
    }

    /// <summary>
    /// 改变色相 会相应的改变饱和度的色值
    /// </summary>
    public void OnHValueChange()
    {
        m_fH = m_HProgress.value;
        // Hue is held below 1, so a slider at its right end stores 0.999.
        if (m_fH >= 1f)
        {
            m_fH = 0.999f;
        }
        SetSColor(m_fH);
        SetPartColor();
    }

    /// <summary>
    /// 明度
    /// </summary>
    public void OnLValueChange()
    {
        m_fL = m_LProgress.value;
        SetLLabelValue(m_fL);
        SetPartColor();
    }

    /// <summary>
    /// 饱和度
    /// </summary>
    public void OnSValueChange()
    {
        m_fS = m_SProgress.value;
        SetSLabelValue(m_fS);
        SetPartColor();
    }

    private void SetLLabelValue(float value)
    {
        // Truncates to a whole percent: 0.456 shows as 45%.
        m_LLabel.text = (int)(value * 100) + "%";
    }

    private void SetSLabelValue(float value)
    {
        m_SLabel.text = (int)(value * 100) + "%";
    }

    private void SetSColor(float value)
    {
        // Paints the saturation bar with the pure hue at full saturation and brightness, with red
        // kept at 0.02 or more. For example, hue 0.5 gives (0, 1, 1), which becomes (0.02, 1, 1).
        Color color = Color.HSVToRGB(value, 1, 1);
        color.r = Mathf.Max(0.02f, color.r);

        m_SSprite.color = color;
        // The button's normal, hover and pressed colours all get the new tint, so its state
        // changes do not switch the bar to other colours.
        UIButtonColor ubColor = m_SSprite.gameObject.GetComponent<UIButton>();
        ubColor.defaultColor = m_SSprite.color;    //（UIButtonColor）
        ubColor.hover = m_SSprite.color;
        ubColor.pressed = m_SSprite.color;
    }

    private void SetPartColor()
    {
        // Builds the colour from the cached hue, saturation and brightness and converts it to the
        // int form FittingDyeLogic takes. For example, (0, 1, 1) gives pure red.
        int color = FittingTool.ConvertColorToInt(Color.HSVToRGB(m_fH, m_fS, m_fL));

        m_FittingDyeLogic.SetPartColor(color);
        if (m_AvatarPartUnit != null)
        {
            // If a part row is found, the unit is marked as using that part's custom colour id and
            // the cost is updated from it. With no row, only the colour itself is sent.
            Shark.Tab_PlayerSkinPart Part = Shark.DataInstance<Shark.Tab_PlayerSkinPart>.Instance.GetDataById(m_AvatarPartUnit.PartId);
            if (Part != null)
            {
                m_AvatarPartUnit.ColorId = Part.CustomColorID;
                m_AvatarPartUnit.ColorOpt = EColorOptType.ColorChanged;
                m_FittingDyeLogic.SetPartCost(Part.CustomColorID);
            }
        }
    }
}
