/*
 * Creates the tree node for a DB2 table and builds the list of child nodes shown beneath it. All
 * three constructors share the base setup from the TRL string and connection. One also caches a
 * comment, and another derives row and column access-control flags and an image index from two
 * marker strings. Each constructor marks the node as a system object when the parsed schema is in
 * SchemaTrl.SystemSchemas. CreateTlrCollection builds one child list for "DB2ZOS" connections and
 * another for other servers, adds children that depend on version or options, and then inserts an
 * overview node.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.Toad.Display;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Trl.References;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.Dov;
using Quest.Toad.DB2.Dov;
using Quest.Toad.DB2.DB;
using Quest.Toad.Map;
using Quest.Toad.DB2.Interface;

namespace Quest.Toad.DB2.Trl.Table
{
    public partial class TableTrl : DB2ObjectTrl, ITrlDrop, ITrlRename, ITrlDropOption, ITrlRelation, ITrlColumnList, ITrlComment, ITrlSource, ITrlDependencies, ICloneable, ITableRCAC
    {
        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="trl">TRL encoded reference</param>
        /// <param name="comment">Table comment</param>
        /// <param name="conn">Connection to database</param>
        public TableTrl(string trl, string comment, IConnection conn)
            : this(trl, conn)
        {
            // The comment is stored up front so the Comment property can return it without a
            // query. On a connection whose type is not "DB2", this cached value is the only
            // comment the property ever returns.
            CachedComment = comment;
        }

        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="trl">TRL encoded reference</param>
        /// <param name="conn">Connection to database</param>
        public TableTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            // Plain tables take the default image index. The access-control constructor picks the
            // same value when neither flag is set, so both paths show the same icon for an
            // unrestricted table.
            imageIndex = 111;
            systemObject = SchemaTrl.SystemSchemas.Contains(this.Parser.Schema);
        }
        /// <summary>
        /// Creates a TRL for a table object
        /// </summary>
        /// <param name="trl">TRL encoded reference</param>
        /// <param name="rac">Row access control flag</param>
        /// <param name="cac">Column access control flag</param>
        /// <param name="conn">Connection to database</param>
        public TableTrl(string trl, string rac, string cac, IConnection conn)
            : base(trl, conn)
        {
            // Only the exact strings "\RACTrue" and "\CACTrue" count as activated. Any other
            // value, including null or a different letter case, counts as off because string
            // equality is ordinal. The four branches cover every combination, and each sets both
            // flags and its own image index.
            if (rac == "\\RACTrue" && cac == "\\CACTrue")
            {
                RACActivated = true;
                CACActivated = true;
                imageIndex = 773;
            }
            else if (rac != "\\RACTrue" && cac == "\\CACTrue")
            {
                RACActivated = false;
                CACActivated = true;
                imageIndex = 771;
            }
            else if (rac == "\\RACTrue" && cac != "\\CACTrue")
            {
                RACActivated = true;
                CACActivated = false;
                imageIndex = 772;
            }
            else
            {
                RACActivated = false;
                CACActivated = false;
                imageIndex = 111;
            }
            systemObject = SchemaTrl.SystemSchemas.Contains(this.Parser.Schema);
        }
        
        /// <summary>
        /// Returns sub-TRLs that exists and should be displayed below the current TRL.
        /// </summary>
        /// <returns>TrlCollection with TRLs</returns>
        protected internal override TrlCollection CreateTlrCollection()
        {
            TrlCollection subTrls;

            // A "DB2ZOS" connection gets its own list: statistics history instead of statistics,
            // and the z/OS constraint node that repeats its parameters. It has no periods, locks
            // or partitioning key node.
            if(this.Connection.Type == "DB2ZOS")
            {
                subTrls = new TrlCollection(
                    TableColumnsTrl(Location + "/COLUMNS", Connection, Description),
                    TableDataTrl(Location + "/DATA", Connection, Description),
                    TablePropertiesTrl(Location + "/PROPERTIES", Connection, Description),
                    new TableStatsHistoryTrl(Location + "/STATSHISTORY", Connection),
                    TableIndexesTrl(Location + "/INDEXES", Connection, Description),
                    TableConstraintsTrlzOS(Location + "/CONSTRAINTS", Connection, Description),
                    TableTriggersTrl(Location + "/TRIGGERS", Connection, Description),
                    TableAliasesTrl(Location + "/ALIASES", Connection, Description),
                    TableViewsTrl(Location + "/VIEWS", Connection, Description),
                    new TableDependencyTrl(Location + "/DEPENDENCY", Connection),
                    TablePrivilegesTrl(Location + "/GRANTS", Connection, Description)
                    );

                // The space usage node appears only in beta builds or when the z/OS DBA option is
                // switched on.
                if (Global.IsBeta || MapValidation.CurrToadOptions.Db2ZOSDba)
                {
                    subTrls.Add(TableSpaceUsageZosTrl(Location + "/SPACEUSAGE", Connection, Description));
                }
                // Only the major version is compared, so 9.1 or 10 adds the limit key node but 8.1
                // does not.
                if (Connection.Version.Major > 8)
                {
                    subTrls.Add(CreateTableLimitKeyTrl(Location + "/LIMITKEY", Connection, Description));
                }

                subTrls.Add(DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection));

                // The overview is inserted after every conditional child, at index 2 so it follows
                // columns and data. It receives the collection holding all the other children.
                subTrls.Insert(2, new TableOverviewTrl(Location + "/OVERVIEW", Connection, subTrls));

                return subTrls;
            }

            subTrls = new TrlCollection(
                TableColumnsTrl(Location + "/COLUMNS", Connection, Description),
                TableDataTrl(Location + "/DATA", Connection, Description),
                TablePropertiesTrl(Location + "/PROPERTIES", Connection, Description),
                TableStatisticsTrl(Location + "/STATISTICS", Connection, Description),
                TableIndexesTrl(Location + "/INDEXES", Connection, Description),
                TableConstraintsTrl(Location + "/CONSTRAINTS", Connection, Description),
                TableTriggersTrl(Location + "/TRIGGERS", Connection, Description),
                TableAliasesTrl(Location + "/ALIASES", Connection, Description),
                TableViewsTrl(Location + "/VIEWS", Connection, Description)
                );
            // Both checks compare against version constants: periods need at least V10 and locks
            // at least V97. On an older server neither node appears, and the remaining order is
            // unchanged.
            if (Connection.Version >= Constants.Versions.V10)
            {
                subTrls.Add(TablePeriodsTrl(Location + "/PERIODS", Connection, Description));
            }
            if (Connection.Version >= Constants.Versions.V97)
            {
                subTrls.Add(TableLocksTrl(Location + "/LOCKS", Connection, Description));
            }
            // The partitioning key values node is always added. Its query keeps only tables that
            // have a data partition expression, so other tables just show an empty list.
            subTrls.Add(CreatePartitioningKeyValues(Location + "/PARTITIONINGKEYVALUES", Connection, Description));

            // Dependency, grants and script history are appended after the conditional nodes, so
            // they stay at the end whatever the server version.
            subTrls.AddRange(new TrlCollection(
                new TableDependencyTrl(Location + "/DEPENDENCY", Connection),
                TablePrivilegesTrl(Location + "/GRANTS", Connection, Description),
                DB2ScriptTrl.GetScriptHistoryTrl(Location, Connection)
                ));

            subTrls.Insert(2, new TableOverviewTrl(Location + "/OVERVIEW", Connection, subTrls));

            return subTrls;
        }
    }
}
