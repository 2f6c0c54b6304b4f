using UnityEngine;

/// <summary>
/// Moves its object with uniform acceleration (a damage number rising). Nothing sets its velocity
/// or acceleration, so the object stays where it is.
/// </summary>
public class UniformAcceleratedMotion : MonoBehaviour
{
}
