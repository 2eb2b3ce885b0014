/*
 * Hosts one grid that fills the control and adds a Save as submenu to the grid's row context menu.
 * The submenu holds seven formats and is built when a row menu with no items is about to show.
 * Every format item shares ExportData, which uses the item's caption both for the file dialog
 * filter and to choose the grid export call. MainGrid hands the grid to the owning document, which
 * supplies the data.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils.Menu;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.Controls;
using Quest.Toad.SAP.Controls;

namespace Quest.Toad.SAP.ErrorLog
{
    public class ErrorLogControl : BaseUserImageListControl
    {
        private IContainer components;
        private BaseGridControl errorGrid;

        /// <summary>
        /// Contructor
        /// </summary>
        public ErrorLogControl()
        {
            InitializeComponent();
            // Subscribed after InitializeComponent because errorGrid is only created there.
            errorGrid.GridView.PopupMenuShowing += errorView_PopupMenuShowing;
        }

        public BaseGridControl MainGrid
        {
            get { return errorGrid; }
        }
        private void errorView_PopupMenuShowing ( object sender, DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventArgs e )
        {
            if ( e.MenuType == GridMenuType.Row )
            {
                // The submenu is added only when the row menu arrives empty, so menus that already
                // have items are left as they are.
                if ( ( e.Menu as DXSubMenuItem ).Items.Count == 0 )
                {
                    ( e.Menu as DXSubMenuItem ).Items.Clear ();
                    DXSubMenuItem subMenu = new DXSubMenuItem ( "Save as  " );
                    // All formats share one handler; the caption alone tells ExportData which
                    // export to run.
                    var htmlItem = new DXMenuItem ( "HTML" , ExportData );
                    var mhtItem = new DXMenuItem ( "MHT" , ExportData );
                    var pdfItem = new DXMenuItem ( "PDF" , ExportData );
                    var rtfItem = new DXMenuItem ( "RTF" , ExportData );
                    var txtItem = new DXMenuItem ( "Text" , ExportData );
                    var xlsItem = new DXMenuItem ( "XLS" , ExportData );
                    var xlsxItem = new DXMenuItem ( "XLSX" , ExportData );
                    subMenu.Items.Add ( htmlItem );
                    subMenu.Items.Add ( mhtItem );
                    subMenu.Items.Add ( pdfItem );
                    subMenu.Items.Add ( rtfItem );
                    subMenu.Items.Add ( txtItem );
                    subMenu.Items.Add ( xlsItem );
                    subMenu.Items.Add ( xlsxItem );
                    ( e.Menu as DXSubMenuItem ).Items.Add ( subMenu );
                }
            }
        }
        private void ExportData ( object sender, EventArgs e )
        {
            DXMenuItem dx = ( DXMenuItem ) sender;
            // The filter is built from the caption. For example, PDF gives "PDF File
            // (*.PDF)|*.PDF" and Text gives "*.Text". AddExtension appends that extension when the
            // user types a name without one.
            var saveFileDialog = new SaveFileDialog { AddExtension = true , Filter = $"{dx.Caption} File (*.{dx.Caption})|*.{dx.Caption}" };

            if ( saveFileDialog.ShowDialog ().Equals ( DialogResult.OK ) )
            {
                // The cases must match the captions above exactly. Any other caption, or a
                // cancelled dialog, exports nothing.
                switch ( dx.Caption )
                {
                    case "HTML":
                        errorGrid.GridView.ExportToHtml ( saveFileDialog.FileName );
                        break;
                    case "MHT":
                        errorGrid.GridView.ExportToMht ( saveFileDialog.FileName );
                        break;
                    case "PDF":
                        errorGrid.GridView.ExportToPdf ( saveFileDialog.FileName );
                        break;
                    case "RTF":
                        errorGrid.GridView.ExportToRtf ( saveFileDialog.FileName );
                        break;
                    case "Text":
                        errorGrid.GridView.ExportToText ( saveFileDialog.FileName );
                        break;
                    case "XLS":
                        errorGrid.GridView.ExportToXls ( saveFileDialog.FileName );
                        break;
                    case "XLSX":
                        errorGrid.GridView.ExportToXlsx ( saveFileDialog.FileName );
                        break;
                    default:
                        break; // do nothing
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Docks the grid to fill the control, with the embedded navigator on and row-deletion
        /// confirmation off.
        /// </summary>
        private void InitializeComponent()
        {
            errorGrid = new BaseGridControl();
            SuspendLayout();
            // 
            // errorGrid
            // 
            errorGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            errorGrid.ConfirmationRowDeletion = false;
            errorGrid.Connection = null;
            errorGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            helpTopicProvider.SetHelpFile(errorGrid, "");
            helpTopicProvider.SetHelpTopic(errorGrid, "");
            errorGrid.Location = new System.Drawing.Point(0, 0);
            errorGrid.Name = "errorGrid";
            errorGrid.ResetPropertyEditableOnThis = null;
            errorGrid.ShowContextMenu = false;
            errorGrid.ShowNavigatorPanelEditButtons = true;
            errorGrid.Size = new System.Drawing.Size(636, 377);
            errorGrid.TabIndex = 0;
            errorGrid.UseEmbeddedNavigator = true;
            // 
            // ErrorLogControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(errorGrid);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "ErrorLogControl";
            Size = new System.Drawing.Size(636, 377);
            ResumeLayout(false);
        }
    }
}
