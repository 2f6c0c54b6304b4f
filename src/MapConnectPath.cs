/*
 * Mutable value type for a link between two scenes: source and destination scene ids and the
 * teleport point's X and Z, with no height stored.
 */
using UnityEngine;

public struct MapConnectPath
{
	private	int	m_SrcSceneId;
	private	int	m_DstSceneId;
	private	float m_fTelePosX;
	private	float m_fTelePosZ;

	public int	SrcSceneId
	{
		get{ return m_SrcSceneId; }
		set{ m_SrcSceneId = value; }
	}

	public int	DstSceneId
	{
		get{ return m_DstSceneId; }
		set{ m_DstSceneId = value; }
	}

	public float TelePosX
	{
		get{ return m_fTelePosX; }
		set{ m_fTelePosX = value; }
	}

	public float TelePosZ
	{
		get{ return m_fTelePosZ; }
		set{ m_fTelePosZ = value; }
	}
}
