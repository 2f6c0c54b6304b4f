/*
 * Collects shared object, scene, UI, combat-display and panel-tab identifiers under one static
 * class. Two styles are mixed. Nested static classes hold int constants, which compare directly
 * with ints. Nested enums declare aliases with = to an earlier member. In both styles several
 * names may share one value and duplicates are never rejected, so a new entry must choose its
 * number by hand.
 */
namespace Games.GlobeDefine
{
    public static class GameDefine_Globe
    {
        /// <summary>
        /// Fake object type ids from 0 to 34. UI, Normal, Default and Player also have alias names
        /// that always carry the same value.
        /// </summary>
        public static class EFakeObjType
        {
            public const int eEquip_None = 0;
            public const int Effect_None = 1;
            public const int FOT_NONE = 2;
            public const int FAKEOBJTYPE_Human = 3;
            public const int EFakeObj_PetDevelop = 4;
            public const int UI = 5;
            public const int FOT_UI = UI;
            public const int EFOT_Display = 6;
            public const int EM_FakeObjType_WorldBossSelect = 7;
            public const int Normal = 8;
            /// <summary>
            /// FakeObjType_Normal and FakeObj_Normal are two more aliases of Normal; all three
            /// names are 8.
            /// </summary>
            public const int FakeObjType_Normal = Normal;
            public const int FakeObj_Normal = Normal;
            public const int BossShun = 9;
            public const int EFOT_BODY = 10;
            public const int Other = 11;
            public const int FOT_NPC = 12;
            public const int EFOT_OTHER_PLAYER = 13;
            public const int EFOT_BASE = 14;
            public const int FAKEOBJ_TYPE_LINGBAO = 15;
            public const int PERSON_TYPE = 16;
            public const int mainshow = 17;
            public const int EFOT_OBJ_ONLY = 18;
            public const int EUOBJTYPE_PLAYER = 19;
            public const int Default = 20;
            public const int EFOT_Default = Default;
            public const int EFOTP_XingHun = 21;
            public const int EFakeObj_Avatar = 22;
            public const int eFakeObjType_RoleShow = 23;
            public const int Env = 24;
            public const int EFakeObj_Puppet = 25;
            public const int FAKEOBJ_TYPE0 = 26;
            public const int EFOT_PERFAB = 27;
            public const int Player = 28;
            /// <summary>
            /// PLAYER differs from Player only by case, which C# treats as a separate name; both
            /// are 28.
            /// </summary>
            public const int PLAYER = Player;
            public const int EFOT_Monster = 29;
            public const int EFOT_Internal = 30;
            public const int EFakeObjType_NotSet = 31;
            public const int OBJ_NGUI_MODEL = 32;
            public const int EFOT_BOSS = 33;
            public const int DiscDisplay = 34;
        }

        /// <summary>
        /// A single copy-scene kind, Artifact, at 0.
        /// </summary>
        public enum AttrLessCopySceneType
        {
            Artifact = 0,
        }

        /// <summary>
        /// Scene types 0 to 6; PVE is 0, so a zero-initialized SCENE_TYPE field reads as PVE.
        /// </summary>
        public enum SCENE_TYPE
        {
            PVE = 0,
            TYPE_GUILD = 1,
            TYPE_CITY = 2,
            TYPE_FIELD = 3,
            COMMON_TOWN = 4,
            SCENE_TYPE_PVP = 5,
            SCENE_TYPE_SINGLECOPY = 6,
        }

        /// <summary>
        /// Panel call types; NULL (0) and NONE (1) are separate values, not aliases, so they do not
        /// compare equal.
        /// </summary>
        public enum EPanelsCallType
        {
            NULL = 0,
            NONE = 1,
            EPCT_INVALID = 2,
            EPCT_INIT = 3,
        }

