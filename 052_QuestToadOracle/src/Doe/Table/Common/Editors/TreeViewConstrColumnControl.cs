using System;
using System.Collections;
using System.Text;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.Oracle.Doe.Table.Constraint;
using Quest.Toad.Controls;
using Quest.Toad.TreeList;

namespace Quest.Toad.Oracle.Doe.Table.Common.Editors
{
    /// <summary>
    /// TreeViewConstrColumnControl user control to handle constraint column list.
    /// </summary>
    public sealed partial class TreeViewConstrColumnControl : BaseUserControl
    {

        private EditorDataForForeignKey _edData;
        private bool _isNew;

        /// <summary>
        /// Nodes Types of the treelist
        /// </summary>
        private enum TreeNodeTypes
        {
            /// <summary>
            /// Schema name node
            /// </summary>
            SchemaNode = 0,
            /// <summary>
            /// Table name node
            /// </summary>
            TableNode = 1,
            /// <summary>
            /// Column Name node
            /// </summary>
            ColumnNode = 2
        }

        /// <summary>
        /// Creates a new instance of the class.
        /// </summary>
        public TreeViewConstrColumnControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Activates the control by performing the following actions:
        /// 1) Loads a list of Schemas
        /// 2) Add all tables for each schema
        /// 3) Select (needed for referential column;
        ///   opposeOwner and opposeTableName cannot be null;
        ///   if these names are null then an exception will be
        ///   raised on getting columns from table for a particular schema)
        /// </summary>
        /// <param name="edData">data object</param>
        public void ActivateControl(EditorDataForForeignKey edData, bool isNew)
        {
            _edData = edData;
            _isNew = isNew;
            // Without a schema list neither tree is filled, and the stored destination columns are
            // not shown either.
            if (LoadSrcColumnList())
            {
                LoadDestColumnList();
            }
            // Both buttons start disabled and are enabled only by the focus handlers, and only
            // when the constraint is new.
            btnMoveSrcCol.Enabled = false;
            btnReturnSrcCol.Enabled = false;
        }


        /// <summary>
        /// Fills current focussed node with the child nodes
        /// </summary>
        /// <param name="currNode">selected node</param>
        /// <param name="subNodeData">child nodes data</param>
        private void FillCurrentNode(TreeListNode currNode, ArrayList subNodeData)
        {
            for (int i = 0; i < subNodeData.Count; i++)
            {
                // Each item becomes a child node of currNode, with the item used as both its data
                // and its displayed text.
                TreeListNode trNode = currNode.TreeList.AppendNode(subNodeData[i], currNode.Id);
                trNode.SetValue(0, subNodeData[i]);
            }
        }

        /// <summary>
        /// Loads the list of Source columns 
        /// </summary>
        /// <returns>true if the schema list is available</returns>
        private bool LoadSrcColumnList()
        {
            ArrayList schemaList = _edData.Schemas;
            if (schemaList == null)
            {
                return false;
            }
            _srcColumnListTree.BeginInit();
            // insert shema list first
            foreach (string schema in schemaList)
            {
                TreeListNode trNodeSchema = _srcColumnListTree.AppendNode(schema, null);
                ArrayList tableList = _edData.GetAllTablesInSchema(schema);
                if (tableList.Count > 0)
                {
                    // A blank placeholder child is added so the schema shows an expand button
                    // before its tables are loaded; RemoveEmptyNode later assumes this placeholder
                    // is child 0.
                    _srcColumnListTree.AppendNode("", trNodeSchema.Id);
                }
                trNodeSchema.SetValue(0, schema);
            }
            _srcColumnListTree.EndInit();
            return true;
        }

