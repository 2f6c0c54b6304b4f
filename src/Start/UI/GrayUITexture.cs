using UnityEngine;

/// <summary>
/// A texture that can be shown grey (a locked or unavailable picture) and back in its own colour.
/// The UI shader draws a widget whose colour is black in greyscale.
/// </summary>
public class GrayUITexture : UITexture
{
    private bool m_bGray = false;
    private Color m_NormalColor = Color.white;

    public void SetGray()
    {
        if (!m_bGray)
        {
            m_NormalColor = color;
            m_bGray = true;
        }
        color = new Color(0f, 0f, 0f, m_NormalColor.a);
    }

    public void ClearGary()
    {
        if (m_bGray)
        {
            m_bGray = false;
            color = m_NormalColor;
        }
    }
}
