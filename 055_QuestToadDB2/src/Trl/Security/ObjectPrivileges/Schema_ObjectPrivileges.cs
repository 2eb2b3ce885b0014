/*
 * Loads the grants on one DB2 object (a schema, security label, sequence, server, storage group,
 * routine, table, tablespace, variable or view) into a grid, and tidies the result for display.
 * Each class's static Init builds one shared DBI::Sql that holds a query text for each platform
 * key (DB2 or DB2ZOS) and version string. Init must run before any instance is built, because the
 * constructor copies that static into Sql. The constructor reads the object's identity from Parser
 * and fills Parameters in the order of the query's ? marks. When the query finishes, Done
 * condenses z/OS rows for some kinds, sets localized captions, passes the privilege columns to
 * DBUtil.ReplaceGrant, and only then calls base.Done.
 */
using System;
using DBI = Quest.Toad.Db;
using QColor = System.Drawing.Color;
using Quest.Toad.DB2.DB;
using Quest.Toad.Trl.DataPanel;
using Quest.Toad.DB2.Trl.Schema;

namespace Quest.Toad.DB2.Trl.Security.ObjectPrivileges
{
    #region SchemaGrantsTrl

    /// <summary>
    /// Grants held on one schema; Parser.DatabaseObject supplies the schema name, and the
    /// grantee-type char narrows the rows.
    /// </summary>
    public sealed class SchemaGrantsTrl
               : BaseGrantsTrl, ITrlShowCopy
    {

        /// <summary>
        /// Base LUW text, tagged 8.1. It returns only the create-in, alter-in and drop-in flags,
        /// and its two marks take the schema name and then the grantee type.
        /// </summary>
        const string StrSchemaGrants =
@"
SELECT 
    Grantee, Grantor,  
    CREATEINAUTH, ALTERINAUTH ,   
    DROPINAUTH   
from syscat.SchemaAuth where schemaName = ? AND GRANTEETYPE = ?   
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY with UR";

        /// <summary>
        /// Tagged DB2 11.0. It has the same filter and order as the 8.1 text, plus nine more
        /// privilege columns, from SELECTINAUTH through LOADAUTH.
        /// </summary>
        const string StrSchemaGrants_LUW11 =
@"
SELECT 
    Grantee, Grantor,  
    CREATEINAUTH, ALTERINAUTH ,   
    DROPINAUTH,
    SELECTINAUTH,
    INSERTINAUTH,
    UPDATEINAUTH,
    DELETEINAUTH,
    EXECUTEINAUTH,
    SCHEMAADMAUTH,
    ACCESSCTRLAUTH,
    DATAACCESSAUTH,
    LOADAUTH   
from syscat.SchemaAuth where schemaName = ? AND GRANTEETYPE = ?   
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY with UR";

        /// <summary>
        /// RTRIM strips trailing blanks from Grantee and Grantor, and both are aliased back to
        /// GRANTEE and GRANTOR so the later caption lookups find them. This text filters on the
        /// schema name alone, with no grantee-type test.
        /// </summary>
        const string StrSchemaGrantsZos =
@"
SELECT 
    SYSIBM.RTRIM(Grantee) as GRANTEE, SYSIBM.RTRIM(Grantor) as GRANTOR, 
    CREATEINAUTH, ALTERINAUTH ,  
    DROPINAUTH  
from sysibm.sysschemaauth where schemaName = ?
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY with UR";

        /// <summary>
        /// Tagged DB2ZOS 9. It is the previous text plus a GRANTEETYPE test, so it has two marks
        /// like the LUW texts.
        /// </summary>
        const string StrSchemaGrantsZos9 =
 @"
SELECT 
    SYSIBM.RTRIM(Grantee) as GRANTEE, SYSIBM.RTRIM(Grantor) as GRANTOR, 
    CREATEINAUTH, ALTERINAUTH ,  
    DROPINAUTH  
from sysibm.sysschemaauth where schemaName = ?  AND GRANTEETYPE = ?
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY with UR";

        /// <summary>
        /// Shared by every SchemaGrantsTrl instance and null until Init assigns it.
        /// </summary>
        static DBI::Sql _sqlSchemaAuth;

        public static void Init()
        {
            // The first text and the id EditSchemaPrivileges go to the constructor, and each Add
            // below attaches another text with its platform key and version. Calling Init again
            // replaces the static with a fresh object.
            _sqlSchemaAuth = new DBI::Sql(
                typeof(SchemaGrantsTrl), 
                "EditSchemaPrivileges", 
                "Edit Schema Privileges", 
                StrSchemaGrants, 
                "DB2", 
                "8.1");

            _sqlSchemaAuth.Add(
                StrSchemaGrants_LUW11,
                "DB2", 
                "11.0");

            _sqlSchemaAuth.Add(
                StrSchemaGrantsZos,
                "DB2ZOS", 
                "8.1");

            _sqlSchemaAuth.Add(
                StrSchemaGrantsZos9,
                "DB2ZOS",
                "9");

        }

        public SchemaGrantsTrl(string trl, DBI::IConnection conn)
            : base(trl, conn)
        {
           
            // Every instance points at the same static object, so a constructor run before Init
            // leaves Sql null.
            Sql = _sqlSchemaAuth;
            Name = DB2.Common.GlobalString.Schemas;
            // The order is the schema name, then the grantee-type char, matching the marks in the
            // LUW and z/OS 9 texts.
            Parameters = new object[] { Parser.DatabaseObject, GranteeTypeChar() };
        }

        protected override void Done(object sender, EventArgs args)
        {

            // Only z/OS results pass through CondenseGrants, and this happens before any caption
            // or value is rewritten.
            if (Connection.Type == "DB2ZOS")
            {
                DBUtil.CondenseGrants(FastTable,true);
            }

            
            // The caption map and the grant-column list come from SchemaAuthBaseTrl, so the column
            // names selected above must stay in step with that class.
            SetColumnCaptions(SchemaAuthBaseTrl.localizeDictionary);
            DBUtil.ReplaceGrant(FastTable, SchemaAuthBaseTrl.strArray);
            // base.Done runs last, so it receives the table with captions and grant values already
            // rewritten.
            base.Done(sender, args);
        }

    }

