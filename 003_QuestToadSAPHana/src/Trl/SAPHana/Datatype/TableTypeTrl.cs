/*
 * Represents a user-defined table type whose children are its columns, and builds CREATE and DROP
 * SQL for it with SAPHanaSqlBuilder. Columns come from a ColumnListTrl keyed by the parser's
 * schema, object name and type; GetTrlSource converts them into the type's create statement.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Column;
using Quest.Toad.Trl;
using Quest.Toad.Util;
namespace Quest.Toad.SAPHana.Trl.SAPHana.Datatype
{
	public sealed class TableTypeTrl : BaseSchemaObjectWithSourceTrl, ITrlDrop, ITrlColumnList, ITrl
	{
		/// <summary>
		/// Initialize a new instance of the table type
		/// </summary>
		public TableTypeTrl(string schema, string datatype, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(TableTypeTrl), schema, datatype, null, null, conn), conn)
		{
		}

		public bool CanSetIdentity
		{
			get
			{
				if (Name.Equals("bigint", StringComparison.InvariantCultureIgnoreCase) ||
					Name.Equals("integer", StringComparison.InvariantCultureIgnoreCase) ||
					Name.Equals("smallint", StringComparison.InvariantCultureIgnoreCase) ||
					Name.Equals("tinyint", StringComparison.InvariantCultureIgnoreCase) ||
					Name.Equals("ubigint", StringComparison.InvariantCultureIgnoreCase) ||
					Name.Equals("uint", StringComparison.InvariantCultureIgnoreCase) ||
					Name.Equals("usmallint", StringComparison.InvariantCultureIgnoreCase) ||
					Name.Equals("numeric", StringComparison.InvariantCultureIgnoreCase)
					)
				{
					return true;
				}
				return false;
			}
		}

		public override TrlCollection GetTrls()
		{
			TrlCollection trls = base.GetTrls();
			// Puts the column list ahead of any children from the base class so it appears first.
			trls.Insert(0, new ColumnListTrl(this, Parser.Schema, Parser.DatabaseObject, null, Parser.Type, Connection));
			return trls;
		}

		public override string Name
		{
			get
			{
				return Parser.DatabaseObject;
			}
		}

		public override string ToString()
		{
			return Name;
		}

		public override int ImageIndex
		{
			// Same image index that TableTypeListTrl reports for its own node.
			get { return 810; }
		}

		protected override string GetTrlSource()
		{
			SAPHanaSqlBuilder sqlBuilder = new SAPHanaSqlBuilder(Connection) { Batch = false };
			List<ColumnTrl> columns = new List<ColumnTrl>();
			// Every child returned by GetColumnTrls must be a ColumnTrl, otherwise the cast throws
			// InvalidCastException.
			GetColumnTrls().ForEach(delegate(ITrl col)
			{
				columns.Add((ColumnTrl)col);
			});
			sqlBuilder.CreateTableType(Parser.Schema, Parser.DatabaseObject, columns);

			return sqlBuilder.ToString();
		}

		public TrlCollection GetColumnTrls()
		{
			// A new ColumnListTrl is created on each call, so each call asks a fresh list for its
			// columns.
			var trl = new ColumnListTrl(this, Parser.Schema, Parser.DatabaseObject, null, Parser.Type, Connection);
			return trl.GetTrls();
		}

		/// <summary>
		/// This function returns the sql for drop.
		/// </summary>
		/// <param name="options">Extra drop options.</param>
		/// <returns>Returns the sql for drop.</returns>
		public string GetDropSql(object options)
		{
			// Builds the drop statement for this schema and type name, with batching off as in
			// GetTrlSource.
			SAPHanaSqlBuilder builder = new SAPHanaSqlBuilder(Connection) { Batch = false };
			builder.DropTableType(Parser.Schema, Parser.DatabaseObject);
			return builder.ToString();
		}

		/// <summary>
		/// This function returns other Trls to be dropped.
		/// </summary>
		/// <param name="options">Extra drop options.</param>
		/// <returns>Returns other Trls to be dropped.</returns>
		public ITrl[] GetDropExtraTrls(object options)
		{
			// Null means no other objects need to be dropped along with this type.
			return null;
		}
	}
}
