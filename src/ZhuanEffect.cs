/*
 * Spins the first attribute-list object about its local z axis on a repeating 0.01-second timer,
 * turning 180 times the frame delta per tick, and removes the timer by name on Dispose.
 */
using UnityEngine;

public class ZhuanEffect:ComponentBase {
	private float m_Speed = 500;
    private GameObject m_ZhuanObj;
	public override void Awake()
	{
		m_Speed = 180;
        m_ZhuanObj =  GetAttrList().m_lstGameObj[0];
	    CreateAndAddTimer(0, 0.01f, -1, false, "TestUpdate", TestUpdate, null, null, null);
	}

    public void TestUpdate(object o)
    {
        m_ZhuanObj.transform.Rotate(Vector3.forward, Time.deltaTime * -1 * m_Speed);
    }

    public override void Dispose()
    {
        RemoveTimer("TestUpdate");
    }




}
