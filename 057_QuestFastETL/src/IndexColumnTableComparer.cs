/*
 * Orders table rows by a list of key columns. The constructor resolves the column names to
 * positions once, and CompareRow then compares two rows key by key, stopping at the first
 * difference. Null-like values sort after real values. An optional PreProcessRow hook lets callers
 * reshape each row through ProcessRow.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using Quest.FastData;





namespace Quest.FastETL
{
	public class IndexColumnTableComparer : IFastTableComparer, IFastProgress
	{
		private int[] includedColumns;
		private IComparer[] comparers;

		public delegate object[] ProcessRowDelegate(object[] row);

		public ProcessRowDelegate PreProcessRow;

		/// <summary>
		/// A name may also be a 1-based position, as resolved by BaseStep.GetColumn; a column that
		/// cannot be found throws ArgumentException.
		/// </summary>
		public IndexColumnTableComparer(IndexColumn[] columns, FastTable table)
		{
			this.comparers = new IComparer[columns.Length];
			this.includedColumns = new int[columns.Length];
			for (int i = 0; i < columns.Length; i++)
			{
				int col = Steps.BaseStep.GetColumn(table, columns[i].ColumnName);
				if (col < 0)
				{
					throw new ArgumentException(string.Format("Could not find column {0} in input", columns[i].ColumnName));
				}
				comparers[i] = columns[i].Comparer;
				includedColumns[i] = col;
			}
		}

		/// <summary>
		/// For example, with keys (Name, Age), the rows (Ann, 30) and (Ann, 25) tie on Name, so the
		/// Age comparison decides the result.
		/// </summary>
		public int CompareRow(object[] row1, object[] row2)
		{
			for (int i = 0; i < includedColumns.Length; i++)
			{
				int col = includedColumns[i];
				int result = ((IFastTableComparer)this).CompareValue(i, row1[col], row2[col]);
				if (result != 0)
				{
					return result;
				}
			}
			return 0;
		}

		public bool Cancelled { get; set; }
		public int FinishedSteps { get; set; }
		public int TotalSteps { get; set; }

		public virtual object[] ProcessRow(object[] row)
		{

			if (PreProcessRow != null)
			{
				return PreProcessRow(row);
			}
			else
			{
				return row;
			}
		}

		int[] IFastTableComparer.IncludedColumns
		{
			get
			{
				return includedColumns;
			}
		}

		/// <summary>
		/// column is the key's position in includedColumns, not the table column index, because it
		/// selects the matching comparer.
		/// </summary>
		int IFastTableComparer.CompareValue(int column, object v1, object v2)
		{

			// null, DBNull and SqlTypes null values equal each other and rank above any real
			// value, so they sort last in ascending order.
			var sqlValue = v1 as INullable;
			if (v1 == null || v1 is DBNull || (sqlValue != null && sqlValue.IsNull))
			{
				INullable sqlValue2 = v2 as INullable;
				if (v2 == null || v2 is DBNull || (sqlValue2 != null && sqlValue2.IsNull))
				{
					return 0;
				}

				else
				{
					return 1;
				}
			}
			else
			{
				var sqlValue2 = v2 as INullable;
				if (v2 == null || v2 is DBNull || (sqlValue2 != null && sqlValue2.IsNull))
				{
					return -1;
				}
			}

			// With no comparer, v1 must implement IComparable and accept v2's type; otherwise the
			// cast or CompareTo throws.
			IComparer comparer = comparers[column];
			if (comparer != null)
			{
				return comparer.Compare(v1, v2);
			}
			else
			{
				IComparable c = (IComparable)v1;
				return c.CompareTo(v2);
			}
		}
	}
}
