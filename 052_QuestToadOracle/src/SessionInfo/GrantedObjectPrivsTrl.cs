using System;
using System.Collections.Generic;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.SessionInfo
{
	#region Class GrantedObjectPrivsTrl

	/// <summary>
	/// Summary description for GrantedObjectPrivsTrl.
	/// This is an example of a SQL list Trl.
	/// </summary>
	public sealed class GrantedObjectPrivsTrl : SqlTrl
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the GrantedObjectPrivsTrl class telling the
		/// trl where to write and what to use for a connection.
		/// </summary>
		/// <param name="uri">Uri location to write to.</param>
		/// <param name="conn">Db connection to use.</param>
		public GrantedObjectPrivsTrl(string uri, Connection conn): base(uri, conn)
		{
			// The query has no bind parameters, because it filters on the session user inside SQL.
			Sql = ListGrantedObjects;
		}

		#endregion

		/// <summary>
		/// Init.
		/// </summary>
		new public static void Init()
		{
			// Only one variant is registered, with no DBA/NONDBA split, because user_tab_privs is
			// readable by any session.
			ListGrantedObjects.Add(grantedObjectSql, "Oracle", "8.1");
		}

		/// <summary>
		/// Wraps the data in a DBObjectLiveCache for this trl.
		/// </summary>
		/// <param name="data">Value returned from CreateCollection.</param>
		/// <returns>Object suitable for the trl's Data property.</returns>
		protected override object EncapsulateData(object data)
		{
			// Each result is wrapped in a DBObjectLiveCache tied to this trl, so it takes part in
			// the live cache keyed by the trl path.
			return new DBObjectLiveCache(this, data);
		}



		private static readonly Sql ListGrantedObjects =
			new Sql(typeof(GrantedObjectPrivsTrl), "ListGrantedObjects",
			"List granted objects for session.");

		/// <summary>
		/// "grantee=user" keeps only privileges granted directly to the current user. DISTINCT
		/// folds duplicate rows, and the output is sorted by object name.
		/// </summary>
		private static string grantedObjectSql = 
		@"select distinct table_name, privilege, owner, grantor, 
 grantable from user_tab_privs
 where grantee=user
 order by table_name";
	}
	#endregion
}

namespace Quest.Toad.Oracle.SessionInfo
{
	#region Class GrantedRolesTrl

	/// <summary>
	/// Summary description for GrantedRolesTrl.
	/// This is an example of a SQL list Trl.
	/// </summary>
	public sealed class GrantedRolesTrl : SqlTrl
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the GrantedRolesTrl class telling the
		/// trl where to write and what to use for a connection.
		/// </summary>
		/// <param name="uri">Uri location to write to.</param>
		/// <param name="conn">Db connection to use.</param>
		public GrantedRolesTrl(string uri, Connection conn)
			: base(uri, conn)
		{
			// The query reads the user_ view, so it needs no parameters and shows only the
			// connected user's roles.
			Sql = ListGrantedRoles;
		}

		#endregion

		/// <summary>
		/// Init.
		/// </summary>
		new public static void Init()
		{
			// The single variant has no DBA/NONDBA key.
			ListGrantedRoles.Add(grantedRolesSql, "Oracle", "8.1");
		}

		/// <summary>
		/// Wraps the data in a DBObjectLiveCache for this trl.
		/// </summary>
		/// <param name="data">Value returned from CreateCollection.</param>
		/// <returns>Object suitable for the trl's Data property.</returns>
		protected override object EncapsulateData(object data)
		{
			// The data is wrapped so the role list is cached under this trl's path like the other
			// session lists.
			return new DBObjectLiveCache(this, data);
		}

		private static readonly Sql ListGrantedRoles =
			new Sql(typeof(GrantedRolesTrl), "ListGrantedRoles",
			        "List Granted Roles for Session");

		/// <summary>
		/// There is no ORDER BY, so the order of rows depends on the database.
		/// </summary>
		private static string grantedRolesSql = @"select GRANTED_ROLE, ADMIN_OPTION, 
  DEFAULT_ROLE, OS_GRANTED 
  from user_role_privs";
	}
	#endregion
}

namespace Quest.Toad.Oracle.SessionInfo
{
	#region Class NlsDataBaseTrl

