// Stands in for the FingerGestures touch-gesture plugin: the gesture types the game's handlers take
// and the recognizer components its prefabs hold. There is no touch screen here, so no recognizer
// ever reports a gesture; the types only carry what a gesture would.
using System.Collections.Generic;
using UnityEngine;

public enum ContinuousGesturePhase
{
    None = 0,
    Started,
    Updated,
    Ended,
}

public class FingerGestures
{
    /// <summary>
    /// One finger on the screen; Index is its slot among the fingers down.
    /// </summary>
    public class Finger
    {
        public int Index;
    }
}

public static class FingerGesturesExtensions
{
    // screen dots per centimetre of a 96 dpi screen
    private const float DotsPerCm = 96f / 2.54f;

    /// <summary>
    /// A distance in screen pixels, in centimetres.
    /// </summary>
    public static float Centimeters(this float pixels)
    {
        return pixels / DotsPerCm;
    }
}

public class Gesture
{
    public ContinuousGesturePhase Phase;
    public List<FingerGestures.Finger> Fingers = new List<FingerGestures.Finger>();
}

public class DragGesture : Gesture
{
    /// <summary>
    /// Screen movement since the last update.
    /// </summary>
    public Vector2 DeltaMove;
}

public class PinchGesture : Gesture
{
    /// <summary>
    /// Change of the gap between the two fingers since the last update, in pixels.
    /// </summary>
    public float Delta;
}

public class GestureRecognizer : MonoBehaviour
{
    /// <summary>
    /// The message sent to EventMessageTarget with the gesture when one is recognized.
    /// </summary>
    public string EventMessageName;
    public GameObject EventMessageTarget;
}

public class DragRecognizer : GestureRecognizer
{
}

public class PinchRecognizer : GestureRecognizer
{
}
