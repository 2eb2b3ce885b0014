/*
 * Event handlers and helpers of a dimensional browser document. They rename the focused fact
 * column with a duplicate-name check, rebuild a rollup column across every grid container, lay
 * grid containers out in rows, save and register the document with the project manager, publish
 * it, open a tutorial and dispose resources. The public static entry points take the main form's
 * active document and act only when it is a ToadDimensionalBrowser; otherwise they do nothing.
 * Alias edits set IsModified, and a rollup edit reinitializes the engine held in _engine.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Quest.Analytics.Application.Assignment;
using Quest.Analytics.Utils;
using Quest.Toad.IMDDB;
using Quest.Toad.Util;
using IList = System.Collections.IList;
using System.Linq;
using System.Collections.Generic;
using Quest.Analytics.Model;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Module;
using Quest.Toad.Export;
using Quest.Toad.DimensionalSecurity;
using Quest.FastData;
using FastTable = Quest.FastData.FastTable;
using Quest.Toad.Trl;
using Quest.Toad.Util.Iterators;
using Quest.Toad.Dimensional.Application;
using Quest.Toad.Module;
using Quest.Toad.Util.DevEx;
using Quest.Analytics.Model.Enums;
using Quest.Toad.Gui.Confirmations;
using Quest.Analytics.Dimensional.Providers;
using System.Data;
using static Quest.Analytics.Model.FactColumn;
using System.Collections;
using Quest.Toad.Reports;
using System.Diagnostics;

namespace Quest.Toad.DimensionalBrowser
{

    public partial class ToadDimensionalBrowser : ActionDocument, IDimensionViewerForm
    {
        #region Events

        /// <summary>
        /// Opens an input box for the focused column's alias. Date and DateTime columns get extra
        /// date fields in the box and their alias can be copied to related date columns.
        /// </summary>
        private void ColumnAlias_Click(object sender, ItemClickEventArgs e)
        {
            FactColumn column = this.GetFocusedFactColumn();
            if (column == null) { return; }
            using (var frm = new SimpleInputBox())
            {
                frm.FormTital = "Column Alias";
                frm.LableText = "Value";


                // Non-date columns start with their current alias, or with DisplayName when no
                // alias is set yet.
                if(column.DataType!=DataType.Date && column.DataType != DataType.DateTime)
                    frm.TextValue = string.IsNullOrEmpty(column.EditableName) ? column.DisplayName : column.EditableName;
                else { 
                    frm.IsVisible = true;
                    frm.DateOption=column.DateViewOption.ToString();
                    frm.MaskName = column.InternalName;
                    if (string.IsNullOrEmpty(column.EditableName))
                    {
                        // The mask is the bracketed internal name followed by the view option's
                        // name, so InternalName "OrderDate" with option original_Format gives
                        // "[OrderDate]original_Format".
                        frm.DateMask = "[" + column.InternalName + "]" + column.DateViewOption.ToString();
                        frm.TextValue = column.InternalName;
                    }
                    else { frm.TextValue = column.EditableName; }

                }


                // A cancelled dialog returns before any column is changed.
                if (frm.ShowDialog(Global.MainForm) != DialogResult.OK)
                    return;

                // The duplicate check runs before any write, so a rejected name leaves every
                // column as it was.
                if (isColumnAliasPresent(frm.TextValue))
                  {
                    MessageBox.Show("Column name already exists. Please give other name.");
                    return;
                  }

                if (column.DataType != DataType.Date && column.DataType != DataType.DateTime)
                {
                    column.EditableName = frm.TextValue;
                }
                else
                {
                    // A date column with a derived view option (neither none nor custom) shares
                    // its alias. The parent column found by name first takes the old alias. Then
                    // every date column with the same InternalName and a view option other than
                    // none or original_Format takes the new text. Finally the parent also takes
                    // the new text.
                    if(column.DateViewOption!=DateOptionView.No_Option_Selected && column.DateViewOption!=DateOptionView.Custom_Format)
                    { var parentFactColumn = CurrentColumns.findColumnByNameForDate(column.Name);
                        if (!string.IsNullOrEmpty(column.EditableName))
                        {
                           {
                                parentFactColumn.EditableName = column.EditableName; ;
                            }
                        }
                        foreach (var fc in CurrentColumns)
                        {
                            
                            if(fc.DateViewOption!=DateOptionView.No_Option_Selected && (fc.DataType==DataType.Date || fc.DataType==DataType.DateTime) && fc.InternalName == column.InternalName && fc.DateViewOption!=DateOptionView.original_Format)
                            {
                                fc.EditableName= frm.TextValue;
                            }
                        }
                        parentFactColumn.EditableName = frm.TextValue;
                        
                    }
                    else { column.EditableName = frm.TextValue; }

                }
                // Marks the document as changed after any accepted alias.
                this.IsModified = true;
            }
        }

        /// <summary>
        /// Reads the column from the tree list's focused node. The click handlers check for a null
        /// result before using it.
        /// </summary>
        private FactColumn GetFocusedFactColumn()
        {
            return this.toadTreeList1.FocusedNode.GetFactColumn();
        }

        /// <summary>
        /// Returns true when another column of the same parent fact already uses the text as
        /// FriendlyName or EditableName. It searches both CurrentColumns and _calcCols and skips
        /// the focused column by GUID. An empty string always passes, and the same alias under
        /// different ParentFactName values is allowed.
        /// </summary>
        private bool isColumnAliasPresent(string str)
        {
            if (str == "")
            {
                return false;
            }

            var column = this.GetFocusedFactColumn();

            foreach (var fc in CurrentColumns)
            {
                if (fc.GUID == column.GUID) continue;
                if (fc.FriendlyName == str || fc.EditableName == str)
                {
                    if (column.ParentFactName == fc.ParentFactName)
                    {
                        return true;
                    }
                }
            }
            foreach (var fc in _calcCols)
            {
                if (fc.GUID == column.GUID) continue;
                if (fc.FriendlyName == str || fc.EditableName == str)
                {
                    if (column.ParentFactName == fc.ParentFactName)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Rebuilds the focused column through CreateGroupItem and returns when it yields null.
        /// Otherwise it swaps the new column into every grid container by name and then
        /// reinitializes the engine.
        /// </summary>
        private void editRollupButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            FactColumn column = this.GetFocusedFactColumn();
            var newFc = CreateGroupItem(column);
            if (newFc == null) { return; }
            foreach (var con in this.xtraScrollableControl1.Controls.IterIsolate().OfType<ResizeableToadGridControl>())
            {
                for (int i = 0; i < con.DisplayColumns.Count; i++)
                {
                    var fc = con.DisplayColumns[i];
                    if (fc.Name == newFc.Name)
                    {
                        // Each matching slot gets its own clone, so grids do not share one column
                        // instance.
                        con.DisplayColumns[i] = (FactColumn)(newFc.Clone());
                    }
                }
            }
            this.InitializeEngine(_engine, true);

        }
        /// <summary>
        /// If the document still needs saving, asks for a file name, saves there and adopts it as
        /// FileName. The file filter falls back to FilterForSave when no association exists for
        /// this class.
        /// </summary>
        public void SaveToProjectManager()
        {
            string temp = String.Empty;
            if (MustBeSavedForProject())
            {
                SaveFileDialog dlgSave = new SaveFileDialog()
                {
                    Title = Global.GetString("Enter name of file to be added to Project Manager"),
                    InitialDirectory = Global.Settings.FileOpenDirectory,
                    Filter = FileAssociations.DialogFilterForClass(GetType().FullName)
                };
                if (string.IsNullOrEmpty(dlgSave.Filter)) dlgSave.Filter = FilterForSave;

                var doResult = dlgSave.ShowDialog(Global.MainForm);
                if (doResult == DialogResult.OK)
                {
                    temp = dlgSave.FileName;
                }

                if (!String.IsNullOrEmpty(temp))
                {
                    DoFileSave(temp);
                    FileName = temp;
                }
            }

            // Re-evaluated after the save attempt, so the file is added under "DimensionalViews"
            // only if MustBeSavedForProject now returns false.
            if (!MustBeSavedForProject())
            {
                Quest.Toad.ProjectManager.ProjectManagerControl.Add(FileName, "DimensionalViews");
            }
        }
        public static void AddDimViewerToProjectManager()
        {
            ToadDimensionalBrowser ctrl = Global.MainForm.ActiveDocument as ToadDimensionalBrowser;
            ctrl?.SaveToProjectManager();
        }

        public static void AutoArrangeTables()
        {
            ToadDimensionalBrowser ctrl = Global.MainForm.ActiveDocument as ToadDimensionalBrowser;
            ctrl?.DoAutoArrangeTables();
        }

        /// <summary>
        /// Places every grid container at a fixed 473 by 320 size, left to right, wrapping to a new
        /// row when the next table would pass the scroll area's width. Example: with the panel
        /// visible at X 0 and width 200, and a design width of 1200, the first table goes at 205
        /// and the second at 683. The position then reaches 1161, and 1161 + 473 exceeds 1200, so
        /// the third table starts a new row at X 205, Y 330.
        /// </summary>
        private void DoAutoArrangeTables()
        {
            const int XPosIndent = 5;
            const int YPosIndent = 5;
            const int TableWidth = 473;
            const int TableHeight = 320;
            // Rows start just right of panelControl1 when it is visible, otherwise at the left
            // edge, plus the 5-pixel indent.
            int currentXLimit = (panelControl1.Visible ? panelControl1.Location.X + panelControl1.Width : 0) + YPosIndent; //self.Left + self.Width + XPosIndent
            int designAreaWidth = xtraScrollableControl1.Width; //self designarea width/right boundary
            int currentXPos = currentXLimit;
            int currentYPos = XPosIndent; 
            
            foreach (var con in xtraScrollableControl1.Controls.IterIsolate().OfType<ResizeableToadGridControl>())
            {
                con.Location = new Point(currentXPos, currentYPos);
                con.Width = TableWidth;
                con.Height = TableHeight;
                currentXPos += TableWidth + XPosIndent;
                if (currentXPos + TableWidth > designAreaWidth)
                {
                    currentXPos = currentXLimit;
                    currentYPos += TableHeight + YPosIndent;
                }
            }
        }

        /// <summary>
        /// Passes the sender and TRL array straight to DimEngine.StartLoad.
        /// </summary>
        public static void StartLoad(object sender, ITrl[] trls)
        {
            DimEngine.StartLoad(sender, trls);
        }

        public override void Publish()
        {
            DoPublish();
        }

        public override string GetFileType()
        {
            // Fixed type key reported for this document class.
            return "DIMENSIONAL";
        }

        public override bool DoesItSupportPublishing()
        {
            return true;
        }

        public static void ToadDimPublish()
        {
            ToadDimensionalBrowser ctrl = Global.MainForm.ActiveDocument as ToadDimensionalBrowser;
            ctrl?.Publish();
        }

        /// <summary>
        /// Publishes the data of the active browser's containers, leaving out any table with no
        /// rows. If nothing remains, it shows a message instead of publishing.
        /// </summary>
        public static void ToadDimPublishData()
        {
            ToadDimensionalBrowser ctrl = Global.MainForm.ActiveDocument as ToadDimensionalBrowser;
            if (ctrl == null)
                return;

            var tables = ctrl.GetAllContainersAsTables();
            for (int i = 0; i < tables.Count; i++)
            {
                var table = tables[i];
                if (table.Rows.Count == 0)
                {
                    tables.Remove(table);
                    // Stepping the index back after Remove keeps the next table, which has shifted
                    // into this slot, from being skipped.
                    i--;
                }
            }
            if (tables.Count == 0)
            {
                Global.DisplayMessage("Publishing", Global.GetString("There are no containers for publishing."));
                return;
            }

            ToadExternalCalls.Publish(ctrl.GetEngine(), tables);

        }

        public static void OpenToadAutomationTutorial()
        {
            OpenTutorial("toad://watsontutorialdimensional/", Global.ApplicationDirectory + @"\Help\IntroPage\images\DimensionalViewer.avi");
        }
        /// <summary>
        /// Prefers the local file when it exists, otherwise resolves the web link. An empty
        /// resolved path, or an exception from Process.Start, shows the unavailable-tutorial
        /// message.
        /// </summary>
        public static void OpenTutorial(string webpath, string filepath)
        {
            string path = File.Exists(filepath) ? filepath : WebBrowser.ToadResolver.ResolveLink(webpath);
            string message = Global.GetString("The Tutorial is not available because Internet access or a local copy of the file is not available. Please make sure you have Internet access and try again.");
            if (!string.IsNullOrEmpty(path))
            {
                ProcessStartInfo start = new ProcessStartInfo(path)
                {
                    CreateNoWindow = true,
                };
                try
                {
                    Process.Start(start);
                }
                catch (Exception e)
                {
                    Global.DisplayMessage(message, e);
                    ConfirmationForm.Show(message);
                }
            }
            else
                ConfirmationForm.Show(message);
        }
        #endregion

        #region Constructors/Destructors

        /// <summary>
        /// Releases the designer components and the engine only on an explicit dispose (disposing
        /// true), then lets the base class finish.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && (_engine != null))
            {
                _engine.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
