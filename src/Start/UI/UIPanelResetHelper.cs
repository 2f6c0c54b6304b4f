using UnityEngine;

/// <summary>
/// Remembers where a scrolled panel started and puts it back there.
/// </summary>
public class UIPanelResetHelper
{
    private UIPanel m_Panel;
    private Vector3 m_StartPos;
    private Vector2 m_StartClipOffset;

    public UIPanelResetHelper(UIPanel panel)
    {
        m_Panel = panel;
        m_StartPos = panel.transform.localPosition;
        m_StartClipOffset = panel.clipOffset;
    }

    /// <summary>
    /// A spring still moving the panel is stopped first, so it does not carry it off again.
    /// </summary>
    public void ResetScroll()
    {
        SpringPanel spring = m_Panel.GetComponent<SpringPanel>();
        if (spring != null)
        {
            spring.enabled = false;
        }
        m_Panel.transform.localPosition = m_StartPos;
        m_Panel.clipOffset = m_StartClipOffset;
    }
}