    #endregion SchemaGrantsTrl



    #region SecurityLabelGrantsTrl

    /// <summary>
    /// Only an LUW text from 9.5 is registered, so this kind has a single query and no z/OS branch
    /// in Done.
    /// </summary>
    [DB2.DB2InitStep(Quest.Toad.Loading.InitPriority.Normal)]
    public sealed class SecurityLabelGrantsTrl
               : BaseGrantsTrl, ITrlShowCopy
    {

        /// <summary>
        /// Label access rows join to labels on both label id and policy id, then to policies. This
        /// way a label name matches only inside the named policy. The three marks take the policy
        /// name, the label name and the grantee type.
        /// </summary>
        const string StrSecurityLabelGrantsLuw =
@"
SELECT  GRANTEE, GRANTOR, ACCESSTYPE
FROM SYSCAT.SECURITYLABELACCESS la
INNER JOIN SYSCAT.SECURITYLABELS l
  ON l.SECLABELID = la.SECLABELID
  AND la.SECPOLICYID = l.SECPOLICYID  
INNER JOIN SYSCAT.SECURITYPOLICIES p
  ON p.SECPOLICYID = la.SECPOLICYID

WHERE p.SECPOLICYNAME = ? AND l.SECLABELNAME = ? AND GRANTEETYPE = ? 
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY WITH UR";

        /// <summary>
        /// Shared across instances; null until Init runs.
        /// </summary>
        static DBI::Sql _sqlSecurityLabelAuth;

        public static void Init()
        {
            _sqlSecurityLabelAuth = new DBI::Sql(
                typeof(SecurityLabelGrantsTrl), "EditSecurityLabelPrivileges", 
                "Edit Security Label Privileges", 
                StrSecurityLabelGrantsLuw, 
                "DB2", "9.5");
        }

        public SecurityLabelGrantsTrl(string trl, DBI::IConnection conn)
            : base(trl, conn)
        {
           
            Sql = _sqlSecurityLabelAuth;
            Name = Common.GlobalString.SecurityLabels;
            // A security-label path must carry the policy name in Parser.Extra. A null or empty
            // Extra throws before Parameters is set, so the constructor never returns an instance.
            if (Parser.Extra == null || Parser.Extra.Length < 1)
            {
                throw new ArgumentException("Bad sec label TRL path.");
            }
            // Extra[0] fills the policy-name mark and DatabaseObject fills the label-name mark,
            // matching the WHERE order.
            Parameters = new object[] { Parser.Extra[0], Parser.DatabaseObject, GranteeTypeChar() };
        }

        protected override void Done(object sender, EventArgs args)
        {

            // The keys are upper case because DB2 returns these unquoted column names folded to
            // upper case.
            SetColumnCaptions(new System.Collections.Generic.Dictionary<string, string>
			{
				{ "GRANTEE", DB2Captions.Grantee },
				{ "GRANTOR", DB2Captions.Grantor },
				{ "ACCESSTYPE", Util.Global.GetString("Access Type") }
			});
			// ACCESSTYPE holds one-letter codes, and each B, R or W cell is replaced by localized
			// text. For example, a row holding R shows the Read string.
			SetCellValues(new System.Collections.Generic.Dictionary<string, System.Collections.Generic.IDictionary<string, string>>
			{
				{ "ACCESSTYPE", new System.Collections.Generic.Dictionary<string, string>
					{
					{"B", Toad.Util.Global.GetString("Both read and write")},
					{"R", Toad.Util.Global.GetString("Read")},
					{"W", Toad.Util.Global.GetString("Write")}
					}
				}
			});
			base.Done(sender, args);
        }
    }

