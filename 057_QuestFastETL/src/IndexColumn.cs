/*
 * Names one index key column and optionally gives it a comparer; when the comparer is null,
 * IndexColumnTableComparer compares the values through IComparable.
 */
using System.Collections;
using System.Collections.Generic;





namespace Quest.FastETL
{
	public sealed class IndexColumn
	{
		public readonly string ColumnName;
		public readonly IComparer Comparer;

		public IndexColumn(string columnName)
		{
			this.ColumnName = columnName;
		}

		public IndexColumn(string columnName, IComparer comparer)
		{
			this.ColumnName = columnName;
			this.Comparer = comparer;
		}
	}
}
