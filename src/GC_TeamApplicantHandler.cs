/*
 * Handles join requests sent to the team. With auto-accept on, each request is answered directly
 * through TeamManager while the team has fewer than three members. Otherwise the requests are
 * stored as applicants and the request list view is refreshed.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Lidgren.Network;
using Shark;

internal class GC_TeamApplicantHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamApplicant applicant = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamApplicant;
        if (applicant != null)
        {
            TeamManager teamManager = GameManager.gameManager.TeamManager;
            if (teamManager != null)
            {
                if (PlayerPreferenceData.AutoAcceptTeamApplicant)
                {
                    for (int i = 0; i < applicant.RequestList.Count; i++)
                    {
                        // MemberCount is read again for each request; whether it grows during the
                        // loop depends on ReturnRequestJoin. Requests reached once three or more
                        // members are present are neither answered nor stored as applicants.
                        if (teamManager.MemberCount < 3)
                        {
                            teamManager.ReturnRequestJoin(applicant.RequestList[i].UserGuid, false);
                        }
                    }
                }
                else
                {
                    teamManager.AddApplicant(applicant.RequestList);
                    CEventManager.Instance.FireEvent(EEventType.FireTeamReqListRefresh);
                }
            }
        }
    }
}