    #endregion SecurityLabelGrantsTrl



    #region SequenceGrantsTrl

    public sealed class SequenceGrantsTrl
               : BaseGrantsTrl, ITrlShowCopy
    {

        /// <summary>
        /// LUW text. The usage flag is USAGEAUTH, and the filter columns are SEQSCHEMA and SEQNAME.
        /// </summary>
        const string StrSequenceGrants =
@"
SELECT 
    GRANTEE, GRANTOR, 
    USAGEAUTH, ALTERAUTH  
from syscat.sequenceauth 
where SEQSCHEMA = ? AND SEQNAME = ? AND GRANTEETYPE = ? 
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY with UR";

        /// <summary>
        /// The z/OS catalog names the usage flag USEAUTH and filters on SCHEMA and NAME, so Done
        /// has to handle both column names.
        /// </summary>
        const string StrSequenceAuthZos =
@"
SELECT  
    GRANTEE, GRANTOR, 
    USEAUTH, ALTERAUTH  
FROM SYSIBM.SYSSEQUENCEAUTH 
where SCHEMA = ? AND NAME = ? AND GRANTEETYPE = ? 
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY with UR";

        static DBI::Sql sqlSequenceAuth;

        public static void Init()
        {
            sqlSequenceAuth = new DBI::Sql(
                typeof(SequenceGrantsTrl),
                "EditSequencePrivileges",
                "Edit Sequence Privileges",
                StrSequenceGrants,
                "DB2",
                "8.1");

            sqlSequenceAuth.Add(
                StrSequenceAuthZos,
                "DB2ZOS",
                "8.1");
        }

        public SequenceGrantsTrl(string trl, DBI::IConnection conn)
            : base(trl, conn)
        {
           
            Sql = sqlSequenceAuth;
            Name = DB2.Common.GlobalString.Sequences;
            // Schema, sequence name and grantee type, in the same order for both texts.
            Parameters = new object[] { Parser.Schema, Parser.DatabaseObject, GranteeTypeChar() };
        }

        protected override void Done(object sender, EventArgs args)
        {
            if (Connection.Type == "DB2ZOS")
            {
                DBUtil.CondenseGrants(FastTable,true);
            }


            // USAGEAUTH and USEAUTH both map to the Usage caption because only one of them is
            // present, depending on which text ran.
            SetColumnCaptions(new System.Collections.Generic.Dictionary<string, string>
			{
				{ "GRANTEE", DB2Captions.Grantee },
				{ "GRANTOR", DB2Captions.Grantor },
				{ "ALTERAUTH", DB2Captions.Alter },
				{ "USAGEAUTH", DB2Captions.Usage },
				{ "USEAUTH", DB2Captions.Usage }
			});
			var luwArray = new string[] { "USAGEAUTH", "ALTERAUTH" };
			var zosArray = new string[] { "USEAUTH", "ALTERAUTH" };
			// Only an exact DB2 type gets the LUW list; every other connection type gets the z/OS
			// list.
			if (Connection.Type == "DB2")
            {
			    DBUtil.ReplaceGrant(FastTable, luwArray);
            }
            else
            {
			    DBUtil.ReplaceGrant(FastTable, zosArray);
            }
            base.Done(sender, args);
        }
    }

    #endregion SequenceGrantsTrl



    #region ServerGrantsTrl

