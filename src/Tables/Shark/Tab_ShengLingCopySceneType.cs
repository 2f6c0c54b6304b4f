/*
 * One scene-type row with an active flag, a lock string id, a type name and two unlock lists;
 * ReadColumns fills them in column order, and Id comes from GetId.
 */
using System.Collections.Generic;

namespace Shark
{
    public class Tab_ShengLingCopySceneType : TableRow<Tab_ShengLingCopySceneType>
    {
        public int Id
        {
            get { return GetId(); }
        }

        public bool IsActive { get; private set; }
        public int LockStrId { get; private set; }
        public string TypeName { get; private set; }
        public List<int> UnLockParamList { get; private set; }
        public List<int> UnLockTypeList { get; private set; }

        protected override void ReadColumns(TableLine line)
        {
            IsActive = line.ReadBool();
            LockStrId = line.ReadInt();
            TypeName = line.ReadString();
            // The param and type lists are read separately, so pairing them by index assumes equal
            // lengths.
            UnLockParamList = line.ReadList(line.ReadInt);
            UnLockTypeList = line.ReadList(line.ReadInt);
        }
    }
}
