/*
 * Merges a server reply about the team's matching target into TeamManager, copying only the fields
 * the message marks as specified, so absent fields keep their current values. A tip appears only
 * when the auto-match flag actually flips. Applicants the server lists for removal are cleared,
 * and the button text and member views are refreshed last.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Lidgren.Network;
using Shark;

internal class GC_ChangeTeamTarget_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeTeamTarget_Ret target_ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeTeamTarget_Ret;
        if (target_ret != null)
        {
            TeamManager teamManager = GameManager.gameManager.TeamManager;
            if (teamManager != null)
            {
                if (target_ret.TargetIdSpecified)
                {
                    teamManager.AutoMatchTargetId = target_ret.TargetId;
                }
                if (target_ret.MinLimitSpecified)
                {
                    teamManager.MinLimit = target_ret.MinLimit;
                }
                if (target_ret.MaxLimitSpecified)
                {
                    teamManager.MaxLimit = target_ret.MaxLimit;
                }
                if (target_ret.AutoMatchSpecified)
                {
                    // Comparing before the assignment below is what detects a flip; a reply that
                    // repeats the current state shows no tip but still stores the value.
                    if (teamManager.AutoMatch != target_ret.AutoMatch)
                    {
                        if (target_ret.AutoMatch)
                        {
                            MessageTipManager.ShowTips(0x419, new object[0]);
                        }
                        else
                        {
                            MessageTipManager.ShowTips(0x41a, new object[0]);
                        }
                    }
                    teamManager.AutoMatch = target_ret.AutoMatch;
                }
                // An empty ClearApplicent list leaves the applicants untouched and fires no
                // request-list refresh.
                if (target_ret.ClearApplicent.Count > 0)
                {
                    teamManager.CleanUpNotMatchApplicant(target_ret.ClearApplicent);
                    CEventManager.Instance.FireEvent(EEventType.FireTeamReqListRefresh);
                }
                CEventManager.Instance.FireEvent(EEventType.FireRefreshCreateOrChangedTargetBtnTxt);
                CEventManager.Instance.FireEvent(EEventType.FireTeamMemberDataRefresh);
            }
        }
    }
}
