using System.Linq;
using Xunit;

[Collection(nameof(ItemJobTests))]
public class ItemJobTests
{
    // Job 6 as a player runs it: the bag lists the server's items with their counts; the quest
    // letter's tip offers no sale; the potion's tip uses one and the server's answer leaves 4; the
    // mana potions go out as one batch of 3; the sale tip sells the sword by its guid; the temp
    // bag's notice (function event 1) opens the temp bag, whose potions are taken by their guid.
    // The bag's money bar shows the synced bound diamonds and diamonds. The Rune Box's tip, opened
    // over the potion's (no use limits), shows its day's and lifetime counts and both unlocked runes;
    // the Iron Ore's tip over it shows none of the Rune Box's buttons.
    [Fact]
    public void BagUsesOneBatchUsesThreeSellsOnlyWhatCanBeSoldAndTakesTheTempBag()
    {
        JobRun run = JobRun.Start("06-bag");

        Assert.Empty(run.Exceptions);
        Assert.Contains("TipItem/m_lstLabel_0  text=\"Sealed Letter\"", run.Screens[0]);
        Assert.DoesNotContain("text=\"Sell\"", run.Screens[0]);
        Assert.Contains("TipItem/m_lstLabel_0  text=\"Healing Potion\"", run.Screens[1]);
        Assert.Contains("UIBag/m_lstGameObj_5/Item_001/ItemCountTxt  text=\"5\"", run.Screens[1]);
        Assert.Contains("UIBag/m_lstGameObj_27/m_lstItem_0  text=\"30\"", run.Screens[1]);
        Assert.Contains("UIBag/m_lstGameObj_27/m_lstItem_2  text=\"500\"", run.Screens[1]);
        Assert.Contains("UIBag/m_lstGameObj_5/Item_001/ItemCountTxt  text=\"4\"", run.Screens[2]);
        string[] uses = run.Received("CG_USE_ITEM");
        Assert.Equal(new[] { "ItemGuid=201 ItemNum=1 ", "ItemGuid=202 ItemNum=3 " },
            uses.Select(u => u.Substring(u.IndexOf("ItemGuid="), 23)));
        Assert.Contains("ItemGuids=[301]", run.Received("CG_ShopSell_Ask").Single());
        Assert.Contains("UITemBag/m_lstGameObj_2/Item_0/ItemCountTxt  text=\"2\"", run.Screens[5]);
        Assert.Contains("ItemGuid=401 ItemId=120000001", run.Received("CG_ReceiveTmpItem_Ask").Single());
        Assert.DoesNotContain("UITemBag", run.Screens[6]);
        Assert.Contains("TipItem/m_lstGameObj_4/m_lstGameObj_5/m_lstLabel_8  text=\"0/5\"", run.Screens[7]);
        Assert.Contains("TipItem/m_lstLabel_3  text=\"Holds one of:Rune of Life、Rune of Might\"", run.Screens[7]);
        Assert.Contains("TipItem/m_lstLabel_0  text=\"Iron Ore\"", run.Screens[8]);
        Assert.DoesNotContain("TipItem/m_lstGameObj_3/m_lstGameObj_7", run.Screens[8]);
    }

    // Job 7 as a player runs it: the sword's tip shows its open gem socket; worn from the tip it
    // shows on the character after the server's answer, the banner comes off; one strengthen is
    // paid and the next, dearer than the coins left, is refused before it is sent; the sword's tip
    // from the strengthen tab shows the next level's bonus in its colour; the second
    // sword is decomposed and two rubies compound into the next.
    [Fact]
    public void EquipmentIsWornStrengthenedWithinTheCoinsDecomposedAndCompounded()
    {
        JobRun run = JobRun.Start("07-equipment");

        Assert.Empty(run.Exceptions);
        Assert.Contains("m_lstGameObj_13/m_lstGameObj_0/Grid/m_lstGameObj_4(Clone)  text=\"Empty socket\"", run.Screens[0]);
        Assert.Contains("EquipGuid=301 ", run.Received("CG_EQUIP_ITEM").Single());
        Assert.Contains("UIBag/m_lstGameObj_0/m_lstGameObj_4/ItemIcon  spriteName=\"sword\"", run.Screens[1]);
        Assert.Contains("equipguid=303", run.Received("CG_UNEQUIP_ITEM").Single());
        Assert.DoesNotContain("m_lstGameObj_0/m_lstGameObj_6/ItemIcon  spriteName=\"banner\"", run.Screens[4]);
        Assert.Contains("EquipComponent=0", run.Received("CG_StrengthenEquipQH_Ask").Single());
        Assert.Contains("TattooUI/m_lstGameObj_7/m_lstGameObj_16  text=\"[FF0A0AFF]5000\"", run.Screens[7]);
        Assert.Contains("TipEquip/m_lstGameObj_2/m_lstGameObj_10/m_lstGameObj_0/AddValue  text=\"[00C200]166217910)\"", run.Screens[8]);
        Assert.Contains("ItemGuid=[302]", run.Received("CG_DecomposeItem_Ask").Single());
        Assert.Contains("ItemId=140000002 ", run.Received("CG_NewCompound_Ask").Single());
    }

