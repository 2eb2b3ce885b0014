/*
 * Lists the object-level privileges granted directly to one schema as a flat, SQL-backed list. The
 * constructor takes the schema from the location and passes it as the single parameter, which is
 * bound to :f1 and compared with the grantee's name. Init registers only a DBA variant of the
 * query.
 */
using System.Data;

using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Users
{
	/// <summary>
	/// The list of object grants a user received
	/// </summary>
	public sealed class UserObjectGrantsReceivedListTrl : SqlTrl
	{
		public UserObjectGrantsReceivedListTrl(string trl, IConnection conn) : base(trl, conn)
		{
			TrlParser parser = new TrlParser(trl);
			Sql = listUserGrantsReceived;
			// Sql and Parameters must agree: this one value feeds the query's only bind variable.
			Parameters = new object[] {parser.Schema};

			Name = Global.GetString("User Grants Received");
			Description = Global.GetString("User Grants Received {0}", parser.Schema);
		}


		public static void Init()
		{
			listUserGrantsReceived.Add(userGrantsReceivedSql, "Oracle", "8.1", "DBA");
		}


		static readonly Sql listUserGrantsReceived = new Sql (typeof(UserObjectGrantsReceivedListTrl),
			"listUserGrantsReceived", "Get system privileges including those granted to user");

		/// <summary>
		/// Excludes column-level grants (col# is null) and returns six columns under quoted
		/// aliases. Grantable is 'true' when option$ is odd and 'false' otherwise. Object types are
		/// limited to the listed codes, and the decode gives their names.
		/// </summary>
		static string userGrantsReceivedSql =
			"select tpm.name \"Privilege\", " +
			"u.name \"Owner\", " +
			"o.name \"ObjectName\", " +
			"decode(mod(oa.option$,2), 1, 'true', 'false') \"Grantable\", " +
			"decode(o.TYPE#, 0, 'NEXT OBJECT', 1, 'INDEX', 2, 'TABLE', 3, 'CLUSTER', " +
			"4, 'VIEW', 5, 'SYNONYM', 6, 'SEQUENCE', " +
			"7, 'PROCEDURE', 8, 'FUNCTION', 9, 'PACKAGE', " +
			"11, 'PACKAGE BODY', 12, 'TRIGGER', " +
			"13, 'TYPE', 14, 'TYPE BODY', " +
			"19, 'TABLE PARTITION', 20, 'INDEX PARTITION', 21, 'LOB', " +
			"22, 'LIBRARY', 23, 'DIRECTORY', 24, 'QUEUE', " +
			"28, 'JAVA SOURCE', 29, 'JAVA CLASS', 30, 'JAVA RESOURCE', " +
			"32, 'INDEXTYPE', 33, 'OPERATOR', " +
			"34, 'TABLE SUBPARTITION', 35, 'INDEX SUBPARTITION', " +
			"40, 'LOB PARTITION', 41, 'LOB SUBPARTITION', " +
			"42, 'MATERIALIZED VIEW', " +
			"43, 'DIMENSION', " +
			"44, 'CONTEXT', 46, 'RULE SET', 47, 'RESOURCE PLAN', " +
			"48, 'CONSUMER GROUP', " +
			"51, 'SUBSCRIPTION', 52, 'LOCATION', " +
			"55, 'XML SCHEMA', 56, 'JAVA DATA', " +
			"57, 'SECURITY PROFILE', 59, 'RULE', " +
			"62, 'EVALUATION CONTEXT', " +
			"'UNDEFINED') \"ObjectType\", " +
			"ur.name \"Grantor\" from sys.objauth$ oa, sys.obj$ o, sys.user$ u, " +
			"sys.user$ ur, sys.user$ ue, table_privilege_map tpm " +
			"where oa.obj# = o.obj# " +
			"and oa.grantor# = ur.user# " +
			"and oa.grantee# = ue.user# " +
			"and oa.col# is null " +
			"and oa.privilege# = tpm.privilege " +
			"and u.user# = o.owner# " +
			"and o.TYPE# in (2, 4, 6, 9, 7, 8, 42, 23, 22, 13, 33, 32) " +
			"and ue.name = :f1";
	}
}