    public sealed class ServerGrantsTrl
               : BaseGrantsTrl, ITrlShowCopy
    {

        /// <summary>
        /// No flag column is read from PASSTHRUAUTH, so every returned row carries the literal 'Y'
        /// as PassThru. The row-value test matches the server name and the grantee type together,
        /// in mark order.
        /// </summary>
        const string StrServerGrants =
@"
SELECT Grantee, Grantor, 'Y' as PassThru 
FROM SYSCAT.PASSTHRUAUTH 
WHERE (Servername, GranteeType) = (?, ?)  
ORDER BY Grantee, Grantor 
FOR FETCH ONLY with UR";

        static DBI::Sql _sqlServerAuth;

        public static void Init()
        {
            _sqlServerAuth = new DBI::Sql(
                typeof(ServerGrantsTrl),
                "EditServerPrivileges",
                "Edit Server Privileges",
                StrServerGrants,
                "DB2",
                "8.1");
        }

        public ServerGrantsTrl(string trl, DBI::IConnection conn)
            : base(trl, conn)
        {
            // Only a DB2 text is registered for this kind.
            Sql = _sqlServerAuth;
            Name = DB2.Common.GlobalString.Nicknames;
            Parameters = new object[] { Parser.DatabaseObject, GranteeTypeChar() };
        }

        protected override void Done(object sender, EventArgs args)
        {
            // A local copy, so every call below works on the same table reference.
            Quest.FastData.FastTable fastTable = FastTable;
            if (Connection.Type == "DB2ZOS")
            {
                DB.DBUtil.CondenseGrants(fastTable, true);
            }

            // Captions are renamed one column at a time through FastUtil rather than with
            // SetColumnCaptions. The unquoted alias PassThru arrives as PASSTHRU, the name used
            // below.
            Quest.FastData.FastUtil.RenameCaption(fastTable, "GRANTEE", DB2Captions.Grantee);
            Quest.FastData.FastUtil.RenameCaption(fastTable, "GRANTOR", DB2Captions.Grantor);
            Quest.FastData.FastUtil.RenameCaption(fastTable, "PASSTHRU", DB2Captions.Passthru);

            // The single privilege column passed to ReplaceGrant is the constant pass-through
            // flag.
            var strArray = new string[] { "PASSTHRU" };
            DBUtil.ReplaceGrant(fastTable, strArray);
            base.Done(sender, args);
        }

    }

    #endregion ServerGrantsTrl



    #region StorageGroupGrantsTrl

    public sealed class StorageGroupGrantsTrl
               : BaseGrantsTrl, ITrlShowCopy
    {

        /// <summary>
        /// SYSRESAUTH holds several resource kinds, and obtype 'S' keeps the storage-group rows.
        /// UseAuth is aliased Useofauth, which DB2 folds to USEOFAUTH.
        /// </summary>
        const string strStorageGroupGrants =
@"
SELECT 
    SYSIBM.RTRIM(Grantee) as GRANTEE, SYSIBM.RTRIM(Grantor) as GRANTOR,  
    UseAuth as Useofauth 
from sysibm.sysresauth where name = ? AND obtype = 'S' AND GranteeType = ?
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY with UR";

        static DBI::Sql _sqlStorageGroupAuth;

        public static void Init()
        {
            // Registered only under DB2ZOS, with no LUW text.
            _sqlStorageGroupAuth = new DBI::Sql(
                typeof(StorageGroupGrantsTrl),
                "EditStorageGroupPrivileges",
                "Edit Storage Group Privileges",
                strStorageGroupGrants,
                "DB2ZOS",
                "8.1");

        }

        public StorageGroupGrantsTrl(string trl, DBI::IConnection conn)
            : base(trl, conn)
        {
           
            Sql = _sqlStorageGroupAuth;
            Name = DB2.Common.GlobalString.StorageGroup;
            // The storage-group name and the grantee type fill the two marks.
            Parameters = new object[] { Parser.DatabaseObject, GranteeTypeChar() };
        }

        protected override void Done(object sender, EventArgs args)
        {


            // This Done has no CondenseGrants step, unlike the other z/OS-capable kinds.
            SetColumnCaptions(new System.Collections.Generic.Dictionary<string, string>
			{
				{ "GRANTEE", DB2Captions.Grantee },
				{ "GRANTOR", DB2Captions.Grantor },
				{ "USEOFAUTH", DB2Captions.Use }
			});
			var strArray = new string[] { "USEOFAUTH" };
			DBUtil.ReplaceGrant(FastTable, strArray);
            base.Done(sender, args);
        }
    }

    #endregion StorageGroupGrantsTrl



