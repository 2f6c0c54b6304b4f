// Replaces NGUI's UIEventTrigger (written from its callers in src/): lists of EventDelegates run
// when the engine's input sends its object OnPress (true: onPress, false: onRelease), OnClick and
// the drag messages.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();
    public List<EventDelegate> onClick = new List<EventDelegate>();
    public List<EventDelegate> onDragStart = new List<EventDelegate>();
    public List<EventDelegate> onDragEnd = new List<EventDelegate>();
    public List<EventDelegate> onDrag = new List<EventDelegate>();
    public List<EventDelegate> onDragOver = new List<EventDelegate>();

    private void OnPress(bool pressed)
    {
        if (!UICamera.TakesInput(gameObject))
        {
            return;
        }
        UICamera.Touched(gameObject);
        EventDelegate.Execute(pressed ? onPress : onRelease);
    }

    private void OnClick()
    {
        if (!UICamera.TakesInput(gameObject))
        {
            return;
        }
        UICamera.Touched(gameObject);
        EventDelegate.Execute(onClick);
        UICamera.Clicked(gameObject);
    }

    private void OnDragStart()
    {
        if (UICamera.TakesInput(gameObject))
        {
            EventDelegate.Execute(onDragStart);
        }
    }

    private void OnDragEnd()
    {
        if (UICamera.TakesInput(gameObject))
        {
            EventDelegate.Execute(onDragEnd);
        }
    }

    private void OnDrag(Vector2 delta)
    {
        if (UICamera.TakesInput(gameObject))
        {
            EventDelegate.Execute(onDrag);
        }
    }

    private void OnDragOver(GameObject dragged)
    {
        if (UICamera.TakesInput(gameObject))
        {
            EventDelegate.Execute(onDragOver);
        }
    }
}