	/// <summary>
	/// Summary description for NlsDataBaseTrl.
	/// This is an example of a SQL list Trl.
	/// </summary>
	public sealed class NlsDataBaseTrl : SqlTrl
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the NlsDataBaseTrl class telling the
		/// trl where to write and what to use for a connection.
		/// </summary>
		/// <param name="uri">Uri location to write to.</param>
		/// <param name="conn">Db connection to use.</param>
		public NlsDataBaseTrl(string uri, Connection conn)
			: base(uri, conn)
		{
			// This query takes no bind parameters.
			Sql = ListNlsDataBase;
		}

		#endregion

		/// <summary>
		/// Init.
		/// </summary>
		new public static void Init()
		{
			// The single variant has no DBA/NONDBA key.
			ListNlsDataBase.Add(nls_Parms, "Oracle", "8.1");
		}

		/// <summary>
		/// Wraps the data in a DBObjectLiveCache for this trl.
		/// </summary>
		/// <param name="data">Value returned from CreateCollection.</param>
		/// <returns>Object suitable for the trl's Data property.</returns>
		protected override object EncapsulateData(object data)
		{
			// The data is wrapped so the rows are cached under this trl's path.
			return new DBObjectLiveCache(this, data);
		}

		private static readonly Sql ListNlsDataBase =
					new Sql(typeof(NlsDataBaseTrl), "ListNlsDataBase",
			        "List NLS Database Parms.");

		/// <summary>
		/// The quoted aliases become the grid's column headers. Only the first alias differs across
		/// the three NLS trls, which tells the database, instance and session lists apart.
		/// </summary>
		private static string nls_Parms = "SELECT Parameter \"Database Parameter\", Value \"Value\" FROM NLS_DATABASE_PARAMETERS";
	}
	#endregion
}

namespace Quest.Toad.Oracle.SessionInfo
{
	#region Class NlsInstanceTrl

	/// <summary>
	/// Summary description for NlsInstanceTrl.
	/// This is an example of a SQL list Trl.
	/// </summary>
	public sealed class NlsInstanceTrl : SqlTrl
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the NlsInstanceTrl class telling the
		/// trl where to write and what to use for a connection.
		/// </summary>
		/// <param name="uri">Uri location to write to.</param>
		/// <param name="conn">Db connection to use.</param>
		public NlsInstanceTrl(string uri, Connection conn)
			: base(uri, conn)
		{
			// This query takes no bind parameters.
			Sql = ListNlsInstance;
		}

		#endregion

		/// <summary>
		/// Init.
		/// </summary>
		new public static void Init()
		{
			// The single variant has no DBA/NONDBA key.
			ListNlsInstance.Add(nls_Parms, "Oracle", "8.1");
		}

		/// <summary>
		/// Wraps the data in a DBObjectLiveCache for this trl.
		/// </summary>
		/// <param name="data">Value returned from CreateCollection.</param>
		/// <returns>Object suitable for the trl's Data property.</returns>
		protected override object EncapsulateData(object data)
		{
			// The data is wrapped so the rows are cached under this trl's path.
			return new DBObjectLiveCache(this, data);
		}

		private static readonly Sql ListNlsInstance =
					new Sql(typeof(NlsInstanceTrl), "ListNlsInstance",
			        "List NLS Instance Parms.");

		/// <summary>
		/// The "Instance Parameter" alias names the first column in the grid.
		/// </summary>
		private static string nls_Parms = "SELECT Parameter \"Instance Parameter\", Value \"Value\" FROM NLS_INSTANCE_PARAMETERS";
	}
	#endregion
}

namespace Quest.Toad.Oracle.SessionInfo
{
	#region Class NlsSessionTrl

	/// <summary>
	/// Summary description for NlsSessionTrl.
	/// This is an example of a SQL list Trl.
	/// </summary>
	public sealed class NlsSessionTrl : SqlTrl
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the NlsSessionTrl class telling the
		/// trl where to write and what to use for a connection.
		/// </summary>
		/// <param name="uri">Uri location to write to.</param>
		/// <param name="conn">Db connection to use.</param>
		public NlsSessionTrl(string uri, Connection conn)
			: base(uri, conn)
		{
			// This query takes no bind parameters.
			Sql = ListNlsSession;
		}

		#endregion

		/// <summary>
		/// Init.
		/// </summary>
		new public static void Init()
		{
			// The single variant has no DBA/NONDBA key.
			ListNlsSession.Add(nls_Parms, "Oracle", "8.1");
		}

