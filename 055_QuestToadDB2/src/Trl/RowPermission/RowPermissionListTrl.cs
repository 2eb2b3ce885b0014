/*
 * Lists the row permissions held in SYSIBM.SYSCONTROLS (control type 'R'), using one query tagged
 * "DB2ZOS" and one tagged "DB2" that read the catalog under different column names. Init registers
 * the ROWPERMISSION type with factories for the list and for a single RowPermissionTrl. Once the
 * rows are loaded, Done swaps catalog codes for localized captions and values before the base
 * runs. CreateTrl then turns each row into a node, flags system owners and gives disabled
 * permissions another image. The extra columns and the filter type both depend on Connection.Type.
 */
#region REFERENCES

using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using System;
using Quest.Toad.DB2.Filter;

#endregion

namespace Quest.Toad.DB2.Trl.RowPermission
{
	/// <summary>
	/// Represents the list of row permission
	/// </summary>
	[DB2InitStep(InitPriority.Object)]
	public sealed class RowPermissionListTrl : DB2BaseSubSchemaObjectListTrl, ITrlExtraColumnsAvailable
	{
		/// <summary>
		/// Creates a new row permission list trl
		/// </summary>
		public RowPermissionListTrl(IConnection conn, string schemaName = null) : this(CombineLocation(conn.TypeTrlPath, "ROWPERMISSION", schemaName), conn)
		{
			// This runs only after the chained constructor has already used schemaName to build
			// the location.
			CheckStringIsNotTrl(schemaName);
		}

		private RowPermissionListTrl(string trl, IConnection conn) : base(GlobalString.RowPermissions, 756, "163", trl, conn)
		{
		}

