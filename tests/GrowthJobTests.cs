using System.Linq;
using Xunit;

[Collection(nameof(GrowthJobTests))]
public class GrowthJobTests
{
    // Job 10 as a player runs it: the menu's mount button opens the pet screen with the server's
    // level and exp; feeding sends one request and shows the answer's exp, feeding with no feed
    // left sends nothing and opens the feed's get-path; the mount tab lists both mounts and picks
    // the second; a holy spirit is unlocked; the main screen's ride button mounts. A feed that comes
    // into the bag then opens its tip over the get-path one without the get-path.
    [Fact]
    public void PetScreenFeedsChoosesAMountUnlocksASpiritAndRides()
    {
        JobRun run = JobRun.Start("10-pets");

        Assert.Single(run.Received("CG_PetAddExp_Ask"));
        Assert.Contains("Index=2", run.Received("CG_PetSetSelMountIdx_Ask").Single());
        Assert.Contains("Id=2", run.Received("CG_ShengLingUnLock").Single());
        Assert.Single(run.Received("CG_PetRideMount_Ask"));
        string train = "PetUI/m_lstGameObj_0/";
        Assert.Contains(train + "m_lstGameObj_20  text=\"LV.5\"", run.Screens[0]);
        Assert.Contains(train + "m_lstGameObj_25  text=\"30/100\"", run.Screens[0]);
        Assert.Contains(train + "m_lstGameObj_46/m_lstGameObj_3/m_lstGameObj_2(Clone)/200/Name  text=\"Tiger's Roar\"", run.Screens[0]);
        Assert.Contains(train + "m_lstGameObj_25  text=\"80/100\"", run.Screens[1]);
        Assert.Contains("TipItem/m_lstGameObj_0/m_lstGameObj_8/m_lstGameObj_10/m_lstGameObj_1/m_lstLabel_0  text=\"Shop\"", run.Screens[2]);
        Assert.Contains("PetUI/m_lstGameObj_1/m_lstGameObj_1/2/Icon  spriteName=\"mount_2\"", run.Screens[3]);
        Assert.Contains("PetUI/m_lstGameObj_1/m_lstGameObj_14  spriteName=\"mount_name_2\"", run.Screens[3]);
        Assert.Contains("UIBag/m_lstGameObj_5/Item_000/ItemIcon  spriteName=\"pet_feed\"", run.Screens[6]);
        Assert.DoesNotContain("TipItem/m_lstGameObj_0", run.Screens[6]);
        Assert.Empty(run.Exceptions);
    }

    // Job 12 as a player runs it: each growth screen, opened from the main screen's menus, shows
    // the server's entries and sends its request with the chosen entry; levelling a rune without
    // the rune exp it needs is refused before anything is sent; the bond equip and ascension
    // answers refresh their screens to the end (no handler fails).
    [Fact]
    public void GrowthScreensShowTheServersEntriesAndSendTheirRequests()
    {
        JobRun run = JobRun.Start("12-growth");

        Assert.Contains("Guid=501", run.Received("CG_EquipXingZhang_Ask").Single());
        Assert.Contains("Guid=601 Pos=0", run.Received("CG_EquipRune_Ask").Single());
        Assert.Empty(run.Received("CG_LevelUpRune_Ask"));
        Assert.Contains("Guid=701", run.Received("CG_EquipBenYuan").Single());
        Assert.Contains("Guid=801", run.Received("CG_EquipJieYuan_Ask").Single());
        Assert.Contains("Id=12", run.Received("CG_UnlockLingBao_Ask").Single());
        Assert.Single(run.Received("CG_ActiveBloodAwaken_Ask"));
        Assert.Contains("StarSoulId=1", run.Received("CG_StarSoulFly_Ask").Single());
        Assert.Contains("Type=1 ItemGuid=901", run.Received("CG_TeZhiOpt_Ask").Single());
        string[] s = run.Screens;
        Assert.Contains("XingZhangMainUI/m_lstGameObj_2/m_lstGameObj_2_0/Bg/Name  text=\"Root Badge\"", s[1]);
        Assert.Contains("RuneUI/m_lstGameObj_0/m_lstGameObj_22/0/List/20002/Name  text=\"Rune of Might LV.1\"", s[2]);
        Assert.Contains("RuneUI/m_lstGameObj_0/m_lstGameObj_13  text=\"[3c9bff][ffd700]0[-]/100[-]\"", s[2]);
        Assert.Contains("BenYuanMainUI/m_lstGameObj_1/m_lstGameObj_1_0/40002/", s[4]);
        Assert.Contains("ChildList/12/Name  text=\"Bronze Mirror\"", s[7]);
        Assert.Contains("BloodCulture/m_lstLabel_41  text=\"Phoenix Blood\"", s[8]);
        Assert.Contains("StarSoulUIRoot/m_lstGameObj_4/m_lstGameObj_3/1/Name  text=\"Azure Dragon\"", s[10]);
        Assert.DoesNotContain("NetworkSystem: handler of", run.HostLog);
        Assert.Empty(run.Exceptions);
    }