        public enum ShopPanelTabType
        {
            CardPanelJiFenTabShop = 0,
            EShop_Super_Index = 1,
            ChengTab = 2,
            HuiTab = 3,
            CeShiTab = 4,
            JIFENTab = 5,
            ShopChongZhiPanel = 6,
        }

        /// <summary>
        /// Tab_Invalid is 0, the default of an unset field; Tab_Inlay aliases Inlay, so both are 1.
        /// </summary>
        public enum TattooPanelTabType
        {
            Tab_Invalid = 0,
            Inlay = 1,
            Tab_Inlay = Inlay,
            CuiLian = 2,
            ChaiJie = 3,
            StrengthenDiamond = 4,
            Tab_Strength = 5,
            Tab_Forge = 6,
            Tab_Tactics = 7,
            Tab_Book = 8,
            Tab_EquipGhost = 9,
            Tab_EquipZhuHun = 10,
            Tab_Grain = 11,
        }

        /// <summary>
        /// Hide mask ids as int constants 0 to 9, each a distinct consecutive value; HIDE_NPC is
        /// the only alias and equals HMask_Npc (1).
        /// </summary>
        public static class HideMask
        {
            public const int HMask_AllEntity = 0;
            public const int HMask_Npc = 1;
            public const int HIDE_NPC = HMask_Npc;
            public const int HMask_AnotherPlayer = 2;
            public const int HIDE_SELF_VISIABLE = 3;
            public const int HIDE_OTHER_CHARATOR = 4;
            public const int HIDE_NAME_BOARD = 5;
            public const int HIDE_PET = 6;
            public const int HIDE_SHOUHU = 7;
            public const int HideMask_HeadInfo = 8;
            public const int HIDEMASK_OTHERPLAYER_NAME = 9;
        }

        /// <summary>
        /// Monster types; MST_WORLDBOSS, at 0, is the only entry and also the default of an unset
        /// field.
        /// </summary>
        public enum MONSTER_TYPE
        {
            MST_WORLDBOSS = 0,
        }

        /// <summary>
        /// Object type ids with many alias spellings. For example, OBJ_NPC, OBJTYPE_NPC and
        /// OBJ_TYPE_NPC are all 0, and four names share 4 with OBJ_MAINPLAYER.
        /// </summary>
        public static class OBJ_TYPE
        {
            public const int OBJ_NPC = 0;
            public const int OBJTYPE_NPC = OBJ_NPC;
            public const int OBJ_TYPE_NPC = OBJ_NPC;
            public const int OBJ_OTHERPLAYER = 1;
            public const int OBJ_TYPE_OTHERPLAYER = OBJ_OTHERPLAYER;
            public const int OBJTYPE_OTHERPLAYER = OBJ_OTHERPLAYER;
            public const int OBJ_TYPE_DROPITEM = 2;
            /// <summary>
            /// Here the alias runs the other way: OBJ_DROPITEM takes its value from
            /// OBJ_TYPE_DROPITEM (2).
            /// </summary>
            public const int OBJ_DROPITEM = OBJ_TYPE_DROPITEM;
            public const int OBJ_TYPE_APPEARANCE_PREVIEW = 3;
            public const int OBJ_MAINPLAYER = 4;
            public const int OBJ_TYPE_MAINPLAYER = OBJ_MAINPLAYER;
            public const int OBJ_TYPE_MAIN_PLAYER = OBJ_MAINPLAYER;
            public const int OBJTYPE_MAINPLAYER = OBJ_MAINPLAYER;
            public const int OBJ_TYPE_GROUP_POINT = 5;
            public const int OBJ_TERRANIN = 6;
            public const int OBJ_PLAYERROLE = 7;
            public const int OBJ_POINT_GROUP = 8;
            public const int OBJTYPE_OTHERNPC = 9;
            public const int OBJ_ITEM = 10;
            public const int OBJ_TYPE_STARSOUL = 11;
            /// <summary>
            /// OBJ_TYPE_PLAYER is 12, a value separate from both OBJ_OTHERPLAYER (1) and
            /// OBJ_MAINPLAYER (4).
            /// </summary>
            public const int OBJ_TYPE_PLAYER = 12;
        }

