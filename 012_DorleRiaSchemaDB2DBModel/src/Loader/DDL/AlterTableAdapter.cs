/*
 * Applies a parsed DB2 ALTER TABLE statement to a table node that already exists in the in-memory
 * database model. ProcessStatementImpl returns without changes when the table is not found, so an
 * ALTER never creates a table. FillNode then walks the parse tree in a fixed order: renames,
 * column modifications, added and dropped columns, then constraint additions, modifications and
 * drops, and last the table-level options and partitions. Column and constraint changes go to new
 * ColumnAdapter and ConstraintAdapter instances that share this adapter's Context and receive only
 * the matching parse subtree.
 */
using System;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.QP5;

namespace DorleRia.Schema.DB2.DBModel.Loader.DDL {
    /// <summary>
    /// Processes ALTER TABLE
    /// </summary>
    public class AlterTableAdapter : CreateTableAdapter {
        /// <summary>
        /// Processes the ALTER TABLE statement.
        /// </summary>
        protected override void ProcessStatementImpl() {
            // FindNode is checked directly because the Node getter, as BaseStatementAdapter
            // defines it, creates and adds a new node when none is found, which would invent a
            // table for an ALTER of an unknown one.
            if (Context.Database.FindNode(NodeId) == null) { return; }
            FillNode(Node);
        }

