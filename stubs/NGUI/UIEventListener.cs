// Replaces NGUI's UIEventListener (written from its callers in src/): a component that hands the
// engine's input messages sent to its object (OnClick, OnPress) to the delegates set on it; the
// engine's input neither double-clicks nor drags, so onDoubleClick and onDrag are only kept. Get
// adds it to an object that lacks one.
using UnityEngine;

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);
    public delegate void BoolDelegate(GameObject go, bool state);
    public delegate void VectorDelegate(GameObject go, Vector2 delta);

    public VoidDelegate onClick;
    public VoidDelegate onDoubleClick;
    public BoolDelegate onPress;
    public VectorDelegate onDrag;

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener listener = go.GetComponent<UIEventListener>();
        if (listener == null)
        {
            listener = go.AddComponent<UIEventListener>();
        }
        return listener;
    }

    private void OnClick()
    {
        if (!UICamera.TakesInput(gameObject))
        {
            return;
        }
        UICamera.Touched(gameObject);
        if (onClick != null)
        {
            onClick(gameObject);
        }
        UICamera.Clicked(gameObject);
    }

    private void OnPress(bool isPressed)
    {
        if (!UICamera.TakesInput(gameObject))
        {
            return;
        }
        UICamera.Touched(gameObject);
        if (onPress != null)
        {
            onPress(gameObject, isPressed);
        }
    }
}