		/// <summary>
		/// Wraps the data in a DBObjectLiveCache for this trl.
		/// </summary>
		/// <param name="data">Value returned from CreateCollection.</param>
		/// <returns>Object suitable for the trl's Data property.</returns>
		protected override object EncapsulateData(object data)
		{
			// The data is wrapped so the rows are cached under this trl's path.
			return new DBObjectLiveCache(this, data);
		}

		private static readonly Sql ListNlsSession =
					new Sql(typeof(NlsSessionTrl), "ListNlsSession",
			        "List NLS Session Parms.");

		/// <summary>
		/// The "Session Parameter" alias names the first column. The values reflect the session
		/// that runs the query.
		/// </summary>
		private static string nls_Parms = "SELECT Parameter \"Session Parameter\", Value \"Value\" FROM NLS_SESSION_PARAMETERS";
	}
	#endregion
}

namespace Quest.Toad.Oracle.SessionInfo
{
	#region Class OracleInfoTrl

	/// <summary>
	/// Summary description for OracleInfoTrl.
	/// This is an example of a SQL list Trl.
	/// </summary>
	public sealed class OracleInfoTrl : SqlTrl
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the OracleInfoTrl class telling the
		/// trl where to write and what to use for a connection.
		/// </summary>
		/// <param name="uri">Uri location to write to.</param>
		/// <param name="conn">Db connection to use.</param>
		public OracleInfoTrl(string uri, Connection conn)
			: base(uri, conn)
		{
			// This query takes no bind parameters.
			Sql = ListOracleInfo;
		}

		#endregion

		/// <summary>
		/// Init.
		/// </summary>
		new public static void Init()
		{
			// The single variant has no DBA/NONDBA key.
			ListOracleInfo.Add(oracleInfoSql, "Oracle", "8.1");
		}

		/// <summary>
		/// Wraps the data in a DBObjectLiveCache for this trl.
		/// </summary>
		/// <param name="data">Value returned from CreateCollection.</param>
		/// <returns>Object suitable for the trl's Data property.</returns>
		protected override object EncapsulateData(object data)
		{
			// The data is wrapped so the rows are cached under this trl's path.
			return new DBObjectLiveCache(this, data);
		}



		private static readonly Sql ListOracleInfo =
			new Sql(typeof(OracleInfoTrl), "ListOracleInfo",
			"List Oracle Info for session.");

		/// <summary>
		/// "select *" means the grid's columns follow whatever the view returns. The trailing
		/// newline is part of the text sent to the database.
		/// </summary>
		private static string oracleInfoSql =	@"select * from product_component_version
";
	}
	#endregion
}

namespace Quest.Toad.Oracle.SessionInfo
{
	#region Class RolePrivilegesTrl

	/// <summary>
	/// Summary description for RolePrivilegesTrl.
	/// This is an example of a SQL list Trl.
	/// </summary>
	public sealed class RolePrivilegesTrl : SqlTrl
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the RolePrivilegesTrl class telling the
		/// trl where to write and what to use for a connection.
		/// </summary>
		/// <param name="uri">Uri location to write to.</param>
		/// <param name="conn">Db connection to use.</param>
		/// <param name="role">Role to show privs for.</param>
		public RolePrivilegesTrl(string uri, Connection conn, string role) :
			base(uri, conn)
		{
			// The role is the only bind value, and it fills :f1 in rolePrivSql.
			Sql = ListRolePrivileges;
			// The role is compared as given, so it has to match the stored role name exactly,
			// including case. A role with no system privileges gives an empty list.
			Parameters = new object[] { role };
		}

		#endregion

		/// <summary>
		/// Init.
		/// </summary>
		new public static void Init()
		{
			// The single variant has no DBA/NONDBA key.
			ListRolePrivileges.Add(rolePrivSql, "Oracle", "8.1");
		}

		/// <summary>
		/// Wraps the data in a DBObjectLiveCache for this trl.
		/// </summary>
		/// <param name="data">Value returned from CreateCollection.</param>
		/// <returns>Object suitable for the trl's Data property.</returns>
		protected override object EncapsulateData(object data)
		{
			// The data is wrapped so each role's privilege list is cached under its own trl path.
			return new DBObjectLiveCache(this, data);
		}



		private static readonly Sql ListRolePrivileges =
			new Sql(typeof(RolePrivilegesTrl), "ListRolePrivileges",
			"List Role privileges for session.");

		/// <summary>
		/// "select *" passes through every column of role_sys_privs, filtered to the one role bound
		/// to :f1.
		/// </summary>
		private static string rolePrivSql =	@"select * from role_sys_privs
 where role = :f1";
	}
	#endregion
}
