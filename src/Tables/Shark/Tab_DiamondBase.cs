/*
 * Reads a row of two int lists, an int, the bool IsOpen and four more ints, in declaration order;
 * Id is computed by GetId instead of being read.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_DiamondBase : TableRow<Tab_DiamondBase>
    {
        public int Id
        {
            get { return GetId(); }
        }

        /// <summary>
        /// AttributeIDList and AttributeValueList are parsed separately, each with ReadInt as the
        /// element reader, and their lengths are not compared here.
        /// </summary>
        public List<int> AttributeIDList { get; private set; }
        public List<int> AttributeValueList { get; private set; }
        public int DiamondLevel { get; private set; }
        public bool IsOpen { get; private set; }
        public int MoneyConsume { get; private set; }
        public int MountType { get; private set; }
        public int SetType { get; private set; }
        public int StrID { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            AttributeIDList = line.ReadList(line.ReadInt);
            AttributeValueList = line.ReadList(line.ReadInt);
            DiamondLevel = line.ReadInt();
            // IsOpen is the single bool read, between DiamondLevel and MoneyConsume.
            IsOpen = line.ReadBool();
            MoneyConsume = line.ReadInt();
            MountType = line.ReadInt();
            SetType = line.ReadInt();
            StrID = line.ReadInt();
        }
    }
}
