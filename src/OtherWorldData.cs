/*
 * Keeps a list of world-server entries that FillWorldServerList replaces wholesale; the getter
 * returns the same list instance, so callers holding it see later fills.
 */
using UnityEngine;
using System.Collections.Generic;
using Shark;

public class OtherWorldData
{    
	private List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.WorldServerInfo> m_WorldServerList = new List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.WorldServerInfo>();
    public List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.WorldServerInfo> WorldServerList
    {
        get { return m_WorldServerList; }
    }
    public void FillWorldServerList(List<Shark.GC_DispatchEventList.GC_SearchFriend_Ret.WorldServerInfo> vList)
    {
        m_WorldServerList.Clear();
        m_WorldServerList.AddRange(vList);
    }
}
