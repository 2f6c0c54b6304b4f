/*
 * Stores the chosen star-sky index and recomputes the player's maximum AP from the matching
 * skill-skin row. When no row exists, it falls back to the role base for the player's MenPai, and
 * it clamps the current AP to the new maximum.
 */
using System;
using Shark;
using Lidgren.Network;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

class GC_SelectStarSkyIndex_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_SearchFriend_Ret.GC_SelectStarSkyIndex_Ret vResponse = msg as GC_SearchFriend_Ret.GC_SelectStarSkyIndex_Ret;
        if (vResponse == null)
            return;
        GameManager.gameManager.PlayerDataPool.SelStarSkyIndex = vResponse.Index;
        // SelectStarSkyIndex fires before MaxAp is recomputed, so its listeners still see the old
        // maximum.
        CEventManager.Instance.FireEvent(EEventType.SelectStarSkyIndex);
        var attrData = GameManager.gameManager.PlayerDataPool.AttrData;
        var skillData = DataInstance<Tab_SkillSkinBase>.Instance.GetDataById(vResponse.Index);
        if (skillData == null)
        {//可能没有这个时装，给他设置成默认值
            // Fallback chain: MenPai to occupation row to role-base row. If either lookup fails,
            // MaxAp keeps its previous value.
            var occupationData = DataInstance<Tab_OccupationBase>.Instance.GetDataById(attrData.MenPai);
            if (occupationData != null)
            {
                var roleBaseData = DataInstance<Tab_RoleBaseAttr>.Instance.GetDataById(occupationData.RoleBaseId);
                if (roleBaseData != null)
                    attrData.MaxAp = roleBaseData.MaxAP;
            }
        }
        else
            attrData.MaxAp = skillData.MaxAP;
        // Clamping keeps CurAp within range; for example, a new MaxAp of 100 with CurAp 150 leaves
        // CurAp at 100.
        if (attrData.CurAp > attrData.MaxAp)
            attrData.CurAp = attrData.MaxAp;
        // Role_AP_Change fires after both the maximum and the clamp are applied.
        CEventManager.Instance.FireEvent(EEventType.Role_AP_Change);
    }
}