		///<summary>
		///Generates the DB2 SQL
		///</summary>
		protected internal override Sql GenerateSql()
		{
			// The marker pairs mark off the select list, the ORDER BY and the schema predicate.
			// The only ? parameter sits inside the Schema block. The filter text, joined with
			// "AND", goes where {{Filter}} stands.
			Sql sql = new Sql(typeof(RowPermissionListTrl), "RowPermissionList", "RowPermission List", @"
SELECT
{{Count(Start)}}
    NAME, SCHEMA, sysibm.rtrim(OWNER) as OWNER, OWNERTYPE, TBSCHEMA, TBNAME, TBCORRELATION,
    ENFORCED, IMPLICIT,
    ENABLE, STATUS, CREATEDTS, ALTEREDTS, REMARKS
{{Count(End)}}
FROM SYSIBM.SYSCONTROLS
WHERE CONTROL_TYPE = 'R' {{Schema(Start)}} AND SCHEMA = ? {{Schema(End)}}
{{Filter}}
{{Count(Start)}}
ORDER BY NAME
{{Count(End)}}
FOR FETCH ONLY WITH UR", "DB2ZOS", "10");

			// This query names columns differently, so TABCORRELATION is aliased to TBCORRELATION
			// and OWNER is aliased in both queries. As a result, the caption key in Done and the
			// OWNER lookup in CreateTrl work for either query. The LEFT OUTER JOIN keeps
			// permissions that have no comment row, and their REMARKS is null.
			sql.Add(@"
SELECT
{{Count(Start)}}
    sc.CONTROLNAME, sc.CONTROLSCHEMA, sysibm.rtrim(sc.OWNER) as OWNER, sc.OWNERTYPE, sc.TABSCHEMA, sc.TABNAME, sc.TABCORRELATION as TBCORRELATION,
    sc.ENFORCED, sc.IMPLICIT,
    sc.ENABLE, sc.VALID, sc.CREATE_TIME, sc.ALTER_TIME, c.REMARKS
{{Count(End)}}
FROM SYSIBM.SYSCONTROLS sc
LEFT OUTER JOIN SYSIBM.SYSCOMMENTS c ON c.OBJECTID = sc.CONTROLID and c.OBJECTTYPE = 'y'
WHERE CONTROLTYPE = 'R' {{Schema(Start)}} AND CONTROLSCHEMA = ? {{Schema(End)}}
{{Filter}}
{{Count(Start)}}
ORDER BY CONTROLNAME
{{Count(End)}}
FOR FETCH ONLY WITH UR", "DB2", "10");
			return sql;
		}

		/// <summary>
		/// Initializes the trl
		/// </summary>
		public static void Init()
		{
			// The first factory builds the list for a connection and an optional schema. The
			// second builds one permission node from a location string.
			DB2ObjectTypeInfo.Register("ROWPERMISSION", GlobalString.RowPermission, GlobalString.RowPermissions, delegate (IConnection conn, string schema)
			{
				return new RowPermissionListTrl(conn, schema);

			}, delegate (string trl, IConnection conn)
			{
				return new RowPermissionTrl(trl, conn);
			});
		}

		/// <summary>
		/// Called when the row permission list is filled
		/// </summary>
		protected override void Done(object sender, EventArgs args)
		{
			// Captions and cell values are set before base.Done. Both STATUS (z/OS) and VALID
			// (LUW) are mapped, so either query's rows are translated. For example, a STATUS of ""
			// becomes "Complete", "R" becomes "Error", and an ENFORCED of "A" becomes "All
			// access".
			TrlUtil.ProcessDefaultColumns(this);
			TrlUtil.SetColumnCaptions(FastTable, new Dictionary<string, string> {
				{ "TBCORRELATION", Global.GetString("Correlation name") },
				{ "ENFORCED", DB2Captions.Enforced },
				{ "IMPLICIT", Global.GetString("Implicit") },
			});

			TrlUtil.SetCellValues(FastTable, new Dictionary<string, IDictionary<string, string>> {
				{ "STATUS", new Dictionary<string, string> {
					{ "", Global.GetString("Complete") },
					{ "R", Global.GetString("Error") },
				} },
				{ "ENFORCED", new Dictionary<string, string> {
					{ "A", Global.GetString("All access") }, 
				}},
				{ "IMPLICIT", TrlUtil.DictionaryYesNo },
				{ "VALID", TrlUtil.DictionaryYesNo },
			});
			base.Done(sender, args);
		}

		/// <summary>
		/// The index strings "2" to "13" line up with the zero-based positions in the select lists.
		/// For example, 2 is OWNER, 9 is ENABLE and 13 is REMARKS.
		/// </summary>
		List<TrlExtraColumn> ITrlExtraColumnsAvailable.ExtraColumnsAvailable
		{
			get
			{
				List<TrlExtraColumn> columns = new List<TrlExtraColumn>();
				columns.Add(new SimpleExtraColumn(DB2Captions.Owner, "2"));
				columns.Add(new SimpleExtraColumn(DB2Captions.OwnerType, "3"));
				columns.Add(new SimpleExtraColumn(DB2Captions.TableSchema, "4"));
				columns.Add(new SimpleExtraColumn(DB2Captions.TableName, "5"));
				columns.Add(new SimpleExtraColumn(Global.GetString("Correlation"), "6"));
				columns.Add(new SimpleExtraColumn(DB2Captions.Enforced, "7"));
				columns.Add(new SimpleExtraColumn(Global.GetString("Implicit"), "8"));
				columns.Add(new SimpleExtraColumn(DB2Captions.Enabled, "9"));
				// Position 10 is STATUS in the z/OS query and VALID in the other, so its caption
				// follows the connection type.
				if (Connection.Type == "DB2ZOS")
				{
					columns.Add(new SimpleExtraColumn(DB2Captions.Status, "10"));
				}
				else
				{
					columns.Add(new SimpleExtraColumn(DB2Captions.Valid, "10"));
				}
				columns.Add(new SimpleExtraColumn(DB2Captions.CreationTime, "11"));
				columns.Add(new SimpleExtraColumn(DB2Captions.AlterTime, "12"));
				columns.Add(new SimpleExtraColumn(DB2Captions.Remarks, "13"));
				return columns;
			}
		}

		/// <summary>
		/// Creates TRL object
		/// </summary>
		protected override ITrl CreateTrl(FastRow row)
		{
			// The cast throws InvalidCastException if the base returns anything other than a
			// RowPermissionTrl.
			var trl = (RowPermissionTrl)base.CreateTrl(row);
			// The query right-trims OWNER, so a blank-padded owner still matches an entry in
			// SystemSchemas. A null OWNER gives an empty string here.
			if (DB2.Trl.Schema.SchemaTrl.SystemSchemas.Contains(row["OWNER"].ToString()))
			{
				trl.SystemObject = true;
			}
			// Done may already have replaced the Y code with the localized Yes, so any ENABLE value
			// other than either (case-insensitive), including an empty one, gets the disabled icon.
			var enabled = row["ENABLE"].ToString().ToUpper();
			if (enabled != "Y" && enabled != GlobalString.Yes.ToUpper())
			{
				trl.ImageIndex = 972;
			}
			return trl;
		}

		/// <summary>
		/// Each connection type gets the filter class that matches its query's column names. Any
		/// other type falls back to the base filter.
		/// </summary>
		public override Type FilterInfoType
		{
			get
			{
				if (Connection.Type == "DB2ZOS")
				{
					return typeof(RowPermissionFilterInfoZOS);
				}

				if (Connection.Type == "DB2")
				{
					return typeof(RowPermissionFilterInfoLUW);
				}
				return base.FilterInfoType;
			}
		}

		/// <summary>
		/// Connect the different filter elements we are using to build a correct WHERE clause
		/// </summary>
		protected override string FilterString => "AND";

	}
}
