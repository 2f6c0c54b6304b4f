/*
 * Attaches an NGUI UIViewport to the root and points its corners at m_TopLeft and m_BottomRight.
 * The source camera is the main UI camera, so a camera view follows the screen rectangle between
 * those two objects. Awake runs the setup only when both corners are assigned.
 */
using UnityEngine;
using ixlavo;

public class CameraFakeObjct : ComponentBase
{
    /// <summary>
    /// Viewport top left corner.
    /// </summary>

    public GameObject m_TopLeft;

    /// <summary>
    /// Viewport bottom right corner.
    /// </summary>

    public GameObject m_BottomRight;

    public override void Awake()
    {
        Start();
    }

    void Start()
    {
        if (m_TopLeft != null && m_BottomRight != null)
        {
            Init();
        }
    }

    public void Init()
    {
        // The component is added only when absent, so repeated Init calls reuse a single viewport.
        if (null == rootObj.GetComponent<UIViewport>())
        {
            rootObj.AddComponent<UIViewport>();
        }

        UIViewport viewport = rootObj.GetComponent<UIViewport>();

        if (viewport && m_TopLeft && m_BottomRight)
        {
            viewport.topLeft = m_TopLeft.transform;
            viewport.bottomRight = m_BottomRight.transform;

            if (UICamera.mainCamera)
            {
                // With no main UI camera, sourceCamera is left unset while the corners are still
                // applied.
                viewport.sourceCamera = UICamera.mainCamera;
            }
        }
    }
}
