using System.Collections.Generic;
using System.Linq;

using QDA = Quest.Analytics.DataStore;
using Di3 = Quest.Analytics.Model;

namespace Quest.Talsaro.IMDDB
{
	/// <summary>
	/// Implementation of DBRow for the Analytics Model.
	/// 
	/// This approach likely only works for In-Memory databases, which should be expected.
	/// </summary>
	public class DBDataAccessRow : Quest.Analytics.Model.DBRow
	{
		/// <summary>
		/// Holds one value per column, in column order, plus a trailing slot when
		/// ContainsRowIdColumn was set at the time InitDataRow ran.
		/// </summary>
		public object[] rawData;

		public object this[int col]
		{
			get
			{
				return rawData[col];
			}
			set
			{
				rawData[col] = value;
			}
		}

		/// <summary>
		/// Flag indicating wheter this row object contains a RowID column.
		/// </summary>
		public bool ContainsRowIdColumn;

		/// <summary>
		/// Flag indicating if the row object is/was passed around to other threads.
		/// </summary>
		public bool IsShared;

		public override void InitDataRow()
		{
			// The row ID takes the extra last index, equal to columns.Count, so column indexes
			// stay unchanged.
			if (ContainsRowIdColumn)
			{
				rawData = new object[this.columns.Count + 1];
			}
			else
			{
				rawData = new object[this.columns.Count];
			}
		}

		/// <summary>
		/// Duplicates the current object, but leaves the columns list the same.
		/// </summary>
		public override Quest.Analytics.Model.DBRow Duplicate()
		{
			var duplicate = new DBDataAccessRow();
			// The columns list is shared by reference, so changing it on either row affects both.
			duplicate.columns = columns;
			duplicate.ContainsRowIdColumn = ContainsRowIdColumn;
			duplicate.InitDataRow();
			return duplicate;
		}

		public static DBDataAccessRow FromFactColumns(Quest.Analytics.Utils.MirandaList<Quest.Analytics.Model.FactColumn> cols, bool getRowIDColumn)
		{
			var dbrow = new DBDataAccessRow();

			dbrow.columns.AddRange(cols.Select(x => Quest.Analytics.Model.DBColumnFactory.FromFactColumn(x)).ToList());
			// Must be set before InitDataRow, which reads it to size the array.
			dbrow.ContainsRowIdColumn = getRowIDColumn;
			dbrow.InitDataRow();
			return dbrow;
		}
	}
}
