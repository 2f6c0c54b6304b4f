/*
 * Handles the reply to a PvP match request. Result 0 clears the local matching flag and closes the
 * contest panel and any open result panel. It then reopens the result panel only when the player
 * is already in the target NPC scene of the activity chosen at enrollment. Non-zero results are
 * turned into tips. Three of them return before the close event for the matching HUD, and the rest
 * fire it, including EMR_InMatching, which shows no tip.
 */
using Shark;
using Lidgren.Network;
using DataCenter;

internal class GC_PvpMatch_RetHandler
{
    public static void Execute(object msg, NetConnection conn)
    {
        GC_DispatchEventList.GC_PvpMatch_Ret data = msg as GC_DispatchEventList.GC_PvpMatch_Ret;
        if (data == null)
        {
            return;
        }

        if (data.Result == 0)
        {
            // The null check guards only the flag write; the UI steps below run either way.
            if (GameManager.gameManager.PlayerDataPool != null)
            {
                GameManager.gameManager.PlayerDataPool.PvPContestData.IsOnMatching = false;
            }

            UIManager.CloseUI(UIInfo.PvPContestPanel);

            // An open result panel is closed here whether or not it is reopened below.
            if (UIManager.GetUIByUIInfo(UIInfo.PvPMatchResultPanel) != null)
            {
                UIManager.CloseUI(UIInfo.PvPMatchResultPanel);
            }

            // PVP_ACTIVITY_BASE_ID is the static value set by the enrollment reply; a missing
            // table row skips the panel.
            Tab_ActivityBase tabActive = DataInstance<Tab_ActivityBase>.Instance.GetDataById(PvPContestData.PVP_ACTIVITY_BASE_ID);
            if (tabActive != null && tabActive.TargetNpcSceneID == GameManager.gameManager.RunningScene)
            {
                // The reply is passed as the UI parameter and reaches
                // OpenUIOnCall_PvPMatchResultPanel as param[0].
                UIManager.ShowUI(UIInfo.PvPMatchResultPanel, OpenUIOnCall_PvPMatchResultPanel, data);
            }
        }
        else
        {
            // These three errors return early, so the matching HUD stays open after their tip.
            if (data.Result == (int)EMatchError.EMR_INVALID_SIMI_PVP_TIME)
            {
                MessageTipManager.ShowTips((int)EMatchMoeAcFuncTipId.EMMAFT_InvalidSimiActTime);
                return;
            }
            else if (data.Result == (int)EMatchError.EMR_INVALID_ACTIVITY_GROUP)
            {
                MessageTipManager.ShowTips((int)EMatchMoeAcFuncTipId.EMMAFT_InvalidActTimeGroup);
                return;
            }
            else if (data.Result == (int)EMatchError.EMR_DSB_MSR_BAG_FULL)
            {
                MessageTipManager.ShowTips((int)EMatchMoeAcFuncTipId.EMMAFT_DsbMsrBagFull);
                return;
            }
            else
            {
                switch (data.Result)
                {
                    case (int)EMatchError.EMR_Level:
                        MessageTipManager.ShowTips((int)EMatchMoeAcFuncTipId.EMMAFT_MatchLevelError);
                        break;
                    case (int)EMatchError.EMR_MissionSp:
                        MessageTipManager.ShowTips((int)EMatchMoeAcFuncTipId.EMMAFT_IsDoingMission);
                        break;
                    case (int)EMatchError.EMR_Aglie:
                        MessageTipManager.ShowTips((int)EMatchMoeAcFuncTipId.EMMAFT_MatchAglieError);
                        break;
                    case (int)EMatchError.EMR_TeamHasError:
                        MessageTipManager.ShowTips((int)EMatchMoeAcFuncTipId.EMMAFT_TeamHasError);
                        break;
                    case (int)EMatchError.EMR_TeamNotReady:
                        MessageTipManager.ShowTips((int)EMatchMoeAcFuncTipId.EMMAFT_TeamNotAllReady);
                        break;
                    case (int)EMatchError.EMR_NoLifeTimes:
                        MessageTipManager.ShowTips((int)EMatchMoeAcFuncTipId.EMMAFT_MatchNoLifeTime);
                        break;
                    case (int)EMatchError.EMR_AccountForbidden:
                        MessageTipManager.ShowTips((int)EMatchMoeAcFuncTipId.EMMAFT_AccountForbidden);
                        break;
                    case (int)EMatchError.EMR_IN_PVP_SCENE:
                        MessageTipManager.ShowTips((int)EMatchMoeAcFuncTipId.EMMAFT_InPvpScene);
                        break;
                    // EMR_InMatching shows no tip but still falls through to the HUD close event.
                    case (int)EMatchError.EMR_InMatching:
                        break;
                    default:
                        // Codes not listed show a generic match error tip with the raw result as
                        // its argument.
                        MessageTipManager.ShowTips((int)EMatchMoeAcFuncTipId.EMMAFT_MatchError, new object[] { data.Result });
                        break;
                }
            }

            CEventManager.Instance.FireEvent(EEventType.ET_CloseMatchingHud);
        }
    }

    private static void OpenUIOnCall_PvPMatchResultPanel(bool bSync, object[] param)
    {
        // Recovers the reply passed to ShowUI and forwards it to the result panel through the
        // refresh event.
        GC_DispatchEventList.GC_PvpMatch_Ret msgMatchRet = param[0] as GC_DispatchEventList.GC_PvpMatch_Ret;
        CEventManager.Instance.FireEvent<GC_DispatchEventList.GC_PvpMatch_Ret>(EEventType.ET_RefreshPvpMatchResultPanel, msgMatchRet);
    }
}
