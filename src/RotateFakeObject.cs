/*
 * Lets the player spin a model that a separate camera renders into a UI texture, or spins it on
 * its own. In manual mode each frame runs three steps in order. StartRotate looks for a touch on
 * the on-screen texture that, mapped back through the model camera, also lands on this object's
 * collider. UpdateRotate turns the model about the world vertical axis by the tracked finger's
 * horizontal movement. StopRotate ends tracking when that finger lifts or no touches remain.
 * SetAutoRotate switches to a constant spin, and SetPlayerCtrlRotate switches back.
 */
using UnityEngine;

public class RotateFakeObject : ComponentBase
{
    /// <summary>
    /// Degrees of rotation per pixel of horizontal finger movement.
    /// </summary>
    public float m_SpeedPercent      = 0.9f;

    /// <summary>
    /// Auto-spin speed in degrees per second; at 60 fps, 50 turns about 0.83 degrees per frame.
    /// </summary>
    public float m_AutoRotateSpeed   = 50.0f;

    private Vector3 m_OldPos          = Vector3.zero;
    private Vector3 m_CurPos          = Vector3.zero;

    private float m_Speed = 1.0f;

    public Camera m_FakeObjectCamera;

    private Camera m_UICamera;

    private bool    m_IsBeginRotate;
    private bool    m_IsAutoRotate;
    private int     m_TouchedFingerId;

    private Collider m_Collider;

    public override void Awake()
    {
        m_SpeedPercent = 0.9f;
        m_AutoRotateSpeed = 50.0f;
        m_IsBeginRotate = false;
        m_IsAutoRotate = false;
        m_Speed = 1.0f;
        m_TouchedFingerId = 0;

        m_UICamera = UICamera.mainCamera;

        // The model camera is taken from the active scene's FakeObjRoot, replacing any inspector
        // value.
        m_FakeObjectCamera = GameManager.gameManager.ActiveScene.FakeObjRoot.GetComponent<Camera>();

        m_Collider = rootObj.GetComponent<Collider>();

        // The collider starts disabled and is turned on once a touch is seen, so the mapping
        // raycast in StartRotate can hit it.
        if(m_Collider != null)
        {
            m_Collider.enabled = false;
        }
    }

    public override void Dispose()
    {
        m_UICamera = null;
        m_FakeObjectCamera = null;
        m_Collider = null;
    }


    public override void Update()
    {
        if(!m_IsAutoRotate)
        {
            StartRotate();
            UpdateRotate();
            StopRotate();
        }
        else
        {
            AutoRotate();
        }
    }

    public void SetAutoRotate()
    {
        m_IsAutoRotate = true;
    }

    public void SetPlayerCtrlRotate()
    {
        m_IsAutoRotate = false;
    }

