/*
 * Edits the external-table settings of a TableAttributes object. A property grid shows
 * TableAttrExternal, a grid edits its DtLocations table of directory and file rows, and two syntax
 * editors hold either the access-parameter text or a subquery. ActivateControl binds all of these
 * to one TableAttributes and subscribes to its AttributesChanged event, whose handler swaps which
 * editor and which generator buttons are visible. Editor text is copied back into the model only
 * when ActProToTextToObject is called. The sampling and manual buttons run dialogs that fill the
 * record-format and field-definition objects on the model, then render their scripts into the
 * access-parameters editor.
 */
#region

using System;
using System.Text;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Grid;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Table.Columns;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.Table.Common.Editors;
using Quest.Toad.Oracle.Doe.Table.External.AccessParameters;
using Quest.Toad.Oracle.Doe.Table.External.AccessParameters.FieldAttributes;
using Quest.Toad.Oracle.Doe.Table.External.AccessParametersWizard;
using Quest.Toad.Oracle.Trl.Directories;
using ActiproSoftware.SyntaxEditor;
using Quest.Toad.Oracle.Doe.Table.Enums;
using Quest.Toad.Util;

#endregion

namespace Quest.Toad.Oracle.Doe.Table.External
{
    public sealed class ExternalAttributesControl : BaseUserControl
    {
        /// <summary>
        /// The table being edited. It is null until ActivateControl runs, and every handler below
        /// dereferences it, so they all assume activation has happened.
        /// </summary>
        private TableAttributes _tableAttrs;
        /// <summary>
        /// Template view that is never shown. InitGrid copies its two columns and their editors
        /// onto the visible view.
        /// </summary>
        private GridView _baseView;
        /// <summary>
        /// Button editor for the Directory column; pressing its button opens the directory picker
        /// in directoryButtonEdit_ButtonPressed.
        /// </summary>
        private RepositoryItemButtonEdit directoryButtonEdit;
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private Panel panel2;
        private Splitter splitter1;
        private Splitter splitter2;
        private Panel panel4;
        private Panel panel3;
        private LivePropertyGrid externalPropGrid;
        private SyntaxEditor actiProEditorAccessParameters;
        private Label labelOpaqueFormatSpec;
        private SimpleButton buttonDelete;
        private SimpleButton buttonAdd;
        private Label label1;
        private SyntaxEditor actiProSubQuery;
        private Panel panel5;
        private SimpleButton buttonLoadFromFile;
        private SimpleButton buttonCreateManuallyWithGUI;
        private SimpleButton buttonCreateBySampling;
        private Quest.Toad.Grid.ToadGridControl gridLocations;

        public ExternalAttributesControl()
        {
            this.InitializeComponent();
            this.CustomInit();
        }

        /// <summary>
        /// Casts the grid's main view, so it assumes the main view is a GridView.
        /// </summary>
        public GridView gridViewLocations => (GridView) this.gridLocations.GridControl.MainView;

        /// <summary>
        /// Detaches from the previously bound table before switching, so only the current table's
        /// changes drive the visibility handler. The handler is not called here, so editor
        /// visibility stays as it was until the bound table next raises AttributesChanged.
        /// </summary>
        public void ActivateControl(TableAttributes tableAttrs)
        {
            if (this._tableAttrs != null)
                this._tableAttrs.AttributesChanged -= this._tableAttrs_AttributesChanged;
            this._tableAttrs = tableAttrs;
            this.externalPropGrid.SelectedObject = (object) this._tableAttrs.TableAttrExternal;
            this.gridLocations.DataSource = (object) this._tableAttrs.TableAttrExternal.DtLocations;
            // Both editors are loaded from the new table, so the copy-back writes its own text.
            this.actiProEditorAccessParameters.Text = this._tableAttrs.TableAttrExternal.OpaqueFormatSpec;
            this.actiProSubQuery.Text = this._tableAttrs.TableAttrExternal.DataPumpSubquery;
            this._tableAttrs.AttributesChanged += this._tableAttrs_AttributesChanged;
            // Applies the template column layout to the view now bound to DtLocations.
            this.InitGrid();
        }

