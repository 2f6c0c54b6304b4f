using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The state of taps on the game world that ProcessHandleHelper turns into selections: the press
/// of each finger (the mouse under key 0), the radius within which a release still counts as a
/// tap, and the order in which raycast hits are tried.
/// </summary>
public class ProcessInput : MonoBehaviour
{
    /// <summary>
    /// One finger's press: whether it counts (it began off the UI) and where it began.
    /// </summary>
    public class ClientInput
    {
        public bool Pressed = false;
        public Vector3 Pos = Vector3.zero;
    }

    private static ProcessInput m_Instance = null;

    public static ProcessInput Instance()
    {
        return m_Instance;
    }

    // the presses by fingerId
    public Dictionary<int, ClientInput> currentTouch = new Dictionary<int, ClientInput>();

    // a release within this many pixels of its press is a tap
    public float drag = 10f;

    // nearest hit first
    public RaycastHitCompare m_RaycastHitCompare = new RaycastHitCompare();

    void Awake()
    {
        m_Instance = this;
    }

    void OnDestroy()
    {
        if (m_Instance == this)
        {
            m_Instance = null;
        }
    }

    /// <summary>
    /// Forgets every press, so no release that follows selects anything.
    /// </summary>
    public void ReleaseTouch()
    {
        currentTouch.Clear();
    }
}
