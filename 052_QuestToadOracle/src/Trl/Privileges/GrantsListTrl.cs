/*
 * Lists who holds privileges on one database object and opens a node for any listed grant. The
 * constructor picks one of two static Sql objects by the parsed object type: tables and views get
 * a query that also joins column privileges, and every other type gets a plain one. Schema and
 * object name are bound as :f1 and :f2. Those Sql objects hold query texts only after Init has
 * added the DBA and NONDBA variants. Show puts the result in a read-only, multi-select grid whose
 * rows become GrantsTrl children through CreateChildTrl.
 */
namespace Quest.Toad.Oracle.Trl.Privileges
{
	using Quest.FastData;
	using Quest.Toad.ActionManagement;
	using Quest.Toad.Db;
	using Quest.Toad.Dov;
	using Quest.Toad.Trl;
	using Quest.Toad.Util;
	using System;
	using System.Windows.Forms;

	/// <summary>
	/// Show grants to a table, view or other object.
	/// </summary>
	public sealed class GrantsListTrl : SqlTrl, ITrlShowExtended
	{
		private static readonly Sql listGrantsTableView = new Sql(typeof(GrantsListTrl), "listGrantsTableView", "Get grants for table or view");
		private static readonly Sql listGrantsOther = new Sql(typeof(GrantsListTrl), "listGrantsOther", "Get grants for object");

		/// <summary>
		/// The (+) outer join keeps a table privilege that has no matching column privilege, and
		/// NVL then puts a single space in Column; order by 1 sorts by grantee.
		/// </summary>
		private static string grantsTableViewSql = "Select a.GRANTEE \"Granted To\", a.PRIVILEGE \"Privilege\", "
			+ "NVL(b.column_name, ' ') \"Column\", initcap(a.GRANTABLE) \"Grant Option\", a.GRANTOR \"Grantor\" " 
			+ "from {0}_tab_privs a, {0}_col_privs b "
			+ "where a.owner = :f1 and a.table_name =:f2 and "
			+ "a.privilege = b.privilege (+) and a.owner = b.owner (+) and a.grantee = b.grantee (+) and "
			+ "a.table_name = b.table_name (+) order by 1";
		/// <summary>
		/// Same query for the ALL_ views, which name the owning schema table_schema instead of
		/// owner, in both the filter and the join.
		/// </summary>
		private static string grantsTableViewNonDbaSql = "Select a.GRANTEE \"Granted To\", a.PRIVILEGE \"Privilege\", "
			+ "NVL(b.column_name, ' ') \"Column\", initcap(a.GRANTABLE) \"Grant Option\", a.GRANTOR \"Grantor\" " 
			+ "from {0}_tab_privs a, {0}_col_privs b "
			+ "where a.table_schema = :f1 and a.table_name =:f2 and "
			+ "a.privilege = b.privilege (+) and a.table_schema = b.table_schema (+) and a.grantee = b.grantee (+) and "
			+ "a.table_name = b.table_name (+) order by 1";
		private static string grantsOtherSql = "Select GRANTEE \"Granted To\", PRIVILEGE \"Privilege\", "
			+ "initcap(GRANTABLE) \"Grant Option\", GRANTOR \"Grantor\" "
			+ "from {0}_tab_privs where owner= :f1 and table_name =:f2 order by 1";

		/// <summary>
		/// Initializes a new instance of the GrantsListTrl class.
		/// </summary>
		public GrantsListTrl(string trl, IConnection conn) : base(trl, conn)
		{
			if(this.Parser.Type == "TABLE" || this.Parser.Type == "VIEW")
			{
				this.Sql = listGrantsTableView;
			}
			else
			{
				this.Sql = listGrantsOther;
			}

			this.Parameters = new object[] { this.Parser.Schema, this.Parser.DatabaseObject };

			this.Name = Global.GetString("Grants");
			this.Description = Global.GetString("Grants {0}.{1}", this.Parser.Schema, this.Parser.DatabaseObject);
		}

		private static ITrl CreateChildTrl(ITrl parent, FastRow row)
		{
			// The child location appends the first two result columns, grantee then privilege,
			// each encoded and after a slash; both queries put these columns first.
			return new GrantsTrl(parent.Location + "/" + TrlParser.Encode(row[0]) + "/" + TrlParser.Encode(row[1]), parent.Connection);
		}

		public static void Init()
		{
			listGrantsTableView.Add(String.Format(grantsTableViewSql, "DBA"), "Oracle", "7.3", "DBA");
			listGrantsTableView.Add(String.Format(grantsTableViewNonDbaSql, "ALL"), "Oracle", "7.3", "NONDBA");
			listGrantsOther.Add(String.Format(grantsOtherSql, "DBA"), "Oracle", "7.3", "DBA");
			// The other-object text is reused for the ALL_ view by swapping its owner filter for
			// table_schema.
			listGrantsOther.Add(String.Format(grantsOtherSql.Replace("where owner=", "where table_schema="), "ALL"), "Oracle", "7.3", "NONDBA");
		}


		public Control Show(Control previous)
		{
			BaseGridViewControl control = Quest.Toad.Dov.BaseGridViewControl.CheckControl(this, previous, new CreateTrlCallback(CreateChildTrl));
            control.Grid.CurrentView.OptionsSelection.MultiSelect = true;
			control.Grid.CurrentView.OptionsBehavior.Editable = false;

			control.Trl = this;
			ContainerControl container = control as ContainerControl;
			// Only a control that differs from the previous one and is a ContainerControl gets a
			// SimpleExtensible built with this connection; a reused previous control gets none.
			if(control != previous && container != null && control != null)
				new SimpleExtensible(container, this.Connection);

			return control;
		}

		Control ITrlShow.Show()
		{
			// The explicit interface call passes null, so no earlier control is offered for reuse.
			return this.Show(null);
		}
	}
}
