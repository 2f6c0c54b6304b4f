using System.Linq;
using Shark;
using UnityEngine;
using Xunit;

/// <summary>
/// Chat, friends and team (jobs 14, 15, 16), as a player reaches them from the program's start.
/// </summary>
public class SocialJobTests
{
    private const string ChatList = "ChatRoomUI/ChatRoom/Bg/Talk/Scroll View/ListView/m_lstGameObj_8/";
    private const string MainChat = "MainChat/Scroll View/Table/m_lstGameObj_2/m_lstGameObj_0  text=";
    private const string Friends = "UI Root/PopUIRoot/FriendUI/m_lstGameObj_0/m_lstGameObj_15/";
    private const string MyTeam = "UI Root/PopUIRoot/Team/MainPanel/MyTeamUI/";
    private const string ShortCut = "MissionAndTeam/Panel/TeamRoot/m_lstGameObj_3/";

    // Two world lines go out and the empty send does not; the server's lines show in the window's
    // world and team channels and the main chat bar (HanMeimei's banned word masked); an emotion
    // goes out; the one horn pays for one shout, and the next is refused with the box that names
    // the horn.
    [Fact]
    public void ChatSendsShowsTheServersLinesAndShoutsWithTheHorn()
    {
        JobRun run = JobRun.Start("14-chat");
        Assert.Empty(run.Exceptions);
        string[] sent = run.Received("CG_ChatSendMsg");
        Assert.Equal(4, sent.Length);
        Assert.Contains("Message=\"hello world\" MsgType=1 ", sent[0]);
        Assert.Contains("Message=\"second line\" MsgType=1 ", sent[1]);
        Assert.Contains("Message=\"[:1]\" MsgType=1 ", sent[2]);
        Assert.Contains("Message=\"selling a sword\" MsgType=7 ", sent[3]);
        string[] screens = run.Screens;
        Assert.Contains(ChatList + "m_lstGameObj_4  text=\"HanMeimei\"", screens[0]);
        Assert.Contains(ChatList + "m_lstGameObj_0  text=\"[ffffff]hi LiLei, cheap * here[-]\"", screens[0]);
        Assert.Contains(MainChat + "\"[3cd23c][3c9bff][url=36_1003][[ZhangSan]][/url][-]team up?[-]\"", screens[0]);
        Assert.Contains(ChatList + "m_lstGameObj_4  text=\"ZhangSan\"", screens[2]);
        Assert.DoesNotContain(ChatList + "m_lstGameObj_4  text=\"HanMeimei\"", screens[2]);
        Assert.Contains("MsgContentTxt  text=\"You need a Horn to shout.\"", screens.Last());
    }

    // The friend list holds the server's friends; an empty search sends nothing, "Wang" finds
    // WangWu, who is added; a private line goes to HanMeimei and her answer shows; ZhangSan's
    // delete is asked first and then sent, and he leaves the list.
    [Fact]
    public void FriendsListSearchAddChatAndDelete()
    {
        JobRun run = JobRun.Start("15-friends");
        Assert.Empty(run.Exceptions);
        Assert.NotEmpty(run.Received("CG_SyncFriends"));
        string[] byName = run.Received("CG_SearchFriend_Ask").Where(l => l.Contains("SearchType=0")).ToArray();
        Assert.Single(byName);
        Assert.Contains("Name=\"Wang\"", byName[0]);
        Assert.Contains("Guid=1004 ", Assert.Single(run.Received("CG_AddFriend")));
        Assert.Contains("MsgType=4 UrlData=[] TargetId=1002 ", Assert.Single(run.Received("CG_ChatSendMsg")));
        Assert.Contains("Guid=1003 ", Assert.Single(run.Received("CG_DelFriend")));
        string[] screens = run.Screens;
        Assert.Contains(Friends + "m_lstGameObj_15_0/m_lstGameObj_3  text=\"ZhangSan\"", screens[0]);
        Assert.Contains(Friends + "m_lstGameObj_15_1/m_lstGameObj_3  text=\"HanMeimei\"", screens[0]);
        Assert.Contains("FriendUI/m_lstGameObj_2/m_lstGameObj_1/m_lstGameObj_9/ItemId  text=\"103080002\"", screens[0]);
        Assert.Contains("FriendUI/m_lstGameObj_2/m_lstGameObj_1/m_lstGameObj_9/ItemIcon  spriteName=\"rosebouquet\"", screens[0]);
        Assert.Contains(Friends + "m_lstGameObj_15_2/m_lstGameObj_3  text=\"WangWu\"", screens[2]);
        Assert.Contains("text=\"[ffffff]hello LiLei[-]\"", screens[3]);
        Assert.Contains("UI Root/TipUIRoot/AddOrDelFriendPanel/m_lstGameObj_5  text=\"ZhangSan\"", screens[6]);
        Assert.Contains(Friends + "m_lstGameObj_15_0/m_lstGameObj_3  text=\"HanMeimei\"", screens.Last());
        Assert.Contains(Friends + "m_lstGameObj_15_1/m_lstGameObj_3  text=\"WangWu\"", screens.Last());
        Assert.DoesNotContain(screens.Last().Split('\n'), l => l.StartsWith(Friends) && l.Contains("ZhangSan"));
    }