        /// <summary>
        /// Loads the destination column list from the object
        /// </summary>
        private void LoadDestColumnList()
        {
            string
               delimiter = ",";
            AttrConstraint
                    constrAttr = _edData.ConstraintAttribute;
            if (constrAttr.DestinationForeignColumnsList == null)
            {
                return;
            }
            if (!string.IsNullOrEmpty(constrAttr.DestinationForeignColumnsList))
            {
                _destCoumnlListTree.BeginInit();
                TreeListNode
                    trNode = _destCoumnlListTree.AppendNode(constrAttr.ForeignReferencedSchemaName, null);
                trNode.SetValue(0, constrAttr.ForeignReferencedSchemaName);
                trNode = _destCoumnlListTree.AppendNode(constrAttr.ForeignReferencedTableName, trNode.Id);
                trNode.SetValue(0, constrAttr.ForeignReferencedTableName);
                // The stored list is split on commas only, so a list saved as "A, B" gives column
                // names with a leading space, " B", which will not match the source column names
                // exactly.
                string[] splittedColumns = constrAttr.DestinationForeignColumnsList.Split(delimiter.ToCharArray());
                int parent = trNode.Id;
                for (int i = 0; i < splittedColumns.Length; i++)
                {
                    trNode = _destCoumnlListTree.AppendNode(splittedColumns[i], parent);
                    trNode.SetValue(0, splittedColumns[i]);
                }
                _destCoumnlListTree.EndInit();
                // The destination tree always has the layout schema, then table, then columns, so
                // Nodes[0].Nodes[0] is the referenced table.
                TreeListNode
                    srcTableNode = FindSrcTableNode(_destCoumnlListTree.Nodes[0].GetDisplayText(0),
                       _destCoumnlListTree.Nodes[0].Nodes[0].GetDisplayText(0));
                if (srcTableNode != null)
                {
                    srcTableNode.ExpandAll();
                }
                _destCoumnlListTree.Nodes[0].ExpandAll();
                // This relies on a focused node in the destination tree that has at least one
                // child.
                _destCoumnlListTree.FocusedNode.Nodes[0].Selected = true;
            }

        }

        /// <summary>
        /// Moves the column from source column list to destination column list
        /// </summary>
        private void btnMoveFromSrcToDestCol_Click(object sender, EventArgs e)
        {
            TreeListNode
               focusedNode = _srcColumnListTree.FocusedNode;
            TreeListNode
                schemaNode = null;
            TreeListNode
                tableNode = null;
            TreeListNode
                columnNode = null;
            // The destination tree holds at most one schema and one table; the first column moved
            // decides both.
            if (_destCoumnlListTree.Nodes.Count == 0)
            {
                // Only column nodes can be moved; with a schema or table focused, nothing is
                // added.
                if (focusedNode.Level == (int)TreeNodeTypes.ColumnNode)
                {
                    // add schema node initially
                    schemaNode = _destCoumnlListTree.AppendNode(focusedNode.ParentNode.ParentNode.GetDisplayText(0), null);
                    schemaNode.SetValue(0, focusedNode.ParentNode.ParentNode.GetDisplayText(0));
                    // add table node next
                    tableNode = _destCoumnlListTree.AppendNode(focusedNode.ParentNode.GetDisplayText(0), schemaNode.Id);
                    tableNode.SetValue(0, focusedNode.ParentNode.GetDisplayText(0));
                    // add column node
                    columnNode = _destCoumnlListTree.AppendNode(focusedNode.GetDisplayText(0), tableNode.Id);
                    columnNode.SetValue(0, focusedNode.GetDisplayText(0));
                    schemaNode.ExpandAll();
                }
            }
            else if (focusedNode.Level == (int)TreeNodeTypes.ColumnNode)
            {
                schemaNode = _destCoumnlListTree.Nodes.FirstNode;
                tableNode = schemaNode.Nodes[0];
                // A column is added only when it comes from the same schema and table that are
                // already in the destination tree, and only if that column is not listed there
                // yet.
                if (focusedNode.ParentNode.ParentNode.GetDisplayText(0).Equals(schemaNode.GetDisplayText(0)) &&
                    focusedNode.ParentNode.GetDisplayText(0).Equals(tableNode.GetDisplayText(0)) &&
                    (!IsColumnExists(focusedNode.GetDisplayText(0), tableNode)))
                {

                    columnNode = _destCoumnlListTree.AppendNode(focusedNode.GetDisplayText(0), tableNode.Id);
                    columnNode.SetValue(0, focusedNode.GetDisplayText(0));
                }
            }
        }