        /// <summary>
        /// Scene definitions: LOGIN aliases SD_LOGIN, so both are 1, and LOADING follows at 3.
        /// </summary>
        public enum SCENE_DEFINE
        {
            SD_XINSHOURUMENG = 0,
            SD_LOGIN = 1,
            LOGIN = SD_LOGIN,
            SD_NORMAL_FUBEN_QIANLONGDONG = 2,
            LOADING = 3,
        }

        /// <summary>
        /// Damage board kinds numbered 0 to 19 in declaration order, with no aliases.
        /// </summary>
        public enum DAMAGEBOARD_TYPE
        {
            DT_HURT_ACTOR = 0,
            DT_CRITHURT_ACTOR = 1,
            DT_HURT_PLAYER = 2,
            DT_CRITHURT_PLAYER = 3,
            DT_HUIXINHURT_PLAYER = 4,
            DT_HP_PLAYER = 5,
            DT_HUIXINHURT_ACTOR = 6,
            DT_IMPACT_DAMAGE = 7,
            EDT_Impact_Thorn_Damage = 8,
            EDT_Impact_Rebound_Damage = 9,
            EDT_Impact_Damageshield_Damage = 10,
            EDT_Impact_rubbing_damage = 11,
            DMG_EVADE_SHOW = 12,
            DMG_SHOWMISS = 13,
            DMG_NPC_EVADE_SHOW = 14,
            DMG_NPC_DODGE = 15,
            DMG_MOBAISONGHUA_KING = 16,
            DMG_MOBAI_KING = 17,
            DMG_TRIGGER_ELEME_SKILL = 18,
            DMG_TRIGGER_STARSOUL_SKILL = 19,
        }

        /// <summary>
        /// Animation states 0 to 35. OBJANIM_INVALID is 0, the default of an unset field. Several
        /// states carry two or three names; for example, OAS_DIE, OBJANIM_DIE and OBJ_ANIMSTATE_DIE
        /// are all 1.
        /// </summary>
        public enum OBJ_ANIMSTATE
        {
            OBJANIM_INVALID = 0,
            OAS_DIE = 1,
            OBJANIM_DIE = OAS_DIE,
            OBJ_ANIMSTATE_DIE = OAS_DIE,
            OAS_IDLE = 2,
            OBJ_ANIMSTATE_IDLE = OAS_IDLE,
            OAS_HURT = 3,
            STATE_NORMAL = 4,
            OBJANIM_NORMAL = STATE_NORMAL,
            OBJ_ANIMSTATE_RUN = 5,
            OBJANIM_WAIT = 6,
            STATE_STUN = 7,
            OBJ_ANIMSTATE_STUN = STATE_STUN,
            STATE_BACKWARD = 8,
            STATE_STAND_01 = 9,
            STATE_FLY_RUSHUP = 10,
            OBJANIM_WALK = 11,
            OBJANIM_RELAX = 12,
            OBJANIM_FLY_UP = 13,
            /// <summary>
            /// OBJANMI_FLY_IDLE (14), OBJANMI_FLY_IDLE1 (19), OBJANIM_FLY_IDLE1 (20) and
            /// OBJANIM_FLY_IDLE (25) are distinct values despite near-identical names, so picking a
            /// different spelling selects a different state.
            /// </summary>
            OBJANMI_FLY_IDLE = 14,
            OBJANIM_FLY_UP3 = 15,
            OBJANIM_FLY_UP1 = 16,
            OBJANIM_FAN = 17,
            OBJANIM_SWEAT = 18,
            OBJANMI_FLY_IDLE1 = 19,
            OBJANIM_FLY_IDLE1 = 20,
            OBJANIM_FLY_IDLE2 = 21,
            OBJANIM_HAPPY = 22,
            OBJANIM_NORMAL2 = 23,
            OBJANIM_NORMAL1 = 24,
            OBJANIM_FLY_IDLE = 25,
            OBJ_ANIMAL_SKILL = 26,
            OBJ_ANIMAL_DEAD = 27,
            OBJ_STATE_IDLE = 28,
            OBJ_ANIMSTATE_WAITING = 29,
            OBJ_ANIMSTATE_READY = 30,
            OBJ_ANIMSTATE_NONE = 31,
            OBJ_ANIMSTATE_STRIKEBACK = 32,
            OBJ_ANIMSTATE_KNOCKBACK = 33,
            OBJ_ANIMSTATE_KNOCKUP = 34,
            OBJ_ANIMSTATE_FLYBACK = 35,
        }