        /// <summary>
        /// The access-parameters editor shows when the driver is ORACLE_LOADER or when the table
        /// already exists (NewTable false). Only a new table with another driver gets the subquery
        /// editor, and then the sampling and GUI buttons are hidden, since both of them write only
        /// to the access-parameters editor.
        /// </summary>
        private void _tableAttrs_AttributesChanged(object source, EventArgs arg)
        {
            if (this._tableAttrs.TableAttrExternal.AccessDriverType == TableEnumAccessDriverType.ORACLE_LOADER ||
                !this._tableAttrs.NewTable)
            {
                actiProEditorAccessParameters.Visible = true;
                actiProSubQuery.Visible = false;
                buttonCreateBySampling.Visible = true;
                buttonCreateManuallyWithGUI.Visible = true;
                labelOpaqueFormatSpec.Text = Quest.Toad.Util.Global.GetString("Access Parameters:");
            }
            else
            {
                actiProEditorAccessParameters.Visible = false;
                actiProSubQuery.Visible = true;
                buttonCreateBySampling.Visible = false;
                buttonCreateManuallyWithGUI.Visible = false;
                labelOpaqueFormatSpec.Text = Quest.Toad.Util.Global.GetString("Specify subquery:");
            }
        }

        /// <summary>
        /// Writes both editors back to the model regardless of which one is visible. Callers must
        /// run this before reading OpaqueFormatSpec or DataPumpSubquery, because editor changes are
        /// not pushed to the model anywhere else in this class.
        /// </summary>
        public void ActProToTextToObject()
        {
            this._tableAttrs.TableAttrExternal.OpaqueFormatSpec = this.actiProEditorAccessParameters.Text;
            this._tableAttrs.TableAttrExternal.DataPumpSubquery = this.actiProSubQuery.Text;
        }

        /// <summary>
        /// Runs once from the constructor. It builds the hidden template view with a DIRECTORY_NAME
        /// column using the directory button editor and a LOCATION column, then switches off
        /// grouping, filtering, menus and the footer on the live view while leaving its cells
        /// editable.
        /// </summary>
        private void CustomInit()
        {
            this.gridLocations.AllowGroup = SettingOverride.False;
            this.directoryButtonEdit = new RepositoryItemButtonEdit();
            this.directoryButtonEdit.ButtonPressed += this.directoryButtonEdit_ButtonPressed;
            this._baseView = new GridView();
            this._baseView.Columns.AddRange(new GridColumn[2]
            {
                new GridColumn(),
                new GridColumn()
            });
            GridColumn column = this._baseView.Columns[0];
            column.FieldName = "DIRECTORY_NAME";
            column.Caption = Quest.Toad.Util.Global.GetString("Directory");
            column.ColumnEdit = directoryButtonEdit;
            column.VisibleIndex = 0;
            column = this._baseView.Columns[1];
            column.FieldName = "LOCATION";
            column.Caption = Quest.Toad.Util.Global.GetString("File");
            column.VisibleIndex = 1;
            this.gridViewLocations.OptionsMenu.EnableColumnMenu = false;
            this.gridViewLocations.OptionsMenu.EnableFooterMenu = false;
            this.gridViewLocations.OptionsMenu.EnableGroupPanelMenu = false;
            this.gridViewLocations.OptionsView.ShowGroupPanel = false;
            this.gridViewLocations.OptionsView.ShowHorizontalLines = DefaultBoolean.True;
            this.gridViewLocations.OptionsView.ShowVerticalLines = DefaultBoolean.True;
            this.gridViewLocations.OptionsCustomization.AllowFilter = false;
            this.gridViewLocations.OptionsBehavior.Editable = true;
            this.gridViewLocations.OptionsView.ShowFooter = false;
            this.gridViewLocations.FocusRectStyle = DrawFocusRectStyle.None;
        }

