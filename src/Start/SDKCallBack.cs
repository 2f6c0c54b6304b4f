using UnityEngine;

/// <summary>
/// Takes the answers that the channel SDK sends to its object by method name, as native plug-ins
/// send to the engine, and fires each as the game's event with the SDK's JSON message; the photo
/// SDK's snapshot steps fire as the free camera's operation.
/// </summary>
public class SDKCallBack : MonoBehaviour
{
    /// <summary>
    /// The name of the object the SDK sends its answers to.
    /// </summary>
    public const string ObjectName = "SDKCallBack";

    void OnLoginSuccess(string jsonMsg)
    {
        CEventManager.Instance.FireEvent<string>(EEventType.OnLoginSuccess, jsonMsg);
    }

    void OnLoginFail(string jsonMsg)
    {
        CEventManager.Instance.FireEvent<string>(EEventType.OnLoginFail, jsonMsg);
    }

    void OnFreeCameraOpera(string operaType)
    {
        CEventManager.Instance.FireEvent<int>(EEventType.MSG_FreeCameraOpera, int.Parse(operaType));
    }
}
