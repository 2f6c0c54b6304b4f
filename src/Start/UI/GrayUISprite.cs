using UnityEngine;

/// <summary>
/// A sprite that can be shown grey (a locked or unavailable icon) and back in its own colour. The
/// UI shader draws a widget whose colour is black in greyscale.
/// </summary>
public class GrayUISprite : UISprite
{
    private bool m_bGray = false;
    private Color m_NormalColor = Color.white;

    public bool IsGray
    {
        get { return m_bGray; }
    }

    public void SetGray()
    {
        if (!m_bGray)
        {
            m_NormalColor = color;
            m_bGray = true;
        }
        color = new Color(0f, 0f, 0f, m_NormalColor.a);
    }

    public void ClearGray()
    {
        if (m_bGray)
        {
            m_bGray = false;
            color = m_NormalColor;
        }
    }

    public void SetNormal()
    {
        ClearGray();
    }
}
