/*
 * Tracks one player's activity avatar progress (level, experience, red-point flag and active
 * avatar id) and reads Tab_ActivityShowLevel rows to decide whether it can be unlocked or levelled
 * up. Setting the active id also keeps the previous one in OldAvatarId.
 */
using Shark;

public class ActivityAvatarData
{
    public int ActivityAvatarLevel { get; set; }
    public int ActivityAvatarExp { get; set; }
    public bool OpenSystenRedPoint { get; set; }
    public int OldAvatarId { get; set; }

    
    private int m_CurActiveActivityAvatarId;

    public int CurActiveActivityAvatarId {
        get
        {
            return m_CurActiveActivityAvatarId;
        }

        // Every assignment, including the one in Clear, first copies the outgoing id into
        // OldAvatarId.
        set
        {
            OldAvatarId = m_CurActiveActivityAvatarId;
            m_CurActiveActivityAvatarId = value;
        }
    }


    public void Clear()
    {
        ActivityAvatarLevel = 0;
        ActivityAvatarExp = 0;
        CurActiveActivityAvatarId = -1;
        // Must follow the CurActiveActivityAvatarId assignment, whose setter would otherwise leave
        // the previous id in OldAvatarId.
        OldAvatarId = -1;
        OpenSystenRedPoint = false;
    }

    public bool CanUnLock()
    {
        // Unlocking applies only at level 0 and uses the experience threshold of the row with id
        // 0.
        if (ActivityAvatarLevel == 0)
        {
            if (ActivityAvatarExp >= DataInstance<Tab_ActivityShowLevel>.Instance.GetDataById(0).Exp)
            {
                return true;
            }
        }
        return false;    
    }

    public bool CanLevelUp()
    {
        bool result = false;
        var currentTab = DataInstance<Tab_ActivityShowLevel>.Instance.GetData();
        var tabDataCount = currentTab.Count - 1;
        if(ActivityAvatarLevel != 0 && ActivityAvatarLevel != tabDataCount)
        {
            Tab_ActivityShowLevel tabDateInfo = null;
            if (currentTab.ContainsKey(ActivityAvatarLevel + 1))
            {
                tabDateInfo = currentTab[ActivityAvatarLevel];
            }

            if (tabDateInfo != null && ActivityAvatarExp >= tabDateInfo.Exp)
            {
                result = true;
            }
        }
        return result;
    }
}