        private void InitGrid()
        {
            // Visual synchronization copies the column layout and editors from the template;
            // _baseView must already hold its columns, which CustomInit ensures.
            this.gridViewLocations.Synchronize(this._baseView, SynchronizationMode.Visual);
        }

        /// <summary>
        /// Adds a blank row to DtLocations; the grid is bound to that table, so the row appears in
        /// it.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e)
        {
            this._tableAttrs.TableAttrExternal.DtLocations.AddRowEmpty();
        }

        /// <summary>
        /// The target editor depends on the driver type alone: ORACLE_LOADER loads into the
        /// access-parameters editor, and any other driver loads into the subquery editor.
        /// </summary>
        private void buttonLoadFromFile_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            openFileDialog.Filter = Quest.Toad.Util.Global.GetString("All files (*.*)|*.*");
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;
            // Reads the whole file with the system default encoding and replaces the editor text.
            if (this._tableAttrs.TableAttrExternal.AccessDriverType == TableEnumAccessDriverType.ORACLE_LOADER)
                this.actiProEditorAccessParameters.Text = File.ReadAllText(openFileDialog.FileName, Encoding.Default);
            else
                this.actiProSubQuery.Text = File.ReadAllText(openFileDialog.FileName, Encoding.Default);
        }

        /// <summary>
        /// Runs the sampling wizard, maps its sampled fields onto table columns and presets
        /// file-format options, then opens the access-parameters form. Column changes made here
        /// stay in the model even when that form is cancelled, because only the editor update waits
        /// for OK.
        /// </summary>
        private void buttonCreateBySampling_Click(object sender, EventArgs e)
        {
            AccessParamWizard accessParamWizard = new AccessParamWizard(_tableAttrs);
            accessParamWizard.ShowDialog();
            if (accessParamWizard.DialogResult != DialogResult.OK)
                return;
            // Fields and columns are paired by position. With 3 sampled fields and 2 existing
            // columns, columns 0 and 1 are renamed and a third VARCHAR2 column is appended;
            // columns beyond the field count are left as they are.
            for (int index = 0; index < this._tableAttrs.TableExternalFieldList.Count; ++index)
            {
                AttrColumn attrColumn = (AttrColumn) null;
                AttrFieldColumn tableExternalField =
                    (AttrFieldColumn) this._tableAttrs.TableExternalFieldList[index];
                if (index < this._tableAttrs.TableColumnsList.Count)
                {
                    attrColumn = (AttrColumn) this._tableAttrs.TableColumnsList[index];
                    attrColumn.ColumnName = tableExternalField.ColumnName;
                }
                else
                {
                    attrColumn = new AttrColumn(this._tableAttrs.AttributesChangedDelegate, this._tableAttrs);
                    attrColumn.ColumnName = tableExternalField.ColumnName;
                    ColumnDataType columnDataType = new ColumnDataType(EnumBuiltInDatatype.VARCHAR2);
                    attrColumn.DataType = columnDataType.ToString();
                    this._tableAttrs.TableColumnsList.Add((object) attrColumn);
                }
                // Date fields become DATE columns. When the column's field attribute is
                // character-typed, it also takes the date mask from the file description.
                if (tableExternalField.IsDate)
                {
                    ColumnDataType columnDataType = new ColumnDataType(EnumBuiltInDatatype.DATE);
                    attrColumn.DataType = columnDataType.ToString();
                    AttrFieldChar attrField = attrColumn.ExternalFieldAttr.AttrField as AttrFieldChar;
                    if (attrField != null)
                    {
                        attrField.DateFormat = ExternalTableDateFormatEnum.Date;
                        attrField.DateMask = this._tableAttrs.AttrFileDescription.DateMask;
                    }
                }

                // For fixed-width files, each field gets absolute start and end positions taken
                // from the sample.
                if (this._tableAttrs.AttrFileDescription.FixedOrDelimeted ==
                    TableEnumFixedOrDelimeted.FixedWidth)
                {
                    BaseAttrField attrField = (BaseAttrField) attrColumn.ExternalFieldAttr.AttrField;
                    attrField.TableFieldPositionOption = ExternalTableFieldPositionEnum.AbsolutePosition;
                    attrField.FieldPositionStart = tableExternalField.PositionBegin;
                    attrField.FieldPositionEnd = tableExternalField.PositionEnd;
                }

                // Covers reused columns that had no type yet, so the length check below always has
                // a type to parse.
                if (string.IsNullOrEmpty(attrColumn.DataType))
                {
                    ColumnDataType columnDataType = new ColumnDataType(EnumBuiltInDatatype.VARCHAR2);
                    attrColumn.DataType = columnDataType.ToString();
                }

                ColumnDataType columnType = new ColumnDataType(attrColumn.DataType);
                // Types that need a length get 20 when none is set; existing lengths are kept.
                if (columnType.WithMandatoryLength && string.IsNullOrEmpty(attrColumn.Length))
                    attrColumn.Length = "20";
            }
            // The delimiter enum maps to the TERMINATED BY text. Space becomes the word WHITESPACE
            // rather than a space character, OtherSymbol copies the user's custom delimiter, and
            // any value not listed keeps the previous setting.
            if (this._tableAttrs.AttrFileDescription.FieldSymbolDelimiter == TableEnumSymbolDelimiter.Comma)
                this._tableAttrs.TableAttrExternal.CommonFieldDefinitions.TerminatedBy = ",";
            else if (this._tableAttrs.AttrFileDescription.FieldSymbolDelimiter ==
                     TableEnumSymbolDelimiter.Semicolon)
                this._tableAttrs.TableAttrExternal.CommonFieldDefinitions.TerminatedBy = ";";
            else if (this._tableAttrs.AttrFileDescription.FieldSymbolDelimiter ==
                     TableEnumSymbolDelimiter.Space)
                this._tableAttrs.TableAttrExternal.CommonFieldDefinitions.TerminatedBy = "WHITESPACE";
            else if (this._tableAttrs.AttrFileDescription.FieldSymbolDelimiter ==
                     TableEnumSymbolDelimiter.Tab)
                this._tableAttrs.TableAttrExternal.CommonFieldDefinitions.TerminatedBy = "\t";
            else if (this._tableAttrs.AttrFileDescription.FieldSymbolDelimiter ==
                     TableEnumSymbolDelimiter.OtherSymbol)
                this._tableAttrs.TableAttrExternal.CommonFieldDefinitions.TerminatedBy =
                    this._tableAttrs.AttrFileDescription.FieldSymbolCustomDelimiter;
            // Quote edging sets both enclosing characters, and None clears them; an edging value
            // not listed here keeps the previous ones.
            if (this._tableAttrs.AttrFileDescription.TextFieldEdging == TableEnumTextFieldEdging.None)
            {
                this._tableAttrs.TableAttrExternal.CommonFieldDefinitions.EnclosedBy = "";
                this._tableAttrs.TableAttrExternal.CommonFieldDefinitions.AndEnclosedBy = "";
            }
            else if (this._tableAttrs.AttrFileDescription.TextFieldEdging ==
                     TableEnumTextFieldEdging.SingleQuote)
            {
                this._tableAttrs.TableAttrExternal.CommonFieldDefinitions.EnclosedBy = "'";
                this._tableAttrs.TableAttrExternal.CommonFieldDefinitions.AndEnclosedBy = "'";
            }
            else if (this._tableAttrs.AttrFileDescription.TextFieldEdging ==
                     TableEnumTextFieldEdging.DoubleQuote)
            {
                this._tableAttrs.TableAttrExternal.CommonFieldDefinitions.EnclosedBy = "\"";
                this._tableAttrs.TableAttrExternal.CommonFieldDefinitions.AndEnclosedBy = "\"";
            }
            // Records are always taken as newline-delimited after sampling, whatever format was
            // set before.
            this._tableAttrs.TableAttrExternal.RecordFormat.RecordLength =
                TableEnumExternalRecordLength.DelimitedByNewLine;
            // Fields are marked as optionally enclosed, and an empty EnclosedBy falls back to a
            // double quote. So edging None ends with EnclosedBy set to a double quote and
            // AndEnclosedBy empty.
            this._tableAttrs.TableAttrExternal.CommonFieldDefinitions.Optionally = true;
            if (string.IsNullOrEmpty(this._tableAttrs.TableAttrExternal.CommonFieldDefinitions.EnclosedBy))
                this._tableAttrs.TableAttrExternal.CommonFieldDefinitions.EnclosedBy = "\"";
            // The form edits the same TableAttributes. On OK, the editor receives the
            // record-format script followed directly by the field-definition script, with nothing
            // between them.
            AccessParametersForm accessParametersForm = new AccessParametersForm(this._tableAttrs);
            accessParametersForm.ShowDialog();
            if (accessParametersForm.DialogResult != DialogResult.OK)
                return;
            this.actiProEditorAccessParameters.Text =
                this._tableAttrs.TableAttrExternal.RecordFormat.GetScript() +
                this._tableAttrs.TableAttrExternal.CommonFieldDefinitions.GetScript();
        }

