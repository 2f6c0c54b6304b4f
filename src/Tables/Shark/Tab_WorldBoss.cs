/*
 * Parses one boss row, keyed by GetId, from twenty-eight columns that ReadColumns reads strictly
 * in the order it lists them: combat stats, costs and rewards, a scene position, refresh settings,
 * two item id lists and limits. Every read advances through the line, so a single missing or extra
 * read shifts all the later columns. The float columns are PKDistance, PosX and PosZ; the rest are
 * ints, a string icon and two int lists.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_WorldBoss : TableRow<Tab_WorldBoss>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public int Class { get; private set; }
        public int CostItemID { get; private set; }
        public int CostNum { get; private set; }
        public int Dodge { get; private set; }
        public int FakeObjID { get; private set; }
        public int GetMoneyType { get; private set; }
        public int GetMoneyValue { get; private set; }
        public int Hit { get; private set; }
        public string Icon { get; private set; }
        public int LevelLimit { get; private set; }
        public int MaxHP { get; private set; }
        public int MoneyCost { get; private set; }
        public int PAttack { get; private set; }
        public float PKDistance { get; private set; }
        public int PMDefense { get; private set; }
        public int Param { get; private set; }
        public int Penetrate { get; private set; }
        /// <summary>
        /// Only X and Z are stored, so the row carries no height for the position.
        /// </summary>
        public float PosX { get; private set; }
        public float PosZ { get; private set; }
        public int RefreshParam { get; private set; }
        public int RefreshType { get; private set; }
        public int SceneID { get; private set; }
        public List<int> ShowItemIDList { get; private set; }
        public List<int> SureDropItemIDList { get; private set; }
        public int Tenacity { get; private set; }
        public int Tired { get; private set; }
        public int Type { get; private set; }
        public int VIPLimit { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            Class = line.ReadInt();
            CostItemID = line.ReadInt();
            CostNum = line.ReadInt();
            Dodge = line.ReadInt();
            FakeObjID = line.ReadInt();
            GetMoneyType = line.ReadInt();
            GetMoneyValue = line.ReadInt();
            Hit = line.ReadInt();
            Icon = line.ReadString();
            LevelLimit = line.ReadInt();
            MaxHP = line.ReadInt();
            MoneyCost = line.ReadInt();
            PAttack = line.ReadInt();
            // PKDistance is read as a float between int columns, so its reader must stay
            // ReadFloat.
            PKDistance = line.ReadFloat();
            PMDefense = line.ReadInt();
            Param = line.ReadInt();
            Penetrate = line.ReadInt();
            PosX = line.ReadFloat();
            PosZ = line.ReadFloat();
            RefreshParam = line.ReadInt();
            RefreshType = line.ReadInt();
            SceneID = line.ReadInt();
            // ShowItemIDList and SureDropItemIDList are separate lists with independent lengths;
            // whether they share ids is up to the data.
            ShowItemIDList = line.ReadList(line.ReadInt);
            SureDropItemIDList = line.ReadList(line.ReadInt);
            Tenacity = line.ReadInt();
            Tired = line.ReadInt();
            Type = line.ReadInt();
            VIPLimit = line.ReadInt();
        }
    }
}
