/*
 * Holds one column's entry for a merge or split operation: the column name and data type, fixed at
 * construction, and three settable string values UB1, UB2 and UB3. It is a plain holder rather
 * than a GlobalizedObject, so setting a value raises no update.
 */
using System.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Partitions.Editors;
using Quest.Toad.Oracle.Doe.Partitions.Enums;
using Quest.Toad.Oracle.Doe.Common.Editors;

namespace Quest.Toad.Oracle.Doe.Partitions.Alter
{
	public sealed class AttrMergeSplitUBRecord
	{
		/// <summary>
		/// The empty-string initialisers are always overwritten by the constructor, so a null
		/// argument stays null.
		/// </summary>
		private string _columnName = "";
		private string _dataType = "";
		private string _UB1 = "";
		private string _UB2 = "";
		private string _UB3 = "";


		public AttrMergeSplitUBRecord(string columnName, string dataType, string UB1, string UB2, string UB3)
		{
			_columnName = columnName;
			_dataType = dataType;
			_UB1 = UB1;
			_UB2 = UB2;
			_UB3 = UB3;
		}
		//-------------------------------------------------
		public string ColumnName
		{
			get
			{
				return _columnName;
			}
		}
		//-------------------------------------------------
		public string ColumnDataType
		{
			get
			{
			    return _dataType;
			}
		}
		//-------------------------------------------------
		public string UB1
		{
			get
			{
				return _UB1;
			}
			set
			{
				_UB1 = value;
			}
		}
		//-------------------------------------------------
		public string UB2
		{
			get
			{
				return _UB2;
			}
			set
			{
				_UB2 = value;
			}
		}		//-------------------------------------------------
		public string UB3
		{
			get
			{
				return _UB3;
			}
			set
			{
				_UB3 = value;
			}
		}

	}
}
