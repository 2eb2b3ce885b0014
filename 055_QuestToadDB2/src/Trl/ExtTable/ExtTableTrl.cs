/*
 * Represents one DB2 external table as a node whose children show its columns, data, properties
 * and a script. It builds its drop statement and description from the schema and object name
 * parsed out of its location. The columns, properties and grants factories each bind the object
 * name and then the schema as query parameters, and they attach a handler that finishes the result
 * when the query completes. The properties and grants factories read statements that the static
 * Init must have created first. Type and Clone carry an optional type label that falls back to a
 * localized default.
 */
using System;
using System.Text;
using DevExpress.XtraBars;
using Quest.Toad.Trl;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl.Table;

namespace Quest.Toad.DB2.Trl.ExtTable
{
    public sealed class ExtTableTrl : DB2ObjectTrl, ITrlDrop, ITrlSource, ITrlColumnList, ITrlDependencies,
        ICloneable, ITrlDropOption
    {
        /// <summary>
        /// Optional type label; null makes the Type getter fall back to GlobalString.ExtTable.
        /// </summary>
        string _type;

        public ExtTableTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            // Same image index that the list node returns for itself.
            ImageIndex = 523;
        }

        public ExtTableTrl(string trl, string comment, IConnection conn)
            : this(trl, conn)
        {
            // Keeps the supplied comment in CachedComment after the two-argument constructor has
            // run.
            this.CachedComment = comment;
        }

        protected internal override TrlCollection CreateTlrCollection()
        {
            // Each child's location is this node's location plus a fixed segment, for example
            // L/COLUMNS, L/DATA and L/PROPERTIES, and each child receives this node's Description.
            // The script node is added after the other three.
            TrlCollection trls = new TrlCollection(
                 CreateExtTableColumnsTrl(Location + "/COLUMNS", Connection, Description),
                 CreateExtTableDataTrl(Location + "/DATA", Connection, Description),
                 CreateExtTablePropertiesTrl(Location + "/PROPERTIES", Connection, Description)
             );
            trls.Add(new DB2ScriptTrl(Location + "/SCRIPT", Connection));
            return trls;
        }

        /// <summary>
        /// Null until Init runs; CreateExtTablePropertiesTrl and CreateExtTableGrantsTrl hand these
        /// to new nodes as they stand.
        /// </summary>
        static Sql sqlExtTableProperties;
        static Sql sqlExtTablePrivileges;

        public static new void Init()
        {
            // Both statements are registered for DB2 11.5 only; as a new static method, this hides
            // the base Init without calling it.
            sqlExtTableProperties = new Sql(typeof(ExtTableTrl), "ExtTableProperties", "External Table Properties", EXT_TABLE_PROPERTIES_QUERY, "DB2", "11.5");
            sqlExtTablePrivileges = new Sql(typeof(ExtTableTrl), "ShowExtTableAuth", "Show External Table Auth", EXT_TABLE_PRIVILEGES_QUERY, "DB2", "11.5");

        }

        public static void ActionsIdle(BarItem item)
        {
        }

        public static ITrl CreateExtTableColumnsTrl(string uri, IConnection conn, string description)
        {
            Quest.Toad.Trl.ShowListTrl trl =
                new ShowListTrl(uri, conn, Quest.Toad.DB2.Dov.TableColumnPrettyControl.CreateControl,
                        Quest.Toad.DB2.Dov.TableColumnPrettyControl.CreateColumnTrl);

            TrlParser parser = new TrlParser(uri);
            trl.Sql = CommonSql.DescribeTableColumns;
            trl.Name = GlobalString.Columns;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";
            // Object name first, then schema: the same order the other two factories use.
            trl.Parameters = new object[] { parser.DatabaseObject, parser.Schema };
            trl.QueryDone += new EventHandler(TableTrl.TableColumnsQueryDone);
            return trl;
        }

