/*
 * Stores an index and a world position for a path point. The Index and WorldPos properties read
 * and write the public fields directly, so either form can be used.
 */
using Shark;
using UnityEngine;

public class TruePathPointData : ComponentBase
{
    public int m_Index = 0;
    public Vector3 m_vecWorldPos = new Vector3();

    public override void Awake()
    {
        SetAttributes();
    }

    void SetAttributes()
    {
        GetAttrList();
    }

    public int Index
    {
        get
        {
            return m_Index;
        }
        set
        {
            m_Index = value;
        }
    }

    public Vector3 WorldPos
    {
        get
        {
            return m_vecWorldPos;
        }
        set
        {
            m_vecWorldPos = value;
        }
    }
}
