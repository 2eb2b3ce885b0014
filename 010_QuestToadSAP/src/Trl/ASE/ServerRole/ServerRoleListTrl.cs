namespace Quest.Toad.SAP.Trl.ASE.ServerRole
{
	using System.Collections.Generic;
	using Quest.FastData;
	using Quest.Toad.Db;
	using Quest.Toad.Trl;
	using Quest.Toad.SAP.Trl.Base;
	using Quest.Toad.Cache;
	using Quest.Toad.Util;

	/// <summary>
	/// Trl returns list of server roles.
	/// </summary>
	/// <remarks>
	/// CreateTrl is defined to create a ServerRoleTrl object for each row retrieved from the database.
	/// Also, we override EncapsulateData to create a cached object that updates the database.
	/// </remarks>
	public sealed class ServerRoleListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages, ITrlExtraColumnsAvailable
	{
		/// <summary>
		/// Only the database-scoped constructor assigns this, and because the field is static the
		/// last database name given is shared by every instance.
		/// </summary>
		private static string _database = null;

		/// <summary>
		/// Constructs a new instance of ServerRoleListTrl
		/// </summary>
		/// <param name="conn">database connection</param>
		/// <remarks>Note that the Sql object has already been initialized</remarks>
		public ServerRoleListTrl(IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(ServerRoleListTrl), null, null, null, null, conn), conn)
		{
			// Server-wide form: lists roles from master.dbo.syssrvroles, so no database parameter
			// is needed.
			Sql = ListServerRoles;
		}

		/// <summary>
		/// Constructs a new instance of ServerRoleListTrl
		/// </summary>
		/// <param name="database">Database name</param>
		/// <param name="conn">database connection</param>
		/// <remarks>Note that the Sql object has already been initialized</remarks>
		public ServerRoleListTrl(string database, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(ServerRoleListTrl), database, null, null, null, conn), conn)
		{
			_database = database;
			// The query names the database twice, once for sysroles and once for sysusers, so
			// Parameters holds it twice in the same order.
			Sql = ServerSelectDBRoleInformation;
			Parameters = new object[] { database, database };
		}

		/// <summary>
		/// Create a string from one row of the resultset
		/// </summary>
		/// <param name="row">the row from the resultset</param>
		/// <returns></returns>
		protected override ITrl CreateTrl(FastRow row)
		{
			// Column 0 is the role name in both queries, so it is read by position; a null name
			// leaves an empty string.
			string name = string.Empty;
			if (row[0] != null)
				name = row[0].ToString();

			bool locked = false;
			bool hasPassword = false;

			// Only the server-wide query returns locked and HasPassword, so each column is checked
			// for presence before reading and otherwise stays false.
			if (row.Table.Columns.Contains("locked") && row["locked"] != null)
			{
				// TryParse leaves the flag false when the value is not "True" or "False" text.
				bool.TryParse(row["locked"].ToString(), out locked);
			}

			if (row.Table.Columns.Contains("HasPassword") && row["HasPassword"] != null)
			{
				bool.TryParse(row["HasPassword"].ToString(), out hasPassword);
			}

			return new ServerRoleTrl(Connection, name, null) { Locked = locked, HasPassword = hasPassword };
		}

		public static void Init()
		{
			// static sql statements
			ListServerRoles.Add(
				"select sr.name,so.crdate,convert(bit, isnull(status, 0) & 2) as locked, convert(bit, case WHEN password is null THEN 0 ELSE 1 END) as HasPassword from master.dbo.syssrvroles sr left join master.dbo.sysobjects so on sr.srid = so.id order by sr.name asc",
				"ASE", "11.0.0");

			// The join on sysobjects drops roles with no matching object row, and R.id >= 0 drops
			// negative ids.
			ServerSelectDBRoleInformation.Add(
				"SELECT S.name,so.crdate  FROM {{Quote(?)}}.dbo.sysroles R, {{Quote(?)}}.dbo.sysusers S,master.dbo.sysobjects so WHERE R.id = so.id and R.lrid = S.uid AND R.id >= 0 order by S.name asc",
				"ASE", "11.0.0");

			// rolelocked is status bit 2 and roleexpired is status bit 4, each read as 0 when
			// status is null.
			ServerRoleInformation.Add(
				"select name, pwdate, logincount, convert(bit, isnull(status, 0) & 2) as rolelocked, convert(bit, isnull(status, 0) & 4) as roleexpired from master.dbo.syssrvroles where name = {{StringQuote(?)}} order by name asc",
				"ASE", "11.0.0");
		}

		private static readonly Sql ListServerRoles = new Sql(
				typeof(ServerRoleListTrl),
				"Server Roles",
				"List of server roles");

		/// <summary>
		/// Declared here so that Init registers its text with the other role queries.
		/// </summary>
		public static readonly Sql ServerRoleInformation = new Sql(
				typeof(ServerRoleListTrl),
				"Server Role Information",
				"Information for a given server role"
			);

		public static readonly Sql ServerSelectDBRoleInformation = new Sql(
				typeof(ServerRoleListTrl),
				"Selected Database Role Information",
				"Information for a selected database  role"
			);

		#region ITrlParent Members

		public bool InSchema { get { return false; } }
		public string ParentDescription { get { return Global.GetString("Server Security"); } }

		public string SubFolder { get { return null; } }

		#endregion

		#region ITrlImages Members

		public int ImageIndex { get { return 104; } }
		public int SelectedImageIndex { get { return ImageIndex; } }
		public int StateImageIndex { get { return -1; } }

		#endregion

		#region BaseTrl overrides

		public override string Description
		{
			get { return Global.GetString("List of Server Roles"); }
		}

		public override string Name
		{
			get { return @Global.GetString("Server Roles"); }
		}

		/// <summary>
		/// Overridden. Encapsulated cache to update the datasource when value is changed
		/// </summary>
		/// <param name="data">encapsulated object for custom update</param>
		/// <returns>An encapsulation of a DataSource</returns>
		protected override object EncapsulateData(object data)
		{
			// Rows are wrapped in a live cache tied to this list rather than kept as a plain
			// snapshot.
			return new DBObjectLiveCache(this, data);
		}

		#endregion

		#region ITrlExtraColumnsAvailable Members

		public List<TrlExtraColumn> ExtraColumnsAvailable
		{
			get
			{
				// The "1" key matches crdate, the second column of both role queries.
				List<TrlExtraColumn> available = new List<TrlExtraColumn>
				{
					new SimpleExtraColumn(Global.GetString("CreationDate"), "1"),
				};

				return available;
			}
		}
		#endregion
	}
}