        public static ITrl CreateExtTablePropertiesTrl(string uri, IConnection conn, string description)
        {
            Quest.Toad.Trl.ShowListTrl trl =
                new ShowListTrl(uri, conn, Quest.Toad.DB2.Dov.ObjectInfoViewControl.CreateControl,
                    null);

            TrlParser parser = new TrlParser(uri);
            trl.Sql = sqlExtTableProperties;
            trl.Name = GlobalString.Properties;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";
            // Bound as tabname and then tabschema, matching the order of the markers in
            // EXT_TABLE_PROPERTIES_QUERY.
            trl.Parameters = new object[] { parser.DatabaseObject, parser.Schema };
            trl.QueryDone += new EventHandler(ExtTablePropertiesQueryDone);
            return trl;
        }

        public static ITrl CreateExtTableGrantsTrl(string uri, IConnection conn, string description)
        {
            Quest.Toad.Trl.ShowListTrl trl =
                new ShowListTrl(uri, conn, Quest.Toad.DB2.Dov.TableGrantsViewControl.CreateControl,
                    Quest.Toad.DB2.Dov.TableGrantsViewControl.CreateChildTrl);

            TrlParser parser = new TrlParser(uri);
            trl.Sql = sqlExtTablePrivileges;
            trl.Name = GlobalString.Grants;
            trl.Description = description;
            trl.HelpFile = "Toad.chm";
            trl.HelpTopic = "1003";
            // The first value fills Name and the second fills Schema in the query's Parameters
            // common table expression, so the order here must stay object, then schema.
            trl.Parameters = new object[] { parser.DatabaseObject, parser.Schema };
            trl.QueryDone += new EventHandler(ExtTablePrivilegesQueryDone);
            return trl;
        }

        public static ITrl CreateExtTableDataTrl(string uri, IConnection conn, string description)
        {
            // Builds the data node through the shared table data view factory, with a fixed help
            // file and topic.
            return Quest.Toad.Dov.TableDataViewControl.CreateTrl(uri, conn, "Toad.chm", "1002");
        }

        /// <summary>
        /// Inner-joins SYSCAT.TABLES with SYSIBM.SYSEXTTAB and SYSIBM.SYSEXTTABFILEOBJ on the table
        /// id, so a table missing from either of the last two gives no row at all. The CASE
        /// expressions turn one-letter codes into words. An unlisted code becomes NULL, except
        /// VOLATILE, which falls to 'No', and COMPRESSION, which falls to 'N/A'.
        /// </summary>
        private const string EXT_TABLE_PROPERTIES_QUERY = @"
select TabName, 
       TabSchema, 
       Definer, 
       Create_Time, 
       Type, 
    (case (STATUS) 
      when 'N' then 'Normal' 
      when 'C' then 'Check pending'
      when 'X' then 'Inoperative' 
     end) as STATUS,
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
    DATAFILE, FIELDDELIM, RECDELIM, DECIMALDELIM, DATEDELIM, TIMEDELIM, 
    DATESTYLE, TIMESTYLE, BOOLSTYLE, NULLVALUE, QUOTEDVALUE, REQUIREQUOTES, RECORDLENGTH, 
    MAXERRORS, MAXROWS, Y2BASE, FORMAT, ENCODING, 
    REMOTESOURCE, SOCKETBUFSIZE 
 from syscat.tables t, sysibm.sysexttab e, sysibm.sysexttabfileobj o
 where t.tabname = ? and t.tabschema = ? 
 and t.tableid = e.etid and t.tableid = o.etid
 for fetch only with UR";

