/*
 * Lets the user edit an ExcelConnectMediator's settings through a combo box, option check boxes
 * and a checked list of the workbook's defined names that are to be hidden. RefreshUI copies the
 * mediator's values into the controls and caches the mediator. SaveChanges copies the controls
 * back into whichever mediator it is given. Every text, check-box and item-check event goes
 * through fireChange, which writes the normalised path into the cached mediator and raises
 * OnChange. Because of this, RefreshUI (or InitUI) has to run before any of these events fire.
 * Opening the file in Excel blocks until Excel exits and then reloads the names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using DevExpress.Spreadsheet;
using DevExpress.XtraEditors;

using Quest.Toad.ConnectionManager;
using System.Runtime.InteropServices;
using Quest.Toad.Odbc;
using Quest.Toad.Util;

namespace Quest.Toad.Excel
{
    /// <summary>
    /// User control for database connectivity to Excel files.
    /// </summary>
    [ComVisible(false)]
    public sealed partial class ExcelConnectionControl : BaseConnectionPropertiesPanel
    {
        /// <summary>
        /// Set only by RefreshUI. fireChange and hlOpenExcel_OpenLink both read and write through
        /// it.
        /// </summary>
        private ExcelConnectMediator _connectMediator;
        private Image _warningImage;


        /// <summary>
        /// Initializes a new instance of the ExcelConnectionControl.
        /// </summary>
        public ExcelConnectionControl()
        {
            InitializeComponent(); 
             _warningImage = Global.ImageList.Images[199];
        }


        /// <summary>
        /// Initializes the UI.
        /// </summary>
        /// <param name="connectOptions">The ConnectMediator.</param>
        /// <param name="displayStyle">The style in which to display the
        /// connection panel.</param>
        public override void InitUI(ConnectMediator connectOptions, ConnectionFormStyle displayStyle)
        {
            // The display style is not used, so initialising does the same work as refreshing.
            RefreshUI(connectOptions);
        }


        public override void RefreshUI(ConnectMediator connectOptions)
        {
            // Callers must pass an ExcelConnectMediator. Any other type leaves the field null, and
            // the next line then throws NullReferenceException.
            _connectMediator = connectOptions as ExcelConnectMediator;

            cmbDataSources.Text = _connectMediator.DataSourceName;
            ceImportMode.Checked = _connectMediator.ImportMode;
            ceSystemTables.Checked = _connectMediator.IncludeSystemTables;
            ceAutoCreateRanges.Checked = _connectMediator.AutoCreateRanges;
            ceReadOnly.Checked = _connectMediator.ReadOnly;

            RefreshRanges(_connectMediator, false);

            // Raised explicitly because the setters above only raise their events when a value
            // actually changes.
            fireChange(null, new EventArgs());
        }

        private void RefreshRanges(ExcelConnectMediator connectOptions,bool force)
        {
            //only add the names the first time.
            if (clbHiddenRanges.Items.Count == 0 | force)
            {
                // The list is rebuilt only when it is empty or force is true. For example, a
                // workbook with names A, B and C fills it with those three on the first refresh,
                // and later refreshes keep them. A workbook with no names leaves it empty, so the
                // next refresh tries again.
                clbHiddenRanges.Items.Clear();
                clbHiddenRanges.Items.AddRange(GetNamedRanges(connectOptions).ToArray());
            }

            // Items are only ever checked here. Names missing from HiddenRanges keep whatever
            // state they already had.
            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in clbHiddenRanges.Items.Cast<DevExpress.XtraEditors.Controls.CheckedListBoxItem>()
                .Where(item => connectOptions.HiddenRanges.Contains((string)item.Value))
                )
            {
                item.CheckState = CheckState.Checked;
            }

        }

        public override void SaveChanges(ConnectMediator connectOptions)
        {
            ExcelConnectMediator connectMediator = (ExcelConnectMediator)connectOptions;

            // Uses the same trim and mapped-drive conversion as fireChange, so the saved name
            // matches the one already pushed while editing.
            string dataSourceName = Global.GetUNCOrLocalPathFromMappedDrive(cmbDataSources.Text.Trim());
            connectMediator.DataSourceName = dataSourceName;
            connectMediator.Database = OdbcConnectionControl.MediatorDatabase(dataSourceName);
            connectMediator.ImportMode = ceImportMode.Checked;
            connectMediator.IncludeSystemTables = ceSystemTables.Checked;
            connectMediator.AutoCreateRanges = ceAutoCreateRanges.Checked;
            connectMediator.ReadOnly = ceReadOnly.Checked;
            // Cleared before rebuilding so that names the user unchecked drop out of the mediator.
            connectMediator.HiddenRanges.Clear();

            foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in clbHiddenRanges.CheckedItems)
            {
                connectMediator.HiddenRanges.Add((string)item.Value);
            }

        }

        private List<string> GetNamedRanges(ExcelConnectMediator mediator)
        {
            List<string> res = new List<string>();
            // Reads Database rather than DataSourceName. An empty Database, a missing file or a
            // failed load all give an empty list.
            if (!string.IsNullOrEmpty(mediator.Database))
            {
                FileInfo fi = new FileInfo(mediator.Database);

                if (fi.Exists)
                {
                    try
                    {
                        using (Workbook workbook = new Workbook())
                        {
                            workbook.LoadDocument(fi.FullName);
                            // The names come from a DevExpress Workbook loaded from disk and are
                            // added in the order its DefinedNames collection lists them.
                            res.AddRange(workbook.DefinedNames.Cast<DefinedName>().Select(name => name.Name));
                        }
                    }
                    catch (Exception)
                    {
                    }
                }

            }
            return res;
        }

        private void cmbDataSources_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            // Only the first editor button opens the file picker.
            if (e.Button.Equals(cmbDataSources.Properties.Buttons[0]))
            {
                OpenFileDialog dlg = new OpenFileDialog()
                                         {
                                             Title = Global.GetString("Open Excel file"), 
                                             Filter = "Microsoft Excel (*.xls; *.xlsx)|*.xls;*.xlsx|CSV files (*.csv)| *.csv|All files (*.*)| *.*"
                                         };

                // Setting Text raises TextChanged, so fireChange updates the mediator with the
                // chosen file straight away.
                if (dlg.ShowDialog().Equals(DialogResult.OK))
                {
                    FileInfo fi = new FileInfo(dlg.FileName);
                    string dataSourceName = Global.GetUNCOrLocalPathFromMappedDrive(fi.FullName);
                    cmbDataSources.Text = dataSourceName;
                }
            }
        }

        private void fireChange(object sender, EventArgs e)
        {

            string dataSourceName = Global.GetUNCOrLocalPathFromMappedDrive(cmbDataSources.Text.Trim());
            _connectMediator.DataSourceName = dataSourceName;
            OnChange(new ConnectionPanelEventArgs(_connectMediator));
        }

        private void cmbDataSources_TextChanged(object sender, EventArgs e)
        {
            fireChange(sender, e);
        }

        private void clbHiddenRanges_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
        {
            fireChange(sender, EventArgs.Empty);
        }

        private void hlOpenExcel_OpenLink(object sender, DevExpress.XtraEditors.Controls.OpenLinkEventArgs e)
        {
            // This caption shows while Excel runs. The finally block restores the link text even
            // if Excel cannot be started.
            hlOpenExcel.Text = Global.GetString("Waiting for Excel process to finish.");
            try
            {
                string dataSourceName = Global.GetUNCOrLocalPathFromMappedDrive(cmbDataSources.Text.Trim());

                if (!string.IsNullOrEmpty(dataSourceName) && File.Exists(dataSourceName))
                {
                    // Configure the process using the StartInfo properties.
                    ProcessStartInfo startInfo = new ProcessStartInfo()
                                                     {
                                                    FileName =  "EXCEL.EXE",
                                                    Arguments = string.Format("\"{0}\"",dataSourceName),
                                                };

                    Process excelexe = Process.Start(startInfo);
                    // Both waits run on the UI thread, so the panel does not respond until the
                    // user closes Excel.
                    excelexe.WaitForInputIdle();
                    excelexe.WaitForExit();
                    // Database is recomputed because GetNamedRanges reads Database, and the file
                    // path may have been edited since the last refresh.
                    _connectMediator.Database = OdbcConnectionControl.MediatorDatabase(dataSourceName);
                    // force rebuilds the list so that names added or removed in Excel show up.
                    // Check states are then taken from the mediator's HiddenRanges, not from the
                    // list as it was before the reload.
                    RefreshRanges(_connectMediator,true);
                }
            }
            finally
            {
                hlOpenExcel.Text = Global.GetString("Open in Excel");
            }
        }
    }
}