        /// <summary>
        /// Fills the specified table with data based on ALTER
        /// </summary>
        /// <exception cref="ArgumentNullException"></exception>
        protected void FillNode(CNS2Table_UDB node) {
            if (node == null) {
                throw new ArgumentNullException("node");
            }

            // Holds the index passed to AddColumn for each added column, set once the modify pass
            // is done.
            int columnEnd;

            // A rename matches by exact, case-sensitive name. Clauses that lack either name, or
            // that name a column the table lacks or one that is not a CNS2Column, are ignored.
            foreach (var renameColumnSpecPi in ParseInfo.SelectItems("//ALTER_TABLE/RENAME_COLUMN")) {
                var columnName = renameColumnSpecPi.SelectSingleItem("QNAME/@value").Value.WithDefault(null);
                var newColumnName = renameColumnSpecPi.SelectSingleItem("NEW_NAME/QNAME/@value").Value.WithDefault(null);
                if (!(string.IsNullOrEmpty(columnName) || string.IsNullOrEmpty(newColumnName))) {
                    var column = node.Columns.FirstOrDefault(c => c.Name == columnName) as CNS2Column;
                    if (column != null) {
                        column.Rename(newColumnName);
                    }
                }
            }

            // Each MODIFY_COLUMN clause is first re-read as a full column spec. Its DROP
            // sub-clauses then clear the security label, the NOT NULL flag, the default or the
            // generated flags on the returned column.
            foreach (var modifyColumnSpecPi in ParseInfo.SelectItems("//ALTER_TABLE/MODIFY_COLUMN")) {
                var column = ModifyColumn(modifyColumnSpecPi.SelectSingleItem("COLUMN_SPEC"));
                // ModifyColumn returns null when COLUMN_SPEC is absent, and such clauses are
                // skipped.
                if (column == null) { continue; }
                if (modifyColumnSpecPi.SelectSingleItem("DROP_COLUMN_SECURITY").ElementExists()) {
                    column.SecLabel = null;
                }
                if (modifyColumnSpecPi.SelectSingleItem("DROP_CONSTRAINT/CONSTRAINT[@type='not_null']").ElementExists()) {
                    column.NotNullable = false;
                }
                if (modifyColumnSpecPi.SelectSingleItem("DROP_DEFAULT").ElementExists()) {
                    column.DataDefault = null;
                }
                // Dropping GENERATED clears Identity as well as GeneratedAlways.
                if (modifyColumnSpecPi.SelectSingleItem("DROP_GENERATED").ElementExists()) {
                    column.GeneratedAlways = false;
                    column.Identity = false;
                }
            }

            // count has not changed during modifiying so getting here is ok
            columnEnd = node.Columns.Count - 1;

            // With five existing columns, columnEnd starts at 4. Because of the post-increment,
            // three added columns receive 4, 5 and 6 in clause order.
            foreach (var addColumnSpecPi in ParseInfo.SelectItems("//ALTER_TABLE/ADD_COLUMN_OR_CONSTRAINT/COLUMN_SPEC")) {
                AddColumn(addColumnSpecPi, columnEnd++);
            }

            // Drops run after additions, so a column added earlier in the same statement can also
            // be dropped by it.
            foreach (var dropColumnSpecPi in ParseInfo.SelectItems("//ALTER_TABLE/DROP_COLUMN")) {
                DropColumn(dropColumnSpecPi);
            }

            // after all columns are added, we can work with constraints
            foreach (var addConstraintPi in ParseInfo.SelectItems("//ALTER_TABLE/ADD_COLUMN_OR_CONSTRAINT/CONSTRAINT")) {
                AddConstraint(addConstraintPi);
            }

            // The modified constraint that is returned is not used here; ConstraintAdapter updates
            // it in place.
            foreach (var modifyConstraintCpi in ParseInfo.SelectItems("//ALTER_TABLE/MODIFY_CONSTRAINT/CONSTRAINT")) {
                ModifyConstraint(modifyConstraintCpi);
            }

            // A primary key is found by its item type, since it is dropped without a name. Other
            // constraints are matched by name. Removal happens only when the node's collection
            // pack holds a constraint collection.
            foreach (var dropConstraintCpi in ParseInfo.SelectItems("//ALTER_TABLE/DROP_CONSTRAINT/CONSTRAINT")) {
                ICNSNode constraint = null;
                var constraintType = dropConstraintCpi.GetAttributeValue("type").WithDefault(string.Empty);

                // For PRIMARY KEY type we just remove primary key

                if (constraintType == "primary_key") {
                    constraint = node.Constraints.FirstOrDefault(c => c.ItemType == SQLObject.PrimaryKey);
                } else {
                    var constraintName = dropConstraintCpi.SelectSingleItem("QNAME/@value").Value;
                    constraint = node.Constraints.FirstOrDefault(c => c.ConstraintName == constraintName);
                }
                if (constraint != null && node.CollectionPack.ContainsKey(SQLObject.Constraint)) {
                    node.CollectionPack[SQLObject.Constraint].Remove(constraint);
                }
            }

            // This only ever switches the flag on. The DROP_RESTRICT_ON_DROP check further down
            // runs later, so if both clauses are present the flag ends up false.
            node.RestrictedDrop = ParseInfo.SelectSingleItem("//ALTER_TABLE/ADD_RESTRICT_ON_DROP").ElementExists()
                                  || node.RestrictedDrop;

            // add materialied query
            var addMaterializedQueryCpi = ParseInfo.SelectSingleItem("//ALTER_TABLE/ADD_MATERIALIZED_QUERY");
            // A DROP_MATERIALIZED_QUERY clause is handled further down, after this one, so when
            // both clauses appear the table ends up as a base table.
            if (addMaterializedQueryCpi.ElementExists()) {
                node.Type = CNS2Table.TypeInd.Query;
                ReadMQToptions(addMaterializedQueryCpi, ref node);
            }
            // add distributer by
            ReadDistributeBy(ParseInfo.SelectSingleItem("//ALTER_TABLE/ADD_DISTRIBUTION/DISTRIBUTE_BY"), ref node);

            // These selectors start with "//", so they search the whole parse info rather than
            // only ALTER_TABLE. The current value is passed as the fallback for when the clause is
            // absent.
            node.IsRowPermissionEnabled = ParseInfo.SelectSingleItem("//ACTIVATE_ACCESS_CONTROL[ROW]/@value").Value.ToBool(node.IsRowPermissionEnabled);
            node.IsMaskEnabled = ParseInfo.SelectSingleItem("//ACTIVATE_ACCESS_CONTROL[COLUMN]/@value").Value.ToBool(node.IsMaskEnabled);

            if (ParseInfo.SelectSingleItem("//DROP_RESTRICT_ON_DROP").ElementExists()) {
                node.RestrictedDrop = false;
            }

            // This runs after ADD_DISTRIBUTION is read, so a drop in the same statement clears any
            // distribution just added.
            if (ParseInfo.SelectSingleItem("//DROP_DISTRIBUTION").ElementExists()) {
                node.DistributedByReplication = false;
                node.PartitionColumns.Clear();
            }

            if (ParseInfo.SelectSingleItem("//DROP_MATERIALIZED_QUERY").ElementExists()) {
                DropMaterializedQuery(node);
            }

            node.PCTFree = ParseInfo.SelectSingleItem("//PCTFREE/@value").Value.ToInt(node.PCTFree);

            // Whether -1 came from the clause or was already on the node, it is stored as 0.
            if (node.PCTFree == -1) { node.PCTFree = 0; }

            // When several LOCKSIZE forms are present, TABLE wins over BLOCKINSERT, and
            // BLOCKINSERT wins over ROW. With none present, the current lock size is kept.
            node.LockSize = ParseInfo.SelectSingleItem("//LOCKSIZE/TABLE").ElementExists() ? CNS2Table_UDB.LockSizeInd.TABLE :
                            ParseInfo.SelectSingleItem("//LOCKSIZE/BLOCKINSERT").ElementExists() ? CNS2Table_UDB.LockSizeInd.BLOCKINSERT :
                            ParseInfo.SelectSingleItem("//LOCKSIZE/ROW").ElementExists() ? CNS2Table_UDB.LockSizeInd.ROW :
                            node.LockSize;

            node.Append_ON = ParseInfo.SelectSingleItem("//APPEND/@value").Value.ToBool(node.Append_ON);
            node.Volatile = ParseInfo.SelectSingleItem("//VOLATILE_CARDINALITY/@value").Value.ToBool(node.Volatile);

            ReadCompress(ref node);
            ReadDataCapture(ref node);

            // Both flags can only be switched on here, never cleared.
            node.ActivateNoLogging = ParseInfo.SelectSingleItem("//ACTIVATE_NOT_LOGGED_INITIALLY").ElementExists() || node.ActivateNoLogging;
            node.WithEmptyTable = ParseInfo.SelectSingleItem("//ACTIVATE_NOT_LOGGED_INITIALLY/WITH_EMPTY_TABLE").ElementExists() || node.WithEmptyTable;

            AddPartition(ParseInfo.SelectSingleItem("//ADD_PARTITION"), ref node);
            
			var attachPartitionSpecPi = ParseInfo.SelectSingleItem("//ATTACH_PARTITION");
            // An attached partition is added to this table, and the source table is then removed
            // from the model as a separate object.
            if (attachPartitionSpecPi.ElementExists()) {
                AddPartition(attachPartitionSpecPi, ref node);
                var tableId = attachPartitionSpecPi.SelectSingleItem("TABLE_REF/QNAME")
                    .ReadNodeId(SQLObject.Table, null, SQLObject.Table);

                if (tableId != null) {
                    // An unqualified table name gets a schema guessed relative to this table's
                    // full id. If no schema is guessed, removal is tried with the unqualified id.
                    if (string.IsNullOrEmpty(tableId.SchemaName)) {
						var schemaName = Context.GuessSchema(tableId.Name, node.RealFullID);
                        if (!string.IsNullOrEmpty(schemaName)) {
                            tableId = NodeId.Create(schemaName, SQLObject.Schema) + tableId;
                        }
                    }
                    Context.Database.Remove(tableId);
                }
            }

            PiItem detachPartitionSpecPi = ParseInfo.SelectSingleItem("//DETACH_PARTITION");
            if (detachPartitionSpecPi.ElementExists()) {
                var partitionName = detachPartitionSpecPi.SelectSingleItem("QNAME/IDENTIFIER/@dbvalue").Value;
                if (!string.IsNullOrEmpty(partitionName)) {
                    var partition = node.Partitioning.Partitions.FirstOrDefault(p => p.Value.Name == partitionName);
                    // FirstOrDefault on the dictionary returns a default pair, with key 0 and a
                    // null value, when no name matches. A real match always has a non-null value,
                    // because its Name was read, so it never equals the default pair.
                    if (!partition.Equals(new System.Collections.Generic.KeyValuePair<int, CNS2Table_UDB.TabPartitioning.TabPartition>())) {
                        node.Partitioning.RemovePartition(partition.Key);
                    }
                }
            }
        }

