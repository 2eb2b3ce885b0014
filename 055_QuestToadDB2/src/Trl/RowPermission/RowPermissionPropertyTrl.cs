/*
 * Fetches one row permission's properties from SYSIBM.SYSCONTROLS, using a "DB2ZOS" query and a
 * "DB2" query. Both queries bind the name and then the schema. Aliases give the LUW columns the
 * names SCHEMA, NAME and TBCORRELATION. The two Generate methods supply the localized captions and
 * code translations for the single result row.
 */
#region REFERENCES

using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.DB2.DB;
using Quest.Toad.Util;

#endregion

namespace Quest.Toad.DB2.Trl.RowPermission
{
	///<summary>
	///Represents the properties of an row permission
	///</summary>
	public sealed class RowPermissionPropertyTrl : DB2BasePropertyListTrl
	{
		///<summary>
		///Creates a new row permission properties trl
		///</summary>
		public RowPermissionPropertyTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
		}

		///<summary>
		///Generates the DB2 SQL
		///</summary>
		protected internal override Sql GenerateSql()
		{
			// The parameter order is name first, then schema. The "DB2" query keeps the same
			// order, so one parameter list serves both queries.
			Sql sql = NewSql(
				"RowPermission Properties", @"SELECT
    SCHEMA, NAME, OWNER, OWNERTYPE, TBSCHEMA, TBNAME, TBCORRELATION,
    ENFORCED, IMPLICIT,
    ENABLE, STATUS, CREATEDTS, ALTEREDTS, REMARKS

FROM SYSIBM.SYSCONTROLS
WHERE CONTROL_TYPE = 'R' AND NAME = ? AND SCHEMA = ?

FOR FETCH ONLY WITH UR", "DB2ZOS", "10");

			// The LEFT OUTER JOIN keeps a permission that has no comment, leaving REMARKS null.
			// This query returns VALID where the z/OS query returns STATUS.
			sql.Add(@"SELECT
    sc.CONTROLSCHEMA as SCHEMA, sc.CONTROLNAME as NAME, sc.OWNER, sc.OWNERTYPE, 
    sc.TABSCHEMA, sc.TABNAME, sc.TABCORRELATION AS TBCORRELATION,
    sc.ENFORCED, sc.IMPLICIT,
    sc.ENABLE, sc.VALID, sc.CREATE_TIME, sc.ALTER_TIME, c.REMARKS

FROM SYSIBM.SYSCONTROLS sc
LEFT OUTER JOIN SYSIBM.SYSCOMMENTS c ON c.OBJECTID = sc.CONTROLID and c.OBJECTTYPE = 'y'
WHERE CONTROLTYPE = 'R' AND CONTROLNAME = ? AND CONTROLSCHEMA = ?

FOR FETCH ONLY WITH UR", "DB2", "10");
			return sql;
		}

		///<summary>
		///Returns the localized column captions
		///</summary>
		protected override IDictionary<string, string> GenerateColumnCaptions()
		{
			// The VALID caption only applies to rows from the "DB2" query, because the z/OS query
			// returns STATUS instead.
			return new Dictionary<string, string> {
				{ "TBCORRELATION", Global.GetString("Correlation name") },
				{ "ENFORCED", DB2Captions.Enforced },
				{ "IMPLICIT", Global.GetString("Implicit") },
				{ "VALID", DB2Captions.Valid }
			};
		}

		///<summary>
		///Returns the localized column value pairs
		///</summary>
		protected override IDictionary<string, IDictionary<string, string>> GenerateCellValues()
		{
			// These mappings match those in RowPermissionListTrl.Done, so a code reads the same in
			// the list and the property view. A change to one should be made in the other.
			return new Dictionary<string, IDictionary<string, string>> {
				{ "STATUS", new Dictionary<string, string> {
					{ "", Global.GetString("Complete") },
					{ "R", Global.GetString("Error") },
				} },
				{ "ENFORCED", new Dictionary<string, string> {
					{ "A", Global.GetString("All access") },
				}},
				{ "IMPLICIT", TrlUtil.DictionaryYesNo },
				{ "VALID", TrlUtil.DictionaryYesNo },
			};
		}
	}
}
