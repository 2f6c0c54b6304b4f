/*
 * Represents one skin and its per-part color data, stored as AvatarPartUnit values keyed by part
 * id. One constructor builds an unowned placeholder from a skin table row, and the other builds an
 * owned unit from a server message. UpdateAvatarUnit merges later server messages into an existing
 * unit. When a part id repeats within one source, its first entry is kept.
 */
using Shark;
using System.Collections.Generic;

public class AvatarUnit
{
    private Dictionary<int, AvatarPartUnit> m_dictAvatarParts = new Dictionary<int, AvatarPartUnit>();
    public int Id;
    public long ExpireTime;
    public bool UnGet;
    public bool IsSelect;

    /// <summary>
    /// Returns the live dictionary, so any caller that changes it changes this unit.
    /// </summary>
    public Dictionary<int, AvatarPartUnit> DictAvatarParts
    {
        get
        {
            return m_dictAvatarParts;
        }
    }

    public void CleanUp()
    {
        Dictionary<int, AvatarPartUnit>.ValueCollection.Enumerator iter = m_dictAvatarParts.Values.GetEnumerator();
        while (iter.MoveNext())
        {
            iter.Current.CleanUp();
        }
        iter.Dispose();
    }

    /// <summary>
    /// Builds a placeholder with UnGet true and ExpireTime 0. It gets one default part for each
    /// PartColorIDList entry, skipping -1 and repeated ids.
    /// </summary>
    public AvatarUnit(Tab_PlayerSkinBase vSkinBase)
    {
        UnGet = true;
        Id = vSkinBase.ID;
        ExpireTime = 0L;
        for (int i = 0; i < vSkinBase.PartColorIDList.Count; ++i)
        {
            int nPartId = vSkinBase.PartColorIDList[i];
            if (nPartId != -1 && m_dictAvatarParts.ContainsKey(nPartId) == false)
            {
                m_dictAvatarParts.Add(nPartId, new AvatarPartUnit(Id, nPartId));
            }
        }
    }

    public AvatarUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarUnit vAvatarUnit)
    {
        UnGet = false;
        Id = vAvatarUnit.Id;
        ExpireTime = vAvatarUnit.ExpireTime;
        for (int i = 0; i < vAvatarUnit.AvatarPartUnit.Count; ++i)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarPartUnit partUnit = vAvatarUnit.AvatarPartUnit[i];
            if (m_dictAvatarParts.ContainsKey(partUnit.PartId) == false)
            {
                m_dictAvatarParts.Add(partUnit.PartId, new AvatarPartUnit(partUnit));
            }
        }
    }

    /// <summary>
    /// Merges rather than replaces. Parts missing from the message are kept, known parts are
    /// updated in place, new ones are added, and the unit becomes owned.
    /// </summary>
    public void UpdateAvatarUnit(GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarUnit vAvatarUnit)
    {
        UnGet = false;
        Id = vAvatarUnit.Id;
        ExpireTime = vAvatarUnit.ExpireTime;
        for (int i = 0; i < vAvatarUnit.AvatarPartUnit.Count; ++i)
        {
            GC_DispatchEventList.GC_SearchFriend_Ret.SMDAvatarPartUnit partUnit = vAvatarUnit.AvatarPartUnit[i];
            if (m_dictAvatarParts.ContainsKey(partUnit.PartId) == false)
            {
                m_dictAvatarParts.Add(partUnit.PartId, new AvatarPartUnit(partUnit));
            }
            else
            {
                m_dictAvatarParts[partUnit.PartId].UpdateAvatarPartUnit(partUnit);
            }
        }
    }

    public AvatarPartUnit GetPartUnit(int nPartId)
    {
        if (m_dictAvatarParts.ContainsKey(nPartId))
        {
            return m_dictAvatarParts[nPartId];
        }
        return null;
    }
}
