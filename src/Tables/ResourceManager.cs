using System;
using System.IO;
using Shark;

/// <summary>
/// The reading of the tables at start-up; the loading of resources is the other part of this
/// class.
/// </summary>
public partial class ResourceManager
{
    /// <summary>
    /// Reads every table file of the data folder into its table, then sets
    /// GameManager.IsFinishReadTables, which StartGame waits on. The data folder is the setting
    /// GAME_DATA_DIR, or else the Data folder beside this assembly; a table's file is
    /// Tables/&lt;TableName&gt;.txt in it, and a table without a file stays empty.
    /// </summary>
    public static void LoadBaseResource()
    {
        string dataDir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
        if (string.IsNullOrEmpty(dataDir))
        {
            dataDir = Path.Combine(Path.GetDirectoryName(typeof(ResourceManager).Assembly.Location), "Data");
        }

        DataProviderConver.inst.ClientInit((string path) =>
        {
            string file = Path.Combine(dataDir, path);
            return File.Exists(file) ? File.ReadAllText(file) : null;
        }, OnReadTablesFinish);
    }

    private static void OnReadTablesFinish()
    {
        GameManager.gameManager.IsFinishReadTables = true;
    }
}
