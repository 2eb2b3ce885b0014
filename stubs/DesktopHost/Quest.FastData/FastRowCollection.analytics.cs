// Stand-in for the desktop host's FastData rows: the members the analytics parts call.
namespace Quest.FastData
{
    public partial class FastRowCollection
    {
        /// <summary>Inserts a row holding the values at the index.</summary>
        public FastRow Insert(int index, object[] values)
        {
            var row = new FastRow(Table, values);
            base.Insert(index, row);
            return row;
        }
    }
}
