/*
 * Turns a server GC_ShowConfirmUI message into a client prompt chosen by its ConfirmType. Most
 * cases open an OK/Cancel box whose OK callback is one of the static methods below, with Param1
 * (or the whole message) passed as the callback argument. Those callbacks open the team UI at a
 * target id, send a CG_ComfirmOperation back to the server, use a backpack item, or build an
 * automatic path to an activity NPC. Each callback casts its object argument to the type its case
 * put in, so a case and its callback must agree on what they pass.
 */
using UnityEngine;
using Shark;
using Games.GlobeDefine;
using Lidgren.Network;
using Games.Item;

        public class GCShowConfirmUIHandler
        {
            public static void Execute(object msg, NetConnection conn)
            {
                // The cast yields null for any other message type, and the handler then returns
                // without showing anything.
                Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowConfirmUI retMsg = msg as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowConfirmUI;
                if (retMsg == null)
                    return;
                // ConfirmType arrives as an integer and is cast to GCConfirmType; a value with no
                // case below shows nothing.
                GCConfirmType type = (GCConfirmType)retMsg.ConfirmType;
                switch (type)
                {
                    case GCConfirmType.eGCT_Limit:
                        // Param1 is a copy-scene limit id here, and the OK button passes the row's
                        // TeamPlatformId on to ShowTeamPlatform; a missing row shows no box.
                        Tab_CopySceneLimit tab5 = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(retMsg.Param1);
                        if (tab5 != null)
                            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{8527}", tab5.Name, tab5.MinMenCount), "", ShowTeamPlatform, null, tab5.TeamPlatformId);
                        break;
                    case GCConfirmType.eGCT_VitalityUse:
                        {
                            // Param1 is boxed and handed to GoOnUsed_AddVitality, which sends it
                            // back to the server unchanged.
                            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1669066}"), StrDictionary.GetClientDictionaryString("#{16672016}"), GoOnUsed_AddVitality, null, retMsg.Param1);
                        }
                        break;
                    case GCConfirmType.eGCT_AutoFindPos:
                        {
                            // With neither Param2 nor Param3 set, Param1 is read as a copy-scene
                            // limit id and the count shown comes from the table; otherwise Param1
                            // is a team platform id and Param2 supplies the count.
                            if (retMsg.Param2Specified == false && retMsg.Param3Specified == false)
                            {
                                Tab_CopySceneLimit tab = DataInstance<Tab_CopySceneLimit>.Instance.GetDataById(retMsg.Param1);
                                if (tab != null)
                                    MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{8527}", tab.Name, tab.MinMenCount), "", ShowAutoMatch, null, tab.TeamPlatformId);
                            }
                            else
                            {
                                Tab_TeamPlatform teamPlatform = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(retMsg.Param1);
                                if (teamPlatform != null)
                                    MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{8527}", teamPlatform.Name, retMsg.Param2), "", ShowAutoMatch, null, retMsg.Param1);
                            }
                            break;
                        }
                    case GCConfirmType.eGCT_ShowAcceptRoundMission:
                        // OK passes Param1 to AcceptTeamRoundMission, which looks it up as an
                        // activity id.
                        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{11410}"), null, AcceptTeamRoundMission, null, retMsg.Param1, null, NGUIText.Alignment.Left, -1, -1, StrDictionary.GetClientDictionaryString("#{1672015}"));
                        break;
                    case GCConfirmType.eGCT_ShowPlatformActivityTime:
                        {
                            Tab_TeamPlatform teamPlatform = DataInstance<Tab_TeamPlatform>.Instance.GetDataById(retMsg.Param1);
                            if (teamPlatform != null)
                                MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{8527}", teamPlatform.Name, retMsg.Param2), null, ShowTeamPlatform, null, retMsg.Param1);
                        }
                        break;
                    case GCConfirmType.eGCT_EnterCopyScene:
                        // The team manager's go-to-copy-scene acceptance data is reset before UI
                        // 220 opens with Param1.
                        GameManager.gameManager.TeamManager.CleanUpTeamMemberAcceptGoToCopyScene();
                        UIManager.ShowUI(220, GoToCopySceneUILogic.OnOpenUI,retMsg.Param1);
                        break;
                    case GCConfirmType.eGCT_EnterCopySceneSingle:
                        // OK calls the team manager's RequestSingleEnterCopyScene directly with
                        // Param1, with no local callback in between.
                        MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{1089}"), null, GameManager.gameManager.TeamManager.RequestSingleEnterCopyScene, null, retMsg.Param1);
                        break;
                    case GCConfirmType.eGCT_VitalityUse_NeedConfirm:
                        {
                            // The whole message is passed, not Param1 alone, because GoOnUse needs
                            // both the item id in Param1 and the count in Param2.
                            MessageBoxLogic.OpenOKCancelBox(StrDictionary.GetClientDictionaryString("#{83010}"), StrDictionary.GetClientDictionaryString("#{1672016}"), GoOnUse, null, retMsg);
                        }
                        break;
                }

            }

            /// <summary>
            /// OK callback for the limit and activity-time prompts: unboxes the team platform id
            /// and opens UI 125 with TeamRootUILogic.SetTargetId as its open callback.
            /// </summary>
            public static void ShowTeamPlatform(object param)
            {
                int TeamPlatformId = (int)param;
                UIManager.ShowUI(125, TeamRootUILogic.SetTargetId, TeamPlatformId);
            }
            /// <summary>
            /// OK callback for the auto-find prompts: opens the same UI 125 as ShowTeamPlatform,
            /// but through MyTeamUILogic.ShowTargetPanel.
            /// </summary>
            public static void ShowAutoMatch(object param)
            {
                int TeamPlatformId = (int)param;
                UIManager.ShowUI(125, MyTeamUILogic.ShowTargetPanel, TeamPlatformId);
            }

            /// <summary>
            /// Confirms the vitality case to the server by sending ConfirmType 1 with the id the
            /// server gave in Param1.
            /// </summary>
            public static void GoOnUsed_AddVitality(object vParam)
            {
                int nId = (int)vParam;
                //发送消息继续使用吧
                Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ComfirmOperation msg = new Shark.GC_DispatchEventList.GC_SearchFriend_Ret.CG_ComfirmOperation();
                msg.ConfirmType = 1;
                msg.Param1 = nId;

                NetworkSystem.Instance.SendMessage(msg);
            }

            /// <summary>
            /// Unpacks the message passed by the eGCT_VitalityUse_NeedConfirm case and has the main
            /// player use Param2 units of the backpack item whose item id is Param1.
            /// </summary>
            public static void GoOnUse(object vParam)
            {
                Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowConfirmUI sMsg = (vParam as Shark.GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowConfirmUI);
                int itemId = sMsg.Param1;
                int count = sMsg.Param2;
                CItem item = GameManager.Instance.PlayerDataPool.BackPack.GetItemByItemId(itemId);
                Singleton<ObjManager>.Instance.MainPlayer.UseItem(item, count, true);
            }

            /// <summary>
            /// Casts param to int, so it must be given a boxed int activity id; an id with no
            /// activity row does nothing.
            /// </summary>
            public static void AcceptTeamRoundMission(object param)
            {
                Tab_ActivityBase activity = DataInstance<Tab_ActivityBase>.Instance.GetDataById((int)param);
                if (activity != null)
                {
                    // The target point is built from the activity's NPC scene id and X/Z position,
                    // with -1 as the last argument.
                    AutoSearchPoint targetPoint = new AutoSearchPoint(activity.TargetNpcSceneID,
                        activity.TargetNpcPosX, activity.TargetNpcPosZ, -1);
                    targetPoint.ChangeSenceType = 2;
                    // Builds a team path to that point, passing OnSelectNPC and the activity's
                    // TargetNpcDataID as the callback and its argument.
                    GameManager.gameManager.AutoSearch.BuildTeamShipPath(targetPoint, false, 2f, GameManager.gameManager.AutoSearch.OnSelectNPC, activity.TargetNpcDataID);
                }
            }
        }