    #region SubroutineGrantsTrl

    public sealed class SubroutineGrantsTrl
               : BaseGrantsTrl, ITrlShowCopy
    {

        /// <summary>
        /// Both routine texts take four marks: schema, specific name, routine-type char and grantee
        /// type. ExecuteAuth is aliased Execute and is read back as EXECUTE.
        /// </summary>
        const string StrSubroutineGrantsZos =
@"
Select SYSIBM.RTRIM(Grantee) as Grantee, SYSIBM.RTRIM(Grantor) as Grantor, 
    ExecuteAuth as Execute 
from sysibm.SysRoutineAuth 
where Schema = ? and Specificname = ? and RoutineType = ? 
    and GranteeType = ?
order by Grantee, Grantor FOR FETCH ONLY with UR";

        const string StrSubroutineGrantsLuw =
@"
Select Grantee, Grantor, 
    ExecuteAuth as Execute 
from syscat.RoutineAuth 
where Schema = ? and Specificname = ? and RoutineType = ? 
    and Granteetype = ? 
order by Grantee, Grantor FOR FETCH ONLY with UR";

        static DBI::Sql _sqlSubroutineAuth;

        public static void Init()
        {
            // Here the base text is the z/OS one, and the LUW text is added second.
            _sqlSubroutineAuth = new DBI::Sql(
                typeof(SubroutineGrantsTrl),
                "EditSubroutinePrivileges",
                "Edit Subroutine Privileges",
                StrSubroutineGrantsZos,
                "DB2ZOS",
                "8.1");

            _sqlSubroutineAuth.Add(
                StrSubroutineGrantsLuw,
                "DB2",
                "8.1");
        }

        public SubroutineGrantsTrl(string trl, DBI::IConnection conn)
            : base(trl, conn)
        {
           
            Sql = _sqlSubroutineAuth;
            // 'U' stays when Parser.Type matches none of the cases below, or when METHOD arrives
            // on a connection that is not DB2. In those cases this constructor also leaves Name
            // unset.
            char subtype = 'U';
            switch (Parser.Type)
            {
                case "FUNCTION":
                    subtype = 'F';
                    Name = DB2.Common.GlobalString.Functions;
                    break;
                case "PROCEDURE":
                    subtype = 'P';
                    Name = DB2.Common.GlobalString.Procedures;
                    break;
                case "METHOD":
                    // Methods are mapped only for DB2 connections; other types break out of the
                    // switch with 'U'.
                    if (conn.Type == "DB2")
                    {
                        subtype = 'M';
                        Name = DB2.Common.GlobalString.Method;
                    }
                    break;
            }
            // subtype fills the RoutineType mark. For example, a PROCEDURE path sends 'P' between
            // the specific name and the grantee type.
            Parameters =
			new object[] { Parser.Schema, Parser.DatabaseObject, subtype, GranteeTypeChar() };
        }

        protected override void Done(object sender, EventArgs args)
        {

            if (Connection.Type == "DB2ZOS")
            {
                DBUtil.CondenseGrants(FastTable,true);
            }

            SetColumnCaptions(new System.Collections.Generic.Dictionary<string, string>
			{
				{ "GRANTEE", DB2Captions.Grantee },
				{ "GRANTOR", DB2Captions.Grantor },
				{ "EXECUTE", DB2Captions.Execute }
			});
			var strArray = new string[] { "EXECUTE" };
			DBUtil.ReplaceGrant(FastTable, strArray);
            base.Done(sender, args);
        }
    }

    #endregion SubroutineGrantsTrl



    #region TableGrantsTrl

