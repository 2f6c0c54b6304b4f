// Replaces NGUI's UICamera (written from its callers in src/): the component on the UI camera
// and the static record of the last touch. The engine's input delivers clicks itself (OnPress,
// OnClick by SendMessage); the widgets that take them note here the touched object and where it
// is, and call onClickAfter once a click has been handled.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ControlScheme
    {
        Touch = 1,
        Controller = 2,
    }

    // One touch (or the mouse): its screen position.
    public class MouseOrTouch
    {
        public Vector2 pos;
    }

    public delegate void VoidDelegate(GameObject go);

    private static readonly List<UICamera> s_List = new List<UICamera>();

    public static MouseOrTouch currentTouch = new MouseOrTouch();
    public static ControlScheme currentScheme = ControlScheme.Touch;
    public static Vector3 lastWorldPosition = Vector3.zero;
    public static RaycastHit lastHit;
    internal static GameObject hoveredObject;
    public static VoidDelegate onClickAfter;

    private static GameObject s_LastClicked;
    private static int s_LastClickFrame = -1;

    // The camera of the first enabled UI camera.
    public static Camera mainCamera
    {
        get
        {
            for (int i = 0; i < s_List.Count; ++i)
            {
                Camera cam = NGUITools.Find<Camera>(s_List[i].gameObject);
                if (cam != null)
                {
                    return cam;
                }
            }
            return null;
        }
    }

    public static bool IsHighlighted(GameObject go)
    {
        return go != null && hoveredObject == go;
    }

    private void OnEnable()
    {
        if (!s_List.Contains(this))
        {
            s_List.Add(this);
        }
    }

    private void OnDisable()
    {
        s_List.Remove(this);
    }

    // False while a disabled button on the object keeps input off it.
    internal static bool TakesInput(GameObject go)
    {
        UIButton[] buttons = go.GetComponents<UIButton>();
        for (int i = 0; i < buttons.Length; ++i)
        {
            if (!buttons[i].acceptsInput)
            {
                return false;
            }
        }
        return true;
    }

    // Notes the object that the engine's input touches: its centre becomes the touch point.
    internal static void Touched(GameObject go)
    {
        if (go == null)
        {
            return;
        }
        Vector3 world = go.transform.position;
        UIWidget w = NGUITools.Find<UIWidget>(go);
        if (w != null)
        {
            world = go.transform.TransformPoint(w.LocalCenter());
        }
        lastWorldPosition = world;
        RaycastHit hit = new RaycastHit();
        hit.point = world;
        lastHit = hit;
        Camera cam = mainCamera;
        if (cam != null)
        {
            Vector3 screen = cam.WorldToScreenPoint(world);
            currentTouch.pos = new Vector2(screen.x, screen.y);
        }
        hoveredObject = go;
    }

    // A click on the object has been handled (by the first of its components that takes it): the
    // touch ends, and onClickAfter runs, once for the click.
    internal static void Clicked(GameObject go)
    {
        if (go == s_LastClicked && Time.frameCount == s_LastClickFrame)
        {
            return;
        }
        s_LastClicked = go;
        s_LastClickFrame = Time.frameCount;
        hoveredObject = null;
        if (onClickAfter != null)
        {
            onClickAfter(go);
        }
    }
}
