/*
 * Represents one DB2 materialized query table as a browsable node and builds its child nodes for
 * columns, data, properties, statistics, indexes, dependencies, grants and script. Each child is a
 * list node that runs a platform-specific SQL statement with the table name and schema parsed from
 * the node's location, then relabels the result columns in a QueryDone handler. The static SQL
 * statements are built once in Init and shared by every instance, so Init must run before any
 * factory method reads them. The node also supplies drop SQL, cloning, column and dependency
 * lookups, and a menu-state check that disables an action for user-maintained tables.
 */
using System;

using Quest.FastData;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.DB;
using Quest.Toad.Date;
using Quest.Toad.DB2.Shared;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.DB2.Trl.Package;
using Quest.Toad.Trl.Property;
using Quest.Toad.MemoryDataStore;
using Quest.Toad.Util;
using DevExpress.XtraBars;
using Quest.Toad.Dialog.Decompile;
using Quest.Toad.DB2.Trl.Table;


namespace Quest.Toad.DB2.Trl.MQTable
{
    /// <summary>
    /// Node for a single materialized query table; its location string is parsed by TrlParser to
    /// get the schema and object name used in every query and in the drop statement.
    /// </summary>
    public sealed class MQTableTrl : DB2ObjectTrl, ITrlDrop, ITrlSource, ITrlColumnList, ITrl, ITrlDependencies, ICloneable, Table.ITableRCAC, ITrlDropOption
    {
        /// <summary>
        /// Shared SQL definitions, assigned only in Init and read by the factory methods when a
        /// child node is created; before Init they are null, and a child built then carries a null
        /// Sql.
        /// </summary>
        private static Sql sqlMQTableProperties;
        private static Sql sqlMQTableScript;
        private static Sql sqlMQTablePrivileges;

        /// <summary>
        /// Backing field for Type; it stays null until set, and the getter then falls back to the
        /// default caption.
        /// </summary>
        private string type;

        /// <summary>
        /// Base constructor path; both row and column access control flags keep their default
        /// false, so it uses the same image as the case where neither is active.
        /// </summary>
        public MQTableTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            ImageIndex = 277;
        }

        /// <summary>
        /// Chains to the two-argument constructor, so the icon and flags match that one, and then
        /// stores the comment text.
        /// </summary>
        public MQTableTrl(string trl, string comment, IConnection conn) : this(trl, conn)
        {
            CachedComment = comment;
        }

        public MQTableTrl(string trl, string rac, string cac, IConnection conn) : base(trl, conn)
        {
            // Only the exact markers "\\RACTrue" and "\\CACTrue" count as active; any other text,
            // including null, counts as inactive, and each of the four combinations picks its own
            // image index.
            if (rac == "\\RACTrue" && cac == "\\CACTrue")
            {
                RACActivated = true;
                CACActivated = true;
                ImageIndex = 874;
            }
            else if (rac != "\\RACTrue" && cac == "\\CACTrue")
            {
                RACActivated = false;
                CACActivated = true;
                ImageIndex = 872;
            }
            else if (rac == "\\RACTrue" && cac != "\\CACTrue")
            {
                RACActivated = true;
                CACActivated = false;
                ImageIndex = 873;
            }
            else
            {
                RACActivated = false;
                CACActivated = false;
                ImageIndex = 277;
            }
        }

        public MQTableTrl(string trl, bool rac, bool cac, IConnection conn) : base(trl, conn)
        {
            // Same four-way choice as the string constructor but from booleans, so both paths give
            // the same flags and icon for the same combination.
            if (rac && cac)
            {
                RACActivated = true;
                CACActivated = true;
                ImageIndex = 874;
            }
            else if (!rac && cac)
            {

                RACActivated = false;
                CACActivated = true;
                ImageIndex = 872;
            }
            else if (rac && !cac)
            {
                RACActivated = true;
                CACActivated = false;
                ImageIndex = 873;
            }
            else
            {
                RACActivated = false;
                CACActivated = false;
                ImageIndex = 277;
            }
        }

