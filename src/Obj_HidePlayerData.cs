/*
 * Pairs a server id with a sort value, plus an optional resource path and init data, so instances
 * can be sorted by that value.
 */
using System;
using UnityEngine;
using Games;
using Shark;


public class Obj_HidePlayerData : IComparable
{
    public int m_serverID;
    public int m_value;
    public string ResPath = null;
    public Obj_Init_Data InitData = null;

    public Obj_HidePlayerData(int serverID, int value)
    {
        m_serverID = serverID;
        m_value = value;
    }

    /// <summary>
    /// Gives -1 only when this value is smaller; equal or larger values both give 1, never 0.
    /// </summary>
    public int CompareTo(object obj)
    {
        Obj_HidePlayerData data = obj as Obj_HidePlayerData;
        if (m_value < data.m_value)
        {
            return -1;
        }

        return 1;
    }
}
