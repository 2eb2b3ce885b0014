/*
 * Represents one created global temporary table, with its schema and name parsed from its
 * location. It supplies child nodes that differ by server type: DB2 adds indexes and triggers
 * compared with DB2ZOS, and other types get none. The Properties child runs the static query set
 * that Init must build first: 9.7 on DB2, and 8.1 or 9.1 on DB2ZOS, where 9.1 adds Append and
 * Owner. The node also builds DROP and RENAME statements, reads the table comment once and caches
 * it (DB2 only), and hands relation and dependency lookups to shared helpers.
 */
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.Gui.ComponentTypeInfoDialogs;
using Quest.Toad.DB2.Run;
using Quest.Toad.DB2.Trl.DropObjects;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using System;
using System.Data;

namespace Quest.Toad.DB2.Trl.CGTTable
{
    public class CGTTableTrl : DB2ObjectTrl, ITrlDrop, ITrlRename, ITrlDropOption, ITrlRelation, ITrlColumnList, ITrlComment, ITrlSource, ITrlDependencies, ICloneable
    {
        /// <summary>
        /// Null until Init runs; TablePropertiesTrl passes it to every properties node it creates.
        /// </summary>
        static Sql sqlCGTTProperties;

        /// <summary>
        /// Set only through the Type property. Clone copies it, but GetRenamedTrl does not.
        /// </summary>
        private string type;

        public CGTTableTrl(string trl, string comment, IConnection conn)
            : this(trl, conn)
        {
            // Seeds the cached comment so that the Comment getter can return it without querying
            // the catalog.
            CachedComment = comment;
        }

        public CGTTableTrl(string trl, IConnection conn)
                                : base(trl, conn)
        {
            ImageIndex = 887;

            // Tables in a schema listed in SchemaTrl.SystemSchemas are flagged as system objects.
            if (SchemaTrl.SystemSchemas.Contains(Parser.Schema))
                this.SystemObject = true;
        }

