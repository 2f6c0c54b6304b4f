/*
 * Builds the table that ties numeric message ids to .NET types, by handing hundreds of id/type
 * pairs to ProtoNetSerializeHelper.RegisterIDName. Init is the entry point: a static flag makes
 * the first call do all the registering, and every later call returns at once; both paths return
 * true. RegisterIDName is a thin public wrapper, so other code can add pairs without touching the
 * flag. The types are top-level classes or classes nested in GC_DispatchEventList and its nested
 * GC_SearchFriend_Ret. The list is grouped by feature name, not sorted by id, so finding an id
 * means searching the whole list. A shared MyLogger built on Console.WriteLine is kept as a static
 * field next to the flag.
 */
using System;

namespace Shark
{
    /// <summary>
    /// Holds only static members, so it keeps no state per instance. The id table it fills lives
    /// inside ProtoNetSerializeHelper, and s_Inited records whether this class has already filled
    /// it.
    /// </summary>
    public class Serialize
    {
        /// <summary>
        /// Registers every known id/type pair on the first call and does nothing on later calls. It
        /// returns true on both paths, and it discards the bool that each RegisterIDName call
        /// returns. A caller therefore can't learn from the result whether any single pair was
        /// accepted. Before adding a pair, search this whole method for the number: ids are
        /// scattered across feature groups, not kept in numeric order.
        /// </summary>
        static public bool Init()
        {
            // The guard makes Init idempotent. With the flag already set, control jumps straight
            // to the final return true, and the helper is not called again. Pairs added through
            // the public RegisterIDName between two Init calls are left alone by the second call.
            if (s_Inited == false)
            {
                // The flag is set before the first registration, not after the last. If a
                // registration throws partway through the list, the flag stays true, so later Init
                // calls skip the block and won't retry the pairs after the one that threw.
                s_Inited = true;

                #region -- 注册协议ID -> Type 映射关系 --
                // The first three ids, 1 to 3, go to the top-level Msg_ types. Msg_CS_Ask_Login at
                // 3 and GC_LOGIN_RET at 1001, registered in the second region, are named alike but
                // are separate entries.
                RegisterIDName(1, typeof(Msg_Ping));
                RegisterIDName(2, typeof(Msg_Pong));
                RegisterIDName(3, typeof(Msg_CS_Ask_Login));

                //发送游戏GM命令
                RegisterIDName(77, typeof(CG_GMCommand));

                // The movement ids are not contiguous: 10 and 11 sit here, and 33 for CG_StopMove
                // is placed between them by name. Their GC_ counterparts of the same name are 1008
                // GC_SYNC_POS and 1009 GC_MOVE. Id 11 + 998 = 1009, while 10 + 998 = 1008, so this
                // pair happens to share an offset. Other groups do not, and no rule derives one id
                // from another.
                RegisterIDName(10, typeof(CG_SYNC_POS));
                RegisterIDName(11, typeof(CG_MOVE));
                RegisterIDName(33, typeof(CG_StopMove));
                RegisterIDName(12, typeof(CG_ASK_PICKUP_ITEM));
                RegisterIDName(13, typeof(CG_SKILL_USE));
                RegisterIDName(15, typeof(CG_Delete_ITEM));

                // These item ids map to GC_ types of the same name at an offset of 1000 in several
                // cases: 14 CG_USE_ITEM with 1014 GC_USE_ITEM_RET, and 17/18 with 1017/1018. The
                // offset fails for others, such as 19 with 1020 and 21 CG_SplitItem_Ask with 1019,
                // so never compute a partner id; read it from the list.
                RegisterIDName(14, typeof(CG_USE_ITEM));
                RegisterIDName(17, typeof(CG_EQUIP_ITEM));
                RegisterIDName(18, typeof(CG_UNEQUIP_ITEM));
                RegisterIDName(19, typeof(CG_Add_BackPack_Capacity));
                RegisterIDName(20, typeof(CG_DecomposeItem_Ask));
                RegisterIDName(21, typeof(CG_SplitItem_Ask));
                RegisterIDName(22, typeof(CG_SortItemBag));
                RegisterIDName(23, typeof(CG_ReceiveTmpItem_Ask));
                RegisterIDName(24, typeof(CG_OnceReceiveTmpItem_Ask));

                // Scene and mission ids pair by name at an offset of 1005: 26 with 1031
                // GC_ENTER_SCENE, 30 with 1035, and 31 with 1036. Id 32 has no GC_ partner with
                // the matching name.
                RegisterIDName(26, typeof(CG_REQ_CHANGE_SCENE));
                RegisterIDName(27, typeof(CG_ENTER_SCENE_OK));
                RegisterIDName(30, typeof(CG_ACCEPTMISSION));
                RegisterIDName(31, typeof(CG_COMPLETEMISSION));
                RegisterIDName(32, typeof(CG_COMPLETE_DAILYMISSION));
                // The four fly-state ids 34 to 37 line up with GC_FLYSTATE to GC_FLYANIMSTATE at
                // 1039 to 1042. For example, 34 + 1005 = 1039 and 37 + 1005 = 1042, the same
                // offset as the mission pairs just above.
                RegisterIDName(34, typeof(CG_FLYSTATE));
                RegisterIDName(35, typeof(CG_FLYMOVE));
                RegisterIDName(36, typeof(CG_FLYSTOPMOVE));
                RegisterIDName(37, typeof(CG_FLYANIMSTATE));
                // Id 39 CG_SelectTarget pairs by name with 1045 GC_SelectTarget_Ret, an offset of
                // 1006, not 1005. This is another case where the partner id has to be looked up.
                RegisterIDName(39, typeof(CG_SelectTarget));
                RegisterIDName(40, typeof(CG_Player_ReLive));
                // A GC_-prefixed type, 1341 GC_Player_ReLive, is registered in the first region
                // beside its CG_ namesake at 40. A #region is an editor grouping with no runtime
                // effect, so which region a pair sits in changes nothing.
                RegisterIDName(1341, typeof(GC_Player_ReLive));
                RegisterIDName(41, typeof(CG_ScriptDefaultEvent));
                RegisterIDName(42, typeof(CG_ScriptEventRequest));

                // From here on, most types are nested classes. typeof on a nested class yields
                // that class's own Type, so GC_DispatchEventList.CG_UpgradeSkillLevel_Ask is a key
                // distinct from anything else. Its _Ret namesake is 1064, and 48's is 1065.
                RegisterIDName(47, typeof(GC_DispatchEventList.CG_UpgradeSkillLevel_Ask));
                RegisterIDName(48, typeof(GC_DispatchEventList.CG_UpgradeShenTongLevel_Ask));

                RegisterIDName(43, typeof(GC_DispatchEventList.CG_MissionAccept));
                RegisterIDName(44, typeof(GC_DispatchEventList.CG_MissionComplete));
                RegisterIDName(45, typeof(GC_DispatchEventList.CG_MissionAbandon));
                // Types can be nested two levels deep, inside GC_SearchFriend_Ret inside
                // GC_DispatchEventList. The nesting only affects the name written here; the id
                // goes with the innermost type. For example, 46 registers CG_MissionSkip, not
                // GC_SearchFriend_Ret.
                RegisterIDName(46, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_MissionSkip));
               
                RegisterIDName(49, typeof(GC_DispatchEventList.CG_EnterArea_Ask));
                RegisterIDName(50, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_AutoSearchChangeScene));

                RegisterIDName(51, typeof(GC_DispatchEventList.CG_Card_Break_Ask));

                // The StarPicture ids 52 to 56 pair by name with 1077 to 1080, registered in the
                // second region: 52 with 1077, 54 with 1078, 55 with 1079 and 56 with 1080. Id 53
                // has no _Ret of the same stem, so the offset moves from 1025 to 1024 after it.
                RegisterIDName(52, typeof(GC_DispatchEventList.CG_StarPicture_Challenge_Ask));
                RegisterIDName(53, typeof(GC_DispatchEventList.CG_StarPicture_GetChallengeResult_Ask));
                RegisterIDName(54, typeof(GC_DispatchEventList.CG_StarPicture_Lighten_Ask));
                RegisterIDName(55, typeof(GC_DispatchEventList.CG_StarPicture_Redraw_Ask));
                RegisterIDName(56, typeof(GC_DispatchEventList.CG_StarPicture_SaveRedrawResult_Ask));
                RegisterIDName(57, typeof(GC_DispatchEventList.CG_StarSoulLevelUp));
                RegisterIDName(58, typeof(GC_DispatchEventList.CG_UnLockStarSoulUnit));
                RegisterIDName(59, typeof(GC_DispatchEventList.CG_ShowStarSoulModel));
                RegisterIDName(60, typeof(GC_DispatchEventList.CG_DecomposeStarSoulItem));


                // Id 61 pairs by name with 1083 GC_RealmPromote_Ret, and 1084 GC_UpdateRealmData
                // is registered next to it further down. Keep ask and reply ids in step when
                // renumbering either.
                RegisterIDName(61, typeof(GC_DispatchEventList.CG_RealmPromote_Ask));

                RegisterIDName(69, typeof(GC_DispatchEventList.CG_FlySpeedUp));
                RegisterIDName(70, typeof(GC_DispatchEventList.CG_ShopBuy_Ask));
                RegisterIDName(71, typeof(GC_DispatchEventList.CG_ShopSell_Ask));
                RegisterIDName(73, typeof(GC_DispatchEventList.CG_ShopRefresh_Ask));

                // Id 78 CG_TRANSMIT pairs by name with 1096 GC_TRANSMIT. Id 77, registered before
                // the movement block, belongs to CG_GMCommand, so ids in the 70s come from several
                // feature groups.
                RegisterIDName(78, typeof(GC_DispatchEventList.CG_TRANSMIT));

                // Character creation and selection sit at 74 and 75. The reply types GC_CharList
                // and GC_RetCreateChar are at 1091 and 1092 in the second region.
                RegisterIDName(74, typeof(CG_CreateChar));
                RegisterIDName(75, typeof(CG_SelectChar));

                // Ids 79 to 85 pair with 1097 to 1103 at a steady offset of 1018. For example, 85
                // CG_WingChange_Ask + 1018 = 1103 GC_WingChange_Ret. The 79 partner is spelled
                // GC_UpgaradeCuitibyItem_Ret, so a search by exact name finds it only with that
                // spelling.
                RegisterIDName(79, typeof(GC_DispatchEventList.CG_UpgradeCuitibyItem_Ask));
                RegisterIDName(80, typeof(GC_DispatchEventList.CG_UpgradeCuitiQuenchLevel_Ask));
                RegisterIDName(81, typeof(GC_DispatchEventList.CG_UpgradeCuiBodySmelt_Ask));
                RegisterIDName(82, typeof(GC_DispatchEventList.CG_UpgradeCuiBodySmeltElement_Ask));
                RegisterIDName(83, typeof(GC_DispatchEventList.CG_GodEquipStrengthen_Ask));
                RegisterIDName(84, typeof(GC_DispatchEventList.CG_WingPractise_Ask));
                RegisterIDName(85, typeof(GC_DispatchEventList.CG_WingChange_Ask));

