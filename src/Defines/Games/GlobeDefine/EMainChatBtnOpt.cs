/*
 * Main chat button options numbered 0 to 9, from Emoticon to ShutDown, each a distinct value.
 */
namespace Games.GlobeDefine
{
    public enum EMainChatBtnOpt
    {
        Emoticon = 0,
        Bubble = 1,
        OpenMain = 2,
        MainChat = 3,
        EMCBO_AcitivityBtn = 4,
        EMCBO_NoticeBtn = 5,
        Sync3DBtnState = 6,
        SyncJingXiXianGouBtnState = 7,
        MinChatBtn = 8,
        ShutDown = 9,
    }
}