    public sealed class TableGrantsTrl
               : BaseGrantsTrl, ITrlShowCopy
    {
        /// <summary>
        /// The Parameters common table binds the three marks once, cast to fixed types, and both
        /// branches test (TabSchema, TabName, GranteeType) against it. The second branch adds one
        /// all-'N' row for each distinct grantee and grantor pair in COLAUTH, so holders of only
        /// column privileges still appear. UNION ALL keeps both rows when a pair appears in both
        /// tables.
        /// </summary>
        const string StrTableGrants =
@"
With Parameters (Schema, Name, UorG) as 
(select cast(? as varchar(128)), cast(? as varchar(128)), cast(? as char) from SYSIBM.SYSDUMMY1) 

SELECT Grantee, Grantor, SELECTAUTH  as Select,  INSERTAUTH as Insert, UPDATEAUTH  as Update, 
    DELETEAUTH as Delete, CONTROLAUTH as Control, ALTERAUTH  as Alter, REFAUTH  as Reference, INDEXAUTH  as Index 
FROM SYSCAT.TABAUTH 
WHERE (TabSchema, TabName, GranteeType) in (SELECT * from Parameters) 

UNION ALL

SELECT DISTINCT Grantee, Grantor, cast('N' as Char) as Select, cast('N' as Char) as Insert, cast('N' as Char) as Update, 
    cast('N' as Char) as Delete, cast('N' as Char) as Control, cast('N' as Char) as Alter, 
    cast('N' as Char) as Reference, cast('N' as Char) as Index 
FROM SYSCAT.COLAUTH 
WHERE (TabSchema, TabName, GranteeType) in (SELECT * from Parameters) 
ORDER BY Grantee, Grantor 
FOR FETCH ONLY with UR";

        /// <summary>
        /// When UPDATECOLS or REFCOLS is '*', Update or Reference shows a blank instead of the auth
        /// flag. This text has a Trigger column but no Control column.
        /// </summary>
        const string StrTableGrantsZos =
@"
SELECT 
    SYSIBM.RTRIM(GRANTEE) as GRANTEE, SYSIBM.RTRIM(GRANTOR) as GRANTOR, 
    SELECTAUTH as Select, INSERTAUTH as Insert, 
    CASE UPDATECOLS 
        WHEN '*' THEN ' ' 
        ELSE UPDATEAUTH 
    END AS Update, 
    DELETEAUTH as Delete, 
    ALTERAUTH  as Alter, 
    CASE REFCOLS 
        WHEN '*' THEN ' ' 
        ELSE REFERENCESAUTH 
    END AS Reference, 
    INDEXAUTH  as Index, 
    TRIGGERAUTH as Trigger 
FROM SYSIBM.SYSTABAUTH 
WHERE TCREATOR = ? AND TTNAME = ? AND GRANTEETYPE = ?
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY WITH UR";

        static DBI::Sql _sqlTableAuth;

        public static void Init()
        {
            _sqlTableAuth = new DBI::Sql(
                typeof(TableGrantsTrl),
                "EditTablePrivileges",
                "Edit Table Privileges",
                StrTableGrants,
                "DB2",
                "8.1");
            _sqlTableAuth.Add(
                StrTableGrantsZos,
                "DB2ZOS",
                "8.1");
        }

        public TableGrantsTrl(string trl, DBI::IConnection conn)
            : base(trl, conn)
        {

            Sql = _sqlTableAuth;
            Name = DB2.Common.GlobalString.Tables;
            // Schema, table name and grantee type, matching both the Parameters common table and
            // the z/OS WHERE order.
            Parameters =
			new object[] { Parser.Schema, Parser.DatabaseObject, GranteeTypeChar() };
        }

        protected override void Done(object sender, EventArgs args)
        {


            if (Connection.Type == "DB2ZOS")
            {
                DBUtil.CondenseGrants(FastTable,true);
            }

            // The captions cover both platforms' columns: CONTROL comes only from the LUW text and
            // TRIGGER only from the z/OS text.
            SetColumnCaptions(new System.Collections.Generic.Dictionary<string, string>
			{
				{ "GRANTEE", DB2Captions.Grantee },
				{ "GRANTOR", DB2Captions.Grantor },
				{ "SELECT", DB2Captions.Select },
				{ "INSERT", DB2Captions.Insert },
				{ "UPDATE", DB2Captions.Update },
				{ "DELETE", DB2Captions.Delete },
				{ "INDEX", DB2Captions.Index },
				{ "REFERENCE", DB2Captions.Reference },
				{ "ALTER", DB2Captions.Alter },
				{ "CONTROL", DB2Captions.Control },
				{ "TRIGGER", DB2Captions.Trigger }
			});
			var luwArray = new string[] { "SELECT", "INSERT", "UPDATE", "DELETE", "CONTROL", "ALTER", "INDEX", "REFERENCE" };
			var zosArray = new string[] { "SELECT", "INSERT", "UPDATE", "DELETE", "ALTER", "INDEX", "REFERENCE", "TRIGGER" };
			// Only an exact DB2 type gets the LUW list, which has CONTROL; every other type gets
			// the z/OS list, which has TRIGGER.
			DBUtil.ReplaceGrant(FastTable, Connection.Type == "DB2" ? luwArray : zosArray);
            base.Done(sender, args);
        }
    }

    #endregion TableGrantsTrl



