namespace Shark
{
    /// <summary>
    /// Item rules read from the tables.
    /// </summary>
    public static class GameDefineItem
    {
        /// <summary>
        /// The value that a special (RMB) attribute gives at a level: row nLevel of Tab_RMBAttribute,
        /// whose ParamList holds attribute 28's value first and attribute 29's second (the last row
        /// holds the caps). eRealType is the attribute the value counts for. An attribute without a
        /// column, or a level without a row, gives 0.
        /// </summary>
        public static int GetRMBAttrValue(EPropertyType eType, int nLevel, ref EPropertyType eRealType)
        {
            eRealType = eType;
            Tab_RMBAttribute row = DataInstance<Tab_RMBAttribute>.Instance.GetDataById(nLevel);
            if (row == null)
            {
                return 0;
            }
            int nColumn;
            switch ((int)eType)
            {
                case 28: nColumn = 0; break;
                case 29: nColumn = 1; break;
                default: return 0;
            }
            if (nColumn >= row.ParamList.Count)
            {
                return 0;
            }
            return row.ParamList[nColumn];
        }
    }
}
