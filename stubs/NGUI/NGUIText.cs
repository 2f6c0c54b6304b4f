// Replaces NGUI's NGUIText (written from its callers in src/): the text settings that a label
// hands over (UILabel.UpdateNGUIText), the inline codes of label text ([ff0000] colours, [-],
// [b] [i] [u] [s] [sub] [sup] [c], [url=...]) and the measuring of printed text. There is no
// font: a glyph is as wide as the font size for CJK and full-width characters and half as wide
// for the rest, a line is as high as the font size.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
    }

    public enum SymbolStyle
    {
        Normal = 1,
        Colored = 2,
    }

    internal static int fontSize = 16;
    internal static float spacingX;
    internal static float spacingY;
    internal static int maxLines;
    public static int rectWidth = 1000000;
    public static int regionWidth = 1000000;
    public static bool encoding;
    public static SymbolStyle symbolStyle = SymbolStyle.Normal;

    // One printed character: where it came from in the text and where it sits, measured from the
    // top-left corner of the text (x to the right, y downwards).
    internal struct Glyph
    {
        public int index;
        public int line;
        public float x;
        public float width;
    }

    internal static float GlyphWidth(char ch)
    {
        if (ch >= 0x2E80 || (ch >= 0x1100 && ch <= 0x11FF))
        {
            return fontSize;
        }
        return fontSize * 0.5f;
    }

    // Reads an inline code at `index`; on success moves `index` past it.
    internal static bool ParseSymbol(string text, ref int index)
    {
        int length = text.Length;
        if (index + 2 >= length || text[index] != '[')
        {
            return false;
        }
        if (text[index + 2] == ']')
        {
            char c = text[index + 1];
            if (c == '-' || c == 'b' || c == 'i' || c == 'u' || c == 's' || c == 'c')
            {
                index += 3;
                return true;
            }
            return false;
        }
        if (index + 3 < length && text[index + 3] == ']')
        {
            string sub = text.Substring(index + 1, 2);
            if (sub == "/b" || sub == "/i" || sub == "/u" || sub == "/s" || sub == "/c")
            {
                index += 4;
                return true;
            }
            if (IsHex(text[index + 1]) && IsHex(text[index + 2]))
            {
                index += 4;
                return true;
            }
            return false;
        }
        if (index + 4 < length && text[index + 4] == ']')
        {
            string sub = text.Substring(index + 1, 3);
            if (sub == "sub" || sub == "sup")
            {
                index += 5;
                return true;
            }
            return false;
        }
        if (index + 5 < length && text[index + 5] == ']')
        {
            string sub = text.Substring(index + 1, 4);
            if (sub == "/sub" || sub == "/sup" || sub == "/url")
            {
                index += 6;
                return true;
            }
            return false;
        }
        if (index + 5 < length && text.Substring(index + 1, 4) == "url=")
        {
            int close = text.IndexOf(']', index + 5);
            if (close != -1)
            {
                index = close + 1;
                return true;
            }
            return false;
        }
        if (index + 7 < length && text[index + 7] == ']')
        {
            if (IsHexRun(text, index + 1, 6))
            {
                index += 8;
                return true;
            }
            return false;
        }
        if (index + 9 < length && text[index + 9] == ']')
        {
            if (IsHexRun(text, index + 1, 8))
            {
                index += 10;
                return true;
            }
        }
        return false;
    }

    // The text with every inline code taken out.
    public static string StripSymbols(string text)
    {
        if (text == null)
        {
            return null;
        }
        StringBuilder sb = new StringBuilder(text.Length);
        int i = 0;
        while (i < text.Length)
        {
            if (text[i] == '[' && ParseSymbol(text, ref i))
            {
                continue;
            }
            sb.Append(text[i]);
            ++i;
        }
        return sb.ToString();
    }

    // Size of the text as printed with the current settings, wrapped at rectWidth.
    public static Vector2 CalculatePrintedSize(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return Vector2.zero;
        }
        int lines;
        float widest;
        Layout(text, out lines, out widest);
        float h = lines * fontSize + (lines - 1) * spacingY;
        return new Vector2(widest, h);
    }

    internal static List<Glyph> Layout(string text, out int lines, out float widest)
    {
        List<Glyph> glyphs = new List<Glyph>();
        lines = 1;
        widest = 0f;
        float x = 0f;
        int i = 0;
        int length = text != null ? text.Length : 0;
        while (i < length)
        {
            char ch = text[i];
            if (encoding && ch == '[' && ParseSymbol(text, ref i))
            {
                continue;
            }
            if (ch == '\n')
            {
                if (maxLines > 0 && lines >= maxLines)
                {
                    break;
                }
                ++lines;
                x = 0f;
                ++i;
                continue;
            }
            if (ch == '\r')
            {
                ++i;
                continue;
            }
            float w = GlyphWidth(ch);
            if (x > 0f && x + w > rectWidth)
            {
                if (maxLines > 0 && lines >= maxLines)
                {
                    break;
                }
                ++lines;
                x = 0f;
            }
            Glyph g = new Glyph();
            g.index = i;
            g.line = lines - 1;
            g.x = x;
            g.width = w;
            glyphs.Add(g);
            x += w;
            if (x > widest)
            {
                widest = x;
            }
            x += spacingX;
            ++i;
        }
        return glyphs;
    }

    private static bool IsHex(char ch)
    {
        return (ch >= '0' && ch <= '9') || (ch >= 'a' && ch <= 'f') || (ch >= 'A' && ch <= 'F');
    }

    private static bool IsHexRun(string text, int start, int count)
    {
        for (int i = start; i < start + count; ++i)
        {
            if (!IsHex(text[i]))
            {
                return false;
            }
        }
        return true;
    }
}
