/*
 * Fetches GRANTED_PRIVILEGES rows for one grantee and wraps each row as a GrantedPrivilegeTrl.
 * Init registers three query texts, and each constructor picks one of them. The constructors
 * supply positional parameters that fill the StringQuote placeholders in order.
 */
using System;
using System.Text;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Granted;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Privilege
{
	public sealed class GrantedPrivilegeListTrl : SqlTrl
	{
		private static readonly Sql GrantedPrivilegeListSql = new Sql(typeof(GrantedPrivilegeListTrl), "GrantedPrivilegeListSql", "Get list of Privileges sql for a object");
		private static readonly Sql GrantedPrivilegeTypeAndNameListSql = new Sql(typeof(GrantedPrivilegeListTrl), "GrantedPrivilegeTypeAndNameListSql", "Get list of Privileges sql for the type object");
		private static readonly Sql GrantedPrivilegeTypeAndSchemaObjectListSql = new Sql(typeof(GrantedPrivilegeListTrl), "GrantedPrivilegeTypeAndSchemaObjectListSql", "Get list of Privileges sql for the type object");

		public static readonly Sql GrantedObjectPrivilegeListSql = new Sql(typeof(GrantedPrivilegeListTrl), "GrantedObjectPrivilegeListSql", "Get list of Object Privileges sql for a object");
		
		public GrantedPrivilegeListTrl(IConnection conn, GranteeType granteeType,string objectName) : base(TrlStrings.CreateNewStringTrl(typeof(GrantedPrivilegeListTrl), null, objectName, null, null, conn), conn)
		{			
			Sql = GrantedPrivilegeListSql;
			// Parameters follow placeholder order: the grantee name first, then the grantee type's
			// enum name.
			Parameters = new object[] { objectName, Enum.GetName(typeof(GranteeType), granteeType) };			
		}

		public GrantedPrivilegeListTrl(IConnection conn, GranteeType granteeType, PrivilegeType type, string objectName) : base(TrlStrings.CreateNewStringTrl(typeof(GrantedPrivilegeListTrl), null, objectName, null, null, conn), conn)
		{
			Sql = GrantedPrivilegeTypeAndNameListSql;
			// A third value, the privilege type name, fills the OBJECT_TYPE filter that Init
			// appends.
			Parameters = new object[] { objectName, Enum.GetName(typeof(GranteeType), granteeType), Enum.GetName(typeof(PrivilegeType), type) };
		}

		/// <summary>
		/// Accepts any Sql, such as the public GrantedObjectPrivilegeListSql, with parameters that
		/// the caller must order to match its placeholders.
		/// </summary>
		public GrantedPrivilegeListTrl(IConnection conn, Sql sql, params object[] parameters) : base(TrlStrings.CreateNewStringTrl(typeof(GrantedPrivilegeListTrl), null, null, null, null, conn), conn)
		{
			Sql = sql;
			Parameters = parameters;
		}

		protected override ITrl CreateTrl(FastRow row)
		{
			return new GrantedPrivilegeTrl(new GrantedPrivilegeData(row, Connection), Connection);
		}

		public static void Init()
		{
			var sqlBuilder = new StringBuilder();			

			sqlBuilder.Append("select GRANTEE,GRANTEE_TYPE,GRANTOR,OBJECT_TYPE,SCHEMA_NAME,OBJECT_NAME,COLUMN_NAME,PRIVILEGE,IS_GRANTABLE,IS_VALID from GRANTED_PRIVILEGES where GRANTEE = {{StringQuote(?)}} and GRANTEE_TYPE = {{StringQuote(?)}}");
			// This text is registered before the next Append, so it has no OBJECT_TYPE filter. If
			// the Append moved above this line, both Sql objects would hold the same filtered
			// query.
			GrantedPrivilegeListSql.Add(sqlBuilder.ToString(), "SAP Hana", "1.0.0");				
			
			sqlBuilder.Append(" and OBJECT_TYPE = {{StringQuote(?)}}");
			GrantedPrivilegeTypeAndNameListSql.Add(sqlBuilder.ToString(), "SAP Hana", "1.0.0");

			var sqlBuilder2 = new StringBuilder();

			// Same columns and grantee filters as above, but rows whose SCHEMA_NAME is null are
			// excluded.
			sqlBuilder2.Append("select GRANTEE,GRANTEE_TYPE,GRANTOR,OBJECT_TYPE,SCHEMA_NAME,OBJECT_NAME,COLUMN_NAME,PRIVILEGE,IS_GRANTABLE,IS_VALID from GRANTED_PRIVILEGES where GRANTEE = {{StringQuote(?)}} and GRANTEE_TYPE = {{StringQuote(?)}} and SCHEMA_NAME is not null");
			
			GrantedObjectPrivilegeListSql.Add(sqlBuilder2.ToString(), "SAP Hana", "1.0.0");
		}

		public override TrlCollection GetTrls()
		{
			// The cache invalidation runs before the base retrieval on every call.
			Quest.Toad.Cache.LiveCache.InvalidateCache(this);			
			return base.GetTrls();
		}
	}
}
