using UnityEngine;

/// <summary>
/// Moves its object with uniform acceleration: each frame the velocity grows by the acceleration and
/// the local position by the velocity (per second). Both start at zero, so the object stays where it
/// is until they are set.
/// </summary>
public class UniformAcceleratedMotion : MonoBehaviour
{
    public Vector3 m_Velocity = Vector3.zero;
    public Vector3 m_Acceleration = Vector3.zero;

    void Update()
    {
        float fDelta = Time.deltaTime;
        m_Velocity += m_Acceleration * fDelta;
        transform.localPosition += m_Velocity * fDelta;
    }
}
