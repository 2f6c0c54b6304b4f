// Replaces NGUI's UIEventTrigger (written from its callers in src/): lists of EventDelegates run
// when the engine's input sends its object OnPress (true: onPress, false: onRelease) and OnClick.
// The engine's input does not drag, so the drag lists are only kept.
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
}
