/*
 * Provides the grid page where rules are edited that map source database objects to target names
 * for a migration. Each grid row is a MappingItem with an object type, optional owners, a source,
 * a target and a direction byte: 0 for an equal rule, 1 for a wildcard, 2 for a regular
 * expression. FillMapper or LoadMapper fills the rows from the root manager's mapper, and the cell
 * editors fetch their choices lazily from the Mapping link when they open. Every edit raises
 * IsValidChanged so the host can call IsValid, which checks the rows against a scratch CNS2Mapper.
 * ApplyMapping then writes the rows into the real mapper, and SaveProject and LoadProject keep the
 * rows in a binary file.
 */
#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using DorleRia.General.UI.Base;
using DorleRia.General.UI.Properties;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Notification;
using Quest.Toad.Util;
using Quest.Toad.Grid;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;

#endregion

namespace DorleRia.General.UI
{
    public partial class MigrationMappingCtrl : UCBaseDC
    {
        #region [Constants]

        /// <summary>
        /// The field-name constants are shared by the designer's column bindings, the
        /// EditValueChanged dispatch, the ShownEditor switch and the band-header sort. A new value
        /// must match a MappingItem property for binding to work.
        /// </summary>
        private const string FieldObjType = "ObjType";

        private const string FieldOwnerType = "OwnerType";

        private const string FieldTarget = "Target";

        private const string FieldSource = "Source";

        /// <summary>
        /// This is only a tag for EditValueChanged. The owners column itself binds to
        /// OwnersDisplayString, so no grid column carries this name.
        /// </summary>
        private const string FieldOwner = "Owners";

        #endregion

        #region [Private Variables]

        /// <summary>
        /// This is null until the host sets RootManager. ApplyMapping, LoadMapper and FillMapper do
        /// nothing while it is null, but SaveProject and LoadProject read it without checking.
        /// </summary>
        private ICNSRootManager _rootMngr;

        /// <summary>
        /// This must be set before any editor opens or a fill runs, because ShownEditor,
        /// FillMapper, AddAutoResolveItems and btnRefresh_Click all use it without a null check.
        /// </summary>
        private Mapping _mappingLink;

        /// <summary>
        /// This is recomputed only by ApplyMapping, so IsTargetEqual reports the state of the last
        /// apply and not the current rows.
        /// </summary>
        private bool _isEqualTarget;

        #endregion

        public EventHandler PageChanged;

        #region [Constructors]

        public MigrationMappingCtrl()
        {
            // The designer setup has to run first, because MyInitializeComponent attaches handlers
            // to the editors and views that it creates.
            InitializeComponent();

            MyInitializeComponent();
        }

        #endregion

        #region [Properties]

        /// <summary>
        /// Casts the binding source's current item. The handlers that use it assume a row is
        /// focused, because they read its members right away.
        /// </summary>
        private MappingItem CurrentRow => (MappingItem)maskItemBindingSource.Current;

        public event EventHandler IsValidChanged;
        
        /// <summary>
        /// specifies whether different sources are mapped to the same target.
        /// </summary>
        public bool IsTargetEqual => _isEqualTarget;

        /// <summary>
        /// Shows or hides the first button of the target combo box.
        /// </summary>
        public bool TargetUpDownButtonVisible
        {
            get { return riCBTarget.Buttons[0].Visible; }
            set { riCBTarget.Buttons[0].Visible = value; }
        }

        public List<MappingItem> MappingList { get; set; }

        public ICNSRootManager RootManager
        {
            get { return _rootMngr; }
            set { _rootMngr = value; }
        }

        public Mapping MappingLink
        {
            get { return _mappingLink; }
            set { _mappingLink = value; }
        }

        public CNSParameters LinkParameters { get; set; }

        #endregion

        #region [Control Events]

        /// <summary>
        /// Wires the runtime handlers. Two rules hold for every row: the source cannot change while
        /// the row's type is _All, and the target cannot change until a source exists. Every editor
        /// change goes through EditValueChanged, with its field tag, so one path updates the row,
        /// refreshes the view and signals validity.
        /// </summary>
        private void MyInitializeComponent()
        {
            gvMapping.ShownEditor += (a, b) => gvMapping_ShownEditor();
            gcMapping.Click += gcMapping_Click;
            gvMapping.CustomDrawCell += gvMapping_CustomDrawCell;
            gcMapping.PreviewKeyDown += gcMapping_PreviewKeyDown;
            riCBType.EditValueChanged += riCBType_EditValueChanged;
            riCBSource.EditValueChanging += delegate (object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
            {
                e.Cancel =
                    (CurrentRow.ObjType == SQLObject._All);
            };
            riCBSource.EditValueChanged += delegate(object sender, EventArgs e)
                                                {
                                                    EditValueChanged((BaseEdit)sender, FieldSource);
                                                };
            riCBTarget.EditValueChanging += delegate (object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
            {
                e.Cancel =
                    (CurrentRow.Source == null);
            };
            riCBTarget.EditValueChanged += delegate(object sender, EventArgs e)
                                              {
                                                  EditValueChanged((BaseEdit)sender, FieldTarget);
                                              };
            riCBType.EditValueChanged += delegate(object sender, EventArgs e)
                                             {
                                                 EditValueChanged((BaseEdit)sender, FieldObjType);
                                             };
            riCBOwnerType.EditValueChanged += delegate(object sender, EventArgs e)
                                                  {
                                                      EditValueChanged((BaseEdit)sender, FieldOwnerType);
                                                  };
            riccbeOwners.EditValueChanged += delegate(object sender, EventArgs e)
                                                 {
                                                     EditValueChanged((BaseEdit)sender, FieldOwner);
                                                 };       
            riccbeOwners.CustomDisplayText += (object sender, DevExpress.XtraEditors.Controls.CustomDisplayTextEventArgs e) =>
                                                {
                                                    if (string.IsNullOrWhiteSpace((string)e.Value))
                                                    {
                                                        e.DisplayText = Global.GetString("None");
                                                    }
                                                };
            riccbeOwners.SelectAllItemVisible = false;
                     
            riCBTarget.Validating += riCBTarget_Validating;
            riCBSource.Validating += (object sender, CancelEventArgs e) =>
                                        {
                                            e.Cancel = !IsValid();
                                            RaiseIsValidChanged();
                                        };
            riCBMappingType.EditValueChanged += riCBMappingType_EditValueChanged;
            btnResolve.Click += (a, b) => ResolveConflict();
            ToadGridAppearanceService.RegisterGridControl(gcMapping);
            toolTipController1.GetActiveObjectInfo += toolTipController1_GetActiveObjectInfo;
        }

        /// <summary>A row's object type was changed: the row is taken at once, so the owner and name lists of
        /// the row follow the new type.</summary>
        private void riCBType_EditValueChanged(object sender, EventArgs e)
        {
            // Committing the row right away stores the new ObjType before the second
            // EditValueChanged handler and any later editor read it.
            gvMapping.UpdateCurrentRow();
        }

        /// <summary>
        /// The Delete key removes the focused row, the same as the Delete button.
        /// </summary>
        private void gcMapping_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                DeleteFocusedMappingItem();
            }
        }