        /// <summary>
        /// Builds the child nodes in display order: columns, data and properties first, then
        /// statistics only for a "DB2" connection (so "DB2ZOS" gets no statistics node), then
        /// indexes, dependencies, grants and script.
        /// </summary>
        protected internal override TrlCollection CreateTlrCollection()
        {
            TrlCollection trlCol = new TrlCollection(
                    CreateMQTableColumnsTrl(Location + "/COLUMNS", Connection, Description),
                    CreateMQTableDataTrl(Location + "/DATA", Connection, Description),
                    CreateMQTablePropertiesTrl(Location + "/PROPERTIES", Connection, Description));
            if (Connection.Type == "DB2")
                trlCol.Add((ITrl)TableTrl.TableStatisticsTrl(Location + "/STATISTICS", Connection, Description));
            trlCol.Add(CreateMQTableIndexesTrl(Location + "/INDEXES", Connection, Description));
            trlCol.Add(new MQTableDependencyTrl(Location + "/DEPENDENCY", Connection));
            trlCol.Add(CreateMQTableGrantsTrl(Location + "/GRANTS", Connection, Description));
            trlCol.Add(new DB2ScriptTrl(Location + "/SCRIPT", Connection));

            return trlCol;
        }
        /// <summary>
        /// Sets whether a menu action is enabled for the first selected node when it is a
        /// materialized query table, based on that table's DDL text.
        /// </summary>
        public static void ActionsIdle(BarItem item)
        {
            if (item == null) return;
            UIActionEntry entry = UIActionEntry.GetUIActionEntry(item);
            if (entry == null) return;
            ITrl[] trls = entry.UIInvocationPoint.GetDataTrls();
            if (trls == null || trls.Length == 0) return;
            ITrl trl = trls[0];
            // The item's Tag holds the location last checked, so the script query runs again only
            // when the selection moves to a different table; a non-table node leaves the item
            // untouched.
            if ((!(trl is MQTableTrl)) || trl.Location.Equals(item.Tag)) return;
            // The Tag is set before the query runs, so later idle calls for the same table skip
            // the check even if it returned no rows.
            item.Tag = trl.Location;
            MQTableTrl mqt = (MQTableTrl)trls[0];
            TrlParser parser = new TrlParser(mqt);
            MQTableScriptTrl ScriptTrl =
                new MQTableScriptTrl(mqt.Location + "/MQTABLESCRIPT", parser, mqt.Connection);
            FastTable mqTablescript = ScriptTrl.FastTable;
            // With no rows or no columns the Enabled state is left as it was; otherwise the first
            // cell of the first row is taken as the DDL text.
            if (mqTablescript.Rows.Count > 0 && mqTablescript.Columns.Count > 0)
            {
                string sql = ((object)mqTablescript.Rows[0][0]).ToString();
                // The action is disabled when DDLExplorer reports the table as maintained by the
                // user, and enabled otherwise.
                item.Enabled = !DDLExplorer.IsMQTableMaintainedByUser(sql);
            }
        }
        /// <summary>
        /// Columns child: reuses the shared table-column query and view, and passes object name
        /// then schema to match the order of the query's parameters.
        /// </summary>
        public static ITrl CreateMQTableColumnsTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl trl = new ShowListTrl(
                uri, conn, Dov.TableColumnPrettyControl.CreateControl, Dov.TableColumnPrettyControl.CreateColumnTrl);
            TrlParser parser = new TrlParser(uri);
            trl.Sql = CommonSql.DescribeTableColumns;
            trl.Name = GlobalString.Columns;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";
            trl.Parameters =
                new object[]
                {
                    parser.DatabaseObject, 
                    parser.Schema,
                };

            // Reuses the plain table handler for captions, since the result shape comes from the
            // same shared table-column query.
            trl.QueryDone += TableTrl.TableColumnsQueryDone;

