using UnityEngine;

/// <summary>
/// The on-screen joystick of the main screen: its two sprites (the base and the thumb) and the
/// state of one press, which JoystickLogicHelper reads and writes each frame. The state comes
/// from the engine's touches and mouse; until a press lands on the stick it stays at rest (not
/// dragging, no tracked finger, no keys held).
/// </summary>
public class JoyStickLogic : MonoBehaviour
{
    public enum eMoveStyle
    {
        MS_JOYSTICK = 0,
    }

    private static JoyStickLogic m_Instance = null;

    /// <summary>
    /// The joystick of the shown main screen, or null while there is none.
    /// </summary>
    public static JoyStickLogic Instance()
    {
        return m_Instance;
    }

    // the two sprites of the stick, set on the prefab
    public Transform centerSprite;
    public Transform backSprite;

    // thumb offsets from the base, in the base's local units: within minRange nothing moves,
    // past maxRange the base follows the thumb
    public float minRange = 10f;
    public float maxRange = 80f;

    // where the keys A, W, D and S put the thumb, in the base's local units
    public Vector3 leftPosit = new Vector3(-80f, 0f, 0f);
    public Vector3 upPosit = new Vector3(0f, 80f, 0f);
    public Vector3 rightPosit = new Vector3(80f, 0f, 0f);
    public Vector3 downPosit = new Vector3(0f, -80f, 0f);

    // farthest point ahead, in world units, that a stick move order looks for
    public float EXPLORATION_DISTANCE_OF_MOVING_FORWARD = 5f;
    // thumb turns smaller than this, in degrees, count as the same direction
    public float MIN_CHANGE_MOTION_ANGLE = 10f;
    // outside every angle GetRatoteAngle gives, so the first drag after a press always counts as
    // a new direction
    public float LAST_THUMB_DEFAULT_MOVE_ANGLE = 1000f;

    // camera turn speed of the keys Q/E and R/F, in screen pixels of swipe per second
    public float m_nRotateCameraXSpeed = 300f;
    public float m_nRotateCameraYSpeed = 150f;

    public eMoveStyle MoveStyle = eMoveStyle.MS_JOYSTICK;
    public int fingerId = -1;
    public bool isOnDragMove = false;
    public Vector3 currentPos = Vector3.zero;

    public float lastThumbMakeMotionAngle = 0f;
    public float lastMoveDestance = 0f;
    public Vector3 lastMoveTarget = Vector3.zero;

    // held keys as bits: A 1, W 2, D 4, S 8
    public int m_nKeyStatus = 0;
    // time a zoom key has been held since its last zoom step
    public float m_nKeyCameDisTime = 0f;

    public bool IsOnDragMove
    {
        get { return isOnDragMove; }
    }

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
    /// The touch of the given finger among this frame's touches.
    /// </summary>
    public bool GetTouchByFingerId(int nFingerId, ref Touch touch)
    {
        for (int i = 0; i < Input.touchCount; i++)
        {
            Touch t = Input.GetTouch(i);
            if (t.fingerId == nFingerId)
            {
                touch = t;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The angle in degrees of a direction on the ground, from forward (+z) turning towards
    /// right (+x), as Quaternion.AngleAxis about up takes it: forward 0, right 90, left -90.
    /// </summary>
    public float GetRatoteAngle(Vector3 dir)
    {
        return Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
    }

    /// <summary>
    /// The angle in degrees of (x, y) on an axis whose y grows downwards, from up (-y) turning
    /// towards right (+x): up 0, right 90, left -90.
    /// </summary>
    public float CalculaAngle(float y, float x)
    {
        return Mathf.Atan2(x, -y) * Mathf.Rad2Deg;
    }

    public void ShowBgIcon()
    {
        SetIconsActive(true);
    }

    public void HideBgIcon()
    {
        SetIconsActive(false);
    }

    private void SetIconsActive(bool bActive)
    {
        if (backSprite != null)
        {
            backSprite.gameObject.SetActive(bActive);
        }
        if (centerSprite != null)
        {
            centerSprite.gameObject.SetActive(bActive);
        }
    }

    /// <summary>
    /// Ends the press: the stick no longer drags or tracks a finger, and the thumb goes back to
    /// the centre of the base.
    /// </summary>
    public void ReleaseJoyStick()
    {
        isOnDragMove = false;
        fingerId = -1;
        lastMoveDestance = 0f;
        if (centerSprite != null && backSprite != null)
        {
            centerSprite.position = backSprite.position;
        }
    }
}
