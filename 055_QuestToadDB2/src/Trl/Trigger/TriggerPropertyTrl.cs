/*
 * Shows the property sheet of one trigger. GenerateSql holds four variants, for DB2 and DB2ZOS at
 * versions 8.1 and 10.0; the 10.0 ones add the Secure column. The base property list takes its
 * labels from GenerateColumnCaptions and its code-to-word translations from GenerateCellValues.
 * GetHiddenColumns drops the TYPE entry when the database is not in PL/SQL compatibility mode.
 */
using System;
using System.Collections.Generic;

using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;

namespace Quest.Toad.DB2.Trl.Trigger
{
	/// <summary>
	/// Summary description for TriggerPropertyTrl.
	/// </summary>
	public sealed class TriggerPropertyTrl : DB2BasePropertyListTrl
	{
		/// <summary>
		/// TriggerPropertyTrl constructor
		/// </summary>
		/// <param name="trl">TriggerPropertyTrl</param>
		/// <param name="conn">DataConnection</param>
		public TriggerPropertyTrl(string trl, IConnection conn) : base(trl, conn)
		{
			
		}
#region BaseSqlTrl methods
		/// <summary>
		/// Generates Sql
		/// </summary>
		/// <returns>Sql</returns>
		protected internal override Sql GenerateSql()
		{

            // Both placeholders bind the trigger name first and the schema second. Type is the
            // PL/SQL marker when SYSCAT.TRIGDEP holds a BTYPE 'K' dependency for the trigger, and
            // the SQL marker otherwise.
            Sql sql = NewSql("Show Trigger Properties", @"
SELECT TrigName, TrigSchema, Definer,
    TabName, TabSchema,
    CASE WHEN EXISTS (
        SELECT 1 FROM SYSCAT.TRIGDEP td
        WHERE td.TRIGSCHEMA = t.TRIGSCHEMA
        AND td.TRIGNAME = t.TRIGNAME
        AND td.BTYPE = 'K') THEN '" + DB2Constants.TYPE_PLSQL + "' ELSE '" + DB2Constants.TYPE_SQL + @"' END AS Type,
    TrigTime,
    TrigEvent,
    Granularity,
    Valid,
    Qualifier,
    Func_Path,
    Create_Time,
    Remarks 
FROM syscat.Triggers t
WHERE TrigName = ? and TrigSchema = ?
ORDER BY TrigName
FOR FETCH ONLY WITH UR", DB2Constants.DTYPE_DB2, DB2Constants.VERSION_8_1);
			// Same as the 8.1 DB2 variant, with Secure selected between Valid and Qualifier.
			sql.Add(@"
SELECT TrigName, TrigSchema, Definer,
    TabName, TabSchema,
    CASE WHEN EXISTS (
        SELECT 1 FROM SYSCAT.TRIGDEP td
        WHERE td.TRIGSCHEMA = t.TRIGSCHEMA
        AND td.TRIGNAME = t.TRIGNAME
        AND td.BTYPE = 'K') THEN '" + DB2Constants.TYPE_PLSQL + "' ELSE '" + DB2Constants.TYPE_SQL + @"' END AS Type,
    TrigTime,
    TrigEvent,
    Granularity,
    Valid,
    Secure,
    Qualifier,
    Func_Path,
    Create_Time,
    Remarks 
FROM syscat.Triggers t
WHERE TrigName = ? and TrigSchema = ?
ORDER BY TrigName
FOR FETCH ONLY WITH UR", DB2Constants.DTYPE_DB2, DB2Constants.VERSION_10_0);
            // Names are right-trimmed and aliased to the DB2 column names so the same caption and
            // value maps apply. Valid and Func_Path are constants, no Type column is selected, and
            // only rows with seqno 0 or 1 are read.
            sql.Add(@"
SELECT sysibm.rtrim(Name) as TrigName,
    sysibm.rtrim(Schema) as TrigSchema,
    sysibm.rtrim(CreatedBy) as Definer,
    TBName as TabName, sysibm.rtrim(TBOwner) as TabSchema,
    TrigTime,
    TrigEvent,
    Granularity,
    'Y' as Valid,
    sysibm.rtrim(Owner) as Qualifier,
    '' as Func_Path,
    CreatedTS as Create_Time,
    DBID,
    OBID,
    Remarks
FROM sysibm.systriggers
WHERE Name = ? and Schema = ? and seqno IN (0, 1)
ORDER BY Name
FOR FETCH ONLY WITH UR", DB2Constants.DTYPE_DB2ZOS, DB2Constants.VERSION_8_1);
		    // Same as the 8.1 z/OS variant, with Secure added before DBID.
		    sql.Add(@"
SELECT sysibm.rtrim(Name) as TrigName,
    sysibm.rtrim(Schema) as TrigSchema,
    sysibm.rtrim(CreatedBy) as Definer,
    TBName as TabName, sysibm.rtrim(TBOwner) as TabSchema,
    TrigTime,
    TrigEvent,
    Granularity,
    'Y' as Valid,
    sysibm.rtrim(Owner) as Qualifier,
    '' as Func_Path,
    CreatedTS as Create_Time,
    Secure,
    DBID,
    OBID,
    Remarks
FROM sysibm.systriggers
WHERE Name = ? and Schema = ? and seqno IN (0, 1)
ORDER BY Name
FOR FETCH ONLY WITH UR", DB2Constants.DTYPE_DB2ZOS, DB2Constants.VERSION_10_0);
			return sql;
		}
#endregion

#region DB2 Base Property List overrides
		/// <summary>
		/// Secure and Type are listed even though only some query variants return them.
		/// </summary>
		protected override IDictionary<string, string> GenerateColumnCaptions()
		{
			return new Dictionary<string, string>
				{
					{ Columns.TriggerAlias, Util.Global.GetString("Correlation name") },
					{ Columns.TriggerName, DB2Captions.Name },
					{ Columns.TriggerSchema, DB2Captions.Schema },
					{ Columns.TableName, DB2Captions.TableName },
					{ Columns.TableSchema, DB2Captions.TableSchema },
					{ Columns.TrigTime, DB2Captions.Time },
					{ Columns.TrigEvent, DB2Captions.Event },
					{ Columns.CreateTime, DB2Captions.Created },
					{ Columns.FuncPath, DB2Captions.FunctionPath },
					{ Columns.Definer, DB2Captions.Definer },
					{ Columns.Granularity, DB2Captions.Granularity },
					{ Columns.Secure, DB2Captions.Secured },
					{ Columns.Valid, DB2Captions.Valid },
					{ Columns.Qualifier, DB2Captions.Qualifier },
					{ Columns.Remarks, DB2Captions.Remarks },
					{ Columns.Type, DB2Captions.Type }
				};
		}

		/// <summary>
		/// Codes map to fixed English words, unlike the localized labels in the trigger list. Valid
		/// here covers three codes, including V_INVALID, and inoperative reads "Inoperative".
		/// </summary>
		protected override IDictionary<string, IDictionary<string, string>> GenerateCellValues()
		{
			return new Dictionary<string, IDictionary<string, string>>
                {
                    {
                        Columns.TrigTime, 
                        new Dictionary<string, string>
                        { 
                            { DB2Constants.TD_AFTER, "After" },
                            { DB2Constants.TD_BEFORE, "Before" },
                            { DB2Constants.TD_INSTEAD, "Instead" }
                        }
                    },
                    {
                        Columns.TrigEvent,
                        new Dictionary<string, string>
                        {
                            { DB2Constants.TE_INSERT, "Insert" },
                            { DB2Constants.TE_DELETE, "Delete" },
                            { DB2Constants.TE_UPDATE, "Update" },
                            { DB2Constants.TE_MULTIPLE, "Multiple events" }
                        }
                    },
                    {                        
                        Columns.Granularity,
                        new Dictionary<string, string>
                        {
                            { DB2Constants.GR_STATEMENT, "Statement" },
                            { DB2Constants.GR_ROW, "Row" }
                        }
                    },                    
                    {
                        Columns.Valid,
                        new Dictionary<string, string>
                        {
                            { DB2Constants.V_VALID, "Valid" },
                            { DB2Constants.V_INOPERATIVE, "Inoperative" },
                            { DB2Constants.V_INVALID, "Invalid" }
                        }
                    },
                    {                        
                        Columns.Secure,
                        new Dictionary<string, string>
                        {
                            { DB2Constants.SE_YES, "Yes" },
                            { DB2Constants.SE_NO, "No" }
                        }
                    }
                };
		}

        /// <summary>
        /// The cast requires the connection to be a DB2ToadConnection. In compatibility mode the
        /// method returns null.
        /// </summary>
        protected override ICollection<string> GetHiddenColumns()
        {
            if (!((DB2ToadConnection)Connection).DBIsPLSQLCompat())
            {
                return new string[] { "TYPE" };
            }
            return null;
        }

        #endregion
    }
}
