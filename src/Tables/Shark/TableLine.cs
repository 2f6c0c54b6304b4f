using System;
using System.Collections.Generic;
using System.Globalization;

namespace Shark
{
    /// <summary>
    /// The columns of one tab-separated table line, read one after another. An empty column, or
    /// one past the end of the line, reads as 0, false or an empty string; a column that holds no
    /// number where a number is read throws FormatException. A list is a run of numbered columns
    /// (AttrId1, AttrId2 ...), as many as the table file's header names.
    /// </summary>
    public class TableLine
    {
        private string[] m_Columns;
        private string[] m_ColumnNames;
        private int m_nNext = 0;

        /// <param name="columnNames">the names in the table file's header; null when not known,
        /// and then a list is one column</param>
        public TableLine(string line, string[] columnNames)
        {
            m_Columns = line.TrimEnd('\r').Split('\t');
            m_ColumnNames = columnNames;
        }

        public string ReadString()
        {
            string value = m_nNext < m_Columns.Length ? m_Columns[m_nNext] : string.Empty;
            m_nNext++;
            return value;
        }

        public int ReadInt()
        {
            string value = ReadString();
            return value.Length == 0 ? 0 : int.Parse(value, CultureInfo.InvariantCulture);
        }

        public long ReadLong()
        {
            string value = ReadString();
            return value.Length == 0 ? 0 : long.Parse(value, CultureInfo.InvariantCulture);
        }

        public float ReadFloat()
        {
            string value = ReadString();
            return value.Length == 0 ? 0f : float.Parse(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// A flag column holds 0 or 1.
        /// </summary>
        public bool ReadBool()
        {
            return ReadInt() != 0;
        }

        /// <summary>
        /// The run of numbered columns that starts here, each read by readOne.
        /// </summary>
        public List<T> ReadList<T>(Func<T> readOne)
        {
            int nCount = 1;
            if (m_ColumnNames != null && m_nNext < m_ColumnNames.Length)
            {
                string stem = Stem(m_ColumnNames[m_nNext]);
                while (stem != null && m_nNext + nCount < m_ColumnNames.Length && Stem(m_ColumnNames[m_nNext + nCount]) == stem)
                {
                    nCount++;
                }
            }

            List<T> values = new List<T>(nCount);
            for (int i = 0; i < nCount; i++)
            {
                values.Add(readOne());
            }
            return values;
        }

        /// <summary>
        /// The name of a numbered column without its number; null for a column without a number.
        /// </summary>
        private static string Stem(string name)
        {
            string stem = name.TrimEnd('0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
            return stem.Length < name.Length ? stem : null;
        }
    }
}