    // Job 33 as a player runs it: the menu's Realm opens the realm screen at rank 1 with the next
    // rank's attributes; promoting sends one request, and the answer moves the screen to rank 2,
    // whose two stones the bag lacks; promoting again is refused with the stone's name and sends
    // nothing.
    [Fact]
    public void RealmScreenPromotesOnceAndRefusesWithoutTheMaterial()
    {
        JobRun run = JobRun.Start("33-realm");

        Assert.Single(run.Received("CG_RealmPromote_Ask"));
        string[] rank1 = { "5  spriteName=\"JJ01\"", "13  text=\"+500\"", "18  text=\"+1000\"", "3/ItemCountTxt  text=\"[ffffff]1[-][ffffff]/1\"" };
        string[] rank2 = { "5  spriteName=\"JJ02\"", "13  text=\"+1000\"", "18  text=\"+1500\"", "3/ItemCountTxt  text=\"[ff3c3c]0[-][ffffff]/2\"" };
        foreach (string line in rank1)
            Assert.Contains("RealmPanelRoot/m_lstGameObj_" + line, run.Screens[0]);
        foreach (string line in rank2)
            Assert.Contains("RealmPanelRoot/m_lstGameObj_" + line, run.Screens[1]);
        Assert.Contains("text=\"You need Realm Stone to rise in realm.\"", run.Screens[2]);
        Assert.Empty(run.Exceptions);
    }

    // Job 36 as a player runs it: the menu's Cards button opens the card screen (UI 45, the one
    // holding its logic), which lists the server's cards; one Fire Imp is broken in batch mode and
    // the answer leaves one.
    [Fact]
    public void CardScreenListsTheServersCardsAndBreaksOne()
    {
        string card = "CardGamePanelRoot/MainPanel/CardPanel/ScrollView/UIWrap Content/01/CardTableItem_";
        JobRun run = JobRun.Start("36-cards");

        Assert.Contains(card + "0/NameLabel  text=\"Frost Wolf\"", run.Screens[1]);
        Assert.Contains(card + "1/NumLabel  text=\"X2\"", run.Screens[1]);
        Assert.Contains("cardsId=[1] cardsAmount=AQ==", run.Received("CG_Card_Break_Ask").Single());
        Assert.Contains(card + "1/NumLabel  text=\"X1\"", run.Screens[4]);
        Assert.Contains("text=\"1 cards broken, 10 card score gained.\"", run.Screens[4]);
        Assert.Empty(run.Exceptions);
    }

    // Job 45 as a player runs it: the card screen's pack tab shows the packs of Tab_CardShop; the
    // Star Pack, dearer than the diamonds owned, is refused with its tip; the Points Pack is bought,
    // and the answer's cards show in the result panel, hidden until then.
    [Fact]
    public void CardPackTabBuysAPackAndShowsItsCards()
    {
        string panel = "CardGamePanelRoot/m_lstGameObj_";
        JobRun run = JobRun.Start("45-card-packs");

        Assert.Contains(panel + "55  text=\"Points Pack\"", run.Screens[0]);
        Assert.Contains(panel + "59  text=\"100\"", run.Screens[0]);
        Assert.DoesNotContain(panel + "54", run.Screens[1]);
        Assert.Contains("text=\"Not enough ", run.Screens[1]);
        Assert.Contains("CardPacketId=1", run.Received("CG_BuyCardPacket_Ask").Single());
        Assert.Contains(panel + "54/m_lstGameObj_66/0/NameLabel  text=\"Fire Imp\"", run.Screens[2]);
        Assert.Contains(panel + "54/m_lstGameObj_66/1/NameLabel  text=\"Frost Wolf\"", run.Screens[2]);
        Assert.Contains(panel + "30/m_lstItem_0  text=\"50\"", run.Screens[2]);
        Assert.Empty(run.Exceptions);
    }
}
