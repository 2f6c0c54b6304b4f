using UnityEngine;

namespace Shark
{
    /// <summary>
    /// Marks a renderer as part of an effect, so that dyeing a model (FittingTool) leaves it as it is.
    /// </summary>
    public class EffectSetting : MonoBehaviour
    {
    }
}
