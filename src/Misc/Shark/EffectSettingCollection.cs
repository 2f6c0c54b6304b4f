using UnityEngine;

namespace Shark
{
    /// <summary>
    /// Marks the root of a group of effects on a model, which callers show and hide together.
    /// </summary>
    public class EffectSettingCollection : MonoBehaviour
    {
    }
}