                // Two ids far from their neighbours, 246 and 385, are registered here. Their
                // replies, where one exists by name (1597 for 385), are registered much later, so
                // nearness in this list says nothing about nearness in number.
                RegisterIDName(246, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestJuLingChallenge));
                RegisterIDName(385, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_DailyRechargeAward_Ask));

                // The diamond compound ids 86 and 87 keep the same 1018 offset as the block above:
                // 86 with 1104 and 87 with 1105.
                RegisterIDName(86, typeof(GC_DispatchEventList.CG_DiamondQuickCompound_Ask));
                RegisterIDName(87, typeof(GC_DispatchEventList.CG_DiamondNormalCompound_Ask));

                // The chat ids are listed out of numeric order: 62, 64, 65, 67, 63, 68. Only 62
                // has a same-stem _Ret type, 1106 GC_ChatClickUrl_Ret.
                RegisterIDName(62, typeof(GC_DispatchEventList.CG_ChatClickUrl_Ask));
                RegisterIDName(64, typeof(GC_DispatchEventList.CG_ChatSendMsg));
                RegisterIDName(65, typeof(GC_DispatchEventList.CG_QuickShoutFormTeam));
                RegisterIDName(67, typeof(GC_DispatchEventList.CG_ChatSoundMsg_Ask));
                RegisterIDName(63, typeof(GC_DispatchEventList.CG_ChatUserInfo_Ask));
                RegisterIDName(68, typeof(GC_DispatchEventList.CG_RequestSoundData));

                // CG_CheckOtherPlayerInfo at 66 is a top-level type among nested ones. The
                // namespace qualifier is all that differs; registration treats both kinds the same
                // way.
                RegisterIDName(66, typeof(CG_CheckOtherPlayerInfo));

                

                // The diamond inlay ids 194 and 195 pair with 1112 and 1113. Ids 197 and 198 pair
                // with 1114 and 1115, but 199 to 201 jump to 1130 to 1132. These replies are
                // registered in the second region.
                RegisterIDName(194, typeof(GC_DispatchEventList.CG_DiamondInlay_Ask));
                RegisterIDName(195, typeof(GC_DispatchEventList.CG_DiamondTakeOff_Ask));

                RegisterIDName(197, typeof(GC_DispatchEventList.CG_EquipExAttrSop_Ask));
                RegisterIDName(198, typeof(GC_DispatchEventList.CG_EquipExAttrSopSave_Ask));
                RegisterIDName(199, typeof(GC_DispatchEventList.CG_EquipExAttrExtend_Ask));
                RegisterIDName(200, typeof(GC_DispatchEventList.CG_EquipExAttrChange_Ask));
                RegisterIDName(201, typeof(GC_DispatchEventList.CG_EquipHandMade_Ask));

                // CG_MakeGodWordCharm at 202 has a _Ret-style partner, 1133
                // GC_MakeGodWordCharmRet, with no underscore before Ret. Id 203 has no reply of
                // that stem.
                RegisterIDName(202, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_MakeGodWordCharm));
                RegisterIDName(203, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ResetGodWordCharm));
                
                // Two GC_ replies are registered in the first region, right next to their asks:
                // 1211 after 102, and 1089 after 72. Keeping a pair adjacent like this makes it
                // easier to see both when renumbering.
                RegisterIDName(102, typeof(GC_DispatchEventList.CG_MoneyChange_Ask));
                RegisterIDName(1211, typeof(GC_DispatchEventList.GC_MoneyChange_Ret));
                RegisterIDName(72, typeof(GC_DispatchEventList.CG_MoneyChangeToActive_Ask));
                RegisterIDName(1089, typeof(GC_DispatchEventList.GC_MoneyChangeToActive_Ret));

                // The pet ids 90 to 94 pair by name with 1203, 1204, 1206 and 1208 for 90 to 93.
                // The GC_ ids between those, such as 1205 GC_PetGetMount, have no CG_ counterpart.
                RegisterIDName(90, typeof(GC_DispatchEventList.CG_PetAddExp_Ask));
                RegisterIDName(91, typeof(GC_DispatchEventList.CG_PetSetSelMountIdx_Ask));
                RegisterIDName(92, typeof(GC_DispatchEventList.CG_PetRideMount_Ask));
                RegisterIDName(93, typeof(GC_DispatchEventList.CG_LearnPetMountSkill_Ask));
                RegisterIDName(94, typeof(GC_DispatchEventList.CG_UnlockPetMount));

                // 1272 GC_CopySceneSuccess is another GC_ type in the first region, placed away
                // from the other copy-scene GC_ entries at 1224, 1225 and 1340.
                RegisterIDName(1272, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneSuccess));

                   
                // Id 344 and its namesake reply 1057 are kept together. Id 1057 falls in the run
                // 1054 to 1056 of GC_Impact_Hit, GC_JiFei and GC_JiFei_End registered in the
                // second region, so a new id in the 1050s must be checked against both places.
                RegisterIDName(344, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_JugleQuestionAct));
                RegisterIDName(1057, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_JugleQuestionAct));


                // The life-skill ids 88 and 89 pair with 1191 and 1192, an offset of 1103.
                RegisterIDName(88, typeof(GC_DispatchEventList.CG_LifeSkillLearn_Ask));
                RegisterIDName(89, typeof(GC_DispatchEventList.CG_LifeSkillMake_Ask));

                // The friend ids 95 to 100 pair by name with GC_ types registered far below. 95
                // CG_SyncFriends goes with 1196, 96 with 1194, 97 with 1195, 98 with 1198, and 99
                // CG_SearchFriend_Ask with 1199, which is the GC_SearchFriend_Ret class that also
                // encloses most nested types here.
                RegisterIDName(95, typeof(GC_DispatchEventList.CG_SyncFriends));
                RegisterIDName(96, typeof(GC_DispatchEventList.CG_AddFriend));
                RegisterIDName(97, typeof(GC_DispatchEventList.CG_DelFriend));
                RegisterIDName(98, typeof(GC_DispatchEventList.CG_UpdateFriendList));
                RegisterIDName(99, typeof(GC_DispatchEventList.CG_SearchFriend_Ask));
                RegisterIDName(100, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_SendItemToFriend));

                // Id 103 CG_StoryEventEnd and 1210 GC_StoryEvent share the StoryEvent stem. Id 104
                // registers CG_TransPoint from the deeper nesting level.
                RegisterIDName(103, typeof(GC_DispatchEventList.CG_StoryEventEnd));

                RegisterIDName(104, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_TransPoint));

                // 159 CG_RequestShopGoods and 1212 GC_RetShopGoods are a pair by stem. Id 159 sits
                // outside the shop ids 70 to 73.
                RegisterIDName(159, typeof(GC_DispatchEventList.CG_RequestShopGoods));
                RegisterIDName(101, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_DelRecent));

                RegisterIDName(105, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ActiveSceneBuff));

                // The auction and stall ids 345 to 355 are contiguous. Their named replies scatter
                // across 1213 to 1220: 345 with 1213, 349 with 1215, 351 with 1216, 352 with 1217
                // and 346 with 1218. That follows no offset, so look each one up.
                RegisterIDName(345, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_AuctionStall_Ask));
                RegisterIDName(346, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_AuctionDealRecord_Ask));
                RegisterIDName(347, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_StallOn));
                RegisterIDName(348, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_StallOff));
                RegisterIDName(349, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_GetAuctionCaredItems_Ask));
                RegisterIDName(350, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyAuctionItem));
                RegisterIDName(351, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_SearchAuctionItem_Ask));
                RegisterIDName(352, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_GetAuctionItemPirce_Ask));
                RegisterIDName(353, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_AddCaredAuctionItem));
                RegisterIDName(354, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_DelCaredAuctionItem));
                RegisterIDName(355, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ReStallOn));


                // Id 160 CG_SelectStarSkyIndex_Ask pairs with 1222 GC_SelectStarSkyIndex_Ret, an
                // offset of 1062.
                RegisterIDName(160, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_SelectStarSkyIndex_Ask));

                // FreeTeamSystemNew

                RegisterIDName(170, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuildTeam_Ask));
                RegisterIDName(171, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_DismissTeam_Ask));
                RegisterIDName(172, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_QuitTeam_Ask));

                RegisterIDName(193, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeZhenFa_Ask));
                // Ids ending _Ret, such as 174 CG_RequestJoinTeam_Ret, are still CG_ types. The
                // suffix on a CG_ name doesn't put it into the GC_ band of ids above 1000.
                RegisterIDName(173, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestJoinTeam_Ask));
                RegisterIDName(174, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestJoinTeam_Ret));
                RegisterIDName(175, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ClearApplicant));
                RegisterIDName(176, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_InviteJoinTeam_Ask));
                RegisterIDName(177, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_InviteJoinTeam_Ret));
                RegisterIDName(178, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_AppointLeader_Ask));
                RegisterIDName(179, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeMemberPosition_Ask));

                // 180 to 185 continue the team ids. 185 CG_UserAutoMatch pairs with 1254
                // GC_UserAutoMatch_Ret, and 182 CG_ChangeTeamTarget_Ask with 1242.
                RegisterIDName(180, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestBecomeLeader_Ask));
                RegisterIDName(181, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestBecomeLeader_Ret));
                RegisterIDName(182, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeTeamTarget_Ask));
                RegisterIDName(183, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamPlatformData_Ask));
                RegisterIDName(184, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamCountInfo_Ask));
                RegisterIDName(185, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_UserAutoMatch));


                // The team-ship ids 186 to 189 pair with 1247, 1248/1249 and 1253. 190
                // CG_RequestGetOffTeamShip is registered later in the second region, between 1253
                // and 1369.
                RegisterIDName(186, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_SelectTeamShip_Ask));
                RegisterIDName(187, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamShip_Ask));
                RegisterIDName(188, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BoardTeamShip_Ask));
                RegisterIDName(189, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_TeamFollow_Ask));

                // Id 237 CG_RequestSameSceneUserInfo pairs by stem with 1377
                // GC_GetSameSceneUserInfo. Ids 191 and 192 pair with 1255 and 1256.
                RegisterIDName(237, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestSameSceneUserInfo));
                RegisterIDName(191, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_LearnNewZhenFa_Ask));
                RegisterIDName(192, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ImproveZhenFa_Ask));
                RegisterIDName(193, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeZhenFa_Ask));

                //  ZhuQueMiJingScene
                RegisterIDName(161, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OptOnCSEnd));
                // The tower, achievement and title ids 162 to 167 pair with the 1226 to 1231
                // range. 162 goes with 1226 GC_RetTowerData, 164 with 1227, 165 with 1228, 166
                // with 1230 and 167 with 1231. The offset goes from 1064 to 1063 and back to 1064,
                // so it can't be relied on.
                RegisterIDName(162, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTowerData));
                RegisterIDName(163, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTower));
                RegisterIDName(164, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestAchievement));
                RegisterIDName(165, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestAchievementAward));
                RegisterIDName(166, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTitle));
                RegisterIDName(167, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeTitle));

                // Id 168 CG_RequestCardChallenge has no reply of the same stem in this list.
                RegisterIDName(168, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestCardChallenge));

                // Id 204 CG_EquipSuitStone_Ask and 1258 GC_EquipSetStoneRet use different stems,
                // Suit and Set. This is the kind of pair that a search by name alone misses.
                RegisterIDName(204, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipSuitStone_Ask));

                //从天降宝箱
                RegisterIDName(205, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenCSItemBox));

                //发送姿态
                RegisterIDName(206, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_PlayPose));

                // Ids 207 and 208 pair with 1265 GC_WorldTrans and 1266 GC_RetTeamerPosits, an
                // offset of 1058.
                RegisterIDName(207, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_WorldTrans));
                RegisterIDName(208, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTeamerPosits));


                //队伍统一出发时，检查成员是否在线
                RegisterIDName(211, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_MissionTimeOutCheck));

                // Id 212 CG_RankListAsk pairs with 1271 GC_RankListRet. Ids 213 and 214 have no
                // same-stem reply.
                RegisterIDName(212, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RankListAsk));
                RegisterIDName(213, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_MissionAnswerPuzzle));
                RegisterIDName(214, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_GuideCompleted));

                // Id 216 goes with 1292 GC_BloodDecompose_Ret, and 217 with 1293 GC_BloodMis_Ret.
                // 218 CG_ActiveBloodAwaken_Ask has no named reply.
                RegisterIDName(216, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BloodDecompose_Ask));

                RegisterIDName(217, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BloodMis_Ask));

                RegisterIDName(218, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ActiveBloodAwaken_Ask));

                // Ids 220 and 221 pair with 1300 and 1301, a steady offset of 1080. 219 stands
                // alone.
                RegisterIDName(219, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_UploadJPushRegistrationID));
                RegisterIDName(220, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_CreateOrder_Ask));
                RegisterIDName(221, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BillingCallback_Ask));
                
                // The avatar ids 222 and 223 pair with 1312 and 1313. 224 CG_AvatarDecompose_Ask
                // has no same-stem GC_ type.
                RegisterIDName(222, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_SetAvatar_Ask));
                RegisterIDName(223, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_UnEquipAvater_Ask));

                // 时装分解
                RegisterIDName(224, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_AvatarDecompose_Ask));

                // 装备分解
                RegisterIDName(228, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipDecompose_Ask));

                //客户端和服务器端共用，改变模型状态为不可见
                RegisterIDName(38, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_FlyCollision_Ask));

                //仓库
                RegisterIDName(209, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestAddItemToWarehouse));
                // The warehouse ids 209 and 210 pair with 1351 GC_AddWarehouseItem and 1352
                // GC_DeleteWarehouseItem, an offset of 1142.
                RegisterIDName(210, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestDeleteItemFromWarehouse));

                //催促队长
                RegisterIDName(239, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_UrgeTeamLeader));

                // Copy-scene ids 240 and 241 have no reply with a matching name. The GC_
                // copy-scene types 1224, 1225, 1264 and 1340 are registered elsewhere.
                RegisterIDName(240, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ReturnGoToCopyScene));
                RegisterIDName(241, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToCopyScene));

                // The world boss ids 247 and 248 pair with 1394 GC_GoToWolrdBoss and 1395
                // GC_AttentionWorldBoss_Ret. The reply name spells Wolrd, which matters when
                // searching.
                RegisterIDName(247, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGoToWorldBoss));
                RegisterIDName(248, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_AttentionWorldBoss_Ask));

                // Id 253 CG_AddPetSoulStone_Ask pairs with 1382 GC_AddPetSoulStone_Ret.
                RegisterIDName(253, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_AddPetSoulStone_Ask));

                //历练副本
                RegisterIDName(259, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestArtifactCopyScene));
                // The rune ids 279 to 281 pair with 1426 to 1428 at an offset of 1147. The other
                // rune GC_ ids 1429 to 1431 have no CG_ partner.
                RegisterIDName(279, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipRune_Ask));
                RegisterIDName(280, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_DecomposeRune_Ask));
                RegisterIDName(281, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_LevelUpRune_Ask));


                // Guild battle ids 294 and 295 are here, away from the guild region below. 294
                // pairs by stem with 1323 GC_GuildBattleInfo.
                RegisterIDName(294, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGuildBattleInfo));
                RegisterIDName(295, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestEnterGuildBattleScene));

                // The JuHun ids 313 to 318 pair with 1442 and 1444 to 1447: 313 with 1442, then
                // 314 to 317 with 1444 to 1447. 318 CG_SplitJuHun has no reply of that name. 312
                // pairs with 1527.
                RegisterIDName(313, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipJuHun_Ask));
                RegisterIDName(314, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_LevelUpJuHun_Ask));
                RegisterIDName(315, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_UnEquipJuHun_Ask));
                RegisterIDName(316, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_DecomposeJuHun_Ask));
                RegisterIDName(317, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ComposeJuHun_Ask));
                RegisterIDName(318, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_SplitJuHun));
                RegisterIDName(312, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_XianShiQiangGou_Ask));

                // Ids 324 and 325 pair with 1524 and 1525, and 323 with 1531 GC_OpenHunGe_Ret. All
                // three asks sit in the 320s.
                RegisterIDName(324, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_LevelUpTianFu_Ask));
                RegisterIDName(325, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ResetTianFu_Ask));

                RegisterIDName(323, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenHunGe_Ask));


                // Id 420 is far above its neighbours. Its reply, 1658 GC_StarSoulFly_Ret, is
                // registered next to the KuaFu block in the second region.
                RegisterIDName(420, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSoulFly_Ask));

                // Id 319 CG_RechargeGift_Ask pairs with 1448 GC_RechargeGift_Ret. This is the last
                // entry of the first region.
                RegisterIDName(319, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RechargeGift_Ask));
                #endregion

                #region -- 服务器端所有GC开头协议 --

                // The second region starts with ids from 1001 upward, but it also holds CG_ types
                // and low ids later on. The region comment groups entries loosely and has no
                // effect at runtime.
                RegisterIDName(1001, typeof(GC_LOGIN_RET));
                RegisterIDName(1002, typeof(GC_LOGIN_QUEUE_STATUS));
                RegisterIDName(1005, typeof(GC_SyncAttr));
                RegisterIDName(1006, typeof(GC_CREATE_NPC));
                RegisterIDName(1007, typeof(GC_DELETE_OBJ));
                RegisterIDName(1008, typeof(GC_SYNC_POS));
                RegisterIDName(1009, typeof(GC_MOVE));
                RegisterIDName(1010, typeof(GC_STOP));
                RegisterIDName(1011, typeof(GC_DROPITEM_INFO));
                RegisterIDName(1012, typeof(GC_Add_ITEM));
                RegisterIDName(1013, typeof(GC_Delet_ITEM));
                RegisterIDName(1014, typeof(GC_USE_ITEM_RET));

                // 1025 GC_ItemList and 1026 GC_CDTIME_UPDATE come before 1021 and 1031. As in the
                // first region, the order of the calls does not follow the ids.
                RegisterIDName(1025, typeof(GC_ItemList));
                RegisterIDName(1026, typeof(GC_CDTIME_UPDATE));
                RegisterIDName(1027, typeof(GC_RET_USE_SKILL));

                RegisterIDName(1021, typeof(GC_SortItemBag_Ret));

                RegisterIDName(1031, typeof(GC_ENTER_SCENE));

                // Ids 1034 to 1042 run in order. 1035 and 1036 pair with asks 30 and 31, and 1039
                // to 1042 with asks 34 to 37, all at an offset of 1005.
                RegisterIDName(1034, typeof(GC_MISSION_SYNC_MISSIONLIST));
                RegisterIDName(1035, typeof(GC_ACCEPTMISSION_RET));
                RegisterIDName(1036, typeof(GC_COMPLETEMISSION_RET));
                RegisterIDName(1037, typeof(GC_CREATE_PLAYER));
                RegisterIDName(1038, typeof(GC_TELEMOVE));
                RegisterIDName(1039, typeof(GC_FLYSTATE));
                RegisterIDName(1040, typeof(GC_FLYMOVE));
                RegisterIDName(1041, typeof(GC_FLYSTOPMOVE));
                RegisterIDName(1042, typeof(GC_FLYANIMSTATE));

                RegisterIDName(1043, typeof(GC_DetailHealsAndDamages));

                RegisterIDName(1044, typeof(GC_SyncSelectTargetAttr));
                RegisterIDName(1045, typeof(GC_SelectTarget_Ret));
                RegisterIDName(1046, typeof(GC_BroadCastAttr));
                RegisterIDName(1047, typeof(GC_Dash_Skill));
                RegisterIDName(1048, typeof(GC_Impact_Miss));
                // The enclosing class GC_DispatchEventList is itself registered, at 1049, as well
                // as the many classes nested in it. So it is both a message type and the container
                // that names the others.
                RegisterIDName(1049, typeof(GC_DispatchEventList));

                // The buff ids run 1117 to 1122, and 1124 is registered among them but comes from
                // the deeper GC_SearchFriend_Ret nesting level. 1123 is not used in this block.
                RegisterIDName(1117, typeof(GC_DispatchEventList.GC_Buff_Add));
                RegisterIDName(1118, typeof(GC_DispatchEventList.GC_Buff_End));
                RegisterIDName(1124, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_Buff_UpdateAttr));
                RegisterIDName(1119, typeof(GC_DispatchEventList.GC_ShowBuff_Effect));
                RegisterIDName(1120, typeof(GC_DispatchEventList.GC_EndBuff_Effect));
                RegisterIDName(1121, typeof(GC_DispatchEventList.GC_TrapTriggerEffect));
                RegisterIDName(1122, typeof(GC_DispatchEventList.GC_MoveSpeedChange));

                RegisterIDName(1125, typeof(GC_DispatchEventList.GC_UserLevelUp));
                RegisterIDName(1050, typeof(GC_DispatchEventList.GC_DetailAttribute));
                RegisterIDName(1051, typeof(GC_DispatchEventList.GC_DetailAttribute_Other));

                RegisterIDName(1126, typeof(GC_DispatchEventList.GC_GainExp));
                RegisterIDName(1127, typeof(GC_DispatchEventList.GC_OffLineExp));

                // 1054 to 1056 sit here, while 1057 is registered in the first region beside ask
                // 344.
                RegisterIDName(1054, typeof(GC_DispatchEventList.GC_Impact_Hit));
                RegisterIDName(1055, typeof(GC_DispatchEventList.GC_JiFei));
                RegisterIDName(1056, typeof(GC_DispatchEventList.GC_JiFei_End));

                RegisterIDName(1064, typeof(GC_DispatchEventList.GC_UpgradeSkillLevel_Ret));
                RegisterIDName(1065, typeof(GC_DispatchEventList.GC_UpgradeShenTongLevel_Ret));
                
                RegisterIDName(1066, typeof(GC_DispatchEventList.GC_Skill_Finish));

                // The mission-sync ids 1058 to 1063 run in order. 1064 and 1065, the skill
                // replies, are registered just above, ahead of 1058.
                RegisterIDName(1058, typeof(GC_DispatchEventList.GC_Sync_MissionList));
                RegisterIDName(1059, typeof(GC_DispatchEventList.GC_AddMission));
                RegisterIDName(1060, typeof(GC_DispatchEventList.GC_DelMission));
                RegisterIDName(1061, typeof(GC_DispatchEventList.GC_SetMissionState));
                RegisterIDName(1062, typeof(GC_DispatchEventList.GC_SetMissionParam));
                RegisterIDName(1063, typeof(GC_DispatchEventList.GC_Sync_MissionCommitFlag));

                RegisterIDName(1067, typeof(GC_DispatchEventList.GC_UpdateCoolDown));
                RegisterIDName(1069, typeof(GC_DispatchEventList.GC_UserByteData));
                RegisterIDName(1068, typeof(GC_DispatchEventList.GC_UserBaseData));
                RegisterIDName(1020, typeof(GC_Add_BackPack_Capacity_Ret));

                RegisterIDName(1071, typeof(GC_DispatchEventList.GC_Update_Card_Data));
                RegisterIDName(1024, typeof(GC_DispatchEventList.GC_OperateResult));
                RegisterIDName(1072, typeof(GC_DispatchEventList.GC_Sync_MD));
                RegisterIDName(1073, typeof(GC_DispatchEventList.GC_Sync_MF));

                RegisterIDName(1074, typeof(GC_DispatchEventList.GC_Create_Trap));

                RegisterIDName(1053, typeof(GC_PlayDropEff));

                // The StarPicture replies 1077 to 1080 are listed before 1075 and 1076. Their asks
                // are 52 and 54 to 56 in the first region.
                RegisterIDName(1077, typeof(GC_DispatchEventList.GC_StarPicture_Challenge_Ret));
                RegisterIDName(1078, typeof(GC_DispatchEventList.GC_StarPicture_Lighten_Ret));
                RegisterIDName(1079, typeof(GC_DispatchEventList.GC_StarPicture_Redraw_Ret));
                RegisterIDName(1080, typeof(GC_DispatchEventList.GC_StarPicture_SaveRedrawResult_Ret));
                RegisterIDName(1075, typeof(GC_DispatchEventList.GC_Sync_Coin));
                RegisterIDName(1081, typeof(GC_DispatchEventList.GC_Create_GroupPoint));
                RegisterIDName(1082, typeof(GC_DispatchEventList.GC_Skill_Progress_Bar));


                RegisterIDName(1076, typeof(GC_DispatchEventList.GC_StarSoulLevelUp));


                // The equip replies 1016 to 1018 and temp-item ids 1022/1023 are top-level types.
                // 1017 and 1018 share the offset of 1000 with asks 17 and 18.
                RegisterIDName(1016, typeof(GC_Equiped_Equip));
                RegisterIDName(1017, typeof(GC_EQUIP_ITEM_RET));
                RegisterIDName(1018, typeof(GC_UNEQUIP_ITEM_RET));
                RegisterIDName(1022, typeof(GC_AddTmpItem));
                RegisterIDName(1023, typeof(GC_DeleteTmpItem));

                RegisterIDName(1019, typeof(GC_SplitItem_Ret));

                RegisterIDName(1083, typeof(GC_DispatchEventList.GC_RealmPromote_Ret));
                RegisterIDName(1084, typeof(GC_DispatchEventList.GC_UpdateRealmData));

                RegisterIDName(1085, typeof(GC_DispatchEventList.GC_OptResult));
                RegisterIDName(1086, typeof(GC_DispatchEventList.GC_FlySpeedUpRet));

                RegisterIDName(1094, typeof(GC_DispatchEventList.GC_RefreshSkillList));

                RegisterIDName(1087, typeof(GC_DispatchEventList.GC_ShopBuy_Ret));
                RegisterIDName(1088, typeof(GC_DispatchEventList.GC_ShopSell_Ret));
                RegisterIDName(1090, typeof(GC_DispatchEventList.GC_ShopRefresh_Ret));

                // This GC_/CG_ pair is registered together in the server region: 1093
                // GC_BianShenStatus and 76 CG_AskCancleBianShen, an id well below 1000.
                RegisterIDName(1093, typeof(GC_BianShenStatus));
                RegisterIDName(76, typeof(CG_AskCancleBianShen));


                RegisterIDName(1095, typeof(GC_DispatchEventList.GC_ChangeFaceDir));

                RegisterIDName(1096, typeof(GC_DispatchEventList.GC_TRANSMIT));

                RegisterIDName(1091, typeof(GC_CharList));
                RegisterIDName(1092, typeof(GC_RetCreateChar));

                // 1097 to 1103 answer the 79 to 85 asks. 1291 GC_SLBossBoxTime and, two lines
                // down, 1597 are unrelated ids placed in this block.
                RegisterIDName(1097, typeof(GC_DispatchEventList.GC_UpgaradeCuitibyItem_Ret));
                RegisterIDName(1098, typeof(GC_DispatchEventList.GC_UpgradeCuitiQuenchLevel_Ret));
                RegisterIDName(1099, typeof(GC_DispatchEventList.GC_UpgradeCuiBodySmelt_Ret));
                RegisterIDName(1100, typeof(GC_DispatchEventList.GC_UpgradeCuiBodySmeltElement_Ret));
                RegisterIDName(1101, typeof(GC_DispatchEventList.GC_GodEquipStrengthen_Ret));
                RegisterIDName(1102, typeof(GC_DispatchEventList.GC_WingPractise_Ret));
                RegisterIDName(1103, typeof(GC_DispatchEventList.GC_WingChange_Ret));
                RegisterIDName(1291, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SLBossBoxTime));
                

                RegisterIDName(1597, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DailyRechargeAward_Ret));

                // 1104 and 1105 answer 86 and 87. 1106 answers 62. 1107, 1108, 1110 and 1111 have
                // no same-stem ask, and 1109 is registered separately below.
                RegisterIDName(1104, typeof(GC_DispatchEventList.GC_DiamondQuickCompound_Ret));
                RegisterIDName(1105, typeof(GC_DispatchEventList.GC_DiamondNormalCompound_Ret));
                RegisterIDName(1106, typeof(GC_DispatchEventList.GC_ChatClickUrl_Ret));
                RegisterIDName(1107, typeof(GC_DispatchEventList.GC_ChatGetMsg));
                RegisterIDName(1108, typeof(GC_DispatchEventList.GC_SystemBroadcastMsg));
                RegisterIDName(1110, typeof(GC_DispatchEventList.GC_SendSoundData));
                RegisterIDName(1111, typeof(GC_DispatchEventList.GC_CleanChat));

                RegisterIDName(1112, typeof(GC_DispatchEventList.GC_DiamondInlay_Ret));
                RegisterIDName(1113, typeof(GC_DispatchEventList.GC_DiamondTakeOff_Ret));

                RegisterIDName(1109, typeof(GC_DispatchEventList.GC_DimensionIdChange));


                RegisterIDName(1128, typeof(GC_DispatchEventList.GC_TattooLeveUp));
               
                RegisterIDName(1133, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_MakeGodWordCharmRet));

                RegisterIDName(1129, typeof(GC_DispatchEventList.GC_MissionRoundResponse));

                // 1116 GC_EquipSopList is a top-level class among nested ones. 1114/1115 and 1130
                // to 1132 answer asks 197 to 201.
                RegisterIDName(1114, typeof(GC_DispatchEventList.GC_EquipExAttrSop_Ret));
                RegisterIDName(1115, typeof(GC_DispatchEventList.GC_EquipExAttrSopSave_Ret));
                RegisterIDName(1116, typeof(GC_EquipSopList));
                RegisterIDName(1130, typeof(GC_DispatchEventList.GC_EquipExAttrExtend_Ret));
                RegisterIDName(1131, typeof(GC_DispatchEventList.GC_EquipExAttrChange_Ret));
                RegisterIDName(1132, typeof(GC_DispatchEventList.GC_EquipHandMade_Ret));
                #region -- 工会相关的 --

                // The guild block mixes CG_ and GC_ types and starts at a low id: 106
                // GC_Sync_GuildBaseData is a GC_ type below 1000. The nested #region only groups
                // lines and has no runtime effect.
                RegisterIDName(106, typeof(GC_DispatchEventList.GC_Sync_GuildBaseData));
                RegisterIDName(107, typeof(GC_DispatchEventList.CG_CreateGuild));
                RegisterIDName(1134, typeof(GC_DispatchEventList.GC_CreateGuild_Ret));
                RegisterIDName(108, typeof(GC_DispatchEventList.CG_DisbandGuild));
                RegisterIDName(1135, typeof(GC_DispatchEventList.GC_DisbandGuild_Ret));
                RegisterIDName(109, typeof(GC_DispatchEventList.CG_ApplyPlayerGuild));
                RegisterIDName(1136, typeof(GC_DispatchEventList.GC_ApplyPlayerGuild_Ret));
                RegisterIDName(110, typeof(GC_DispatchEventList.CG_RefusePlayerGuild));
                RegisterIDName(1137, typeof(GC_DispatchEventList.GC_RefusePlayerGuild_Ret));
                RegisterIDName(111, typeof(GC_DispatchEventList.CG_InvitePlayerGuild));
                RegisterIDName(1138, typeof(GC_DispatchEventList.GC_InvitePlayerGuild_Ret));
                RegisterIDName(1139, typeof(GC_DispatchEventList.GC_InviteGuildToPlayer_Ret));
                // The offset from a guild ask to its _Ret changes inside this block. 107 to 111 go
                // to 1134 to 1138 (+1027). 112 goes to 1141 (+1029). 114 to 142 use +1031, for
                // example 142 to 1173. Two _Ret ids, 1139 and 1143, have no CG_ partner.
                RegisterIDName(112, typeof(GC_DispatchEventList.CG_AgreeInviteGuild));
                RegisterIDName(1141, typeof(GC_DispatchEventList.GC_AgreeInviteGuild_Ret));
                RegisterIDName(1143, typeof(GC_DispatchEventList.GC_AgreeInviteGuildToPlayer_Ret));
                RegisterIDName(114, typeof(GC_DispatchEventList.CG_AddPlayerGuild));
                RegisterIDName(1145, typeof(GC_DispatchEventList.GC_AddPlayerGuild_Ret));
                RegisterIDName(115, typeof(GC_DispatchEventList.CG_DeletePlayerGuild));
                RegisterIDName(1146, typeof(GC_DispatchEventList.GC_DeletePlayerGuild_Ret));
                RegisterIDName(116, typeof(GC_DispatchEventList.CG_ChangePositionGuild));
                RegisterIDName(1147, typeof(GC_DispatchEventList.GC_ChangePositionGuild_Ret));
                RegisterIDName(117, typeof(GC_DispatchEventList.CG_SearchGuild));
                RegisterIDName(1148, typeof(GC_DispatchEventList.GC_SearchGuild_Ret));
                RegisterIDName(118, typeof(GC_DispatchEventList.CG_QuickApplyGuild));
                RegisterIDName(1149, typeof(GC_DispatchEventList.GC_QuickApplyGuild_Ret));
                RegisterIDName(119, typeof(GC_DispatchEventList.CG_QuitGuild));
                RegisterIDName(1150, typeof(GC_DispatchEventList.GC_QuitGuild_Ret));
                RegisterIDName(120, typeof(GC_DispatchEventList.CG_GetAllGuildData));
                RegisterIDName(1151, typeof(GC_DispatchEventList.GC_GetAllGuildData_Ret));
                RegisterIDName(121, typeof(GC_DispatchEventList.CG_GetAllGuildMembersData));
                RegisterIDName(1152, typeof(GC_DispatchEventList.GC_GetAllGuildMembersData_Ret));
                RegisterIDName(123, typeof(GC_DispatchEventList.CG_GetGuildAnnouncement));
                RegisterIDName(1154, typeof(GC_DispatchEventList.GC_GetGuildAnnouncement_Ret));
                RegisterIDName(124, typeof(GC_DispatchEventList.CG_GetGuildProposers));
                RegisterIDName(1155, typeof(GC_DispatchEventList.GC_GetGuildProposers_Ret));
                RegisterIDName(125, typeof(GC_DispatchEventList.CG_ClearGuildProposers));
                RegisterIDName(1156, typeof(GC_DispatchEventList.GC_ClearGuildProposers_Ret));
                RegisterIDName(136, typeof(GC_DispatchEventList.CG_SetGuildDesc));
                RegisterIDName(1167, typeof(GC_DispatchEventList.GC_SetGuildDesc_Ret));
                RegisterIDName(137, typeof(GC_DispatchEventList.CG_SetGuildWx));
                RegisterIDName(1168, typeof(GC_DispatchEventList.GC_SetGuildWx_Ret));
                RegisterIDName(138, typeof(GC_DispatchEventList.CG_SetGuildAutoAccept));
                RegisterIDName(1169, typeof(GC_DispatchEventList.GC_SetGuildAutoAccept_Ret));
                RegisterIDName(139, typeof(GC_DispatchEventList.CG_EnterGuildScene));
                RegisterIDName(1170, typeof(GC_DispatchEventList.GC_EnterGuildScene_Ret));
                RegisterIDName(1171, typeof(GC_DispatchEventList.GC_LeaveGuildScene_Ret));
                RegisterIDName(141, typeof(GC_DispatchEventList.CG_UpgradeGuild));
                RegisterIDName(1172, typeof(GC_DispatchEventList.GC_UpgradeGuild_Ret));
                RegisterIDName(142, typeof(GC_DispatchEventList.CG_DonateGuildFood));
                RegisterIDName(1173, typeof(GC_DispatchEventList.GC_DonateGuildFood_Ret));

                // 1349 GC_GuildDinnerEnroll_Ret has no ask of that stem. The GuildDinnerUrl pair
                // then uses 143 and 144, and 144 is a GC_ type with a low id.
                RegisterIDName(1349, typeof(GC_DispatchEventList.GC_GuildDinnerEnroll_Ret));
                RegisterIDName(143, typeof(GC_DispatchEventList.CG_ClickGuildDinnerUrl));
                RegisterIDName(144, typeof(GC_DispatchEventList.GC_ClickGuildDinnerUrl_Ret));
                RegisterIDName(215, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyOffLineCard));
  
                // 146 and 147 map to 1175 and 1176, an offset of 1029. 148 and 149 then map to
                // 1177 and 1178, so the offset drops by two after 147.
                RegisterIDName(146, typeof(GC_DispatchEventList.CG_UpgradeFormation));
                RegisterIDName(1175, typeof(GC_DispatchEventList.GC_UpgradeFormation_Ret));




                RegisterIDName(147, typeof(GC_DispatchEventList.CG_UpgradePlayerFormation));
                RegisterIDName(1176, typeof(GC_DispatchEventList.GC_UpgradePlayerFormation_Ret));
                RegisterIDName(148, typeof(GC_DispatchEventList.CG_GetDividend));
                RegisterIDName(1177, typeof(GC_DispatchEventList.GC_GetDividend_Ret));
                RegisterIDName(149, typeof(GC_DispatchEventList.CG_GetGuildInheritor));
                RegisterIDName(1178, typeof(GC_DispatchEventList.GC_GetGuildInheritor_Ret));

                // This trio uses consecutive high ids for both prefixes: 1458 GC_, 1459 CG_, 1460
                // GC_. A CG_ id above 1000 is possible here, so the prefix can't be told from the
                // number.
                RegisterIDName(1458, typeof(GC_DispatchEventList.GC_SendGuildDinnerQuestion));
                RegisterIDName(1459, typeof(GC_DispatchEventList.CG_AnswerGuildDinnerQuestion));
                RegisterIDName(1460, typeof(GC_DispatchEventList.GC_AnswerGuildDinnerQuestion_Ret));
             

                // 1464 and 1465 follow the same consecutive pattern, and so do the guild boss ids
                // 1467 to 1473, where CG_ ids are 1467, 1469 and 1472.
                RegisterIDName(1464, typeof(GC_DispatchEventList.CG_GetNewBaseAttr));
                RegisterIDName(1465, typeof(GC_DispatchEventList.GC_GetNewBaseAttr_Ret));

                RegisterIDName(1467, typeof(GC_DispatchEventList.CG_DonateGuildBossItem));
                RegisterIDName(1468, typeof(GC_DispatchEventList.GC_DonateGuildBossItem_Ret));
                RegisterIDName(1469, typeof(GC_DispatchEventList.CG_StartGuildBoss));
                RegisterIDName(1470, typeof(GC_DispatchEventList.GC_StartGuildBoss_Ret));
                RegisterIDName(1471, typeof(GC_DispatchEventList.GC_GuildBossStart));
                RegisterIDName(1472, typeof(GC_DispatchEventList.CG_GetGuildBossData));
                RegisterIDName(1473, typeof(GC_DispatchEventList.GC_GetGuildBossData_Ret));


                // 296 and 297 pair with 1500 and 1504, registered in the GC_ list below. 1505/1506
                // are a consecutive CG_/GC_ pair above 1000.
                RegisterIDName(296, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGuildBlessInfo));
                RegisterIDName(297, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestChampionReward));

                RegisterIDName(1505, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_AssignGuildBattleReward));
                RegisterIDName(1506, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AssignGuildBattleReward_Ret));


                // The lucky-packet ids 1507 to 1514 form four consecutive pairs, each CG_ on the
                // odd id and GC_ _Ret on the next even id. For example, 1513 CG_OpGuildLuckyPacket
                // and 1514 its _Ret.
                RegisterIDName(1507, typeof(GC_DispatchEventList.CG_GetGuildLuckyPacket));
                RegisterIDName(1508, typeof(GC_DispatchEventList.GC_GetGuildLuckyPacket_Ret));

                RegisterIDName(1509, typeof(GC_DispatchEventList.CG_SendVipGuildLuckyPacket));
                RegisterIDName(1510, typeof(GC_DispatchEventList.GC_SendVipGuildLuckyPacket_Ret));

                RegisterIDName(1511, typeof(GC_DispatchEventList.CG_SendSystemGuildLuckyPacket));
                RegisterIDName(1512, typeof(GC_DispatchEventList.GC_SendSystemGuildLuckyPacket_Ret));

                RegisterIDName(1513, typeof(GC_DispatchEventList.CG_OpGuildLuckyPacket));
                RegisterIDName(1514, typeof(GC_DispatchEventList.GC_OpGuildLuckyPacket_Ret));




                // Id 3027 is a CG_ type in the 3000 band, which elsewhere holds mostly GL_, LG_
                // and SS_ names. It ends the nested guild region.
                RegisterIDName(3027, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeGuildTip));
                #endregion



                
                // The mail ids 152 to 154 pair with 1182 to 1184 at an offset of 1030. 1185, 1343
                // and 1518 CG_DeleteMail stand alone, and 1518 is another CG_ id above 1000.
                RegisterIDName(152, typeof(GC_DispatchEventList.CG_OpenMail));
                RegisterIDName(1182, typeof(GC_DispatchEventList.GC_OpenMail_Ret));
                RegisterIDName(153, typeof(GC_DispatchEventList.CG_GetMailAttachment));
                RegisterIDName(1183, typeof(GC_DispatchEventList.GC_GetMailAttachment_Ret));
                RegisterIDName(154, typeof(GC_DispatchEventList.CG_LeaveForMailNpc));
                RegisterIDName(1184, typeof(GC_DispatchEventList.GC_LeaveForMailNpc_Ret));

                RegisterIDName(1185, typeof(GC_DispatchEventList.GC_Sync_MailData));

                RegisterIDName(1343, typeof(GC_DispatchEventList.GC_NewMailNotify));

                RegisterIDName(1518, typeof(GC_DispatchEventList.CG_DeleteMail));

                RegisterIDName(1268, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_LuanZhanEnd));

                // The PvP asks 155 to 158 pair with 1186 to 1189 at an offset of 1031. 1439
                // CG_GetPvpReward and 1440 GC_GetPvpReward are a consecutive pair whose reply
                // lacks the _Ret suffix.
                RegisterIDName(155, typeof(GC_DispatchEventList.CG_PvpEnroll));
                RegisterIDName(1186, typeof(GC_DispatchEventList.GC_PvpEnroll_Ret));
                RegisterIDName(156, typeof(GC_DispatchEventList.CG_PvpMatch));
                RegisterIDName(1187, typeof(GC_DispatchEventList.GC_PvpMatch_Ret));
                RegisterIDName(157, typeof(GC_DispatchEventList.CG_PvpMatchCancel));
                RegisterIDName(1188, typeof(GC_DispatchEventList.GC_PvpMatchCancel_Ret));
                RegisterIDName(158, typeof(GC_DispatchEventList.CG_GetPvpRankData));
                RegisterIDName(1189, typeof(GC_DispatchEventList.GC_GetPvpRankData_Ret));
                RegisterIDName(1190, typeof(GC_DispatchEventList.GC_PvpBattleResult));
                RegisterIDName(1345, typeof(GC_DispatchEventList.GC_Sync_PvpMatchState));
                RegisterIDName(1344, typeof(GC_DispatchEventList.GC_PvpChatMessage));
                RegisterIDName(1347, typeof(GC_DispatchEventList.GC_PvpEnd));
                RegisterIDName(1439, typeof(GC_DispatchEventList.CG_GetPvpReward));
                RegisterIDName(1440, typeof(GC_DispatchEventList.GC_GetPvpReward));


                RegisterIDName(1487, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowAlertTip));

                
                // The pet replies 1202 to 1209 run in order and answer asks 90 to 93 at 1203,
                // 1204, 1206 and 1208.
                RegisterIDName(1202, typeof(GC_DispatchEventList.GC_OpenPetSystem));
                RegisterIDName(1203, typeof(GC_DispatchEventList.GC_PetAddExp_Ret));
                RegisterIDName(1204, typeof(GC_DispatchEventList.GC_PetSetSelMountIdx_Ret));
                RegisterIDName(1205, typeof(GC_DispatchEventList.GC_PetGetMount));
                RegisterIDName(1206, typeof(GC_DispatchEventList.GC_PetRideMount_Ret));
                RegisterIDName(1207, typeof(GC_DispatchEventList.GC_PetGetOffMount_Ret));
                RegisterIDName(1208, typeof(GC_DispatchEventList.GC_LearnPetMountSkill_Ret));
                RegisterIDName(1209, typeof(GC_DispatchEventList.GC_GetNewPetMoutSkill));

                RegisterIDName(1191, typeof(GC_DispatchEventList.GC_LifeSkillLearn_Ret));
                RegisterIDName(1192, typeof(GC_DispatchEventList.GC_LifeSkillMake_Ret));

                // The friend replies are registered out of order, 1194, 1195, 1198, 1197, 1196,
                // 1193. Each pairs with a friend ask in the 95 to 99 range, so the list order must
                // not be used to infer ids.
                RegisterIDName(1194, typeof(GC_DispatchEventList.GC_AddFriend));
                RegisterIDName(1195, typeof(GC_DispatchEventList.GC_DelFriend));
                RegisterIDName(1198, typeof(GC_DispatchEventList.GC_UpdateFriendList));
                RegisterIDName(1197, typeof(GC_DispatchEventList.GC_UpdateFriendUnit));
                RegisterIDName(1196, typeof(GC_DispatchEventList.GC_SyncFriends));
                RegisterIDName(1193, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_FriendOffline));

                RegisterIDName(1210, typeof(GC_DispatchEventList.GC_StoryEvent));

                RegisterIDName(1212, typeof(GC_DispatchEventList.GC_RetShopGoods));


                // The class GC_SearchFriend_Ret is registered at 1199. It answers 99
                // CG_SearchFriend_Ask and also encloses the hundreds of nested types registered in
                // this method.
                RegisterIDName(1199, typeof(GC_DispatchEventList.GC_SearchFriend_Ret));
                RegisterIDName(1200, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncFriendSendItemRecord));
                RegisterIDName(1201, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateObjHpMax));


                // The auction replies 1213 to 1220 are consecutive and answer the 345 to 355 asks
                // in the first region, which follow a different order.
                RegisterIDName(1213, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AuctionStall_Ret));
                RegisterIDName(1214, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AuctionCaredItemGuids));
                RegisterIDName(1215, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetAuctionCaredItems_Ret));
                RegisterIDName(1216, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SearchAuctionItem_Ret));
                RegisterIDName(1217, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetAuctionItemPrice_Ret));
                RegisterIDName(1218, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AuctionDealRecord_Ret));
                RegisterIDName(1219, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AfterBuy));
                RegisterIDName(1220, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncAuctionCheckTimeData));

                 RegisterIDName(1221, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetStarSoulIllusion));

                RegisterIDName(1222, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SelectStarSkyIndex_Ret));



                //-- FreeTeamSystemNew

                RegisterIDName(1223, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_EnemyChanged));
                // Asks 308 and 311 are registered among GC_ ids. 311 pairs with 1278, an offset of
                // 967, while 308 has no named reply.
                RegisterIDName(308, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestSetScenePos));
                RegisterIDName(311, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExchangeTreasure_Ask));
                RegisterIDName(1278, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExchangeTreasure_Ret));

                RegisterIDName(169, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_GatherTeamMem));
                RegisterIDName(1232, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_JoinTeam));
                RegisterIDName(1234, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddTeamMember));
                RegisterIDName(1235, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DismissTeam));
                RegisterIDName(1233, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_QuitTeam));

                RegisterIDName(1257, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeZhenFa_Ret));
                RegisterIDName(1236, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamApplicant));
                RegisterIDName(1237, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamInvite));
                RegisterIDName(1238, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_LeaderChange));
                RegisterIDName(1239, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_MemberPosChange));
                RegisterIDName(1240, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UserBecomeLeader));
                RegisterIDName(1241, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateTeamMemInfo));
                RegisterIDName(1242, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeTeamTarget_Ret));
                RegisterIDName(1243, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestTeamPlatformData_Ret));
                RegisterIDName(1244, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestTeamCountInfo_Ret));
                RegisterIDName(1245, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamResult));
                RegisterIDName(1247, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SelectTeamShip_Ret));
                RegisterIDName(1246, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetTeamShip));
                RegisterIDName(1248, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AskBoardTeamShip));
                RegisterIDName(1249, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BoardTeamShip_Ret));
                RegisterIDName(1250, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetOffTeamShip));
                RegisterIDName(1251, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetOffTeamShipFly));
                RegisterIDName(1252, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamShipFly));
                RegisterIDName(1253, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeamFollow_Ret));
                // 190 CG_RequestGetOffTeamShip is a low id among the 1200s. Its nearest named GC_
                // type is 1250 GC_GetOffTeamShip.
                RegisterIDName(190, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestGetOffTeamShip));
                RegisterIDName(1369, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncTeamInfo));

                RegisterIDName(1377, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetSameSceneUserInfo));

                RegisterIDName(1254, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UserAutoMatch_Ret));
                RegisterIDName(1255, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_LearnNewZhenFa_Ret));
                RegisterIDName(1256, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ImproveZhenFa_Ret));
                RegisterIDName(1257, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeZhenFa_Ret));



                // 1179 sits alone among 1200-range entries. The guild ids nearby run 1175 to 1178,
                // so check this number before extending that range.
                RegisterIDName(1179, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetFestivalShopItemInfo));

                RegisterIDName(1224, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneStart));
                RegisterIDName(1225, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneEnd));


                RegisterIDName(1226, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetTowerData));

                RegisterIDName(1227, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetAchievement));
                RegisterIDName(1228, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetAchievementAward));
                RegisterIDName(1229, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewAchievement));

                RegisterIDName(1231, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetChangeTitle));
                RegisterIDName(1230, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetTitle));

                RegisterIDName(1522, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewTitle));

                RegisterIDName(1258, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipSetStoneRet));

                RegisterIDName(1259, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateEquip));
                RegisterIDName(1260, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RefreshSkillAddtion));

                //发送从天而降On界面协议
                RegisterIDName(1261, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowCSItemBox));

                RegisterIDName(1263, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GatherTeamMem));
                RegisterIDName(1262, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdatePoses));

                // 1264 GC_RetRequestCopyScene is nested one level, directly in
                // GC_DispatchEventList, unlike its neighbours at the second level.
                RegisterIDName(1264, typeof(GC_DispatchEventList.GC_RetRequestCopyScene));

                RegisterIDName(1265, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldTrans));
                RegisterIDName(1266, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RetTeamerPosits));

                RegisterIDName(1267, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_Tips));
                RegisterIDName(1274, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BossCallTheRoll));
                // 1275 GC_BossTip is a top-level class in a run of nested ones. The namespace path
                // is the only difference that matters when it is moved or renamed.
                RegisterIDName(1275, typeof(GC_BossTip));
                RegisterIDName(1276, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_CSprocess));
                RegisterIDName(1277, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_CloseCSprocess));
                RegisterIDName(1279, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ActiveTeleporter));

                RegisterIDName(1269, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TreasureMapRet));
                RegisterIDName(1270, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AbandonMission));
                RegisterIDName(1271, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RankListRet));


                RegisterIDName(1280, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowPuzzleNext));
                RegisterIDName(1281, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowPuzzleEnd));
                // 1282 registers Msg_Lua, a Msg_-prefixed nested type, next to GC_ types. The
                // prefix does not limit which range an id may use.
                RegisterIDName(1282, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.Msg_Lua));

                // 1283 CG_CheckActivityNum and 1285 CG_ZhuQueTeamInfo are CG_ ids in the 1280s.
                // 1285 pairs with 1286 GC_ZhuQueTeamInfo.
                RegisterIDName(1283, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_CheckActivityNum));
                RegisterIDName(1284, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ResetCamera));

                RegisterIDName(1285, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ZhuQueTeamInfo));
                RegisterIDName(1286, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ZhuQueTeamInfo));


                // 1287 and 1288 are nested directly in GC_DispatchEventList. The surrounding
                // entries are nested one level deeper.
                RegisterIDName(1287, typeof(GC_DispatchEventList.GC_AddTmpSkill));
                RegisterIDName(1288, typeof(GC_DispatchEventList.GC_DeleteTmpSkill));


                //-- 周期循环：（天降宝箱，讨伐神兽，大蜜饼，拜神等<DropBox>活动）奖励触发的条件的请求协议
                RegisterIDName(1289, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ActiveRewardJudge));
                RegisterIDName(1290, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RewardType));

                RegisterIDName(1292, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BloodDecompose_Ret));
                RegisterIDName(1293, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BloodMis_Ret));

                RegisterIDName(1294, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangePkModel));
                RegisterIDName(1295, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangePkModel));

                // 1296 CG_ReconnectWithSession pairs with 1297, the next id. 1363
                // CG_ReconnectCreateObj_Ask and 1370 GC_ReconnectSyncData, further down, share the
                // Reconnect stem but not a fixed gap.
                RegisterIDName(1296, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ReconnectWithSession));
                RegisterIDName(1297, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ReconnectWithSession_Ret));

                // 1485 GG_PlayerDisconnect uses a GG_ prefix, the only one here. 1273
                // CG_ClientCopySceneReady is a CG_ id in the 1270s.
                RegisterIDName(1485, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GG_PlayerDisconnect));
                RegisterIDName(1273, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ClientCopySceneReady));
                RegisterIDName(1298, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncStorySceneData));

                RegisterIDName(1299, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncFunctionOpen));

                // 1666 is placed here between 1299 and 1300, far from the 1660s entries at the end
                // of the method.
                RegisterIDName(1666, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyRMBGiftSuccess));

                RegisterIDName(1300, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_CreateOrder_Ret));
                RegisterIDName(1301, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BillingCallback_Ret));

                // Ids 1302 to 1309 alternate CG_ and GC_, each CG_ on an even id followed by its
                // GC_ reply. For example, 1306 CG_TemporaryIncantation_Ask and 1307 its _Ret.
                RegisterIDName(1302, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestTemporaryIncantation_Ask));
                RegisterIDName(1303, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenTemporaryIncantationUI_Ret));

                RegisterIDName(1304, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_TemporaryIncantationDonation));
                RegisterIDName(1305, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TemporaryIncantationDonation_Ret));

                RegisterIDName(1306, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_TemporaryIncantation_Ask));
                RegisterIDName(1307, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TemporaryIncantation_Ret));
                RegisterIDName(1308, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenTemporaryIncantationrecord));
                RegisterIDName(1309, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenTemporaryIncantationrecord_Ret));

                RegisterIDName(1310, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateAvatarUnit));
                RegisterIDName(1311, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DelAvatarUnit));

                RegisterIDName(1312, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SetAvatar_Ret));
                RegisterIDName(1313, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnEquipAvater_Ret));
                RegisterIDName(1314, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AvatarAddExp));
               
                RegisterIDName(1319, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TellAutoCombat));

                // 1320 to 1323 and 1342 are guild battle GC_ types. 1323 answers 294 in the first
                // region, and 1342 is placed here out of order.
                RegisterIDName(1320, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildBattlePoint));
                RegisterIDName(1321, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetCSRank));
                RegisterIDName(1322, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildBattleFlagChange));
                RegisterIDName(1342, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildBattleEnd));
                RegisterIDName(1323, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildBattleInfo));
                
                RegisterIDName(1500, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestGuildBlessInfo));

                RegisterIDName(1504, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestChampionReward));

                // 1324 GC_OpenServerBox_Ret precedes 1325 CG_OpenServerBox. The _Ret has the lower
                // id.
                RegisterIDName(1324, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenServerBox_Ret));
                RegisterIDName(1325, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenServerBox));

                RegisterIDName(1326, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TellAutoSearch));
                RegisterIDName(1327, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ReLiveByChangeScene));

                RegisterIDName(1328, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildDefenceBattleEnd));
                RegisterIDName(1329, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildDefenceState));
                
                // 1330 CG_VitalityExchange, 1337 CG_FleeBugPostition, 1339 CG_ComfirmOperation and
                // 1350 CG_SetFlyLimit are CG_ types in the 1300s, spread through this list.
                RegisterIDName(1330, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_VitalityExchange));

                RegisterIDName(1331, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateWingUnit));
                RegisterIDName(1332, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DelWingUnit));

                RegisterIDName(1333, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SkillProgressBarFinish));


                RegisterIDName(1334, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_FlyStateResult));

                RegisterIDName(1335, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SelectAvatar));

                RegisterIDName(1336, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_MonsterPlayAnima));

                RegisterIDName(1337, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_FleeBugPostition));
                RegisterIDName(1338, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowConfirmUI));
                RegisterIDName(1339, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ComfirmOperation));

                RegisterIDName(1340, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_CopySceneFinish));

                RegisterIDName(1346, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RemoveCDTime));

                RegisterIDName(1348, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ResetFlyState));

                RegisterIDName(1350, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_SetFlyLimit));

                RegisterIDName(1351, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddWarehouseItem));
                RegisterIDName(1352, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DeleteWarehouseItem));


                // Ask 229 pairs with 1353 and ask 230 with 1357, as listed. 1358 and 1359 then
                // pair as a consecutive CG_/GC_ couple above 1000.
                RegisterIDName(229, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_TowerFirstTimeReward_Ask));
                RegisterIDName(1353, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TowerFirstTimeReward_Ret));

                RegisterIDName(1354, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_StopProgressSkill));
                RegisterIDName(1355, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_MoneyLimitMsg));

                RegisterIDName(1356, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenCSItemBox_Ret));

                RegisterIDName(230, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyCardPacket_Ask));
                RegisterIDName(1357, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyCardPacket_Ret));

                RegisterIDName(1358, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_StrengthenEquipQH_Ask));
                RegisterIDName(1359, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_StrengthenEquipQH_Ret));

                RegisterIDName(1361, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_FunctionPerpare_Ret));

                RegisterIDName(1362, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OnDebuff));

                RegisterIDName(1363, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ReconnectCreateObj_Ask));
                RegisterIDName(1370, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ReconnectSyncData));
                
                RegisterIDName(231, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestMarry_Ret));
                RegisterIDName(1364, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestMarry_Ask));
                RegisterIDName(1366, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestDivorce_Ask));
                RegisterIDName(1586, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestDivorce_Ret));
                RegisterIDName(233, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestDivorce_Ret));
                RegisterIDName(376, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestDivorce_Ask));
                RegisterIDName(377, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ForceDivorce_Ask));
                // Asks 378 to 382 pair with 1587 to 1591 at an offset of 1209. 383 then pairs with
                // 1593 and 384 with 1595, while 1592 and 1594 have no ask.
                RegisterIDName(378, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OrderWedding_Ask));
                RegisterIDName(1587, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OrderWedding_Ret));
                RegisterIDName(379, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ApplyJoinHunLi_Ask));
                RegisterIDName(1588, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ApplyJoinHunLi_Ret));
                RegisterIDName(380, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_InviteGuest_Ask));
                RegisterIDName(1589, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_InviteGuest_Ret));
                RegisterIDName(381, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_AddWeddingMaxNum_Ask));
                RegisterIDName(1590, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddWeddingMaxNum_Ret));
                RegisterIDName(382, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_UpdateYuYueList_Ask));
                RegisterIDName(1591, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateYuYueList_Ret));
                RegisterIDName(1592, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_HunLiInfo));
                RegisterIDName(1594, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_InitMyHunLiId));
                RegisterIDName(383, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenYaoQingBinKePanel_Ask));
                RegisterIDName(1593, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenYaoQingBinKePanel_Ret));
                RegisterIDName(384, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeMarryScene_Ask));
                RegisterIDName(1595, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeMarryScene_Ret));
                RegisterIDName(1602, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateMarrySceneValue));
                RegisterIDName(1603, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_CreateMarryWuNv_Ret));
                RegisterIDName(1604, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateMarryBinKeInfo));
                RegisterIDName(389, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_CreateMarryWuNv_Ask));
                RegisterIDName(390, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BinKeGuanLi_Ask));
                // 391 CG_BaiTang_Ask, 392 CG_BaiTang_Ret and 1607 GC_BaiTang_Ask share one stem
                // across both prefixes. 1605 and 1606 are registered after 1607.
                RegisterIDName(391, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BaiTang_Ask));
                RegisterIDName(392, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BaiTang_Ret));
                RegisterIDName(1607, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BaiTang_Ask));
                RegisterIDName(1605, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateMarryXiTangTime));
                RegisterIDName(1606, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateMarryBaiTang));
                RegisterIDName(1367, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_MarrySuccess));
                RegisterIDName(1368, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DivorceSuccess));
                RegisterIDName(1371, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ServerConfig));
                // 234 CG_ChangeSceneMirror is a lone low id here. 1371 GC_ServerConfig on the line
                // above has no ask.
                RegisterIDName(234, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeSceneMirror));
                //-- 端午节（答题）活动
                RegisterIDName(1372, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SynActivityQuestionData));
                // The question activity mixes 1372 to 1376 with asks 235 and 236. 235
                // CG_AnswerQuestion_Ask pairs with 1374 GC_AnswerQuestion_Ret. 238 then pairs with
                // 1378.
                RegisterIDName(1373, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowQuestionUI));
                RegisterIDName(1374, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AnswerQuestion_Ret));
                RegisterIDName(235, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_AnswerQuestion_Ask));
                RegisterIDName(236, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_SynQuestionData_Ask));
                RegisterIDName(1375, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ActivityQuestionEnd));
                RegisterIDName(1376, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SynAnswerInfoToAlluser));
                RegisterIDName(238, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_UseFlyShoe_Ask));
                RegisterIDName(1378, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UseFlyShoe_Ret));


                //-- 樱衍大会活动
                RegisterIDName(242, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_YingYanLevelStart_Ask));
                // Replies in this activity are in the 3000 band: 242 with 3014, 245 with 3015, 244
                // with 3016. 243 CG_YingYanPickPig_Ask pairs instead with 1388 in the 1300s.
                RegisterIDName(3014, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_YingYanLevelStart_Ret));
                RegisterIDName(245, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_YingYanLevelEnd_Ask));
                RegisterIDName(3015, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_YingYanLevelEnd_Ret));
                RegisterIDName(243, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_YingYanPickPig_Ask));
                RegisterIDName(244, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_YingYanGetReward_Ask));
                RegisterIDName(3016, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_YingYanGetReward_Ret));
                RegisterIDName(3017, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_YingYanTimeOut));
                RegisterIDName(1388, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_YingYanPickPig_Ret));


                RegisterIDName(179, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_MemoryChallenge_Ask));
                RegisterIDName(1392, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_MemoryChallenge_Ret));

                //-- 扫荡副本
                RegisterIDName(250, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_MopUpCopyScene_Ask));
                // The mop-up asks 250 and 251 pair with 1380 and 1381. The reply name uses Count
                // where the ask uses Cout.
                RegisterIDName(251, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyCopySceneCout_Ask));
                RegisterIDName(1380, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_MopUpCopyScene_Ret));
                RegisterIDName(1381, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyCopySceneCount_Ret));

                RegisterIDName(1379, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_MemberUrgeTeamLeader));


                //-- 钻石合成
                RegisterIDName(252, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_DiamondLevelUp_Ask));
                RegisterIDName(1383, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondLevelUp_Ret));


                RegisterIDName(1382, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddPetSoulStone_Ret));
                //--工会仓库
                RegisterIDName(254, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenGuildWarehouse_Ask));
                // The guild warehouse asks 254 to 257 pair with 1384 to 1387 at an offset of 1130.
                // 258 CG_Wish_Ask pairs with 1389 GC_wish_ret, the only lower-case stem in the
                // block.
                RegisterIDName(1384, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenGuildWarehouse_Ret));
                RegisterIDName(255, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_DonationToGuildWarehouse_Ask));
                RegisterIDName(1385, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DonationToGuildWarehouse_Ret));
                RegisterIDName(256, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_CleanUpGuildWarehouse_Ask));
                RegisterIDName(1386, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_CleanUpGuildWarehouse_Ret));
                RegisterIDName(257, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExchangeItemFromGuildWarehouse_Ask));
                RegisterIDName(1387, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExchangeItemFromGuildWarehouse_Ret));
                RegisterIDName(258, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_Wish_Ask));
                RegisterIDName(1389, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_wish_ret));
                RegisterIDName(1390, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddNewPassiveSkill));
                RegisterIDName(1391, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OfflineReward));


                // The world boss GC_ ids 1393 to 1397 run in order, and 1570 GC_WorldBossRefresh
                // is slotted in among them. 1398 and 1399 answer ask 259 for the artifact copy
                // scene.
                RegisterIDName(1393, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldBossDie));
                RegisterIDName(1394, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GoToWolrdBoss));

                RegisterIDName(1395, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AttentionWorldBoss_Ret));
                RegisterIDName(1396, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_InitWorldBossData));
                RegisterIDName(1397, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldBossDamageList));
                RegisterIDName(1570, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldBossRefresh));
                RegisterIDName(1398, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_StartArtifactCopyScene));
                RegisterIDName(1399, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ArtifactCopySceneEnd));

                // The XiLian block alternates GC_ and CG_: 260 with 1400, 261 with 1401 and 262
                // with 1402, an offset of 1140. The ragged indentation on these lines has no
                // effect in C#.
                RegisterIDName(1400, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenEquipXiLian_Ret));
                 RegisterIDName(260, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenEquipXiLian_Ask));
                RegisterIDName(1401, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_XiLianAttr_Ret));
                 RegisterIDName(261, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_XiLianAttr_Ask));
                RegisterIDName(1402, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenXiLianAttr_Ret));
                                 RegisterIDName(262, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenXiLianAttr_Ask));
                                 RegisterIDName(263, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_LockXiLianAttr_Ask));
                               
                                 // 264 CG_EquipTunShi_Ask pairs with 1404. 1405 shares the TunShi
                                 // stem with no ask, and 263 CG_LockXiLianAttr_Ask has no reply.
                                 RegisterIDName(264, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipTunShi_Ask));
                                 RegisterIDName(1404, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipTunShi_Ret));

                                 RegisterIDName(1405, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipTunSHiByGuaJi_Ret));
                RegisterIDName(1406, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SynCsData_Ask));
                // 1407 GC_UpdateDropItem is top-level. 265 CG_LevelUpGodEnginery_Ask pairs with
                // 1408, which is listed before it.
                RegisterIDName(1407, typeof(GC_UpdateDropItem));
                RegisterIDName(1408, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_LevelUpGodEnginery_Ret));
                           RegisterIDName(265, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_LevelUpGodEnginery_Ask));
                RegisterIDName(1409, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncExpCSData));
                // 1412 and 1414 are CG_ asks above 1000, and each is followed by its _Ret on the
                // next id. 1534/1535 follow the same pattern.
                RegisterIDName(1412, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExpEncourage_Ask));
                RegisterIDName(1413, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExpEncourage_Ret));
                RegisterIDName(1414, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExpPotion_Ask));
                RegisterIDName(1415, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExpPotion_Ret));
                RegisterIDName(1534, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExpShouHu_Ask));
                RegisterIDName(1535, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExpShouHu_Ret));
                RegisterIDName(1416, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExpCSUI));
                // The Brawl ids 1494 to 1499 alternate GC_ and CG_, with 1496 CG_EnterBrawlCS and
                // 1498 CG_GetBrawlReward each answered on the next id. Ask 363 goes with 1568, an
                // offset of 1205.
                RegisterIDName(1494, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncBrawlCSData));
                RegisterIDName(1495, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BrawlCSUI));
                RegisterIDName(1496, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_EnterBrawlCS));
                RegisterIDName(1497, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_EnterBrawlCS_Ret));
                RegisterIDName(1498, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_GetBrawlReward));
                RegisterIDName(1499, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetBrawlReward_Ret));
                RegisterIDName(363, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenTianDaoShengYuanRank));
                RegisterIDName(1568, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TianDaoShengYuanRank));
                RegisterIDName(1569, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TianDaoShengYuanInit));

                // Asks 266 and 268 pair with 1410 and 1417. 269 pairs with 1418, and 272 to 276
                // with 1419 to 1422. 274 CG_OutTreasureWarehouse_Ask has no reply.
                RegisterIDName(266, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_GuaJiSet_Ask));
                RegisterIDName(267, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_GuaJiOperation_Ask));
                RegisterIDName(1410, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuaJiSet_Ret));
                RegisterIDName(1411, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ActiveChangeJob));
                RegisterIDName(268, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_CSShopExchange_Ask));
                RegisterIDName(1417, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_CSShopExchange_Ret));
                RegisterIDName(269, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_NewCompound_Ask));
                RegisterIDName(1418, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_NewCompound_Ret));
                RegisterIDName(272, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_TreasureItem_Ask));
                RegisterIDName(1419, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TreasureItem_Ret));
                RegisterIDName(1461, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RuensTreasure_Ret));
                RegisterIDName(273, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenTreasureWarehouse_Ask));
                RegisterIDName(1420, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenTreasureWarehouse_Ret));
                RegisterIDName(274, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OutTreasureWarehouse_Ask));
                RegisterIDName(275, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenTreasureItemPanel_Ask));
                RegisterIDName(1421, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenTreasureItemPanel_Ret));
                RegisterIDName(276, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenTreasureShopPanel_Ask));
                RegisterIDName(1422, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenTreasureShopPanel_Ret));
                // 270 and 271 have no named reply. 277 pairs with 1423 and 278 with 1436, so the
                // gap goes from 1146 to 1158.
                RegisterIDName(270, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_SkipChangeJob_Ask));
                RegisterIDName(271, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_NextChangeJobStage_Ask));
                RegisterIDName(277, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ClearCopySceneCD_Ask));
                RegisterIDName(1423, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ClearCopySceneCD_Ret));
                RegisterIDName(278, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeMenPai_Ask));
                RegisterIDName(1436, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeMenPai_Ret));
                RegisterIDName(1565, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_HuanTianShengDianStage));
                RegisterIDName(1566, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_HuanTianShenDianEnd));
                RegisterIDName(1567, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TianDaoShengYuanEnd));

                // The MoNengFeiXu, rune and job GC_ ids run 1424 to 1432 in order. 282
                // CG_GetFreeOCTime_Ask pairs with 1433.
                RegisterIDName(1424, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_MoNengFeiXuState));
                RegisterIDName(1425, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_MoNengFeiXuEnd));
                RegisterIDName(1426, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipRune_Ret));
                RegisterIDName(1427, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DecomposeRune_Ret));
                RegisterIDName(1428, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_LevelUpRune_Ret));
                RegisterIDName(1429, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetNewRune));
                RegisterIDName(1430, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnLockRuneHole));
                RegisterIDName(1431, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ComposeRune));
                RegisterIDName(1432, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeJobCopyEnd));
                RegisterIDName(282, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_GetFreeOCTime_Ask));
                RegisterIDName(1433, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetFreeOCTime_Ret));
                RegisterIDName(283, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_Sync_SJCopySceneStart));



                // 284 sits next to 1435 and 1434, which are listed in reverse. 285 pairs with
                // 1438, and 1437 between them has no ask.
                RegisterIDName(284, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ReceiveMissionSectionReward_Ask));
                RegisterIDName(1435, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_Sync_MissionSectionProc));
                RegisterIDName(1434, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_Sync_MissionSectionReward));
                RegisterIDName(1437, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowBloodTips));
                RegisterIDName(285, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RenewShouHu_Ask));
                RegisterIDName(1438, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RenewShouHu_Ret));

                // 1454 to 1457 are in order. 286 pairs with 1457, 287 with 1463, 288 with 1466 and
                // 289 with 1474, so the gap grows as the asks climb.
                RegisterIDName(1454, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_Sync_CSEvaluation));
                RegisterIDName(1455, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowShouHu));
                RegisterIDName(1456, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_EndShouHu));
                RegisterIDName(286, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenLevelGiftPanel_Ask));
                RegisterIDName(1457, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenLevelGiftPanel_Ret));
                RegisterIDName(1462, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenBoxInfo));
                RegisterIDName(287, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_Recharge_Ask));
                RegisterIDName(1463, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_Recharge_Ret));
                RegisterIDName(288, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_GetRoundMissionReward_Ask));
                RegisterIDName(1466, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetRoundMissionReward_Ret));
                RegisterIDName(289, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ShenQiRenZhu_Ask));
                RegisterIDName(1474, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShenQiRenZhu_Ret));
                // 1476 is registered before 1475. 290 pairs with 1477, and 1478 shares the
                // NoticeEquip stem with no ask.
                RegisterIDName(1476, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TriggerPassiveSkill));
                RegisterIDName(1475, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_VipLevel));
                RegisterIDName(290, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_DropNotice_Ask));
                RegisterIDName(1477, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DropNotice_Ret));
                RegisterIDName(1478, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_LookNoticeEquip_Ret));


                // 372 CG_WorldDropNotice_Ask pairs with 1579. 1580 uses the stem
                // LookWordNoticeEquip, spelled Word, not World.
                RegisterIDName(372, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_WorldDropNotice_Ask));
                RegisterIDName(1579, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldDropNotice_Ret));
                RegisterIDName(1580, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_LookWordNoticeEquip_Ret));

                // 1479 GC_VipProbation and 291 CG_VipProbation share a name except for the prefix.
                // 292 pairs with 1480 and 293 with 1482.
                RegisterIDName(1479, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_VipProbation));
                RegisterIDName(291, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_VipProbation));
                RegisterIDName(292, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_PushSet_Ask));
                RegisterIDName(1480, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_PushSet_Ret));
                RegisterIDName(1481, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeShouHu));
                RegisterIDName(293, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BagTreasure_Ask));
                RegisterIDName(1482, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BagTreasure_Ret));
                RegisterIDName(1483, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TodayConsumption));

                RegisterIDName(1484, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_XiLianFuBenEnd));
                RegisterIDName(1486, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_XiLianFuBenStage));
                RegisterIDName(298, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_KingMoBai_Ask));
                RegisterIDName(1488, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_KingMoBai_Ret));
                RegisterIDName(1492, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_MoBaiSkillCD_Ret));

                RegisterIDName(1493, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateKingNpc));

                RegisterIDName(299, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_KingMessage_Ask));
                RegisterIDName(1489, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_KingMessage_Ret));
                RegisterIDName(1490, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BroadCastKingMsg_Ret));
                RegisterIDName(300, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeShenTong_Ask));

                // 302 CG_DuiHuanCode_Ask has no reply. 303 pairs with 1501, 304 with 1502, and 305
                // with 1503, at a steady offset of 1198.
                RegisterIDName(302, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_DuiHuanCode_Ask));

                RegisterIDName(303, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_YueKa_Ask));
                RegisterIDName(1501, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_YueKa_Ret));

                RegisterIDName(304, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_VIPInvest_Ask));
                RegisterIDName(1502, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_VIPInvest_Ret));
                RegisterIDName(305, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_YuanBaoInvest_Ask));

                RegisterIDName(1503, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_YuanBaoInvest_Ret));
                RegisterIDName(1517, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncChampionAvatar));
                RegisterIDName(1516, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncCollectActivityInfo));




                // 306 CG_ExchangeGift_Req pairs with 1515 GC_ExchangeGift_Ask: here the CG_ type
                // ends _Req and the GC_ type ends _Ask. Asks 309 and 310 have no reply named after
                // them.
                RegisterIDName(306, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ExchangeGift_Req));
                RegisterIDName(1515, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ExchangeGift_Ask));
                RegisterIDName(309, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_GetKaiFuPaiHangReward_Ask));
                RegisterIDName(310, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_GetKaiFuPaiHang_Ask));
                RegisterIDName(1520, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateKaiFuPaiHangRank));
                RegisterIDName(1521, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_InitKaiFuPaiHangRankInfo));


                // 1441 to 1447 are the JuHun GC_ types, answering asks 313 to 317 from the first
                // region at 1442 and 1444 to 1447.
                RegisterIDName(1441, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddNewJuHun));
                RegisterIDName(1442, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipJuHun_Ret));
                RegisterIDName(1443, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnLockJuHunHole));
                RegisterIDName(1444, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_LevelUpJuHun_Ret));
                RegisterIDName(1445, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnEquipJuHun_Ret));
                RegisterIDName(1446, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DecomposeJuHun_Ret));
                RegisterIDName(1447, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ComposeJuHun_Ret));

                RegisterIDName(1448, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RechargeGift_Ret));
                RegisterIDName(1449, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateRechargeGiftTime));


                // 328 and 329 pair with 1532 and 1533. 1538 GC_AddShenShouItem is registered
                // before the ShenShou asks 330 to 333, which pair with 1539 to 1542.
                RegisterIDName(328, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenTianXingBaoGe_Ask));
                RegisterIDName(329, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_JianBao_Ask));
                RegisterIDName(1532, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenTianXingBaoGe_Ret));
                RegisterIDName(1533, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_JianBao_Ret));

                RegisterIDName(1538, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddShenShouItem));
                RegisterIDName(330, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipShenShouItem_Ask));
                RegisterIDName(1539, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipShenShouItem_Ret));
                RegisterIDName(331, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_QuickUnEquipShenShouItem_Ask));
                RegisterIDName(1540, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_QuickUnEquipShenShouItem_Ret));
                RegisterIDName(332, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_SelectShenShou_Ask));
                RegisterIDName(1541, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SelectShenShou_Ret));
                RegisterIDName(333, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_AddShenShouSelectCount_Ask));
                RegisterIDName(1542, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddShenShouSelectCount_Ret));

                // 334 pairs with 1543. 335 CG_SellShenShouItem and 1544 GC_DeleteShenShouItem
                // share the ShenShou stem with different verbs.
                RegisterIDName(334, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_StrengthenShenShouItem_Ask));
                RegisterIDName(1543, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_StrengthenShenShouItem_Ret));
                RegisterIDName(335, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_SellShenShouItem));
                RegisterIDName(1544, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DeleteShenShouItem));
                RegisterIDName(1531, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenHunGe_Ret));
                // 1519 CG_Suggest is a top-level CG_ type above 1000. 307 pairs with 1545, 301
                // with 1537 and 321 with 1450.
                RegisterIDName(1519, typeof(CG_Suggest));
                RegisterIDName(307, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_TimeLimitActivity_Ask));
                RegisterIDName(1545, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TimeLimitActivity_Ret));
                RegisterIDName(301, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RechargeAndConsumeActivity_Ask));
                RegisterIDName(1537, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RechargeAndConsumeActivity_Ret));
                RegisterIDName(321, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_YunGou_Ask));
                RegisterIDName(1450, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_YunGou_Ret));

                // 1530 and 322 share the name ChangeActiveChangeShenTong except for the prefix,
                // and the GC_ type has the higher id.
                RegisterIDName(1530, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeActiveChangeShenTong));

                RegisterIDName(322, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeActiveChangeShenTong));

                // 320 CG_JuHunCopyScene_Ask pairs with 1452. 1453 keeps _Ask on a GC_ type, so the
                // suffix can't be used to tell the direction from the id.
                RegisterIDName(1451, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncReducePkValueTime));
                RegisterIDName(1452, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_JuHunCopyScene_Ret));
                RegisterIDName(320, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_JuHunCopyScene_Ask));
                RegisterIDName(1453, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncJuHunCopySceneDate_Ask));
                RegisterIDName(1524, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_LevelUpTianFu_Ret));
                RegisterIDName(1525, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ResetTianFu_Ret));
                RegisterIDName(1526, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddTianFuPoint));
                RegisterIDName(1527, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_XianShiQiangGou_Ret));
                RegisterIDName(1547, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncFestivalBossData));

                // 1529 GC_LadderSelectTarget is top-level. 3001 GL_UpdateSoloPlayer opens the 3000
                // band, where the prefixes GL_, LG_, LGC_, GLG_ and CGL_ appear alongside CG_ and
                // GC_.
                RegisterIDName(1529, typeof(GC_LadderSelectTarget));
                RegisterIDName(3001, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GL_UpdateSoloPlayer));

                RegisterIDName(1528, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SwitchServer)); 

                RegisterIDName(3002, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GL_ApplySoloMatch));


                // 3051 to 3056 alternate GL_ and LG_. Each GL_ type sits on an odd id and each LG_
                // type on an even id.
                RegisterIDName(3051, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GL_ApplyMultiMatch));
                RegisterIDName(3052, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.LG_ApplyMultiMatch_Ret));
                RegisterIDName(3053, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.LG_CreateBattle));
                RegisterIDName(3054, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GL_CreateBattle_Ret));
                RegisterIDName(3055, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.LG_JoinBattle));
                RegisterIDName(3056, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GL_JoinBattle_Ret));

                // 3003 to 3005 continue the solo match sequence started at 3002. 3004 is a CG_
                // type in the 3000 band.
                RegisterIDName(3003, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.LG_SoloMatchStart));
                RegisterIDName(3004, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ApplySoloMatch));
                RegisterIDName(3005, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.LG_ApplySoloMatch_Ret));

                // 3006 to 3009 precede 3020 to 3022. 3010 to 3019 are used by other entries
                // elsewhere in this method, so the 3000 band is shared between features.
                RegisterIDName(3006, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.LGC_LadderMatchComplete));
                RegisterIDName(3007, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.LGC_LadderMatchTimeOut));
                RegisterIDName(3008, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_EnterLadder));
                RegisterIDName(3009, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_Ladder_Round_Result));
                RegisterIDName(3020, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GLG_SoloMatchReady));
                RegisterIDName(3021, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GLG_SoloMatchEnd));
                RegisterIDName(3022, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GL_UpdatePlayerLadder1v1Score));

                RegisterIDName(338, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_LadderMatch_Ask));
                RegisterIDName(3010, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_LadderMatch_Ret));

                RegisterIDName(339, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_SwitchServer));
                RegisterIDName(3011, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_LadderData));
                RegisterIDName(3012, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_LadderData));



                // 3023 to 3026 alternate CGL_ and LGC_. 1052 GC_DetailAttribute_Ladder is
                // registered here, though 1050 and 1051 are registered near 1125.
                RegisterIDName(3023, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CGL_RequstLadderRank));
                RegisterIDName(3024, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.LGC_RetLadderRank));
                RegisterIDName(3025, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CGL_RequstCharDetail));
                RegisterIDName(3026, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.LGC_RetCharDetail));
                RegisterIDName(1052, typeof(GC_DispatchEventList.GC_DetailAttribute_Ladder));

                // The payment asks 326 and 340 pair with 3013 and 3019. 1536 and 3018 are single
                // GC_ types, and 327 CG_PrintBehaviorLog has no reply.
                RegisterIDName(326, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_PaymentVerify_Ask));
                RegisterIDName(3013, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_PaymentVerify_Ret));

                RegisterIDName(340, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RechargeOrderId_Ask));
                RegisterIDName(3019, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RechargeOrderId_Ret));

                RegisterIDName(1536, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_CheckConsumptionItem));

                RegisterIDName(3018, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowScencGuidEffect));
                RegisterIDName(327, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_PrintBehaviorLog));

                // 336 pairs with 1523 and 337 with 1546. 362 pairs with 1571, an offset of 1209.
                RegisterIDName(336, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_TreasurePlace_Ask));
                RegisterIDName(1523, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TreasurePlace_Ret));

                RegisterIDName(337, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ActivityAvatar_Ask));
                RegisterIDName(1546, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ActivityAvatar_Ret));

                RegisterIDName(362, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipGhost_Ask));
                RegisterIDName(1571, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipGhost_Ret));

                // 341 pairs with 1548, 342 with 1549 and 343 with 1551. 1550 GC_AddNewArtifact
                // sits between them with no ask.
                RegisterIDName(341, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeName_Ask));
                RegisterIDName(1548, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChangeName_Ret));

                RegisterIDName(342, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ArtifactLevelUp_Ask));
                RegisterIDName(1549, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ArtifactLevelUp_Ret));
                RegisterIDName(1550, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddNewArtifact));

                RegisterIDName(343, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_SelectArtifact_Ask));
                RegisterIDName(1551, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SelectArtifact_Ret));

                // 356 pairs with 1553. 1552 GC_AddJingXiXianGou is registered before its ask and
                // has no ask of its own.
                RegisterIDName(1552, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddJingXiXianGou));

                RegisterIDName(356, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyJingXiXianGou_Ask));
                RegisterIDName(1553, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyJingXiXianGou_Ret));
         
                
                // 357 pairs with 3028 in the 3000 band, while 358 CG_OppoPrintPoint_Ask has no
                // reply.
                RegisterIDName(357, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_DrawOppoReward_Ask));
                RegisterIDName(3028, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DrawOppoReward_Ret));


                RegisterIDName(358, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OppoPrintPoint_Ask));


                // 359 CG_RequestWorldCupData goes with 1559 GC_WorldCupData_Ret. 360 pairs with
                // 1562 and 361 with 1563, and 1564 stands alone.
                RegisterIDName(359, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestWorldCupData));

                RegisterIDName(360, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BetWorldCup_Ask));
                RegisterIDName(1559, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldCupData_Ret));
                RegisterIDName(1560, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldCupShopData_Ret));
                RegisterIDName(1561, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldCupRank_Ret));
                RegisterIDName(1562, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BetWorldCup_Ret));


                RegisterIDName(361, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyWorldCupShopItem));
                RegisterIDName(1563, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyWorldCupShopItem_Ret));

                RegisterIDName(1564, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldCupMatchChange));

                // 364 to 366 pair with 1572 to 1574 at a steady offset of 1208.
                RegisterIDName(364, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_GoToPosition));
                RegisterIDName(1572, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GoToPosition));

                RegisterIDName(365, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_GuildZhaoJi_Ask));
                RegisterIDName(1573, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildZhaoJi_Ret));

                RegisterIDName(366, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipZhuHun_Ask));
                RegisterIDName(1574, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipZhuHun_Ret));

                // The BenYuan asks are CG_ types at 3029 to 3033. 3029 and 3030 pair with 3034 and
                // 3035, while 3031 to 3033 pair with 1556 to 1558. 419 CG_BenYuanSell_Ask is a low
                // id.
                RegisterIDName(3029, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipBenYuan));
                RegisterIDName(3030, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_UnEquipBenYuan));
                RegisterIDName(3031, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BenYuanItemLevelUp));
                RegisterIDName(3032, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BenYuanItemStepUp));
                RegisterIDName(3033, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BenYuanCompound));
                RegisterIDName(3034, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipBenYuan_Ret));
                RegisterIDName(3035, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnEquipBenYuan_Ret));
                RegisterIDName(1554, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DeleteBenYuanItem));
                RegisterIDName(1555, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddBenYuanItem));
                RegisterIDName(1556, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BenYuanItemLevelUp_Ret));
                RegisterIDName(1557, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BenYuanItemStepUp_Ret));
                RegisterIDName(1558, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BenYuanCompound_Ret));
                RegisterIDName(419, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BenYuanSell_Ask));

                // 367 to 369 pair with 1575 to 1577 at an offset of 1208. 370
                // CG_LingBaoDecompose_Ask has no reply.
                RegisterIDName(367, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_UnlockLingBao_Ask));
                RegisterIDName(368, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_LingBaoLevelUp_Ask));
                RegisterIDName(369, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_LingBaoQiLing_Ask));
                RegisterIDName(370, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_LingBaoDecompose_Ask));
                RegisterIDName(1575, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnlockLingBao_Ret));
                RegisterIDName(1576, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_LingBaoLevelUp_Ret));
                RegisterIDName(1577, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_LingBaoQiLing_Ret));

                // 1578 is registered before its ask 371. 375 pairs with 1584, and 1585
                // GC_RequestMarry_Ret answers 231 from the marriage block above.
                RegisterIDName(1578, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GuildHorn_Ret));
     
                RegisterIDName(371, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_GuildHorn_Ask));
                RegisterIDName(375, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_MyMarry_Ask));
                RegisterIDName(1584, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_MyMarry_Ret));
                RegisterIDName(1585, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RequestMarry_Ret));

                // 3036 to 3050 are SS_ types. 3048 is registered before 3047, so this run, too,
                // must be searched, not counted.
                RegisterIDName(3036, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.SS_WorldDropNotice));
                RegisterIDName(3037, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.SS_WorldBossDie));

                RegisterIDName(3038, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.SS_WorldBossDateDel));
                RegisterIDName(3039, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.SS_UpdateWorldInfo));

                RegisterIDName(3040, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.SS_SyncWorldInfo));
                RegisterIDName(3041, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.SS_ReqGoIsland));

                RegisterIDName(3042, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.SS_RetGoIsland));
                RegisterIDName(3043, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.SS_TransToOtherWorldMsg));

                RegisterIDName(3044, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.SS_SaveDataToNativeServer));

                RegisterIDName(3045, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.SS_GoBackToNativeServer));
                RegisterIDName(3046, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.SS_OtherWorldChatMsg));
                RegisterIDName(3048, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.SS_OtherWorlSystemMsg));
                RegisterIDName(3047, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.SS_RefreshWorldBossDAU));

                RegisterIDName(3049, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.SS_SyncWorldBossRefresh));

                RegisterIDName(3050, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.SS_RefreshTuTengTime));

                // 3067 and 3068 continue the SS_ run after the 3051 to 3066 ids used elsewhere.
                // 3067 shares its name after the prefix with 425 CG_RefreshShenShiTuTengTime.
                RegisterIDName(3067, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.SS_RefreshShenShiTuTengTime));
               


                RegisterIDName(3068, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.SS_RefreshShenShiBossTime));

                // 373 CG_LookOtherWorldPlayer stands alone. 1583 GC_WorldServerList_Ret has no ask
                // of the same stem.
                RegisterIDName(373, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_LookOtherWorldPlayer));


                RegisterIDName(1583, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_WorldServerList_Ret));


                // 386 CG_GoToWanMoDao and 1608 GC_WanMoDaoBossRefresh share only the WanMoDao
                // stem.
                RegisterIDName(386, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_GoToWanMoDao));

                //-- 万魔岛
                RegisterIDName(1608, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_WanMoDaoBossRefresh));


                // 374 goes with 1581 and 1582. 1596 GC_UpdateItemUseCount_Ret has no ask in this
                // list.
                RegisterIDName(374, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestFuLiDaTingReward));

                RegisterIDName(1581, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_FuLiDaTingData));
                RegisterIDName(1582, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ReceiveFuLiDaTingReward));

                RegisterIDName(1596, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateItemUseCount_Ret));

                // 387 pairs with 1598, and 1599 is a second reply. 388 CG_SendKiss_Ask has no
                // same-stem reply; 1600 and 1601 follow it.
                RegisterIDName(387, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_SendFlower_Ask));
                RegisterIDName(1598, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SendFlower_Ret));
                RegisterIDName(1599, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetFlower_Ret));

                RegisterIDName(388, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_SendKiss_Ask));
                RegisterIDName(1600, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_FlowerEffect_Ret));
                RegisterIDName(1601, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_FireWork_Ret));
                RegisterIDName(1609, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RefreshVersionInfo));
                // 393 pairs with 1610 and 394 to 398 with 1611 to 1615, an offset of 1217. 399
                // pairs with 1617, 400 with 1618 and 401 with 1619, where the offset becomes 1218.
                RegisterIDName(393, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenShenWangShiLian));
                RegisterIDName(1610, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenShenWangShiLian));
                RegisterIDName(394, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipJieYuan_Ask));
                RegisterIDName(1611, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipJieYuan_Ret));
                RegisterIDName(395, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_UnEquipJieYuan_Ask));
                RegisterIDName(1612, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnEquipJieYuan_Ret));
                RegisterIDName(396, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RefreshJieYuanNewStat_Ask));
                RegisterIDName(1613, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RefreshJieYuanNewStat_Ret));
                RegisterIDName(397, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_JieYuanLevelUp_Ask));
                RegisterIDName(1614, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_JieYuanLevelUp_Ret));
                RegisterIDName(398, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_DecomposeJieYuan_Ask));
                RegisterIDName(1615, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DecomposeJieYuan_Ret));
                RegisterIDName(1616, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddJieYuanItem));
                RegisterIDName(399, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_AddJieSoulStone_Ask));
                RegisterIDName(1617, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddJieSoulStone_Ret));
                RegisterIDName(1626, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DeleteJieYuanItem));
                RegisterIDName(400, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ShengLingUnLock));
                RegisterIDName(1618, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShengLingUnLock));
                RegisterIDName(401, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ShengLingLevelUp_Ask));
                RegisterIDName(1619, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShengLingLevelUp_Ret));
                // 402 goes with 1620. 403, 404, 425 and 428 reset or refresh with no named reply.
                // 404 CG_RefreshTuTengTime shares its name after the prefix with 3050
                // SS_RefreshTuTengTime.
                RegisterIDName(402, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ShengLingCopyScen));
                RegisterIDName(1620, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncShengLingData));
                RegisterIDName(403, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ResetYiLuoZhanJingScenePoint));
                RegisterIDName(404, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RefreshTuTengTime));
                RegisterIDName(1621, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateDuoMaoMaoInfo));
                RegisterIDName(425, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RefreshShenShiTuTengTime));
                RegisterIDName(1662, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RefreshShenShiBoss));
                // 405 CG_RequestLevelSealLevelUp is followed by 1622 and 1623, which carry the
                // LevelSeal stem without a matching suffix.
                RegisterIDName(405, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestLevelSealLevelUp));
                RegisterIDName(1622, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_LevelSealExp));
                RegisterIDName(1623, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_LevelSeal));
                RegisterIDName(428, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ResetShenShiKuangMaiScenePoint));
                RegisterIDName(1624, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ClearEvent));
                RegisterIDName(1625, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GroupPointOwnerChange));
                // 406 pairs with 1628 and 407 with 1630. 1627, 1629 and 1631 are single GC_ types.
                RegisterIDName(1627, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncPeiShiData));
                RegisterIDName(406, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_Peishi_Ask));
                RegisterIDName(1628, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_PeiShi_Ret));
                RegisterIDName(1629, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateShenWangYouLeChangStage));
                RegisterIDName(407, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_JieYuanCompound_Ask));
                RegisterIDName(1630, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_JieYuanCompound_Ret));
                RegisterIDName(1631, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncXingHunData));
                RegisterIDName(1632, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_Add_TeZhi));
                RegisterIDName(1633, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_Del_TeZhi));
                // 408 pairs with 1634 and 411 with 1635, a GC_ type ending _Req. 412 pairs with
                // 1637 and 414 with 1638. 409, 410, 413 and 415 have no named reply.
                RegisterIDName(408, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_TeZhiOpt_Ask));
                RegisterIDName(1634, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_TeZhiOpt_Ret));
                RegisterIDName(409, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_XingHunLevelUp));
                RegisterIDName(410, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChangeXingHunUnit));
                RegisterIDName(411, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_BuyXHLevelUpCount));
                RegisterIDName(1635, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BuyXHLevelUpCount_Req));
                RegisterIDName(1636, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncXingHunLevelUpData));
                RegisterIDName(412, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenMingGe_Ask));
                RegisterIDName(1637, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenMingGe_Ret));
                RegisterIDName(413, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_TeZhiFenJie));
                RegisterIDName(414, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ZhuanJingOpt_Ask));
                RegisterIDName(1638, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ZhuanJingOpt_Ret));
                RegisterIDName(415, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ZhuanJingFenJie));
                // 416 GC_ZhuanJingCostUpdate is a GC_ type with a low id. The ChiJi GC_ ids 1641
                // to 1647 then follow in order.
                RegisterIDName(416, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ZhuanJingCostUpdate));
                RegisterIDName(1641, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChiJiStartcountDown));
                RegisterIDName(1642, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_InitChiJiPlayerList));
                RegisterIDName(1643, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChiJiPlayerDie));
                RegisterIDName(1644, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateChiJiSuoQuan));
                RegisterIDName(1645, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateChiJiGameStage));
                RegisterIDName(1646, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UpdateRuMoInfo));
                RegisterIDName(1647, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddChiJiEffect));
                // 417 CG_ChiJiMatch_Ask has no reply. 418 pairs with 1639, and 3057 and 3058 bring
                // SS_ and GLG_ types into the middle of the ChiJi run.
                RegisterIDName(417, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChiJiMatch_Ask));
                RegisterIDName(418, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_GetGongChengBossInfo_Ask));
                RegisterIDName(1639, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetGongChengBossInfo_Ret));
                RegisterIDName(3057, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.SS_RefreshGongChengBossLevel));
                RegisterIDName(1640, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BossGongChengInfo));
                RegisterIDName(3058, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GLG_ChiJiEnd));
                RegisterIDName(1648, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChiJiFly));
                RegisterIDName(3059, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GL_ChiJiGameStart));
                RegisterIDName(1649, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_BossGongChengEnd));
                RegisterIDName(1650, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowChiJiEndPanel));
                RegisterIDName(1651, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GongChengMonsterDele));
                RegisterIDName(1652, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ShowChiJiTips));
                RegisterIDName(1653, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_GetNewEmotion));
                // 3060 to 3066 alternate GL_ and LG_, with GL_ on even ids here, unlike 3051 to
                // 3056 above. So the parity of an id does not fix its prefix.
                RegisterIDName(3060, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GL_KuaFuActivityMatch));
                RegisterIDName(3061, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.LG_KuaFuActivityStart_Ask));
                RegisterIDName(3062, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GL_KuaFuActivityStart_Ret));
                RegisterIDName(3063, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.LG_KuaFuActivityJoin_Ask));
                RegisterIDName(3064, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GL_KuaFuActivityJoin_Ret));
                RegisterIDName(3065, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.LG_KuaFuActivityApplyMatch));
                RegisterIDName(3066, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GL_KuaFuActivityEnd));
                // 422 is registered next to 1655 GC_KuaFuActivityData. 1656, 1658 and 1654 are
                // listed out of numeric order.
                RegisterIDName(422, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RequestKuaFuActivityMach));
                RegisterIDName(1655, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_KuaFuActivityData));
                RegisterIDName(1656, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddSkillCount));
                RegisterIDName(1658, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_StarSoulFly_Ret));
                RegisterIDName(1654, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SyncFestivalGroupPointData));
                // 426 pairs with 1663 and 427 with 1664. 421 pairs with 1657, 423 with 1660 and
                // 424 with 1661, and 1659 is a GC_ type on its own.
                RegisterIDName(426, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_ChaoFanXunBao_Ask));
                RegisterIDName(1663, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_ChaoFanXunBao_Ret));
                RegisterIDName(427, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenChaoFanXunBao_Ask));
                RegisterIDName(1664, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_OpenChaoFanXunBao_Ret));
                RegisterIDName(1665, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_SendChaoFanXunBaoValue));
                RegisterIDName(421, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_DiamondCuiLian_Ask));
                RegisterIDName(1657, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondCuiLian_Ret));
                RegisterIDName(1659, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondCuiLianLevelSync));
                RegisterIDName(423, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_DiamondChaiJie_Ask));
                RegisterIDName(1660, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DiamondChaiJie_Ret));
                RegisterIDName(424, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_StrengthenDiamond_Ask));
                RegisterIDName(1661, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_StrengthenDiamond_Ret));
                // 429 CG_OpenShopPanel has no reply. It is separate from the shop asks 70 to 73
                // near the top.
                RegisterIDName(429, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_OpenShopPanel));


                // The XingZhang asks 430 to 437 pair with 1667 to 1674 at an offset of 1237. 438
                // pairs with 1677, an offset of 1239, and 1675/1676 sit between with no ask.
                RegisterIDName(430, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_EquipXingZhang_Ask));
                RegisterIDName(1667, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_EquipXingZhang_Ret));
                RegisterIDName(431, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_UnEquipXingZhang_Ask));
                RegisterIDName(1668, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnEquipXingZhang_Ret));
                RegisterIDName(1675, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_AddXingZhangItem));
                RegisterIDName(1676, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_DeleteXingZhangItem));
                RegisterIDName(438, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_RefreshXingZhangNewStat_Ask));
                RegisterIDName(1677, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_RefreshXingZhangNewStat_Ret));
                RegisterIDName(432, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_XingZhangItemLevelUp_Ask));
                RegisterIDName(1669, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_XingZhangItemLevelUp_Ret));
                RegisterIDName(433, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_XingZhangItemStepUp_Ask));
                RegisterIDName(1670, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_XingZhangItemStepUp_Ret));
                RegisterIDName(434, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_FavXingZhang_Ask));
                RegisterIDName(1671, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_FavXingZhang_Ret));
                RegisterIDName(435, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_UnFavXingZhang_Ask));
                RegisterIDName(1672, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_UnFavXingZhang_Ret));
                RegisterIDName(436, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_XingZhangChangeSeasonAttrType_Ask));
                RegisterIDName(1673, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_XingZhangChangeSeasonAttrType_Ret));
                RegisterIDName(437, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_XingZhangDecompose_Ask));
                RegisterIDName(1674, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_XingZhangDecompose_Ret));

                // The StarSky asks are registered as 440, 443, 441, 444, 445, 446. Their replies
                // 1678, 1680, 1679, 1681 and 1682 are likewise out of order.
                RegisterIDName(440, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyLevelUp_Ask));
                RegisterIDName(443, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyMoneyTree_Ask));
                RegisterIDName(441, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyUnLockSkill_Ask));
                RegisterIDName(444, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyYinSKillBag_Ask));
                RegisterIDName(445, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyFenJie_Ask));
                RegisterIDName(446, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.CG_StarSkyFangAn_Ask));

                RegisterIDName(1678, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_StarSkyLevelUp_Ret));
                RegisterIDName(1680, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_StarSkyMoneyTree_Ret));
                RegisterIDName(1679, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_StarSkyYinSKillBag_Ret));
                RegisterIDName(1681, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_StarSkySkill_Ret));
                RegisterIDName(1682, typeof(GC_DispatchEventList.GC_SearchFriend_Ret.GC_StarSkyFangAn_Ret));

                #endregion
            }
            // Both branches end here, so Init reports true whether it registered everything just
            // now or skipped the block on a later call.
            return true;
        }

        /// <summary>
        /// A public pass-through that forwards an id and a Type to ProtoNetSerializeHelper and
        /// returns its bool unchanged. Init ignores that bool, but a caller using this method
        /// directly can check it. Calling it does not touch s_Inited, so it works before or after
        /// Init.
        /// </summary>
        static public bool RegisterIDName(int id, Type msgtype)
        {
            return ProtoNetSerializeHelper.RegisterIDName(id, msgtype);
        }

        /// <summary>
        /// A static field initializer runs before the class is first used. Console.WriteLine is
        /// passed as a method group, and the compiler picks the overload that fits the delegate
        /// type MyLogger's constructor takes.
        /// </summary>
        public static MyLogger myLog = new MyLogger(Console.WriteLine);
        /// <summary>
        /// Starts false, so the first Init call does the registering. Init sets it to true and
        /// nothing in this class resets it, so the registration block runs at most once for the
        /// class's static state.
        /// </summary>
        static bool s_Inited = false;
    }
}
