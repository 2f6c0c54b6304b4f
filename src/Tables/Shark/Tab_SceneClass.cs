/*
 * Holds the settings for one scene: entry point, fly heights, minimap offsets and size, paths and
 * resource names, PK defaults, relive and wait times, and a set of permission flags. ReadColumns
 * reads all forty-two columns from one line in alphabetical property order. It uses ReadBool,
 * ReadFloat, ReadInt or ReadString to match each property's type. The row has no ID property of
 * its own; SceneID is an ordinary column.
 */
namespace Shark
{
    public class Tab_SceneClass : TableRow<Tab_SceneClass>
    {
        public int AutoReliveTime { get; private set; }
        public int BGMusic { get; private set; }
        public bool CanBloodAwake { get; private set; }
        public bool CanEnterCopyScene { get; private set; }
        public bool CanShowDeathUI { get; private set; }
        public bool CanTransmit { get; private set; }
        public bool CanUseMedicine { get; private set; }
        public bool ChangeSceneFlyEffect { get; private set; }
        public int Entry_x { get; private set; }
        public int Entry_z { get; private set; }
        public int ExitTextID { get; private set; }
        public float FlyHeightDefault { get; private set; }
        public float FlyHeightMax { get; private set; }
        public float FlyHeightMin { get; private set; }
        public float FlyPathMin { get; private set; }
        public bool IsCanFly { get; private set; }
        public bool IsCanMount { get; private set; }
        public float Length { get; private set; }
        public int LevelLimit { get; private set; }
        public string LevelRange { get; private set; }
        public string LoadingPath { get; private set; }
        public float MiniMapXOffset { get; private set; }
        public float MiniMapYOffset { get; private set; }
        public string Name { get; private set; }
        public int OffX { get; private set; }
        public int OffZ { get; private set; }
        public string Path { get; private set; }
        public int PkDefault { get; private set; }
        public int PkModeAutoChange { get; private set; }
        public bool RecoverCamera { get; private set; }
        public string ResName { get; private set; }
        public int SceneID { get; private set; }
        public float SceneMapLogicWidth { get; private set; }
        public string SceneMapTexture { get; private set; }
        public float ShadowRotateX { get; private set; }
        public float ShadowRotateY { get; private set; }
        public bool TiredDeath { get; private set; }
        public int Type { get; private set; }
        public int WaitMoment { get; private set; }
        public float Width { get; private set; }
        public int WorldMap { get; private set; }
        public int ZoneSize { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            // No column name is passed, so inserting, dropping or moving a read here shifts every
            // later property onto the wrong column.
            AutoReliveTime = line.ReadInt();
            BGMusic = line.ReadInt();
            // These six flags are consecutive boolean columns, read before the Entry_x and Entry_z
            // coordinates.
            CanBloodAwake = line.ReadBool();
            CanEnterCopyScene = line.ReadBool();
            CanShowDeathUI = line.ReadBool();
            CanTransmit = line.ReadBool();
            CanUseMedicine = line.ReadBool();
            ChangeSceneFlyEffect = line.ReadBool();
            Entry_x = line.ReadInt();
            Entry_z = line.ReadInt();
            ExitTextID = line.ReadInt();
            // The four fly values are floats stored as read. Nothing checks that FlyHeightMin is
            // no greater than FlyHeightDefault or FlyHeightMax.
            FlyHeightDefault = line.ReadFloat();
            FlyHeightMax = line.ReadFloat();
            FlyHeightMin = line.ReadFloat();
            FlyPathMin = line.ReadFloat();
            IsCanFly = line.ReadBool();
            IsCanMount = line.ReadBool();
            Length = line.ReadFloat();
            LevelLimit = line.ReadInt();
            // LevelRange is kept as a raw string; nothing here parses it into numbers.
            LevelRange = line.ReadString();
            LoadingPath = line.ReadString();
            // The minimap offsets are floats, as are SceneMapLogicWidth and the shadow rotations
            // read later, while OffX and OffZ are integers.
            MiniMapXOffset = line.ReadFloat();
            MiniMapYOffset = line.ReadFloat();
            Name = line.ReadString();
            OffX = line.ReadInt();
            OffZ = line.ReadInt();
            Path = line.ReadString();
            // PkDefault and PkModeAutoChange are plain integers with no range check here.
            PkDefault = line.ReadInt();
            PkModeAutoChange = line.ReadInt();
            RecoverCamera = line.ReadBool();
            ResName = line.ReadString();
            SceneID = line.ReadInt();
            SceneMapLogicWidth = line.ReadFloat();
            SceneMapTexture = line.ReadString();
            ShadowRotateX = line.ReadFloat();
            ShadowRotateY = line.ReadFloat();
            TiredDeath = line.ReadBool();
            Type = line.ReadInt();
            WaitMoment = line.ReadInt();
            // Width is a float like Length, but ZoneSize is an integer.
            Width = line.ReadFloat();
            WorldMap = line.ReadInt();
            ZoneSize = line.ReadInt();
        }
    }
}
