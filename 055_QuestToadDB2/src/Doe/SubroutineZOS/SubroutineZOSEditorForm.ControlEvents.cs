/*
 * Handles the events of the routine editor's controls and keeps what the user edits in sync with
 * the shared `properties` object. The parameter and column tree lists push cell edits into their
 * ParameterProperties or ColumnProperties objects and swap adjacent rows in both the tree and the
 * backing list. Each rename or removal raises OnRenamedTrl with TEMP locations. The return and
 * cast controls resolve the chosen type name to a type TRL and update RetInfo, and leaving a page
 * pushes its values back into `properties`. MapControlsToTargetCnsObject then turns `properties`
 * into the target model node that the controller scripts from.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using DorleRia.Schema.Common;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Scripter;
using Scripter = DorleRia.Schema.Common.PlInterfaces.Scripter;
using Quest.Toad.Controls;
using Quest.Toad.DB2.CNS;
using Quest.Toad.DB2.Doe.SubroutineCommon;
using Quest.Toad.DB2.Shortcuts;
using Quest.Toad.DB2.Trl.ArrayType;
using Quest.Toad.DB2.Trl.DistinctType;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.Subroutine;
using Quest.Toad.DB2.Trl.Subroutine.SubroutineProcedure;
using Quest.Toad.DB2.Trl.UDF;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Plugin;
using Quest.Toad.Shortcuts;
using Quest.Toad.Trl;
using Quest.Toad.TreeList;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
    /// <summary>
    /// The SubroutineEditorForm is used by the SubroutineEditor to edit/create subroutines.
    /// </summary>
    public sealed partial class SubroutineZOSEditorForm : DB2DoeFormWithControllerSupport
    {
        #region Parameter List

        /// <summary>
        /// Sets the move buttons from the focused node's position: up is disabled on the first node
        /// and down on the last. Disabling down on the last node keeps parmMoveIndex's moveIndex +
        /// 1 inside the list. Also called with null arguments after moves and removals to refresh
        /// button states.
        /// </summary>
        private void parmList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            if (parmList.FocusedNode != null && parmList.FocusedNode.Tag != null)
            {
                ParameterProperties param = parmList.FocusedNode.Tag as ParameterProperties;
                upParameterButton.Enabled = (parmList.FocusedNode == parmList.Nodes.FirstNode) ? false : true;
                downParameterButton.Enabled = (parmList.FocusedNode == parmList.Nodes.LastNode) ? false : true;
                removeParameterButton.Enabled = true;
                parmPropertyGrid.SelectedObject = param;
            }
            else
            {
                // With no focused parameter node, the move and remove buttons are disabled, but
                // the property grid keeps its last selected object.
                upParameterButton.Enabled = downParameterButton.Enabled = false;
                removeParameterButton.Enabled = false;
            }
        }

        /// <summary>
        /// Writes an edited parameter row back into its ParameterProperties: cell 0 holds the
        /// direction and cell 1 the name.
        /// </summary>
        private void parmList_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode newNode = e.Node;
            ParameterProperties paramP = (ParameterProperties)newNode.Tag;

            // Detached while the node's values are written back, so ParameterPropertiesUpdated
            // does not run for this edit; it is reattached at the end.
            paramP.CommonUpdated -= ParameterPropertiesUpdated;

            paramP.Direction = (ParmDirEnum)newNode[0];
            if ((string)newNode[1] != paramP.Name)
            {
                // The rename is announced with the old name's TEMP location before the new name is
                // assigned, so listeners see both the old and the new location.
                OnRenamedTrl(this, new RenamedTrlArgs(CreateTempTrlLocation(paramP.Name), CreateTempTrlLocation((string)newNode[1])));
                paramP.Name = newNode[1] as string;
            }

            // Runs after both direction and name are stored, so the update reflects the whole
            // edited row.
            paramP.OnPropertiesUpdated(properties,null);

            paramP.CommonUpdated += ParameterPropertiesUpdated;
        }

        /// <summary>
        /// moveIndex is the row above the focused one, and the pair at moveIndex and moveIndex + 1
        /// is swapped. For example, a focused row at position 2 gives moveIndex 1, so rows 1 and 2
        /// trade places. On the first row the index is -1 and nothing moves.
        /// </summary>
        private void parmMoveUp_Click(object sender, EventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode node = parmList.FocusedNode;
            if (node != null)
            {
                int index = parmList.Nodes.IndexOf(parmList.FocusedNode) - 1;
                if (index >= 0)
                {
                    parmMoveIndex(node.Id - 1, index);
                }
            }
        }

        /// <summary>
        /// Unlike the up button, moveIndex here is the focused row itself: a focused row at
        /// position 2 swaps rows 2 and 3.
        /// </summary>
        private void parmMoveDown_Click(object sender, EventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode node = parmList.FocusedNode;
            if (node != null)
            {
                int index = parmList.Nodes.IndexOf(parmList.FocusedNode);
                if (index >= 0)
                {
                    parmMoveIndex(node.Id + 1, index);
                }
            }
        }

        /// <summary>
        /// Swaps the tree nodes at moveIndex and moveIndex + 1 and writes their tags into the same
        /// slots of properties.ParamProperties, keeping the list order equal to the tree order.
        /// Only moveIndex decides which rows move.
        /// </summary>
        private void parmMoveIndex(int selectedIndex, int moveIndex)
        {
            // Any open cell editor is closed before nodes change position.
            parmList.CloseEditor();
            parmList.BeginUpdate();


            // Both nodes are captured before either SetNodeIndex call, because the first call
            // shifts positions and re-reading by index would return the wrong node.
            DevExpress.XtraTreeList.Nodes.TreeListNode topnode = parmList.Nodes[moveIndex];
            DevExpress.XtraTreeList.Nodes.TreeListNode bottomnode = parmList.Nodes[moveIndex + 1];

            parmList.SetNodeIndex(topnode, moveIndex + 1);
            properties.ParamProperties[moveIndex + 1] = (ParameterProperties)topnode.Tag;

            parmList.SetNodeIndex(bottomnode, moveIndex);
            properties.ParamProperties[moveIndex] = (ParameterProperties)bottomnode.Tag;

            parmList.EndUpdate();
            // The focused node now has a new position, so the first/last checks for the move
            // buttons are rerun.
            parmList_FocusedNodeChanged(null, null);

            parmList.Focus();
            parmList.ShowEditor();
        }
        #endregion

        #region Columns

        /// <summary>
        /// Creates a column, registers it and appends it both to properties.TableColProperties and
        /// as a tree row showing name and datatype. The node focuses and opens for editing.
        /// </summary>
        private void addColumnButton_Click(object sender, EventArgs e)
        {
            ColumnProperties col = new ColumnProperties(this.properties, this.Connection);

            RegisterObject(col);
            properties.TableColProperties.Add(col);

            DevExpress.XtraTreeList.Nodes.TreeListNode node = columnList.AppendNode(new object[] { col.Name, col.Datatype }, null);
            node.Tag = col;
            // The node and the column point at each other through Tag. ColumnPropertiesUpdated
            // depends on col.Tag being this node.
            col.Tag = node;
            col.CommonUpdated += ColumnPropertiesUpdated;

            // Setting FocusedNode to the node that already has focus may not raise
            // FocusedNodeChanged, so the handler is called directly to load the property grid and
            // buttons.
            if (columnList.FocusedNode == node)
            {
                columnList_FocusedNodeChanged(sender, null);
            }
            else
            {
                columnList.FocusedNode = node;
            }

            columnList.Focus();
            columnList.ShowEditor();
        }

        /// <summary>
        /// Commits any pending cell edit, moves focus off the row, detaches and removes it, then
        /// drops the column from TableColProperties.
        /// </summary>
        private void removeColumnButton_Click(object sender, EventArgs e)
        {
            columnList.EndCurrentEdit();

            DevExpress.XtraTreeList.Nodes.TreeListNode node = columnList.FocusedNode;
            if (node != null)
            {
                // Focus goes to the next visible row, or to the previous one when the removed row
                // is last, before the node is removed.
                if (node.NextVisibleNode != null)
                {
                    columnList.FocusedNode = node.NextVisibleNode;
                }
                else
                {
                    columnList.FocusedNode = node.PrevVisibleNode;
                }

                ColumnProperties col = node.Tag as ColumnProperties;
                UnregisterObject(col);
                col.CommonUpdated -= ColumnPropertiesUpdated;
                columnList.Nodes.Remove(node);
                columnList_FocusedNodeChanged(null, null);

                // Removal is announced as a rename to null. Columns with a null or empty name were
                // never given a location, so none is announced.
                if (col.Name != null && col.Name.Length > 0)
                {
                    OnRenamedTrl(this, new RenamedTrlArgs(CreateTempTrlLocation(col.Name), null));
                }

                properties.TableColProperties.Remove(col);

                columnList.Focus();
            }
        }

        /// <summary>
        /// Reverse path to columnList_CellValueChanged: pushes a column changed elsewhere, such as
        /// in the property grid, into its tree row through col.Tag.
        /// </summary>
        private void ColumnPropertiesUpdated(object sender, EventArgs e)
        {
            // Writing node cells below would fire CellValueChanged and write the values straight
            // back into the column, so that handler is detached until the row is updated.
            columnList.CellValueChanged -= columnList_CellValueChanged;

            ColumnProperties col = (ColumnProperties)sender;
            DevExpress.XtraTreeList.Nodes.TreeListNode node = (DevExpress.XtraTreeList.Nodes.TreeListNode)col.Tag;
            // The old name is read from the node's cell, because the column already holds the new
            // name.
            if ((string)node[0] != col.Name)
            {
                OnRenamedTrl(this, new RenamedTrlArgs(CreateTempTrlLocation((string)node[0]), CreateTempTrlLocation(col.Name)));
                node[0] = col.Name;
            }
            node[1] = col.Datatype;

            columnList.CellValueChanged += columnList_CellValueChanged;
        }

        /// <summary>
        /// Same rule as the parameter list: up is disabled on the first row and down on the last.
        /// The column list has no remove-button toggle here.
        /// </summary>
        private void columnList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            if (columnList.FocusedNode != null && columnList.FocusedNode.Tag != null)
            {
                ColumnProperties col = columnList.FocusedNode.Tag as ColumnProperties;
                columnMoveUp.Enabled = (columnList.FocusedNode == columnList.Nodes.FirstNode) ? false : true;
                columnMoveDown.Enabled = (columnList.FocusedNode == columnList.Nodes.LastNode) ? false : true;
                columnPropertyGrid.SelectedObject = col;
            }
            else
            {
                columnMoveUp.Enabled = columnMoveDown.Enabled = false;
            }
        }

        /// <summary>
        /// Pushes an edited column row back into its ColumnProperties. Only cell 0, the name, is
        /// read back; the datatype cell is not.
        /// </summary>
        private void columnList_CellValueChanged(object sender, DevExpress.XtraTreeList.CellValueChangedEventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode newNode = e.Node;
            ColumnProperties col = (ColumnProperties)newNode.Tag;

            col.CommonUpdated -= ColumnPropertiesUpdated;

            if ((string)newNode[0] != col.Name)
            {
                OnRenamedTrl(this, new RenamedTrlArgs(CreateTempTrlLocation(col.Name), CreateTempTrlLocation((string)newNode[0])));
                col.Name = newNode[0] as string;
            }

            col.OnPropertiesUpdated(properties, null);

            col.CommonUpdated += ColumnPropertiesUpdated;
        }

        /// <summary>
        /// Builds the location used to identify a parameter or column in rename notifications: the
        /// type TRL location, then "TEMP/", then the encoded name. Renaming "A" to "B" announces
        /// the two such paths that differ only in the encoded part.
        /// </summary>
        private string CreateTempTrlLocation(string name)
        {
            return Connection.TypeTrl.Location + "TEMP/" + TrlParser.Encode(name);
        }

        /// <summary>
        /// Same index rule as parmMoveUp_Click, applied to columnList and TableColProperties.
        /// </summary>
        private void columnMoveUp_Click(object sender, EventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode node = columnList.FocusedNode;
            if (node != null)
            {
                int index = columnList.Nodes.IndexOf(columnList.FocusedNode) - 1;
                if (index >= 0)
                {
                    columnMoveIndex(node.Id - 1, index);
                }
            }
        }

        private void columnMoveDown_Click(object sender, EventArgs e)
        {
            DevExpress.XtraTreeList.Nodes.TreeListNode node = columnList.FocusedNode;
            if (node != null)
            {
                int index = columnList.Nodes.IndexOf(columnList.FocusedNode);
                if (index >= 0)
                {
                    columnMoveIndex(node.Id + 1, index);
                }
            }
        }

        /// <summary>
        /// Column version of parmMoveIndex: swaps the rows at moveIndex and moveIndex + 1 and the
        /// matching slots of properties.TableColProperties.
        /// </summary>
        private void columnMoveIndex(int selectedIndex, int moveIndex)
        {
            columnList.CloseEditor();

            columnList.BeginUpdate();

            DevExpress.XtraTreeList.Nodes.TreeListNode topnode = columnList.Nodes[moveIndex];
            DevExpress.XtraTreeList.Nodes.TreeListNode bottomnode = columnList.Nodes[moveIndex + 1];

            columnList.SetNodeIndex(topnode, moveIndex + 1);
            // Tree and list are updated pair by pair, so after both steps the row order and
            // TableColProperties order match again.
            properties.TableColProperties[moveIndex + 1] = (ColumnProperties)topnode.Tag;

            columnList.SetNodeIndex(bottomnode, moveIndex);
            properties.TableColProperties[moveIndex] = (ColumnProperties)bottomnode.Tag;

            columnList.EndUpdate();
            columnList_FocusedNodeChanged(null, null);

            columnList.Focus();
            columnList.ShowEditor();
        }

        #endregion

        #region Returns


        /// <summary>
        /// Resolves the return datatype name to a type TRL by listing the parameter types and
        /// taking the first one whose Name equals the combo text. If no name matches, RetInfo keeps
        /// its previous return type.
        /// </summary>
        private void cbxRetDatatype_DatatypeChanged(object sender, System.EventArgs e)
        {
            GetReturnInfo();
            // Type list under a placeholder schema location, with table-like types left out and
            // array types included.
            SubroutineParamTypeListTrl trl = new SubroutineParamTypeListTrl(Connection.TypeTrl.Location + "PARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", Connection);
            trl.IncludeTableLike = false;
            trl.IncludeArrayType = true;
            //Please refer to DB2Connection.GetTrl method, why should distict trl be cast to ITrl .
            List<ITrl> trlItems = (List<ITrl>)trl.GetTrls();

            foreach (ITrl item in trlItems)
            {
                if (cbxRetDatatype.Text == item.Name)
                {
                    properties.RetInfo.ReturnTypeTrl = (SubroutineParamTypeTrl)item;
                    // Precision-based types show RetPrecision in the length spinner; all other
                    // types show RetLength.
                    if (properties.RetInfo.ReturnTypeTrl.DTLengthType == SubroutineParamTypeTrl.LengthType.PrecisionBased)
                        spnRetLength.Text = properties.RetInfo.RetPrecision.ToString();
                    else
                        spnRetLength.Text = properties.RetInfo.RetLength.ToString();
                    cbxRetLengthUnit.Text = properties.RetInfo.RetSizeType.ToString();
                    ReturnTypeChanged();
                    break;
                }
            }
            // When the type-name combo is shown, its text is cleared and the schema handler is
            // rerun, so the name list is rebuilt for the new choice of distinct or array type.
            if (trlCbDatatypeName.Visible)
            {
                trlCbDatatypeName.Text = "";
                trlCbRetDistinctSchema_Changed(null, null);
            }
        }

        /// <summary>
        /// Points RetDistinctSchemaTrl at the chosen schema and gives the name combo a matching
        /// type list.
        /// </summary>
        private void trlCbRetDistinctSchema_Changed(object sender, System.EventArgs e)
        {
            // An empty schema leaves both the schema TRL and the name list unchanged.
            if (string.IsNullOrEmpty(trlCbDatatypeSchema.Text))
            {
                return;
            }

            properties.RetInfo.RetDistinctSchemaTrl = new SchemaTrl(Connection.SchemaTrl.Location + "/" + TrlParser.Encode(trlCbDatatypeSchema.Text.TrimEnd()), Connection);

            // The literal "Distinct Type" selects distinct types; any other return type text lists
            // array types.
            if (cbxRetDatatype.Text == "Distinct Type")
            {
                trlCbDatatypeName.Trl = new DistinctTypeListTrl(Connection, trlCbDatatypeSchema.Text.TrimEnd());
            }

            else
            {
                trlCbDatatypeName.Trl = new ArrayTypeListTrl(Connection, trlCbDatatypeSchema.Text.TrimEnd());
            }

            // Selecting a schema from the existing list clears the type name chosen under the
            // previous schema.
            if (trlCbDatatypeSchema.IsPreExistedSelect)
            {
                trlCbDatatypeName.Text = string.Empty;
            }
        }

        /// <summary>
        /// Builds the distinct or array type TRL from the schema and name combos, following the
        /// same "Distinct Type" test as the schema handler.
        /// </summary>
        private void trlCbRetDistinctName_Changed(object sender, System.EventArgs e)
        {
            // Names are compared after trimming trailing spaces, so a blank name clears
            // RetDistinctTypeTrl.
            if (trlCbDatatypeName.Text.TrimEnd() != string.Empty)
            {
                if (cbxRetDatatype.Text == "Distinct Type")
                {
                    properties.RetInfo.RetDistinctTypeTrl = new DistinctTypeTrl(Connection.TypeTrlPath + "DISTINCTTYPE/" + TrlParser.Encode(trlCbDatatypeSchema.Text.TrimEnd()) + "/" + TrlParser.Encode(trlCbDatatypeName.Text.TrimEnd()), Connection);
                }
                else
                {
                    // Path example: schema S and name N give TypeTrlPath + "ARRAYTYPE/" + encoded
                    // S + "/" + encoded N.
                    properties.RetInfo.RetDistinctTypeTrl = new ArrayTypeTrl(Connection.TypeTrlPath + "ARRAYTYPE/" + TrlParser.Encode(trlCbDatatypeSchema.Text.TrimEnd()) + "/" + TrlParser.Encode(trlCbDatatypeName.Text.TrimEnd()), Connection);
                }
            }
            else
            {
                properties.RetInfo.RetDistinctTypeTrl = null;
            }
            ReturnTypeChanged();
        }

        /// <summary>
        /// Cast-from counterpart of cbxRetDatatype_DatatypeChanged. It updates CastTypeTrl and the
        /// cast length and unit, and leaves the distinct-type combos untouched.
        /// </summary>
        private void cbxCastDatatype_DatatypeChanged(object sender, System.EventArgs e)
        {
            GetReturnInfo();
            SubroutineParamTypeListTrl trl = new SubroutineParamTypeListTrl(Connection.TypeTrl.Location + "PARAMETERTYPES/QUEST_SCHEMA_PLACE_HOLDER", Connection);
            trl.IncludeTableLike = false;
            // Distinct types are excluded from the cast list. IncludeArrayType is not set here, so
            // array types follow the list's default.
            trl.IncludeDistinctType = false;
            //Please refer to DB2Connection.GetTrl method, why should distict trl be cast to ITrl .
            List<ITrl> trlItems = (List<ITrl>)trl.GetTrls();
            foreach (ITrl item in trlItems)
            {
                if (cbxCastDatatype.Text == item.Name)
                {
                    properties.RetInfo.CastTypeTrl = (SubroutineParamTypeTrl)item;
                    if (properties.RetInfo.CastTypeTrl.DTLengthType == SubroutineParamTypeTrl.LengthType.PrecisionBased)
                        spnCastLength.Text = properties.RetInfo.CastPrecision.ToString();
                    else
                        spnCastLength.Text = properties.RetInfo.CastLength.ToString();
                    cbxCastLengthUnit.Text = properties.RetInfo.CastSizeType.ToString();
                    CastTypeChanged();
                    break;
                }
            }
        }

        /// <summary>
        /// The cast-from controls are editable only while the cast checkbox is checked.
        /// </summary>
        private void ckbRetCast_CheckChanged(object sender, System.EventArgs e)
        {
            if (ckbRetCast.Checked)
            {
                castFromGroup.Enabled = true;
            }
            else
            {
                castFromGroup.Enabled = false;
            }
        }
        
        /// <summary>
        /// For DECFLOAT, in either the return or the cast length spinner, spinning jumps between 16
        /// (down) and 34 (up).
        /// </summary>
        private void SpinEdit_Spin(object sender, DevExpress.XtraEditors.Controls.SpinEventArgs e)
        {
            ToadSpinEdit edit = sender as ToadSpinEdit;

            if (edit != null)
            {
                if (((edit == spnRetLength) && (cbxRetDatatype.Text.Equals("DECFLOAT"))) || ((edit == spnCastLength) && (cbxCastDatatype.Text.Equals("DECFLOAT"))))
                {
                    if (e.IsSpinUp)
                    {
                        edit.Value = 34;
                    }
                    else
                    {
                        edit.Value = 16;
                    }

                    // Marking the spin handled stops the spinner's normal step, so values in
                    // between cannot be reached by spinning.
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Snaps a typed DECFLOAT length to 16 or 34: for example 10 becomes 16, while 20 and 40
        /// become 34.
        /// </summary>
        private void SpinEdit_EditValueChanged(object sender, System.EventArgs e)
        {
            ToadSpinEdit edit = sender as ToadSpinEdit;

            if (edit != null)
            {
                if (((edit == spnRetLength) && (cbxRetDatatype.Text.Equals("DECFLOAT"))) || ((edit == spnCastLength) && (cbxCastDatatype.Text.Equals("DECFLOAT"))))
                {
                    decimal value = edit.Value;

                    // Setting edit.Value raises this handler again, but 16 and 34 pass through
                    // unchanged, so the re-entry stops after one level.
                    if (value < 16)
                    {
                        edit.Value = 16;
                    }
                    else if (value > 16 && value != 34)
                    {
                        edit.Value = 34;
                    }
                }
            }
        }
        
        #endregion

        #region Validation

        /// <summary>
        /// Leaving the parameters page reassigns Parameters to itself so its setter runs again,
        /// then raises the properties-updated handling.
        /// </summary>
        private void parameters_Leave(object sender, EventArgs e)
        {
            properties.Parameters = properties.Parameters;
            properties_PropertiesUpdated(null, null);
        }

        /// <summary>
        /// Only functions other than external table functions have return info to serialize:
        /// RetInfo is refreshed from the controls and its text is stored in Returns.
        /// </summary>
        private void returns_Leave(object sender, EventArgs e)
        {
            if (properties.SubroutineType == SubroutineTrl.Type.Function && properties.SpecificType != SpecificTypeEnum.ExternalTableFunction)
            {
                GetReturnInfo();
                properties.Returns = properties.RetInfo.ToString();
                properties_PropertiesUpdated(null, null);
            }
        }

        /// <summary>
        /// When altering, the body page is editable only for the ALTER, ALTER_REBUILD and
        /// ALTER_REBUILD_DEBUG build choices. Create mode, or a null BuildInfo, leaves it as it is.
        /// </summary>
        private void build_Leave(object sender, EventArgs e)
        {
            if (IsAlter)
            {
                BuildInfo binfo = properties.BuildInfo;
                if (binfo != null)
                {
                    if (binfo.AlterFunction == ProcAlterBuildEnum.ALTER || binfo.AlterFunction == ProcAlterBuildEnum.ALTER_REBUILD || binfo.AlterFunction == ProcAlterBuildEnum.ALTER_REBUILD_DEBUG)
                    {
                        this.BodyPageControl.Enabled = true;
                    }
                    else
                    {
                        this.BodyPageControl.Enabled = false;
                    }
                }
            }
        }


        #endregion

        #region Refresh Schema cache

        /// <summary>
        /// View > Refresh > All
        /// </summary>
        private void RefreshTrls(object sender, EventArgs args)
        {
            // Only the TRLs behind the distinct-type schema and name combos are invalidated, and
            // only when they implement ITrlCache.
            ITrl trl;
            ITrlCache cache;

            if ((trl = trlCbDatatypeSchema.Trl) != null)
            {
                if ((cache = trl as ITrlCache) != null)
                {
                    cache.InvalidateCache();
                }
            }

            if ((trl = trlCbDatatypeName.Trl) != null)
            {
                if ((cache = trl as ITrlCache) != null)
                {
                    cache.InvalidateCache();
                }
            }
        }

        #endregion

        #region Keydown events

        /// <summary>
        /// Shortcuts are checked at form scope in order find, find next, print, and only the first
        /// match acts.
        /// </summary>
        private void bodyEditorControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (findShortcut != null && findShortcut.CheckKey(Quest.Toad.Shortcuts.Scope.FormLevel, e))
            {
                bodyEditorControl.DoFind();
            }
            else if (findNextShortcut != null && findNextShortcut.CheckKey(Quest.Toad.Shortcuts.Scope.FormLevel, e))
            {
                bodyEditorControl.DoFindNext();
            }
            else if ((printShortcut != null && printShortcut.CheckKey(Quest.Toad.Shortcuts.Scope.FormLevel, e)) || subroutineBodyPrintShortcut.CheckKey(Quest.Toad.Shortcuts.Scope.FormLevel, e))
            {
                // Printing needs a print document from the editor and an OK from the print dialog;
                // otherwise nothing happens.
                PrintDocument document = bodyEditorControl.GetPrintDocument();
                if(document != null)
                    if (Toad.Plugin.PrintServices.InvokePrintDialog(document) == DialogResult.OK)
                        document.Print();
            }
        }

        #endregion

        #region IDB2DatabaseExplorerDoeForm Members

        /// <summary>
        /// Builds the target model node for the controller. Its NodeId uses the selected schema and
        /// ObjParms.Version, plus ObjParms.Name when creating or the original node's specific name
        /// otherwise. It then copies the form's properties onto that node.
        /// </summary>
        internal override void MapControlsToTargetCnsObject()
        {
            SQLObject objectType = (properties.SubroutineType == SubroutineTrl.Type.Function) ? SQLObject.FUNCTION : SQLObject.PROCEDURE;

            NodeId procNode = IsCreate ?
                NodeId.Create(NameToModel(schemaListControl.SchemaName), SQLObject.SCHEMA, NameToModel(properties.ObjParms.Name),
                    objectType, NameToModel(properties.ObjParms.Version)) :
                    NodeId.Create(NameToModel(schemaListControl.SchemaName), SQLObject.SCHEMA, (Controller.GetOriginalNode<CNS2Routine_ZOS>()).SpecificName,
                      objectType, NameToModel(properties.ObjParms.Version));

            CNS2Routine_ZOS target = Controller.CreateAddTargetNode<CNS2Routine_ZOS>(procNode);
            
            // Native SQL procedures work out whether this version is active. For create, it is
            // active unless IsActiveVersion reports otherwise, and otherVersionsExist is its
            // negation. For alter, a procedure not of native origin counts as active with no other
            // versions.
            if (properties.SpecificType == SpecificTypeEnum.NativeSQLProcedure)
            {
                if (!IsAlter)
                {
                    isActiveVersion = IsActiveVersion(out activeParamCount);
                    otherVersionsExist = !isActiveVersion;
                }
                else
                {
                    if (((SubroutineTrl)(this.Trl)).ProcedureOrigin != SubroutineTrl.ProcOrigin.Native)
                    {
                        isActiveVersion = true;
                        otherVersionsExist = false;
                    }
                    else
                    {
                        isActiveVersion = ((SubroutineTrl)(this.Trl)).Active;
                        otherVersionsExist = OtherVersionsExist(out activeParamCount);
                    }
                }
            }

            if (IsCreate)
            {
                // Function type comes from SpecificType: table for external or SQL table
                // functions, scalar for external or SQL scalar functions, and blank for anything
                // else.
                if (properties.SubroutineType == SubroutineTrl.Type.Function)
                {
                    if (properties.SpecificType == SpecificTypeEnum.ExternalTableFunction || properties.SpecificType == SpecificTypeEnum.SQLTableFunction)
                    {
                        target.FunctionType = CNS2Routine.FunctionTypeInd.Table;
                    }
                    else if (properties.SpecificType == SpecificTypeEnum.ExternalScalarFunction || properties.SpecificType == SpecificTypeEnum.SQLScalarFunction)
                    {
                        target.FunctionType = CNS2Routine.FunctionTypeInd.Scalar;
                    }
                    else
                    {
                        target.FunctionType = CNS2Routine.FunctionTypeInd.Blank;
                    }
                }
                target.TrueName = NameToModel(properties.Name);

                CopyProperties(target);
                
                // Set after CopyProperties, so this value is the one left on the target.
                target.Active = isActiveVersion;
            }
            else
            {
                #region Ensure drop/create doesn't happen when specific name has TABLE LIKE args defined
                // The localized comment is passed as the value of the
                // ALTER_OBJECT_INSTEAD_OF_RECREATE option.
                string comment = Global.GetString("-- Drop and recreate of subroutines with 'TABLE LIKE' parameters is currently not supported.");
                if (!ParmPageControl.Enabled) //This is a hack to determine if args were updated via Parms
                {
                    // A disabled parameter page means the scripter must alter rather than drop and
                    // recreate, and must remark on unsupported features.
                    Controller.SetOption(Scripter.ScripterOptionInd.ALTER_OBJECT_INSTEAD_OF_RECREATE, comment);
                    Controller.SetOption(Scripter.ScripterOptionInd.REMARK_DOE_UNSUPPORTED_FEATURES, true);
                }
                #endregion

                CopyProperties(target);
            }

            #region Copy ZOS nonLUW attributes
            // For create-like functions, Origin, Inline and WLMEnvironment are taken straight from
            // the original node.
            if (IsCreateLike)
            {
                if (properties.SubroutineType == SubroutineTrl.Type.Function)
                {
                    CNS2Routine_ZOS sourceNode = Controller.GetOriginalNode<CNS2Routine_ZOS>();
                    target.Origin = sourceNode.Origin;
                    target.Inline = sourceNode.Inline;
                    target.WLMEnvironment = sourceNode.WLMEnvironment;
                }
            }
            #endregion
        }

        #endregion
    }
}
