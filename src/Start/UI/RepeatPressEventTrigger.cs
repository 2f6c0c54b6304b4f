using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// While its button is held, calls onPress every interval seconds. The button's press and release
/// are forwarded to OnPointerDown and OnPointerUp, and onRelease is called on the release; leaving
/// the button stops the repeat too.
/// </summary>
public class RepeatPressEventTrigger : MonoBehaviour
{
    public float interval = 0.1f;
    public UnityEvent onPress = new UnityEvent();
    public UnityEvent onRelease = new UnityEvent();

    private bool m_bPointerDown = false;
    private float m_fLastInvokeTime = 0f;

    void Update()
    {
        if (m_bPointerDown && Time.time - m_fLastInvokeTime > interval)
        {
            m_fLastInvokeTime = Time.time;
            onPress.Invoke();
        }
    }

    public void OnPointerDown()
    {
        m_bPointerDown = true;
        m_fLastInvokeTime = Time.time;
    }

    public void OnPointerUp()
    {
        m_bPointerDown = false;
        onRelease.Invoke();
    }

    public void OnPointerExit()
    {
        m_bPointerDown = false;
    }
}