        /// <summary>
        /// The image combo's EditValue must be a boxed byte, because unboxing to byte fails for any
        /// other type. The value is written straight to the row without going through
        /// EditValueChanged, so the view is not refreshed here.
        /// </summary>
        private void riCBMappingType_EditValueChanged(object sender, EventArgs e)
        {
            CurrentRow.Direction = (byte)((ImageComboBoxEdit)sender).EditValue;
            RaiseIsValidChanged();
        }

        /// <summary>
        /// Supplies tooltips that show the full owner list of a row, which the checked combo may
        /// shorten in the cell. The object id joins the hit area and the row handle, so moving to
        /// another row counts as a new object and the tooltip text is rebuilt. A blank list shows
        /// the "None" string.
        /// </summary>
        void toolTipController1_GetActiveObjectInfo(object sender, ToolTipControllerGetActiveObjectInfoEventArgs e)
        {
            ToolTipControlInfo toolTipInfo = null;
            object editObjectID = null;
            string toolTipStr = null;

            if (e.SelectedControl == gcMapping)
            {
                var editHInfo = gvMapping.CalcHitInfo(e.ControlMousePosition);
                if (editHInfo.HitTest == DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitTest.RowIndicator && editHInfo.Column == gcOSource)
                {
                    editObjectID = editHInfo.HitTest.ToString() + editHInfo.RowHandle;
                    toolTipStr = ((MappingItem)gvMapping.GetRow(editHInfo.RowHandle)).OwnersDisplayString;
                }
            }
            else if (e.SelectedControl is CheckedComboBoxEdit)
            {
                editObjectID = e.SelectedControl.ToString() + gvMapping.FocusedRowHandle;
                toolTipStr = ((MappingItem)gvMapping.GetFocusedRow()).OwnersDisplayString;
            }

            if (toolTipStr != null)
            {
                toolTipInfo = new ToolTipControlInfo(editObjectID, String.IsNullOrWhiteSpace( toolTipStr ) ? Global.GetString("None") : toolTipStr);
                e.Info = toolTipInfo;
            }
        }

        /// <summary>
        /// Fills the opened editor's choices from the Mapping link. The direction and type columns
        /// use fixed lists and get nothing. Rows of type _All get nothing either, because their
        /// source and target are locked by the EditValueChanging handlers.
        /// </summary>
        void gvMapping_ShownEditor()
        {
            if (gvMapping.FocusedColumn == gcEqual || gvMapping.FocusedColumn == gcObjType)
            {
                return;
            }

            if (CurrentRow.ObjType == SQLObject._All && gvMapping.FocusedColumn != gcObjType)
            {
                return;
            }

            // Refreshes the link's gathered data before any GetCollection call below.
            _mappingLink.Init(false);

            var cbEdit = (object)gvMapping.ActiveEditor as ComboBoxEdit;
            if (cbEdit != null)
            {
                List<NodeId> datasource;
                switch (gvMapping.FocusedColumn.FieldName)
                {
                    case FieldSource:
                        // The source choices are the objects of the row's type. When the row has
                        // owners, only the first one is passed as a filter, so a row with owners
                        // [O1, O2] lists the sources under O1 only.
                        datasource = _mappingLink.GetCollection(CurrentRow.ObjType, true, CurrentRow.Owners.Count > 0 ? (NodeId)CurrentRow.Owners[0] : null, null);
                        // For these four types each id is replaced by its Current value and
                        // repeats are removed, so several ids that share one Current appear as one
                        // choice.
                        if (CurrentRow.ObjType == SQLObject.Table || CurrentRow.ObjType == SQLObject.Index || CurrentRow.ObjType == SQLObject.PrimaryKey || CurrentRow.ObjType == SQLObject.UniqueKey)
                        {
                            datasource = datasource.Select(id => id.Current).Distinct().ToList();
                            
                        }
                        break;

                    case FieldTarget:
                        // Without a source there is nothing to map, so the target list stays
                        // empty. This matches the EditValueChanging rule that cancels target edits
                        // while Source is null.
                        if (CurrentRow.Source == null)
                        {
                            return;
                        }

                        // The target choices come from the target side (false) and are not
                        // filtered by owner.
                        datasource = _mappingLink.GetCollection(CurrentRow.ObjType, false, null, null);
                        cbEdit.Properties.Items.AddRange(datasource);
                        return;

                    default:
                        // Only the source and target columns use a plain combo box. Reaching here
                        // means a new combo column was added without a case.
                        throw new ArgumentException(string.Format("Unknown FieldName {0}", gvMapping.FocusedColumn.FieldName));
                }

                cbEdit.Properties.Items.AddRange(datasource);
                return;
            }

            // The checked combo edits the owners. Its items are rebuilt on each opening because
            // they depend on OwnerType and Source. A row whose OwnerType is _All gets no choices.
            var checkedCb = gvMapping.ActiveEditor as CheckedComboBoxEdit;
            if (checkedCb != null)
            {
                checkedCb.Properties.Items.Clear();
                if(CurrentRow.OwnerType != SQLObject._All)
                {
                    gvMapping.ActiveEditor.ToolTipController.GetActiveObjectInfo+=toolTipController1_GetActiveObjectInfo;
                    var datasource = _mappingLink.GetCollection(CurrentRow.OwnerType, true, CurrentRow.Source, null);
                    foreach (NodeId data in datasource)
                    {
                        checkedCb.Properties.Items.Add(data);
                    }
                }
                // Select-all is shown only when there is something to select. It starts hidden in
                // MyInitializeComponent.
                checkedCb.Properties.SelectAllItemVisible = checkedCb.Properties.Items.Count > 0;
            }

        }

