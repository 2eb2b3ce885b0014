// Stand-in for the desktop host's FastData row: only the members the parts call.
namespace Quest.FastData
{
    public partial class FastRow
    {
        private readonly FastTable table;
        private object[] items;

        public FastRow(FastTable table, object[] items)
        {
            this.table = table;
            this.items = items;
        }

        public FastTable Table { get { return table; } }

        public object[] ItemArray
        {
            get { return (object[])items.Clone(); }
            set { items = value; }
        }

        public object this[int index]
        {
            get { return index < items.Length ? items[index] : null; }
            set
            {
                if (index >= items.Length) System.Array.Resize(ref items, index + 1);
                items[index] = Coerce(index, value);
            }
        }

        /// <summary>A value set into a typed column is stored as that type (e.g. a float count into a long column), when it converts.</summary>
        private object Coerce(int index, object value)
        {
            if (value == null || value is System.DBNull || table == null || index >= table.Columns.Count) return value;
            System.Type type = table.Columns[index].DataType;
            if (type == null || type == typeof(object) || type.IsInstanceOfType(value) || !(value is System.IConvertible) || !typeof(System.IConvertible).IsAssignableFrom(type)) return value;
            try { return System.Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture); }
            catch (System.Exception) { return value; }
        }

        public object this[string columnName]
        {
            get { return this[table.Columns.IndexOf(columnName)]; }
            set { this[table.Columns.IndexOf(columnName)] = value; }
        }
    }
}
