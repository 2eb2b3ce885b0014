/*
 * Builds the list of indexes in one database and turns each result row into an IndexTrl that
 * carries a filled IndexData. Init registers one query per server version on the shared
 * CommonSql.ListIndexes. The first constructor uses that query, and the second takes a
 * caller-given Sql with parameters that also extend the location string. CreateTrl reads columns
 * by name and checks for each optional one, so rows from every registered query shape go through
 * the same code. ExtraColumnsAvailable points at columns by position and must match the query used
 * for the connection's version.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.Trl;
using Quest.Toad.Trl.TABS;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Trl.TABS.TableObjects;
using Quest.Toad.Forms;
using Quest.Toad.Cache;
using Quest.FastData;
using Quest.Toad.Trl.TABS.BusRules;
using Quest.Toad.Trl.TABS.Dependencies;
using Quest.Toad.Controls;
using Quest.Toad.Trl.TABS.PlugInObjects;
using Quest.Toad.Trl.TABS.Edit;
using Quest.Toad.Trl.BJOBS;
using Quest.Toad.SAP.Doe.ASE.Index;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl.TABS.Body;
using Quest.Toad.SAP.Trl.ASE.Dependency;

namespace Quest.Toad.SAP.Trl.ASE.Index
{
    
    public sealed class IndexListTrl : Base.BaseSybaseSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Database name passed to each IndexTrl made in CreateTrl.
        /// </summary>
        private readonly string _database;
        /// <summary>
        /// Default form: lists whatever the version's ListIndexes query returns, with no
        /// parameters.
        /// </summary>
        public IndexListTrl(string database, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(IndexListTrl), database, null, null, null, conn), conn)
        {
            _database= database;
            Sql = CommonSql.ListIndexes;
        }


        /// <summary>
        /// Filtered form: runs the given Sql with the given parameters. The location is built by a
        /// static helper because instance members cannot be used inside a base constructor call.
        /// </summary>
        public IndexListTrl(string database, IConnection conn, Sql sql, params object[] parameters)
            : base(LocationFromParameters(TrlStrings.CreateNewStringTrl(typeof(IndexListTrl), database, null, null, null, conn), parameters), conn) 
        {
            _database = database;
            Sql = sql;
            Parameters = parameters;
        }
        

        /// <summary>
        /// Appends each non-empty string parameter to the location as a path segment. Example:
        /// "root/db/" with parameters {"dbo", null, 7, "orders"} gives "root/db/dbo/orders",
        /// because the trailing slash is trimmed and the null and the number are skipped.
        /// </summary>
        public static string LocationFromParameters(string location, object[] parameters)
        {
            // TrimEnd removes every trailing slash, so "x//" becomes "x" and the first appended
            // segment follows a single slash; location must be non-null here.
            location = location.TrimEnd('/');
            foreach (object parameter in parameters) 
            {
                // The as cast turns non-string parameters such as numbers into null, so only
                // string values become segments.
                string segment = parameter as string;
                if (!String.IsNullOrEmpty(segment)) 
                {
                    location = location + ("/" + segment);
                }
            }
            return location;
        }

        /// <summary>
        /// Maps one result row to an IndexTrl. Each local starts at a default that stays in place
        /// when its column is missing, null or unparsable, which lets rows from the 12.5, 15.0 and
        /// 16.0 queries share this method.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            string indexName = string.Empty;
            string colName = string.Empty;
            string tableName =string.Empty;
            bool indexConstraint = false;
            bool uniqueIndex =false;
            bool clusterIndex = false;
            bool onPrimaryKey = false;
            bool suspectIndex = false;
            bool includesIdentity =false;
            // Stays null when the column is absent, null or empty text.
            int? identityGap = null;
            bool nameNotSpecified = false; 
            DateTime? createDate = null;
            // -1 is kept only when status2 is missing or null. A value that is present but
            // unparsable becomes 0, because int.TryParse writes 0 on failure.
            int status2 = -1;
            bool tableAllPagesLocking = false;
            // Only the 12.5 query selects index_order, so rows from the 15.0 and 16.0 queries
            // leave Orders empty.
            string orders = string.Empty;
            string tableOwner = string.Empty;
            bool isLocalIndex = false;
            bool isCompressed = false;

            // index_name and columns are read without a Contains check, so every query used with
            // this list must select both.
            if (row["index_name"] != null)
            { 
                indexName = row["index_name"].ToString();
            }

            if (row["columns"] != null)
            { 
                colName = row["columns"].ToString();
            }

            // Each flag is set only when its column exists and bool.TryParse accepts the text.
            // Anything else leaves the flag false.
            if (row.Table.Columns.Contains("index_constraint") && row["index_constraint"] != null)
            { 
                bool.TryParse(row["index_constraint"].ToString(),out indexConstraint);
            }

            if (row.Table.Columns.Contains("unique_index") && row["unique_index"] != null)
            { 
                bool.TryParse(row["unique_index"].ToString(), out uniqueIndex);
            }

            if (row.Table.Columns.Contains("clustered_index") && row["clustered_index"] != null)
            { 
                bool.TryParse(row["clustered_index"].ToString(), out clusterIndex);
            }

            if (row.Table.Columns.Contains("on_primary_key") && row["on_primary_key"] != null)
            { 
                bool.TryParse(row["on_primary_key"].ToString(), out onPrimaryKey);
            }

            if (row.Table.Columns.Contains("suspect_index") && row["suspect_index"] != null)
            { 
                bool.TryParse(row["suspect_index"].ToString(), out suspectIndex);
            }

            if (row.Table.Columns.Contains("includes_identity") && row["includes_identity"] != null)
            { 
                bool.TryParse(row["includes_identity"].ToString(), out includesIdentity);
            }

            // Unlike the flags, a non-empty value that is not an integer makes int.Parse throw and
            // aborts this row.
            if (row.Table.Columns.Contains("identitygap") && row["identitygap"] != null && !string.IsNullOrEmpty(row["identitygap"].ToString()))
            { 
                identityGap = int.Parse(row["identitygap"].ToString());
            }

            if (row.Table.Columns.Contains("name_not_specified") && row["name_not_specified"] != null)
            { 
                bool.TryParse(row["name_not_specified"].ToString(), out nameNotSpecified);
            }

            // A value that DateTime.Parse rejects is swallowed, leaving createDate null.
            if (row.Table.Columns.Contains("create_date") && row["create_date"] != null)
            {
                try
                {
                    createDate = DateTime.Parse(row["create_date"].ToString());
                }
                catch
                {
                }
            }

            // Both the 12.5 and the 15.0 query shapes select status2, so the column is normally
            // present.
            if (row.Table.Columns.Contains("status2") && row["status2"] != null)
            {
                int.TryParse(row["status2"].ToString(), out status2);
            }

            if (row.Table.Columns.Contains("allpages_locking") && row["allpages_locking"] != null)
            {
                bool.TryParse(row["allpages_locking"].ToString(), out tableAllPagesLocking);
            }

            if (row.Table.Columns.Contains("index_order") && row["index_order"] != null)
            {
                orders = row["index_order"].ToString();
            }

            // table_name and owner feed both IndexData and the IndexTrl constructor below.
            if (row.Table.Columns.Contains("table_name") && row["table_name"] != null)
            {
                tableName = row["table_name"].ToString();
            }
            
            if (row.Table.Columns.Contains("owner") && row["owner"] != null)
            {
                tableOwner = row["owner"].ToString();
            }
            // Only the 15.0 and 16.0 queries select is_localindex; 12.5 rows leave it false.
            if (row.Table.Columns.Contains("is_localindex") && row["is_localindex"] != null)
            {
                bool.TryParse(row["is_localindex"].ToString(), out isLocalIndex);
            }
            // index_compressed exists only in the 16.0 query, so older servers always give
            // IsCompressed false.
            if (row.Table.Columns.Contains("index_compressed") && row["index_compressed"] != null)
            {
                bool.TryParse(row["index_compressed"].ToString(), out isCompressed);
            }
            // Gathers the parsed values; IndexTrl later reads them to build its drop, create and
            // rename SQL.
            IndexData indexData = new IndexData()
            {
                UniqueIndex = uniqueIndex,
                Columns = colName,
                Orders = orders,
                Constraint = indexConstraint,
                ClusteredIndex = clusterIndex,
                OnPrimaryKey = onPrimaryKey,
                SuspectIndex = suspectIndex,
                IndexIncludesIdentity = includesIdentity,
                IdentityGap = identityGap,
                NameNotSpecified = nameNotSpecified,
                CreateDate = createDate,
                Status2 = status2,
                TableIsAllPagesLocking = tableAllPagesLocking,
                TableName = tableName,
                TableOwner = tableOwner,
                IsLocalIndex = isLocalIndex,
                IsCompressed = isCompressed
            };
            // The IndexTrl constructor passes owner and table name to
            // TrlStrings.CreateNewStringTrl together with the database and index name.
            IndexTrl indexTrl = new IndexTrl(_database, indexName, tableOwner, tableName, indexData, Connection);
            // Reads so.type by name, since its position differs between the 12.5 and 15.0 queries;
            // only the 12.5 query lists system tables, whose type "S" marks system objects.
            if (row.Table.Columns.Contains("type") && row["type"] != null && row["type"].ToString().Trim().Equals("S", StringComparison.InvariantCultureIgnoreCase))
            {
                indexTrl.SystemObject = true;
            }
            return indexTrl;
        }

        /// <summary>
        /// Registers one query for each server version. The 12.5 query includes system tables and
        /// index_order, while the 15.0 and 16.0 queries keep only user tables (type 'U') and add
        /// is_localindex. Changing the column order here would change the column positions used in
        /// ExtraColumnsAvailable.
        /// </summary>
        public static void Init()
        {
            // Joins sysindexes, sysobjects and sysusers on object id and owner uid and keeps indid
            // from 1 to 254. columns joins index_col for key positions 1 to 16 with spaces,
            // right-trims the result, then swaps spaces for commas; for example, an index on a and
            // b whose other terms add only spaces becomes "a b" and then "a,b". index_order is
            // built the same way from index_colorder but keeps its spaces. The flag columns are
            // bits masked out of status, status2 and sysstat2.
            StringBuilder ase125Sql = new StringBuilder();
            ase125Sql.AppendLine("select \r\n                            si.name as index_name, \r\n                            str_replace(rtrim(index_col(object_name(si.id), si.indid, 1) || ' ' || \r\n                            index_col(object_name(si.id), si.indid, 2) || ' ' || \r\n                            index_col(object_name(si.id), si.indid, 3) || ' ' ||\r\n                            index_col(object_name(si.id), si.indid, 4) || ' ' || \r\n                            index_col(object_name(si.id), si.indid, 5) || ' ' || \r\n                            index_col(object_name(si.id), si.indid, 6) || ' ' || \r\n                            index_col(object_name(si.id), si.indid, 7) || ' ' || \r\n                            index_col(object_name(si.id), si.indid, 8) || ' ' || \r\n                            index_col(object_name(si.id), si.indid, 9) || ' ' || \r\n                            index_col(object_name(si.id), si.indid, 10) || ' ' || \r\n                            index_col(object_name(si.id), si.indid, 11) || ' ' || \r\n                            index_col(object_name(si.id), si.indid, 12) || ' ' || \r\n                            index_col(object_name(si.id), si.indid, 13) || ' ' || \r\n                            index_col(object_name(si.id), si.indid, 14) || ' ' || \r\n                            index_col(object_name(si.id), si.indid, 15) || ' ' || \r\n                            index_col(object_name(si.id), si.indid, 16)), ' ', ',') as columns, \r\n                            rtrim (index_colorder(so.name, si.indid, 1, so.uid)\r\n                            || ' '\r\n                            || index_colorder(so.name, si.indid, 2, so.uid)\r\n                            || ' '\r\n                            || index_colorder(so.name, si.indid, 3, so.uid)\r\n                            || ' '\r\n                            || index_colorder(so.name, si.indid, 4, so.uid)\r\n                            || ' '\r\n                            || index_colorder(so.name, si.indid, 5, so.uid)\r\n                            || ' '\r\n                            || index_colorder(so.name, si.indid, 6, so.uid)\r\n                            || ' '\r\n                            || index_colorder(so.name, si.indid, 7, so.uid)\r\n                            || ' '\r\n                            || index_colorder(so.name, si.indid, 8, so.uid)\r\n                            || ' '\r\n                            || index_colorder(so.name, si.indid, 9, so.uid)\r\n                            || ' '\r\n                            || index_colorder(so.name, si.indid, 10, so.uid)\r\n                            || ' '\r\n                            || index_colorder(so.name, si.indid, 11, so.uid)\r\n                            || ' '\r\n                            || index_colorder(so.name, si.indid, 12, so.uid)\r\n                            || ' '\r\n                            || index_colorder(so.name, si.indid, 13, so.uid)\r\n                            || ' '\r\n                            || index_colorder(so.name, si.indid, 14, so.uid)\r\n                            || ' '\r\n                            || index_colorder(so.name, si.indid, 15, so.uid)\r\n                            || ' '\r\n                            || index_colorder(so.name, si.indid, 16, so.uid))\r\n                            AS index_order,\r\n                            so.name as table_name, \r\n                            su.name as owner, \r\n                            so.type, \r\n                            convert (bit, si.status2 & 2) index_constraint,\r\n                            convert(bit, si.status & 2) unique_index, \r\n                            convert(bit, si.status & 16) clustered_index, \r\n                            convert(bit, si.status & 2048) on_primary_key, \r\n                            convert(bit, si.status & 32768) suspect_index, \r\n                            convert(bit, si.status2 & 4) includes_identity, \r\n                            si.identitygap, \r\n                            convert(bit, si.status2 & 8) name_not_specified, \r\n                            si.crdate create_date, \r\n                            si.status2,\r\n                            convert(bit, so.sysstat2 & 8192) as allpages_locking\r\n                            from \r\n                            sysindexes si, sysobjects so, sysusers su \r\n                            where \r\n                            si.indid >= 1 and si.indid < 255 and \r\n                            si.id = so.id and \r\n                            so.uid = su.uid\r\n                            order by si.name asc");
            // Registered under "ASE" for version 12.5.0.
            CommonSql.ListIndexes.Add(ase125Sql.ToString(), "ASE", "12.5.0");


            // The 15.0 text passes so.uid to index_col and selects status and status2 as raw
            // values. It also holds a {0} slot just before FROM for one optional extra column.
            StringBuilder ase15Sql = new StringBuilder();
            // Which clustered bit is read depends on the table's locking scheme: status bit 16 for
            // allpages tables and status2 bit 512 for data-only (datapages and datarows) tables.
            // For any other scheme clustered_index is null and the parsed flag stays false.
            ase15Sql.AppendLine("SELECT si.name AS index_name,\r\n                       str_replace(rtrim (\r\n                             index_col (object_name (si.id), si.indid, 1, so.uid)\r\n                          || ' '\r\n                          || index_col (object_name (si.id), si.indid, 2, so.uid)\r\n                          || ' '\r\n                          || index_col (object_name (si.id), si.indid, 3, so.uid)\r\n                          || ' '\r\n                          || index_col (object_name (si.id), si.indid, 4, so.uid)\r\n                          || ' '\r\n                          || index_col (object_name (si.id), si.indid, 5, so.uid)\r\n                          || ' '\r\n                          || index_col (object_name (si.id), si.indid, 6, so.uid)\r\n                          || ' '\r\n                          || index_col (object_name (si.id), si.indid, 7, so.uid)\r\n                          || ' '\r\n                          || index_col (object_name (si.id), si.indid, 8, so.uid)\r\n                          || ' '\r\n                          || index_col (object_name (si.id), si.indid, 9, so.uid)\r\n                          || ' '\r\n                          || index_col (object_name (si.id), si.indid, 10, so.uid)\r\n                          || ' '\r\n                          || index_col (object_name (si.id), si.indid, 11, so.uid)\r\n                          || ' '\r\n                          || index_col (object_name (si.id), si.indid, 12, so.uid)\r\n                          || ' '\r\n                          || index_col (object_name (si.id), si.indid, 13, so.uid)\r\n                          || ' '\r\n                          || index_col (object_name (si.id), si.indid, 14, so.uid)\r\n                          || ' '\r\n                          || index_col (object_name (si.id), si.indid, 15, so.uid)\r\n                          || ' '\r\n                          || index_col (object_name (si.id), si.indid, 16, so.uid)), ' ', ',')\r\n                          AS columns,\r\n                       so.name AS table_name,\r\n                       su.name AS owner,\r\n                       si.status2,\r\n                       si.status,\r\n                       so.type,\r\n                       convert (bit, si.status2 & 2) index_constraint,\r\n                       convert (bit, si.status & 2) unique_index,\r\n                       case\r\n                       when so.sysstat2 & 8192 = 8192 then convert (bit, si.status & 16) \r\n                       when   sysstat2   &   16384=   16384 then convert (bit, si.status2 & 512)\r\n                       when so.sysstat2 & 32768 = 32768 then convert (bit, si.status2 & 512)\r\n                       end clustered_index,\r\n                       convert (bit, si.status & 2048) on_primary_key,\r\n                       convert (bit, si.status & 32768) suspect_index,\r\n                       convert (bit, si.status2 & 4) includes_identity,\r\n                       si.identitygap,\r\n                       convert (bit, si.status2 & 8) name_not_specified,\r\n                       si.crdate create_date,\r\n                       convert (bit, status3 & 8) is_localindex,\r\n                       convert(bit, so.sysstat2 & 8192) as allpages_locking\r\n                       {0}\r\n                  FROM sysindexes si, sysobjects so, sysusers su\r\n                 WHERE si.indid >= 1 AND si.indid < 255 AND si.id = so.id AND so.uid = su.uid and so.type = 'U'\r\n                  order by si.name asc");
            // 15.0 fills the slot with an empty string, so its column list ends at
            // allpages_locking.
            CommonSql.ListIndexes.Add(string.Format(ase15Sql.ToString(), string.Empty), "ASE", "15.0.0");
            // 16.0 fills the slot with index_compressed, placed last so every earlier column keeps
            // the position that ExtraColumnsAvailable relies on. The 15.0 and 16.0 queries
            // therefore share one set of indices.
            CommonSql.ListIndexes.Add(string.Format(ase15Sql.ToString(), ", convert (bit, si.status3 & 512) index_compressed"), "ASE", "16.0");
        }

        #region ITrlImages Members

        /// <summary>
        /// SelectedImageIndex returns this same value, and IndexTrl.ImageIndex also returns 88.
        /// </summary>
        public int ImageIndex
        {
            get
            {
                return 88;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return ImageIndex;
            }
        }

        public int StateImageIndex
        {
            get
            {
                return -1;
            }
        }

        #endregion

        #region ITrlGrammar Members

        public override string Description
        {
            get
            {
                return Global.GetString("List of Indexes");
            }
        }

        public override string Name
        {
            get
            {
                return Global.GetString("Indexes");
            }
        }

        #endregion

        #region ITrlType Members

        public bool InSchema
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Gets a description for loading indicator
        /// </summary>
        public string ParentDescription
        {
            get
            {
                return null;
            }
        }

        public string SubFolder
        {
            get
            {
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Wraps fetched data in a DBObjectLiveCache bound to this list.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data); 
        }

        #region ITrlExtraColumnsAvailable Members

        /// <summary>
        /// Describes the result columns the grid may show, each as a localized header plus the
        /// column's zero-based position as text. The positions depend on which query shape the
        /// connection's version uses.
        /// </summary>
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                SimpleExtraColumn table;
                SimpleExtraColumn owner;
                SimpleExtraColumn unique;
                SimpleExtraColumn cluster;
                SimpleExtraColumn pkey;
                SimpleExtraColumn suspect;
                SimpleExtraColumn identity;
                SimpleExtraColumn identityGap;

                // For 15.0 and later the select order is index_name, columns, table_name, owner,
                // status2, status, type, index_constraint, unique_index and so on. That puts table
                // at 2, owner at 3 and unique_index at 8, the ninth item.
                if (Connection.Version >= new DatabaseVersion("15.0.0"))
                {
                    table = new SimpleExtraColumn(Global.GetString("Table"), "2", true);
                    owner = new SimpleExtraColumn(Global.GetString("TableOwner"), "3", true);
                    unique = new SimpleExtraColumn(Global.GetString("Unique"), "8", false);
                    cluster = new SimpleExtraColumn(Global.GetString("Clustered"), "9", false);
                    pkey = new SimpleExtraColumn(Global.GetString("Primary Key"), "10", false);
                    suspect = new SimpleExtraColumn(Global.GetString("Suspect"), "11", false);
                    identity = new SimpleExtraColumn(Global.GetString("Identity"), "12", false);
                    identityGap = new SimpleExtraColumn(Global.GetString("Identity Gap"), "13", false);
                }
                else
                {
                    // In the 12.5 query index_order sits at 2, which pushes table_name to 3 and
                    // owner to 4. No status columns come before the flags, so unique_index lands
                    // at 7.
                    table = new SimpleExtraColumn(Global.GetString("Table"), "3", true);
                    owner = new SimpleExtraColumn(Global.GetString("TableOwner"), "4", true);
                    unique = new SimpleExtraColumn(Global.GetString("Unique"), "7", false);
                    cluster = new SimpleExtraColumn(Global.GetString("Clustered"), "8", false);
                    pkey = new SimpleExtraColumn(Global.GetString("Primary Key"), "9", false);
                    suspect = new SimpleExtraColumn(Global.GetString("Suspect"), "10", false);
                    identity = new SimpleExtraColumn(Global.GetString("Identity"), "11", false);
                    identityGap = new SimpleExtraColumn(Global.GetString("Identity Gap"), "12", false);
                }
                // "Columns" is at position 1 in every query shape, so it needs no version branch.
                List<TrlExtraColumn> columns = new List<TrlExtraColumn>
                {
                    new SimpleExtraColumn(Global.GetString("Columns"), "1", false),
                    table, owner, unique, cluster, pkey, suspect,
                    identity, identityGap
                };

                // Position 15 is create_date in the 15.0 and 16.0 select lists. It is added only
                // for versions above 12.5.0, so a 12.5.0 connection gets nine columns and a 15.0
                // connection gets ten.
                if (Connection.Version > new DatabaseVersion(12, 5, 0))
                {
                    columns.Add(new SimpleExtraColumn(Global.GetString("CreationDate"), "15", false));
                }
                
                // A new list is built on every read of the property.
                return columns;
            }
        }

        #endregion

    }
}
