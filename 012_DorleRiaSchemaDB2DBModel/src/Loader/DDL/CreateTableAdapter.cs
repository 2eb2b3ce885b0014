/*
 * Builds a CNS2Table_UDB node from the parse tree of a CREATE TABLE statement.
 * ProcessStatementImpl first gives the table's schema the owner "SYSIBM" when that schema is in
 * the database model without an owner. FillNode then reads the tree clause by clause: query
 * options, a LIKE copy of another table, columns and constraints through child adapters,
 * organisation and clustering, tablespaces, distribution, compression, encoding and range
 * partitioning. Many reads fall back to the node's current value when a clause is missing, so
 * values already on the node survive unless the statement overrides them.
 */
using System;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.QP5;
using System.Collections.Generic;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL
{
    //<summary>
    // Extracts Table node data from parse tree.
    //</summary>
    public class CreateTableAdapter : BaseStatementAdapter<CNS2Table_UDB>
    {
        protected override void ProcessStatementImpl()
        {
            // Runs before FillNode and changes only the schema node, not the table.
            IfSchemaIsImplicitSetDefaultSchemaOwner();
            FillNode(Node);
        }

        private void IfSchemaIsImplicitSetDefaultSchemaOwner()
        {
            if (Node != null)
            {
                // NodeId.GetParent(SQLObject.SCHEMA) derives the schema's id from the table's id.
                // The owner is filled only when that schema is found and has none, so an owner
                // that is already set is kept.
                var schemaOwner = Context.Database.FindNode(NodeId.GetParent(SQLObject.SCHEMA)) as CNS2Schema;
                if (schemaOwner != null && schemaOwner.Owner == null)
                {
                    schemaOwner.Owner = "SYSIBM";
                }
            }
        }

        protected void FillNode(CNS2Table_UDB node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            // Marks the table as query-based when the statement has an AS query. ReadMQToptions
            // below returns at once unless Type is Query, so this test must come before that call.
            if (ParseInfo.SelectSingleItem("//TABLE/CREATE_AS/EXPR[@cat='query']").ElementExists())
            {
                node.Type = CNS2Table.TypeInd.Query;
            }

            ReadMQToptions(ParseInfo.SelectSingleItem("//TABLE"), ref node);
            // For CREATE ... LIKE, the named table is looked up by its schema-qualified name and
            // copied into this node before explicit columns and constraints are read. The source
            // must already be in the context and must implement ICNSCopyable.
            var pi = ParseInfo.SelectSingleItem("//TABLE/CREATE_LIKE/QNAME");
            if (pi.ElementExists())
            {
                var tableNodeName = pi.ReadNodeId(SQLObject.SCHEMA, null, SQLObject.TABLE).ToString();
                var srcTable = Context.FindNodeByName(tableNodeName);
                ((ICNSCopyable)(srcTable)).CopyTo(node);
                // A missing INCLUDING COLUMN DEFAULTS value reads as true, so copied defaults are
                // kept. Only an explicit false clears DataDefault on every copied column.
                bool columnDefaults = ParseInfo.SelectSingleItem("//TABLE/INCLUDING_COLUMN_DEFAULTS/@value").Value.ToBool(true);
                if (!columnDefaults)
                {
                    foreach (CNS2Column column in node.Columns)
                    {
                        column.DataDefault = null;
                    }
                }
                // Identity follows the same rule: only an explicit false resets each copied column
                // through SetColumnIdentityToDefaults.
                bool columnIdentity = ParseInfo.SelectSingleItem("//TABLE/INCLUDING_IDENTITY/@value").Value.ToBool(true);
                if (!columnIdentity)
                {
                    foreach (CNS2Column column in node.Columns)
                    {
                        var db2Column = column as CNS2Column;
                        SetColumnIdentityToDefaults(db2Column);
                    }
                }
            }

            // Columns get zero-based sequence numbers in parse-tree order, so three COLUMN_SPEC
            // items become SeqNo 0, 1 and 2.
            int i = 0;
            foreach (var columnPi in ParseInfo.SelectItems("//TABLE/COLUMN_SPEC"))
            {
                AddColumn(columnPi, i++);
            }

            // Each constraint is built by its own adapter and registered in the shared context.
            foreach (var cons in ParseInfo.SelectItems("//TABLE/CONSTRAINT"))
            {
                AddConstraint(cons);
            }

            // ROW is tested before COLUMN, and with neither under ORGANIZE_BY the organisation is
            // None.
            node.TableOrg = (ParseInfo.SelectSingleItem(".//TABLE/ORGANIZE_BY/ROW").ElementExists() ? CNS2Table_UDB.TableOrgInd.Row :
                            (ParseInfo.SelectSingleItem(".//TABLE/ORGANIZE_BY/COLUMN").ElementExists() ? CNS2Table_UDB.TableOrgInd.Column : CNS2Table_UDB.TableOrgInd.None));

            // INSERT_TIME wins over DIMENSIONS. Anything else, including KEY_SEQUENCE, leaves the
            // status None, and the key-sequence block below relies on that.
            node.ClusteredStatus = (ParseInfo.SelectSingleItem(".//TABLE/ORGANIZE_BY//INSERT_TIME").ElementExists() ? CNS2Table_UDB.TableClusteredInd.Time :
                                        (ParseInfo.SelectSingleItem(".//TABLE/ORGANIZE_BY//DIMENSIONS").ElementExists() ? CNS2Table_UDB.TableClusteredInd.Dimension : CNS2Table_UDB.TableClusteredInd.None));

            if (node.ClusteredStatus == CNS2Table_UDB.TableClusteredInd.Dimension)
            {
                int j = 0;
                // Each COLUMN_LIST becomes one dimension keyed by its zero-based position and
                // holds its column names in order, so two lists give keys 0 and 1.
                foreach (var dimensionPi in ParseInfo.SelectItems(".//TABLE/ORGANIZE_BY//DIMENSIONS/COLUMN_LIST"))
                {
                    node.Dimensions.Add(j, dimensionPi.SelectItems("./COLUMN/QNAME/@value").Select(cn => cn.Value).ToList());
                    j++;
                }
            }

            // Key-sequence organisation is read only when no clustering was found.
            if (node.ClusteredStatus == CNS2Table_UDB.TableClusteredInd.None)
            {
                var keyseqPi = ParseInfo.SelectSingleItem(".//TABLE/ORGANIZE_BY//KEY_SEQUENCE");
                if (keyseqPi.ElementExists())
                {
                    int j = 0;
                    foreach (var colseqPi in keyseqPi.SelectItems("./COLUMN_SPEC"))
                    {
                        string cName = colseqPi.SelectSingleItem("./QNAME/@value").Value;
                        // Missing STARTING FROM or ENDING AT literals read as 1, and columns are
                        // keyed by name.
                        int startfrom = colseqPi.SelectSingleItem("STARTING_FROM/LITERAL/@value").Value.ToInt(1);
                        int endat = colseqPi.SelectSingleItem("ENDING_AT/LITERAL/@value").Value.ToInt(1);
                        node.KeySequenceOrganization.Columns.Add(cName, new CNS2Table_UDB.KeySeqOrganization.ColParms(startfrom, endat));
                        j++;
                    }
                    // Overflow counts as allowed unless the clause gives a value, and PCTFREE
                    // falls back to 0.
                    node.KeySequenceOrganization.OverflowAllowed = keyseqPi.SelectSingleItem("ALLOW_OVERFLOW/@value").Value.ToBool(true);
                    node.PCTFree = keyseqPi.SelectSingleItem("PCTFREE/@value").Value.ToInt(0);
                }
            }

            ReadDataCapture(ref node);

            // Only the first data tablespace listed ([1]) is kept. The data, index and long-data
            // tablespaces fall back to null when absent.
            node.Tablespace = ParseInfo.SelectSingleItem(".//TABLE/TABLESPACES/TABLESPACE[1]/QNAME/@value").Value.WithDefault(null);
            node.Cycled = ParseInfo.SelectSingleItem(".//TABLE/TABLESPACES/CYCLE/@value").Value.ToBool(false);
            node.TablespaceIndex = ParseInfo.SelectSingleItem(".//TABLE/INDEX_TABLESPACES/TABLESPACE/QNAME/@value").Value.WithDefault(null);
            node.TablespaceLong = ParseInfo.SelectSingleItem(".//TABLE/LONG_DATA_TABLESPACES/TABLESPACE/QNAME/@value").Value.WithDefault(null);

            ReadDistributeBy(ParseInfo.SelectSingleItem(".//TABLE/DISTRIBUTE_BY"), ref node);

            ReadCompress(ref node);
            node.RestrictedDrop = ParseInfo.SelectSingleItem(".//TABLE/RESTRICT_ON_DROP").ElementExists();
            // An absent LOGGED_INITIALLY value reads as true, so NotLoggedInitially stays false
            // unless the clause says otherwise.
            node.NotLoggedInitially = !ParseInfo.SelectSingleItem(".//TABLE/LOGGED_INITIALLY/@value").Value.ToBool(true);
            // UNICODE is checked before ASCII and EBCDIC, and none of them gives Unknown.
            node.Encoding = (ParseInfo.SelectSingleItem(".//TABLE/CCSID/UNICODE").ElementExists() ? DB2EncodingInd.Unicode :
                (ParseInfo.SelectSingleItem(".//TABLE/CCSID/ASCII").ElementExists() ? DB2EncodingInd.Ascii :
                (ParseInfo.SelectSingleItem(".//TABLE/CCSID/EBCDIC").ElementExists() ? DB2EncodingInd.Ebcdic : DB2EncodingInd.Unknown)));
            // Takes the identifier that follows a SECURITY token and then a POLICY token. Without
            // them the existing policy stays.
            node.SecPolicy = ParseInfo.SelectSingleItem(".//TABLE/TOKEN[@value='SECURITY']/following-sibling::TOKEN[@value='POLICY']/following-sibling::TOKEN[@cat='identifier']/@value").Value.WithDefault(node.SecPolicy);
            //Partitioning
            var tablePartitioning = ParseInfo.SelectSingleItem(".//TABLE/TABLE_PARTITIONING").ElementExists();
            if (tablePartitioning)
            {
                // The partitioning is rebuilt: it is cleared first, then the columns are numbered
                // from 1 in order with their NULLS FIRST flag. Partitions are added afterwards,
                // and AddPartition numbers each one from the current count.
                int colOrder = 1;
                node.Partitioning.Clear();
                foreach (PiItem colPi in ParseInfo.SelectItems(".//TABLE/TABLE_PARTITIONING/COLUMN_LIST/COLUMN"))
                {
                    string colName = colPi.SelectSingleItem(@"QNAME/@value").Value.WithDefault(null);
                    bool nullsFirst = colPi.SelectSingleItem(@"NULLS_FIRST").ElementExists();
                    node.Partitioning.AddColumn(colOrder, colName, nullsFirst);
                    colOrder++;
                }

                foreach (var partitionPi in ParseInfo.SelectItems(".//TABLE/TABLE_PARTITIONING/PARTITION"))
                {
                    AddPartition(partitionPi, ref node);
                }
            }
        }

        /// <summary>
        /// Resets a copied column to a non-identity column: both flags go off, and a new sequence
        /// is set that starts at 1, steps by 1, and is neither cycled nor ordered.
        /// </summary>
        private static void SetColumnIdentityToDefaults(CNS2Column c)
        {
            c.GeneratedAlways = false;
            c.Identity = false;
            c.IdSequence = new CNS2Sequence_UDB
            {
                Increment = "1",
                Start = "1",
                Cycled = false,
                Ordered = false
            };
        }

        /// <summary>
        /// Reads the options of a query-based table and returns unless Type is already Query. Each
        /// option changes the node only when its clause is present; otherwise the current value is
        /// kept.
        /// </summary>
        protected void ReadMQToptions(PiItem mqPi, ref CNS2Table_UDB node)
        {
            if (node.Type != CNS2Table.TypeInd.Query)
            {
                return;
            }
            // Body holds the SQL text of the defining query, or stays as it was.
            node.Body = mqPi.SelectSingleItem(@"CREATE_AS/EXPR[@cat='query']").SqlText.WithDefault(node.Body);
            // DATA INITIALLY DEFERRED forces WithNoData to false; without it the current value
            // stays.
            node.WithNoData = (!mqPi.SelectSingleItem(@"DATA_INITIALLY_DEFERRED").ElementExists()) && (node.WithNoData);
            // REFRESH DEFERRED forces false; otherwise REFRESH IMMEDIATE sets true, and with
            // neither the current value stays.
            node.RefreshImmediate = (!mqPi.SelectSingleItem(@"REFRESH/DEFERRED").ElementExists()) && ((mqPi.SelectSingleItem(@"REFRESH/IMMEDIATE").ElementExists()) ||
                                                                                                      (node.RefreshImmediate));
            var optimizedPi = mqPi.SelectSingleItem(@"ENABLE_QUERY_OPTIMIZATION/@value");
            // Optimized is written only when ENABLE QUERY OPTIMIZATION carries a value, and that
            // value reads as true if it cannot be converted.
            if (optimizedPi.ElementExists())
            {
                node.Optimized = optimizedPi.Value.ToBool(true);
            }
            // The first match among USER, REPLICATION, SYSTEM and FEDERATED_TOOL wins; none leaves
            // Maintenance as it was.
            node.Maintenance = (mqPi.SelectSingleItem(@"MAINTAINED_BY/USER").ElementExists() ? CNS2Table.MaintenanceInd.User :
                                mqPi.SelectSingleItem(@"MAINTAINED_BY/REPLICATION").ElementExists() ? CNS2Table.MaintenanceInd.Replication :
                                mqPi.SelectSingleItem(@"MAINTAINED_BY/SYSTEM").ElementExists() ? CNS2Table.MaintenanceInd.System :
                                mqPi.SelectSingleItem(@"MAINTAINED_BY/FEDERATED_TOOL").ElementExists() ? CNS2Table.MaintenanceInd.Federated_Tool : node.Maintenance);
        }

        protected void AddPartition(PiItem partitionPi, ref CNS2Table_UDB node)
        {
            // An element that does not exist adds no partition.
            if (!partitionPi.ElementExists())
                return;

            // The order is the number of partitions already added, so the first call gets 0. The
            // order is also the fallback name.
            int order = node.Partitioning.Partitions.Count;
            // The name comes from a QNAME, else from a LITERAL, else from the order, so the third
            // unnamed partition is named "2".
            string partName = partitionPi.SelectSingleItem("QNAME/@value").Value.WithDefault(null) ??
                              partitionPi.SelectSingleItem("LITERAL/@value").Value.WithDefault(order.ToString());
            // Each bound keeps the SQL text of the first child under STARTING or ENDING, and
            // counts as inclusive unless marked otherwise.
            string start = partitionPi.SelectSingleItem("PARTITION_VALUES/STARTING/*").SqlText;
            bool startInclusive = partitionPi.SelectSingleItem("PARTITION_VALUES/STARTING/INCLUSIVE/@value").Value.ToBool(true);
            string end = partitionPi.SelectSingleItem("PARTITION_VALUES/ENDING/*").SqlText;
            bool endInclusive = partitionPi.SelectSingleItem("PARTITION_VALUES/ENDING/INCLUSIVE/@value").Value.ToBool(true);
            // Data and index tablespaces fall back to an empty string; the long-data tablespace
            // falls back to null.
            string tablespace = partitionPi.SelectSingleItem("TABLESPACES/TABLESPACE/QNAME/@value").Value.WithDefault(string.Empty);
            string tablespaceIndexes = partitionPi.SelectSingleItem("INDEX_TABLESPACES/TABLESPACE/QNAME/@value").Value.WithDefault(string.Empty);
            string tablespaceLongs = partitionPi.SelectSingleItem("LONG_DATA_TABLESPACES/TABLESPACE/QNAME/@value").Value.WithDefault(null);
            // For an EVERY clause, the step is the literal after EVERY that has a token after it,
            // and that token gives the duration. Without the clause the step is empty and the
            // duration is None.
            var incrementSize = partitionPi.SelectSingleItem(@"LITERAL[preceding-sibling::TOKEN[@value='EVERY'] and following-sibling::TOKEN]/@value").Value.WithDefault(string.Empty);
            CNS2Table_UDB.DurationInd incrementSizeDuration = partitionPi.SelectSingleItem(@"TOKEN[@value='EVERY']/following-sibling::LITERAL/following-sibling::TOKEN/@value").Value.ToDuration(CNS2Table_UDB.DurationInd.None);
            node.Partitioning.AddPartition(order, partName, start, startInclusive, end, endInclusive, tablespace,
                tablespaceLongs, tablespaceIndexes, incrementSize, incrementSizeDuration);
        }
        protected void ReadDataCapture(ref CNS2Table_UDB node)
        {
            // INCLUDE_LONGVAR_COLUMNS is tested before plain CHANGES because its parent CHANGES
            // also exists in that case and would otherwise match first. With no DATA_CAPTURE
            // clause anywhere in the tree, the value stays.
            node.DataCapture = ParseInfo.SelectSingleItem("//DATA_CAPTURE/CHANGES/INCLUDE_LONGVAR_COLUMNS").ElementExists()
                                   ? CNS2Table.DataCaptureInd.IncludeLobColumns
                                   : ParseInfo.SelectSingleItem("//DATA_CAPTURE/CHANGES").ElementExists()
                                         ? CNS2Table.DataCaptureInd.Changes
                                         : ParseInfo.SelectSingleItem("//DATA_CAPTURE/NONE").ElementExists()
                                               ? CNS2Table.DataCaptureInd.None
                                               : node.DataCapture;
        }

        protected void ReadCompress(ref CNS2Table_UDB node)
        {
            // The COMPRESSION value sets RowCompression and keeps the current value when absent.
            // ADAPTIVE is checked before STATIC.
            node.RowCompression = ParseInfo.SelectSingleItem(".//COMPRESSION/@value").Value.ToBool(node.RowCompression);
            node.RowCompressionMode = ParseInfo.SelectSingleItem(".//COMPRESSION/ADAPTIVE").ElementExists()
                                           ? CNS2Table_UDB.RowCompressionModeInd.Adaptive
                                           : ParseInfo.SelectSingleItem(".//COMPRESSION/STATIC").ElementExists()
                                               ? CNS2Table_UDB.RowCompressionModeInd.Static
                                               : node.RowCompressionMode;
            // Because && binds tighter than ||, value compression is on when COMPRESSION VALUE is
            // present, or when ACTIVATE VALUE COMPRESSION tokens appear, or when no DEACTIVATE
            // VALUE COMPRESSION tokens appear and it was already on.
            node.ValueCompression = ParseInfo.SelectSingleItem(".//COMPRESSION/VALUE").ElementExists() ||
                                         (ParseInfo.SelectSingleItem(@"//TOKEN[@value='ACTIVATE']/following-sibling::TOKEN[@value='VALUE']/following-sibling::TOKEN[@value='COMPRESSION']").ElementExists() ||
                                         !ParseInfo.SelectSingleItem(@"//TOKEN[@value='DEACTIVATE']/following-sibling::TOKEN[@value='VALUE']/following-sibling::TOKEN[@value='COMPRESSION']").ElementExists() &&
                                         node.ValueCompression);
        }

        protected void ReadDistributeBy(PiItem distributeByPi, ref CNS2Table_UDB node)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            // Without a DISTRIBUTE BY clause, neither the replication flag nor the partition
            // columns change.
            if (!distributeByPi.ElementExists())
                return;
            // REPLICATION sets the flag and skips columns. Otherwise the listed columns are keyed
            // 0, 1, ... in order.
            node.DistributedByReplication = distributeByPi.SelectSingleItem("./REPLICATION").ElementExists();
            if (!node.DistributedByReplication)
            {
                int i = 0;
                foreach (var colNamePi in distributeByPi.SelectItems("./COLUMN_LIST/COLUMN/QNAME/@value"))
                {
                    node.PartitionColumns.Add(i, colNamePi.Value);
                    i++;
                }
            }
        }

        protected void AddColumn(PiItem columnSpecPi, int seqNo)
        {
            if (!columnSpecPi.ElementExists())
                return;
            // The child adapter shares this context and receives this table's NodeId. SeqNo is
            // written after ProcessStatement, so the column keeps the position passed in from
            // FillNode.
            var adapter = new ColumnAdapter(this.NodeId)
            {
                Context = this.Context,
                ParseInfo = columnSpecPi
            };
            adapter.ProcessStatement();
            adapter.Node.SeqNo = seqNo;
        }

        protected void AddConstraint(PiItem constraintPi)
        {
            if (!constraintPi.ElementExists())
                return;
            // Follows the same pattern as AddColumn, but the built constraint node is also added
            // to the context's database objects.
            var adapter = new ConstraintAdapter(this.NodeId)
            {
                Context = this.Context,
                ParseInfo = constraintPi
            };
            adapter.ProcessStatement();
            this.Context.AddDatabaseObject(adapter.Node);
        }

        protected override void OnAfterNodeCreated(CNS2Table_UDB node)
        {
            // Calls the base hook first, then writes the table defaults onto the new node.
            base.OnAfterNodeCreated(node);
            // Apply default table values
            SetDefaults(node);
        }

        public void SetDefaults(CNS2Table_UDB node)
        {
            // Default values for UDB tables
            node.Append_ON = false;
            // Sets append off, row-level locking, not volatile, no row compression and no data
            // capture. ReadCompress and ReadDataCapture keep the node's value when the statement
            // has no matching clause.
            node.LockSize = CNS2Table_UDB.LockSizeInd.ROW;
            node.Volatile = false;
            node.RowCompression = false;
            node.RowCompressionMode = CNS2Table_UDB.RowCompressionModeInd.None;
            node.DataCapture = CNS2Table.DataCaptureInd.None;
        }
    }
}
