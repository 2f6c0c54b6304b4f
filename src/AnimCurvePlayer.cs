/*
 * Moves a Transform through the timed stages of a Tab_AnimationCurve row, one constant local-space
 * speed per stage. BeginAnim loads the row and starts stage 0, and UpdateAnim must then be called
 * every frame until the last stage ends.
 */
using UnityEngine;

public class AnimCurvePlayer
{
	Transform m_TargetTrans;
	int m_nCurStageIdx = -1;
	Shark.Tab_AnimationCurve m_ConfigData;
	
	int m_nLeftTime;
	Vector3 m_vecSpeed;
	
	public void BeginAnim(int nId, Transform target)
	{
		if (target == null)
			return;
		m_TargetTrans = target;
		m_ConfigData = Shark.DataInstance<Shark.Tab_AnimationCurve>.Instance.GetDataById(nId);
		if (m_ConfigData == null)
			return;
		Shark.Tab_AnimationCurve configData = m_ConfigData;
		SetStageData(0);
		
		// Stage times are in milliseconds: TimeList [200, 300] unlocks the camera at now + 0.5 +
		// 0.3 seconds.
		float fTotalTime = Time.time;
		for (int i=0; i<configData.TimeList.Count; ++i)
		{
			fTotalTime += configData.TimeList[i] / 1000f;
		}
		CameraLogicHelper.Instance.SetUnlockTime(fTotalTime + 0.3f);
	}
	
	void SetStageData(int nIdx)
	{
		m_nCurStageIdx = nIdx;
		// Running out of stages or reaching a zero time ends the animation by clearing
		// m_ConfigData.
		if (nIdx >= m_ConfigData.TimeList.Count || m_ConfigData.TimeList[nIdx] == 0)
		{
			m_ConfigData = null;
			m_nLeftTime = 0;
			return;
		}
		m_nLeftTime = m_ConfigData.TimeList[nIdx];
		m_vecSpeed = new Vector3(m_ConfigData.SpeedXList[nIdx], m_ConfigData.SpeedYList[nIdx], m_ConfigData.SpeedZList[nIdx]);
	}
	
	public void UpdateAnim()
	{
		if (m_ConfigData == null)
			return;
		int nDeltaTime = (int)(Time.deltaTime * 1000);
		if (nDeltaTime < m_nLeftTime)
		{
			m_nLeftTime -= nDeltaTime;
		}
		else
		{
			nDeltaTime = m_nLeftTime;
			m_nLeftTime = 0;
		}
		Vector3 vecOffset = m_vecSpeed * nDeltaTime / 1000f;
		// The step is converted from the target's local axes into a world point: speed (0,0,5)
		// over 20 ms moves 0.1 along the target's local z.
		vecOffset = m_TargetTrans.TransformPoint(vecOffset);
		m_TargetTrans.position = vecOffset;
		if (m_nLeftTime <= 0)
		{
			SetStageData(m_nCurStageIdx+1);
		}
	}
}
