// Stand-in for the desktop host's FastData column list: only the members the parts call.
namespace Quest.FastData
{
    public partial class FastColumnCollection
    {
        /// <summary>The table whose columns these are (set when the table hands out its column list).</summary>
        internal FastTable Table { get; set; }

        /// <summary>Removes the named column, and its value from every row of the table; false when there is no such column.</summary>
        public bool Remove(string columnName)
        {
            int index = IndexOf(columnName);
            if (index < 0)
                return false;
            if (Table != null)
            {
                foreach (FastRow row in Table.Rows)
                {
                    object[] items = row.ItemArray;
                    if (index >= items.Length)
                        continue;
                    var rest = new object[items.Length - 1];
                    System.Array.Copy(items, 0, rest, 0, index);
                    System.Array.Copy(items, index + 1, rest, index, items.Length - index - 1);
                    row.ItemArray = rest;
                }
            }
            RemoveAt(index);
            return true;
        }
    }
}
