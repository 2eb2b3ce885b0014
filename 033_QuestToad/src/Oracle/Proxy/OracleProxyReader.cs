/*
 * Reads rows whose last column is a per-row message rather than data. GetColumns and FieldCount
 * report one column fewer than the base, which hides that column, and GetRowMessage returns it as
 * a string. Both indexers read CurrentRow as an object[].
 */
using System;
using Quest.FastData;
using Quest.NamedPipeRPC;
using Quest.Toad.Db.ConnectionProxy;

namespace Quest.Toad.Oracle.Proxy
{
	[Serializable]
    public class OracleProxyReader : ProxyConnectionReader<OracleProxyCommand, OracleProxyParameter>
    {
		public OracleProxyReader(int objectId, OracleProxyCommand command) : base( objectId, command )
        {
        }

	    public override FastColumn[] GetColumns()
	    {
	        var columns = base.GetColumns();
	        // Example: if the base reports 5 columns, 4 are copied and index 4 stays hidden; a
	        // base with no columns gives a negative size, and the array allocation throws
	        // OverflowException.
	        var newColumns = new FastColumn[columns.Length - 1];
	        Array.Copy(columns, 0, newColumns, 0, newColumns.Length);
            return newColumns;
        }

        public override int FieldCount => base.FieldCount - 1;

        public string GetRowMessage()
        {
            // The null-conditional skips the index expression when there is no current row, so
            // this returns null instead of throwing.
            return (string)((object[])CurrentRow)?[((object[])CurrentRow).Length - 1];
        }

        /// <summary>
        /// The ordinal is not checked against FieldCount, so ordinal FieldCount returns the hidden
        /// message column.
        /// </summary>
        public object this[int ordinal] => ((object[])CurrentRow)[ordinal];

	    /// <summary>
	    /// Performs a case-insensitive linear search over the visible columns and returns the first
	    /// match; an unknown name returns null, the same result as a column whose value is null.
	    /// </summary>
	    public object this[string name]
	    {
	        get
	        {
	            var columns = GetColumns();
	            for (var i = 0; i < columns.Length; i++)
	            {
	                if (columns[i].ColumnName.Equals(name, StringComparison.InvariantCultureIgnoreCase))
	                {
	                    return ((object[]) CurrentRow)[i];
	                }
	            }

	            return null;
	        }
	    }
	}
}
