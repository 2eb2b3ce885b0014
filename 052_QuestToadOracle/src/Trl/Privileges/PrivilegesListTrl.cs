/*
 * Builds, as background data, a grid of who holds which privilege on one object. The grid has one
 * row per grantee with NAME, TYPE and GRANTOR, plus one column for each privilege that typeLookup
 * lists for the object's type. GetPrivileges fills a raw table from the DBA or ALL_ privilege
 * query, reads user and role types from a UserAndRoleListTrl, and folds the raw rows into that
 * pivot. Each privilege cell reads No, Yes or Yes - Grant. Show binds the result to a grid
 * control.
 */
namespace Quest.Toad.Oracle.Trl.Privileges
{
	using Quest.FastData;
	using Quest.Toad.Controls;
	using Quest.Toad.Db;
	using Quest.Toad.Dov;
	using Quest.Toad.Trl;
	using Quest.Toad.Util;
	using System;
	using System.Collections;
	using System.Windows.Forms;

	/// <summary>
	/// Show the architecture of privileges.
	/// </summary>
	public sealed class PrivilegesListTrl : BackgroundCachedTrl, ITrlShowExtended
	{
		private static readonly Sql listPrivs = new Sql(typeof(PrivilegesListTrl), "listPrivs", "Get privileges for object");
		/// <summary>
		/// DECODE turns GRANTABLE into the text true or false, reading null as NO, so Boolean.Parse
		/// below can read it; ordering by grantee keeps each grantee's rows together for the pivot.
		/// </summary>
		private static string privsDbaSql = "select  distinct atp.grantee, atp.privilege, "
			+ "atp.owner owner, atp.table_name, DECODE(NVL(atp.grantable, 'NO'), 'YES', 'true', 'NO', 'false') admin, "
		   + "atp.grantor from  DBA_TAB_PRIVS atp where atp.owner = :f1 and atp.table_name = "
		   + ":f2  order by  atp.grantee,  atp.grantor";
		private static string privsNonDbaSql = "select  distinct atp.grantee, atp.privilege, "
			+ "atp.table_schema owner, atp.table_name, "
			+ "DECODE(NVL(atp.grantable, 'NO'), 'YES', 'true', 'NO', 'false') admin, "
		   + "atp.grantor from  ALL_TAB_PRIVS atp where atp.table_schema = :f1 and "
			+ "atp.table_name = :f2 order by  atp.grantee,  atp.grantor";

		/// <summary>
		/// Maps an object type, as the TRL parser reports it, to the privilege columns shown for
		/// that type, in display order.
		/// </summary>
		private Hashtable typeLookup = new Hashtable();
		private const string no = "No";
		private const string yes = "Yes";
		private const string yesGrant = "Yes - Grant";

		public PrivilegesListTrl(string trl, IConnection conn)  : base(trl, conn)
		{
			this.Name = this.Description = Global.GetString("Privileges");

			typeLookup.Add("DIRECTORY", new ArrayList(new string[] { "READ", "WRITE" }));
			typeLookup.Add("FUNCTION", new ArrayList(new string[] { "DEBUG", "EXECUTE" }));
			typeLookup.Add("JAVA", new ArrayList(new string[] { "DEBUG", "EXECUTE" }));
			typeLookup.Add("QUEUE", new ArrayList(new string[] { "DEQUEUE" }));
			typeLookup.Add("PACKAGE", new ArrayList(new string[] { "DEBUG", "EXECUTE" }));
			typeLookup.Add("PROCEDURE", new ArrayList(new string[] { "DEBUG", "EXECUTE" }));
			typeLookup.Add("SEQUENCES", new ArrayList(new string[] { "ALTER", "SELECT" }));
			typeLookup.Add("TABLE", new ArrayList(new string[] { "ALTER", "DEBUG", "DELETE", 
						   "FLASHBACK", "INDEX", "INSERT", "ON COMMIT REFRESH", "QUERY REWRITE",
						   "REFERENCES", "SELECT", "UPDATE"}));
			typeLookup.Add("USERDEFINEDTYPE", new ArrayList(new string[] { "DEBUG", "EXECUTE" }));
			typeLookup.Add("VIEW", new ArrayList(new string[] { "DEBUG", "DELETE", 
						   "FLASHBACK", "INSERT", "SELECT", "UNDER", "UPDATE"}));
		}