        /// <summary>
        /// Guide activation kinds: Func_Limit 0, EGAT_Mission_Accpet 1 and EGAT_Mission_Submit 2.
        /// </summary>
        public enum EGuideActiveType
        {
            Func_Limit = 0,
            EGAT_Mission_Accpet = 1,
            EGAT_Mission_Submit = 2,
        }

        /// <summary>
        /// Event definitions 0 to 7. This is a distinct enum type, so using one where EEventType is
        /// expected needs an explicit cast.
        /// </summary>
        public enum EVENT_DEFINE
        {
            EVENT_BEGIN_CHANGE_SCENE = 0,
            EVENT_END_CHANGE_SCENE = 1,
            EVENT_MISSION_COLLECTITEM = 2,
            EVENT_ATTACK_MONSTER = 3,
            EVENT_MAIL_ADD_ATTACH = 4,
            EVENT_ATTACH_DROPED = 5,
            EVENT_ADD_GUILDMEMBER = 6,
            EVENT_DEL_GUILDMEMBER = 7,
        }

        /// <summary>
        /// Flight states 0 to 9 in declaration order. TAKINGOFF2 is 4 and TAKINGOFF1 is 5, so the
        /// numeric suffixes do not follow the values.
        /// </summary>
        public enum FLY_STATE
        {
            FLY_STATE_FALLING = 0,
            READY_IDLE = 1,
            READY_FLY = 2,
            TAKINGOFF = 3,
            TAKINGOFF2 = 4,
            TAKINGOFF1 = 5,
            LANDED2 = 6,
            LANDED = 7,
            READY_LAND_FOWARD = 8,
            NOT_FLY = 9,
        }

        /// <summary>
        /// Values are 10, 20, 30 and 40; no member is 0, so an unset field holds a value none of
        /// them names.
        /// </summary>
        public enum EMenPaiType
        {
            EMenPai_10 = 10,
            EMenPai_20 = 20,
            EMenPai_30 = 30,
            EMenPai_40 = 40,
        }

        /// <summary>
        /// Name board colors 0 to 4; NAMEBOARD_RED is 0 and therefore the default.
        /// </summary>
        public enum ENameBoardType
        {
            NAMEBOARD_RED = 0,
            NAMEBOARD_GREEN = 1,
            NAMEBOARD_PINK = 2,
            NAMEBOARD_YELLOW = 3,
            NAMEBOARD_BLACK = 4,
        }

        /// <summary>
        /// Button logic types numbered 0 to 7 in declaration order, each distinct.
        /// </summary>
        public enum EGuidBtnLogicType
        {
            ST_FindNameOnly = 0,
            ST_FindNameContentItemId = 1,
            ST_FindNameContentName = 2,
            ST_FindNameContentMissionId = 3,
            ST_ActiveId = 4,
            ST_ActiveType = 5,
            ST_FindGameMenuId = 6,
            ST_FindNameContentScriptId = 7,
        }

        /// <summary>
        /// Declares no members; a variable of this type still holds an int, 0 by default, and other
        /// values reach it only by cast.
        /// </summary>
        public enum GuildPanelTabType
        {
        }

