using System.Collections;
using UnityEngine;
using ixlavo.main;

/// <summary>
/// The gesture state of the game scene: the finger of the current tap, whether the press landed
/// on UI, whether a pinch or a drag is under way, and the ground click effect. It takes the drag
/// and pinch messages of the scene's gesture recognizers ("OnMyDrag", "OnPinch") and hands them
/// to the hot-update layer through Game.Hotfix (GuestureHandlerHelper sets those hooks).
/// </summary>
public class GuestureHandler : MonoBehaviour
{
    public static GuestureHandler instance = null;

    // camera distance per centimetre of pinch
    public float pinchScaleFactor = 2f;

    public bool Pinching = false;
    public bool Dragging = false;
    public int fingerId = -1;
    public bool m_isClickOnUILayer = false;
    // the effect shown where the last ground tap sent the hero
    public GameObject clickEffect_last = null;

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }

    /// <summary>
    /// A drag that ends is handed on as null, the drag-ended signal.
    /// </summary>
    void OnMyDrag(DragGesture gesture)
    {
        Dragging = gesture.Phase != ContinuousGesturePhase.Ended;
        if (Game.Hotfix.OnDragGesture != null)
        {
            Game.Hotfix.OnDragGesture(Dragging ? gesture : null);
        }
    }

    void OnPinch(PinchGesture gesture)
    {
        if (Game.Hotfix.OnPinchGesture != null)
        {
            Game.Hotfix.OnPinchGesture(gesture);
        }
    }

    /// <summary>
    /// Clears Pinching one frame later, after the frame in which the pinching fingers lift.
    /// </summary>
    public IEnumerator delayPinchOver()
    {
        yield return null;
        Pinching = false;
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
}
