using System;
using System.Collections.Generic;

namespace Shark
{
    /// <summary>
    /// What the table reader needs of a table without knowing its row type.
    /// </summary>
    public interface IDataInstance
    {
        void Load(string text);
    }

    /// <summary>
    /// The rows of one table by id. Every way the code reaches table T (DataInstance&lt;T&gt;.Instance,
    /// T.Instance, T.GetDataById) comes to this one store.
    /// </summary>
    public class DataInstance<T> : IDataInstance where T : TableRow<T>, new()
    {
        private static DataInstance<T> m_Instance = null;

        public static DataInstance<T> Instance
        {
            get
            {
                if (m_Instance == null)
                {
                    m_Instance = new DataInstance<T>();
                }
                return m_Instance;
            }
        }

        private Dictionary<int, T> m_Data = new Dictionary<int, T>();
        private string[] m_ColumnNames = null;

        private DataInstance()
        {
        }

        public Dictionary<int, T> GetData()
        {
            return m_Data;
        }

        /// <summary>
        /// The column names of the header of the text last loaded; null before any.
        /// </summary>
        public string[] GetColumnNames()
        {
            return m_ColumnNames;
        }

        /// <summary>
        /// The row nId, or null when the table has no such row.
        /// </summary>
        public T GetDataById(int nId)
        {
            T row = null;
            m_Data.TryGetValue(nId, out row);
            return row;
        }

        /// <summary>
        /// Adds the rows of a table text to the table, as LoginData.ReadSvrLst reads the server
        /// list: the first line holds the column names and is skipped, blank lines and lines
        /// starting with # are ignored, and of two rows with the same id the first is kept. A row
        /// that does not read is reported through DataProvider's log handler and left out.
        /// </summary>
        public void Load(string text)
        {
            string[] lines = text.Split('\n');
            m_ColumnNames = lines[0].TrimEnd('\r').Split('\t');
            for (int i = 1; i < lines.Length; i++)
            {
                string line = lines[i].TrimEnd('\r');
                if (line.Length == 0 || line.StartsWith("#"))
                {
                    continue;
                }

                T row = new T();
                try
                {
                    row.Load(line);
                }
                catch (FormatException e)
                {
                    DataProvider.Instance.Log("{0} line {1}: {2}", typeof(T).Name, i + 1, e.Message);
                    continue;
                }

                if (!m_Data.ContainsKey(row.GetId()))
                {
                    m_Data.Add(row.GetId(), row);
                }
            }
        }
    }
}