    // Job 11 as a player runs it: the wing screen shows the server's level and the next after
    // its practice, and its looks tab lists the four looks (its fashion button opens the fitting
    // room, which the bag and the artifact screen then hide and destroy); the two artifacts the
    // server adds are levelled and selected by their ids; the fitting room lists the avatars of
    // the player's data and wears the chosen one.
    [Fact]
    public void WingLevelsArtifactsAreLevelledAndSelectedAndAnAvatarIsWorn()
    {
        JobRun run = JobRun.Start("11-wings");

        Assert.Empty(run.Exceptions);
        Assert.Contains("WingUI/m_lstGameObj_23  text=\"30\"", run.Screens[0]);
        Assert.Contains("type=2", run.Received("CG_WingPractise_Ask").Single());
        Assert.Contains("WingUI/m_lstGameObj_23  text=\"40\"", run.Screens[1]);
        foreach (string look in new[] { "feather_wings", "cloud_wings", "phoenix_wings", "storm_wings" })
            Assert.Contains("WingUI/m_lstGameObj_50/m_lstGameObj_51/m_lstGameObj_0/ItemIcon  spriteName=\"" + look + "\"", run.Screens[2]);
        Assert.Contains("Id=2", run.Received("CG_ArtifactLevelUp_Ask").Single());
        Assert.Contains("Id=3 IsSelect=true", run.Received("CG_SelectArtifact_Ask").Single());
        Assert.Contains("ShowPanel/Title  text=\"Phoenix Mirror\"", run.Screens[6]);
        Assert.Contains("m_lstGameObj_0_0/ItemIcon  spriteName=\"robe\"", run.Screens[8]);
        Assert.Contains("m_lstGameObj_0_1/ItemIcon  spriteName=\"garb\"", run.Screens[8]);
        Assert.Contains("AvataLevelPanel/Bg/CurExp/ExpLabel  text=\"0/100\"", run.Screens[8]);
        Assert.Contains("FittingId=1100021 ", run.Received("CG_SetAvatar_Ask").Single());
    }

    // Job 35 as a player runs it: the menu's Compound button opens the compound screen, whose
    // normal tab compounds the Ruby II from the two Ruby I; the server's answer leaves none of them,
    // and the close button closes the screen it is in.
    [Fact]
    public void CompoundButtonCompoundsARubyAndItsCloseButtonClosesIt()
    {
        JobRun run = JobRun.Start("35-compound");

        Assert.Empty(run.Exceptions);
        Assert.Contains("HeChengPanel/m_lstGameObj_3/m_lstGameObj_12/ItemCountTxt  text=\"[ffffff]2[-][ffffff]/2\"", run.Screens[0]);
        Assert.Contains("ItemId=140000002 ", run.Received("CG_NewCompound_Ask").Single());
        Assert.Contains("HeChengPanel/m_lstGameObj_3/m_lstGameObj_12/ItemCountTxt  text=\"[ff3c3c]0[-][ffffff]/2\"", run.Screens[1]);
        Assert.DoesNotContain("PopUIRoot/HeChengPanel", run.Screens[2]);
    }

    // Job 46 as a player runs it: the wing screen's looks tab, found by its tab group's page name,
    // lists the four looks with Feather Wings worn; the owned Phoenix Wings is worn
    // (CG_WingChange_Ask) and the answer moves the worn label to it; Storm Wings, not owned, shows
    // its unlock item, the Storm Plume, 0/1.
    [Fact]
    public void WingLooksTabListsTheLooksWearsAnOwnedOneAndShowsTheUnlockItemOfAnother()
    {
        JobRun run = JobRun.Start("46-wing-looks");

        Assert.Empty(run.Exceptions);
        Assert.Matches("OnShowLabel  text=\"Worn\"\n.*\n.*spriteName=\"feather_wings\"", run.Screens[0]);
        Assert.Contains("ItemIcon  spriteName=\"storm_wings\"", run.Screens[0]);
        Assert.Contains("wingId=3 type=0", run.Received("CG_WingChange_Ask").Single());
        Assert.Matches("OnShowLabel  text=\"Worn\"\n.*\n.*spriteName=\"phoenix_wings\"", run.Screens[1]);
        Assert.Contains("WingUI/m_lstGameObj_68/ItemIcon  spriteName=\"plume\"", run.Screens[2]);
        Assert.Contains("WingUI/m_lstGameObj_68/ItemCountTxt  text=\"[ff3c3c]0[-][ffffff]/1\"", run.Screens[2]);
    }

    // Job 47 as a player runs it: the fitting room opens on the worn Scholar Robe with its dye
    // button; the pop-up's cloth button opens the robe's dye panel with its two colours; the second,
    // costing five of the two Crimson Dyes, is refused on saving with its tip and nothing sent; the
    // first is saved, and CG_SetAvatar_Ask carries the robe part's colour in its first slot.
    [Fact]
    public void DyePanelShowsTheColoursCostRefusesALackingDyeAndSavesThePartsColour()
    {
        JobRun run = JobRun.Start("47-dye");

        Assert.Empty(run.Exceptions);
        Assert.Contains("FittingDesc/Title/Btns/DyeBtn  (clickable)", run.Screens[0]);
        Assert.Contains("FittingDesc/Title/AvatarName  text=\"Scholar Robe\"", run.Screens[0]);
        Assert.Contains("DyePanel/Palette/RecommendColor/Grid/Grid_1  (clickable)", run.Screens[1]);
        Assert.Contains("DyePanel/Palette/CostItem/Label  text=\"Crimson Dye\"", run.Screens[2]);
        Assert.Contains("text=\"Not enough Crimson Dye.\"", run.Screens[2]);
        Assert.Contains("FittingId=1100011 AvatarPartUnit={AvatarId=1100011 PartId=1 SelectIndex=0 Colors=[{ColorId=1 ",
            run.Received("CG_SetAvatar_Ask").Single());
    }
}
