using System.Collections.Generic;
using Games.ImpactModle;
using Shark;
using UnityEngine;
using Xunit;
using GC_SearchFriend_Ret = Shark.GC_DispatchEventList.GC_SearchFriend_Ret;

/// <summary>
/// The player's data as the server's messages fill it: buffs, friends and chat.
/// </summary>
public class PlayerDataTests
{
    private static GC_SearchFriend_Ret.SMDFriendUnit FriendUnit(long lGuid, int nGroup, int nLevel, bool bOnline)
    {
        GC_SearchFriend_Ret.SMDFriendUnit unit = new GC_SearchFriend_Ret.SMDFriendUnit();
        unit.Member = new GC_SearchFriend_Ret.SMDFriendMember();
        unit.Member.Guid = lGuid;
        unit.Member.Name = "P" + lGuid;
        unit.Member.Level = nLevel;
        unit.Member.isOnline = bOnline;
        unit.Group = nGroup;
        return unit;
    }

    // A buff the server adds twice is kept once with the newer values, counts down on the server
    // clock and goes when the server ends it; the preset entry without an end stays.
    [Fact]
    public void BuffMessagesKeepOneEntryPerImpactUntilItEnds()
    {
        GameManager gameManager = WorldTests.NewGameManager();
        DataInstance<Tab_ClientConfig>.Instance.Load("Id\tParam\tStringParam\n9\t0\t-\n");
        List<ClientImpactInfo> impacts = gameManager.PlayerDataPool.ClientImpactInfo;
        int nPreset = impacts.Count;

        GC_DispatchEventList.GC_Buff_Add add = new GC_DispatchEventList.GC_Buff_Add();
        add.ImpactId = 5001;
        add.LogicId = 3;
        add.StartTime = ServerTimeHelper.CurServerTime;
        add.Duration = 60000;
        add.OverLayCount = 1;
        GC_Buff_Add_Handler.Execute(add, null);
        add.OverLayCount = 3;
        add.Attrs.Add(2503);
        GC_Buff_Add_Handler.Execute(add, null);

        ClientImpactInfo buff = impacts.Find(x => x.ImpactId == 5001);
        Assert.Equal(nPreset + 1, impacts.Count);
        Assert.Equal(3, buff.OverLayCount);
        Assert.Equal(new[] { 2503 }, buff.Attrs);
        Assert.InRange(buff.GetLeftTime(), 50000, 60000);
        Assert.False(buff.IsTimeOut());

        GC_DispatchEventList.GC_Buff_End end = new GC_DispatchEventList.GC_Buff_End();
        end.impactId = 5001;
        GC_Buff_End_Handler.Execute(end, null);
        Assert.DoesNotContain(impacts, x => x.ImpactId == 5001);
        Assert.All(impacts, x => Assert.False(x.IsTimeOut()));
    }

    [Fact]
    public void BuffWhoseTimeHasRunOutIsTimedOut()
    {
        ClientImpactInfo buff = new ClientImpactInfo(5002, -1, ServerTimeHelper.CurServerTime - 2000, 1000, 1, new List<int>());

        Assert.True(buff.IsTimeOut());
        Assert.Equal(0, buff.GetLeftTime());
    }

    // The synced relations are split by group; the friend list shows online friends first, each
    // part by level; a removed friend leaves the group.
    [Fact]
    public void SyncedFriendsAreGroupedAndSortedAndCanBeRemoved()
    {
        GameManager gameManager = WorldTests.NewGameManager();
        // The friend data is read back for the main player; only its guid matters here.
        Singleton<ObjManager>.Instance.MainPlayer = ComponetFactory.Inst.CheckAndCreateComponent<Games.LogicObj.Obj_MainPlayer>(new GameObject("MainPlayer"), false);
        GC_DispatchEventList.GC_SyncFriends sync = new GC_DispatchEventList.GC_SyncFriends();
        sync.Friends = new GC_SearchFriend_Ret.SMDFriend();
        sync.Friends.Friends.Add(FriendUnit(1, 0, 50, true));
        sync.Friends.Friends.Add(FriendUnit(2, 0, 90, false));
        sync.Friends.Friends.Add(FriendUnit(3, 0, 80, true));
        sync.Friends.Friends.Add(FriendUnit(4, 5, 70, true));
        GCSyncFriendsHandler.Execute(sync, null);

        FriendManager friends = gameManager.FriendManager;
        Assert.Equal(new long[] { 1, 2, 3 }, friends.FriendGroup[0]);
        Assert.Equal(new long[] { 4 }, friends.FriendGroup[5]);
        Assert.Equal(new long[] { 3, 1, 2 }, friends.GetSortFriendList(EFriendGroup.OnlyFriend).ConvertAll(x => x.Guid));
        Assert.True(friends.IsBlackList(4));
        Assert.False(friends.IsFriend(4));

        GC_DispatchEventList.GC_DelFriend del = new GC_DispatchEventList.GC_DelFriend();
        del.Guid = 1;
        GCDelFriendHandler.Execute(del, null);
        Assert.False(friends.IsFriend(1));
        Assert.Equal(new long[] { 2, 3 }, friends.FriendGroup[0]);
        Singleton<ObjManager>.Instance.MainPlayer = null;
    }

    // Channel messages wait in the cache until the channel view takes them; the main chat bar
    // keeps only its newest ten.
    [Fact]
    public void ChatWaitsInTheCacheAndTheMainBarKeepsTheNewestTen()
    {
        GameManager gameManager = WorldTests.NewGameManager();
        ChatManager chat = gameManager.ChatManager;
        chat.CleanUp();
        for (int i = 0; i < 12; i++)
        {
            chat.AddLocalChat(EChannalType.CT_WORLD, "line" + i);
        }

        Assert.Equal(12, chat.GetCacheChatInfoCount(EChannalType.CT_WORLD));
        Assert.True(chat.UpdateChatCache(EChannalType.CT_WORLD));
        Assert.Equal(0, chat.GetCacheChatInfoCount(EChannalType.CT_WORLD));
        Assert.Equal(12, chat.GetChatInfoCount(EChannalType.CT_WORLD));
        Assert.False(chat.UpdateChatCache(EChannalType.CT_WORLD));

        Assert.Equal(10, chat.GetMainChatInfoCount());
        Assert.Equal("line2", chat.GetMainChatInfoLst()[0].Contents);
        Assert.Equal("line11", chat.GetMainChatInfoLst()[9].Contents);
    }

    // The wing practice of job 11: the server's answer sets the wing's level and experience, which
    // the wing screen's bar reads.
    [Fact]
    public void WingPracticeTakesTheServersExperience()
    {
        GameManager gameManager = WorldTests.NewGameManager();
        WingData wing = gameManager.PlayerDataPool.WingData;
        wing.Pratise(0, eWingBigLevel.eWT_Eclosion, (eWingSmallLevel)3, 40, 10);

        Assert.Equal((eWingSmallLevel)3, wing.WingSmallLevel);
        Assert.Equal(40, wing.Exp);
    }
}