    #region TablespaceGrantsTrl

    public sealed class TablespaceGrantsTrl
               : BaseGrantsTrl, ITrlShowCopy
    {

        const string StrTablespaceGrants =
@"
SELECT 
    Grantee, Grantor,  
    UseAuth as Useofauth  
from syscat.tbspaceauth where tbspace = ? AND GRANTEETYPE = ?  
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY with UR";

        /// <summary>
        /// This uses the same SYSRESAUTH table as storage groups, but obtype 'R' selects the
        /// tablespace rows.
        /// </summary>
        const string StrTablespaceGrantsZos =
@"
SELECT 
    SYSIBM.RTRIM(Grantee) as GRANTEE, SYSIBM.RTRIM(Grantor) as GRANTOR,  
    UseAuth as Useofauth 
from sysibm.sysresauth where name = ? AND obtype = 'R' AND GRANTEETYPE = ?  
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY with UR";

        static DBI::Sql _sqlTablespaceAuth;

        public static void Init()
        {
            _sqlTablespaceAuth = new DBI::Sql(
                typeof(TablespaceGrantsTrl),
                "EditTablespacePrivileges",
                "Edit Tablespace Privileges",
                StrTablespaceGrants,
                "DB2",
                "8.1");
            _sqlTablespaceAuth.Add(
                StrTablespaceGrantsZos,
                "DB2ZOS",
                "8.1");

        }

        public TablespaceGrantsTrl(string trl, DBI::IConnection conn)
            : base(trl, conn)
        {

            Sql = _sqlTablespaceAuth;
            Name = DB2.Common.GlobalString.TableSpaces;
            // The tablespace name and the grantee type fill the two marks, on either platform.
            Parameters = new object[] { Parser.DatabaseObject, GranteeTypeChar() };

        }

        protected override void Done(object sender, EventArgs args)
        {

            // No CondenseGrants step runs here, even for z/OS results.
            SetColumnCaptions(new System.Collections.Generic.Dictionary<string, string>
			{
				{ "GRANTEE", DB2Captions.Grantee },
				{ "GRANTOR", DB2Captions.Grantor },
				{ "USEOFAUTH", DB2Captions.Use }
			});
			var strArray = new string[] { "USEOFAUTH" };
			DBUtil.ReplaceGrant(FastTable, strArray);
            base.Done(sender, args);
        }

    }

    #endregion TablespaceGrantsTrl



    #region VariableGrantsTrl

    public sealed class VariableGrantsTrl
               : BaseGrantsTrl, ITrlShowCopy
    {

        /// <summary>
        /// Both variable texts return the same four columns; only the catalog table and the filter
        /// column names differ.
        /// </summary>
        const string QueryVariableGrantsLUW =
@"
SELECT 
    Grantee, Grantor,
    READAUTH, WRITEAUTH
from 
    syscat.VARIABLEAUTH 
where
    VARSCHEMA = ? AND VARNAME = ? AND GRANTEETYPE = ?   
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY with UR";

        const string QueryVariableGrantsZOS =
@"
SELECT 
    Grantee, Grantor,
    READAUTH, WRITEAUTH
from 
    sysibm.SYSVARIABLEAUTH 
where
    SCHEMA = ? AND NAME = ? AND GRANTEETYPE = ?   
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY with UR";

        static DBI::Sql _sqlVariableGrants;


        public static void Init()
        {
            // LUW from 9.5 and z/OS from 11; the id and the description are the same string here.
            _sqlVariableGrants = new DBI::Sql(
                typeof(VariableGrantsTrl),
                "Variable Privileges",
                "Variable Privileges",
                QueryVariableGrantsLUW,
                "DB2","9.5");

            _sqlVariableGrants.Add(
                QueryVariableGrantsZOS,
                "DB2ZOS",
                "11");
        }

        public VariableGrantsTrl(string trl, DBI::IConnection conn)
            : base(trl, conn)
        {
           
            Sql = _sqlVariableGrants;
            Name = DB2.Common.GlobalString.Variables;
            // Schema, variable name and grantee type, in the order of both texts.
            Parameters = new object[] { Parser.Schema, Parser.DatabaseObject, GranteeTypeChar() };

        }

        protected override void Done(object sender, EventArgs args)
        {

            SetColumnCaptions(new System.Collections.Generic.Dictionary<string, string>
			{
				{ "GRANTEE", DB2Captions.Grantee },
				{ "GRANTOR", DB2Captions.Grantor },
				{ "READAUTH", DB2Captions.Read },
				{ "WRITEAUTH", DB2Captions.Write }
			});
			// Both flag columns are passed to ReplaceGrant for either platform.
			var strArray = new string[] { "READAUTH", "WRITEAUTH" };
			DBUtil.ReplaceGrant(FastTable, strArray);
            base.Done(sender, args);
        }
    }

