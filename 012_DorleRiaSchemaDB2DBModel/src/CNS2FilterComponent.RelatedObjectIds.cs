/*
 * Finds the catalog objects of one requested kind that are linked to the items picked for
 * migration, or to a single owner node, and returns their ids. GetListIDs switches on the
 * requested kind and reads the filter's preview items, most often from GetIDsListPreview, keeping
 * those flagged for migration. From those items it builds SQL filter fragments whose values pass
 * through EscapeSqlLiteral, runs catalog queries on the first server's connection, and turns each
 * result row into a NodeId. The database type and the server version choose which catalog tables
 * and columns are queried. All branches share one result set and one reader variable inside a
 * single call.
 */
using DorleRia.Schema.Common.PlInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.Pl;
using System.Data;


namespace DorleRia.Schema.DB2.DBModel
{
    public partial class CNS2FilterComponent : CNS2FilterComponentBase, IFilterComponent
    {
        /// <summary>
        /// Builds the result in a set, so the returned list's order is not guaranteed to match
        /// query row order. A kind with no case here, or a case whose database type or filter test
        /// fails, returns an empty list. Only the TABLE and TABLESPACE cases read the owner
        /// argument.
        /// </summary>
        public List<NodeId> GetListIDs(SQLObject indType, NodeId owner = null)
        {
            // A set, so an id produced by several items or queries is kept once, going by NodeId
            // equality.
            var listResult = new HashSet<NodeId>();
            // One reader variable is reassigned by every query in the chosen case. In the
            // container case its null value is what shows that the tablespace query failed.
            IDataReader dr = null;
            // The preview list is read once here for the TABLESPACE case. Most other cases call
            // GetIDsListPreview again themselves.
            var previewItems = GetIDsListPreview().ToList();
            // Keeps only items marked to migrate structure or data. Items marked only for
            // statistics are dropped.
            var previewFiltered = previewItems.Where(mi => mi.MigrateStructure || mi.MigrateData || mi.MigrateStructure).ToList();

            // Each case fills listResult for one kind of object and then breaks to the shared
            // return.
            switch (indType)
            {
                case SQLObject.TABLE:
                    // Without an owner this case adds nothing. With one, the owner's name is used
                    // as the tablespace whose tables are wanted.
                    if (owner != null)
                    {
                        // The DB2 text matches tables by their single TSNAME. The other text
                        // matches a tablespace named as data, index or long space in
                        // SYSCAT.TABLES, plus partitioned tables whose data or long space id
                        // belongs to that tablespace. The {0} slot appears several times and is
                        // filled at every place.
                        var sb = m_iRootMngr.DBType == DBInd.DB2 ? "SELECT SYSIBM.RTRIM(CREATOR)schema, SYSIBM.RTRIM(NAME)name FROM SYSIBM.SYSTABLES t WHERE t.TSNAME = {0}" :
                            "SELECT SYSIBM.RTRIM(TABSCHEMA)schema, SYSIBM.RTRIM(TABNAME)name FROM SYSCAT.TABLES t WHERE {0} IN (t.TBSPACE, t.INDEX_TBSPACE, t.LONG_TBSPACE)\r\n" +
                            "union all select SYSIBM.RTRIM(TABSCHEMA)schema, SYSIBM.RTRIM(TABNAME)name from SYSCAT.DATAPARTITIONS where (select TBSPACEID from SYSCAT.TABLESPACES where TBSPACE = {0}) in (TBSPACEID, LONG_TBSPACEID)"
                            ;

                        // string.Format puts the same quoted owner name into every {0} of the
                        // chosen text.
                        sb = string.Format(sb, owner.Name.QuoteSingle());
                        dr = RootManager.ServerFirst.Connection.ExecuteReader(ref sb);
                        // Replaces the set instead of adding to it, since this branch is the only
                        // source of ids for this kind. Each row gives a TABLE id built from its
                        // schema and table name columns.
                        listResult = new HashSet<NodeId>(dr.Enumerate().Select(r => NodeId.Create((string)r["SCHEMA"], SQLObject.SCHEMA, (string)r["NAME"], SQLObject.TABLE, null)));
                    }
                    break;
                case SQLObject.TABLESPACE:
                    {
                        // tidsWhere gathers index tests and tabnamesWhere gathers table tests.
                        // Either stays null when nothing feeds it, and its query is then skipped.
                        string tidsWhere = null, tabnamesWhere = null; ;

                        // With no owner, the tablespaces picked in the preview are part of the
                        // result themselves, alongside the tablespaces found through picked tables
                        // and indexes.
                        if (owner == null)
                            listResult.UnionWith(previewFiltered.Where(mi => mi.Type == SQLObject.TABLESPACE).Select(mi => NodeId.Create(mi.Name, SQLObject.TABLESPACE)));

                        if (m_iRootMngr.DBType == DBInd.DB2)
                        {
                            if (owner == null)
                            {
                                // Each picked index gives one CREATOR and NAME test, and the tests
                                // are joined with OR. AND binds tighter than OR in SQL, so each
                                // pair stays together. For example, indexes A.I1 and B.I2 give two
                                // tests, one per index.
                                tidsWhere = String.Concat(previewFiltered.Where(mi => mi.Type == SQLObject.INDEX).Select(mi => new[] { "i.CREATOR = '", EscapeSqlLiteral(mi.Schema), "' AND i.NAME = '", EscapeSqlLiteral(mi.Name), "'" }).JoinEnum(" OR "));

                                // Same as the index filter, but for picked tables against
                                // SYSTABLES columns.
                                tabnamesWhere = String.Concat(previewFiltered.Where(mi => mi.Type == SQLObject.TABLE).Select(mi => new[] { "t.CREATOR = '", EscapeSqlLiteral(mi.Schema), "' AND t.NAME = '", EscapeSqlLiteral(mi.Name), "'" }).JoinEnum(" OR "));
                            }
                            else
                            {
                                // With an owner, only an INDEX or TABLE owner yields a filter,
                                // built from the owner's Owner and Name. For any other owner type
                                // both fragments stay null, so no query runs and the result is
                                // empty.
                                if (owner.Type == SQLObject.INDEX)
                                    tidsWhere = "i.CREATOR = '" + EscapeSqlLiteral(owner.Owner) + "' AND i.NAME = '" + EscapeSqlLiteral(owner.Name) + "'";
                                else if (owner.Type == SQLObject.TABLE)
                                    tabnamesWhere = "t.CREATOR = '" + EscapeSqlLiteral(owner.Owner) + "' AND t.NAME = '" + EscapeSqlLiteral(owner.Name) + "'";
                            }

                            // An empty fragment means no index was picked, and running the query
                            // would leave a bare WHERE.
                            if (!string.IsNullOrEmpty(tidsWhere))
                            {
                                // Joining SYSTABLESPACE on both name and database keeps only index
                                // spaces that exist as tablespace rows in the index's own
                                // database.
                                string query = "SELECT DISTINCT SYSIBM.RTRIM(i.INDEXSPACE) AS TSNAME FROM SYSIBM.SYSINDEXES i\r\n" +
                                    "INNER JOIN sysibm.systablespace ts\r\n" +
                                    "  ON ts.name = i.INDEXSPACE\r\n" +
                                    "  AND ts.dbname = i.dbname\r\n" +
                                    "WHERE " + tidsWhere;

                                // The reader from this query is left behind when the table query
                                // below reassigns dr.
                                dr = RootManager.ServerFirst.Connection.ExecuteReader(ref query);
                                while (dr.Read())
                                {
                                    // RTRIM in the query strips trailing blanks, so the name
                                    // matches tablespace names taken from the preview.
                                    var newNodeId = NodeId.Create((string)dr["TSNAME"], SQLObject.TABLESPACE);
                                    listResult.Add(newNodeId);
                                }
                            }
                            if (!string.IsNullOrEmpty(tabnamesWhere))
                            {
                                // Same join shape as the index query, but it takes each table's
                                // TSNAME within its database.
                                string query = "SELECT DISTINCT SYSIBM.RTRIM(TSNAME) AS TSNAME FROM SYSIBM.SYSTABLES t \r\n" +
                                    "INNER JOIN sysibm.systablespace ts\r\n" +
                                    "  ON ts.name = t.tsname\r\n" +
                                    "  AND ts.dbname = t.dbname\r\n" +
                                    "WHERE " + tabnamesWhere;

                                dr = RootManager.ServerFirst.Connection.ExecuteReader(ref query);
                                while (dr.Read())
                                {
                                    var newNodeId = NodeId.Create((string)dr["TSNAME"], SQLObject.TABLESPACE);
                                    listResult.Add(newNodeId);
                                }
                            }
                        }
                        else
                        {
                            // On this side only tables lead to tablespaces. Picked indexes add
                            // nothing here.
                            if (owner == null)
                            {
                                tabnamesWhere = String.Concat(previewFiltered.Where(mi => mi.Type == SQLObject.TABLE).Select(mi => new[] { "t.TABSCHEMA = '", EscapeSqlLiteral(mi.Schema), "' AND t.TABNAME = '", EscapeSqlLiteral(mi.Name), "'" }).JoinEnum(" OR "));
                            }
                            else
                            {
                                // An owner of any type other than TABLE leaves tabnamesWhere null
                                // and skips the query.
                                if (owner.Type == SQLObject.TABLE)
                                    tabnamesWhere = "t.TABSCHEMA = '" + EscapeSqlLiteral(owner.Owner) + "' AND t.TABNAME = '" + EscapeSqlLiteral(owner.Name) + "'";
                            }
                            if (!string.IsNullOrEmpty(tabnamesWhere))
                            {
                                // From version 9.7 the query unions plain tables with data
                                // partitions. Partition tablespace ids are turned into names
                                // through three outer joins, so a missing index or long space
                                // comes back as null. Older servers read SYSCAT.TABLES only,
                                // joined to SYSCAT.TABLESPACES.
                                string query = m_iRootMngr.ServerFirst.Connection.ServerVersion >= new CNSVersion(9, 7) ?
                                    "select * from(\r\n  SELECT tabschema, tabname, tbspace, index_tbspace, long_tbspace\r\n  FROM syscat.tables\r\n  union all\r\n" +
                                        "  select dp.TABSCHEMA, dp.TABNAME, ts.TBSPACE, ts2.TBSPACE, ts_long.TBSPACE\r\n  from syscat.datapartitions dp\r\n" +
                                        "  LEFT OUTER JOIN syscat.tablespaces ts\r\n        ON ts.tbspaceid = dp.tbspaceid\r\n" +
                                        "  LEFT OUTER JOIN syscat.tablespaces ts_long\r\n        on ts_long.tbspaceid = dp.long_tbspaceid\r\n" +
                                        "  LEFT OUTER JOIN syscat.tablespaces ts2\r\n        ON ts2.TBSPACEID = dp.INDEX_TBSPACEID) t\r\nWHERE {0}" :
                                    "SELECT SYSIBM.RTRIM(tabschema) AS tabschema, SYSIBM.RTRIM(tabname) AS TABNAME, t.tbspace, index_tbspace, long_tbspace, ts.datatype\r\n" +
                                    "FROM syscat.tables t\r\nINNER JOIN syscat.tablespaces ts\r\n  ON t.tbspace = ts.tbspace \r\nWHERE type IN ('T','U','S') AND {0}";
                                // Inserts the OR list of schema and name tests into the chosen
                                // query text.
                                query = string.Format(query, tabnamesWhere);
                                dr = RootManager.ServerFirst.Connection.ExecuteReader(ref query);
                                while (dr.Read())
                                {
                                    // Adds the tablespace named in one column of the current row.
                                    // A null column gives null through the as cast and is skipped.
                                    // For example, a row with TBSPACE USERSPACE1 and null index
                                    // and long spaces adds only USERSPACE1.
                                    Action<string> addTSpace = (field) =>
                                    {
                                        var tsName = dr[field] as string;
                                        if (!string.IsNullOrEmpty(tsName))
                                        {
                                            var newNodeId = NodeId.Create(tsName, SQLObject.TABLESPACE);
                                            listResult.Add(newNodeId);
                                        }
                                    };
                                    // Each table row can name up to three tablespaces, so all
                                    // three columns are checked.
                                    addTSpace("TBSPACE");
                                    addTSpace("INDEX_TBSPACE");
                                    addTSpace("LONG_TBSPACE");
                                }
                            }
                        }
                    }
                    break;
                case SQLObject.CONTAINER:
                    // Containers are only looked up for DB2LUW. For other types the result stays
                    // empty.
                    if (m_iRootMngr.ServerFirst.DBType == DBInd.DB2LUW)
                    {
                        // Collects quoted names, each with a leading ", ". The Length > 2 test and
                        // Substring(2) below remove the first separator. For example, TS1 then TS2
                        // give ", 'TS1', 'TS2'", which becomes "'TS1', 'TS2'".
                        var tsNames = "";
                        foreach (INodeMigrationInfo tsfInfo in GetIDsListPreview())
                        {
                            var info = tsfInfo;
                            // Only tablespaces marked for structure migration count here. Items
                            // marked only for data are ignored.
                            if (info.Type == SQLObject.TABLESPACE && info.MigrateStructure)
                            {
                                tsNames += String.Format(", '{0}'", EscapeSqlLiteral(info.Name));
                                // The cast throws InvalidCastException if a preview item is not a
                                // FilterNodeInfo. When the item's key object is a tablespace with
                                // a different name, that name is added to the list too.
                                var parentNodeId = ((FilterNodeInfo)tsfInfo).KeyObject;
                                if (parentNodeId.Type == SQLObject.TABLESPACE && info.Name != parentNodeId.Name)
                                {
                                    tsNames += String.Format(", '{0}'", EscapeSqlLiteral(parentNodeId.Name));
                                }
                            }
                        }
                        if (tsNames.Length > 2)
                        {
                            // Below version 9.1 tablespace snapshot data comes from the
                            // snap_get_tbsp table function. From 9.1 on it comes from the
                            // SYSIBMADM.SNAPTBSP view. Both filters drop tablespaces with
                            // TBSP_USING_AUTO_STORAGE equal to 1, so only the other tablespaces go
                            // on to the container lookup.
                            if (RootManager.ServerFirst.Connection.ServerVersion < new CNSVersion(9, 1))
                            {
                                tsNames = String.Format("SELECT sgt.tbsp_name\r\n" +
                                                        "FROM TABLE(snap_get_tbsp('',-2)) AS sgt\r\n" +
                                                        "WHERE TBSP_USING_AUTO_STORAGE <> 1 and sgt.tbsp_name IN ({0})", tsNames.Substring(2));
                            }
                            else
                            {
                                tsNames = String.Format("SELECT sgt.tbsp_name\r\n" +
                                                        "FROM SYSIBMADM.SNAPTBSP sgt\r\n" +
                                                        "WHERE TBSP_USING_AUTO_STORAGE <> 1 and sgt.tbsp_name IN ({0})", tsNames.Substring(2));
                            }
                            string concName;
                            // A failure is logged and not rethrown. Since dr is only assigned in
                            // this case, it stays null after a failure, concName stays empty and
                            // no containers are returned.
                            try
                            {
                                dr = RootManager.ServerFirst.Connection.ExecuteReader(ref tsNames);
                            }
                            catch (Exception ex)
                            {
                                RootManager.PLLogger.LogException(ex);
                            }

                            concName = "";
                            if (dr != null)
                            {
                                while (dr.Read())
                                {
                                    // Names read back from the server are escaped again before
                                    // they go into the container query.
                                    concName += String.Format(", '{0}'", EscapeSqlLiteral(Convert.ToString(dr["tbsp_name"])));
                                }
                            }
                            if (concName.Length > 2)
                            {
                                // The version split matches the one above: the SNAPSHOT_CONTAINER
                                // function before 9.1 and the SYSIBMADM.SNAPCONTAINER view after.
                                // Only the view query orders containers by partition number and
                                // container id.
                                if (RootManager.ServerFirst.Connection.ServerVersion < new CNSVersion(9, 1))
                                {
                                    concName = String.Format("SELECT CONTAINER_NAME\r\n" +
                                                             "                        FROM TABLE(SNAPSHOT_CONTAINER('',-2)) AS CS\r\n" +
                                                             "                        WHERE TABLESPACE_NAME IN ({0})", concName.Substring(2));
                                }
                                else
                                {
                                    concName = String.Format("SELECT CONTAINER_NAME\r\n" +
                                                             "                        FROM SYSIBMADM.SNAPCONTAINER CS\r\n" +
                                                             "                        WHERE TBSP_NAME IN ({0}) \r\n" +
                                                             "                        ORDER BY CS.DBPARTITIONNUM, CS.CONTAINER_ID", concName.Substring(2));
                                }
                                dr = RootManager.ServerFirst.Connection.ExecuteReader(ref concName);
                                while (dr.Read())
                                {
                                    // Each container path becomes a CONTAINER id. A null column
                                    // gives a null name through the as cast.
                                    var newNodeId = NodeId.Create(dr["CONTAINER_NAME"] as string, indType);
                                    if (!listResult.Contains(newNodeId))
                                        listResult.Add(newNodeId);
                                }
                            }
                        }
                    }
                    break;
                case SQLObject.DATABASE:
                    {
                        var indsChildWhere = "";
                        var tabsChildWhere = "";
                        // Databases are only looked up for DB2. Other types return an empty list.
                        if (m_iRootMngr.ServerFirst.DBType == DBInd.DB2)
                        {
                            foreach (INodeMigrationInfo tsfInfo in GetIDsListPreview())
                            {
                                var info = tsfInfo;
                                // A tablespace item adds the database held in its Schema, and a
                                // database item adds itself. A table item instead adds a catalog
                                // test to find its database. Other item types are ignored.
                                if (info.MigrateStructure || info.MigrateData || info.MigrateStructure)
                                {
                                    switch (info.Type)
                                    {
                                        case SQLObject.TABLESPACE:
                                            // For example, tablespace TS1 whose Schema is DB1 adds
                                            // database DB1.
                                            var dbwithts = NodeId.Create(info.Schema, SQLObject.DATABASE);
                                            if (!listResult.Contains(dbwithts))
                                                listResult.Add(dbwithts);
                                            break;
                                        case SQLObject.DATABASE:
                                            var dbWithTableOrIndex = NodeId.Create(info.Name, SQLObject.DATABASE);
                                            if (!listResult.Contains(dbWithTableOrIndex))
                                                listResult.Add(dbWithTableOrIndex);
                                            break;
                                        case SQLObject.TABLE:
                                            // Every term starts with " OR ", and Substring(4)
                                            // below removes the first one.
                                            tabsChildWhere += string.Format(" OR CREATOR = '{0}' AND NAME = '{1}'", EscapeSqlLiteral(info.Schema), EscapeSqlLiteral(info.Name));
                                            break;
                                    }
                                }
                            }
                            if (indsChildWhere.Length > 0)
                            {
                                var db2SysIndicesSql = string.Format("SELECT DISTINCT SYSIBM.RTRIM(DBNAME) AS DBNAME FROM SYSIBM.SYSINDEXES\r\nWHERE {0}", indsChildWhere.Substring(4));
                                dr = RootManager.ServerFirst.Connection.ExecuteReader(ref db2SysIndicesSql);
                                while (dr.Read())
                                {
                                    var dbwithind = NodeId.Create(dr["DBNAME"].ToString().TrimEnd(), SQLObject.DATABASE);
                                    if (!listResult.Contains(dbwithind))
                                        listResult.Add(dbwithind);
                                }
                            }
                            if (tabsChildWhere.Length > 0)
                            {
                                // WITH UR reads the catalog without waiting on locks. DBNAME is
                                // trimmed both in SQL and in code before the id is built.
                                var db2SysIndicesSql = string.Format("SELECT DISTINCT SYSIBM.RTRIM(DBNAME) AS DBNAME FROM SYSIBM.SYSTABLES\r\nWHERE {0} FOR READ ONLY WITH UR", tabsChildWhere.Substring(4));
                                dr = RootManager.ServerFirst.Connection.ExecuteReader(ref db2SysIndicesSql);
                                while (dr.Read())
                                {
                                    var dbwithind = NodeId.Create(dr["DBNAME"].ToString().TrimEnd(), SQLObject.DATABASE);
                                    if (!listResult.Contains(dbwithind))
                                        listResult.Add(dbwithind);
                                }
                            }
                        }
                    }
                    break;
                // Users and groups share one pass. The kind asked for picks GRANTEETYPE 'U' or 'G'
                // in the LUW queries and is the type of every id created.
                case SQLObject.USER:
                case SQLObject.GROUP:
                    {
                        bool isLuw = m_iRootMngr.ServerFirst.DBType == DBInd.DB2LUW;
                        // Column names of the table privilege catalog, which differ between DB2LUW
                        // and DB2.
                        string[] fieldsForTable = isLuw ? new[] { "TABSCHEMA", "TABNAME" } : new[] { "SCREATOR", "STNAME" };
                        List<string> tableWhereColl = new List<string>();
                        List<string> funcsWhereColl = new List<string>();
                        List<string> whereSeqColl = new List<string>();
                        List<string> whereResColl = new List<string>();
                        List<string> tspsesWhereColl = new List<string>();
                        string tableWhere = "";
                        string funcWhere = "";
                        string whereSeq = "";
                        string whereRes = "";
                        string whereTsps = "";
                        // Zero means a new batch must start on the next item. Each batch holds at
                        // most 300 items, which bounds the length of each generated query.
                        int maxCount = 0;
                        // The items come from the filter processor's own preview, not from
                        // GetIDsListPreview.
                        var previews = m_oFilterProcessor.AssembleIDsPreview();
                        foreach (INodeMigrationInfo info in previews)
                        {
                            // On the first item the fragments are empty, so nothing is stored and
                            // only the counter is set. After 300 items the counter is back at
                            // zero, so item 301 stores the first batch's fragments and starts new
                            // ones.
                            if (maxCount == 0)
                            {
                                maxCount = 300;
                                if (!string.IsNullOrEmpty(tableWhere))
                                    tableWhereColl.Add(tableWhere);
                                if (!string.IsNullOrEmpty(funcWhere))
                                    funcsWhereColl.Add(funcWhere);
                                if (!string.IsNullOrEmpty(whereSeq))
                                    whereSeqColl.Add(whereSeq);
                                if (!string.IsNullOrEmpty(whereRes))
                                    whereResColl.Add(whereRes);
                                if (!string.IsNullOrEmpty(whereTsps))
                                    tspsesWhereColl.Add(whereTsps);
                                tableWhere = "";
                                funcWhere = "";
                                whereSeq = "";
                                whereRes = "";
                                whereTsps = "";
                            }
                            // Only items marked for structure migration add privilege tests. Other
                            // items still count toward the batch size.
                            if (info.MigrateStructure)
                            {
                                switch (info.Type)
                                {
                                    case SQLObject.TABLE:
                                        // For example, table APP.ORDERS on DB2LUW adds " OR
                                        // TABSCHEMA = 'APP' AND TABNAME = 'ORDERS'".
                                        tableWhere += string.Format(" OR {0} = '{2}' AND {1} = '{3}'", fieldsForTable[0], fieldsForTable[1], EscapeSqlLiteral(info.Schema), EscapeSqlLiteral(info.Name));
                                        break;
                                    case SQLObject.FUNCTION:
                                        if (!isLuw)
                                            funcWhere += string.Format(" OR {0} = '{2}' AND {1} = '{3}'", "SCHEMA", "SPECIFICNAME", EscapeSqlLiteral(info.Schema), EscapeSqlLiteral(info.Name));
                                        break;
                                    case SQLObject.TABLESPACE:
                                        if (isLuw)
                                            whereTsps += string.Format(" OR {0} = '{1}'", "TBSPACE", EscapeSqlLiteral(info.Name));
                                        break;
                                    case SQLObject.SEQUENCE:
                                        if (!isLuw)
                                            whereSeq += string.Format(" OR {0} = '{2}' AND {1} = '{3}'", isLuw ? "" : "SCHEMA", isLuw ? "" : "NAME", EscapeSqlLiteral(info.Schema), EscapeSqlLiteral(info.Name));
                                        break;
                                    case SQLObject.TYPE:
                                        // Types are gathered on both sides, but the resource
                                        // privilege query below is built only for DB2.
                                        whereRes += string.Format(" OR {0} = '{2}' AND {1} = '{3}'", isLuw ? "" : "QUALIFIER", isLuw ? "" : "NAME", EscapeSqlLiteral(info.Schema), EscapeSqlLiteral(info.Name));
                                        break;
                                }
                            }
                            // Counts every preview item, whether or not it added a term.
                            maxCount--;
                        }

                        // Stores the last, partly filled batch, which the loop never stores
                        // itself.
                        if (!string.IsNullOrEmpty(tableWhere))
                            tableWhereColl.Add(tableWhere);
                        if (!string.IsNullOrEmpty(funcWhere))
                            funcsWhereColl.Add(funcWhere);
                        if (!string.IsNullOrEmpty(whereSeq))
                            whereSeqColl.Add(whereSeq);
                        if (!string.IsNullOrEmpty(whereRes))
                            whereResColl.Add(whereRes);
                        if (!string.IsNullOrEmpty(whereTsps))
                            tspsesWhereColl.Add(whereTsps);

                        if (tableWhereColl.Count > 0)
                        {
                            foreach (var whc in tableWhereColl)
                            {
                                // Substring(4) removes the leading " OR ", and the brackets keep
                                // the OR list under the AND. DB2LUW filters on the grantee type
                                // asked for. DB2 drops grantees of type 'P' and does not tell
                                // users from groups.
                                string sbTable = m_iRootMngr.ServerFirst.DBType == DBInd.DB2LUW ? string.Format("SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE FROM SYSCAT.TABAUTH WHERE GRANTEETYPE = '{0}' AND ({1}) FOR READ ONLY WITH UR", indType == SQLObject.USER ? 'U' : 'G', whc.Substring(4)) :
                                    string.Format("SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE FROM SYSIBM.SYSTABAUTH WHERE GRANTEETYPE <> 'P' AND ({0}) FOR READ ONLY WITH UR", whc.Substring(4));
                                dr = RootManager.ServerFirst.Connection.ExecuteReader(ref sbTable);
                                while (dr.Read())
                                {
                                    var newNodeId = NodeId.Create(dr["GRANTEE"] as string, indType);
                                    if (!listResult.Contains(newNodeId))
                                        listResult.Add(newNodeId);
                                }
                            }
                        }
                        if (funcsWhereColl.Count > 0)
                        {
                            foreach (var wfc in funcsWhereColl)
                            {
                                // Routine privileges for the picked functions. The DB2 query
                                // leaves out rows whose EXECUTEAUTH is 'G'.
                                string sb = m_iRootMngr.ServerFirst.DBType == DBInd.DB2LUW ? string.Format("SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE FROM SYSCAT.ROUTINEAUTH WHERE GRANTEETYPE = '{0}' AND ({1})", indType == SQLObject.USER ? 'U' : 'G', wfc.Substring(4)) :
                                    string.Format("SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE FROM SYSIBM.SYSROUTINEAUTH WHERE EXECUTEAUTH<>'G' AND ({0})", wfc.Substring(4));
                                dr = RootManager.ServerFirst.Connection.ExecuteReader(ref sb);
                                while (dr.Read())
                                {
                                    var newNodeId = NodeId.Create(dr["GRANTEE"] as string, indType);
                                    if (!listResult.Contains(newNodeId))
                                        listResult.Add(newNodeId);
                                }
                            }
                        }
                        if (whereSeqColl.Count > 0)
                        {
                            foreach (var wsc in whereSeqColl)
                            {
                                // An empty text on DB2LUW means the query is skipped. On DB2 self
                                // grants are left out and the grantee type is matched.
                                string sb = m_iRootMngr.ServerFirst.DBType == DBInd.DB2LUW ? "" :
                                    string.Format("SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE FROM SYSIBM.SYSSEQUENCEAUTH WHERE GRANTOR<>GRANTEE AND GRANTEETYPE = '{0}' AND ({1})", indType == SQLObject.USER ? 'U' : 'G', wsc.Substring(4));
                                if (!string.IsNullOrEmpty(sb))
                                {
                                    dr = RootManager.ServerFirst.Connection.ExecuteReader(ref sb);
                                    while (dr.Read())
                                    {
                                        var newNodeId = NodeId.Create(dr["GRANTEE"] as string, indType);
                                        if (!listResult.Contains(newNodeId))
                                            listResult.Add(newNodeId);
                                    }
                                }
                            }
                        }
                        if (tspsesWhereColl.Count > 0)
                        {
                            foreach (var wtspc in tspsesWhereColl)
                            {
                                // Self grants, where grantor equals grantee, are left out. The OR
                                // list here is put in brackets, so AND binds to every term.
                                string sb = m_iRootMngr.ServerFirst.DBType == DBInd.DB2 ? "" :
                                    string.Format("SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE FROM syscat.TBSpaceAuth WHERE GRANTOR<>GRANTEE  AND GRANTEETYPE = '{0}' AND ({1}) FOR READ ONLY WITH UR", indType == SQLObject.USER ? 'U' : 'G', wtspc.Substring(4));
                                // The text is empty on DB2, where no tablespace terms were
                                // gathered.
                                if (!string.IsNullOrEmpty(sb))
                                {
                                    dr = RootManager.ServerFirst.Connection.ExecuteReader(ref sb);
                                    while (dr.Read())
                                    {
                                        var newNodeId = NodeId.Create(dr["GRANTEE"] as string, indType);
                                        if (!listResult.Contains(newNodeId))
                                            listResult.Add(newNodeId);
                                    }
                                }
                            }
                        }
                        if (whereResColl.Count > 0)
                        {
                            foreach (var wrc in whereResColl)
                            {
                                // Resource privileges for the picked types. Rows whose AUTHHOWGOT
                                // is 'S' are left out, and DB2LUW gets no query.
                                string sb = m_iRootMngr.ServerFirst.DBType == DBInd.DB2LUW ? "" :
                                    string.Format("SELECT SYSIBM.RTRIM(GRANTEE) AS GRANTEE FROM SYSIBM.SYSRESAUTH WHERE AUTHHOWGOT <> 'S' AND GRANTEETYPE = '{0}' AND ({1})", indType == SQLObject.USER ? 'U' : 'G', wrc.Substring(4));
                                if (!string.IsNullOrEmpty(sb))
                                {
                                    dr = RootManager.ServerFirst.Connection.ExecuteReader(ref sb);
                                    while (dr.Read())
                                    {
                                        var newNodeId = NodeId.Create(dr["GRANTEE"] as string, indType);
                                        if (!listResult.Contains(newNodeId))
                                            listResult.Add(newNodeId);
                                    }
                                }
                            }
                        }
                    }
                    break;
                case SQLObject.STOGROUP:
                    // DB2 gathers storage groups from four sources: checked targets, tablespace
                    // parts, index parts and databases.
                    if (m_iRootMngr.ServerFirst.DBType == DBInd.DB2)
                    {
                        // Storage groups already checked in the target are kept as they are.
                        foreach (var target in GetCheckedIDsListTarget(true))
                        {
                            if (target.Type == SQLObject.STOGROUP)
                            {
                                if (!listResult.Contains(target))
                                    listResult.Add(target);
                            }
                        }

                        // Maps each database name, taken from a tablespace's Schema, to its
                        // distinct picked tablespace names, so one test per database can list all
                        // of its tablespaces.
                        Dictionary<string, IList<string>> filteredTablespacesPreview = new Dictionary<string, IList<string>>();
                        foreach (var mi in GetIDsListPreview())
                        {
                            if ((mi.Type == SQLObject.TABLESPACE) && mi.MigrateStructure)
                            {
                                if (filteredTablespacesPreview.ContainsKey(mi.Schema))
                                {
                                    if (!filteredTablespacesPreview[mi.Schema].Contains(mi.Name))
                                        filteredTablespacesPreview[mi.Schema].Add(mi.Name);
                                }
                                else
                                {
                                    filteredTablespacesPreview.Add(mi.Schema, new List<string>());
                                    filteredTablespacesPreview[mi.Schema].Add(mi.Name);
                                }
                            }
                        }

                        string whereClause = string.Empty;

                        foreach (string dbName in filteredTablespacesPreview.Keys)
                        {
                            string tsNames = string.Empty;
                            // Each name is quoted and gets a leading ", ".
                            for (int tsIndex = 0; tsIndex < filteredTablespacesPreview[dbName].Count; tsIndex++)
                            {
                                tsNames += string.Format(", '{0}'", EscapeSqlLiteral(filteredTablespacesPreview[dbName][tsIndex]));
                            }
                            // Every key gets a name when it is added, so the list is never empty
                            // and Substring(2) has a separator to remove.
                            tsNames = tsNames.Substring(2);
                            // For example, DB1 with TS1 and TS2 gives "OR (DBNAME = 'DB1' AND
                            // TSNAME IN ('TS1', 'TS2'))". Substring(3) below strips the first "OR
                            // ".
                            whereClause += string.Format("OR (DBNAME = '{0}' AND TSNAME IN ({1}))", EscapeSqlLiteral(dbName), tsNames);
                        }
                        if (whereClause.Length > 0)
                        {
                            whereClause = whereClause.Substring(3);
                            string db2SysTablePart =
                                string.Format("SELECT DISTINCT STORNAME FROM SYSIBM.SYSTABLEPART WHERE {0}", whereClause);
                            dr = RootManager.ServerFirst.Connection.ExecuteReader(ref db2SysTablePart);
                            while (dr.Read())
                            {
                                // STORNAME is not trimmed here. A null value becomes an empty
                                // string through DBNull.ToString.
                                var newNodeId = NodeId.Create(dr["STORNAME"].ToString(), SQLObject.STOGROUP);
                                if (!listResult.Contains(newNodeId))
                                    listResult.Add(newNodeId);
                            }
                        }

                        whereClause = "";
                        foreach (var mi in GetIDsListPreview())
                        {
                            if (mi.Type == SQLObject.INDEX && mi.MigrateStructure)
                            {
                                // Index parts name a storage group for each picked index, matched
                                // on IXCREATOR and IXNAME.
                                whereClause += string.Format(" OR IXCREATOR = '{0}' AND IXNAME = '{1}'", EscapeSqlLiteral(mi.Schema), EscapeSqlLiteral(mi.Name));
                            }
                        }
                        if (whereClause.Length > 0)
                        {
                            var db2Sql = string.Format("SELECT SYSIBM.RTRIM(STORNAME) as storname FROM SYSIBM.SYSINDEXPART WHERE {0}", whereClause.Substring(4));
                            dr = RootManager.ServerFirst.Connection.ExecuteReader(ref db2Sql);
                            while (dr.Read())
                            {
                                // The single column is read by position and trimmed in code.
                                var newNodeId = NodeId.Create(dr[0].ToString().TrimEnd(), SQLObject.STOGROUP);
                                if (!listResult.Contains(newNodeId))
                                    listResult.Add(newNodeId);
                            }
                        }

                        whereClause = "";
                        foreach (var mi in GetIDsListPreview())
                        {
                            if (mi.Type == SQLObject.DATABASE && mi.MigrateStructure)
                            {
                                // Picked databases add their default storage group from
                                // SYSDATABASE.
                                whereClause += string.Format(", '{0}'", EscapeSqlLiteral(mi.Name));
                            }
                        }
                        if (whereClause.Length > 0)
                        {
                            var db2Sql = string.Format("SELECT DISTINCT SYSIBM.RTRIM(STGROUP) as STGROUP FROM SYSIBM.SYSDATABASE WHERE NAME IN ({0})", whereClause.Substring(2));
                            dr = RootManager.ServerFirst.Connection.ExecuteReader(ref db2Sql);
                            while (dr.Read())
                            {
                                var newNodeId = NodeId.Create(dr["STGROUP"].ToString(), SQLObject.STOGROUP);
                                if (!listResult.Contains(newNodeId))
                                    listResult.Add(newNodeId);
                            }
                        }
                    }
                    else if (m_iRootMngr.ServerFirst.DBType == DBInd.DB2LUW && m_iRootMngr.ServerFirst.Connection.ServerVersion.Major >= 10)
                    {
                        // For DB2LUW from major version 10, checked target storage groups are kept
                        // and the picked tablespaces add their storage group names.
                        foreach (var target in GetCheckedIDsListTarget(true))
                        {
                            if (target.Type == SQLObject.STOGROUP)
                            {
                                if (!listResult.Contains(target))
                                    listResult.Add(target);
                            }
                        }

                        string whereClause = "";
                        foreach (var mi in GetIDsListPreview())
                        {
                            if (mi.Type == SQLObject.TABLESPACE && mi.MigrateStructure)
                            {
                                whereClause += string.Format(" OR TBSPACE = '{0}'", EscapeSqlLiteral(mi.Name));
                            }
                        }
                        if (whereClause.Length > 0)
                        {
                            // SGNAME IS NOT NULL keeps out tablespaces that have no storage group.
                            var db2Sql = string.Format("SELECT SYSIBM.RTRIM(SGNAME) as SGNAME FROM SYSCAT.TABLESPACES WHERE SGNAME IS NOT NULL AND ({0})", whereClause.Substring(4));
                            dr = RootManager.ServerFirst.Connection.ExecuteReader(ref db2Sql);
                            while (dr.Read())
                            {
                                var newNodeId = NodeId.Create(dr[0].ToString(), SQLObject.STOGROUP);
                                if (!listResult.Contains(newNodeId))
                                    listResult.Add(newNodeId);
                            }
                        }
                    }
                    break;
                // sql collects one SELECT per source, and the where strings collect OR terms per
                // source.
                case SQLObject.BUFFERPOOL:
                    var sql = "";
                    var whereIndexes = "";
                    var whereRows = "";
                    var whereSimpleTableSpaces = "";
                    foreach (var mi in GetIDsListPreview())
                    {
                        // Statistics-only items count here too, unlike in most other cases.
                        if (mi.MigrateStructure || mi.MigrateStatistics || mi.MigrateData)
                        {
                            switch (mi.Type)
                            {
                                case SQLObject.DATABASE:
                                    whereRows += string.Format(" OR NAME = '{0}'", EscapeSqlLiteral(mi.Name));
                                    break;
                                case SQLObject.TABLESPACE:
                                    // DB2 matches a tablespace by database and name. DB2LUW
                                    // matches by tablespace name only.
                                    if (RootManager.DBType == DBInd.DB2)
                                        whereSimpleTableSpaces += string.Format(" OR DBNAME = '{0}' AND NAME = '{1}'", EscapeSqlLiteral(mi.Schema), EscapeSqlLiteral(mi.Name));
                                    else if (RootManager.DBType == DBInd.DB2LUW)
                                        whereSimpleTableSpaces += string.Format(" OR TBSPACE = '{0}'", EscapeSqlLiteral(mi.Name));
                                    break;
                                case SQLObject.INDEX:
                                    if (RootManager.DBType == DBInd.DB2)
                                        whereIndexes += string.Format(" OR CREATOR = '{0}' AND NAME = '{1}'", EscapeSqlLiteral(mi.Schema), EscapeSqlLiteral(mi.Name));
                                    break;
                            }
                        }
                    }
                    sql = "";
                    // On DB2LUW only tablespace terms can build a query. On DB2 any of the three
                    // kinds of term is enough.
                    if ((RootManager.DBType == DBInd.DB2LUW ? whereSimpleTableSpaces : string.Concat(whereRows, whereIndexes, whereSimpleTableSpaces)).Length > 0)
                    {
                        // On LUW only tablespace terms are used. If only database or index items
                        // were picked, whereSimpleTableSpaces is empty and the query is skipped.
                        if (RootManager.DBType == DBInd.DB2LUW)
                            sql += string.Format("SELECT DISTINCT BP.BPNAME AS BPOOL\r\n" +
                                "FROM SYSCAT.TABLESPACES T\r\n" +
                                "INNER JOIN SYSCAT.BUFFERPOOLS BP ON T.BUFFERPOOLID = BP.BUFFERPOOLID\r\n" +
                                "WHERE {0}", whereSimpleTableSpaces.Substring(4));
                        else if (RootManager.DBType == DBInd.DB2)
                        {
                            // Every part starts with " UNION ". The leading seven characters are
                            // removed after all parts are added, and UNION drops duplicate pool
                            // names. For example, with only indexes picked, sql starts as " UNION
                            // SELECT BPOOL FROM SYSIBM.SYSINDEXES WHERE ..." and is cut to the
                            // bare SELECT.
                            if (whereRows.Length > 0)
                            {
                                sql += string.Format(" UNION SELECT BPOOL\r\nFROM SYSIBM.SYSDATABASE\r\nWHERE {0}", whereRows.Substring(4));
                                //That is the problem of separate index bufferpool for DB2Zos - in old versions database could has only one BUFFERPOOL, from v 9.0 - INDEXBP
                                if (RootManager.ServerFirst.Connection.ServerVersion >= new CNSVersion(9, 0, 0))
                                    sql += string.Format(" UNION SELECT INDEXBP as BPOOL\r\nFROM SYSIBM.SYSDATABASE\r\nWHERE {0}", whereRows.Substring(4));
                            }
                            // Picked indexes add the buffer pool each one uses.
                            if (whereIndexes.Length > 0)
                                sql += string.Format(" UNION SELECT BPOOL\r\nFROM SYSIBM.SYSINDEXES\r\nWHERE {0}", whereIndexes.Substring(4));
                            // Picked tablespaces add the buffer pool each one uses.
                            if (whereSimpleTableSpaces.Length > 0)
                                sql += string.Format(" UNION SELECT BPOOL\r\nFROM SYSIBM.SYSTABLESPACE\r\nWHERE {0}", whereSimpleTableSpaces.Substring(4));
                            sql = sql.Substring(7);
                        }
                        dr = RootManager.ServerFirst.Connection.ExecuteReader(ref sql);
                        while (dr.Read())
                        {
                            // Pool names are trimmed before the id is built.
                            var newNodeId = NodeId.Create(dr["BPOOL"].ToString().TrimEnd(), SQLObject.BUFFERPOOL);
                            if (!listResult.Contains(newNodeId))
                                listResult.Add(newNodeId);
                        }
                    }
                    break;
                case SQLObject.PAGESET:
                    // Partition groups are only looked up for DB2LUW. The database partition group
                    // of each picked tablespace becomes a PAGESET id.
                    if (m_iRootMngr.ServerFirst.DBType == DBInd.DB2LUW)
                    {
                        List<string> filteredTablespaces = new List<string>();
                        foreach (var mi in GetIDsListPreview())
                        {
                            if ((mi.Type == SQLObject.TABLESPACE) && mi.MigrateStructure)
                            {
                                filteredTablespaces.Add(mi.Name);
                            }
                        }

                        string tsNames = string.Empty;
                        if (filteredTablespaces.Count > 0)
                        {
                            foreach (string tsInd in filteredTablespaces)
                            {
                                // Builds a quoted IN list. Substring(2) then removes the first ",
                                // ".
                                tsNames += string.Format(", '{0}'", EscapeSqlLiteral(tsInd));
                            }
                            tsNames = tsNames.Substring(2);

                            string db2Sql =
                                string.Format(
                                    "select distinct DBPGNAME \r\nfrom syscat.tablespaces t\r\nwhere t.TBSPACE IN ({0})", tsNames);
                            dr = RootManager.ServerFirst.Connection.ExecuteReader(ref db2Sql);
                            while (dr.Read())
                            {
                                var newNodeId = NodeId.Create(dr[0].ToString(), SQLObject.PAGESET);
                                if (!listResult.Contains(newNodeId))
                                    listResult.Add(newNodeId);
                            }
                        }
                    }
                    break;
                case SQLObject.CATALOG:
                    // For DB2 only, picked storage groups lead to their catalog names, read from
                    // SYSSTOGROUP.
                    if (m_iRootMngr.ServerFirst.DBType == DBInd.DB2)
                    {
                        string whereClause = "";
                        foreach (INodeMigrationInfo nmi in GetIDsListPreview())
                        {
                            if (nmi.Type == SQLObject.STOGROUP && nmi.MigrateStructure)
                            {
                                whereClause += String.Format(", '{0}'", EscapeSqlLiteral(nmi.Name));
                            }
                        }
                        if (whereClause.Length > 0)
                        {
                            // DISTINCT and the set both keep a catalog shared by several storage
                            // groups from appearing twice.
                            var db2Sql = string.Format("SELECT DISTINCT SYSIBM.RTRIM(sg.vcatname) as vcatname FROM SYSIBM.SYSSTOGROUP sg WHERE sg.NAME IN ({0})", whereClause.Substring(2));
                            dr = RootManager.ServerFirst.Connection.ExecuteReader(ref db2Sql);
                            while (dr.Read())
                            {
                                var newNodeId = NodeId.Create(dr["VCATNAME"].ToString(), SQLObject.CATALOG);
                                if (!listResult.Contains(newNodeId))
                                    listResult.Add(newNodeId);
                            }
                        }
                    }
                    break;
                case SQLObject.SCHEMA:
                    // Lists the item kinds that sit under a schema. Only a migrated item of one of
                    // these kinds adds its schema.
                    var lChildren = new List<SQLObject>();
                    lChildren.Add(SQLObject.TYPE);
                    lChildren.Add(SQLObject.FUNCTION);
                    lChildren.Add(SQLObject.INDEX);
                    lChildren.Add(SQLObject.ALIAS);
                    lChildren.Add(SQLObject.SEQUENCE);
                    lChildren.Add(SQLObject.TABLE);
                    lChildren.Add(SQLObject.CONSTRAINT);
                    lChildren.Add(SQLObject.VIEW);
                    lChildren.Add(SQLObject.TRIGGER);
                    lChildren.Add(SQLObject.SENSITIVEDATA);
                    lChildren.Add(SQLObject.POLICY);
                    lChildren.Add(SQLObject.PROCEDURE);
                    lChildren.Add(SQLObject.ROLE);
                    // DB2LUW adds further kinds that live under a schema. Other types add SYNONYM
                    // instead.
                    if (RootManager.DBType == DBInd.DB2LUW)
                    {
                        lChildren.Add(SQLObject.PERMISSION);
                        lChildren.Add(SQLObject.CONTROL);
                        lChildren.Add(SQLObject.HISTORYTABLE);
                        lChildren.Add(SQLObject.METHOD);
                        lChildren.Add(SQLObject.JARFILE);
                        lChildren.Add(SQLObject.VARIABLE);
                        lChildren.Add(SQLObject.MODULE);
                        lChildren.Add(SQLObject.NICKNAME);
                        lChildren.Add(SQLObject.WRAPPER);
                        lChildren.Add(SQLObject.MASK);
                    }
                    else
                        lChildren.Add(SQLObject.SYNONYM);

                    foreach (INodeMigrationInfo nmi in GetIDsListPreview())
                    {
                        // Walks up from the item's key to its schema. Items with no schema
                        // ancestor are skipped.
                        NodeId nod = nmi.KeyObject.GetParent(SQLObject.SCHEMA);
                        if (nod != null)
                        {
                            // Structure or data marks count. Statistics-only items do not add
                            // their schema.
                            if (nmi.MigrateStructure || nmi.MigrateData)
                            {
                                if (lChildren.Contains(nmi.Type))
                                    if (!listResult.Contains(nod))
                                        listResult.Add(nod);
                            }
                        }
                    }
                    break;

            }
            // Copies the set into a new list for the caller.
            return listResult.ToList();
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal. For example,
        /// it's becomes it''s. Null stays null, and string.Format writes a null argument as an
        /// empty string.
        /// </summary>
        private static string EscapeSqlLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
    }
}