        /// <summary>
        /// Main property UI tabs 0 to 8. INVALID_TYPE is 8, not 0, so an unset field reads as
        /// MAIN_PROPER_UI_TYPE_TITLE.
        /// </summary>
        public enum MainProperUITabType
        {
            MAIN_PROPER_UI_TYPE_TITLE = 0,
            MAIN_PROPER_UI_TYPE_HONOR = 1,
            MAIN_PROPERTY_TAB_TYPE = 2,
            ACHIEVEMENT_TAB_TYPE = 3,
            TITLE_TAB_TYPE = 4,
            GOD_ENGINERY_TAB_TYPE = 5,
            JUHUN_TAB_TYPE = 6,
            LINGBAO_TAB_TYPE = 7,
            INVALID_TYPE = 8,
        }

        /// <summary>
        /// Panel tags 0 to 52 with many alias pairs. For example, Recharge and EXYC_Recharge are
        /// both 2, while XianYuRecharge (21) and Rechage (44) are separate values.
        /// </summary>
        public enum EXianYuPanelTag
        {
            EXYC_None = 0,
            NONE = EXYC_None,
            Error = 1,
            Recharge = 2,
            EXYC_Recharge = Recharge,
            OneRecharge = 3,
            OneConsume = 4,
            TotalRecharge = 5,
            TotalConsume = 6,
            AllPeople = 7,
            SignIn = 8,
            Fireworks = 9,
            /// <summary>
            /// FireWorks differs from Fireworks only by case and aliases it, so both are 9.
            /// </summary>
            FireWorks = Fireworks,
            FestivalMonster = 10,
            FestivalShop = 11,
            EXYC_FestivalShop = FestivalShop,
            TianXingBaoGe = 12,
            EXYC_TianXingBaoGe = TianXingBaoGe,
            XianShiQiangGou = 13,
            EXYC_XianShiQiangGou = XianShiQiangGou,
            TreasurePlace = 14,
            EXYC_TreasurePlace = TreasurePlace,
            TuanGou = 15,
            Rank = 16,
            XianYuNull = 17,
            XianYuFestivalSignIn = 18,
            XianYuYueKAGift = 19,
            XianYuFestivalDrop = 20,
            XianYuRecharge = 21,
            XianYuOneConsume = 22,
            XianYuTotalRecharge = 23,
            XianYuTotalConsume = 24,
            XianYuAllPeople = 25,
            XianYuFestivalShop = 26,
            XianYuFireWorksShop = 27,
            XianYuTianXingBaoGe = 28,
            XianYuXianShiQiangGou = 29,
            XianYuTreasurePlace = 30,
            XianYuRank = 31,
            XianYuFestivalMonster = 32,
            EXYC_YueKa = 33,
            EXYC_100OneRecharge = 34,
            EXYC_100OneConsume = 35,
            EXYC_100TotalRecharge = 36,
            EXYC_100TotalConsume = 37,
            EXYC_SpringFestival = 38,
            EXYC_VipInvest = 39,
            EXYC_FestivalMonsterCoin = 40,
            EXYC_FestivalDrop = 41,
            /// <summary>
            /// FestivalDrop aliases EXYC_FestivalDrop (41) and is a different value from
            /// XianYuFestivalDrop (20).
            /// </summary>
            FestivalDrop = EXYC_FestivalDrop,
            EXYC_100YuanBaoInvest = 42,
            FestivalSignIn = 43,
            Rechage = 44,
            RandomShop = 45,
            Carnical = 46,
            ExpAddAct = 47,
            FesGroupPoint = 48,
            Snowcarnival = 49,
            SpringFestivalShop = 50,
            RollMission = 51,
            LuckyRoll = 52,
        }

        /// <summary>
        /// Message box kinds 0 to 3; MBT_OK is the default of an unset field.
        /// </summary>
        public enum MESSAGEBOX_TYPE
        {
            MBT_OK = 0,
            MBT_OKCANCEL = 1,
            MBT_WAIT = 2,
            MBT_COPYSCENE_REQUEST = 3,
        }