    // A team is built; one invite brings ZhangSan and HanMeimei, whom the team page and the main
    // screen's team list show; ZhangSan's request to lead opens LiLei's prompt; the full team's
    // invite list offers no one; leaving empties both and closes the unanswered prompt.
    [Fact]
    public void TeamBuildInviteAndLeave()
    {
        JobRun run = JobRun.Start("16-team");
        Assert.Empty(run.Exceptions);
        Assert.Single(run.Received("CG_BuildTeam_Ask"));
        Assert.Contains("InviteeGuid=1003 ", Assert.Single(run.Received("CG_InviteJoinTeam_Ask")));
        Assert.Contains("UserGuid=1001", Assert.Single(run.Received("CG_QuitTeam_Ask")));
        string[] screens = run.Screens;
        Assert.Contains("TeamPlatform/m_lstGameObj_3/1/m_lstGameObj_2  text=\"Wolf Den\"", screens[0]);
        string full = screens[screens.Length - 3];
        Assert.Contains(MyTeam + "m_lstGameObj_9/Name  text=\"ZhangSan\"", full);
        Assert.Contains(MyTeam + "m_lstGameObj_10/Name  text=\"HanMeimei\"", full);
        Assert.Contains(ShortCut + "Member1/Name  text=\"ZhangSan\"", full);
        Assert.Contains(ShortCut + "Member2/Name  text=\"HanMeimei\"", full);
        Assert.Contains("MsgContentTxt  text=\"ZhangSan asks to become the team leader.\"", full);
        Assert.DoesNotContain("/InviteBtn", screens[screens.Length - 2]);
        Assert.DoesNotContain(screens.Last().Split('\n'), l => (l.Contains(MyTeam) || l.Contains(ShortCut)) && l.Contains("/Name  text="));
        Assert.DoesNotContain("MessageUIRoot/MessageBox", screens.Last());
    }

    // The shout channel's limits come in the order of the table row: the level first, then the
    // cooldown that the player's own shout starts, then the horn.
    [Fact]
    public void ShoutIsRefusedForLevelThenCooldownThenHorn()
    {
        EventTests.StartGameAndUI();
        DataInstance<Tab_ChatLimit>.Instance.Load("id\tHighVolLimit\tItemLimit\tLevelLimit\tMaxSpeechDuration\tName\tReplaceItemCount\tReplaceItemId\tTimeLimit\tUseItemNumber\tVIPLevel\tVIPTimeLimit\tVitalityLimit\n"
            + "7\t\t103070001\t20\t\tShout\t\t-1\t10000\t1\t1\t5000\t\n");
        PlayerData player = GameManager.gameManager.PlayerDataPool;
        player.SilenceTime = -1;
        player.BackPack.AddItem(new GC_DispatchEventList.GC_SearchFriend_Ret.SMDComItem { ItemGuid = 7001, ItemId = 103070001, ItemCount = 1 });
        ChatManager chat = GameManager.gameManager.ChatManager;
        chat.CleanUpChatTimer(Time.time, 0, 0);

        player.MainPlayerBaseAttr.Level = 19;
        Assert.Equal(EChatSendResult.CSR_LockLevel, chat.GetSendResult(EChannalType.CT_SHOUT));
        player.MainPlayerBaseAttr.Level = 30;
        chat.ChatLimitTime.ResetTimer(EChannalType.CT_SHOUT, Time.time - 9f);
        Assert.Equal(EChatSendResult.CSR_LockTime, chat.GetSendResult(EChannalType.CT_SHOUT));
        chat.ChatLimitTime.ResetTimer(EChannalType.CT_SHOUT, Time.time - 11f);
        Assert.Equal(EChatSendResult.CSR_CanSend, chat.GetSendResult(EChannalType.CT_SHOUT));
        player.BackPack.DeleteItem(7001L, 1);
        Assert.Equal(EChatSendResult.CSR_LockItemYes, chat.GetSendResult(EChannalType.CT_SHOUT));
        Assert.Equal(EChatSendResult.CSR_CanSend, chat.GetSendResult(EChannalType.CT_WORLD));
    }

    // Job 48 as a player runs it: a friend's details' gift button opens the friend window's gift
    // page with her among the friends as the target; the Rose goes to her as a gift (Type 1), the
    // answer counts it sent, and the Rose Bouquet, not owned, opens its item tip.
    [Fact]
    public void GiftButtonSendsTheRoseToTheFriend()
    {
        JobRun run = JobRun.Start("48-gifts");
        Assert.Empty(run.Exceptions);
        Assert.Contains("Type=1 RecGuid=1002 ItemIdList=[103080001] ItemCountList=[1] ",
            Assert.Single(run.Received("CG_SendItemToFriend")));
        string page = "UI Root/PopUIRoot/FriendUI/m_lstGameObj_2/";
        string[] screens = run.Screens;
        Assert.DoesNotContain(page + "People/People_1/m_lstGameObj_3", screens[0]);
        Assert.Contains(page + "People/People_1/m_lstGameObj_3  text=\"HanMeimei\"", screens[1]);
        Assert.Contains(page + "m_lstGameObj_1/m_lstGameObj_9/m_lstGameObj_0  text=\"1/2\"", screens[2]);
        Assert.Contains(page + "m_lstGameObj_7  text=\"1/5\"", screens[3]);
        Assert.Contains("UI Root/TipUIRoot/TipItem/m_lstLabel_0  text=\"Rose Bouquet\"", screens[4]);
    }
}
