/*
 * Reads the DB2 system catalog and pairs each table, index or tablespace with the storage object
 * it belongs to, adding one ObjectAndItsSpace per pairing to the caller's list. Each nested loader
 * supplies a catalog query with a {0} slot, the column names used to filter it and the object kind
 * it reports. Its Process method builds the query text once per WHERE clause format, runs it and
 * turns every row into entries appended to ilist. The LUW loaders read syscat views and the z/OS
 * loaders read sysibm tables. For tables and indexes the tablespace is the space; the tablespace
 * loaders invert this, so the bufferpool or storage group is the object and the tablespace is the
 * space.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using static DorleRia.Schema.DB2.DBModel.CNS2Loader;
using static DorleRia.Schema.DB2.DBModel.CNS2Loader.LimitationsGenerator;

namespace DorleRia.Schema.DB2.DBModel
{
    public partial class CNS2FilterComponent : CNS2FilterComponentBase, IFilterComponent
    {
        private partial class ObjectsAndTheirSpacesLoader_TableLUW : ObjectsAndTheirSpacesLoader
        {
            /// <summary>
            /// Callers share this one instance, so the ServerVersion that Process stores here is
            /// shared as well and holds the version of the connection processed last.
            /// </summary>
            private static readonly ObjectsAndTheirSpacesLoader_TableLUW s_Instance = new ObjectsAndTheirSpacesLoader_TableLUW();

            protected override string Query
            {
                get
                {
                    // Version 9 and later use a query that can return several rows per table, one
                    // per data partition; older servers get exactly one row per table.
                    if (ServerVersion.Major >= 9)
                    {
                        // The filter slot sits inside the CTE, where t is syscat.tables. Each data
                        // partition gets its own row, and its own tablespace wins over the table's
                        // tbspace. The index tablespace appears only on partition 0 or on a row
                        // with no partition, so it is reported once per table. Example: partitions
                        // 0, 1 and 2 give three rows, but only the first carries INDEX_TBSPACE.
                        // The long tablespace comes from the partition only when it differs from
                        // the partition's data tablespace; otherwise the table's long_tbspace is
                        // used.
                        return
    @"
WITH qtables AS (
  SELECT t.tabschema, t.tabname, t.tbspace, t.index_tbspace, t.long_tbspace  
  FROM syscat.tables t 
  WHERE type IN ('T','U','S'){0}
  ORDER BY t.tabschema, t.tabname )

SELECT
  SYSIBM.RTRIM(t.tabschema) AS TABSCHEMA, SYSIBM.RTRIM(t.tabname) AS TABNAME,
  dp.datapartitionid,
  COALESCE(ts.tbspace, ts2.tbspace) as tbspace,
  CASE WHEN dp.datapartitionid = 0 OR dp.datapartitionid is null THEN t.index_tbspace ELSE NULL END AS index_tbspace,
  COALESCE(ts_long.tbspace, t.long_tbspace) as long_tbspace,
  COALESCE(ts.DATATYPE, ts2.DATATYPE) as datatype

FROM qtables t
LEFT OUTER JOIN syscat.datapartitions dp 
        ON t.tabname = dp.tabname and dp.tabschema = t.tabschema
LEFT OUTER JOIN syscat.tablespaces ts
        ON ts.tbspaceid = dp.tbspaceid
LEFT OUTER JOIN syscat.tablespaces ts_long
        ON dp.long_tbspaceid <> dp.tbspaceid
        AND ts_long.tbspaceid = dp.long_tbspaceid
LEFT OUTER JOIN syscat.tablespaces ts2
        ON ts2.tbspace = t.tbspace";
                    }
                    else
                    {
                        // Because of the inner join, a table whose tbspace has no matching
                        // syscat.tablespaces row returns no row at all.
                        return
@"
SELECT SYSIBM.RTRIM(tabschema) AS tabschema, SYSIBM.RTRIM(tabname) AS TABNAME, t.tbspace, index_tbspace, long_tbspace, ts.datatype
FROM syscat.tables t
INNER JOIN syscat.tablespaces ts
  ON t.tbspace = ts.tbspace 
WHERE type IN ('T','U','S'){0}
ORDER BY tabschema, tabname";
                    }
                }
            }

            /// <summary>
            /// The t alias resolves to syscat.tables in both versions of the query, so the same
            /// filter columns work for either.
            /// </summary>
            protected override string SchemaField { get { return "t.tabschema"; } }
            protected override string NameField { get { return "t.tabname"; } }
            protected override string TypeField { get { return "'T'"; } }

            public override SQLObject Type { get { return SQLObject.Table; } }

            public override void Process(IList<ObjectAndItsSpace> ilist, ICNSConnection iConn, IList<WhereClauseFormat> ilistWHEREClauseFormat)
            {
                // Query branches on ServerVersion, so it is taken from the connection here, before
                // any query text is built in the loop below.
                ServerVersion = iConn.ServerVersion;

                foreach (var wherePair in ilistWHEREClauseFormat)
                {
                    // Each clause format runs its own query, and rows from all of them pile up in
                    // ilist with no duplicate check, so overlapping clauses can add the same pair
                    // twice.
                    string strCommand = FormatQuery(wherePair.Text);
                    CNSDataReader r = new CNSDataReader(iConn.ExecuteReader(ref strCommand));
                    while (r.Read())
                    {
                        // The first two columns are read by position and trimmed of trailing
                        // blanks before they form the schema-qualified table id.
                        NodeId tableId = NodeId.Create(((string)r[0]).TrimEndDB2Name(), SQLObject.Schema, ((string)r[1]).TrimEndDB2Name(), SQLObject.Table);
                        // One row can add up to three entries: the data space with no label, then
                        // the index space and the long space, each only when its column is not
                        // null.
                        if (r["TBSPACE"] != DBNull.Value)
                        {
                            CNS2TablespaceIDWrapper ts = new CNS2TablespaceIDWrapper();
                            ts.SetDataType(r["DATATYPE"].ToString()[0]);
                            ts.FullID = NodeId.Create(((string)r["TBSPACE"]).TrimEndDB2Name(), SQLObject.Tablespace);
                            ilist.Add(new ObjectAndItsSpace(tableId, ts, null));
                        }
                        // On version 9 and later this branch fires only for partition 0 or an
                        // unpartitioned row, as the query decides.
                        if (r["INDEX_TBSPACE"] != DBNull.Value)
                        {
                            CNS2TablespaceIDWrapper ts = new CNS2TablespaceIDWrapper();
                            // The index and long entries reuse the data tablespace's DATATYPE,
                            // because the query returns only that one type column; only its first
                            // character is kept.
                            ts.SetDataType(r["DATATYPE"].ToString()[0]);
                            ts.FullID = NodeId.Create(((string)r["INDEX_TBSPACE"]).TrimEndDB2Name(), SQLObject.Tablespace);
                            ilist.Add(new ObjectAndItsSpace(tableId, ts, "index space"));
                        }
                        if (r["LONG_TBSPACE"] != DBNull.Value)
                        {
                            CNS2TablespaceIDWrapper ts = new CNS2TablespaceIDWrapper();
                            ts.SetDataType(r["DATATYPE"].ToString()[0]);
                            ts.FullID = NodeId.Create(((string)r["LONG_TBSPACE"]).TrimEndDB2Name(), SQLObject.Tablespace);
                            ilist.Add(new ObjectAndItsSpace(tableId, ts, "long space"));
                        }
                    }

                }

            }
        }

        /// <summary>
        /// Lists the tablespace of each user-defined index, and only on servers of version 9 or
        /// later.
        /// </summary>
        private class ObjectsAndTheirSpacesLoader_IndexLUW : ObjectsAndTheirSpacesLoader
        {
            private ObjectsAndTheirSpacesLoader_IndexLUW()
            {
            }

            private static readonly ObjectsAndTheirSpacesLoader_IndexLUW s_Instance = new ObjectsAndTheirSpacesLoader_IndexLUW();
            public static ObjectsAndTheirSpacesLoader_IndexLUW Instance
            {
                get { return s_Instance; }
            }

            protected override string Query
            {
                get
                {
                    // Default definitions of these indexes involve the system tables:
                    // SYSCAT.TABAUTH
                    // SYSCAT.EVENTMNTR
                    // SYSIBM.SYSTABLES
                    // Unfortunately there are no quick ways of detecting that and filtering them, so we had to introduce a filter on subordinate tables, tabconst, and uniquerule
                    return
@"
SELECT SYSIBM.RTRIM(indschema), indname, ts.tbspace, ts.datatype
FROM syscat.indexes i
INNER JOIN syscat.tables t
  ON  t.tabschema = i.tabschema
  AND t.tabname = i.tabname
LEFT OUTER JOIN syscat.tabconst tc
  ON  tc.tabschema = i.indschema
  AND tc.tabname = i.tabname
  AND tc.constname = i.indname
LEFT OUTER JOIN syscat.tablespaces ts
  ON  ts.tbspaceid = i.tbspaceid
WHERE i.user_defined = 1
  AND ( t.type <> 'N' OR ( tc.constname IS NULL AND i.uniquerule <> 'P' ) ){0}
ORDER BY indschema, indname
";
                }
            }

            protected override string SchemaField { get { return "indschema"; } }
            protected override string NameField { get { return "indname"; } }
            protected override string TypeField { get { return "'I'"; } }

            public override SQLObject Type { get { return SQLObject.Index; } }

            /// <summary>
            /// On older servers ilist is left exactly as it came in.
            /// </summary>
            public override void Process(IList<ObjectAndItsSpace> ilist, ICNSConnection iConn, IList<WhereClauseFormat> ilistWHEREClauseFormat)
            {
                // Only v9 supports indexes in other tablespaces ("IX" in syscat.tablespaces)
                if (iConn.ServerVersion.Major < 9)
                    return;

                foreach (var wherePair in ilistWHEREClauseFormat)
                {
                    string strCommand = FormatQuery(wherePair.Text);
                    CNSDataReader r = new CNSDataReader(iConn.ExecuteReader(ref strCommand));
                    while (r.Read())
                    {
                        // The schema column has no alias, so both columns are read by position;
                        // the index name is trimmed here rather than in SQL.
                        NodeId indexId = NodeId.Create(((string)r[0]).TrimEndDB2Name(), SQLObject.Schema, ((string)r[1]).TrimEndDB2Name(), SQLObject.Index);

                        // TBSPACE is null when the left join finds no tablespace for i.tbspaceid,
                        // and such an index adds nothing. Unlike the table loader, this name is
                        // used as read, without trimming.
                        if (r["TBSPACE"] != DBNull.Value)
                        {
                            CNS2TablespaceIDWrapper ts = new CNS2TablespaceIDWrapper();
                            ts.FullID = NodeId.Create(r["TBSPACE"].ToString(), SQLObject.Tablespace);
                            ts.SetDataType(r["DATATYPE"].ToString()[0]);
                            ilist.Add(new ObjectAndItsSpace(indexId, ts));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pairs each z/OS table with its database-qualified tablespace, recording the tablespace's
        /// type, implicit flag, partition count and whether it holds tables.
        /// </summary>
        private class ObjectsAndTheirSpacesLoader_TableZOS : ObjectsAndTheirSpacesLoader
        {
            private ObjectsAndTheirSpacesLoader_TableZOS()
            {
            }

            private static readonly ObjectsAndTheirSpacesLoader_TableZOS s_Instance = new ObjectsAndTheirSpacesLoader_TableZOS();
            public static ObjectsAndTheirSpacesLoader_TableZOS Instance
            {
                get { return s_Instance; }
            }

            protected override string Query
            {
                get
                {
                    // The join matches on both tablespace name and database name, and DISTINCT
                    // drops repeated rows.
                    return
@"
SELECT DISTINCT SYSIBM.RTRIM(t.creator) as creator, t.name, SYSIBM.RTRIM(t.dbname) as dbname, SYSIBM.RTRIM(t.tsname) as tsname, 
  ts.type, ts.implicit, ts.partitions, ntables

FROM sysibm.systables t
JOIN sysibm.systablespace ts
    ON ts.name = t.tsname and ts.dbname = t.dbname

WHERE t.type IN ('T','M','X','G'){0}

ORDER BY creator, t.name
";
                }
            }

            protected override string SchemaField { get { return "t.creator"; } }
            protected override string NameField { get { return "t.name"; } }
            protected override string TypeField { get { return "'T'"; } }

            public override SQLObject Type { get { return SQLObject.Table; } }

            public override void Process(IList<ObjectAndItsSpace> ilist, ICNSConnection iConn, IList<WhereClauseFormat> ilistWHEREClauseFormat)
            {
                foreach (var wherePair in ilistWHEREClauseFormat)
                {
                    string strCommand = FormatQuery(wherePair.Text);
                    CNSDataReader r = new CNSDataReader(iConn.ExecuteReader(ref strCommand));
                    while (r.Read())
                    {
                        // The id is nested: a schema node built from the creator, and inside it a
                        // table node built from the name.
                        NodeId tableId = NodeId.Create(NodeId.Create(r[0].ToString(),
                            SQLObject.Schema),
                            NodeId.Create(r[1].ToString(),
                            SQLObject.Table));

                        // Every row adds exactly one entry, with no null checks; the inner join
                        // guarantees that the tablespace columns come from a matched row.
                        CNS2TablespaceIDWrapper ts = new CNS2TablespaceIDWrapper();
                        ts.FullID = NodeId.Create(NodeId.Create(r[2].ToString(), SQLObject.Database), NodeId.Create(r[3].ToString(), SQLObject.Tablespace));
                        ts.SetDataType(r["TYPE"].ToString()[0]);
                        // Implicit is true only for a leading 'Y'. Indexing [0] requires a
                        // non-empty value.
                        ts.Implicit = ((string)r["IMPLICIT"])[0] == 'Y';
                        // These unboxing casts work only when the provider returns Int16 values;
                        // any other numeric type throws InvalidCastException.
                        ts.CountPartitions = (short)r["PARTITIONS"];
                        // TableExist is true for any positive table count, so a value of 3 and a
                        // value of 1 are treated alike.
                        ts.TableExist = (short)r["NTABLES"] > 0;
                        ilist.Add(new ObjectAndItsSpace(tableId, ts, null));

                    }
                }
            }
        }

        /// <summary>
        /// Pairs each LUW tablespace with the bufferpool it uses, recording the tablespace's data
        /// type.
        /// </summary>
        private class ObjectsAndTheirBufferpoolLoader_TablespaceLUW : ObjectsAndTheirSpacesLoader
        {
            private ObjectsAndTheirBufferpoolLoader_TablespaceLUW()
            {
            }

            private static readonly ObjectsAndTheirBufferpoolLoader_TablespaceLUW s_Instance = new ObjectsAndTheirBufferpoolLoader_TablespaceLUW();
            public static ObjectsAndTheirBufferpoolLoader_TablespaceLUW Instance
            {
                get { return s_Instance; }
            }

            protected override string Query
            {
                get
                {
                    // Here {0} follows the join directly, with no WHERE clause ahead of it, while
                    // the other queries put it after an existing condition.
                    return
@"
SELECT t.TBSPACE, t.DATATYPE, b.BPNAME
FROM syscat.tablespaces t
INNER JOIN syscat.bufferpools b
ON t.BUFFERPOOLID = b.BUFFERPOOLID
{0}
ORDER BY t.TBSPACE, b.BPNAME
";
                }
            }

            /// <summary>
            /// Tablespaces have no schema, so a null schema column leaves only the name to filter
            /// on.
            /// </summary>
            protected override string SchemaField { get { return null; } }
            protected override string NameField { get { return "t.TBSPACE"; } }
            protected override string TypeField { get { return "'*'"; } }

            public override SQLObject Type { get { return SQLObject.Tablespace; } }

            public override void Process(IList<ObjectAndItsSpace> ilist, ICNSConnection iConn, IList<WhereClauseFormat> ilistWHEREClauseFormat)
            {
                foreach (var wherePair in ilistWHEREClauseFormat)
                {
                    string strCommand = FormatQuery(wherePair.Text);
                    CNSDataReader r = new CNSDataReader(iConn.ExecuteReader(ref strCommand));
                    while (r.Read())
                    {
                        // The bufferpool is the object and the tablespace is its space, the
                        // reverse of the table loaders; FIELD_SPACE_NAME labels the entry.
                        NodeId bufferpoolId = NodeId.Create(r["BPNAME"].ToString(), SQLObject.Bufferpool);

                        // The inner join already keeps tablespaces that have a bufferpool; this
                        // check also skips a null TBSPACE.
                        if (r["TBSPACE"] != DBNull.Value)
                        {
                            CNS2TablespaceIDWrapper ts = new CNS2TablespaceIDWrapper();
                            ts.FullID = NodeId.Create(r["TBSPACE"].ToString(), SQLObject.Tablespace);
                            ts.SetDataType(r["DATATYPE"].ToString()[0]);
                            ilist.Add(new ObjectAndItsSpace(bufferpoolId, ts, FIELD_SPACE_NAME));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pairs each z/OS tablespace with its bufferpool, using the same tablespace details as the
        /// z/OS table loader.
        /// </summary>
        private class ObjectsAndTheirBufferpoolLoader_TablespaceZOS : ObjectsAndTheirSpacesLoader
        {
            private ObjectsAndTheirBufferpoolLoader_TablespaceZOS()
            {
            }

            private static readonly ObjectsAndTheirBufferpoolLoader_TablespaceZOS s_Instance = new ObjectsAndTheirBufferpoolLoader_TablespaceZOS();
            public static ObjectsAndTheirBufferpoolLoader_TablespaceZOS Instance
            {
                get { return s_Instance; }
            }

            protected override string Query
            {
                get
                {
                    // The 1=1 gives {0} a condition to follow, so appended filter text joins the
                    // WHERE clause.
                    return
@"
SELECT DISTINCT SYSIBM.RTRIM(ts.bpool) as BPOOL, SYSIBM.RTRIM(ts.dbname) as dbname, SYSIBM.RTRIM(ts.name) as tsname, 
  ts.type, ts.implicit, ts.partitions, ts.ntables

FROM sysibm.systablespace ts 
WHERE 1=1{0}
ORDER BY tsname
";
                }
            }

            /// <summary>
            /// The database name is the schema-level filter column, because z/OS tablespaces are
            /// identified as database plus tablespace.
            /// </summary>
            protected override string SchemaField { get { return "ts.dbname"; } }
            protected override string NameField { get { return "ts.name"; } }
            protected override string TypeField { get { return "'*'"; } }

            public override SQLObject Type { get { return SQLObject.Tablespace; } }

            public override void Process(IList<ObjectAndItsSpace> ilist, ICNSConnection iConn, IList<WhereClauseFormat> ilistWHEREClauseFormat)
            {
                foreach (var wherePair in ilistWHEREClauseFormat)
                {
                    string strCommand = FormatQuery(wherePair.Text);
                    CNSDataReader r = new CNSDataReader(iConn.ExecuteReader(ref strCommand));
                    while (r.Read())
                    {
                        NodeId bufferpoolId = NodeId.Create(r["BPOOL"].ToString(), SQLObject.Bufferpool);

                        // No column is checked for null; every row adds one entry, built the same
                        // way as in the z/OS table loader.
                        CNS2TablespaceIDWrapper ts = new CNS2TablespaceIDWrapper();
                        ts.FullID = NodeId.Create(NodeId.Create(r["DBNAME"].ToString(), SQLObject.Database),
                            NodeId.Create(r["TSNAME"].ToString(), SQLObject.Tablespace));
                        ts.SetDataType(r["TYPE"].ToString()[0]);
                        ts.Implicit = ((string)r["IMPLICIT"])[0] == 'Y';
                        ts.CountPartitions = (short)r["PARTITIONS"];
                        ts.TableExist = (short)r["NTABLES"] > 0;
                        ilist.Add(new ObjectAndItsSpace(bufferpoolId, ts, FIELD_SPACE_NAME));
                    }
                }
            }
        }

        /// <summary>
        /// Pairs z/OS tablespaces with the storage group named in each of their partitions.
        /// </summary>
        private class ObjectsAndTheirStoGroupLoader_TablespaceZOS : ObjectsAndTheirSpacesLoader
        {
            private ObjectsAndTheirStoGroupLoader_TablespaceZOS()
            {
            }

            private static readonly ObjectsAndTheirStoGroupLoader_TablespaceZOS s_Instance = new ObjectsAndTheirStoGroupLoader_TablespaceZOS();
            public static ObjectsAndTheirStoGroupLoader_TablespaceZOS Instance
            {
                get { return s_Instance; }
            }

            protected override string Query
            {
                get
                {
                    // sysibm.systablepart has a row per partition, and there is no DISTINCT. A
                    // tablespace with four partitions in the same storage group therefore adds
                    // four identical pairs.
                    return
@"
SELECT SYSIBM.RTRIM(tp.DBNAME) DBNAME, SYSIBM.RTRIM(tp.tsname) tsname, SYSIBM.RTRIM(tp.STORNAME)  STORNAME
FROM sysibm.systablepart tp
WHERE 1 = 1{0}
ORDER BY tp.tsname
";
                }
            }

            protected override string SchemaField { get { return "tp.DBNAME"; } }
            protected override string NameField { get { return "tp.tsname"; } }
            protected override string TypeField { get { return "'*'"; } }

            public override SQLObject Type { get { return SQLObject.Tablespace; } }

            public override void Process(IList<ObjectAndItsSpace> ilist, ICNSConnection iConn, IList<WhereClauseFormat> ilistWHEREClauseFormat)
            {
                foreach (var wherePair in ilistWHEREClauseFormat)
                {
                    string strCommand = FormatQuery(wherePair.Text);
                    CNSDataReader r = new CNSDataReader(iConn.ExecuteReader(ref strCommand));
                    while (r.Read())
                    {
                        // The storage group becomes the object, and the database-qualified
                        // tablespace built below becomes its space.
                        NodeId storGroupId = NodeId.Create(r["STORNAME"].ToString(), SQLObject.StoGroup);

                        // Only FullID is set; the data type, implicit flag, partition count and
                        // table flag keep the wrapper's defaults.
                        CNS2TablespaceIDWrapper ts = new CNS2TablespaceIDWrapper();
                        ts.FullID = NodeId.Create(NodeId.Create(r["DBNAME"].ToString(), SQLObject.Database),
                            NodeId.Create(r["TSNAME"].ToString(), SQLObject.Tablespace));
                        ilist.Add(new ObjectAndItsSpace(storGroupId, ts, FIELD_SPACE_NAME));
                    }
                }
            }
        }
    }
}
