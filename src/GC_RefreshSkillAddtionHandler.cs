/*
 * Passes the server's SkillAddtions to EquipSetStoneManager.UpdateSkillAttr, the same manager the
 * set-stone handler updates.
 */
using Lidgren.Network;
using Shark;
using UnityEngine;
public class GC_RefreshSkillAddtionHandler
{
    public static void Execute( object msg, NetConnection conn )
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_RefreshSkillAddtion re = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_RefreshSkillAddtion;
        if (re == null)
        {
            return;
        }

        GameManager.gameManager.EquipSetStoneManager.UpdateSkillAttr(re.SkillAddtions);
    }
}
