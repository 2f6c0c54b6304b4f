// Stands in for the Unity engine's input: no device, so no keys, buttons or touches; the text
// typed by the input script (see InputScript) shows in inputString for one frame.
namespace UnityEngine
{
    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4,
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 deltaPosition { get; set; }
        public TouchPhase phase { get; set; }
    }

    /// <summary>
    /// Only a few of Unity's key codes are declared, with Unity's numeric values, so code that
    /// names any other key fails to compile against this stub.
    /// </summary>
    public enum KeyCode
    {
        Space = 32,
        A = 97,
        D = 100,
        E = 101,
        F = 102,
        Q = 113,
        R = 114,
        S = 115,
        W = 119,
        X = 120,
        Z = 122,
    }

    public static class Input
    {
        private static readonly Touch[] s_NoTouches = new Touch[0];

        public static string inputString { get; internal set; } = "";
        public static int touchCount { get { return 0; } }
        public static Touch[] touches { get { return s_NoTouches; } }
        public static Vector3 mousePosition { get { return Vector3.zero; } }
        public static Vector3 acceleration { get { return Vector3.zero; } }
        public static bool anyKey { get { return false; } }
        public static bool anyKeyDown { get { return false; } }

        public static Touch GetTouch(int index)
        {
            throw new UnityException("Index out of bounds.");
        }

        public static bool GetKey(KeyCode key)
        {
            return false;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return false;
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return false;
        }

        public static bool GetMouseButton(int button)
        {
            return false;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return false;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return false;
        }
    }
}
