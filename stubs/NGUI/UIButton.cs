// Replaces NGUI's UIButtonColor, UIButton and UIButtonScale (written from their callers in src/).
// The engine's input sends OnPress(true), OnPress(false) and OnClick() to the clicked object: the
// button tints its widget while pressed, shows its normal/pressed/disabled sprite, and on a click
// runs its onClick delegates unless it is disabled or the click follows the last one too soon.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
    public Color hover = Color.white;
    public Color pressed = new Color(0.75f, 0.75f, 0.75f, 1f);
    [SerializeField] protected Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    [SerializeField] private Color mDefaultColor = Color.white;
    [SerializeField] private bool mHasDefault;

    public Color defaultColor
    {
        get
        {
            TakeDefaultColor();
            return mDefaultColor;
        }
        set
        {
            mDefaultColor = value;
            mHasDefault = true;
        }
    }

    // The widget's colour when the button is first used is its colour at rest.
    private void TakeDefaultColor()
    {
        if (mHasDefault)
        {
            return;
        }
        UIWidget w = NGUITools.Find<UIWidget>(gameObject);
        if (w != null)
        {
            mDefaultColor = w.color;
        }
        mHasDefault = true;
    }

    protected void Tint(Color c)
    {
        UIWidget w = NGUITools.Find<UIWidget>(gameObject);
        if (w != null)
        {
            w.color = c;
        }
    }

    protected virtual void OnPress(bool isPressed)
    {
        if (!enabled)
        {
            return;
        }
        TakeDefaultColor();
        Tint(isPressed ? pressed : mDefaultColor);
    }
}

public class UIButton : UIButtonColor
{
    // Time (real seconds) of the last click that got through; shared by all buttons. A click
    // less than ClickInterval after it is ignored. Callers reset it to let the next click through.
    public static float m_fLastClickTime;
    private const float ClickInterval = 0.2f;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    [SerializeField] private bool mIsEnabled = true;
    [SerializeField] private string mNormalSprite = "";
    [SerializeField] private bool mHasNormal;
    public string hoverSprite = "";
    public string pressedSprite = "";
    public string disabledSprite = "";

    public bool isEnabled
    {
        get { return enabled && mIsEnabled; }
        set
        {
            TakeNormalSprite();
            mIsEnabled = value;
            if (value)
            {
                Tint(defaultColor);
                ShowSprite(mNormalSprite);
            }
            else
            {
                Tint(disabledColor);
                ShowSprite(string.IsNullOrEmpty(disabledSprite) ? mNormalSprite : disabledSprite);
            }
        }
    }

    // Whether the button takes input at all (a disabled button's collider is off, so nothing on
    // its object is clicked).
    internal bool acceptsInput
    {
        get { return mIsEnabled; }
    }

    public string normalSprite
    {
        get
        {
            TakeNormalSprite();
            return mNormalSprite;
        }
        set
        {
            mNormalSprite = value;
            mHasNormal = true;
            if (mIsEnabled)
            {
                ShowSprite(value);
            }
        }
    }

    // The sprite shown when the button is first used is its normal sprite.
    private void TakeNormalSprite()
    {
        if (mHasNormal)
        {
            return;
        }
        UISprite sp = NGUITools.Find<UISprite>(gameObject);
        if (sp != null)
        {
            mNormalSprite = sp.spriteName;
        }
        mHasNormal = true;
    }

    private void ShowSprite(string spriteName)
    {
        UISprite sp = NGUITools.Find<UISprite>(gameObject);
        if (sp != null && !string.IsNullOrEmpty(spriteName))
        {
            sp.spriteName = spriteName;
        }
    }

    protected override void OnPress(bool isPressed)
    {
        if (!isEnabled)
        {
            return;
        }
        UICamera.Touched(gameObject);
        base.OnPress(isPressed);
        TakeNormalSprite();
        ShowSprite(isPressed && !string.IsNullOrEmpty(pressedSprite) ? pressedSprite : mNormalSprite);
    }

    protected virtual void OnClick()
    {
        if (!isEnabled)
        {
            return;
        }
        float now = Time.realtimeSinceStartup;
        if (m_fLastClickTime > 0f && now - m_fLastClickTime < ClickInterval)
        {
            return;
        }
        m_fLastClickTime = now;
        UICamera.Touched(gameObject);
        EventDelegate.Execute(onClick);
        UICamera.Clicked(gameObject);
    }
}

// Scales the object while it is pressed.
public class UIButtonScale : MonoBehaviour
{
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    [SerializeField] private float duration = 0.2f;

    [SerializeField] private Vector3 mScale;
    [SerializeField] private bool mHasScale;

    private void OnPress(bool isPressed)
    {
        if (!enabled)
        {
            return;
        }
        if (!mHasScale)
        {
            mScale = transform.localScale;
            mHasScale = true;
        }
        TweenScale.Begin(gameObject, duration, isPressed ? Vector3.Scale(mScale, pressed) : mScale).method = UITweener.Method.EaseInOut;
    }
}