		public static void Init()
		{
			listPrivs.Add(privsDbaSql, "Oracle", "8.1", "DBA");
			listPrivs.Add(privsNonDbaSql, "Oracle", "8.1", "NONDBA");
		}

		#region BackgroundCachedTrl

		protected override object BackgroundData
		{
			get
			{
				return GetPrivileges(this);
			}
		}

		private object GetPrivileges(ITrl trl)
		{
			UserAndRoleListTrl userAndRoleTrl = new UserAndRoleListTrl(this.Connection.SchemaTrl.Location + "/USERANDROLE", this.Connection);

			FastTable table = new FastTable();
			table.Columns.AddRange(new FastColumn[]{
														new FastColumn("GRANTEE", typeof(string)),
														new FastColumn("PRIVILEGE", typeof(string)),
														new FastColumn("OWNER", typeof(string)),
														new FastColumn("TABLE_NAME", typeof(string)),
														new FastColumn("ADMIN", typeof(string)),
														new FastColumn("GRANTOR", typeof(string)) });

			TrlParser parser = new TrlParser(trl);
			object[] param = new object[] { parser.Schema, parser.DatabaseObject };

			IFastDataAdapter fd = trl.Connection.Adapter(listPrivs.String(trl.Connection, false), param);
			fd.Fill(table);

			FastTable builder = new FastTable();
			builder.Columns.AddRange(new FastColumn[]{
														 new FastColumn("NAME", typeof(string)),
														 new FastColumn("TYPE", typeof(string)),
														 new FastColumn("GRANTOR", typeof(string)) });
			// The parsed type has to be a key of typeLookup; its list fixes which privilege
			// columns follow NAME, TYPE and GRANTOR.
			ArrayList newColumns = typeLookup[parser.Type] as ArrayList;
			foreach(string column in newColumns)
			{
				builder.Columns.Add(new FastColumn(column, typeof(string)));
			}

			// Holds NAME and TYPE for every user and role and is used only to fill the TYPE
			// column.
			FastTable userAndRole = userAndRoleTrl.FastTable;

			string compareRow = String.Empty;
			FastRow newRow = null;
			// Rows arrive sorted by grantee, so a new output row starts whenever the grantee
			// changes; GRANTOR comes from that group's first row, and every privilege column
			// starts as No. For example, on a TABLE, SCOTT SELECT false followed by SCOTT UPDATE
			// true give one SCOTT row with SELECT Yes, UPDATE Yes - Grant, and the other nine
			// columns No.
			foreach(FastRow r in table.Rows)
			{
				string groupRow = r["GRANTEE"].ToString();
				if(compareRow != groupRow)
				{
					compareRow = groupRow;
					newRow = builder.AddRowEmpty();
					newRow["NAME"] = groupRow;
					// A grantee not in the user and role list returns no row here, and its
					// TYPE is left empty.
					FastRow userAndRoleRow = userAndRole.FindFirstRow("NAME", groupRow);
					newRow["TYPE"] = userAndRoleRow != null ? userAndRoleRow["TYPE"].ToString() : String.Empty;
					newRow["GRANTOR"] = r["GRANTOR"].ToString();

					foreach(string column in newColumns)
					{
						newRow[column] = PrivilegesListTrl.no;
					}
				}

				bool admin = Boolean.Parse(r["ADMIN"].ToString());
				newRow[r["PRIVILEGE"].ToString()] = admin ? yesGrant : yes;
			}

			// AcceptChanges marks the built rows as unchanged before the table is returned as
			// background data.
			builder.AcceptChanges();
			return builder;
		}

		#endregion BackgroundCachedTrl

		#region Display

		public Control Show(Control previous)
		{
			// No child-node callback is passed, so grid rows here create no child nodes through
			// this call.
			BaseGridViewControl control = Quest.Toad.Dov.BaseGridViewControl.CheckControl(this, previous, null);
			control.Trl = this;

			return control;
		}

		public Control Show()
		{
			return this.Show(null);
		}

		#endregion Display
	}
}