        /// <summary>
        /// Sets MQT attributes to the default.
        /// </summary>
        private static void DropMaterializedQuery(CNS2Table_UDB node) {
            // Resets the table to a base table and clears the query body and the refresh and data
            // flags, with Optimized set back to true.
            node.Type = CNS2Table.TypeInd.Base;
            node.Body = null;
            node.WithNoData = false;
            node.RefreshImmediate = false;
            node.Optimized = true;
        }

        /// <summary>
        /// Drops the column encapsulated in the parse info.
        /// </summary>
        private void DropColumn(PiItem dropColumnPi) {
            // The column id is read relative to this table's NodeId. Removal targets Node, the
            // adapter's own table, and not the node that was passed to FillNode.
            var columnId = dropColumnPi.SelectSingleItem("QNAME").ReadNodeId(SQLObject.Column, NodeId, SQLObject.Table);
            Node.Columns.Remove(columnId);
        }

        /// <summary>
        /// Modifies the column encapsulated in the parse info.
        /// </summary>
        private CNS2Column_UDB ModifyColumn(PiItem columnSpecPi) {
            // Returns null for an absent COLUMN_SPEC, which FillNode uses to skip the clause.
            if (!columnSpecPi.ElementExists()) { return null; }

            // The table's NodeId is passed so the column is read as belonging to this table.
            var columnAdapter = new ColumnAdapter(NodeId) { Context = Context, ParseInfo = columnSpecPi };
            columnAdapter.ProcessStatement();
            return columnAdapter.Node;
        }

        /// <summary>
        /// Modifies the constraint encapsulated in the parse info.
        /// </summary>
        protected CNS2Constraint_UDB ModifyConstraint(PiItem constraintPi) {
            // Follows the same pattern as ModifyColumn. ProcessStatement throws if Context is
            // null.
            if (!constraintPi.ElementExists()) { return null; }

            var adapter = new ConstraintAdapter(NodeId) { Context = Context, ParseInfo = constraintPi };
            adapter.ProcessStatement();
            return adapter.Node;
        }
    }
}
