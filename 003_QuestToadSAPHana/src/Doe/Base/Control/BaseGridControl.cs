/*
 * Grid control that adds events for the Delete, Insert, Down and Space keys, an event raised when
 * ISupportInitialize.EndInit completes, and handling that validates and closes an open cell editor
 * by AutoValidate when focus leaves the grid. The custom events live in the inherited Events list
 * under private static keys and are raised by small helpers called from the inner grid's KeyDown
 * handler. An optional nullable flag forces Editable to a fixed value, which is applied again each
 * time the inner grid's data source changes. Pressing Escape while editing the new-item row
 * deletes that row.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using Quest.Toad.Db;
using Quest.Toad.Grid;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using Quest.Toad.SAPHana.Doe.Base.Form;

namespace Quest.Toad.SAPHana.Doe.Base.Control
{
    public sealed class BaseGridControl : ToadGridControl, ISupportInitialize
    {
        /// <summary>
        /// Each static object is a unique key into the component's Events handler list, so the five
        /// custom events are kept apart without a delegate field for each.
        /// </summary>
        private static readonly object EndInitAfterEventKey = new object();
        private static readonly object KeyDeletePressedEventKey = new object();
        private static readonly object KeyInsertPressedEventKey = new object();
        private static readonly object KeyDownArrowPressedEventKey = new object();
        private static readonly object KeySpacePressedEventKey = new object();

        #region Properties

        /// <summary>
        /// BeginInit does nothing; only EndInit has an effect, raising EndInitAfter once
        /// designer-generated initialization is done.
        /// </summary>
        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
            OnEndInit();
        }

        #endregion
        
        #region Overridden ToadGridControl

        [
            Browsable(true),
            Description("Signals that initialization is complete"),
            Category("Behaviour")
        ]
        public event EventHandler EndInitAfter
        {
            add { Events.AddHandler(BaseGridControl.EndInitAfterEventKey, value); }
            remove { Events.RemoveHandler(BaseGridControl.EndInitAfterEventKey, value); }
        }

        /// <summary>
        /// Null leaves Editable alone; true or false makes the grid set Editable to that value
        /// whenever the data source changes.
        /// </summary>
        private Nullable<bool> _bnResetPropertyEditableOnThis = null; 
        public Nullable<bool> ResetPropertyEditableOnThis
        {
            [DebuggerStepThrough]
            get { return _bnResetPropertyEditableOnThis; }
            set
            {
                this._bnResetPropertyEditableOnThis = value;

                // removing handler allways, because sometime can add twice
                this.GridControl.DataSourceChanged -= GridControl_DataSourceChanged; 

                // The handler is attached only when a value is set, so assigning null also stops
                // the re-sync.
                if (this._bnResetPropertyEditableOnThis.HasValue)
                {
                    this.GridControl.DataSourceChanged += GridControl_DataSourceChanged;
                }
                // The direct call applies a new flag at once instead of waiting for the next data
                // source change; with null it does nothing.
                GridControl_DataSourceChanged(this, EventArgs.Empty);
            }
        }

        #endregion

        #region Events

        [
            Browsable(true),
            Description("Signals that <Del> key is pressed"),
            Category("Navigation")
        ]
        public event KeyPressedEventHandler KeyDeletePressed
        {
            add { Events.AddHandler(BaseGridControl.KeyDeletePressedEventKey, value); }
            remove { Events.RemoveHandler(BaseGridControl.KeyDeletePressedEventKey, value); }
        }

        [
            Browsable(true),
            Description("Signals that <Ins> key is pressed"),
            Category("Navigation")
        ]
        public event KeyPressedEventHandler KeyInsertPressed
        {
            add { Events.AddHandler(BaseGridControl.KeyInsertPressedEventKey, value); }
            remove { Events.RemoveHandler(BaseGridControl.KeyInsertPressedEventKey, value); }
        }

        [
            Browsable(true),
            Description("Signals that <Down> key is pressed"),
            Category("Navigation")
        ]
        public event KeyPressedEventHandler KeyDownArrowPressed
        {
            add { Events.AddHandler(BaseGridControl.KeyDownArrowPressedEventKey, value); }
            remove { Events.RemoveHandler(BaseGridControl.KeyDownArrowPressedEventKey, value); }
        }
        [
            Browsable(true),
            Description("Signals that <Space> key is pressed"),
            Category("Navigation")
        ]
        public event KeyPressedEventHandler KeySpacePressed
        {
            add { Events.AddHandler(BaseGridControl.KeySpacePressedEventKey, value); }
            remove { Events.RemoveHandler(BaseGridControl.KeySpacePressedEventKey, value); }
        }
        #endregion

        #region "Constructors"

        public BaseGridControl()
        {
            this.AllowCustomEditorsForNonFastTableDataSource = true;
            // Row selection mode selects whole rows. The handlers attached below route the inner
            // grid's keys, focus loss and grid-key processing to the methods further down.
            this.GridView.OptionsSelection.MultiSelectMode = GridMultiSelectMode.RowSelect;
            this.GridControl.KeyDown += new KeyEventHandler(GridControl_KeyDown);
            this.GridControl.Leave += new EventHandler(this.GridControl_Leave);
            this.GridControl.ProcessGridKey += new KeyEventHandler(GridControl_ProcessGridKey);

            ConfirmationRowDeletion = false;

            this.Editable = true;
        }

        #endregion
        #region "Methods - Public"

        private void OnSettingsChanging(object sender, EventArgs eUnused)
        {
            OverrideGridViewSettings();
        }

        /// <summary>
        /// OverrideGridViewSettingsOnDefault has an empty body, so hiding the preview is the only
        /// effect. The cast requires MainView to be a GridView.
        /// </summary>
        private void OverrideGridViewSettings()
        {
            this.ShowPreview = false;
            OverrideGridViewSettingsOnDefault((GridView)this.GridControl.MainView);
        }

        /// <summary>
        /// Decides whether an open cell editor is committed when focus leaves the grid. Under
        /// EnablePreventFocusChange with an invalid value, the editor stays open. Under
        /// EnableAllowFocusChange with an invalid value, the editor is hidden and the row's pending
        /// update is cancelled, then CloseEditor still runs. Under any other AutoValidate setting,
        /// the editor is closed without validating first.
        /// </summary>
        private void GridControl_Leave(object sender, EventArgs e)
        {
            GridView gridView = this.GridControl.MainView as GridView;
            if (gridView != null)
            {
                if (gridView.IsEditing)
                {
                    // Defaults to closing the editor; it is cleared only when validation fails
                    // under EnablePreventFocusChange.
                    bool finishEdition = true;

                    if ((this.AutoValidate == AutoValidate.EnableAllowFocusChange) || (this.AutoValidate == AutoValidate.EnablePreventFocusChange))
                    {
                        if (!gridView.ValidateEditor())
                        {
                            if (this.AutoValidate == AutoValidate.EnablePreventFocusChange)
                            {
                                finishEdition = false;
                            }
                            else
                            {
                                gridView.HideEditor();
                                gridView.CancelUpdateCurrentRow();
                            }
                        }
                    }

                    if (finishEdition)
                    {
                        gridView.CloseEditor();
                    }
                }
            }
        }

        /// <summary>
        /// Each key is tested separately rather than with else. Delete, Insert and Space go through
        /// helpers, while Down raises its event inline. Every handler receives EventArgs.Empty, so
        /// it learns nothing about modifier keys and can't mark the key as handled.
        /// </summary>
        private void GridControl_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                executeDelete();
            }
            if (e.KeyCode == Keys.Insert)
            {
                executeInsert();
            }
            if (e.KeyCode == Keys.Space)
            {
                executeSpacePress();
            }

            if (e.KeyCode == Keys.Down)
            {
                KeyPressedEventHandler handler = (KeyPressedEventHandler)(this.Events[KeyDownArrowPressedEventKey]);
                if (handler != null)
                {
                    handler(this, EventArgs.Empty);
                }
            }
        }

        /// <summary>
        /// Escape while an editor is open on the new-item row deletes that row, dropping the
        /// half-entered record. IsNewItemRowFocused checks IsEditing again itself.
        /// </summary>
        private void GridControl_ProcessGridKey(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                GridView gridView = this.GridControl.MainView as GridView;
                if (gridView != null)
                {
                    if (gridView.IsEditing && IsNewItemRowFocused(gridView))
                    {
                        gridView.DeleteRow(gridView.FocusedRowHandle);
                    }
                }
            }
        }

        private void executeDelete()
        {
            // The Events list returns null when no handler has been added under this key, so the
            // raise is skipped.
            KeyPressedEventHandler handler = (KeyPressedEventHandler)(this.Events[KeyDeletePressedEventKey]);
            if (handler != null)
            {
                handler(this, EventArgs.Empty);                
            }
        }
        private void executeInsert()
        {
            KeyPressedEventHandler handler = (KeyPressedEventHandler)(this.Events[KeyInsertPressedEventKey]);
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }

        private void executeSpacePress()
        {
            KeyPressedEventHandler handler = (KeyPressedEventHandler)(this.Events[KeySpacePressedEventKey]);
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }            
        }

        /// <summary>
        /// This handler runs on each data source change of the inner grid while the flag is set,
        /// and once directly from the flag's setter.
        /// </summary>
        private void GridControl_DataSourceChanged(object sender, EventArgs e)
        {
            // if Nullable<Boolean> HasValue and New value different then "this.Editable"
            if (this.ResetPropertyEditableOnThis.HasValue)
            {
                if (this.ResetPropertyEditableOnThis.Value != this.Editable)
                {
                    this.Editable = this.ResetPropertyEditableOnThis.Value;
                }
            }
        }

        /// <summary>
        /// Refreshes the bound data and restores focus to the same row handle. For example, a focus
        /// on handle 3 is set back to 3 afterwards, whatever record now sits there. Negative
        /// handles, such as the new-item row, are not restored. Nothing happens without a data
        /// source or when MainView isn't a GridView.
        /// </summary>
        public void RefreshDataSource()
        {
            if (this.GridControl != null)
            {
                GridView gridView = this.GridControl.MainView as GridView;
                if (gridView != null && this.GridControl.DataSource != null)
                {
                    int currentRowIndex = gridView.FocusedRowHandle;
                    this.GridControl.RefreshDataSource();
                    if (currentRowIndex >= 0)
                    {
                        gridView.FocusedRowHandle = currentRowIndex;
                    }
                }
            }
        }
        #region "Methods - Protected"

        protected override void OnLoad(EventArgs e)
        {
            // The SettingsChanging subscription is added at load, so settings changes made earlier
            // don't reach OverrideGridViewSettings.
            this.SettingsChanging += new EventHandler(this.OnSettingsChanging);
            base.OnLoad(e);
        }


        private void OnEndInit()
        {
            // Raises EndInitAfter through the same Events-list lookup as the key events.
            EventHandler handler = (EventHandler)(this.Events[EndInitAfterEventKey]);
            if (handler != null)
            {
                handler(this, System.EventArgs.Empty);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Detaches the data source handler that the ResetPropertyEditableOnThis setter may
                // have attached.
                GridControl.DataSourceChanged -= GridControl_DataSourceChanged;
            }
            base.Dispose(disposing);
        }

        #endregion

        #endregion

        #region "Methods - Static"

        #region Methods - Public Static

        public static void OverrideGridViewSettingsOnDefault(GridView gridView)
        {
        }

        public static bool IsNewItemRowFocused(GridView gridView)
        {
            bool result = false;
            if (gridView != null)
            {
                if (gridView.IsEditing)
                {
                    // Result is true only while an editor is open on the new-item row; a null view
                    // or no active editor gives false.
                    result = (gridView.FocusedRowHandle == DevExpress.XtraGrid.GridControl.NewItemRowHandle);
                }
            }

            return result;
        }

        /// <summary>
        /// IsPointInRow checks whether the given point lies in a row.
        /// </summary>
        /// <param name="gridView"></param>
        /// <param name="pnt">The Point to check</param>
        public static bool IsPointInRow(GridView gridView, Point pnt)
        {
            // Hit-tests the point against the view's current layout; InRow reports whether the
            // point falls inside a row.
            GridHitInfo gridHitInfo = gridView.CalcHitInfo(pnt);
            return gridHitInfo.InRow;
        }
        #endregion

        #endregion
    }
}
