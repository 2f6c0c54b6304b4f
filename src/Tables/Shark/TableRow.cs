namespace Shark
{
    /// <summary>
    /// Base of the Tab_* rows. A row is one tab-separated line of its table file: the first column
    /// is the row's id, and the row reads the columns after it in its own fixed order.
    /// </summary>
    public abstract class TableRow<T> where T : TableRow<T>, new()
    {
        public static DataInstance<T> Instance
        {
            get { return DataInstance<T>.Instance; }
        }

        public static T GetDataById(int nId)
        {
            return DataInstance<T>.Instance.GetDataById(nId);
        }

        private int m_nId = 0;

        public int GetId()
        {
            return m_nId;
        }

        /// <summary>
        /// Reads the row from a line of its table; the lists take as many numbered columns as the
        /// header of the table's file names.
        /// </summary>
        public void Load(string line)
        {
            TableLine vLine = new TableLine(line, DataInstance<T>.Instance.GetColumnNames());
            m_nId = vLine.ReadInt();
            ReadColumns(vLine);
        }

        /// <summary>
        /// Reads the columns that follow the id, in the order of the table file.
        /// </summary>
        protected abstract void ReadColumns(TableLine line);
    }
}
