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
                items[index] = value;
            }
        }

        public object this[string columnName]
        {
            get { return this[table.Columns.IndexOf(columnName)]; }
            set { this[table.Columns.IndexOf(columnName)] = value; }
        }
    }
}
