// Stand-in for the desktop host's FastData rows: the members the analytics parts call.
namespace Quest.FastData
{
    public partial class FastRowCollection
    {
        /// <summary>Adds the row itself (not as the single value of a new row).</summary>
        public new void Add(FastRow row)
        {
            base.Add(row);
        }

        /// <summary>Inserts a row holding the values at the index.</summary>
        public FastRow Insert(int index, object[] values)
        {
            var row = new FastRow(Table, values);
            base.Insert(index, row);
            return row;
        }
    }
}