            return trl;
        }

        /// <summary>
        /// Properties child; its Sql is whichever statement Init stored in sqlMQTableProperties,
        /// chosen per platform by the Sql object.
        /// </summary>
        public static ITrl CreateMQTablePropertiesTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl trl = new ShowListTrl(
                uri, conn, Dov.ObjectInfoViewControl.CreateControl, null);
            TrlParser parser = new TrlParser(uri);
            trl.Sql = sqlMQTableProperties;
            trl.Name = GlobalString.Properties;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";
            // Object name first, schema second, matching the two placeholders in both property
            // queries (TabName then TabSchema, and V.Name then V.Creator).
            trl.Parameters =
                new object[]
                {
                    parser.DatabaseObject,
                    parser.Schema,
                };

            trl.QueryDone += MQTablePropertiesQueryDone;

            return trl;
        }

        /// <summary>
        /// Indexes child, using the shared table-index query and view with the same
        /// name-then-schema parameters.
        /// </summary>
        public static ITrl CreateMQTableIndexesTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl trl = new ShowListTrl(
                uri, conn, TableIndexViewControl.CreateControl, TableIndexViewControl.CreateIndexTrl);
            TrlParser parser = new TrlParser(uri);
            trl.Sql = CommonSql.DescribeTableIndexes;
            trl.Name = GlobalString.Indexes;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";
            trl.Parameters =
                new object[]
                {
                    parser.DatabaseObject,
                    parser.Schema,
                };

            trl.QueryDone += MQTableIndexesQueryDone;

            return trl;
        }

        /// <summary>
        /// Grants child; the parameters feed the Parameters row of the "DB2" query or the TTName
        /// and TCreator placeholders of the "DB2ZOS" one.
        /// </summary>
        public static ITrl CreateMQTableGrantsTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl trl = new ShowListTrl(
                uri, conn, TableGrantsViewControl.CreateControl, TableGrantsViewControl.CreateChildTrl);
            TrlParser parser = new TrlParser(uri);
            trl.Sql = sqlMQTablePrivileges;
            trl.Name = GlobalString.Grants;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";
            trl.Parameters =
                new object[]
                {
                    parser.DatabaseObject, 
                    parser.Schema,
                };

            trl.QueryDone += MQTablePrivilegesQueryDone;

            return trl;
        }

        /// <summary>
        /// Script child built from sqlMQTableScript; it has no QueryDone handler, so the view
        /// receives the query result as returned.
        /// </summary>
        public static ITrl CreateMQTableScriptTrl(string uri, IConnection conn, string description)
        {
            ShowListTrl trl = new ShowListTrl(
                uri, conn, DB2.Dov.ObjectScriptViewControl.CreateControlSqlScript, null);
            TrlParser parser = new TrlParser(uri);
            trl.Sql = sqlMQTableScript;
            trl.Name = GlobalString.Script;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1010";
            trl.Parameters =
                new object[]
                {
                    parser.DatabaseObject,
                    parser.Schema,
                };
            return trl;
        }
        /// <summary>
        /// The data child comes straight from the shared table-data view, with its own help topic.
        /// </summary>
        public static ITrl CreateMQTableDataTrl(string uri, IConnection conn, string description)
        {
            return Quest.Toad.Dov.TableDataViewControl.CreateTrl(uri, conn, "Toad.chm", "1002");
        }

        #region OverRide Methods
        /// <summary>
        /// Returns the same topic whatever connection is passed.
        /// </summary>
        public static string GetHelpTopic(IConnection connection)
        {
            return "55";
        }
        #endregion
        #region Properties
        public string Type
        {
            // Assigning null restores the fallback, so a clone copying a null field still shows
            // the default caption.
            get { return (this.type == null) ? GlobalString.MQTable : this.type; }
            set { this.type = value; }
        }

        public bool RACActivated
        {
            get;
            set;
        }

        public bool CACActivated
        {
            get;
            set;
        }
        #endregion
        #region QueryDone Methods
        /// <summary>
        /// Relabels the properties result for the connection type; for "DB2" the coded values are
        /// already turned into text by CASE expressions in the SQL, so only captions are set.
        /// </summary>
        public static void MQTablePropertiesQueryDone(object sender, EventArgs e)
        {
            FastTable ft = TrlUtil.GetDataTable(sender);

            // The handler does nothing when the sender yields no table.
            if (ft == null) return;

            if ((sender as ITrl).Connection.Type == "DB2")
            {
                TrlUtil.SetColumnCaption(ft, "TABNAME", DB2Captions.Name);
                TrlUtil.SetColumnCaption(ft, "TABSCHEMA", DB2Captions.Schema);
                TrlUtil.SetColumnCaption(ft, "DEFINER", DB2Captions.Definer);
                TrlUtil.SetColumnCaption(ft, "TBSPACE", DB2Captions.Tablespace);
                TrlUtil.SetColumnCaption(ft, "TYPE", DB2Captions.Type);
                TrlUtil.SetColumnCaption(ft, "STATUS", DB2Captions.Status);
                TrlUtil.SetColumnCaption(ft, "CREATE_TIME", DB2Captions.Created);
                TrlUtil.SetColumnCaption(ft, "STATS_TIME", DB2Captions.StatisticsTime);
                TrlUtil.SetColumnCaption(ft, "REFRESH", DB2Captions.Refresh);
                TrlUtil.SetColumnCaption(ft, "CONST_CHECKED", DB2Captions.ConstraintsChecked);
                TrlUtil.SetColumnCaption(ft, "LOCKSIZE", DB2Captions.LockSize);
                TrlUtil.SetColumnCaption(ft, "DATACAPTURE", DB2Captions.DataCapture);
                TrlUtil.SetColumnCaption(ft, "VOLATILE", DB2Captions.Volatile);
                TrlUtil.SetColumnCaption(ft, "APPEND_MODE", DB2Captions.AppendMode);
                TrlUtil.SetColumnCaption(ft, "COMPRESSION", DB2Captions.Compression);
                TrlUtil.SetColumnCaption(ft, "DROPRULE", DB2Captions.DropRule);
                TrlUtil.SetColumnCaption(ft, "LOG_ATTRIBUTE", DB2Captions.LogAttribute);
                TrlUtil.SetColumnCaption(ft, "PCTFREE", DB2Captions.PctFree);
                TrlUtil.SetColumnCaption(ft, "REMARKS", DB2Captions.Remarks);
            }
            else if ((sender as ITrl).Connection.Type == "DB2ZOS")
            {
                TrlUtil.SetColumnCaption(ft, "NAME", DB2Captions.Name);
                TrlUtil.SetColumnCaption(ft, "CREATOR", DB2Captions.Owner);
                TrlUtil.SetColumnCaption(ft, "TSNAME", DB2Captions.Tablespace);
                TrlUtil.SetColumnCaption(ft, "DBNAME", DB2Captions.Database);
                TrlUtil.SetColumnCaption(ft, "CREATEDBY", DB2Captions.CreatedBy);
                TrlUtil.SetColumnCaption(ft, "CHECK", DB2Captions.CheckOption);
                TrlUtil.SetColumnCaption(ft, "PATHSCHEMAS", DB2Captions.PathSchemas);
                TrlUtil.SetColumnCaption(ft, "TYPE", DB2Captions.Type);
                TrlUtil.SetColumnCaption(ft, "REFRESH", DB2Captions.Refresh);
                TrlUtil.SetColumnCaption(ft, "ENABLE", DB2Captions.QueryOptimization);
                TrlUtil.SetColumnCaption(ft, "MAINTENANCE", DB2Captions.MaintenanceMode);
                TrlUtil.SetColumnCaption(ft, "REFRESH_TIME", DB2Captions.RefreshTime);
                TrlUtil.SetColumnCaption(ft, "ISOLATION", DB2Captions.Isolation);
                TrlUtil.SetColumnCaption(ft, "DATACAPTURE", DB2Captions.DataCapture);
                TrlUtil.SetColumnCaption(ft, "AUDITING", DB2Captions.Auditing);
                TrlUtil.SetColumnCaption(ft, "SIGNATURE", DB2Captions.Signature);
                TrlUtil.SetColumnCaption(ft, "CLUSTERTYPE", DB2Captions.DropRule);
                TrlUtil.SetColumnCaption(ft, "CREATEDTS", DB2Captions.Created);
                TrlUtil.SetColumnCaption(ft, "ALTEREDTS", DB2Captions.Altered);
                TrlUtil.SetColumnCaption(ft, "RELCREATED", DB2Captions.DB2RelaseWhenCreated);
                TrlUtil.SetColumnCaption(ft, "APP_ENCODING_CCSID",
                                         DB2Captions.ApplicationEncodingScheme);
                TrlUtil.SetColumnCaption(ft, "REMARKS", DB2Captions.Remarks);

                // Each table is pairs of stored code and display text; for example a MAINTENANCE
                // value "U" is shown as "Maintained by the user" and an ISOLATION value "T" as "RS
                // (Read stability)".
                TrlUtil.TranslateColumn(ft, "CHECK", new string[,]
				{ 
				            {"Y", "Yes with local semantic"}, 
				            {"C", "Yes with cascaded semantic"}, 
				            {"N", "No"} 
				});
                TrlUtil.TranslateColumn(ft, "TYPE", new string[,]
				{ 
                            {"M", "Materialized query table"},
                            {"F", "SQL function"},
                            {"V", "View"},
                });
                TrlUtil.TranslateColumn(ft, "REFRESH", new string[,]
				{ 
                            {"D", "Deffered refresh mode"}, 
                            {" ", "Not a materialized query table"}
                });
                TrlUtil.TranslateColumn(ft, "ENABLE", new string[,]
				{ 
                            {"Y", "Enabled"}, 
                            {"N", "Disabled"}
                });
                TrlUtil.TranslateColumn(ft, "MAINTENANCE", new string[,]
				{ 
                            {"S", "Maintained by the system"}, 
                            {"U", "Maintained by the user"}
                });
                TrlUtil.TranslateColumn(ft, "ISOLATION", new string[,]
				{ 
                            {"R", "RR (Repeatable read)"},
                            {"S", "CS (Cursor stability)"},
                            {"T", "RS (Read stability)"},
                            {"U", "UR (Uncommited read)"}
                });
                TrlUtil.TranslateColumn(ft, "AUDITING", new string[,]
				{ 
                            {"A", "Audit all"},
                            {"C", "Audit change"},
                            {"", "Audit none"}
                });
                TrlUtil.TranslateColumn(ft, "RELCREATED", new string[,]
				{ 
                            {"K", "Version 7"},
                            {"", "Prior to version 7"}
                    });
                TrlUtil.TranslateColumn(ft, "CLUSTERTYPE", new string[,]
				{ 
                            {"Y", "Restrict"},
                            {"", "None"}
                    });
            }

            // Runs after either branch, and also for a connection type matching neither, so the
            // shared column handling is always applied.
            TableTrl.DescribeTableColumns(ft);
        }

        /// <summary>
        /// Grants use the plain table privileges handler because both queries return the same
        /// grantee, grantor and privilege-flag columns.
        /// </summary>
        public static void MQTablePrivilegesQueryDone(object sender, EventArgs e)
        {
            TableTrl.TablePrivilegesQueryDone(sender, e);
        }

        public static void MQTableIndexesQueryDone(object sender, EventArgs e)
        {
            TableTrl.TableIndexesQueryDone(sender, e);
        }
        #endregion
        #region Static Api
        /// <summary>
        /// Builds the three shared Sql definitions, each with a "DB2" statement first and "DB2ZOS"
        /// statements added after; it must run before any factory method is called.
        /// </summary>
        public static void Init()
        {
            // Reads Syscat.Tables for one table; CASE expressions turn codes into text, for
            // example STATUS "X" becomes "Inoperative"; only VOLATILE (else "No") and COMPRESSION
            // (else "N/A") have a default, so other unlisted codes come back as null.
            sqlMQTableProperties = new Sql(typeof(MQTableTrl),
                "MQTableProperties", "MQTable Properties", @"
select TabName, 
       TabSchema, 
       Definer, 
       TBSpace,  
       Create_Time, 
       Stats_Time, 
       Type, 
    (case (STATUS) 
      when 'N' then 'Normal' 
      when 'C' then 'Check pending'
      when 'X' then 'Inoperative' 
     end) as STATUS,
    (case (REFRESH) 
      when 'D' then 'Deferred' 
      when 'I' then 'Immediate'
      when 'O' then 'Once' 
     end) as REFRESH,
    (case (CONST_CHECKED) 
      when 'Y' then 'Checked by system' 
      when 'U' then 'Checked by user'
      when 'N' then 'Not checked (pending)' 
      when 'W' then 'Pending'
      when 'F' then 'Cannot be refreshed incrementally' 
     end) as CONST_CHECKED,
    (case (LOCKSIZE) 
      when 'R' then 'Row' 
      when 'T' then 'Table'
     end) as LOCKSIZE,
    (case (DATACAPTURE) 
      when 'N' then 'None' 
      when 'Y' then 'Changes'
      when 'L' then 'Include Longvar Columns' 
     end) as DATACAPTURE,
    (case(VOLATILE)
      when 'C' then 'Yes'
      else 'No'
     end) as VOLATILE,
    (case(APPEND_MODE)
      when 'Y' then 'Yes'
      when 'N' then 'No'
     end) as APPEND_MODE,
    (case(COMPRESSION)
      when 'B' then 'Both'
      when 'R' then 'Row'
      when 'V' then 'Yes'
      when 'N' then 'No'
      else 'N/A'
     end) as COMPRESSION,
    (case(DROPRULE)
      when 'N' then 'None'
      when 'R' then 'Restrict'
     end) as DROPRULE,
    (case(LOG_ATTRIBUTE)
      when '0' then 'Default logging'
      when '1' then 'Not logged initially'
     end) as LOG_ATTRIBUTE,
    PCTFREE,
    Remarks 
  from Syscat.Tables  
 where TabName = ? and TabSchema = ? for fetch only with UR",
                "DB2", "8.1");

            // Reads SysIbm.SysViews joined to SysIbm.SysTables; the left outer join keeps the view
            // row when no table row matches, leaving the table columns null, and the SeqNo filter
            // keeps only rows with sequence 0 or 1.
            sqlMQTableProperties.Add(@"
select sysibm.rtrim(V.Name) as name, 
       sysibm.rtrim(V.Creator) as creator, 
       sysibm.rtrim(T.TSName) as tsname,
       sysibm.rtrim(T.DBName) as dbname,
       sysibm.rtrim(T.CreatedBy) as createdby,
       Check, 
       sysibm.rtrim(PathSchemas) as pathschemas, 
       V.Type,
       Refresh,
       Enable,
       Maintenance,
       Refresh_Time,
       Isolation,
       T.DataCapture,
       T.Auditing,
       Signature,
       T.ClusterType,
       T.CreatedTS,
       T.AlteredTS,
       V.RelCreated, 
       V.App_Encoding_CCSID,
       sysibm.rtrim(T.Remarks) as remarks
  from SysIbm.SysViews V
  left outer join SysIbm.SysTables T on V.Name = T.Name and V.Creator = T.Creator
 where V.Name = ? and V.Creator = ?	and SeqNo IN (0, 1)
   for fetch only with UR",
                "DB2ZOS", "8.1");

            // The Parameters row casts both placeholders to varchar(128) so the row-value IN test
            // can compare them with TabName and TabSchema; rows from ColAuth are joined by UNION
            // with every flag forced to "N", so a grantee holding only column privileges still
            // appears, and UNION drops exact duplicate rows.
            sqlMQTablePrivileges = new Sql(typeof(MQTableTrl),
                "ShowMQTableAuth", "Show MQ Table Auth", @"With Parameters (Name, Schema) as (values(cast(? as varchar(128)), cast(? as varchar(128)))) Select Grantee, GranteeType as Type, Grantor, SelectAuth as Select, InsertAuth as Insert, UpdateAuth as Update, DeleteAuth as Delete, ALTERAUTH as Alter, ControlAuth as Control, RefAuth as Reference, IndexAuth as Index From syscat.TabAuth where (TabName, TabSchema) in (Select * from Parameters) Union Select Grantee, GranteeType as Type, Grantor, 'N' as Select, 'N' as Insert, 'N' as Update, 'N' as Delete, 'N' as Alter, 'N' as Control, 'N' as Reference, 'N' as Index From syscat.ColAuth where (TabName, TabSchema) in (Select * from Parameters) ORDER BY Grantee, Type, Grantor For fetch only with UR",
                "DB2", "8.1");

            // When UpdateCols or RefCols is "*", the Update or Reference column shows a blank
            // instead of the stored privilege flag.
            sqlMQTablePrivileges.Add(@"select SYSIBM.RTRIM(Grantee) as Grantee, GranteeType as Type, SYSIBM.RTRIM(Grantor) as Grantor,
                 SelectAuth as Select, InsertAuth as Insert, 
                   Case UpdateCols 
                     When '*' Then ' ' 
                     Else UpdateAuth 
                   End as Update,
                 DeleteAuth as Delete, AlterAuth as Alter,
                 Case RefCols 
                   When '*' Then ' '
                   Else ReferencesAuth 
                 End as Reference, 
                 IndexAuth as Index, TriggerAuth as Trigger, 
                 sysibm.rtrim(CollID) as collid
          from SysIbm.SysTabAuth 
          where TTName = ? and TCreator = ? 
          order by Grantee, Grantor
          for fetch only with UR",
                                     "DB2ZOS", "8.1");

            // The "DB2" script is the stored view text from Syscat.Views, looked up by view name
            // then schema.
            sqlMQTableScript = new Sql(typeof(MQTableTrl),
                "ShowMQTableScript", "Materialized Query Table DDL Script", @"select Text 
          from Syscat.Views 
          where ViewName = ? and ViewSchema = ? 
          for fetch only with UR",
                "DB2", "8.1");

            // Two "DB2ZOS" script statements are registered, one under "8.1" reading Text and one
            // under "10" reading the statement column, both returned as a column named text.
            sqlMQTableScript.Add(@"select sysibm.rtrim(Text) as text
          from SysIbm.SysViews 
          where Name = ? and Creator = ? 
          for fetch only with UR", "DB2ZOS", "8.1");
            sqlMQTableScript.Add(@"select statement text
          from SysIbm.SysViews 
          where Name = ? and Creator = ? 
          for fetch only with UR", "DB2ZOS", "10");
        }
        #endregion
        #region ITrlSource implementation

        /// <summary>
        /// Computed from the location on every read, formatted as the type caption followed by
        /// schema and object name joined with a dot.
        /// </summary>
        public override string Description
        {
            get
            {
                TrlParser pt =
                    new TrlParser(Location);

                return string.Format(GlobalString.MQTable + " {0}.{1}", pt.Schema, pt.DatabaseObject);
            }
            set
            {
                // do nothing
            }
        }
        #endregion
        #region ITrlDrop Members

        /// <summary>
        /// Schema and object name are trimmed of padding, each passed through
        /// DB2TrlParser.DoubleQuote, joined with a dot, and the configured statement terminator is
        /// appended.
        /// </summary>
        public string GetDropSql(object optons)
        {
            TrlParser parser =
                new TrlParser(Location);

            return "DROP TABLE " + DB2TrlParser.DoubleQuote(parser.Schema.Trim()) + "." + DB2TrlParser.DoubleQuote(parser.DatabaseObject.Trim()) + DB2Settings.Instance.StatementTerminator;
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// Lets the connection's scheme build a fresh node for the same location, then copies the
        /// raw type field and both access control flags onto it.
        /// </summary>
        public object Clone()
        {
            MQTableTrl trl = (MQTableTrl)Connection.Scheme.ImplementTrl(Location, Connection);
            trl.Type = this.type;
            trl.RACActivated = this.RACActivated;
            trl.CACActivated = this.CACActivated;
            return trl;
        }
        #endregion

        #region ITrlColumnList implementation

        /// <summary>
        /// Builds a temporary columns child, as the tree does, and returns its child nodes, which
        /// runs the column query each call.
        /// </summary>
        public TrlCollection GetColumnTrls()
        {
            ITrlList trl = CreateMQTableColumnsTrl(Location + "/COLUMNS", Connection, Description) as ITrlList;
            return trl.GetTrls();
        }
        #endregion

        #region ITrlDependencies implementation

        /// <summary>
        /// Each call creates a new dependency node at the same sub-location the tree uses and asks
        /// it for the objects this table uses.
        /// </summary>
        public TrlCollection GetDependUses()
        {
            return new MQTableDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUses();
        }

        /// <summary>
        /// Same as GetDependUses, but returns the objects that use this table.
        /// </summary>
        public TrlCollection GetDependUsedBy()
        {
            return new MQTableDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUsedBy();
        }
        #endregion
        #region ITrlDropOption Members

        /// <summary>
        /// No drop options are offered, so this is always null.
        /// </summary>
        public object DropOptions
        {
            get { return null; }
        }
        #endregion
        #region ITrlDropOption Members


        /// <summary>
        /// Forwards to DropOptions, so it is also always null.
        /// </summary>
        public object GenerateSqlDropOptions
        {
            get { return this.DropOptions; }
        }

        #endregion
    }
}