        /// <summary>
        /// UI ids as int constants with explicit, non-consecutive values, all fixed here except
        /// UIID_MESSAGEBOX.
        /// </summary>
        public static class UIID_NUM
        {
            public const int UIID_MAINPLAYER_WORLDMAP = 41;
            public const int UIID_MAINPLAYER_MOVE = 647;
            public const int UIID_INPUT_MESSAGEBOX = 648;
            public const int UIID_MAINPLAYER_MIS_MAINPANEL = 649;
            public const int UIID_MAINPLAYER_STORYDIALOG = 650;
            public const int UIID_MAINPLAYER_MIS_MINIMAPPANEL = 651;
            public const int UIID_MAINPLAYER_DUEL_REQUIRE = 652;
            /// <summary>
            /// Takes its value from UIInfo.MessageBox, which must be a compile-time constant for
            /// this const; its value changes whenever that constant does.
            /// </summary>
            public const int UIID_MESSAGEBOX = UIInfo.MessageBox;
            public const int UIID_MAINPLAYER_DATA = 653;
            public const int UIID_MAINPLAYER_PHOTO = 654;
            public const int UIID_MAINPLAYER_ASSOCIATION_CREATE = 655;
            public const int UIID_SYSTEM = 656;
            public const int UIID_MAINPLAYER_SKILL = 657;
            public const int UIID_MAINPLAYER_BAIBIAN = 658;
            public const int UIID_MAINPLAYER_LOGIN = 685;
            public const int UIID_MAINPLAYER_SMALLMAP = 686;
            public const int UIID_MAINPLAYER_LOADEFFECT = 687;
        }

        /// <summary>
        /// Team member states 0 to 4; None is the default of an unset field.
        /// </summary>
        public enum MemberState
        {
            None = 0,
            SameScene = 1,
            OtherScene = 2,
            NoTeamMember = 3,
            Online = 4,
        }

        /// <summary>
        /// Explicit values listed out of numeric order: Item is 4 and Equip is 3.
        /// </summary>
        public enum EAuctionItemType
        {
            EAuctionItemType_Item = 4,
            EAuctionItemType_Equip = 3,
        }

        /// <summary>
        /// Four entries numbered 0 to 3. This enum is distinct from EMenPaiType, whose values run
        /// from 10 to 40, so the numbers of the two do not match.
        /// </summary>
        public enum MENPAIINFO
        {
            JL_MENPAI = 0,
            LX_MENPAI = 1,
            QM_MENPAI = 2,
            QL_MENPAI = 3,
        }

        /// <summary>
        /// Treasure UI tags 0 to 5, with None at 0.
        /// </summary>
        public enum TreasureUITag
        {
            None = 0,
            TreasureTag = 1,
            ShopTag = 2,
            WarehouseTag = 3,
            RunesTreasure = 4,
            ChaoFanXunBao = 5,
        }

        /// <summary>
        /// Two scene PK camps: EScenePk_PlayerCamp_ChunYang is 0 and EScenePk_PlayerCamp_WuJi is 1.
        /// </summary>
        public enum EScenePk
        {
            EScenePk_PlayerCamp_ChunYang = 0,
            EScenePk_PlayerCamp_WuJi = 1,
        }

        /// <summary>
        /// VIP panel tags 0 to 8 with NULL at 0. Recharge here is 1, while EXianYuPanelTag.Recharge
        /// is 2.
        /// </summary>
        public enum EVIPPanelTag
        {
            NULL = 0,
            Recharge = 1,
            YueKaTag = 2,
            VIPInvestTag = 3,
            YuanBaoInvestTag = 4,
            RechargeGiftTag = 5,
            VipTag = 6,
            YuanBaoInvestPlusTag = 7,
            RMBGiftTag = 8,
        }
    }
}
