/*
 * Moves the object along a parabola: a fixed launch velocity plus a gravity velocity that grows
 * with elapsed time. ResetParabola halts it at the local origin; StartMove resumes it.
 */
using UnityEngine;

public class ParabolaLogic: MonoBehaviour {
	public float	      m_Power = 10.0f;
	public float          m_Angle = 45.0f;
	public float          m_Gravity = -9.8f;
	public float          m_EndTime = 0.5f;
	
	private Vector3	      m_GritySpeed = Vector3.zero;
	private Vector3       m_MoveSpeed;   
	private float         m_dTime;
	private bool          m_bIsStart = true;
	private Vector3       m_CurrentAngle;
	
	// Use this for initialization
	void Start () {
		// Rotating about Z keeps the launch in the XY plane; 45 degrees at power 10 gives about
		// (7.07, 7.07, 0).
		m_MoveSpeed = Quaternion.Euler (new Vector3 (0f, 0f, m_Angle)) * Vector3.right * m_Power;

	}
	
	// Update is called once per frame
	void Update () {

		if (m_bIsStart) {
			m_dTime += Time.deltaTime;

            m_GritySpeed.y = m_Gravity * m_dTime;
			transform.position += (m_MoveSpeed + m_GritySpeed) * Time.deltaTime;
			
		}
	}

	public void StartMove()
	{
		m_bIsStart = true;
	}
	public void ResetParabola()
	{
		m_bIsStart = false;
		// Cleared so that a restart carries no accumulated fall speed.
		m_dTime = 0f;
		transform.localPosition = Vector3.zero;
	}
}
