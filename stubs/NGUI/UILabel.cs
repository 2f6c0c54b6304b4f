// Replaces NGUI's UILabel (written from its callers in src/): a widget that keeps its text
// (inline colour codes and all), colour, font size, effect, gradient, spacing, alignment and
// overflow. A label that resizes to its text takes the size NGUIText measures.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : UIWidget
{
    /// <summary>
    /// NGUI's Effect also has Shadow at 1; this stub leaves it out, so only None, Outline and
    /// Outline8 exist.
    /// </summary>
    public enum Effect
    {
        None,
        Outline = 2,
        Outline8 = 3,
    }

    /// <summary>
    /// NGUI's Overflow also has ClampContent and ResizeFreely at 1 and 2; here only ShrinkContent
    /// and ResizeHeight exist.
    /// </summary>
    public enum Overflow
    {
        ShrinkContent,
        ResizeHeight = 3,
    }

    [SerializeField] private string mText = "";
    [SerializeField] private int mFontSize = 16;
    [SerializeField] private Overflow mOverflow = Overflow.ShrinkContent;
    [SerializeField] private int mMaxLineCount;
    [SerializeField] private float mFloatSpacingX;
    [SerializeField] private int mSpacingY;
    private UIFont mFont;

    public Effect effectStyle = Effect.None;
    public Color effectColor = Color.black;
    public Vector2 effectDistance = Vector2.one;
    public bool applyGradient;
    public Color gradientTop = Color.white;
    public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);
    public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
    [SerializeField] internal bool supportEncoding = true;

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? "";
            FitToText();
        }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set
        {
            mFontSize = Mathf.Clamp(value, 0, 256);
            FitToText();
        }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set
        {
            mOverflow = value;
            FitToText();
        }
    }

    public bool multiLine
    {
        get { return mMaxLineCount != 1; }
        set
        {
            mMaxLineCount = value ? 0 : 1;
            FitToText();
        }
    }

    public float floatSpacingX
    {
        get { return mFloatSpacingX; }
        set
        {
            mFloatSpacingX = value;
            FitToText();
        }
    }

    public int spacingY
    {
        get { return mSpacingY; }
        set
        {
            mSpacingY = value;
            FitToText();
        }
    }

    public UIFont bitmapFont
    {
        get { return mFont; }
        // This stub only stores the font; NGUI's setter also marks the label changed so that it is
        // rebuilt.
        set { mFont = value; }
    }

    public void SetLabel(string value)
    {
        text = value;
    }

    // Hands this label's settings to NGUIText, for measuring with NGUIText.CalculatePrintedSize.
    public void UpdateNGUIText()
    {
        // This stub sets only these six fields; NGUI's UpdateNGUIText also passes the font,
        // alignment, gradient and style settings.
        NGUIText.fontSize = mFontSize;
        NGUIText.spacingX = mFloatSpacingX;
        NGUIText.spacingY = mSpacingY;
        NGUIText.maxLines = mMaxLineCount;
        NGUIText.rectWidth = mWidth;
        NGUIText.encoding = supportEncoding;
    }

    // The [url=...] value of the link printed under a world position, or null.
    public string GetUrlAtPosition(Vector3 worldPos)
    {
        int index = GetCharacterIndexAtPosition(worldPos);
        if (index < 0)
        {
            return null;
        }
        int open = mText.LastIndexOf("[url=", index, System.StringComparison.Ordinal);
        if (open < 0)
        {
            return null;
        }
        int closeTag = mText.IndexOf("[/url]", open, System.StringComparison.Ordinal);
        if (closeTag != -1 && closeTag < index)
        {
            return null;
        }
        int end = mText.IndexOf(']', open);
        if (end < 0 || end >= index)
        {
            return null;
        }
        return mText.Substring(open + 5, end - open - 5);
    }

    // Index in `text` of the printed character under a world position, or -1.
    private int GetCharacterIndexAtPosition(Vector3 worldPos)
    {
        if (string.IsNullOrEmpty(mText))
        {
            return -1;
        }
        Vector3 local = transform.InverseTransformPoint(worldPos);
        Vector2 o = pivotOffset;
        float fromLeft = local.x + o.x * mWidth;
        float fromTop = (1f - o.y) * mHeight - local.y;
        UpdateNGUIText();
        int lines;
        float widest;
        List<NGUIText.Glyph> glyphs = NGUIText.Layout(mText, out lines, out widest);
        float lineHeight = mFontSize + mSpacingY;
        int line = lineHeight > 0f ? Mathf.FloorToInt(fromTop / lineHeight) : 0;
        if (line < 0 || line >= lines)
        {
            return -1;
        }
        for (int i = 0; i < glyphs.Count; ++i)
        {
            NGUIText.Glyph g = glyphs[i];
            if (g.line != line)
            {
                continue;
            }
            float x = g.x + LineShift(glyphs, g.line);
            if (fromLeft >= x && fromLeft < x + g.width + mFloatSpacingX)
            {
                return g.index;
            }
        }
        return -1;
    }

    // How far a line moves right for centred or right alignment.
    private float LineShift(List<NGUIText.Glyph> glyphs, int line)
    {
        NGUIText.Alignment a = alignment;
        if (a == NGUIText.Alignment.Automatic)
        {
            a = AlignmentFromPivot();
        }
        if (a != NGUIText.Alignment.Center && a != NGUIText.Alignment.Right)
        {
            return 0f;
        }
        float lineWidth = 0f;
        for (int i = 0; i < glyphs.Count; ++i)
        {
            if (glyphs[i].line == line)
            {
                lineWidth = glyphs[i].x + glyphs[i].width;
            }
        }
        float room = mWidth - lineWidth;
        return a == NGUIText.Alignment.Center ? room * 0.5f : room;
    }

    private NGUIText.Alignment AlignmentFromPivot()
    {
        float x = pivotOffset.x;
        if (x < 0.25f)
        {
            return NGUIText.Alignment.Left;
        }
        if (x > 0.75f)
        {
            return NGUIText.Alignment.Right;
        }
        return NGUIText.Alignment.Center;
    }

    // Labels that resize their height with their text take the printed height.
    private void FitToText()
    {
        if (mOverflow != Overflow.ResizeHeight)
        {
            return;
        }
        UpdateNGUIText();
        Vector2 size = NGUIText.CalculatePrintedSize(mText);
        mHeight = Mathf.Max(Mathf.CeilToInt(size.y), Mathf.Max(mFontSize, minHeight));
    }
}
