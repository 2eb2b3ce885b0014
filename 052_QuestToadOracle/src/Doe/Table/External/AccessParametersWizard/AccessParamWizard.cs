/*
 * A wizard dialog that collects access parameters for an external table. The steps are an intro, a
 * property grid for the file description, a preview of the file split into fields, a grid mapping
 * file fields to table columns, and a final preview labelled by that mapping. All pages share
 * _tableAttributes: its AttrFileDescription drives file parsing, and its TableExternalFieldList is
 * rebuilt on the column-names page and read by the final preview. The column-names handler reads
 * the DataTable that the data-preview handler bound to gridPreview, so the pages depend on being
 * entered in order through Next.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Controls.Wizard;
using System.Data;
using System.IO;
using Quest.Toad.Gui;
using Quest.Toad.Util;
using System.Text;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Table.Columns;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.Table.Enums;
using Quest.Toad.Oracle.Doe.Table.External.AccessParameters;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using Quest.Toad.Grid;


namespace Quest.Toad.Oracle.Doe.Table.External.AccessParametersWizard {

    public sealed class AccessParamWizard : Quest.Toad.Gui.BaseDialogForm {
        /// <summary>
        /// Supplies the file description and the table's column list that every page handler and
        /// the file parser dereference.
        /// </summary>
        private TableAttributes _tableAttributes;
        private WizardPage _currPage;
        private System.ComponentModel.IContainer components;
        private Quest.Toad.Controls.Wizard.Wizard wizardAccessParameters;
        private Quest.Toad.Controls.Wizard.WizardPage wizardPageIntro;
        private Quest.Toad.Controls.Wizard.WizardPage wizardPageFileDescription;
        private Quest.Toad.GlobalizedProperties.LivePropertyGrid lpgFile;
        private Quest.Toad.Controls.Wizard.WizardPage wizardPageDataPreview;
        private Quest.Toad.Grid.ToadGridControl gridPreview;
        private Quest.Toad.Controls.Wizard.WizardPage wizardPageColumnNames;
        private Quest.Toad.Controls.Wizard.WizardPage wizardPageFinalPreview;
        private Quest.Toad.Grid.ToadGridControl gridColumnsOrder;
        private Quest.Toad.Grid.ToadGridControl gridFinalPreview;

        /// <summary>
        /// Builds the controls only; _tableAttributes stays null.
        /// </summary>
        public AccessParamWizard() {
            InitializeComponent();
        }

        /// <summary>
        /// The field is assigned before InitializeComponent wires the page handlers, which run only
        /// later when pages are shown.
        /// </summary>
        public AccessParamWizard(TableAttributes tableAttributes) {
            _tableAttributes = tableAttributes;
            InitializeComponent();
        }

        private WizardPage CurrentPage {
            get { return wizardAccessParameters.Page; }
        }

        /// <summary>
        /// Function for load elements from char file and return a dataTable
        /// </summary>
        private DataTable FileToDataTable(string fileName) {
            // Delimited files give one string column per field (Field1..FieldN), padded with ""
            // for short lines. Any other file gives a single "Data" column holding whole lines.
            DataTable result = new DataTable();

            try {
                // StringSplitOptions.None keeps empty lines, so a file ending with a line
                // separator yields a final empty row.
                string[] readTextFromFile = File.ReadAllText(fileName, Encoding.Default).Split(getLineSeparator(), StringSplitOptions.None);
                int cntFields = 1;
                // Fixed-width files, and delimited files whose delimiter is None, fall through to
                // the single-column branch.
                if (_tableAttributes.AttrFileDescription.FixedOrDelimeted == TableEnumFixedOrDelimeted.Delimited &&
                    _tableAttributes.AttrFileDescription.FieldSymbolDelimiter !=
                    TableEnumSymbolDelimiter.None) {
                    // The first pass only finds the widest line. For example, with a comma
                    // delimiter, lines "a,b" and "c,d,e" give cntFields 3, and the first row later
                    // gets "" for Field3.
                    for (int i = 0; i < readTextFromFile.Length; i++) {
                        // Trimming CR and LF drops the half of a CRLF pair left behind when the
                        // chosen line separator is only CR or only LF.
                        string[] strTempListField = readTextFromFile[i].Trim('\r', '\n').Split(getFieldSeparator());
                        if (strTempListField.Length > cntFields) {
                            cntFields = strTempListField.Length;
                        }
                    }
                    // These generated names become the FieldName of each AttrFieldColumn on the
                    // column page and are matched again by columnNameByFieldName in the final
                    // preview.
                    for (int i = 1; i <= cntFields; i++) {
                        string fieldName = "Field" + i.ToString();
                        DataColumn dc = new DataColumn(fieldName, typeof(string));
                        result.Columns.Add(dc);
                    }

                    for (int i = 0; i < readTextFromFile.Length; i++) {
                        DataRow dr = result.NewRow();
                        string[] strTempListField = readTextFromFile[i].Trim('\r', '\n').Split(getFieldSeparator());
                        for (int j = 0; j < cntFields; j++) {
                            if (j < strTempListField.Length) {
                                dr[j] = strTempListField[j];
                            }
                            else {
                                dr[j] = "";
                            }
                        }
                        result.Rows.Add(dr);        
                    }
                }
                else {
                    DataColumn dc = new DataColumn("Data", typeof(string));
                    result.Columns.Add(dc);
                    for (int i = 0; i < readTextFromFile.Length; i++) {
                        DataRow dr = result.NewRow();
                        // Lines are stored untrimmed here, unlike the delimited branch, so
                        // leftover CR or LF characters stay in the text.
                        dr[0] = readTextFromFile[i];
                        result.Rows.Add(dr);
                    }
                }
            }
            catch { }
            // If reading or splitting throws, the empty catch returns whatever columns and rows
            // were built before the failure, possibly none.
            return result;
        }

        /// <summary>
        /// Function for return the chars used for make the field separators by _tableAttributes parameter
        /// </summary>
        private char[] getFieldSeparator() {
            // Maps the delimiter setting to the characters passed to String.Split; each character
            // in the array acts as a separate separator.
            char[] delimiterCharacters = { ',' };
            char[] delimiterSemicolon = { ';' };
            char[] delimiterSpace = { ' ' };
            char[] delimiterTab = { '\t' };
            char[] delimiterChars;

            if (_tableAttributes.AttrFileDescription.FieldSymbolDelimiter == TableEnumSymbolDelimiter.Comma) {
                delimiterChars = delimiterCharacters;
            }
            else if (_tableAttributes.AttrFileDescription.FieldSymbolDelimiter == TableEnumSymbolDelimiter.Semicolon) {
                delimiterChars = delimiterSemicolon;
            }
            else if (_tableAttributes.AttrFileDescription.FieldSymbolDelimiter == TableEnumSymbolDelimiter.Space) {
                delimiterChars = delimiterSpace;
            }
            else if (_tableAttributes.AttrFileDescription.FieldSymbolDelimiter == TableEnumSymbolDelimiter.Tab) {
                delimiterChars = delimiterTab;
            }
            else if (_tableAttributes.AttrFileDescription.FieldSymbolDelimiter == TableEnumSymbolDelimiter.OtherSymbol) {
                // Every character of the custom string becomes a separator of its own, so "|;"
                // splits on either '|' or ';'.
                delimiterChars = _tableAttributes.AttrFileDescription.FieldSymbolCustomDelimiter.ToCharArray();
            }
            else {
                // Any value not listed above falls back to a space.
                delimiterChars = delimiterSpace;
            }
            return delimiterChars;
        }

        /// <summary>
        /// Function for return the separator agains you will split the file text for the lines
        /// </summary>
        private string[] getLineSeparator() {
            // CR and LF select a single character; every other setting splits on the CRLF pair, so
            // an LF-only file read that way becomes one line.
            if (_tableAttributes.AttrFileDescription.LineDelimiter == TableEnumNewLineSymbol.CR) {
                string[] lineSeparator = { "\r" };
                return lineSeparator;
            }
            else if (_tableAttributes.AttrFileDescription.LineDelimiter == TableEnumNewLineSymbol.LF) {
                string[] lineSeparator = { "\n" };
                return lineSeparator;
            }
            else {
                string[] lineSeparator = { "\r\n" };
                return lineSeparator;
            }
        }

        /// <summary>
        /// The cast assumes the grid's main view is a GridView; any other view type throws
        /// InvalidCastException.
        /// </summary>
        private GridView mainGridView(ToadGridControl toadGrid) {
            GridView gridView = null;
            gridView = (GridView)toadGrid.GridControl.MainView;
            return gridView;
        }
        //page fileDescription
        private void wizardPageFileDescription_ShowFromNext(object sender, EventArgs e) {
            // Binding the description object itself lets the property grid edit
            // _tableAttributes.AttrFileDescription directly, so the next pages see the changes.
            lpgFile.SelectedObject = _tableAttributes.AttrFileDescription;
        }

        private void wizardPageFileDescription_ShowFromBack(object sender, EventArgs e) {
            lpgFile.SelectedObject = _tableAttributes.AttrFileDescription;
        }

        //page dataPreview
        private void wizardPageDataPreview_ShowFromNext(object sender, EventArgs e) {
            // The file is re-parsed on every forward entry so that description changes made on the
            // previous page take effect.
            _currPage = this.wizardPageDataPreview;
            GridView gridView = mainGridView(gridPreview);
            gridPreview.DataSource = FileToDataTable(_tableAttributes.AttrFileDescription.FileName);
            gridView.OptionsMenu.EnableColumnMenu = false;
            gridView.OptionsMenu.EnableFooterMenu = false;
            gridView.OptionsMenu.EnableGroupPanelMenu = false;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsCustomization.AllowFilter = false;
            gridView.OptionsBehavior.Editable = false;
            gridView.OptionsView.ShowFooter = false;
            //show view column auto width
            if (gridView.Columns.Count > 5) {
                gridView.OptionsView.ColumnAutoWidth = false;
            }
            else {
                gridView.OptionsView.ColumnAutoWidth = true;
            }

            // A single column, either "Data" or a one-field delimited file, gets a blank caption.
            if (gridView.Columns.Count == 1) {
                gridView.Columns[0].Caption = " ";
            }

        }


        //page columnNames
        private void wizardPageColumnNames_ShowFromNext(object sender, EventArgs e) {
            _currPage = this.wizardPageColumnNames;
            GridView gridView = mainGridView(gridColumnsOrder);

            // The list is rebuilt only on forward entry. Only ShowFromNext is wired for this page,
            // so edits survive coming back from the final preview but are lost when arriving again
            // from the data preview.
            _tableAttributes.TableExternalFieldList.Clear();

            if (_tableAttributes.AttrFileDescription.FixedOrDelimeted == TableEnumFixedOrDelimeted.Delimited) {
                // Relies on the DataTable that wizardPageDataPreview_ShowFromNext bound to
                // gridPreview.
                DataTable listFields = (DataTable)gridPreview.DataSource;

                for (int i = 0; i < listFields.Columns.Count; i++) {
                    DataColumn dr = listFields.Columns[i];
                    AttrFieldColumn attrFieldColumn = new AttrFieldColumn(_tableAttributes, dr.ColumnName);

                    // File fields pair with table columns by position. With four fields and three
                    // table columns, Field4 gets an empty ColumnName, which the final preview then
                    // rejects.
                    if (i < _tableAttributes.TableColumnsList.Count) {
                        AttrColumn tableAttrColumn = (AttrColumn)_tableAttributes.TableColumnsList[i];
                        attrFieldColumn.ColumnName = tableAttrColumn.ColumnName;

                        ColumnDataType columnDataType = new ColumnDataType(tableAttrColumn.DataType);
                        // Table columns of DATE type are flagged IsDate by default.
                        if (columnDataType.DataTypeEnum == EnumBuiltInDatatype.DATE) {
                            attrFieldColumn.IsDate = true;
                        }
                    }
                    else {
                        attrFieldColumn.ColumnName = "";
                    }

                    // Orders are 1-based and follow the file's field order until the user edits
                    // them.
                    attrFieldColumn.TableColumnOrder = i + 1;
                    _tableAttributes.TableExternalFieldList.Add(attrFieldColumn);
                }
            }
            else {
                // Fixed-width files get one field per table column, named Field1..FieldN whatever
                // the file contains.
                for (int i = 0; i < _tableAttributes.TableColumnsList.Count; i++) {
                    AttrColumn tableAttrColumn = (AttrColumn)_tableAttributes.TableColumnsList[i];
                    AttrFieldColumn attrFieldColumn = new AttrFieldColumn(_tableAttributes, "Field" + (i + 1).ToString());
                    attrFieldColumn.ColumnName = tableAttrColumn.ColumnName;

                    ColumnDataType columnDataType = new ColumnDataType(tableAttrColumn.DataType);
                    if (columnDataType.DataTypeEnum == EnumBuiltInDatatype.DATE) {
                        attrFieldColumn.IsDate = true;
                    }

                    attrFieldColumn.TableColumnOrder = i + 1;
                    _tableAttributes.TableExternalFieldList.Add(attrFieldColumn);
                }
            }

            // Clearing the source first makes the grid rebind to the rebuilt list even though it
            // is the same list object.
            gridColumnsOrder.DataSource = null;
            gridColumnsOrder.DataSource = _tableAttributes.TableExternalFieldList;

            // Only FieldName is read-only. Begin and end positions show only for fixed-width
            // files, and any other property of AttrFieldColumn is hidden.
            foreach (GridColumn gridCol in mainGridView(gridColumnsOrder).Columns) {
                if (gridCol.FieldName == "FieldName") {
                    gridCol.VisibleIndex = 0;
                    gridCol.OptionsColumn.AllowEdit = false;
                    gridCol.OptionsColumn.ReadOnly = true;
                    gridCol.Width = 90;
                    gridCol.Caption = Global.GetString("Field Name");
                }
                else if (gridCol.FieldName == "ColumnName") {
                    gridCol.VisibleIndex = 1;
                    gridCol.OptionsColumn.AllowEdit = true;
                    gridCol.OptionsColumn.ReadOnly = false;
                    gridCol.ColumnEdit = null;
                    gridCol.Caption = Global.GetString("Table Column Name");
                }
                else if (gridCol.FieldName == "IsDate") {
                    gridCol.VisibleIndex = 2;
                    gridCol.OptionsColumn.AllowEdit = true;
                    gridCol.OptionsColumn.ReadOnly = false;
                    gridCol.ColumnEdit = null;
                    gridCol.Caption = Global.GetString("Is Date");
                    gridCol.Width = 70;
                }
                else if (gridCol.FieldName == "TableColumnOrder") {
                    gridCol.VisibleIndex = 3;
                    gridCol.OptionsColumn.AllowEdit = true;
                    gridCol.OptionsColumn.ReadOnly = false;
                    gridCol.ColumnEdit = null;
                    gridCol.Caption = Global.GetString("Table Column Order");
                    gridCol.Width = 100;
                }
                else if (gridCol.FieldName == "PositionBegin") {
                    if (_tableAttributes.AttrFileDescription.FixedOrDelimeted == TableEnumFixedOrDelimeted.FixedWidth) {
                        gridCol.VisibleIndex = 4;
                        gridCol.OptionsColumn.AllowEdit = true;
                        gridCol.OptionsColumn.ReadOnly = false;
                        gridCol.ColumnEdit = null;
                        gridCol.Caption = Global.GetString("Begin Position");
                        gridCol.Width = 100;
                    }
                    else {
                        gridCol.VisibleIndex = -1;
                    }
                }
                else if (gridCol.FieldName == "PositionEnd") {
                    if (_tableAttributes.AttrFileDescription.FixedOrDelimeted == TableEnumFixedOrDelimeted.FixedWidth) {
                        gridCol.VisibleIndex = 5;
                        gridCol.OptionsColumn.AllowEdit = true;
                        gridCol.OptionsColumn.ReadOnly = false;
                        gridCol.ColumnEdit = null;
                        gridCol.Caption = Global.GetString("End Position");
                        gridCol.Width = 100;
                    }
                    else {
                        gridCol.VisibleIndex = -1;
                    }
                }
                else {
                    gridCol.VisibleIndex = -1;
                }
            }

            // gridView was taken before rebinding; it is still the main view, so these options
            // apply to the rebound grid.
            gridView.OptionsMenu.EnableColumnMenu = false;
            gridView.OptionsMenu.EnableFooterMenu = false;
            gridView.OptionsMenu.EnableGroupPanelMenu = false;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsCustomization.AllowFilter = false;
            gridView.OptionsView.ShowFooter = false;
        }

        /// <summary>
        /// Returns "" when no mapping has the field, for example the single "Data" column of a
        /// fixed-width file, leaving that caption blank.
        /// </summary>
        private string columnNameByFieldName(string fieldName) {
            foreach (AttrFieldColumn item in _tableAttributes.TableExternalFieldList) {
                if (item.FieldName == fieldName) {
                    return item.ColumnName;
                }
            }
            return "";
        }

        /// <summary>
        /// The fallback 100 is used by the final preview as the visible position for a field
        /// missing from the mapping.
        /// </summary>
        private int columnIndexByFieldName(string fieldName) {
            foreach (AttrFieldColumn item in _tableAttributes.TableExternalFieldList) {
                if (item.FieldName == fieldName) {
                    return item.TableColumnOrder;
                }
            }
            return 100;
        }

        //page finalPreview
        private void wizardPageFinalPreview_ShowFromNext(object sender, EventArgs e) {
            // Any mapping whose table column name is blank or whitespace triggers the error.
            string errorMessage = "";

            foreach (AttrFieldColumn item in _tableAttributes.TableExternalFieldList) {
                if (item.ColumnName.Trim().Length < 1) {
                    errorMessage = Global.GetString("You should specify table column name.");
                    break;
                }
            }

            if (!string.IsNullOrEmpty(errorMessage)) {
                Quest.Toad.Gui.Confirmations.ConfirmationForm.Show(Quest.Toad.Gui.Confirmations.ConfirmationButtons.OK, Global.GetString("Error"), errorMessage);
                // Back() does not end this handler, so the preview below is still built.
                wizardAccessParameters.Back();
            }


            GridView gridView = mainGridView(gridFinalPreview);
            // The file is read again here rather than reusing gridPreview's table.
            gridFinalPreview.DataSource = FileToDataTable(_tableAttributes.AttrFileDescription.FileName);
            gridView.OptionsMenu.EnableColumnMenu = false;
            gridView.OptionsMenu.EnableFooterMenu = false;
            gridView.OptionsMenu.EnableGroupPanelMenu = false;
            gridView.OptionsView.ShowGroupPanel = false;
            gridView.OptionsCustomization.AllowFilter = false;
            gridView.OptionsBehavior.Editable = false;
            gridView.OptionsView.ShowFooter = false;
            //show view column auto width
            if (gridView.Columns.Count > 5) {
                gridView.OptionsView.ColumnAutoWidth = false;
            }
            else {
                gridView.OptionsView.ColumnAutoWidth = true;
            }

            if (gridView.Columns.Count == 1) {
                gridView.Columns[0].Caption = " ";
            }

            // Captions come from the mapped table column names, and positions from
            // TableColumnOrder. For example, Field2 mapped to NAME with order 1 is shown first,
            // titled NAME.
            foreach (GridColumn gridCol in gridView.Columns) {
                gridCol.Caption = columnNameByFieldName(gridCol.FieldName);
                gridCol.VisibleIndex = columnIndexByFieldName(gridCol.FieldName);
            }

        }

        /// <summary>
        /// Releases the designer container's components before the base form's own disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The order of the Pages array sets the navigation order. Handlers run on forward entry to
        /// the description, data preview, column names and final preview pages; only the
        /// description page also reacts to backward entry.
        /// </summary>
        private void InitializeComponent() {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AccessParamWizard));
            this.wizardAccessParameters = new Quest.Toad.Controls.Wizard.Wizard();
            this.wizardPageIntro = new Quest.Toad.Controls.Wizard.WizardPage();
            this.wizardPageFinalPreview = new Quest.Toad.Controls.Wizard.WizardPage();
            this.gridFinalPreview = new Quest.Toad.Grid.ToadGridControl();
            this.wizardPageColumnNames = new Quest.Toad.Controls.Wizard.WizardPage();
            this.gridColumnsOrder = new Quest.Toad.Grid.ToadGridControl();
            this.wizardPageDataPreview = new Quest.Toad.Controls.Wizard.WizardPage();
            this.gridPreview = new Quest.Toad.Grid.ToadGridControl();
            this.wizardPageFileDescription = new Quest.Toad.Controls.Wizard.WizardPage();
            this.lpgFile = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
            this.wizardAccessParameters.SuspendLayout();
            this.wizardPageFinalPreview.SuspendLayout();
            this.wizardPageColumnNames.SuspendLayout();
            this.wizardPageDataPreview.SuspendLayout();
            this.wizardPageFileDescription.SuspendLayout();
            this.SuspendLayout();
            //
            // wizardAccessParameters
            //
            this.wizardAccessParameters.Controls.Add(this.wizardPageFinalPreview);
            this.wizardAccessParameters.Controls.Add(this.wizardPageColumnNames);
            this.wizardAccessParameters.Controls.Add(this.wizardPageDataPreview);
            this.wizardAccessParameters.Controls.Add(this.wizardPageFileDescription);
            this.wizardAccessParameters.Controls.Add(this.wizardPageIntro);
            resources.ApplyResources(this.wizardAccessParameters, "wizardAccessParameters");
            this.helpTopicProvider.SetHelpFile(this.wizardAccessParameters, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardAccessParameters, "Exporting_data.htm");
            this.wizardAccessParameters.Name = "wizardAccessParameters";
            this.wizardAccessParameters.Pages.AddRange(new Quest.Toad.Controls.Wizard.WizardPage[] {
            this.wizardPageIntro,
            this.wizardPageFileDescription,
            this.wizardPageDataPreview,
            this.wizardPageColumnNames,
            this.wizardPageFinalPreview});
            this.toolTip.SetSuperTip(this.wizardAccessParameters, null);
            //
            // wizardPageIntro
            //
            resources.ApplyResources(this.wizardPageIntro, "wizardPageIntro");
            this.helpTopicProvider.SetHelpFile(this.wizardPageIntro, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardPageIntro, "Exporting_data.htm");
            this.wizardPageIntro.Name = "wizardPageIntro";
            this.wizardPageIntro.PageStyle = Quest.Toad.Controls.Wizard.WizardPageStyle.Interior;
            this.toolTip.SetSuperTip(this.wizardPageIntro, null);
            //
            // wizardPageFinalPreview
            //
            this.wizardPageFinalPreview.Controls.Add(this.gridFinalPreview);
            resources.ApplyResources(this.wizardPageFinalPreview, "wizardPageFinalPreview");
            this.helpTopicProvider.SetHelpFile(this.wizardPageFinalPreview, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardPageFinalPreview, "");
            this.wizardPageFinalPreview.Name = "wizardPageFinalPreview";
            this.toolTip.SetSuperTip(this.wizardPageFinalPreview, null);
            this.wizardPageFinalPreview.ShowFromNext += new System.EventHandler(this.wizardPageFinalPreview_ShowFromNext);
            //
            // gridFinalPreview
            //
            this.gridFinalPreview.AllowCardView = true;
            this.gridFinalPreview.AllowDeleteRow = true;
            this.gridFinalPreview.AllowFilter = ((Quest.Toad.Grid.SettingOverride)(1));
            this.gridFinalPreview.AllowFooter = ((Quest.Toad.Grid.SettingOverride)(1));
            this.gridFinalPreview.AllowGridView = true;
            this.gridFinalPreview.AllowGroup = ((Quest.Toad.Grid.SettingOverride)(1));
            this.gridFinalPreview.AllowInsertRow = true;
            this.gridFinalPreview.AllowOpenAsChart = false;
            this.gridFinalPreview.AllowOpenInPivotGrid = false;
            this.gridFinalPreview.AllowOpenInReportDesigner = true;
            this.gridFinalPreview.AllowOpenInTableBrowser = true;
            this.gridFinalPreview.AllowSaveToXSD = true;
            this.gridFinalPreview.AllowSort = ((Quest.Toad.Grid.SettingOverride)(1));
            this.gridFinalPreview.AutoBestFit = ((Quest.Toad.Grid.SettingOverride)(0));
            this.gridFinalPreview.AutoPopulateColumns = true;
            this.gridFinalPreview.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.gridFinalPreview.ColumnAutoWidth = true;
            this.gridFinalPreview.ColumnHints = false;
            this.gridFinalPreview.Connection = null;
            this.gridFinalPreview.DataSource = null;
            this.gridFinalPreview.DefaultSchema = null;
            this.gridFinalPreview.DisposeOldSource = false;
            resources.ApplyResources(this.gridFinalPreview, "gridFinalPreview");
            this.gridFinalPreview.Editable = true;
            this.gridFinalPreview.ForceReadAll = false;
            this.gridFinalPreview.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.gridFinalPreview, "");
            this.helpTopicProvider.SetHelpTopic(this.gridFinalPreview, "");
            this.gridFinalPreview.Name = "gridFinalPreview";
            this.gridFinalPreview.ShowBatchPanel = ((Quest.Toad.Grid.SettingOverride)(1));
            this.gridFinalPreview.ShowContextMenu = true;
            this.gridFinalPreview.ShowNavigatorPanel = ((Quest.Toad.Grid.SettingOverride)(1));
            this.gridFinalPreview.ShowNavigatorPanelEditButtons = false;
            this.toolTip.SetSuperTip(this.gridFinalPreview, null);
            this.gridFinalPreview.UseEmbeddedNavigator = false;
            //
            // wizardPageColumnNames
            //
            this.wizardPageColumnNames.Controls.Add(this.gridColumnsOrder);
            resources.ApplyResources(this.wizardPageColumnNames, "wizardPageColumnNames");
            this.helpTopicProvider.SetHelpFile(this.wizardPageColumnNames, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardPageColumnNames, "");
            this.wizardPageColumnNames.Name = "wizardPageColumnNames";
            this.toolTip.SetSuperTip(this.wizardPageColumnNames, null);
            this.wizardPageColumnNames.ShowFromNext += new System.EventHandler(this.wizardPageColumnNames_ShowFromNext);
            //
            // gridColumnsOrder
            //
            this.gridColumnsOrder.AllowCardView = true;
            this.gridColumnsOrder.AllowDeleteRow = true;
            this.gridColumnsOrder.AllowFilter = ((Quest.Toad.Grid.SettingOverride)(1));
            this.gridColumnsOrder.AllowFooter = ((Quest.Toad.Grid.SettingOverride)(1));
            this.gridColumnsOrder.AllowGridView = true;
            this.gridColumnsOrder.AllowGroup = ((Quest.Toad.Grid.SettingOverride)(1));
            this.gridColumnsOrder.AllowInsertRow = true;
            this.gridColumnsOrder.AllowOpenAsChart = false;
            this.gridColumnsOrder.AllowOpenInPivotGrid = false;
            this.gridColumnsOrder.AllowOpenInReportDesigner = true;
            this.gridColumnsOrder.AllowOpenInTableBrowser = true;
            this.gridColumnsOrder.AllowSaveToXSD = true;
            this.gridColumnsOrder.AllowSort = ((Quest.Toad.Grid.SettingOverride)(1));
            this.gridColumnsOrder.AutoBestFit = ((Quest.Toad.Grid.SettingOverride)(2));
            this.gridColumnsOrder.AutoPopulateColumns = true;
            this.gridColumnsOrder.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.gridColumnsOrder.ColumnAutoWidth = true;
            this.gridColumnsOrder.ColumnHints = false;
            this.gridColumnsOrder.Connection = null;
            this.gridColumnsOrder.DataSource = null;
            this.gridColumnsOrder.DefaultSchema = null;
            this.gridColumnsOrder.DisposeOldSource = false;
            resources.ApplyResources(this.gridColumnsOrder, "gridColumnsOrder");
            this.gridColumnsOrder.Editable = true;
            this.gridColumnsOrder.ForceReadAll = false;
            this.gridColumnsOrder.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.gridColumnsOrder, "");
            this.helpTopicProvider.SetHelpTopic(this.gridColumnsOrder, "");
            this.gridColumnsOrder.Name = "gridColumnsOrder";
            this.gridColumnsOrder.ShowBatchPanel = ((Quest.Toad.Grid.SettingOverride)(1));
            this.gridColumnsOrder.ShowContextMenu = true;
            this.gridColumnsOrder.ShowNavigatorPanel = ((Quest.Toad.Grid.SettingOverride)(1));
            this.gridColumnsOrder.ShowNavigatorPanelEditButtons = false;
            this.toolTip.SetSuperTip(this.gridColumnsOrder, null);
            this.gridColumnsOrder.UseEmbeddedNavigator = false;
            //
            // wizardPageDataPreview
            //
            this.wizardPageDataPreview.Controls.Add(this.gridPreview);
            resources.ApplyResources(this.wizardPageDataPreview, "wizardPageDataPreview");
            this.helpTopicProvider.SetHelpFile(this.wizardPageDataPreview, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardPageDataPreview, "");
            this.wizardPageDataPreview.Name = "wizardPageDataPreview";
            this.toolTip.SetSuperTip(this.wizardPageDataPreview, null);
            this.wizardPageDataPreview.ShowFromNext += new System.EventHandler(this.wizardPageDataPreview_ShowFromNext);
            //
            // gridPreview
            //
            this.gridPreview.AllowCardView = true;
            this.gridPreview.AllowDeleteRow = true;
            this.gridPreview.AllowFilter = ((Quest.Toad.Grid.SettingOverride)(1));
            this.gridPreview.AllowFooter = ((Quest.Toad.Grid.SettingOverride)(1));
            this.gridPreview.AllowGridView = true;
            this.gridPreview.AllowGroup = ((Quest.Toad.Grid.SettingOverride)(1));
            this.gridPreview.AllowInsertRow = true;
            this.gridPreview.AllowOpenAsChart = false;
            this.gridPreview.AllowOpenInPivotGrid = false;
            this.gridPreview.AllowOpenInReportDesigner = true;
            this.gridPreview.AllowOpenInTableBrowser = true;
            this.gridPreview.AllowSaveToXSD = true;
            this.gridPreview.AllowSort = ((Quest.Toad.Grid.SettingOverride)(1));
            this.gridPreview.AutoBestFit = ((Quest.Toad.Grid.SettingOverride)(2));
            this.gridPreview.AutoPopulateColumns = true;
            this.gridPreview.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.gridPreview.ColumnAutoWidth = true;
            this.gridPreview.ColumnHints = false;
            this.gridPreview.Connection = null;
            this.gridPreview.DataSource = null;
            this.gridPreview.DefaultSchema = null;
            this.gridPreview.DisposeOldSource = false;
            resources.ApplyResources(this.gridPreview, "gridPreview");
            this.gridPreview.Editable = true;
            this.gridPreview.ForceReadAll = false;
            this.gridPreview.ForceSingleClickEditing = false;
            this.helpTopicProvider.SetHelpFile(this.gridPreview, "");
            this.helpTopicProvider.SetHelpTopic(this.gridPreview, "");
            this.gridPreview.Name = "gridPreview";
            this.gridPreview.ShowBatchPanel = ((Quest.Toad.Grid.SettingOverride)(1));
            this.gridPreview.ShowContextMenu = true;
            this.gridPreview.ShowNavigatorPanel = ((Quest.Toad.Grid.SettingOverride)(1));
            this.gridPreview.ShowNavigatorPanelEditButtons = false;
            this.toolTip.SetSuperTip(this.gridPreview, null);
            this.gridPreview.UseEmbeddedNavigator = false;
            //
            // wizardPageFileDescription
            //
            this.wizardPageFileDescription.Controls.Add(this.lpgFile);
            resources.ApplyResources(this.wizardPageFileDescription, "wizardPageFileDescription");
            this.helpTopicProvider.SetHelpFile(this.wizardPageFileDescription, "");
            this.helpTopicProvider.SetHelpTopic(this.wizardPageFileDescription, "");
            this.wizardPageFileDescription.Name = "wizardPageFileDescription";
            this.toolTip.SetSuperTip(this.wizardPageFileDescription, null);
            this.wizardPageFileDescription.ShowFromBack += new System.EventHandler(this.wizardPageFileDescription_ShowFromBack);
            this.wizardPageFileDescription.ShowFromNext += new System.EventHandler(this.wizardPageFileDescription_ShowFromNext);
            //
            // lpgFile
            //
            resources.ApplyResources(this.lpgFile, "lpgFile");
            this.helpTopicProvider.SetHelpFile(this.lpgFile, "");
            this.helpTopicProvider.SetHelpTopic(this.lpgFile, "");
            this.lpgFile.LineColor = System.Drawing.SystemColors.ScrollBar;
            this.lpgFile.Name = "lpgFile";
            this.lpgFile.PropertySort = System.Windows.Forms.PropertySort.NoSort;
            this.toolTip.SetSuperTip(this.lpgFile, null);
            this.lpgFile.ToolbarVisible = false;
            //
            // $this
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.wizardAccessParameters);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "AccessParamWizard";
            this.ShowIcon = false;
            this.toolTip.SetSuperTip(this, null);
            this.wizardAccessParameters.ResumeLayout(false);
            this.wizardPageFinalPreview.ResumeLayout(false);
            this.wizardPageColumnNames.ResumeLayout(false);
            this.wizardPageDataPreview.ResumeLayout(false);
            this.wizardPageFileDescription.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    }
}