        /// <summary>
        /// The Parameters common table expression casts the two markers to VARCHAR(128), and the IN
        /// tests compare them as a pair against (TabName, TabSchema). Column-level grants from
        /// ColAuth appear with every privilege column set to 'N', and UNION drops rows that are
        /// identical in both halves.
        /// </summary>
        private const string EXT_TABLE_PRIVILEGES_QUERY = @"
With Parameters (Name, Schema) as (values(cast(? as varchar(128)), cast(? as varchar(128)))) 
Select Grantee, GranteeType as Type, Grantor, SelectAuth as Select, InsertAuth as Insert, 
UpdateAuth as Update, DeleteAuth as Delete, ALTERAUTH as Alter, 
ControlAuth as Control, RefAuth as Reference, IndexAuth as Index 
From syscat.TabAuth where (TabName, TabSchema) in (Select * from Parameters) 
Union 
Select Grantee, GranteeType as Type, Grantor, 'N' as Select, 'N' as Insert, 
'N' as Update, 'N' as Delete, 'N' as Alter, 
'N' as Control, 'N' as Reference, 'N' as Index 
From syscat.ColAuth where (TabName, TabSchema) in (Select * from Parameters) 
ORDER BY Grantee, Type, Grantor 
For fetch only with UR";

        public string Type
        {
            get
            {
                if (_type != null)
                    return _type;

                return GlobalString.ExtTable;
            }
            set 
            { 
                _type = value;    
            }
        }

        public static void ExtTablePropertiesQueryDone(object sender, System.EventArgs e)
        {
            // Returns early when no table can be taken from the sender. Captions are set only for
            // DB2 connections, while TableTrl.DescribeTableColumns runs on the table for any
            // connection type.
            Quest.FastData.FastTable dt = TrlUtil.GetDataTable(sender);
            if (dt == null)
                return;

            if ((sender as ITrl).Connection.Type == "DB2")
            {
                // Each call targets a column alias from EXT_TABLE_PROPERTIES_QUERY by its
                // upper-case name, so renaming a column there means updating the matching line
                // here.
                TrlUtil.SetColumnCaption(dt, "TABNAME", DB.DB2Captions.Name);
                TrlUtil.SetColumnCaption(dt, "TABSCHEMA", DB.DB2Captions.Schema);
                TrlUtil.SetColumnCaption(dt, "DEFINER", DB.DB2Captions.Definer);
                TrlUtil.SetColumnCaption(dt, "TYPE", DB.DB2Captions.Type);
                TrlUtil.SetColumnCaption(dt, "STATUS", DB.DB2Captions.Status);

                TrlUtil.SetColumnCaption(dt, "CREATE_TIME", DB.DB2Captions.Created);
                TrlUtil.SetColumnCaption(dt, "LOCKSIZE", DB.DB2Captions.LockSize);
                TrlUtil.SetColumnCaption(dt, "DATACAPTURE", DB.DB2Captions.DataCapture);
                TrlUtil.SetColumnCaption(dt, "VOLATILE", DB.DB2Captions.Volatile);
                TrlUtil.SetColumnCaption(dt, "APPEND_MODE", DB.DB2Captions.AppendMode);
                TrlUtil.SetColumnCaption(dt, "COMPRESSION", DB.DB2Captions.Compression);
                TrlUtil.SetColumnCaption(dt, "DROPRULE", DB.DB2Captions.DropRule);
                TrlUtil.SetColumnCaption(dt, "LOG_ATTRIBUTE", DB.DB2Captions.LogAttribute);
                TrlUtil.SetColumnCaption(dt, "PCTFREE", DB.DB2Captions.PctFree);

                TrlUtil.SetColumnCaption(dt, "DATAFILE", DB.DB2Captions.FileName);
                TrlUtil.SetColumnCaption(dt, "FIELDDELIM", DB.DB2Captions.FieldDelimiter);
                TrlUtil.SetColumnCaption(dt, "RECDELIM", DB.DB2Captions.RecordDelimiter);
                TrlUtil.SetColumnCaption(dt, "DECIMALDELIM", DB.DB2Captions.DecimalDelimiter);
                TrlUtil.SetColumnCaption(dt, "DATEDELIM", DB.DB2Captions.DateDelimiter);
                TrlUtil.SetColumnCaption(dt, "TIMEDELIM", DB.DB2Captions.TimeDelimiter);
                TrlUtil.SetColumnCaption(dt, "DATESTYLE", DB.DB2Captions.DateStyle);
                TrlUtil.SetColumnCaption(dt, "TIMESTYLE", DB.DB2Captions.TimeStyle);
                TrlUtil.SetColumnCaption(dt, "BOOLSTYLE", DB.DB2Captions.BooleanStyle);
                TrlUtil.SetColumnCaption(dt, "NULLVALUE", DB.DB2Captions.NullValue);
                TrlUtil.SetColumnCaption(dt, "QUOTEDVALUE", DB.DB2Captions.QuotedValue);
                TrlUtil.SetColumnCaption(dt, "REQUIREQUOTES", DB.DB2Captions.RequiredQuotes);
                TrlUtil.SetColumnCaption(dt, "RECORDLENGTH", DB.DB2Captions.RecordLength);
                TrlUtil.SetColumnCaption(dt, "MAXERRORS", DB.DB2Captions.MaxErrors);
                TrlUtil.SetColumnCaption(dt, "MAXROWS", DB.DB2Captions.MaxRows);
                TrlUtil.SetColumnCaption(dt, "Y2BASE", DB.DB2Captions.Y2Base);
                TrlUtil.SetColumnCaption(dt, "FORMAT", DB.DB2Captions.Format);
                TrlUtil.SetColumnCaption(dt, "ENCODING", DB.DB2Captions.Encoding);
                TrlUtil.SetColumnCaption(dt, "REMOTESOURCE", DB.DB2Captions.RemoteSource);
                TrlUtil.SetColumnCaption(dt, "SOCKETBUFSIZE", DB.DB2Captions.SocketBufferSize);                
            }
            TableTrl.DescribeTableColumns(dt);
        }

