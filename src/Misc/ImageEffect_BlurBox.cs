using UnityEngine;

/// <summary>
/// The camera's box blur behind pop-up windows, turned on and off by enabling the component. The
/// stand-in engine renders nothing, so only that switch is kept.
/// </summary>
public class ImageEffect_BlurBox : MonoBehaviour
{
}