    private void StartRotate()
    {        
        for (int i = 0; i < Input.touchCount; i++)
        {
            // Once a finger is tracked, other touches are skipped.
            if (m_IsBeginRotate)
            {
                continue;
            }

            if(m_Collider != null)
            {
                m_Collider.enabled = true;
            }

            if (m_UICamera == null)
            {
                m_UICamera = UICamera.mainCamera;
            }

            Touch t = Input.GetTouch(i);

            RaycastHit[] hits = Physics.RaycastAll(m_UICamera.ScreenPointToRay((Vector3)t.position));

            RaycastHit hit = new RaycastHit();
            int maxDepth = 0;
            UITexture curTex = null;
            int UITextDepth = 0;

            // Among visible hits on layer 5, maxDepth keeps the deepest widget and curTex the
            // deepest UITexture. A hit on layer 19 or 20 discards the texture and ends the scan.
            for (int j = 0; j < hits.Length; j++)
            {
                GameObject obj = hits[j].collider.gameObject;
                if (obj.layer == 5)
                {
                    if (UITool.IsHitVisibal(hits[j].point, obj) == false)
                    {
                        continue;
                    }
                    int nDepth = NGUITools.CalculateRaycastDepth(obj);
                    if (maxDepth < nDepth)
                    {
                        maxDepth = nDepth;
                    }
                    UITexture tex = hits[j].collider.gameObject.GetComponent<UITexture>();
                    if (tex != null && UITextDepth < nDepth)
                    {
                        UITextDepth = nDepth;
                        curTex = tex;
                        hit = hits[j];
                    }
                }
                else if (obj.layer == 20 || obj.layer == 19)
                {
                    curTex = null;
                    break;
                }
            }

            // Each failed check returns for the whole frame: no texture, a texture not showing
            // this camera's target, or another widget drawn above it. For example, a texture at
            // depth 5 under a sprite at depth 8 gives maxDepth 8 > 5, so no rotation starts.
            if (curTex == null)
            {
                return;
            }

            if ((curTex.mainTexture as RenderTexture) != m_FakeObjectCamera.targetTexture)
            {
                return;
            }

            if (UITextDepth < maxDepth)
            {
                return;
            }

            Transform cTransform = m_FakeObjectCamera.transform;

            float temPY = 0;
            float temPX = 0;
            float temH = 0;
            float temW = 0;
            float temRh = 1;
            float temRw = 1;
            Vector3 temScreen = Vector3.zero;
            Vector3 temDirPos = Vector3.zero;
            // temRh and temRw express the hit's offset from the collider's origin as a fraction of
            // half the texture size. For example, on a 200-high texture a hit 50 units up gives
            // 0.5.
            temH = curTex.height / 2;
            temW = curTex.width / 2;
            Vector2 temLocalPos = hit.collider.transform.InverseTransformPoint(hit.point);
            temRh = temLocalPos.y / temH;
            temRw = temLocalPos.x / temW;
            // This is the half height of the near plane. Multiplying by aspect gives temPX, the
            // half width of the near plane.
            temPY = m_FakeObjectCamera.nearClipPlane * Mathf.Tan(m_FakeObjectCamera.fieldOfView / 2.0f * Mathf.Deg2Rad);
            temPX = temPY * m_FakeObjectCamera.aspect;
            // The fractions are scaled onto the camera's near plane, giving the point there that
            // matches the touch. A ray from the camera through it must hit this object's collider
            // for tracking to begin.
            temDirPos = cTransform.position + cTransform.forward * m_FakeObjectCamera.nearClipPlane + cTransform.up * temRh * temPY + cTransform.right * temRw * temPX;

            RaycastHit temHit;
            if (Physics.Raycast(cTransform.position, (temDirPos - cTransform.position).normalized, out temHit))
            {
                if (temHit.collider != m_Collider)
                {
                    return;
                }
                else
                {
                    // The start position and finger id are saved so UpdateRotate and StopRotate
                    // follow only that finger.
                    m_OldPos = t.position;
                    m_TouchedFingerId = t.fingerId;
                    m_IsBeginRotate = true;
                    break;
                }
            }
        }
    }

    private void UpdateRotate()
    {
        if(m_IsBeginRotate)
        {
            // Direction comes from the mouse position and speed from the tracked touch. A
            // rightward move spins about world down; any other move spins about world up.
            m_CurPos = Input.mousePosition;

            Vector3 temDir = Vector3.zero;
            if (m_CurPos.x > m_OldPos.x) //right  
            {
                temDir = Vector3.down;
            }
            else //left  
            {
                temDir = Vector3.up;
            }

            // For example, a 20-pixel x delta at 0.9 gives 18 degrees this frame. If the finger is
            // not found, the previous speed is reused.
            for (int i = 0; i < Input.touchCount; i++)
            {
                var touch = Input.GetTouch(i);

                if(m_TouchedFingerId == touch.fingerId)
                {
                    // A tracked finger held still has no x delta, so the model stops with it.
                    m_Speed = Mathf.Abs(touch.deltaPosition.x) * m_SpeedPercent;                    
                    break;
                }
            }

            rootTransform.Rotate(temDir, m_Speed, Space.World);
            m_OldPos = m_CurPos;
        }
    }

    private void StopRotate()
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            var touch = Input.GetTouch(i);

            // Without an active rotation, the loop exits at once.
            if (!m_IsBeginRotate)
            {
                break;
            }

            if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
            {
                if(m_TouchedFingerId == touch.fingerId)
                {
                    m_IsBeginRotate = false;
                    break;
                }
            }
        }

        // With no touches at all, tracking ends even if no Ended phase was seen.
        if(Input.touchCount <= 0)
        {
            m_IsBeginRotate = false;
        }
    }

    private void AutoRotate()
    {
        // Scaling by Time.deltaTime keeps the spin rate per second independent of frame rate.
        rootTransform.Rotate(Vector3.down * m_AutoRotateSpeed * Time.deltaTime);
    }

}
