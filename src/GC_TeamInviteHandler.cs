/*
 * Routes a team invitation. With auto-accept on, it is answered at once. Otherwise it goes to the
 * function-event manager under type 3: the current entry is updated if one of that type is listed,
 * and the invitation is queued in the cache if not. In both manager calls the whole message is the
 * only argument.
 */
using Games.GlobeDefine;
using Games.LogicObj;
using Lidgren.Network;
using Shark;

internal class GC_TeamInviteHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite ret = msg as GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite;
        if (ret != null)
        {
            TeamManager teamManager = GameManager.gameManager.TeamManager;
            if (teamManager != null)
            {
                if (PlayerPreferenceData.AutoAcceptTeamInvite)
                {
                    teamManager.ReturnAcceptInvite(ret);
                }
                else if (GameManager.gameManager.FuncEventManager.IsContainsCurList(3))
                {
                    GameManager.gameManager.FuncEventManager.UpdateCurList_Common(3, new object[] { ret });
                }
                else
                {
                    GameManager.gameManager.FuncEventManager.AddCacheEventQueue(3, new object[] { ret });
                }
            }
        }
    }
}