        /// <summary>
        /// Moves the column from destination column list to source column list
        /// </summary>
        private void btnFromDestToSrcCol_Click(object sender, EventArgs e)
        {
            // assume that user auto expands all nodes
            // on the destination column list
            TreeListNode
                focusedNode = _destCoumnlListTree.FocusedNode;
            if (focusedNode == null)
            {
                return;
            }
            _destCoumnlListTree.BeginInit();
            // Only column nodes are removed; with a schema or table focused, the tree is left as
            // it is.
            if (focusedNode.Level == (int)TreeNodeTypes.ColumnNode)
            {
                _destCoumnlListTree.Nodes[0].Nodes[0].Nodes.Remove(focusedNode);
            }
            // When the last column is removed, the schema and table nodes go too, so the next move
            // can choose a different table.
            if (_destCoumnlListTree.Nodes[0].Nodes[0].Nodes.Count == 0)
            {
                _destCoumnlListTree.Nodes.Clear();
            }
            _destCoumnlListTree.EndInit();
        }

        /// <summary>
        /// Checks whether a column exists in the list
        /// </summary>
        /// <param name="srcCol">source column name</param>
        /// <param name="destTableNode">table node where the column is to be searched</param>
        /// <returns>true if a column is found</returns>
        private bool IsColumnExists(string srcCol, TreeListNode destTableNode)
        {
            // Names are compared by exact, case-sensitive text.
            for (int i = 0; i < destTableNode.Nodes.Count; i++)
            {
                if (srcCol.Equals(destTableNode.Nodes[i].GetDisplayText(0)))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Fills current node with data
        /// </summary>
        /// <param name="focusedNode">focused node</param>
        private void FillCurrentNode(TreeListNode focusedNode)
        {
            TreeListNode
                currNode = focusedNode;
            // A schema or table node with more than one child has already been filled, so it is
            // not loaded again; the single placeholder child alone means the node is still
            // unloaded.
            if (currNode.Nodes.Count > 1)
            {
                if (currNode.Level == (int)TreeNodeTypes.SchemaNode ||
                    currNode.Level == (int)TreeNodeTypes.TableNode)
                {
                    return;
                }
            }
            ArrayList subNodeData = null;
            _srcColumnListTree.BeginInit();
            // remove empty node
            RemoveEmptyNode(currNode);
            if (currNode.Level == (int)TreeNodeTypes.SchemaNode)
            {
                // fill in table list
                subNodeData = _edData.GetAllTablesInSchema(currNode.GetDisplayText(0));
                FillCurrentNode(currNode, subNodeData);
                // Every new table node gets its own placeholder so it can be expanded later to
                // load its columns.
                AddEmtpyNodeToEveryNode(currNode.Nodes);

            }
            else if (currNode.Level == (int)TreeNodeTypes.TableNode)
            {
                // fills in column list
                subNodeData = _edData.GetColumnsFromTable(currNode.ParentNode.GetDisplayText(0), currNode.GetDisplayText(0));
                FillCurrentNode(currNode, subNodeData);
            }
            _srcColumnListTree.EndInit();

        }

        /// <summary>
        /// Add an empty node for each child node from the list of nodes
        /// </summary>
        /// <param name="nodes">list of nodes</param>
        private void AddEmtpyNodeToEveryNode(TreeListNodes nodes)
        {
            foreach (TreeListNode subNode in nodes)
            {
                _srcColumnListTree.AppendNode("", subNode.Id);
            }
        }

        /// <summary>
        /// Removes an empty node from node
        /// </summary>
        /// <param name="node">node from which an empty node is to be removed</param>
        private void RemoveEmptyNode(TreeListNode node)
        {
            if (node.Level == (int)TreeNodeTypes.SchemaNode ||
                node.Level == (int)TreeNodeTypes.TableNode)
            {
                // Removes the first child without checking it, so this relies on the placeholder
                // always being at index 0 of a node that has not been filled yet.
                node.Nodes.RemoveAt(0);
            }
        }

        /// <summary>
        /// Finds table node in the source column list
        /// </summary>
        /// <param name="schemaName">schema name</param>
        /// <param name="tableName">table name</param>
        /// <returns>found table node</returns>
        private TreeListNode FindSrcTableNode(string schemaName, string tableName)
        {
            TreeListNode
                foundTableNode = null;
            foreach (TreeListNode trNode in _srcColumnListTree.Nodes)
            {
                if (trNode.GetDisplayText(0).Equals(schemaName))
                {
                    // The schema is filled first so its table nodes exist before the search, and
                    // the table is then filled so its columns exist before the caller expands it.
                    FillCurrentNode(trNode);
                    // The search covers the whole source tree by the first column's value, so a
                    // node of the same name under an earlier schema can be returned ahead of the
                    // table in this schema.
                    foundTableNode = _srcColumnListTree.FindNodeByFieldValue(_srcColumnListTree.Columns[0].FieldName, tableName);
                    if (foundTableNode == null)
                    {
                        break;
                    }
                    FillCurrentNode(foundTableNode);
                    break;
                }
            }
            return foundTableNode;

        }
        
        /// <summary>
        /// Handles a double click on the source column list
        /// </summary>
        private void _srcColumnListTree_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            TreeListNode
                    currNode = _srcColumnListTree.FocusedNode;
            if (!currNode.Expanded)
            {
                currNode.Expanded = false;
            }
            else
            {
                currNode.Expanded = true;
            }
        }
        
        /// <summary>
        /// Gets the nodes after expanding a node
        /// </summary>
        private void _srcColumnListTree_AfterExpand(object sender, NodeEventArgs e)
        {
            // The expanded node is focused first so the focus handlers update the buttons for it;
            // children are then loaded on demand.
            _srcColumnListTree.SetFocusedNode(e.Node);
            FillCurrentNode(e.Node);
        }

        /// <summary>
        /// Returns a list of destination column
        /// </summary>
        public string ForeignReferenceColumnList
        {
            get
            {
                StringBuilder
                    columnList = new StringBuilder("");
                if (_destCoumnlListTree.Nodes.Count > 0)
                {
                    foreach (TreeListNode node in _destCoumnlListTree.Nodes[0].Nodes[0].Nodes)
                    {
                        columnList.Append(node.GetDisplayText(0)).Append(", ");
                    }
                    // Each column is followed by ", ", and this removes only the comma of the last
                    // pair, so "A, B, " becomes "A, B " and keeps one trailing space; an empty
                    // column tree gives "".
                    columnList.Remove(columnList.Length - 2, 1);
                }
                return columnList.ToString();
            }

        }
        /// <summary>
        /// Returns the destination sheme name
        /// </summary>
        public string ForeignReferenceSchemaName
        {
            get
            {
                string
                    schemaName = (_destCoumnlListTree.Nodes.Count > 0) ? _destCoumnlListTree.Nodes[0].GetDisplayText(0) : "";
                return schemaName;

            }
        }

        /// <summary>
        /// Returns the destination table name
        /// </summary>
        public string ForeignReferenceTableName
        {
            get
            {
                string
                    tableName = (_destCoumnlListTree.Nodes.Count > 0) ? _destCoumnlListTree.Nodes[0].Nodes[0].GetDisplayText(0) : "";
                return tableName;
            }
        }

        private void _srcColumnListTree_AfterFocusNode(object sender, NodeEventArgs e)
        {
            // For an existing constraint the buttons stay disabled, so the referenced columns
            // cannot be changed.
            if (!_isNew)
            {
                return;
            }

            if (_destCoumnlListTree.FocusedNode != null)
            {
                btnReturnSrcCol.Enabled = (_destCoumnlListTree.FocusedNode.Level == (int)TreeNodeTypes.ColumnNode);
            }
            btnMoveSrcCol.Enabled = (e.Node.Level == (int)TreeNodeTypes.ColumnNode);
        }

        private void _destCoumnlListTree_AfterFocusNode(object sender, NodeEventArgs e)
        {
            if (!_isNew)
            {
                return;
            }
            if (_destCoumnlListTree.FocusedNode != null)
            {
                btnReturnSrcCol.Enabled = (e.Node.Level == (int)TreeNodeTypes.ColumnNode);
            }
            // This assumes the source tree always has a focused node.
            btnMoveSrcCol.Enabled = (_srcColumnListTree.FocusedNode.Level == (int)TreeNodeTypes.ColumnNode);
        }
    }
}
