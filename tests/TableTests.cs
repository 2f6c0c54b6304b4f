using Shark;
using UnityEngine;
using Xunit;

/// <summary>
/// The tables: a table text read into its rows, the start-up's reading of the shipped table files,
/// and the string dictionary.
/// </summary>
public class TableTests
{
    // As the table files and the CDN's lists are written: a header line, then a row a line. The
    // numbered columns of the header make one list each, as many entries as the header numbers.
    [Fact]
    public void TableTextLoadsIntoRowsWhoseColumnsReadBack()
    {
        DataInstance<Tab_RechargeGift>.Instance.Load(
            "Id\tGlod\tItemByJob1\tItemByJob2\tRewardItemId1\tRewardItemId2\tRewardItemId3\tRewardItemNum1\r\n"
            + "# gifts for the first recharge\r\n"
            + "41\t680\t5\t6\t1001\t1002\t1003\t9\r\n"
            + "41\t1\t0\t0\t0\t0\t0\t0\r\n");

        Tab_RechargeGift row = DataInstance<Tab_RechargeGift>.Instance.GetDataById(41);
        Assert.Equal(680, row.Glod);
        Assert.Equal(new[] { 5, 6 }, row.ItemByJobList);
        Assert.Equal(new[] { 1001, 1002, 1003 }, row.RewardItemIdList);
        Assert.Equal(new[] { 9 }, row.RewardItemNumList);
        Assert.Null(DataInstance<Tab_RechargeGift>.Instance.GetDataById(42));
    }

    // What OnABInitFinish starts: the table files beside the assembly are read, and StartGame is
    // told so.
    [Fact]
    public void LoadBaseResourceReadsTheShippedTablesAndSetsTheFlag()
    {
        GameManager gameManager = ComponetFactory.Inst.CheckAndCreateComponent<GameManager>(new GameObject("GameManagerObject"));
        gameManager.IsFinishReadTables = false;

        ResourceManager.LoadBaseResource();

        Assert.True(gameManager.IsFinishReadTables);
        Assert.NotNull(DataInstance<Tab_StrDictionary>.Instance.GetDataById(1667009));
    }

    [Fact]
    public void DictionaryStringIsFormattedWithItsArguments()
    {
        DataInstance<Tab_StrDictionary>.Instance.Load("id\tStrDictionary\n990001\t{0} joined {1}\n");

        Assert.Equal("Zhao joined North", StrDictionary.GetClientDictionaryString("#{990001}", "Zhao", "North"));
    }

    [Fact]
    public void UnknownDictionaryKeyComesBackAsGiven()
    {
        Assert.Equal("#{990002}", StrDictionary.GetClientDictionaryString("#{990002}", 5));
    }
}
