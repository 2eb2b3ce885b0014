/*
 * Lists the columns of one table. Each constructor chooses a query (CommonSql.DescribeTableColumns
 * or one supplied by the caller) and passes the parsed object name and first extra value as
 * parameters. It also wires three callbacks. After the query, ColumnListTrl_QueryDone renames the
 * grid captions and hides CheckConstraint. CreateColumnTrl turns each row into a ColumnTrl holding
 * a ColumnData, and CreateControl supplies the grid that shows the list.
 */
using System;
using System.Text;
using Quest.FastData;
using Quest.Toad.BaseItems.ListTabs;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Trl.SA.Column
{
	public sealed class ColumnListTrl : ShowListTrl
	{
		public ColumnListTrl(string database, string tableName, string owner, string columnType, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(ColumnListTrl), database, tableName, owner, null, columnType, null, conn), conn)
		{
			Sql = CommonSql.DescribeTableColumns;
			// These are the same two parsed values that CreateColumnTrl later passes into
			// ColumnTrl's tableName and owner slots.
			Parameters = new object[] { Parser.DatabaseObject, Parser.Extra[0] };
			ShowCallback = CreateControl;
			CreateTrlCallback = CreateColumnTrl;
			QueryDone += ColumnListTrl_QueryDone;
		}

		/// <summary>
		/// This constructor differs only in the Sql. The supplied query must return the columns
		/// CreateColumnTrl reads by position and by name, or parsing fails.
		/// </summary>
		public ColumnListTrl(string database, string tableName, string owner, string columnType, IConnection conn, Sql sql)
			: base(TrlStrings.CreateNewStringTrl(typeof(ColumnListTrl), database, tableName, owner, null, columnType, null, conn), conn)
		{
			Sql = sql;
			Parameters = new object[] { Parser.DatabaseObject, Parser.Extra[0] };
			ShowCallback = CreateControl;
			CreateTrlCallback = CreateColumnTrl;
			QueryDone += ColumnListTrl_QueryDone;
		}

		private void ColumnListTrl_QueryDone(object sender, EventArgs e)
		{
			// The direct cast throws InvalidCastException if the event is raised by anything other
			// than a ColumnListTrl.
			ColumnListTrl origtrl = (ColumnListTrl)sender;

            FastUtil.RenameCaption(origtrl.FastTable, "Column_Name", Global.GetString("Column name"));
            FastUtil.RenameCaption(origtrl.FastTable, "Column_ID", Global.GetString("Column ID"));
            FastUtil.RenameCaption(origtrl.FastTable, "Nullable", Global.GetString("Nullable"));
            FastUtil.RenameCaption(origtrl.FastTable, "Is_Identity", Global.GetString("Identity"));
            FastUtil.RenameCaption(origtrl.FastTable, "Datatype", Global.GetString("Data type"));
            FastUtil.RenameCaption(origtrl.FastTable, "Datatype_Length", Global.GetString("Data type Length"));
            FastUtil.RenameCaption(origtrl.FastTable, "Precision", Global.GetString("Precision"));
            FastUtil.RenameCaption(origtrl.FastTable, "Scale", Global.GetString("Scale"));
            FastUtil.RenameCaption(origtrl.FastTable, "variable", Global.GetString("Variable length"));
            FastUtil.RenameCaption(origtrl.FastTable, "onPrimaryKey", Global.GetString("Part of primary key"));
            FastUtil.RenameCaption(origtrl.FastTable, "compressed", Global.GetString("Column is compressed"));
            FastUtil.RenameCaption(origtrl.FastTable, "usertype", Global.GetString("User data type"));
            FastUtil.RenameCaption(origtrl.FastTable, "DefaultValue", Global.GetString("Default value"));
            // The column is only hidden, so CreateColumnTrl can still read its value.
            FastUtil.HideColumn(origtrl.FastTable, "CheckConstraint");
		}

		public static ITrl CreateColumnTrl(ITrl parent, FastRow row)
		{
			// Cells are read by position: 0 name, 1 ID, 2 nullable, 3 identity, 4 data type.
			// bool.Parse accepts texts such as "True" or "false" but throws on "1". int.Parse
			// throws on empty text.
			int colid = int.Parse(row[1].ToString());
			bool ident = bool.Parse(row[3].ToString());
			int length = int.Parse(row["Datatype_Length"].ToString());
			bool nullable = bool.Parse(row[2].ToString());
			int? p = null;
			// Precision is filled from the Datatype_Length cell, so here it always equals Length.
			p = new int?(int.Parse(row["Datatype_Length"].ToString()));
			int? s = null;
			// A null or empty Scale cell leaves the scale null instead of throwing.
			if (row["Scale"] != null && !string.IsNullOrEmpty(row["Scale"].ToString()))
			{
				s = new int?(int.Parse(row["Scale"].ToString()));
			}
			bool variable = bool.Parse(row["variable"].ToString());
			bool isPartOfPk = bool.Parse(row["onPrimaryKey"].ToString());
			bool isEncryptedOrCompressed = bool.Parse(row["compressed"].ToString());
			bool isUserType = bool.Parse(row["usertype"].ToString());
			// Both a null cell and DBNull count as "no default"; the same rule applies to remarks.
			object defaultValue = ((row["DefaultValue"] != null) && !(row["DefaultValue"] is DBNull)) ? row["DefaultValue"] : null;
			string comments = ((row["remarks"] != null) && !(row["remarks"] is DBNull)) ? row["remarks"].ToString() : null;
			if (defaultValue != null)
			{
				string datatype = row["Datatype"].ToString();
				ITrlScheme scheme = parent.Connection.Scheme;

				string str = defaultValue.ToString();
				// For these four types, case ignored, the text passes through the connection
				// scheme's Unquote twice, first with false and then with true.
				if (datatype.Equals("date", StringComparison.InvariantCultureIgnoreCase) ||
					datatype.Equals("smalldatetime", StringComparison.InvariantCultureIgnoreCase) ||
					datatype.Equals("time", StringComparison.InvariantCultureIgnoreCase) ||
					datatype.Equals("datetime", StringComparison.InvariantCultureIgnoreCase))
				{
					str = scheme.Unquote(parent.Connection, str, false);
					str = scheme.Unquote(parent.Connection, str, true);
					defaultValue = str;
				}
				else
				{
					// Every other default is stored as text, so ColumnTrl.DefaultValue sees a
					// string it can trim.
					defaultValue = defaultValue.ToString();
				}
			}
			// A missing check gives an empty string, while a missing comment stays null.
			string check = ((row["CheckConstraint"] != null) && !(row["CheckConstraint"] is DBNull)) ? row["CheckConstraint"].ToString() : string.Empty;
			string baseType = string.Empty;
				// The base type comes from a Basetype column when the result has one, else from
				// Datatype, else it is empty.
				if (row.Table.Columns.Contains("Basetype"))
				{
					baseType = ((row["Basetype"]!= null) ? row["Basetype"].ToString() : string.Empty);
				}
				else if(row.Table.Columns.Contains("Datatype"))
				{
					baseType = ((row["Datatype"] != null) ? row["Datatype"].ToString() : string.Empty);
				}

			ColumnData data = new ColumnData()
			{
				ColumnID = colid,
				Identity = ident,
				Variable = variable,
				Datatype = row[4].ToString(),
				Length = length,
				AllowNull = nullable,
				Precision = p,
				Scale = s,
				PartOfPK = isPartOfPk,
				IsEncryptedOrCompressed = isEncryptedOrCompressed,
				IsUserDataype = isUserType,
				DefaultValue = defaultValue,
				Check = check,
				Comments = comments,
                BaseType = baseType
			};

			ColumnTrl trl = new ColumnTrl(parent.Parser.Schema, parent.Parser.DatabaseObject, parent.Parser.Extra[0],
					row[0].ToString(), data, parent.Connection);
			return trl;
		}

		/// <summary>
		/// CheckControl supplies the grid control, which is then bound to this trl before being
		/// returned.
		/// </summary>
		private static Control CreateControl(ShowTrl trl, Control oldControl)
		{
			DovUserControl dov = BaseGridViewControl.CheckControl(trl, oldControl, null);
			dov.Trl = trl;
			return dov;
		}

		public override string Name
		{
			get { return Global.GetString("Columns"); }
			// Assignments are ignored, and the name is always the translated "Columns".
			set { }
		}
	}
}