        protected internal override TrlCollection CreateTlrCollection()
        {
            if (Connection.Type == "DB2")
            {
                // The DB2 children are columns, properties, indexes, triggers, aliases, views,
                // dependency, grants and script history. Each location is this table's location
                // plus a fixed suffix.
                return new TrlCollection(
                            TableTrl.TableColumnsTrl(Location + "/COLUMNS", Connection, Description),
                            TablePropertiesTrl(Location + "/PROPERTIES", Connection, Description),
                            TableTrl.TableIndexesTrl(Location + "/INDEXES", Connection, Description),
                            TableTrl.TableTriggersTrl(Location + "/TRIGGERS", Connection, Description),
                            TableTrl.TableAliasesTrl(Location + "/ALIASES", Connection, Description),
                            TableTrl.TableViewsTrl(Location + "/VIEWS", Connection, Description),
                            new TableDependencyTrl(Location + "/DEPENDENCY", Connection),
                            TableTrl.TablePrivilegesTrl(Location + "/GRANTS", Connection, Description),
                            DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)
                );
            }
            if (Connection.Type == "DB2ZOS")
            {
                return new TrlCollection(
                            TableTrl.TableColumnsTrl(Location + "/COLUMNS", Connection, Description),
                            TablePropertiesTrl(Location + "/PROPERTIES", Connection, Description),
                            TableTrl.TableAliasesTrl(Location + "/ALIASES", Connection, Description),
                            TableTrl.TableViewsTrl(Location + "/VIEWS", Connection, Description),
                            new TableDependencyTrl(Location + "/DEPENDENCY", Connection),
                            TableTrl.TablePrivilegesTrl(Location + "/GRANTS", Connection, Description),
                            DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)
                );
            }
            // Connection types other than DB2 and DB2ZOS get no child collection.
            return null;
        }

        static ITrl TablePropertiesTrl(string uri, IConnection conn, string description)
        {
            return TableTrl.CreateShowTrl(uri, conn, description, GlobalString.Properties,
                sqlCGTTProperties, ObjectInfoViewControl.CreateControl, null,
                TableTrl.TablePropertiesQueryDone);
        }

        public string Type
        {
            get { return type; }
            set { type = value; }
        }

        public static void Init()
        {
            sqlCGTTProperties = new Sql(typeof (CGTTableTrl),
                "ShowCGTTableProperties", "Show CGT *Table Properties",
                @"select TabName, TabSchema, Definer, 
                 TBSpace, 
                 AvgRowSize,
                 0 as MaxRowSize,
                 Type, 
                 Status,
                 Access_Mode,
                 ColCount,
                 Create_Time, 
                 Remarks 
            from syscat.Tables  
           where TabName = ? and TabSchema = ? for fetch only with UR",
                "DB2", "9.7");
            sqlCGTTProperties.Add(@"select 
                  Name, SYSIBM.RTRIM(Creator) as Creator, SYSIBM.RTRIM(CreatedBy) as CreatedBy, 
                  SYSIBM.RTRIM(DBName) as DBName, 
                  SYSIBM.RTRIM(TSName) as TSName, 				          
                  Type,
                  Status, 
                  ColCount,
                  RecLength,
                  NPagesF,			          
                  Encoding_Scheme,
                  Version,
                  Label,
                  Security_Label,
                  sysibm.rtrim(control) as control,
                  CreatedTS, 
                  AlteredTS,
                  sysibm.rtrim(Remarks) as remarks
             from Sysibm.SysTables  
            where Name = ? and Creator = ? 
              for fetch only with UR",
                "DB2ZOS", "8.1");
            // Differs from the 8.1 variant by adding Append after NPagesF and a trimmed Owner
            // before CreatedTS.
            sqlCGTTProperties.Add(@"select 
                  Name, SYSIBM.RTRIM(Creator) as Creator, SYSIBM.RTRIM(CreatedBy) as CreatedBy, 
                  SYSIBM.RTRIM(DBName) as DBName, 
                  SYSIBM.RTRIM(TSName) as TSName, 				          
                  Type,
                  Status, 
                  ColCount,
                  RecLength,
                  NPagesF,			          
                  Append,
                  Encoding_Scheme,
                  Version,
                  Label,
                  Security_Label,
                  SYSIBM.RTRIM(Owner) as owner, 
                  CreatedTS, 
                  AlteredTS,
                  sysibm.rtrim(Remarks) as remarks
             from Sysibm.SysTables  
            where Name = ? and Creator = ? 
              for fetch only with UR",
                "DB2ZOS", "9.1");
        }

        protected override object EncapsulateData(object data)
        {
            return new AccessTableObjectCache(this, data);
        }

        public override string Description
        {
            get
            {
                TrlParser own = new TrlParser(Location);
                // With schema APP and table T1, the result is the translated temporary-table label
                // followed by " APP.T1". The setter below does nothing.
                return string.Format(GlobalString.TemporaryTable + " {0}.{1}", own.Schema, own.DatabaseObject);
            }
            set
            {
            }
        }

        #region ITrlDrop

        public string GetDropSql(object options)
        {
            TrlParser own = new TrlParser(Location);
            TableDropOption tableOptions = options as TableDropOption;
            // Schema and table name are each trimmed and quoted separately, then joined with "."
            // and followed by the configured terminator. The options are not used in the text.
            string saveText = "DROP TABLE " + DB2TrlParser.DoubleQuote(own.Schema.Trim()) + "." +
                              DB2TrlParser.DoubleQuote(own.DatabaseObject.Trim()) +
                              DB2Settings.Instance.StatementTerminator;
            return saveText;
        }

        #endregion

        #region ITrlRename

        public string GetRenameSQL(string newName)
        {
            TrlParser own = new TrlParser(Location);
            // The old name is quoted, but newName is inserted exactly as given, so it must already
            // be valid SQL identifier text.
            return "RENAME TABLE " +
                   DB2TrlParser.DoubleQuote(own.Schema.Trim()) + "." +
                   DB2TrlParser.DoubleQuote(own.DatabaseObject.Trim()) +
                   " TO " + newName +
                   DB2Settings.Instance.StatementTerminator;
        }


        public ITrl GetRenamedTrl(string newName)
        {
            TrlParser own = new TrlParser(this);
            // RealObjectName turns the user-entered name into the stored object name, and the
            // copied parser keeps every other part of this location.
            own.DatabaseObject = TrlUtil.RealObjectName(newName);

            return new CGTTableTrl(own.ToString(), Connection);
        }

        #endregion

        #region ITrlDropOption Members

        public object DropOptions
        {
            // DB2ZOS tables offer no drop options (null); every other connection type gets a fresh
            // TableDropOption on each read.
            get { return Connection.Type == "DB2ZOS" ? (object) null : new TableDropOption(); }
        }


        object ITrlDropOption.GenerateSqlDropOptions
        {
            get { return DropOptions; }
        }

        #endregion

        #region ITrlRelation Members

        public TrlRelation[] GetReferedTo()
        {
            return References.ReferencesTrl.GetReferedTo(this);
        }

        public TrlRelation[] GetReferedBy()
        {
            return References.ReferencesTrl.GetReferedBy(this);
        }

        #endregion

        #region ITrlColumnList Members

        public TrlCollection GetColumnTrls()
        {
            // Builds a temporary columns node at the same location as the COLUMNS child and
            // returns its rows as nodes.
            var trl = (ITrlList) TableTrl.TableColumnsTrl(Location + "/COLUMNS", Connection, Description);
            return trl.GetTrls();
        }

        #endregion



        public string Comment
        {
            get
            {
                if (Connection.Type == "DB2")
                {
                    // The query runs only until a comment is cached; a missing row or a NULL
                    // comment caches null, so later reads do not run the query again.
                    if (!HasCachedComment)
                    {
                        TrlParser parser = new TrlParser(this);
                        // Parameters go in name-then-schema order, matching how this class's other
                        // table queries are written.
                        using (IDataReader rdr = Connection.Query(TableTrl.SqlTableComment.String(Connection, false),
                            parser.DatabaseObject, parser.Schema))
                        {
                            if (rdr.Read() && !rdr.IsDBNull(0))
                                CachedComment = rdr.GetString(0);
                            else
                                CachedComment = null;
                        }
                    }
                    return CachedComment;
                }

                // Non-DB2 connections always get an empty string and never query the catalog.
                return string.Empty;
            }
        }

        public object Clone()
        {
            // The copy keeps the location, connection and Type, but not the cached comment or the
            // system-object flag set after construction.
            CGTTableTrl newTr = new CGTTableTrl(this.Location, this.Connection);
            newTr.Type = type;
            return newTr;
        }

        public TrlCollection GetDependUses()
        {
            // Each call builds a new dependency node at the same location as the DEPENDENCY child,
            // so results are not shared between calls.
            return new TableDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUses();
        }

        public TrlCollection GetDependUsedBy()
        {
            return new TableDependencyTrl(Location + "/DEPENDENCY", Connection).GetDependUsedBy();
        }

    }
}