        /// <summary>
        /// Marks cells that need attention in a misty-rose color. Any empty cell is marked. A
        /// target cell is also marked when IsValid has set TargetValid false, for example for a
        /// duplicated source or a bad pattern.
        /// </summary>
        private void gvMapping_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
        {
            if (e.CellValue == null)
            {
                e.Appearance.BackColor = Color.MistyRose;
                return;
            }

            if (e.Column == gcTarget)
            {
                var currMapingItem = (MappingItem)gvMapping.GetRow(e.RowHandle);
                if (!currMapingItem.TargetValid)
                {
                    e.Appearance.BackColor = Color.MistyRose;
                }
            }
        }

        /// <summary>
        /// Copies an editor's value into the current row by field tag, then commits and refreshes
        /// the view and raises IsValidChanged. FieldObjType matches no branch here, so for the type
        /// column this call only refreshes and signals.
        /// </summary>
        private void EditValueChanged(BaseEdit cb, string field)
        {
            // The data update is closed in the finally block, so the view is unlocked even when a
            // cast below throws.
            gvMapping.BeginDataUpdate();
            try
            {
                if (field == FieldSource)
                {
                    // Free text typed into the combo is turned into a NodeId of the row's type.
                    // Text that cannot be converted leaves Source null.
                    CurrentRow.Source = CastToNodeId(cb.EditValue);
                }
                else if (field == FieldTarget)
                {
                    CurrentRow.Target = CastToNodeId(cb.EditValue);
                }
                else if (field == FieldOwner)
                {
                    // Owners are rebuilt from scratch out of the checked items. Unchecking
                    // everything gives an empty list, which the mapping code treats as "no owner
                    // filter".
                    var checkedCb = (object)cb as CheckedComboBoxEdit;
                    CurrentRow.Owners.Clear();
                    foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem c in checkedCb.Properties.Items)
                    {
                        if (c.CheckState == CheckState.Checked)
                        {
                            CurrentRow.Owners.Add((NodeId)c.Value);
                        }
                    }
                }
                else if( field == FieldOwnerType)
                {
                    // Changing the owner type makes the old owners meaningless, so they and the
                    // cached checked items are dropped. ShownEditor refills the items for the new
                    // type the next time the editor opens.
                    CurrentRow.OwnerType = (SQLObject)cb.EditValue;
                    CurrentRow.Owners.Clear();
                    riccbeOwners.Items.Clear();
                }
            }
            finally
            {
                gvMapping.EndDataUpdate();
            }
            gvMapping.UpdateCurrentRow();
            gvMapping.RefreshData();
            RaiseIsValidChanged();

        }

        /// <summary>
        /// Keeps focus in the target editor while the whole mapping is invalid. It still copies the
        /// selected item into the row and signals, so the grid and the host both update.
        /// </summary>
        private void riCBTarget_Validating(object sender, CancelEventArgs e)
        {
            e.Cancel = !IsValid();
            var edit = (ComboBoxEdit)sender;

            CurrentRow.Target = CastToNodeId(edit.SelectedItem);
            RaiseIsValidChanged();
        }