        /// <summary>
        /// Opens the access-parameters form on the current settings without any sampling presets;
        /// cancelling leaves the editor text unchanged.
        /// </summary>
        private void buttonCreateManuallyWithGUI_Click(object sender, EventArgs e)
        {
            AccessParametersForm accessParametersForm = new AccessParametersForm(this._tableAttrs);
            accessParametersForm.ShowDialog();
            if (accessParametersForm.DialogResult != DialogResult.OK)
                return;
            this.actiProEditorAccessParameters.Text =
                this._tableAttrs.TableAttrExternal.RecordFormat.GetScript() +
                this._tableAttrs.TableAttrExternal.CommonFieldDefinitions.GetScript();
        }

        /// <summary>
        /// Removes the focused row from DtLocations. The focused row handle is converted to a data
        /// source index so that sorting in the view cannot delete the wrong row, and a negative
        /// index means no data row is focused. Any exception from the lookup or the removal is
        /// swallowed, so a failed delete does nothing visible.
        /// </summary>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            try
            {
                int dataSourceRowIndex = this.gridViewLocations.GetDataSourceRowIndex(this.gridViewLocations.FocusedRowHandle);
                if (dataSourceRowIndex < 0)
                    return;
                this._tableAttrs.TableAttrExternal.DtLocations.Rows.RemoveAt(dataSourceRowIndex);
            }
            catch
            {
            }
        }

        private void directoryButtonEdit_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            int dataSourceRowIndex = this.gridViewLocations.GetDataSourceRowIndex(this.gridViewLocations.FocusedRowHandle);
            if (dataSourceRowIndex < 0)
                return;
            // Opens a picker over the directory list loaded through the table's connection, whose
            // location is the table's location plus a fixed suffix.
            DataTableEditor dataTableEditor = DataTableEditor.EditValue(new DirectoryListTrl(_tableAttrs.ITrl.Location + "\\DirectoryListTrl", _tableAttrs.ITrl.Connection).FastTable, "DIRECTORY_PATH",2.5f);
            if (dataTableEditor.DialogResult != DialogResult.OK)
                return;
            // A missing selection or a null value leaves the row untouched.
            string directoryName = dataTableEditor.GetSelectedValue("DIRECTORY_NAME")?.ToString();
            if (directoryName == null)
                return;
            // The name is written both to the data row and to the focused grid cell, so the cell
            // being edited shows the chosen value as well.
            this._tableAttrs.TableAttrExternal.DtLocations.Rows[dataSourceRowIndex]["DIRECTORY_NAME"] = (object) directoryName;
            this.gridViewLocations.SetFocusedRowCellValue(this.gridViewLocations.Columns["DIRECTORY_NAME"], (object) directoryName);
        }

        /// <summary>
        /// Lets the user browse for a data file and stores only its file name in LOCATION; the
        /// directory part is dropped, and DIRECTORY_NAME holds the directory separately.
        /// </summary>
        private void fileButtonEdit_ButtonPressed(object sender, ButtonPressedEventArgs e)
        {
            int dataSourceRowIndex = this.gridViewLocations.GetDataSourceRowIndex(this.gridViewLocations.FocusedRowHandle);
            if (dataSourceRowIndex < 0)
                return;
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // The row's DIRECTORY_NAME value, when present, sets the dialog's starting folder.
            if (this._tableAttrs.TableAttrExternal.DtLocations.Rows[dataSourceRowIndex]["DIRECTORY_NAME"] != null)
                openFileDialog.InitialDirectory = this._tableAttrs.TableAttrExternal.DtLocations.Rows[dataSourceRowIndex]["DIRECTORY_NAME"].ToString();
            openFileDialog.Title = Quest.Toad.Util.Global.GetString("Browse for data files ...");
            openFileDialog.Filter = Quest.Toad.Util.Global.GetString("All files (*.*)|*.*");
            if (openFileDialog.ShowDialog() != DialogResult.OK)
                return;
            string fileName = openFileDialog.FileName;
            // Uses whichever separator comes last, backslash or slash: C:\data/in\emp.csv gives
            // emp.csv. A name with no separator is kept whole.
            int lastSeparator = fileName.LastIndexOf("\\");
            int lastSlash = fileName.LastIndexOf("/");
            if (lastSlash > lastSeparator)
                lastSeparator = lastSlash;
            if (lastSeparator >= 0)
                fileName = fileName.Substring(lastSeparator + 1);
            this._tableAttrs.TableAttrExternal.DtLocations.Rows[dataSourceRowIndex]["LOCATION"] = (object) fileName;
            this.gridViewLocations.SetFocusedRowCellValue(this.gridViewLocations.Columns["LOCATION"], (object) fileName);
        }

        protected override void Dispose(bool disposing)
        {
            // Unsubscribing here stops the bound TableAttributes from keeping this control alive
            // through its event and from calling the handler after disposal.
            if (disposing)
            {
                if (this._tableAttrs != null)
                    this._tableAttrs.AttributesChanged -= this._tableAttrs_AttributesChanged;
                if (this.components != null)
                    this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. Sizes, positions, docking and captions come from the resource
        /// file through ApplyResources, each syntax editor gets its own Document with line
        /// modification marking, and the button clicks are wired to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ExternalAttributesControl));
            Document document1 = new Document();
            Document document2 = new Document();
            this.panel1 = new Panel();
            this.externalPropGrid = new LivePropertyGrid();
            this.panel2 = new Panel();
            this.splitter2 = new Splitter();
            this.panel4 = new Panel();
            this.buttonCreateBySampling = new SimpleButton();
            this.buttonLoadFromFile = new SimpleButton();
            this.buttonCreateManuallyWithGUI = new SimpleButton();
            this.panel5 = new Panel();
            this.actiProEditorAccessParameters = new SyntaxEditor();
            this.actiProSubQuery = new SyntaxEditor();
            this.labelOpaqueFormatSpec = new Label();
            this.panel3 = new Panel();
            this.gridLocations = new Quest.Toad.Grid.ToadGridControl();
            this.buttonDelete = new SimpleButton();
            this.buttonAdd = new SimpleButton();
            this.label1 = new Label();
            this.splitter1 = new Splitter();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel3.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.externalPropGrid);
            resources.ApplyResources(this.panel1, "panel1");
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            // 
            // externalPropGrid
            // 
            resources.ApplyResources(this.externalPropGrid, "externalPropGrid");
            this.helpTopicProvider.SetHelpFile(this.externalPropGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.externalPropGrid, "");
            this.externalPropGrid.LineColor = SystemColors.ScrollBar;
            this.externalPropGrid.Name = "externalPropGrid";
            this.externalPropGrid.PropertySort = PropertySort.Alphabetical;
            this.externalPropGrid.ToolbarVisible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.splitter2);
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.panel3);
            resources.ApplyResources(this.panel2, "panel2");
            this.helpTopicProvider.SetHelpFile(this.panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.panel2, "");
            this.panel2.Name = "panel2";
            // 
            // splitter2
            // 
            this.splitter2.BackColor = SystemColors.ControlDark;
            resources.ApplyResources(this.splitter2, "splitter2");
            this.helpTopicProvider.SetHelpFile(this.splitter2, "");
            this.helpTopicProvider.SetHelpTopic(this.splitter2, "");
            this.splitter2.Name = "splitter2";
            this.splitter2.TabStop = false;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.buttonCreateBySampling);
            this.panel4.Controls.Add(this.buttonLoadFromFile);
            this.panel4.Controls.Add(this.buttonCreateManuallyWithGUI);
            this.panel4.Controls.Add(this.panel5);
            this.panel4.Controls.Add(this.labelOpaqueFormatSpec);
            resources.ApplyResources(this.panel4, "panel4");
            this.helpTopicProvider.SetHelpFile(this.panel4, "");
            this.helpTopicProvider.SetHelpTopic(this.panel4, "");
            this.panel4.Name = "panel4";
            // 
            // buttonCreateBySampling
            // 
            resources.ApplyResources(this.buttonCreateBySampling, "buttonCreateBySampling");
            this.helpTopicProvider.SetHelpFile(this.buttonCreateBySampling, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonCreateBySampling, "");
            this.buttonCreateBySampling.Name = "buttonCreateBySampling";
            this.buttonCreateBySampling.Click += new EventHandler(this.buttonCreateBySampling_Click);
            // 
            // buttonLoadFromFile
            // 
            resources.ApplyResources(this.buttonLoadFromFile, "buttonLoadFromFile");
            this.helpTopicProvider.SetHelpFile(this.buttonLoadFromFile, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonLoadFromFile, "");
            this.buttonLoadFromFile.Name = "buttonLoadFromFile";
            this.buttonLoadFromFile.Click += new EventHandler(this.buttonLoadFromFile_Click);
            // 
            // buttonCreateManuallyWithGUI
            // 
            resources.ApplyResources(this.buttonCreateManuallyWithGUI, "buttonCreateManuallyWithGUI");
            this.helpTopicProvider.SetHelpFile(this.buttonCreateManuallyWithGUI, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonCreateManuallyWithGUI, "");
            this.buttonCreateManuallyWithGUI.Name = "buttonCreateManuallyWithGUI";
            this.buttonCreateManuallyWithGUI.Click += new EventHandler(this.buttonCreateManuallyWithGUI_Click);
            // 
            // panel5
            // 
            resources.ApplyResources(this.panel5, "panel5");
            this.panel5.Controls.Add(this.actiProEditorAccessParameters);
            this.panel5.Controls.Add(this.actiProSubQuery);
            this.helpTopicProvider.SetHelpFile(this.panel5, "");
            this.helpTopicProvider.SetHelpTopic(this.panel5, "");
            this.panel5.Name = "panel5";
            // 
            // actiProEditorAccessParameters
            // 
            this.actiProEditorAccessParameters.AllowDrop = true;
            resources.ApplyResources(this.actiProEditorAccessParameters, "actiProEditorAccessParameters");
            document1.LineModificationMarkingEnabled = true;
            this.actiProEditorAccessParameters.Document = document1;
            this.helpTopicProvider.SetHelpFile(this.actiProEditorAccessParameters, "");
            this.helpTopicProvider.SetHelpTopic(this.actiProEditorAccessParameters, "");
            this.actiProEditorAccessParameters.Name = "actiProEditorAccessParameters";
            this.actiProEditorAccessParameters.SplitType = SyntaxEditorSplitType.None;
            this.actiProEditorAccessParameters.WordWrap = WordWrapType.Word;
            // 
            // actiProSubQuery
            // 
            this.actiProSubQuery.AllowDrop = true;
            resources.ApplyResources(this.actiProSubQuery, "actiProSubQuery");
            document2.LineModificationMarkingEnabled = true;
            this.actiProSubQuery.Document = document2;
            this.helpTopicProvider.SetHelpFile(this.actiProSubQuery, "");
            this.helpTopicProvider.SetHelpTopic(this.actiProSubQuery, "");
            this.actiProSubQuery.Name = "actiProSubQuery";
            this.actiProSubQuery.SplitType = SyntaxEditorSplitType.None;
            this.actiProSubQuery.WordWrap = WordWrapType.Word;
            // 
            // labelOpaqueFormatSpec
            // 
            this.helpTopicProvider.SetHelpFile(this.labelOpaqueFormatSpec, "");
            this.helpTopicProvider.SetHelpTopic(this.labelOpaqueFormatSpec, "");
            resources.ApplyResources(this.labelOpaqueFormatSpec, "labelOpaqueFormatSpec");
            this.labelOpaqueFormatSpec.Name = "labelOpaqueFormatSpec";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.gridLocations);
            this.panel3.Controls.Add(this.buttonDelete);
            this.panel3.Controls.Add(this.buttonAdd);
            this.panel3.Controls.Add(this.label1);
            resources.ApplyResources(this.panel3, "panel3");
            this.helpTopicProvider.SetHelpFile(this.panel3, "");
            this.helpTopicProvider.SetHelpTopic(this.panel3, "");
            this.panel3.Name = "panel3";
            // 
            // gridLocations
            // 
            this.gridLocations.AllowCardView = true;
            this.gridLocations.AllowFilter = SettingOverride.Default;
            this.gridLocations.AllowFooter = SettingOverride.Default;
            this.gridLocations.AllowGridView = true;
            this.gridLocations.AllowGroup = SettingOverride.Default;
            this.gridLocations.AllowOpenAsChart = false;
            this.gridLocations.AllowOpenInPivotGrid = false;
            this.gridLocations.AllowOpenInReportDesigner = true;
            this.gridLocations.AllowOpenInTableBrowser = true;
            this.gridLocations.AllowSaveToXSD = true;
            this.gridLocations.AllowSort = SettingOverride.Default;
            resources.ApplyResources(this.gridLocations, "gridLocations");
            this.gridLocations.AutoBestFit = SettingOverride.Default;
            this.gridLocations.AutoPopulateColumns = true;
            this.gridLocations.AutoValidate = AutoValidate.Disable;
            this.gridLocations.ColumnAutoWidth = true;
            this.gridLocations.Connection = null;
            this.gridLocations.DataSource = null;
            this.gridLocations.Editable = true;
            this.gridLocations.ForceReadAll = false;
            this.gridLocations.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.gridLocations, "");
            this.helpTopicProvider.SetHelpTopic(this.gridLocations, "");
            this.gridLocations.Name = "gridLocations";
            this.gridLocations.ShowContextMenu = false;
            this.gridLocations.ShowNavigatorPanel = SettingOverride.False;
            this.gridLocations.ShowNavigatorPanelEditButtons = true;
            this.gridLocations.UseEmbeddedNavigator = false;
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.helpTopicProvider.SetHelpFile(this.buttonDelete, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonDelete, "");
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.Click += new EventHandler(this.buttonDelete_Click);
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.helpTopicProvider.SetHelpFile(this.buttonAdd, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonAdd, "");
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Click += new EventHandler(this.buttonAdd_Click);
            // 
            // label1
            // 
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // splitter1
            // 
            this.splitter1.BackColor = SystemColors.ControlDark;
            resources.ApplyResources(this.splitter1, "splitter1");
            this.helpTopicProvider.SetHelpFile(this.splitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitter1, "");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // ExternalAttributesControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ExternalAttributesControl";
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
