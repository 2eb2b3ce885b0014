/*
 * Supplies SQL Server specific version-control behaviour: it fetches object scripts with
 * normalized line endings, reads last-modification stamps from the catalog views, describes the
 * file-naming layout as XML, and decides which object types may be versioned.
 * GetLastModificationStamps opens one connection without a transaction and walks either every
 * database or a single scope through GetLastModificationStampsInternal. It releases that
 * connection in a finally block. The internal walker switches the connection's database or adds a
 * schema filter, runs one catalog query and maps each row's type code to a Trl factory. The
 * file-format XML is built once per instance and then served from _vcFileFormatXml.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;

using Quest.Toad.Db;
using Quest.Toad.Notification;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Common.SchemaModel;
using Quest.Toad.SqlServer.Trl.DatabaseTriggers;
using Quest.Toad.SqlServer.Trl.Databases;
using Quest.Toad.SqlServer.Trl.Defaults;
using Quest.Toad.SqlServer.Trl.Rules;
using Quest.Toad.SqlServer.Trl.Sequences;
using Quest.Toad.SqlServer.Trl.StoredProcs;
using Quest.Toad.SqlServer.Trl.Tables;
using Quest.Toad.SqlServer.Trl.Triggers;
using Quest.Toad.SqlServer.Trl.Udfs;
using Quest.Toad.SqlServer.Trl.Uddts;
using Quest.Toad.SqlServer.Trl.Views;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.VersionControl;

namespace Quest.Toad.SqlServer
{
    internal class SqlServerVersionControlExtension: BaseVersionControlExtension
    {
        /// <summary>
        /// Cached result of GetVCFileFormatXml; null until the first call, then returned unchanged
        /// for the life of this instance, so later changes to the connection's version or display
        /// names are not reflected in it.
        /// </summary>
        private XmlDocument _vcFileFormatXml;

        public SqlServerVersionControlExtension(IConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Delegates script generation to the shared SchemaModelEngine and then rewrites the line
        /// endings of each non-null script; entries whose script is null stay null.
        /// </summary>
        public override IDictionary<ITrl, string> GetScripts(IList<ITrl> trls)
        {
            DateTime start = DateTime.Now;

            IDictionary<ITrl, string> ret = SchemaModelEngine.Instance.GetScripts(trls);

            DateTime end = DateTime.Now;

            // Normalize source into CR NL.
            foreach (ITrl trl in new List<ITrl>(ret.Keys))
            {
                string src = ret[trl];
                if (src != null)
                {
                    // Collapsing CR LF to LF first keeps existing pairs from doubling: "a\nb\r\nc"
                    // becomes "a\nb\nc" and then "a\r\nb\r\nc". A lone CR is left as it is.
                    src = src.Replace("\r\n", "\n").Replace("\n", "\r\n");
                    // Writing back through the indexer is allowed only because the loop runs over
                    // a copied key list; enumerating ret.Keys directly while assigning would
                    // invalidate the enumerator.
                    ret[trl] = src;
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns a map from each versionable object to its latest modification time, or to null
        /// where the catalog gives none, as for user-defined data types. A null scope means every
        /// database on the server, visited one at a time; otherwise only the given scope is read.
        /// </summary>
        public override IDictionary<ITrl, DateTime?> GetLastModificationStamps(ITrl scopeTrl)
        {
            Dictionary<ITrl, DateTime?> result = new Dictionary<ITrl, DateTime?>();

            // One non-transactional connection is shared by all database walks, and its current
            // database is switched per walk, so it must be released in the finally below even if a
            // walk throws.
            IDbConnection dbc = Connection.DbWithoutTransaction();

            try
            {
                if (scopeTrl == null)
                {
                    // Enumerate all databases manually. They are too bulky for a single-query approach.
                    DatabaseListTrl dbList = DatabaseListTrl.GetDatabaseListTrl(Connection);

                    // Each database is passed as its own scope; the internal method itself skips
                    // system databases and databases whose status is not Normal.
                    foreach (DatabaseTrl db in ((SqlTrl)dbList).GetTrls().Cast<DatabaseTrl>())
                    {
                        GetLastModificationStampsInternal(db, result, dbc);
                    }
                }
                else
                {
                    GetLastModificationStampsInternal(scopeTrl, result, dbc);
                }
            }
            finally
            {
                Connection.Release(dbc);
            }

            return result;
        }

        private void GetLastModificationStampsInternal(ITrl scopeTrl, Dictionary<ITrl, DateTime?> result, IDbConnection conn)
        {
            DatabaseTrl dbTrl = scopeTrl as DatabaseTrl;
            if (dbTrl != null)
            {
                // Do not walk detatched or restored databases.
                // Do not walk read-only system databases, like master, model, msdb and tempdb.
                if (dbTrl.Status != DatabaseStatus.Normal || dbTrl.SystemObject)
                {
                    // Returning here adds no entries at all for this database.
                    return;
                }
            }

            // Collect candidate objects from sys.objects, sys.types and sys.triggers.
            // The modification date of an object is the latest of its own date and the dates
            // of the rules and defaults bound to its columns.

            IDbCommand comm = conn.CreateCommand();

            string sql;
            // Only the catalog views of major version 9 and later are queried; older servers reach
            // the NotImplementedException below.
            if (Connection.Version.Major >= 9/*SQL 2005*/)
            {
                // The correlated subquery takes, over all columns of the object, the largest of
                // the object's own date, the bound rule's date and the bound default's date,
                // treating a missing rule or default as 1970-01-01. For example, an object dated
                // 2020-01-05 with a column rule dated 2021-03-01 yields 2021-03-01. Rows with a
                // non-zero parent_object_id and types C, F, PK and UQ are excluded.
                sql =
                @"
SELECT o.type, schema_name(o.schema_id) as [schema_name], o.name,
(
  -- select max modify date from objects the main object depend on
  select distinct
    max(case WHEN odate.modify_date < isnull(r.modify_date, '1970-01-01') and isnull(d.modify_date, '1970-01-01') < isnull(r.modify_date, '1970-01-01')
      THEN r.modify_date  
      ELSE
        case WHEN odate.modify_date < isnull(d.modify_date, '1970-01-01')
          THEN d.modify_date
          ELSE odate.modify_date
        END
    END)
  from
    sys.objects odate
  left join sys.columns c on odate.object_id = c.object_id
  left join sys.objects r on c.rule_object_id = r.object_id
  left join sys.objects d on c.default_object_id = d.object_id
  where
    odate.object_id = o.object_id
) as modify_date
FROM sys.objects o
WHERE o.is_ms_shipped = 0
    AND o.type NOT IN ('C', 'F', 'PK', 'UQ')
    AND o.parent_object_id = 0

UNION ALL   
SELECT 'UDDT' AS type, schema_name(t.schema_id) as [schema_name], t.name, NULL AS modify_date
FROM sys.types t
WHERE t.is_user_defined = 1
UNION ALL   
SELECT 'DATABASE-TRIGGER' AS type, '' as [schema_name], name, modify_date AS modify_date
FROM sys.triggers
WHERE parent_class = 0 AND is_ms_shipped = 0
";

                // Sequences are read only from major version 11 on; the appended branch keeps the
                // same four union columns: type, schema_name, name and modify_date.
                if (Connection.Version.Major >= 11/*SQL 2012*/)
                {
                    sql += @"
UNION ALL
SELECT 'SEQUENCE' AS type, schema_name(schema_id) AS [schema_name], name, modify_date
FROM sys.sequences
WHERE is_ms_shipped = 0
";
                }
            }
            else
            {
                throw new NotImplementedException("Not implemented for DB version " + Connection.Version);
            }

            // The union is wrapped as derived table t so its columns can be filtered by name;
            // WHERE 1 = 1 lets the scope code below append an AND clause without checking whether
            // a WHERE already exists.
            comm.CommandText =
            string.Format(@"
SELECT type, schema_name, name, modify_date
FROM
(
{0}
) t
WHERE 1 = 1
", sql);

            // Optimization of results if we start query from database, schema or object level.
            // Decrease number of objects to query and process.
            if (scopeTrl != null)
            {
                switch (scopeTrl.Parser.Type)
                {
                    case "DATABASE":
                        // Switching the connection's database makes the catalog views read that
                        // database, and conn.Database then supplies the database name for every
                        // Trl built below.
                        conn.ChangeDatabase(scopeTrl.Name);
                        break;
                    case "SCHEMA":
                        // As user_name is not supported as a parameter, we go to scheme_id first.
                        comm.CommandText += "\r\n    AND t.schema_name = schema_name(schema_id(?))";
                        // The schema name is bound as a positional ? parameter. Any other scope
                        // type adds no narrowing, so the whole current database is read.
                        comm.Parameters.Add(scopeTrl.Name);
                        break;
                }
            }

            using (IDataReader reader = comm.ExecuteReader())
            {
                // get names of columns in result
                int ord_type = reader.GetOrdinal("type");
                // Column ordinals are resolved once, before the loop, and reused for every row.
                int ord_owner = reader.GetOrdinal("schema_name");
                int ord_name = reader.GetOrdinal("name");
                int ord_modify = reader.GetOrdinal("modify_date");

                while (reader.Read())
                {
                    // Each row is handled in its own try block, so a factory failure or a
                    // duplicate key in result.Add is passed to NotificationManager and the
                    // remaining rows are still read.
                    try
                    {
                        ITrl trl;
                        string type = reader.GetString(ord_type);
                        string owner = reader.GetString(ord_owner);
                        string name = reader.GetString(ord_name);
                        // A NULL modify_date, which every UDDT row has, is stored as a null
                        // DateTime?.
                        DateTime? modifDate = reader.IsDBNull(ord_modify) ? null : (DateTime?)reader.GetDateTime(ord_modify);

                        // sys.objects.type is char(2), so single-letter codes arrive padded, for
                        // example "U "; TrimEnd makes them match the case labels.
                        switch (type.TrimEnd())
                        {
                            case "U": // table
                                {
                                    trl = TableTrl.GetTableTrl(Connection, conn.Database, owner, name);
                                    break;
                                }
                            case "V": // view
                                {
                                    trl = ViewTrl.GetViewTrl(Connection, conn.Database, owner, name);
                                    break;
                                }
                            case "P":
                                {
                                    trl = StoredProcTrl.GetTrl(Connection, conn.Database, owner, name);
                                    break;
                                }
                            case "FN": // function
                            case "TF": // table-valued function
                            case "IF": // inline table-valued function
                                {
                                    trl = UdfTrl.GetTrl(Connection, conn.Database, owner, name);
                                    break;
                                }
                            case "TR": // DML trigger
                            case "TA": // assembly DML trigger
                                continue; // do not process this type
                            case "D": // default object
                                {
                                    trl = DefaultTrl.GetDefaultTrl(Connection, conn.Database, owner, name);
                                    break;
                                }
                            case "R": // rule object
                                {
                                    trl = RuleTrl.GetRuleTrl(Connection, conn.Database, owner, name);
                                    break;
                                }
                            case "UDDT": // user defined data type
                                {
                                    trl = UddtTrl.GetUddtTrl(Connection, conn.Database, owner, name);
                                    break;
                                }
                            case "SEQUENCE": // sequence
                                {
                                    trl = SequenceTrl.GetSequenceTrl(Connection, conn.Database, owner, name);
                                    break;
                                }
                            case "DATABASE-TRIGGER": // DDL trigger
                                {
                                    // Database triggers are database-scoped, so no schema is
                                    // passed; the query gives them an empty schema_name.
                                    trl = DatabaseTriggerTrl.GetDatabaseTriggerTrl(Connection, conn.Database, name);
                                    break;
                                }
                            default:
                                continue; // skip not recognized non-code objects                                
                        }
                        result.Add(trl, modifDate);
                    }
                    catch (Exception ex)
                    {
                        NotificationManager.PreProcessException(ex);
                    }
                }
            }
        }

        /// <summary>
        /// Sync script generation is not offered by this extension; every call throws
        /// NotSupportedException.
        /// </summary>
        public override VersionControlSyncScript GenerateSyncScript(IDictionary<ITrl, string> modifiedObjects)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Builds the naming-layout document once. It has an items root with three item children
        /// (id 0 for the schema, id 1 for the table or function, id 2 for the object name), then
        /// the base class's global items, then a default attribute that joins three quoted
        /// placeholders with dots.
        /// </summary>
        public override XmlDocument GetVCFileFormatXml()
        {
            if (_vcFileFormatXml != null)
            {
                return _vcFileFormatXml;
            }

            XmlDocument doc = new XmlDocument();

            XmlNode xmlItems = doc.AppendChild(doc.CreateElement("items"));

            XmlNode owner = xmlItems.AppendChild(doc.CreateElement("item"));
            owner.Attributes.Append(doc.CreateAttribute("id")).Value = "0";
            owner.Attributes.Append(doc.CreateAttribute("display")).Value = Connection.Scheme.ResolveDisplayName(Connection, Scheme.ResolveTrlName(Connection, ToadObjectType.Schema));
            owner.Attributes.Append(doc.CreateAttribute("property")).Value = "Schema";

            string secondElementQuotedName;
            XmlNode second = xmlItems.AppendChild(doc.CreateElement("item"));
            second.Attributes.Append(doc.CreateAttribute("id")).Value = "1";

            // From major version 9 the middle item shows the table type's display name; older
            // versions use the function type's name. In both cases its quoted {name} placeholder
            // is reused in the default pattern.
            if (Connection.Version.Major >= 9)
            {
                string secondElement = Scheme.ResolveDisplayName(Connection, Scheme.ResolveTrlName(Connection, ToadObjectType.Table));
                second.Attributes.Append(doc.CreateAttribute("display")).Value = secondElement;
                secondElementQuotedName = Scheme.Quote(Connection, "{" + secondElement + "}", true);
            }
            else
            {
                string secondElement = Scheme.ResolveDisplayName(Connection, Scheme.ResolveTrlName(Connection, ToadObjectType.Function));
                second.Attributes.Append(doc.CreateAttribute("display")).Value = secondElement;
                secondElementQuotedName = Scheme.Quote(Connection, "{" + secondElement + "}", true);
            }
            // Unlike the other two items, this one names an index as well as a property, pointing
            // at element 1 of Extra.
            second.Attributes.Append(doc.CreateAttribute("property")).Value = "Extra";
            second.Attributes.Append(doc.CreateAttribute("index")).Value = "1";

            XmlNode tableName = xmlItems.AppendChild(doc.CreateElement("item"));
            tableName.Attributes.Append(doc.CreateAttribute("id")).Value = "2";
            tableName.Attributes.Append(doc.CreateAttribute("display")).Value = Global.GetString("Object Name");
            tableName.Attributes.Append(doc.CreateAttribute("property")).Value = "DatabaseObject";

            AppendVCFileFormatGlobalItems(doc);

            // The default is built from the same display names as the items, in the form quoted
            // schema, dot, quoted second element, dot, quoted object name.
            xmlItems.Attributes.Append(doc.CreateAttribute("default")).Value =
                Scheme.Quote(Connection, "{" + Scheme.ResolveDisplayName(Connection, Scheme.ResolveTrlName(Connection, ToadObjectType.Schema)) + "}", true) +
                "." +
                secondElementQuotedName +
                "." +
                Scheme.Quote(Connection, "{" + Global.GetString("Object Name") + "}", true);

            _vcFileFormatXml = doc;
            return _vcFileFormatXml;
        }

        /// <summary>
        /// A system object is never versionable. Otherwise the parser type decides, and the Trl
        /// must also be one of that type's single-object or list classes. A null trl, or a type not
        /// in the switch, is left to the base class.
        /// </summary>
        public override bool GetVCSupported(ITrl trl)
        {
            if (null != trl)
            {
                ObjectTrl objectTrl = trl as ObjectTrl;
                if (objectTrl != null && objectTrl.SystemObject)
                {
                    // System objects are not put under version control.
                    return false;
                }

                switch (trl.Parser.Type)
                {
                    case "DATABASE":
                        return (trl is DatabaseTrl);
                    case "DEFAULT":
                        return ((trl is DefaultTrl) || (trl is DefaultListTrl));
                    case "TABLE":
                        return ((trl is TableTrl) || (trl is TableListTrl));
                    case "UDDT":
                        return ((trl is UddtTrl) || (trl is UddtListTrl));
                    case "VIEW":
                        return ((trl is ViewTrl) || (trl is ViewListTrl));
                    case "UDF":
                        return ((trl is UdfListTrl) || (trl is UdfTrl));
                    case "STOREDPROC":
                        return ((trl is StoredProcListTrl) || (trl is StoredProcTrl));
                    case "TRIGGER":
                        // Triggers qualify only when the Trl is a DMLTriggersTrl that also
                        // implements ITrlSource, whereas the other cases accept either of two
                        // classes.
                        return ((trl is DMLTriggersTrl) && (trl is Quest.Toad.Trl.ITrlSource));
                    case "RULE":
                        return ((trl is RuleListTrl) || (trl is RuleTrl));
                    case "SEQUENCE":
                        return ((trl is SequenceListTrl) || (trl is SequenceTrl));
                    case "DATABASE-TRIGGER":
                        return ((trl is DatabaseTriggerListTrl) || (trl is DatabaseTriggerTrl));
                }
            }
            return base.GetVCSupported(trl);
        }

        /// <summary>
        /// Extends the base list with entries for each supported type in the order shown; TRIGGER
        /// goes through AppendSingleItem, and every other type goes through
        /// AppendChangeAndCreateItems.
        /// </summary>
        public override ArrayList GetVCTypes()
        {
            ArrayList ret = base.GetVCTypes();

            AppendChangeAndCreateItems("DATABASE", ret);
            AppendChangeAndCreateItems("TABLE", ret);
            AppendChangeAndCreateItems("VIEW", ret);
            AppendSingleItem("TRIGGER", ret);
            AppendChangeAndCreateItems("STOREDPROC", ret);
            AppendChangeAndCreateItems("UDF", ret);
            AppendChangeAndCreateItems("UDDT", ret);
            AppendChangeAndCreateItems("DEFAULT", ret);
            AppendChangeAndCreateItems("RULE", ret);
            AppendChangeAndCreateItems("SEQUENCE", ret);
            AppendChangeAndCreateItems("DATABASE-TRIGGER", ret);
            return ret;
        }
    }
}