        /// <summary>
        /// Writes all rows, including ones still invalid, in the format that LoadProject reads.
        /// </summary>
        public void btnSave_Click(object sender, EventArgs e)
        {
            var dlg = new SaveFileDialog
            {
                RestoreDirectory = true,
                Title = "Save mapping as",
                DefaultExt = "mbin",
                Filter = @"Mapping files *.mbin|*.mbin"
            };

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                SaveProject(dlg.FileName, (IList<MappingItem>)maskItemBindingSource.List);
            }
        }

        /// <summary>
        /// The rows are replaced only when LoadProject returns a list. A version mismatch, a
        /// database-type mismatch or a failed read leaves the current rows as they were.
        /// </summary>
        public void btnLoad_Click(object sender, EventArgs e)
        {
            var dlg = new OpenFileDialog
            {
                RestoreDirectory = true,
                Title = "Open mapping",
                DefaultExt = "mbin",
                Filter = @"Mapping files *.mbin|*.mbin"
            };

            if (dlg.ShowDialog() == DialogResult.OK)
            {
                var mapping = LoadProject(dlg.FileName);
                if (mapping != null)
                {
                    maskItemBindingSource.DataSource = mapping;
                }
            }
        }



        /// <summary>
        /// Only the grid rows are removed. The root manager's mapper keeps its rules until
        /// ApplyMapping or FillMapper runs again.
        /// </summary>
        public void btnClear_Click(object sender, EventArgs e)
        {
            maskItemBindingSource.Clear();
            RaiseIsValidChanged();
        }

        /// <summary>
        /// Resets the link's gathered state, so data is gathered again the next time it is needed.
        /// </summary>
        public void btnRefresh_Click(object sender, EventArgs e)
        {
            _mappingLink.ResetGatheredState();
            RaiseIsValidChanged();
        }

        public void btnDel_Click(object sender, EventArgs e)
        {
            DeleteFocusedMappingItem();
        }

        /// <summary>
        /// Closes the editor first, so a pending edit cannot be written into a row that is being
        /// removed. Position is -1 when the list is empty, and then nothing is removed.
        /// </summary>
        private void DeleteFocusedMappingItem()
        {
            gvMapping.CloseEditor();
            if (maskItemBindingSource.Position >= 0)
            {
                maskItemBindingSource.RemoveAt(maskItemBindingSource.Position);
            }
            RaiseIsValidChanged();
        }

        /// <summary>
        /// The binding source holds MappingItem, so AddNew appends a default MappingItem. It has no
        /// source, so the new row shows its empty cells marked until it is filled.
        /// </summary>
        public void btnAdd_Click(object sender, EventArgs e)
        {
            maskItemBindingSource.AddNew();
            RaiseIsValidChanged();
        }

        #endregion

        #region [Methods]

        /// <summary>
        /// Adds one target-less row for each unselected source object of certain types that has no
        /// match on the target side. The selected objects are dropped from the candidates first.
        /// Only LobSegment, Tablespace, Context, Link and Profile reach the adding code. Any
        /// exception ends the pass, so rows added up to that point stay and IsValidChanged is not
        /// raised.
        /// </summary>
        private void AddAutoResolveItems()
        {
            try
            {
                var listSqlTypes = _mappingLink.FillListMappingTypes();
                if (listSqlTypes != null)
                {
                    foreach (var type in listSqlTypes)
                    {

                        switch (type)
                        {
                            // SourceMark and User objects are never added automatically.
                            case SQLObject.SourceMark:  //Source Mark is not added automatically.
                                break;
                            case SQLObject.User:        //User are not added automatically.
                                break;

                            default:
                                var source = new List<NodeId>(_mappingLink.GetCollection(type, true, null,null));
                                // The loop walks backwards, so RemoveAt does not shift the
                                // positions still to be visited.
                                for( int i = source.Count - 1; i >= 0; i-- )
                                {
                                    if( _rootMngr.IsItemSelectedForMigration( source[i] ) )
                                    {
                                        source.RemoveAt( i );
                                    }                                                                    
                                }

                                List<NodeId> target = null;
                                // Context objects are given an empty target list, so every
                                // unselected Context source counts as unmatched and gets a row.
                                target = type == SQLObject.Context ? new List<NodeId>() : _mappingLink.GetCollection(type, false, null,null);
                                List<SQLObject> skipAutomappingEqualItems = new List<SQLObject>( new SQLObject[] { SQLObject.LobSegment, SQLObject.Tablespace, SQLObject.Context, SQLObject.Link, SQLObject.Profile, SQLObject.User });
                                if ( skipAutomappingEqualItems.Contains(type) && target != null)
                                {
                                    foreach (var sourceItem in source)
                                    {
                                        NodeId equalTarget = null;
                                        foreach (var targetItem in target)
                                        {
                                            // A source counts as matched when a target has the
                                            // same name. For a Tablespace the owners must also
                                            // match, so tablespace TS1 under owner A is not
                                            // matched by TS1 under owner B.
                                            if( sourceItem.Name == targetItem.Name )
                                            {
                                                if (sourceItem.Type != SQLObject.Tablespace || sourceItem.Owner == targetItem.Owner)
                                                {
                                                    equalTarget = targetItem;
                                                }
                                            }
                                        }
                                        if (equalTarget == null) //If target isn't exist, add mapping for it with "Keep" as target item.
                                        {
                                            MappingItem currMapingItem = new MappingItem
                                            {
                                                ObjType = type,
                                                Source = sourceItem
                                            };
                                            // The row is skipped when one of the same type already
                                            // names a source with this name. This keeps repeated
                                            // Resolve clicks from adding duplicates.
                                            bool alreadyMapped = maskItemBindingSource.List.Cast<MappingItem>().Any( oldItem => oldItem.ObjType == currMapingItem.ObjType && oldItem.Source != null && currMapingItem.Source.Name == oldItem.Source.Name);
                                            if (!alreadyMapped)
                                            {
                                                maskItemBindingSource.List.Add(currMapingItem);
                                            }
                                        }
                                    }
                                }
                                break;

                        }
                    }
                }
                RaiseIsValidChanged();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Turns an editor value into a NodeId. Null, an empty string and a failed NodeId.Create
        /// all give null, and an existing NodeId is returned as it is. For example, the text "EMP"
        /// typed on a Table row becomes NodeId.Create("EMP", Table).
        /// </summary>
        private NodeId CastToNodeId(object oValue)
        {
            if (oValue == null)
            {
                return null;
            }

            if (oValue is NodeId)
            {
                return (NodeId)oValue;
            }

            var val = oValue.ToString();

            if (val == string.Empty)
            {
                return null;
            }

            try
            {
                var sqlType = CurrentRow.ObjType;

                return NodeId.Create(val, sqlType);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Notifies the host that validity may have changed. The control never passes the result;
        /// listeners are expected to call IsValid themselves.
        /// </summary>
        private void RaiseIsValidChanged()
        {
            if (IsValidChanged != null)
            {
                IsValidChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Rebuilds the root manager's mapper from the rows. Only rows with both a source and a
        /// target take part. Equal rows become direct rules, and wildcard or regular rows become
        /// pattern rules. A row with owners adds one rule per owner.
        /// </summary>
        public void ApplyMapping(bool warnForIncompleteMapping = true)
        {
            if (_rootMngr == null)
            {
                return;
            }

            _rootMngr.Mapper.Clear();
            _isEqualTarget = false;
            
            // Sets IsTargetEqual when two rows with different source names map to schema targets
            // of the same name. For example, A→X and B→X make it true, while A→X and A→X do not.
            // The flag goes to the mapper before the rules are added.
            foreach (MappingItem mi1 in maskItemBindingSource.List)
            {
                foreach (MappingItem mi2 in maskItemBindingSource.List)
                {
                    if (mi2.Target != null && mi1.Target != null && mi2.Target.Type == SQLObject.Schema && mi2.Target.Type == mi1.Target.Type && !String.Equals(mi2.Source.Name, mi1.Source.Name) )
                    {
                        if( String.Equals(mi1.Target.Name, mi2.Target.Name) )
                        {
                            _isEqualTarget = true;
                        }
                    
                        if (_isEqualTarget)
                        {
                            break;
                        }
                    }
                }

                if (_isEqualTarget)
                {
                    break;
                }
            }
            
            _rootMngr.Mapper.IsTargetEqual = _isEqualTarget;
            
            foreach (MappingItem mi in maskItemBindingSource.List)
            {           
                if (mi.Source != null && mi.Target != null)
                {
                    NodeId target = mi.Target;
                    // A target with trailing blanks is rebuilt under its parent with the name
                    // passed through TrimEndDB2Name, so "NEW  " is not stored with its blanks.
                    if (mi.Target.Name != mi.Target.Name.TrimEnd())
                    {
                        target = NodeId.Create(mi.Target.Parent, CNSTextHelper.TrimEndDB2Name(mi.Target.Name), mi.Target.Type);
                    }

                    var srcValue = mi.Source.Name;
                    switch (mi.Direction)
                    {
                        // The wildcard is turned into an anchored regex. The name is escaped, then
                        // each % becomes (.*). For example, "A.B%" becomes A\.B% after escaping
                        // and then ^A\.B(.*)$. The % sign is not escaped, which is why the
                        // replacement still finds it.
                        case 1: //Wildcard
                            srcValue = Regex.Escape(srcValue);
                            srcValue = "^" + srcValue.Replace("%", "(.*)") + "$";
                            goto case 2;
                        // Matching an empty string compiles the pattern, so a malformed one throws
                        // here before any rule is added for the row.
                        case 2: //Regular
                            //Test the expression format and add regular expression
                            Regex.IsMatch("", srcValue);
                            if (mi.Owners.Count == 0)
                            {
                                _rootMngr.Mapper.AddRegular(srcValue, target.Name, mi.ObjType, null);
                            }
                            else
                            {
                                foreach( NodeId owner in mi.Owners )
                                {
                                    _rootMngr.Mapper.AddRegular(srcValue, target.Name, mi.ObjType, owner );
                                }
                            }
                            break;
                        // Any direction other than 1 or 2 is treated as an equal rule.
                        default: //Equal, other
                            if (mi.Owners.Count == 0)
                            {
                                _rootMngr.Mapper.Add(mi.Source, target, null, MappingItemTypeInd.Rule);
                            }
                            else
                            {
                                foreach (NodeId owner in mi.Owners)
                                {
                                    _rootMngr.Mapper.Add(mi.Source, target, owner, MappingItemTypeInd.Rule);
                                }
                            }
                            break;
                    }                    
                }
            }
        }

        public void InitMapping()
        {
            TargetUpDownButtonVisible = true;
        }

        /// <summary>
        /// Checks every row against a scratch CNS2Mapper without touching the real one. It flags
        /// duplicated sources, missing sources or targets, and bad patterns, and previews the
        /// result to find target name clashes. TargetValid is updated on each row, the problems are
        /// shown in the message panel, and the method returns whether the mapping can be applied.
        /// </summary>
        public bool IsValid()
        {
            bool bCorrect = true;
            StringBuilder errCon = new StringBuilder();

            CNS2Mapper map = new CNS2Mapper();

            List<MappingItem> items = ((IEnumerable)maskItemBindingSource.List).Cast<MappingItem>().ToList();
            // Rows with more than one owner are split into one copy per owner. This lets a source
            // be called duplicated when two rows share it for the same owner, even if each row has
            // other owners too.
            List<MappingItem> expandedItems = ((IEnumerable)maskItemBindingSource.List).Cast<MappingItem>().SelectMany(mi => { return mi.Owners.Count <= 1 ? Enumerable.Repeat(mi, 1) : mi.Owners.Select(o => { var newMi = new MappingItem() { Source = mi.Source, Target = mi.Target, Direction = mi.Direction, ObjType = mi.ObjType, OwnerType = mi.OwnerType }; newMi.Owners.Add(o); return newMi; }); }).ToList();

            // Perform validation of the mapping items.

            foreach (var item in items)
            {
                // Each row's flag is reset here, so rows fixed since the last check lose their
                // mark before the checks below set it again.
                if (item.OwnerType != SQLObject._All && item.Owners == null)
                {
                    item.TargetValid = false;
                }
                else
                {
                    item.TargetValid = true;
                }
            }

            //Find the same source mapped more than once.
            var iterRes = (from item in expandedItems
                           where item.Source != null
                           select item).GroupBy(mi => new { mi.Source, Owner = mi.Owners.FirstOrDefault(), mi.Direction }).Where(g => g.Count() > 1).Select(g => g.Key).ToList();

            // The query above groups the split rows by source, single owner and direction, and any
            // group with more than one row is a duplicate. For example, two rows S→X and S→Y, both
            // equal and both without owners, give one "mapped more than once" message.
            foreach (var item in iterRes)
            {
                errCon.AppendFormat("{0} \"{1}\" is mapped more than once.\r\n", item.Source.Type, item.Source);
            }

            // The duplicate keys are joined back to the real rows. A row matches when it has the
            // key's owner, or when it has no owners and the key's owner is null, so every row
            // involved gets marked.
            IEnumerable<MappingItem> duplicatedItems = (from original in items
                                                        join copy in iterRes on new { original.Source, original.Direction } equals new { copy.Source, copy.Direction }
                                                        where original.Owners.Exists(c => c == copy.Owner) || original.Owners.Count == 0 && copy.Owner == null
                                                        select original);
            HashSet<MappingItem> bad = new HashSet<MappingItem>(duplicatedItems.ToList());
            if (bad.Count > 0)
            {
                bCorrect = false;
            }

            foreach (MappingItem bi in bad)
            {
                bi.TargetValid = false;
            }

            // Rows that are already marked as duplicates are not put into the preview mapper, so a
            // duplicate does not also cause a target-clash message.
            foreach (MappingItem item in items.Except(bad))
            {
                if (item.Source == null || item.Target == null)
                {
                    item.TargetValid = false;
                    bCorrect = false;
                }
                else
                {

                    // The pattern is built the same way ApplyMapping builds it, so a row that
                    // passes here also compiles there.
                    if (item.Direction > 0) //Wildcard && Regular
                    {
                        string srcValue = item.Source.Name;

                        if (item.Direction == 1) //Wildcard
                        {
                            srcValue = Regex.Escape(srcValue);
                            srcValue = "^" + srcValue.Replace("%", "(.*)") + "$";
                        }

                        // A pattern that fails to compile marks the row and adds a message. The
                        // other rows are still checked.
                        try
                        {
                            //Test the expression format
                            Regex.IsMatch("", srcValue);

                            if (item.Owners.Count == 0)
                            {
                                map.AddRegular(srcValue, item.Target.Name, item.ObjType, null);
                            }
                            else
                            {
                                foreach( NodeId owner in item.Owners )
                                {
                                    map.AddRegular(srcValue, item.Target.Name, item.ObjType, owner );
                                }                                
                            }
                        }
                        catch
                        {
                            item.TargetValid = false;
                            bCorrect = false;
                            errCon.AppendFormat("Regular expression \"{0}\" is wrong.\r\n", item.Source.Name);
                        }
                    }
                    else //Equal
                    {
                        if( item.Owners.Count == 0 )
                        {
                             map.Add( item.Source, item.Target, null, MappingItemTypeInd.Rule );
                        }
                        else
                        {
                            foreach( NodeId owner in item.Owners )
                            {
                                map.Add( item.Source, item.Target, owner, MappingItemTypeInd.Rule );
                            }
                        }
                    }
                }
            }

            if (RootManager != null)
            {
                // With no selected items the filter component is dropped, so the target-uniqueness
                // check below only runs when something is selected.
                if (RootManager.FilterComponent.SelectedItems == null)
                {
                    RootManager.FilterComponent = null;
                }
                else
                {
                    //check if target objects are unique.
                    List<NodeId> duplicateNodes = RootManager.FilterComponent.GetIDsListPreview().Where(id => id.MigrateData || id.MigrateStatistics || id.MigrateStructure).Select( id => map.GetMappedOrEqual( id.KeyObject, null ) ).GroupBy(id => id).Where(g => g.Count() > 1).Select(g => g.Key).ToList();
                    // The preview ids that migrate data, statistics or structure are mapped
                    // through the scratch mapper. Any resulting id that appears twice means two
                    // objects would land on the same target. The message names the parent as well
                    // when the id has one.
                    foreach (var dupNode in duplicateNodes)
                    {
                        if (dupNode.Parent == null)
                        {
                            errCon.AppendFormat("Mapping cause the duplicate of the {0} \"{1}\".\r\n", dupNode.Type, dupNode.Name);
                        }
                        else
                        {
                            errCon.AppendFormat("Mapping cause the duplicate of the {0} \"{1}\" in the {2} \"{3}\".\r\n", dupNode.Type, dupNode.Name, dupNode.Parent.Type, dupNode.Parent.Name);
                        }
                    }
                    if (duplicateNodes.Count > 0)
                    {
                        bCorrect = false;
                    }
                }
            }

            //Notify user about conflicts
            memMessages.Text = errCon.ToString();
            // The message panel and its splitter are shown only when there is text, so a clean
            // mapping hides the panel.
            pnlWarnings.Visible = splitterMessages.Visible = memMessages.Text.Length > 0;

            gvMapping.ShowEditor();

            return bCorrect;
        }

        /// <summary>
        /// Replaces the rows with the mapper's Rule items. Other mapping item types are left out.
        /// </summary>
        public void LoadMapper()
        {            
            if (_rootMngr != null)
            {
                maskItemBindingSource.List.Clear();

                foreach (var mapItem in _rootMngr.Mapper.GetCurrentMapping())
                {
                    if (mapItem.MappingItemType == MappingItemTypeInd.Rule)
                        maskItemBindingSource.List.Add(new MappingItem(mapItem));
                }
                _mappingLink.ResetGatheredState();
                RaiseIsValidChanged();
            }
        }

        public MigrationModeInd MigrationMode { get; set; }

        /// <summary>
        /// The control must sit exactly four parent levels below a WizardControlSC. Otherwise this
        /// cast throws when the progress panel is used.
        /// </summary>
        private WizardControlSC WizardControl { get { return (WizardControlSC)this.Parent.Parent.Parent.Parent; } }

        /// <summary>
        /// Fills the rows when they or the mapper are empty, or when a project is being opened, and
        /// then sets up the type and owner-type lookups. Outside OpenProject mode, the mapper is
        /// seeded with an identity rule (item→item) for each object of each first-gathered type,
        /// the rules are copied into rows, and the mapper is cleared again. This leaves
        /// ApplyMapping as the only place that fills it for real.
        /// </summary>
        public void FillMapper()
        {
            if (_rootMngr != null)
            {
                try
                {
                    // The form is repainted and pending messages are handled, so the progress
                    // panel appears before the gathering work.
                    WizardControl.ProgressPanel.Show();
                    this.Refresh();
                    Application.DoEvents();
                    if ((maskItemBindingSource.List.Count == 0) || (_rootMngr.Mapper.GetCurrentMapping().Count == 0) || MigrationMode == MigrationModeInd.OpenProject)
                    {
                        maskItemBindingSource.List.Clear();
                        
                        if( MigrationMode != MigrationModeInd.OpenProject )
                        {
                            _rootMngr.Mapper.Clear();

                            foreach( var gather in _mappingLink.TransformationRules.Keys.ToList() )
                            {
                                // Users are not seeded on DB2zOS. Tables, indexes, primary keys
                                // and unique keys are never seeded as identity rules.
                                if( gather.SqlType != SQLObject.User || _rootMngr.DBType != DBInd.DB2zOS )
                                {
                                    if( gather.SqlType != SQLObject.Table && gather.SqlType != SQLObject.Index && gather.SqlType != SQLObject.PrimaryKey && gather.SqlType != SQLObject.UniqueKey && gather.IsFirst )
                                    {
                                        List<NodeId> src;
                                        try
                                        {
                                            src = new List<NodeId>( _mappingLink.GetCollection( gather.SqlType, true, null, null ) );
                                        }
                                        catch( Exception ex )
                                        {
                                            // A failed gather is reported, and that type is given
                                            // no identity rules. The other types are still
                                            // processed.
                                            NotificationManager.Exception( this, ex.GetBaseException() );
                                            src = new List<NodeId>();
                                        }
                                        
                                        if( MigrationMode != MigrationModeInd.OpenProject )
                                        {
                                            foreach( var item in src )
                                            {
                                                _rootMngr.Mapper.Add( item, item, null, MappingItemTypeInd.Rule );
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        foreach( ICNSMapperItem mapperItem in _rootMngr.Mapper.GetCurrentMapping() )
                        {
                            if( mapperItem.MappingItemType == MappingItemTypeInd.Rule || mapperItem.MappingItemType == MappingItemTypeInd.TargetOnly )
                            {
                                // Users become rows only on DB2.
                                if( mapperItem.SourceID.Type != SQLObject.User || _rootMngr.DBType == DBInd.DB2 )
                                {
                                    // Mapper entries with the same source and target are merged
                                    // into one row by adding their owner. SingleOrDefault needs at
                                    // most one such row already present, and the merging keeps it
                                    // that way.
                                    MappingItem existedItem = maskItemBindingSource.List.OfType<MappingItem>().SingleOrDefault( mi => mi.Source == mapperItem.SourceID && mi.Target == mapperItem.TargetID );
                                    if( existedItem != null )
                                    {
                                        existedItem.Owners.Add( mapperItem.OwnerId );
                                    }
                                    else
                                    {
                                        maskItemBindingSource.List.Add( new MappingItem( mapperItem ) );
                                    }
                                }
                            }
                        }

                        if( MigrationMode != MigrationModeInd.OpenProject )
                        {
                            _rootMngr.Mapper.Clear();
                        }
                    }

                    _mappingLink.ResetGatheredState();
                    // The type lookup lists the mappable types with localized names, using Value
                    // and Display as the designer's riCBType bindings expect.
                    List<SQLObject> listSqlTypes = _mappingLink.FillListMappingTypes();

                    //Use the proper translate for this control
                    riCBType.DataSource = listSqlTypes.Select(t => new { Value = t, Display = PLHelper.GetResString("SQLObject_" + t.ToString()) }).ToList();

                    // The owner-type choices are fixed to All and Table. The dictionary's Key and
                    // Value match riCBOwnerType's ValueMember and DisplayMember.
                    var types = new Dictionary<SQLObject, string>()
                                {
                                    { SQLObject._All, "All" },
                                    { SQLObject.Table, "Table" }
                                };
                    riCBOwnerType.DropDownRows = types.Count;
                    riCBOwnerType.DataSource = types;
                   
                    RaiseIsValidChanged();
                }
                finally
                {
                    WizardControl.ProgressPanel.Hide();
                }
            }
        }

        /// <summary>
        /// Shows the progress panel while unmatched sources are added. The panel is hidden in
        /// finally, so it always goes away.
        /// </summary>
        public void ResolveConflict()
        {
            try
            {
                WizardControl.ProgressPanel.Show();
                this.Refresh();
                AddAutoResolveItems();
            }
            finally
            {
                this.Refresh();
                WizardControl.ProgressPanel.Hide();
            }
        }

        public void SaveUISettings()
        {
        }

        /// <summary>
        /// The Current version of mapping file format.
        /// </summary>
        private const int MAPPING_FILE_FORMAT_VERSION = 55;

        /// <summary>
        /// Writes the format version, then the database type, then the list. LoadProject reads them
        /// back in this same order. A null RootManager causes an exception after the file has been
        /// created.
        /// </summary>
        public void SaveProject(string sPath, IList<MappingItem> oList)
        {
            FileStream fsOut = null;
            try
            {
                fsOut = new FileStream(sPath, FileMode.Create, FileAccess.Write, FileShare.None);
                BinaryFormatter formatter = new BinaryFormatter();

                formatter.Serialize(fsOut, MAPPING_FILE_FORMAT_VERSION);
                formatter.Serialize(fsOut, RootManager.DBType);
                formatter.Serialize(fsOut, oList);
            }
            finally
            {
                if (fsOut != null)
                {
                    fsOut.Close();
                }
            }
        }

        /// <summary>
        /// Reads a mapping file. It returns null after a user message when the database type
        /// differs, and null after a notification when the format version is older or
        /// deserialization fails. Newer version numbers are accepted.
        /// </summary>
        public IList<MappingItem> LoadProject(string sPath)
        {
            FileStream fsIn = null;
            try
            {
                fsIn = new FileStream(sPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                BinaryFormatter formatter = new BinaryFormatter();
                //The way it can be provided the backward compability for objects
                formatter.Binder = new DeserializationBinder();

                var localVersionOfFileFormat = (int)formatter.Deserialize(fsIn);//check the version of file format.
                // Files from an older format are refused by raising the same exception as a
                // corrupt file, so they share the catch block's notification.
                if (localVersionOfFileFormat < MAPPING_FILE_FORMAT_VERSION)
                {
                    throw new SerializationException();
                }
                var dbType = (DBInd)formatter.Deserialize(fsIn);
                if (RootManager.DBType != dbType)
                {
                    MessageBox.Show(String.Format(Resources.Schema_UI_Mapping_IncompatibleDBs, dbType, RootManager.DBType));
                    return null;
                }

                return (IList<MappingItem>)formatter.Deserialize(fsIn);

            }
            catch (SerializationException se)
            {
                NotificationManager.Exception(this, new InformationException(Confirmations.Close, SystemIcons.Warning, Global.GetString("Mapping file cannot be loaded.\nOnly current version of Toad for DB2 mappings are supported."), se));
            }
            finally
            {
                if (fsIn != null)
                {
                    fsIn.Close();
                }
            }
            return null;
        }

        /// <summary>
        /// Flips the row's nullable Expanded flag each time expansion is requested. A null flag
        /// stays null. The view is then refreshed so the change shows.
        /// </summary>
        private void gvMapping_MasterRowExpanding(object sender, MasterRowCanExpandEventArgs e)
        {
            MappingItem currMi = (MappingItem)gvMapping.GetRow(e.RowHandle);
            if( currMi.Expanded != null )
            {
                currMi.Expanded = !currMi.Expanded;
            }
            gvMapping.RefreshData();
        }

        /// <summary>
        /// Every row reports exactly one detail relation.
        /// </summary>
        private void gvMapping_MasterRowGetRelationCount(object sender, MasterRowGetRelationCountEventArgs e)
        {
            e.RelationCount = 1;
        }

        /// <summary>
        /// Tablespace rows show their owner type in the type column, as "Tablespace (Table)" or
        /// "Tablespace (Index)". All other rows keep their normal text.
        /// </summary>
        private void gvMapping_CustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
        {
            if (e.Column != gcObjType || (SQLObject)e.Value != SQLObject.Tablespace)
            {
                return;
            }

            MappingItem curItem =(MappingItem)gvMapping.GetRow(gvMapping.GetRowHandle(e.ListSourceRowIndex));
            if(curItem.OwnerType == SQLObject.Table)
            {
                e.DisplayText = "Tablespace (Table)";
            }
            else if( curItem.OwnerType == SQLObject.Index )
            {
                e.DisplayText = "Tablespace (Index)";
            }
        }

        /// <summary>
        /// Column headers are hidden, so clicking a band header sorts by that band's main column.
        /// All other sorting is cleared first. Each click toggles the order: none or descending
        /// goes to ascending, and ascending goes to descending. Bands not named in the switch leave
        /// the field name empty, and the click does nothing.
        /// </summary>
        private void gcMapping_Click(object sender, EventArgs e)
        {
            var me = e as MouseEventArgs;
            if (me != null)
            {
                BandedGridHitInfo info = gvMapping.CalcHitInfo(new Point(me.X, me.Y));
                if (!info.InBandPanel)
                {
                    return;
                }

                string fieldName = "";
                switch (info.Band.Name)
                {
                    case "bandType":
                        fieldName = MigrationMappingCtrl.FieldObjType;
                        break;
                    case "bandSource":
                        fieldName = MigrationMappingCtrl.FieldSource;
                        break;
                    case "bandTarget":
                        fieldName = MigrationMappingCtrl.FieldTarget;
                        break;
                    case "bandMappingType":
                        fieldName = "Direction";
                        break;
                }

                var grid = gvMapping;
                if (grid != null && fieldName != string.Empty)
                {
                    grid.BeginSort();

                    try
                    {                        
                        grid.ClearSorting();
                        
                        if (grid.Columns[fieldName] != null)
                        {
                            switch (grid.Columns[fieldName].SortOrder)
                            {
                                case ColumnSortOrder.Ascending:
                                    grid.Columns[fieldName].SortOrder = ColumnSortOrder.Descending;
                                    break;

                                case ColumnSortOrder.None:
                                case ColumnSortOrder.Descending:
                                    grid.Columns[fieldName].SortOrder = ColumnSortOrder.Ascending;
                                    break;

                            }
                            // The column sorts by its display text, so lookup columns follow the
                            // names shown rather than the underlying values.
                            grid.Columns[fieldName].SortMode = DevExpress.XtraGrid.ColumnSortMode.DisplayText;
                        }
                    }
                    finally
                    {
                        grid.EndSort();
                    }
                }
            }

        }

        #endregion

    }
}
