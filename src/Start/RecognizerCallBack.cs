using System;
using UnityEngine;

/// <summary>
/// Takes the gesture messages that recognizers send to its object ("OnMyDrag", "OnPinch") and
/// hands each gesture to the delegate that the hot-update layer set, which cannot receive engine
/// messages itself.
/// </summary>
public class RecognizerCallBack : MonoBehaviour
{
    public Action<object> DragDel;
    public Action<object> PinchDel;

    void OnMyDrag(DragGesture gesture)
    {
        if (DragDel != null)
        {
            DragDel(gesture);
        }
    }

    void OnPinch(PinchGesture gesture)
    {
        if (PinchDel != null)
        {
            PinchDel(gesture);
        }
    }
}