        public static void ExtTablePrivilegesQueryDone(object sender, System.EventArgs e)
        {
            TableTrl.TablePrivilegesQueryDone(sender, e);
        }

        public static void ExtTableIndexesQueryDone(object sender, System.EventArgs e)
        {
            TableTrl.TableIndexesQueryDone(sender, e);
        }

        public override string Description
        {
            get
            {
                // Built from the location on every read, so it always shows schema and object. For
                // example, schema S1 and object T1 give the external-table text followed by "
                // S1.T1". The setter discards any value.
                TrlParser parser = new TrlParser(this.Location);
                return string.Format(GlobalString.ExtTable + " {0}.{1}", parser.Schema, parser.DatabaseObject);
            }
            set
            {
            }
        }

        public string GetDropSql(Object optons)
        {
            TrlParser parser = new TrlParser(this.Location);
            // Both parts are trimmed and passed through DB2TrlParser.DoubleQuote before being
            // joined with a dot, and the statement terminator from the current DB2 settings ends
            // the text. For example, schema "S1 " and object "T1" trim to S1 and T1 before
            // quoting.
            return "DROP TABLE " + DB2TrlParser.DoubleQuote(parser.Schema.Trim()) + "." +
                        DB2TrlParser.DoubleQuote(parser.DatabaseObject.Trim()) +
                        DB2Settings.Instance.StatementTerminator;
        }

        public object Clone()
        {
            // A new node is obtained from the connection's scheme for the same location rather
            // than copied field by field. Only the raw type label is carried over, so a null label
            // stays null and still falls back to the default.
            ExtTableTrl trl = ((ExtTableTrl)Connection.Scheme.ImplementTrl(Location, Connection));
            trl.Type = _type;

            return trl;
        }

        public TrlCollection GetColumnTrls()
        {
            // Creates a new columns node on each call and returns the child nodes it lists.
            ITrlList columnsTrl = CreateExtTableColumnsTrl(Location + "/COLUMNS", Connection, Description) as ITrlList;
            return columnsTrl.GetTrls();
        }

        public TrlCollection GetDependUses()
        {
            // Returns null rather than an empty collection for both dependency directions.
            return null;

        }

        public TrlCollection GetDependUsedBy()
        {
            return null;
        }

        #region ITrlDropOption Members

        public object DropOptions
        {
            get
            {
                // No drop options exist, so GenerateSqlDropOptions also yields null.
                return null;
            }
        }

        public object GenerateSqlDropOptions
        {
            get
            {
                return DropOptions;
            }
        }

        #endregion
    }
}
