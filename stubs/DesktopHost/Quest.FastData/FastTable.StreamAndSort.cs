// Stand-in for the desktop host's FastData table (not in the parts): the members the analytics parts call.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;

namespace Quest.FastData
{
    public partial class FastTable
    {
        private Dictionary<string, ListSortDirection> sortOrder;

        /// <summary>Reads a table written by SaveToStream.</summary>
        public FastTable(Stream stream)
        {
            var image = (object[])new BinaryFormatter().Deserialize(stream);
            TableName = (string)image[0];
            var names = (string[])image[1];
            var types = (string[])image[2];
            for (int i = 0; i < names.Length; i++)
                Columns.Add(names[i], Type.GetType(types[i]));
            foreach (object[] values in (List<object[]>)image[3])
                AddRowAccepted(values);
        }

        /// <summary>Writes the table name, the columns and the rows' values.</summary>
        public void SaveToStream(Stream stream)
        {
            var image = new object[]
            {
                TableName,
                Columns.Select(c => c.ColumnName).ToArray(),
                Columns.Select(c => c.DataType.AssemblyQualifiedName).ToArray(),
                Rows.Select(r => r.ItemArray.Select(v => v is DBNull ? null : v).ToArray()).ToList()
            };
            new BinaryFormatter().Serialize(stream, image);
        }

        /// <summary>Adds a row holding each column's default value.</summary>
        public FastRow AddRowEmpty()
        {
            return AddRowAccepted(Columns.Select(c => c.DefaultValue).ToArray());
        }

        public IEnumerable<FastRow> AsEnumerable()
        {
            return Rows;
        }

        public IEnumerable<FastRow> GetRowsAsEnumerable()
        {
            return Rows;
        }

        /// <summary>The rows' values, one array per row.</summary>
        public IEnumerable<object[]> GetObjectArray()
        {
            return Rows.Select(r => r.ItemArray);
        }

        /// <summary>A copy of the columns and the rows.</summary>
        public FastTable Copy()
        {
            FastTable copy = Clone();
            foreach (FastRow row in Rows)
                copy.AddRowAccepted(row.ItemArray);
            return copy;
        }

        public void BeginLoadData() { }

        public void EndLoadData() { }

        /// <summary>Setting it sorts the rows by the columns named, in order, each ascending or descending.</summary>
        public Dictionary<string, ListSortDirection> SortOrder
        {
            get { return sortOrder; }
            set
            {
                sortOrder = value;
                if (value == null || value.Count == 0 || Rows.Count < 2)
                    return;
                IOrderedEnumerable<FastRow> sorted = null;
                foreach (KeyValuePair<string, ListSortDirection> column in value)
                {
                    int index = Columns.IndexOf(column.Key);
                    if (index < 0)
                        continue;
                    Func<FastRow, object> key = r => r[index] is DBNull ? null : r[index];
                    if (sorted == null)
                        sorted = column.Value == ListSortDirection.Ascending ? Rows.OrderBy(key, ValueComparer.Instance) : Rows.OrderByDescending(key, ValueComparer.Instance);
                    else
                        sorted = column.Value == ListSortDirection.Ascending ? sorted.ThenBy(key, ValueComparer.Instance) : sorted.ThenByDescending(key, ValueComparer.Instance);
                }
                if (sorted == null)
                    return;
                List<FastRow> rows = sorted.ToList();
                Rows.Clear();
                Rows.AddRange(rows);
            }
        }

        /// <summary>Orders cell values: nulls first, then by their natural order (numbers as numbers).</summary>
        private class ValueComparer : IComparer<object>
        {
            public static readonly ValueComparer Instance = new ValueComparer();

            public int Compare(object x, object y)
            {
                if (x == null || y == null)
                    return x == null ? (y == null ? 0 : -1) : 1;
                if (x.GetType() != y.GetType() && x is IConvertible && y is IConvertible)
                {
                    double dx, dy;
                    if (double.TryParse(Convert.ToString(x), out dx) && double.TryParse(Convert.ToString(y), out dy))
                        return dx.CompareTo(dy);
                    return string.CompareOrdinal(Convert.ToString(x), Convert.ToString(y));
                }
                return Comparer<object>.Default.Compare(x, y);
            }
        }
    }
}

namespace Quest.FastData
{
    public partial class FastTable
    {
        /// <summary>The table as a DataTable, column types as the conversion gives them, nulls as DBNull.</summary>
        public System.Data.DataTable GetDataTable(SystemDatatypeConversion conversion)
        {
            var dt = new System.Data.DataTable(TableName);
            foreach (FastColumn c in Columns)
                dt.Columns.Add(c.ColumnName, conversion.Convert(c.DataType));
            dt.BeginLoadData();
            foreach (FastRow r in Rows)
                dt.Rows.Add(r.ItemArray.Select(SystemDatatypeConversion.ConvertValue).ToArray());
            dt.EndLoadData();
            return dt;
        }
    }
}
