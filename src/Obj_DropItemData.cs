/*
 * Carries a dropped item's position, item ids, owner guids, remaining time and source object id;
 * CleanUp resets it all for reuse.
 */
using System.Collections.Generic;
using Shark;



public class Obj_DropItemData
{
    public float m_fX = 0f;
    public float m_fY = 0f;
    public float m_fZ = 0f;
    public int[] m_nItemIds = null;
    public int m_nServerID;
    public List<long> m_OwnerGuidList = new List<long>();
    public int m_nLeftTime = 0;
    public int m_MonObjId;

    public void CleanUp()
    {
        m_fX = 0f;
        m_fY = 0f;
        m_fZ = 0f;
        m_nItemIds = null;
        // A fresh instance holds 0 here and in m_MonObjId until CleanUp sets -1.
        m_nServerID = -1;
        m_OwnerGuidList.Clear();
        m_nLeftTime = 0;
        m_MonObjId = -1;
    }
}