    #endregion VariableGrantsTrl



    #region ViewGrantsTrl

    public sealed class ViewGrantsTrl
               : BaseGrantsTrl, ITrlShowCopy
    {

        /// <summary>
        /// This follows the table query pattern with five privilege columns, but uses plain UNION,
        /// which drops duplicate rows. Grantees found only in COLAUTH appear with every flag 'N'.
        /// </summary>
        const string StrViewGrants =
@"
With Parameters (Schema, Name, UorG) as 
  (SELECT cast(? as varchar(128)), cast(? as varchar(128)), cast(? as char) from SYSIBM.SYSDUMMY1) 

SELECT Grantee, Grantor, SELECTAUTH  as Select,  INSERTAUTH as Insert, UPDATEAUTH  as Update, 
    DELETEAUTH as Delete, CONTROLAUTH as Control 		
FROM SYSCAT.TABAUTH 
WHERE (TabSchema, TabName, GranteeType) in (SELECT * from Parameters)  

UNION 

SELECT Grantee, Grantor, cast('N' as Char) as Select, cast('N' as Char) as Insert, cast('N' as Char) as Update, 
  cast('N' as Char) as Delete, cast('N' as Char) as Control 
FROM SYSCAT.COLAUTH 
WHERE (TabSchema, TabName, GranteeType) in (SELECT * from Parameters)  

ORDER BY Grantee, Grantor 
FOR FETCH ONLY with UR";

        /// <summary>
        /// Update shows a blank when UPDATECOLS is '*'. This text returns only four privilege
        /// columns.
        /// </summary>
        const string StrViewGrantsZos =
@"
SELECT 
    SYSIBM.RTRIM(GRANTEE) as GRANTEE, SYSIBM.RTRIM(GRANTOR) as GRANTOR, 
    SELECTAUTH as Select, INSERTAUTH as Insert, 
    CASE UPDATECOLS 
      WHEN '*' THEN ' ' 
      ELSE UPDATEAUTH 
    END AS Update, 
    DELETEAUTH as Delete 
FROM SYSIBM.SYSTABAUTH 
WHERE TCREATOR = ? AND TTNAME = ? AND GRANTEETYPE = ?
ORDER BY GRANTEE, GRANTOR 
FOR FETCH ONLY WITH UR";

        static DBI::Sql _sqlViewAuth;

        public static void Init()
        {
            _sqlViewAuth = new DBI::Sql(
                typeof(ViewGrantsTrl),
                "EditViewPrivileges",
                "Edit View Privileges",
                StrViewGrants,
                "DB2",
                "8.1");
            _sqlViewAuth.Add(
                StrViewGrantsZos,
                "DB2ZOS",
                 "8.1");
        }

        public ViewGrantsTrl(string trl, DBI::IConnection conn)
            : base(trl, conn)
        {
           
            Sql = _sqlViewAuth;
            Name = DB2.Common.GlobalString.Views;
            // Schema, view name and grantee type, matching the common table and the z/OS WHERE
            // order.
            Parameters =
			new object[] { Parser.Schema, Parser.DatabaseObject, GranteeTypeChar() };

        }

        protected override void Done(object sender, EventArgs args)
        {
            if (Connection.Type == "DB2ZOS")
            {
                DBUtil.CondenseGrants(FastTable, true);
            }

            SetColumnCaptions(new System.Collections.Generic.Dictionary<string, string>
			{
				{ "GRANTEE", DB2Captions.Grantee },
				{ "GRANTOR", DB2Captions.Grantor },
				{ "SELECT", DB2Captions.Select },
				{ "INSERT", DB2Captions.Insert },
				{ "UPDATE", DB2Captions.Update },
				{ "DELETE", DB2Captions.Delete },
				{ "CONTROL", DB2Captions.Control }
			});
			// The same grant-column list is used for both platforms.
			var strArray = new string[] { "SELECT", "INSERT", "UPDATE", "DELETE", "CONTROL" };
			DBUtil.ReplaceGrant(FastTable, strArray);
            base.Done(sender, args);
        }
    }

    #endregion ViewGrantsTrl
}
