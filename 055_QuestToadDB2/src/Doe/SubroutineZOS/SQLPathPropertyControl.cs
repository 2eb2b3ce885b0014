/*
 * Edits a SQL path as an ordered list of schema names: assigning PropertyValue splits a
 * comma-separated string into tree-list rows, and reading it returns either that original string
 * or, after SaveChanges, a string rebuilt from the rows. The user can add, remove and reorder
 * rows, and can pick a name in each row from a combo box filled from the connection's schema list.
 * The Connection setter installs SchemaListTrl, whose Updated event refills the combo. Each edit
 * ends by calling the focused-node handler, so the move buttons stay enabled only where a move is
 * possible.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.TreeList;
using System.Drawing;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
    public sealed partial class SQLPathPropertyControl : Quest.Toad.Controls.BaseUserImageListControl, Quest.Toad.GlobalizedProperties.IPropertyEditor
    {
        public SQLPathPropertyControl()
        {
            InitializeComponent();
            // Going through the Connection setter, rather than the field, also hooks the schema
            // list and fills the combo box.
            Connection = Quest.Toad.Util.Global.CurrentConnection;
        }

        #region Implementation of IPropertyEditor
        object Quest.Toad.GlobalizedProperties.IPropertyEditor.Instance
        { 
            // The editor ignores the instance it is given.
            set {}
        }

        public object PropertyValue
        {
            // Until SaveChanges runs, this returns the last assigned string unchanged, which may
            // be null. After that, it joins the trimmed first-column text of each row with ", "
            // and skips blank rows, so rows "A", " ", "B" give "A, B".
            get 
            { 
                string sRet;
                if (!bSaved)
                {
                    sRet = strOrigPath;
                }
                else
                {
                    sRet = string.Empty;
                    foreach (TreeListNode node in this.pathSchemaList.Nodes)
                    {
                        string schema;

                        if ((node[0] != null) &&
                            ((schema = node[0].ToString().Trim()) != string.Empty))
                        {
                            if (!string.IsNullOrEmpty(sRet))
                            {
                                sRet += ", ";
                            }

                            sRet += schema;
                        }
                    }
                }

                return sRet;
            }
            // Splits on ", " but keeps a quoted name whole. For A, "B, C", D: 'A' ends at index 1,
            // and the rest from 3 is "B, C", D. That part starts with a quote, so the closing
            // quote plus ", " is found at 5; iPos becomes 6, the row is "B, C", and 8 is less than
            // the length of 9. That leaves D, which has no separator and is taken whole. A null or
            // non-string value leaves the list empty.
            set 
            {            
                this.pathSchemaList.BeginUpdate();
                this.pathSchemaList.ClearNodes();

                string connString;

                if ((strOrigPath = value as string) != null)
                {
                    connString = strOrigPath.Trim();

                    while (connString != string.Empty)
                    {
                        string sPathSchema;
                        int iPos;

                        if (connString[0] != '"')
                        {
                            // schema does not start with the quote character
                            iPos = connString.IndexOf(", ");
                        }
                        else if ((iPos = connString.IndexOf("\", ")) != -1)
                            // need to use the starting quote as a hint to look for the ending quote
                            iPos++;

                        if (iPos == -1)
                            // if not found then no more schemas
                            iPos = connString.Length;

                        sPathSchema = connString.Substring(0, iPos);
                        TreeListNode node = pathSchemaList.AppendNode(sPathSchema, null);
                        node[0] = sPathSchema;

                        // Skips the two separator characters; if nothing is left after them,
                        // parsing stops.
                        if ((iPos += 2) >= connString.Length)
                            // no more schemas
                            break; 

                        connString = connString.Substring(iPos).Trim();
                    }
                }
                this.pathSchemaList.EndUpdate();
                    
                this.pathSchemaList.Focus();
                // Called directly with nulls because rebuilding the rows may not raise a focus
                // change, and the handler reads only the tree list.
                this.pathSchemaList_FocusedNodeChanged(null, null);
            }
        }

        public string Caption
        {
            get { return "Edit Path"; }
        }
        
        /// <summary>
        /// Only flips bSaved; the rows are read later, when PropertyValue is fetched.
        /// </summary>
        public void SaveChanges()
        {
            bSaved = true;
        }
        #endregion

        [System.ComponentModel.Browsable(false)]
        public Quest.Toad.Db.Connection Connection
        {
            get { return connection; }
            // Acts only on a real change. A non-null connection swaps in its schema list and
            // reloads the combo; a null one just empties the combo items.
            set
            {
                if (Connection != value)
                {
                    connection = value;
                    if (Connection != null)
                    {
                        SchemaListTrl = (Quest.Toad.Trl.BaseSqlTrl)Connection.SchemaTrl;
                        LoadSchemas();
                    }
                    else 
                        this.cbxPathSchema.Items.Clear();
                }
            }
        }

        public Quest.Toad.Trl.BaseSqlTrl SchemaListTrl
        {
            get { return m_schemaListTrl; }
            // Moves the Updated subscription from the old list to the new one, so schema reloads
            // come from the current list only. Dispose sets this to null to unhook it.
            set
            {
                if (value != m_schemaListTrl)
                {
                    if (m_schemaListTrl != null)
                    {
                        m_schemaListTrl.Updated -= new EventHandler(SchemaListUpdated);
                    }
                    m_schemaListTrl = value;
                    if (m_schemaListTrl != null)
                    {
                        m_schemaListTrl.Updated += new EventHandler(SchemaListUpdated);
                    }
                }
            }
        }

        /// <summary>
        /// Switches off background processing before reading, then replaces the combo items with
        /// the Name of each child schema, but only when the list implements ITrlList.
        /// </summary>
        private void LoadSchemas()
        {
            if (this.m_schemaListTrl != null)
            {
                if (m_schemaListTrl != null)
                {
                    m_schemaListTrl.BackgroundProcessing = false;
                }

                if (this.SchemaListTrl is Quest.Toad.Trl.ITrlList)
                {
                    this.cbxPathSchema.BeginUpdate();
                    this.cbxPathSchema.Items.Clear();
                    foreach (SchemaTrl schemaTrl in ((Quest.Toad.Trl.ITrlList)m_schemaListTrl).GetTrls())
                    {
                        this.cbxPathSchema.Items.Add(schemaTrl.Name);
                    }
                    this.cbxPathSchema.EndUpdate();
                }
            }
        }

        private void SchemaListUpdated(object sender, EventArgs e)
        {
            LoadSchemas();
        }
        
        private void pathAddButton_Click(object sender, EventArgs e)
        {
            // Commits any open cell edit before a row is added.
            pathSchemaList.CloseEditor();
            TreeListNode node = pathSchemaList.AppendNode(string.Empty, null);
            // A row that is already focused raises no FocusedNodeChanged, so the button state is
            // refreshed by hand.
            if (pathSchemaList.FocusedNode == node)
            {
                this.pathSchemaList_FocusedNodeChanged(sender, null);
            }            
            else
            {
                pathSchemaList.FocusedNode = node;
            }

            this.pathSchemaList.Focus();
            pathSchemaList.ShowEditor();
        }

        private void pathRemoveButton_Click(object sender, EventArgs e)
        {
            pathSchemaList.EndCurrentEdit();
            TreeListNode node = pathSchemaList.FocusedNode;

            if (node != null)
            {
                // Focus moves to the next row, or to the previous one if this is the last, before
                // the removal, so the list keeps a focused row where one remains.
                if (node.NextVisibleNode != null)
                {
                    pathSchemaList.FocusedNode = node.NextVisibleNode;
                }
                else
                {
                    pathSchemaList.FocusedNode = node.PrevVisibleNode;
                }
                pathSchemaList.Nodes.Remove(node);
                this.pathSchemaList_FocusedNodeChanged(sender, null);

                this.pathSchemaList.Focus();
            }
        }
        
        private void pathSchemaList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            if (pathSchemaList.FocusedNode != null)
            {
                // Move-up is off on the first row and move-down on the last; both are off when
                // nothing is focused.
                this.btnListMoveUp.Enabled = pathSchemaList.FocusedNode != pathSchemaList.Nodes.FirstNode;
                this.btnListMoveDown.Enabled = pathSchemaList.FocusedNode != pathSchemaList.Nodes.LastNode;
            }
            else
            {
                this.btnListMoveUp.Enabled = this.btnListMoveDown.Enabled = false;
            }
        }

        private void pathMoveUpButton_Click(object sender, EventArgs e)
        {
            TreeListNode node = pathSchemaList.FocusedNode;
            if (node != null)
            {
                // iIndex is the row above the focused one; swapping it with the next row moves the
                // focused row up. For a focused row at 2, rows 1 and 2 swap.
                int iIndex = pathSchemaList.Nodes.IndexOf(pathSchemaList.FocusedNode) - 1;
                if (iIndex >= 0)
                {
                    pathMoveIndex(node.Id - 1, iIndex); 
                }
            }
        }


        private void pathMoveDownButton_Click(object sender, EventArgs e)
        {
            TreeListNode node = pathSchemaList.FocusedNode;
            if (node != null)
            {
                // Here the focused row and the one after it swap. The move-down button is disabled
                // on the last row, so a following row exists when the button is used.
                int iIndex = pathSchemaList.Nodes.IndexOf(pathSchemaList.FocusedNode);
                if (iIndex >= 0)
                {
                    pathMoveIndex(node.Id + 1, iIndex);
                }
            }
        }

        /// <summary>
        /// Swaps the rows at moveIndex and moveIndex + 1 by setting each one's index within a
        /// single update. It then refreshes the buttons and reopens the cell editor.
        /// </summary>
        private void pathMoveIndex(int selectedIndex, int moveIndex)
        {
            pathSchemaList.CloseEditor();
            pathSchemaList.BeginUpdate();

            TreeListNode node = pathSchemaList.Nodes[moveIndex];
            TreeListNode node2 = pathSchemaList.Nodes[moveIndex + 1];

            pathSchemaList.SetNodeIndex(node, moveIndex + 1);
            pathSchemaList.SetNodeIndex(node2, moveIndex);

            pathSchemaList.EndUpdate();
            this.pathSchemaList_FocusedNodeChanged(null, null);

            this.pathSchemaList.Focus();
            pathSchemaList.ShowEditor();
        }

        private void PathPropertyControl_Load(object sender, EventArgs e)
        {
            Form parent = this.FindForm();
            if (parent != null)
            {
                // Resizes the hosting dialog to a fixed 380 by 290.
                parent.Size = new Size(380, 290);
            }
        }

        /// <summary>
        /// When a name is picked from the list, it is quoted if the connection's scheme requires
        /// it. A quoted name is what the PropertyValue setter expects to keep whole when it meets
        /// ", " inside it.
        /// </summary>
        private void cbxPathSchema_SelectedIndexChanged(object sender, EventArgs e)
        {
            DevExpress.XtraEditors.ComboBoxEdit cb = sender as DevExpress.XtraEditors.ComboBoxEdit;
            if (cb != null && cb.SelectedIndex >= 0)
            {
                Quest.Toad.Trl.ITrlScheme scheme = Connection.Scheme;
                
                if (scheme.NeedsQuoteInSql(Connection, cb.Text))
                {
                    cb.Text = scheme.Quote(Connection, cb.Text, true);
                }
            }
        }
    }
}
