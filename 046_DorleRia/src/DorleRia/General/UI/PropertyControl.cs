/*
 * Presents comparison, synchronization and UI options as rows of a DevExpress vertical grid,
 * grouped under category rows, and copies them to and from a PropertySettings object. The
 * constructor builds the row tree, adds the skin entries and wires the event handlers. A caller
 * then sets LinkParameters, which sets UsedBy; UsedBy rebuilds the top-level categories and shows
 * or hides rows by mode and application type. LoadUISettings then pushes settings into row values,
 * and SaveUISettings reads them back. Tri-state combo rows map to pairs of Ignore/Include
 * booleans, and focusing a row shows its description in a read-only memo.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using DevExpress.XtraVerticalGrid.Rows;
using DorleRia.General.Sys;
using DorleRia.General.UI.Properties;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI
{
    /// <summary>
    /// Load and save both read UsedBy.ManageMode first, so UsedBy (or LinkParameters) must be set
    /// before either is called.
    /// </summary>
    public class PropertyControl : UserControl
    {
        /// <summary>
        /// Holds the settings that LoadUISettings reads and SaveUISettings writes; it also stores
        /// LinkParameters, so replacing it through Settings changes what LinkParameters returns.
        /// </summary>
        private PropertySettings oPropertySettings;
        /// <summary>
        /// Backing field for UsedBy; it stays null until UsedBy or LinkParameters is assigned.
        /// </summary>
        private WhoUseIt indUsedBy;

        /// <summary>
        /// Owns ilProperties2 (created with this container) and is disposed in Dispose.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Its top-level rows are cleared and replaced each time UsedBy is set; the designer's
        /// initial set is only a starting state.
        /// </summary>
        private VGridControl vGridOptions;
        /// <summary>
        /// crUI and crCompare are the top-level categories in SchemaCompare mode; crCompare has
        /// crCommon, crLUW and crZOS as child rows.
        /// </summary>
        private CategoryRow crUI;
        private CategoryRow crCompare;
        private EditorRow erAutoConnect;
        /// <summary>
        /// Cell 0 uses repItemCERecent (show recently used) and cell 1 uses repositoryItemSpinEdit1
        /// (list count); load and save address them by these indexes.
        /// </summary>
        private MultiEditorRow merRecently;
        /// <summary>
        /// Its Validating handler rejects values below 1.
        /// </summary>
        private RepositoryItemSpinEdit repositoryItemSpinEdit1;
        /// <summary>
        /// Shared check editor used by most boolean rows, so changing its settings affects all of
        /// them.
        /// </summary>
        private RepositoryItemCheckEdit repositoryItemCheckEdit1;
        private EditorRow erWarnings;
        private EditorRow erSchemaCompare;
        private EditorRow erDontLog;
        private EditorRow erIgnoreColumnOrder;
        private EditorRow erIgnoreConstraintNames;
        private EditorRow erIgnoreDataCapture;
        private EditorRow erIgnoreDataOptimization;
        private EditorRow erIgnoreForeignKeys;
        private EditorRow erIgnorePermissions;
        private EditorRow erIgnoreRemarks;
        private EditorRow erIgnoreTableDrop;
        private EditorRow erTablespaces;
        private EditorRow erIgnoreWarningMessages;
        private EditorRow erIgnoreWhiteSpaces;
        /// <summary>
        /// Edited through repositoryItemTextEdit1, whose validation accepts exactly one character.
        /// </summary>
        private EditorRow erStatementDelimiter;
        private EditorRow erIgnoreLockSize;
        private EditorRow erIgnoreLogging;
        private EditorRow erIgnoreLabels;
        private EditorRow erIgnoreTableAuditing;
        private CategoryRow crCommon;
        private CategoryRow crLUW;
        private CategoryRow crZOS;
        private EditorRow erIgnoreTableEncoding;
        /// <summary>
        /// Tri-state row that uses repositoryItemComboBox1; its selected item is turned into the
        /// IgnoreTableObjId/IncludeTableObjId pair.
        /// </summary>
        private EditorRow erTableObjID;
        private EditorRow erIgnoreTableProcedures;
        private RepositoryItemTextEdit repositoryItemTextEdit1;
        private RepositoryItemRadioGroup repositoryItemRadioGroup1;
        /// <summary>
        /// Holds three fixed items. Their positions 0, 1 and 2 are the contract for erTablespaces,
        /// erTableObjID and erIgnoreRoutineExternalName in both load and save, so reordering the
        /// items changes the meaning of saved settings.
        /// </summary>
        private RepositoryItemComboBox repositoryItemComboBox1;
        private RepositoryItemCheckEdit repItemCERecent;
        /// <summary>
        /// Look-and-feel picker: the designer items plus one entry per installed skin; a new
        /// selection is applied as a style at once.
        /// </summary>
        private RepositoryItemImageComboBox repItemImageCbx;
        private RepositoryItemComboBox repItemcbxSkin;
        private EditorRow erLookAndFeel;
        private EditorRow erSkin;
        private ImageList ilProperties2;
        private Panel pnlComments;
        private SplitterControl SplitComments;
        /// <summary>
        /// Read-only memo that shows the text chosen in vGridOptions_FocusedRowChanged.
        /// </summary>
        private MemoEdit meComments;
        private EditorRow erUseDataPreservation;
        private EditorRow erIncludeRestrictOnDropColumn;
        private EditorRow erIgnoreCompress;
        private EditorRow erAlwaysGenerateDmlComands;
        private EditorRow erIgnoreRoutineExternalName;
        private EditorRow erIncludeSpecialRegisters;
        private EditorRow erIncludeNotExistingTableSpacesInSync;
        private CategoryRow crSQLProcedureDefaultBindOptions;
        private EditorRow erBind;
        private EditorRow erCompiler;
        private EditorRow erPrecompiler;
        private EditorRow erPrelink;
        private EditorRow erLink;
        private EditorRow erAutoResolveConflicts;
        private EditorRow erDropExisting;
        private MultiEditorRowProperties multiEditorRowProperties1;
        private MultiEditorRowProperties multiEditorRowProperties2;
        private MultiEditorRowProperties multiEditorRowProperties3;
        private EditorRow erCompareNumContainers;
        private EditorRow erIncludeNoRowMovement;
        private EditorRow erIgnorePRIQTYSECQTY;
        /// <summary>
        /// Its value is one of the ricbConflictResolutionRules items, and the item's position
        /// equals the ConflictResolutionInd value.
        /// </summary>
        private EditorRow erConflictResolution;
        /// <summary>
        /// Parent row of erReportIgnoreEqualObjects; the child is visible only while this row's
        /// value is true.
        /// </summary>
        private EditorRow erReportAddCompareDetails;
        private EditorRow erReportIgnoreEqualObjects;
        private EditorRow erIgnoreRangePartition;
        private EditorRow erIgnoreTableOrganization;
        /// <summary>
        /// Shown only in Sync mode, as set by UpdateControlsVisibility.
        /// </summary>
        private CategoryRow crExecution;
        private RepositoryItemButtonEdit ribeReportFilePath;
        private RepositoryItemButtonEdit ribeScriptFilePath;
        /// <summary>
        /// Filled in MyInitializeComponent with ComboBoxEncoding wrappers around six encodings.
        /// </summary>
        private RepositoryItemComboBox ricbScriptFileEncoding;
        private RepositoryItemComboBox ricbConflictResolutionRules;
        /// <summary>
        /// Its CheckedChanged handler commits the value and updates child-row visibility at once,
        /// without waiting for the editor to close.
        /// </summary>
        private RepositoryItemCheckEdit riceReportAddDetails;
        /// <summary>
        /// Shown only when the process was started with the /DB2TEST=ON argument; it is saved only
        /// while visible.
        /// </summary>
        private EditorRow erTestsPath;
        private EditorRow erIgnoreCollectIndexStats;
        private EditorRow erIgnoreStringUnits;
        private RepositoryItemCheckEdit repositoryItemCheckEdit2;
        /// <summary>
        /// Uses repositoryItemCheckEdit2 rather than the shared check editor.
        /// </summary>
        private EditorRow erGenerateDEFER;

        // Property section resource keys
        private static readonly String Schema_UI_Options_erAutoConnect = Resources.Schema_UI_Options_erAutoConnect;
        /// <summary>
        /// These values are read once, when the type is initialized, and are written straight into
        /// meComments.Text. Each one is therefore the description text itself, not a lookup key.
        /// </summary>
        private static readonly String Schema_UI_Options_merRecently = Resources.Schema_UI_Options_merRecently;
        private static readonly String Schema_UI_Options_erWarnings = Resources.Schema_UI_Options_erWarnings;
        private static readonly String Schema_UI_Options_erHighlighting = Resources.Schema_UI_Options_erHighlighting;
        private static readonly String Schema_UI_Options_erLookAndFeel = Resources.Schema_UI_Options_erLookAndFeel;
        private static readonly String Schema_UI_Options_erStatementDelimiter = Resources.Schema_UI_Options_erStatementDelimiter;
        private static readonly String Schema_UI_Options_erDontLog = Resources.Schema_UI_Options_erDontLog;
        private static readonly String Schema_UI_Options_erTablespaces = Resources.Schema_UI_Options_erTablespaces;
        private static readonly String Schema_UI_Options_erCompareCurrentPath = Resources.Schema_UI_Options_erCompareCurrentPath;
        private static readonly String Schema_UI_Options_erHighlighbyBlocks = Resources.Schema_UI_Options_erHighlighbyBlocks;
        private static readonly String Schema_UI_Options_erIgnoreForeignKeys = Resources.Schema_UI_Options_erIgnoreForeignKeys;
        private static readonly String Schema_UI_Options_erIgnoreConstraintNames = Resources.Schema_UI_Options_erIgnoreConstraintNames;
        private static readonly String Schema_UI_Options_erIgnoreColumnOrder = Resources.Schema_UI_Options_erIgnoreColumnOrder;
        private static readonly String Schema_UI_Options_erIgnoreDataCapture = Resources.Schema_UI_Options_erIgnoreDataCapture;
        private static readonly String Schema_UI_Options_erIgnoreDataOptimization = Resources.Schema_UI_Options_erIgnoreDataOptimization;
        private static readonly String Schema_UI_Options_erIgnorePermissions = Resources.Schema_UI_Options_erIgnorePermissions;
        private static readonly String Schema_UI_Options_erIgnoreRemarks = Resources.Schema_UI_Options_erIgnoreRemarks;
        private static readonly String Schema_UI_Options_erIgnoreTableDrop = Resources.Schema_UI_Options_erIgnoreTableDrop;
        private static readonly String Schema_UI_Options_erIgnoreWarningMessages = Resources.Schema_UI_Options_erIgnoreWarningMessages;
        private static readonly String Schema_UI_Options_erIgnoreWhiteSpaces = Resources.Schema_UI_Options_erIgnoreWhiteSpaces;
        private static readonly String Schema_UI_Options_erIgnoreLockSize = Resources.Schema_UI_Options_erIgnoreLockSize;
        private static readonly String Schema_UI_Options_erIgnoreLogging = Resources.Schema_UI_Options_erIgnoreLogging;
        private static readonly String Schema_UI_Options_erCompareNumContainers = Resources.Schema_UI_Options_erCompareNumContainers;
        private static readonly String Schema_UI_Options_erIgnoreLabels = Resources.Schema_UI_Options_erIgnoreLabels;
        private static readonly String Schema_UI_Options_erIgnoreTableAuditing = Resources.Schema_UI_Options_erIgnoreTableAuditing;
        private static readonly String Schema_UI_Options_erIgnoreTableEncoding = Resources.Schema_UI_Options_erIgnoreTableEncoding;
        private static readonly String Schema_UI_Options_erTableObjID = Resources.Schema_UI_Options_erTableObjID;
        private static readonly String Schema_UI_Options_erIgnoreTableProcedures = Resources.Schema_UI_Options_erIgnoreTableProcedures;
        private static readonly String Schema_UI_Options_erUseDataPreservation = Resources.Schema_UI_Options_erUseDataPreservation;
        /// <summary>
        /// These three read resources that are also used as row captions in InitializeComponent, so
        /// the description shown matches the caption text.
        /// </summary>
        private static readonly String Schema_UI_Options_erIncludeRestrictOnDropColumn = Resources.erIncludeRestrictOnDropColumn;
        private static readonly String Schema_UI_Options_erIgnoreStringUnits = Resources.erIgnoreStringUnits;
        private static readonly String Schema_UI_Options_erIgnoreCompress = Resources.erIgnoreCompress;
        private static readonly String Schema_UI_Options_erAlwaysGenerateDmlComands = Resources.Schema_UI_Options_erAlwaysGenerateDmlComands;
        private static readonly String Schema_UI_Options_erIgnoreRoutineExternalName = Resources.Schema_UI_Options_erIgnoreRoutineExternalName;
        private static readonly String Schema_UI_Options_erIncludeSpecialRegisters = Resources.Schema_UI_Options_erIncludeSpecialRegisters;
        private static readonly String Schema_UI_Options_erIncludeNotExistingTableSpacesInSync = Resources.Schema_UI_Options_erIncludeNotExistingTableSpacesInSync;
        private static readonly String Schema_UI_Options_erBind = Resources.Schema_UI_Options_erBind;
        private static readonly String Schema_UI_Options_erCompile = Resources.Schema_UI_Options_erCompile;
        private static readonly String Schema_UI_Options_erPrecompile = Resources.Schema_UI_Options_erPrecompile;
        private static readonly String Schema_UI_Options_erPrelink = Resources.Schema_UI_Options_erPrelink;
        private static readonly String Schema_UI_Options_erLink = Resources.Schema_UI_Options_erLink;
        private static readonly String Schema_UI_Options_erAutoResolveConflicts = Resources.Schema_UI_Options_erAutoResolveConflicts;
        private static readonly String Schema_UI_Options_erIgnoreRangePartition = Resources.Schema_UI_Options_erIgnoreRangePartition;
        private static readonly String Schema_UI_Options_erIgnoreCollectIndexStats = Resources.Schema_UI_Options_erIgnoreCollectIndexStats;
        private static readonly String Schema_UI_Options_erIgnoreTableOrganization = Resources.Schema_UI_Options_erIgnoreTableOrganization;
        private static readonly String Schema_UI_Options_erGenerateDEFER = Resources.Schema_UI_Options_erGenerateDEFER;

        /// <summary>
        /// The order matters: MyInitializeComponent adds items to and wires handlers on repository
        /// items that InitializeComponent creates.
        /// </summary>
        public PropertyControl() {
            InitializeComponent();
            MyInitializeComponent();
        }

        /// <summary>
        /// Creates a fresh PropertySettings, then appends one look-and-feel entry per installed
        /// skin. A skin is skipped when its name contains "xmas" in any letter case; the others get
        /// the caption "Skin: " plus the name, the skin name as value, and image index -1. It then
        /// wires the runtime handlers and fills the encoding combo with six entries, starting with
        /// Encoding.Default.
        /// </summary>
        private void MyInitializeComponent() {
            oPropertySettings = new PropertySettings();

            foreach (SkinContainer skin in SkinManager.Default.Skins) {
                if (skin.SkinName.IndexOf("xmas", StringComparison.InvariantCultureIgnoreCase) < 0) {
                    repItemImageCbx.Items.Add(new ImageComboBoxItem("Skin: " + skin.SkinName, skin.SkinName, -1));
                }
            }

            repItemImageCbx.SelectedIndexChanged += repItemImageCbx_SelectedIndexChanged;
            vGridOptions.FocusedRowChanged += vGridOptions_FocusedRowChanged;
            vGridOptions.CustomDrawRowHeaderCell += vGridOptions_CustomDrawRowHeaderCell;
            repItemCERecent.CheckedChanged += repItemCERecent_CheckedChanged;
            repositoryItemSpinEdit1.Validating += repositoryItemSpinEdit1_Validating;
            repositoryItemTextEdit1.Validating += repositoryItemTextEdit1_Validating;

            ricbScriptFileEncoding.Items.AddRange(new object[] {
                new MigrationExecutionOptionsCtrl.ComboBoxEncoding(Encoding.Default),
                new MigrationExecutionOptionsCtrl.ComboBoxEncoding(Encoding.ASCII),
                new MigrationExecutionOptionsCtrl.ComboBoxEncoding(Encoding.Unicode),
                new MigrationExecutionOptionsCtrl.ComboBoxEncoding(Encoding.BigEndianUnicode),
                new MigrationExecutionOptionsCtrl.ComboBoxEncoding(Encoding.UTF7),
                new MigrationExecutionOptionsCtrl.ComboBoxEncoding(Encoding.UTF8)
            });
        }
        
        /// <summary>
        /// based on the lubls, populates description accordingly.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void vGridOptions_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
            // The row is null when focus leaves all rows; the memo then keeps its previous text.
            if (e.Row == null) {
                return;
            }

            // Rows without a case keep this empty value, so focusing a category row clears the
            // memo.
            var resKey = String.Empty;
            // Matching uses the row's Name, which InitializeComponent sets from string literals.
            // The nameof cases follow field renames only if that Name literal is renamed too.
            var rowName = e.Row.Name;
            switch (rowName) {
                case nameof(erAutoConnect):
                    resKey = Schema_UI_Options_erAutoConnect;
                    break;
                // No field in this class has this name, so the case is written as a literal and
                // matches only a row whose Name is exactly this string.
                case "erHighlighbyBlocks":
                    resKey = Schema_UI_Options_erHighlighbyBlocks;
                    break;
                case nameof(merRecently):
                    resKey = Schema_UI_Options_merRecently;
                    break;
                case nameof(erWarnings):
                    resKey = Schema_UI_Options_erWarnings;
                    break;
                case "erHighlighting":
                    resKey = Schema_UI_Options_erHighlighting;
                    break;
                case nameof(erLookAndFeel):
                    resKey = Schema_UI_Options_erLookAndFeel;
                    break;
                case nameof(erStatementDelimiter):
                    resKey = Schema_UI_Options_erStatementDelimiter;
                    break;
                case nameof(erDontLog):
                    resKey = Schema_UI_Options_erDontLog;
                    break;
                case nameof(erTablespaces):
                    resKey = Schema_UI_Options_erTablespaces;
                    break;
                case "erCompareCurrentPath":
                    resKey = Schema_UI_Options_erCompareCurrentPath;
                    break;
                case nameof(erIgnoreForeignKeys):
                    resKey = Schema_UI_Options_erIgnoreForeignKeys;
                    break;
                case nameof(erIgnoreConstraintNames):
                    resKey = Schema_UI_Options_erIgnoreConstraintNames;
                    break;
                case nameof(erIgnoreColumnOrder):
                    resKey = Schema_UI_Options_erIgnoreColumnOrder;
                    break;
                case nameof(erIgnoreDataCapture):
                    resKey = Schema_UI_Options_erIgnoreDataCapture;
                    break;
                case nameof(erIgnoreDataOptimization):
                    resKey = Schema_UI_Options_erIgnoreDataOptimization;
                    break;
                case nameof(erIgnorePermissions):
                    resKey = Schema_UI_Options_erIgnorePermissions;
                    break;
                case nameof(erIgnoreRemarks):
                    resKey = Schema_UI_Options_erIgnoreRemarks;
                    break;
                case nameof(erIgnoreTableDrop):
                    resKey = Schema_UI_Options_erIgnoreTableDrop;
                    break;
                case nameof(erIgnoreWarningMessages):
                    resKey = Schema_UI_Options_erIgnoreWarningMessages;
                    break;
                case nameof(erIgnoreWhiteSpaces):
                    resKey = Schema_UI_Options_erIgnoreWhiteSpaces;
                    break;
                case nameof(erIgnoreLockSize):
                    resKey = Schema_UI_Options_erIgnoreLockSize;
                    break;
                case nameof(erIgnoreLogging):
                    resKey = Schema_UI_Options_erIgnoreLogging;
                    break;
                case nameof(erCompareNumContainers):
                    resKey = Schema_UI_Options_erCompareNumContainers;
                    break;
                case nameof(erIgnoreLabels):
                    resKey = Schema_UI_Options_erIgnoreLabels;
                    break;
                case nameof(erIgnoreTableAuditing):
                    resKey = Schema_UI_Options_erIgnoreTableAuditing;
                    break;
                case nameof(erIgnoreTableEncoding):
                    resKey = Schema_UI_Options_erIgnoreTableEncoding;
                    break;
                case nameof(erTableObjID):
                    resKey = Schema_UI_Options_erTableObjID;
                    break;
                case nameof(erIgnoreTableProcedures):
                    resKey = Schema_UI_Options_erIgnoreTableProcedures;
                    break;
                case nameof(erUseDataPreservation):
                    resKey = Schema_UI_Options_erUseDataPreservation;
                    break;
                case nameof(erIncludeRestrictOnDropColumn):
                    resKey = Schema_UI_Options_erIncludeRestrictOnDropColumn;
                    break;
                case nameof(erIgnoreStringUnits):
                    resKey = Schema_UI_Options_erIgnoreStringUnits;
                    break;
                case nameof(erIgnoreCompress):
                    resKey = Schema_UI_Options_erIgnoreCompress;
                    break;
                case nameof(erAlwaysGenerateDmlComands):
                    resKey = Schema_UI_Options_erAlwaysGenerateDmlComands;
                    break;
                case nameof(erIgnoreRoutineExternalName):
                    resKey = Schema_UI_Options_erIgnoreRoutineExternalName;
                    break;
                case nameof(erIncludeSpecialRegisters):
                    resKey = Schema_UI_Options_erIncludeSpecialRegisters;
                    break;
                case nameof(erIncludeNotExistingTableSpacesInSync):
                    resKey = Schema_UI_Options_erIncludeNotExistingTableSpacesInSync;
                    break;
                case nameof(erBind):
                    resKey = Schema_UI_Options_erBind;
                    break;
                // erCompiler and erPrecompiler map to the Compile and Precompile texts; row names
                // and resource names differ here.
                case nameof(erCompiler):
                    resKey = Schema_UI_Options_erCompile;
                    break;
                case nameof(erPrecompiler):
                    resKey = Schema_UI_Options_erPrecompile;
                    break;
                case nameof(erPrelink):
                    resKey = Schema_UI_Options_erPrelink;
                    break;
                case nameof(erLink):
                    resKey = Schema_UI_Options_erLink;
                    break;
                case nameof(erAutoResolveConflicts):
                    resKey = Schema_UI_Options_erAutoResolveConflicts;
                    break;
                // These three cases read Resources at each focus change instead of using a cached
                // static field.
                case nameof(erDropExisting):
                    resKey = Resources.Schema_UI_Options_erDropExisting;
                    break;
                case nameof(erIncludeNoRowMovement):
                    resKey = Resources.Schema_UI_Options_erIncludeNoRowMovement;
                    break;
                case nameof(erIgnorePRIQTYSECQTY):
                    resKey = Resources.Schema_UI_Options_erIgnorePRIQTYSECQTY;
                    break;
                case nameof(erIgnoreRangePartition):
                    resKey = Schema_UI_Options_erIgnoreRangePartition;
                    break;
                case nameof(erIgnoreCollectIndexStats):
                    resKey = Schema_UI_Options_erIgnoreCollectIndexStats;
                    break;
                case nameof(erIgnoreTableOrganization):
                    resKey = Schema_UI_Options_erIgnoreTableOrganization;
                    break;
                case nameof(erGenerateDEFER):
                    resKey = Schema_UI_Options_erGenerateDEFER;
                    break;
            }
            // For example, focusing erConflictResolution or crCommon matches no case and sets the
            // memo to an empty string.
            meComments.Text = resKey;
        }

        /// <summary>
        /// The editor's EditValue is the item value, for example a skin name. It is copied into the
        /// row so SaveUISettings stores it, and it is applied at once as a preview; Cancel
        /// re-applies the saved style.
        /// </summary>
        private void repItemImageCbx_SelectedIndexChanged(object sender, EventArgs e) {
            erLookAndFeel.Properties.Value = ((ImageComboBoxEdit)sender).EditValue;
            ApplyStyle((string)((ImageComboBoxEdit)sender).EditValue);
        }

        /// <summary>
        /// Passes the value on to LinkParameters.Options, so LinkParameters must already be set
        /// when a style is applied.
        /// </summary>
        public void ApplyStyle(string StyleNum) {
            LinkParameters.Options.ApplyStyle(StyleNum);
        }

        /// <summary>
        /// Setting Cancel keeps the user in the editor: an empty text or ";;" is rejected, while
        /// ";" is accepted.
        /// </summary>
        private void repositoryItemTextEdit1_Validating(object sender, CancelEventArgs e) {
            e.Cancel = ((TextEdit)sender).Text.Length != 1;
        }

        private void repItemCERecent_CheckedChanged(object sender, EventArgs e) {
        }

        /// <summary>
        /// A spin value of 0 or any negative number is rejected; 1 is the smallest accepted count.
        /// </summary>
        private void repositoryItemSpinEdit1_Validating(object sender, CancelEventArgs e) {
            e.Cancel = ((SpinEdit)sender).Value < 1;
        }

        /// <summary>
        /// Multi-editor row headers are left to the grid's default drawing by keeping Handled
        /// false; other rows are not touched.
        /// </summary>
        private void vGridOptions_CustomDrawRowHeaderCell(object sender, CustomDrawRowHeaderCellEventArgs e) {
            if (e.Row is MultiEditorRow) {
                e.Handled = false;
            }
        }

        /// <summary>
        /// Replacing this object also replaces the LinkParameters it carries, because the
        /// LinkParameters property reads through it.
        /// </summary>
        public PropertySettings Settings {
            get => oPropertySettings;
            set => oPropertySettings = value;
        }

        /// <summary>
        /// Assigning this property rebuilds the grid's top level and row visibility; the getter
        /// only returns the last assigned value.
        /// </summary>
        public WhoUseIt UsedBy {
            get => indUsedBy;
            // The value is dereferenced without a null check. indUsedBy is assigned only at the
            // end, so it still holds the previous value while the rows are rebuilt.
            set {
                //Clear all ROWS in the grid
                for (int LoopIndex = vGridOptions.Rows.Count - 1; LoopIndex >= 0; LoopIndex--) {
                    // Removing from the last index down avoids shifting the indexes still to be
                    // visited.
                    vGridOptions.Rows.RemoveAt(LoopIndex);
                }

                //Show the respective Category Rows
                if (value.ManageMode == ManageModeInd.SchemaCompare)
                    vGridOptions.Rows.AddRange(new BaseRow[] {crUI, crCompare});
                else
                    vGridOptions.Rows.AddRange(new BaseRow[] {crCommon, crLUW, crZOS, crExecution});


                // The look-and-feel and recently-used rows show only for Console or Unknown
                // application types.
                erLookAndFeel.Visible = merRecently.Visible = value.ApplicationType == ApplicationInd.Console || value.ApplicationType == ApplicationInd.Unknown;
                // The tablespace row shows only in Sync mode.
                erTablespaces.Visible = value.ManageMode == ManageModeInd.Sync;
                // This row is hidden in every mode by this setter.
                erIncludeNotExistingTableSpacesInSync.Visible = false;
                // Auto-resolve shows for Sync and SyncScr, but in SyncScr the
                // HideTheOptions(false) call below hides it again, so it ends up visible only in
                // Sync.
                erAutoResolveConflicts.Visible = value.ManageMode == ManageModeInd.SyncScr || value.ManageMode == ManageModeInd.Sync;

                // Nothing in this setter makes these rows visible again, so they stay hidden after
                // a later mode change unless HideTheOptions(true) is called.
                if (value.ManageMode == ManageModeInd.SyncScr) {
                    HideTheOptions(false);
                }

                // The field is stored last, after all visibility decisions that read from value.
                indUsedBy = value;
            }
        }
        /// <summary>
        /// The value is kept inside the PropertySettings object, not in a field of this control.
        /// </summary>
        public CNSParameters LinkParameters {
            get => oPropertySettings.LinkParameters;
            set {
                // A null assignment is ignored, and the previous parameters and row layout remain.
                if (value == null)
                    return;

                // UsedBy comes from the parameters themselves, so assigning LinkParameters also
                // rebuilds the grid for that mode.
                UsedBy = value.UsedBy;
                oPropertySettings.LinkParameters = value;
            }
        }

        #region Load Controls
        /// <summary>
        /// _ZOS shows crZOS and hides crLUW, _UDB does the reverse, and any other value shows both.
        /// UpdateControlsVisibility leaves these two rows alone, so the result lasts through
        /// LoadUISettings.
        /// </summary>
        public void InitMapping(DBInd p) {
            switch (p) {
                case DBInd._ZOS: {
                        crZOS.Visible = true;
                        crLUW.Visible = false;
                        break;
                    }

                case DBInd._UDB: {
                        crZOS.Visible = false;
                        crLUW.Visible = true;
                        break;
                    }

                default: {
                        crZOS.Visible = true;
                        crLUW.Visible = true;
                        break;
                    }
            }
        }

        /// <summary>
        /// Copies Settings into the row values. Mode-specific rows come first, then the shared
        /// rows, then the three tri-state combos, and finally visibility is refreshed.
        /// </summary>
        public void LoadUISettings() {
            try {
                // Only these two mode groups load extra rows; other modes go straight to the
                // shared rows.
                switch (UsedBy.ManageMode) {
                    case ManageModeInd.SchemaCompare: {
                            erAutoConnect.Properties.Value = Settings.AutoConnectOnStartup;
                            // Index 0 is the check cell and index 1 the spin cell, matching the
                            // order added in InitializeComponent.
                            merRecently.PropertiesCollection[0].Value = Settings.ShowRecentlyUsed;
                            merRecently.PropertiesCollection[1].Value = Settings.RecentlyFileListCount;
                            erWarnings.Properties.Value = Settings.ShowMessages;

                            // In the Add_In application the look-and-feel row is neither loaded
                            // nor applied.
                            if (UsedBy.ApplicationType != ApplicationInd.Add_In){
                               //Settings.LookAndFeel is NOT Supported in Add_In.
                                erLookAndFeel.Properties.Value = Settings.LookAndFeel;
                                // Applying the style here makes the UI match the saved value, and
                                // that value is what Cancel restores later.
                                ApplyStyle(Settings.LookAndFeel);
                            }
                            break;
                        }

                    // SyncScr and Sync share the same extra row.
                    case ManageModeInd.SyncScr:
                    case ManageModeInd.Sync: {
                            erAutoResolveConflicts.Properties.Value = Settings.CommonPL.AutoResolveConflicts;
                            break;
                        }
                }
            
            
                // The remaining rows are loaded in every mode, including rows hidden in that mode,
                // so SaveUISettings still finds non-null values to cast.
                erDropExisting.Properties.Value = Settings.CommonPL.DropExisting;
                erDontLog.Properties.Value = Settings.CommonPL.DontLogTableOnRecreation;
                erSchemaCompare.Properties.Value = Settings.CommonPL.CompareCurrentPath;

                erIgnoreColumnOrder.Properties.Value = Settings.CommonPL.IgnoreColumnOrder;
                erIgnoreConstraintNames.Properties.Value = Settings.CommonPL.IgnoreConstraintNames;
                erIgnoreDataCapture.Properties.Value = Settings.CommonPL.IgnoreDataCapture;
                erIgnoreDataOptimization.Properties.Value = Settings.CommonPL.IgnoreDataOptimization;
                erIgnoreForeignKeys.Properties.Value = Settings.CommonPL.IgnoreForeignKeys;
                erIgnorePermissions.Properties.Value = Settings.CommonPL.IgnorePermissions;
                erIgnoreRemarks.Properties.Value = Settings.CommonPL.IgnoreRemarks;
                erIgnoreTableDrop.Properties.Value = Settings.CommonPL.IgnoreTableDropRule;
                erIgnoreWarningMessages.Properties.Value = Settings.CommonPL.IgnoreWarningMessages;
                erIgnoreWhiteSpaces.Properties.Value = Settings.CommonPL.IgnoreWhiteSpaces;

                erUseDataPreservation.Properties.Value = Settings.CommonPL.UseDataPreservation;
                erIncludeRestrictOnDropColumn.Properties.Value = Settings.CommonPL.IncludeRestrictOnDropColumn;
                erIgnoreStringUnits.Properties.Value = Settings.CommonPL.IgnoreStringUnits;
                erIgnoreCompress.Properties.Value = Settings.CommonPL.IgnoreCompress;
                // The erIncludeNoRowMovement row is bound to IgnoreRowMovements.
                erIncludeNoRowMovement.Properties.Value = Settings.CommonPL.IgnoreRowMovements;

                erAlwaysGenerateDmlComands.Properties.Value = Settings.CommonPL.AlwaysGenerateDmlComands;
                erStatementDelimiter.Properties.Value = Settings.CommonPL.StatementDelimiter;
                // The item is chosen as follows: IncludeRoutineExternalName false gives item 0;
                // Include true with Ignore true gives item 1; Include true with Ignore false gives
                // item 2. For example, Include=true and Ignore=false select item 2.
                erIgnoreRoutineExternalName.Properties.Value = repositoryItemComboBox1.Items[Settings.CommonPL.IncludeRoutineExternalName == false ? 0 : Settings.CommonPL.IgnoreRoutineExternalName == true ? 1 : 2];
                erIncludeSpecialRegisters.Properties.Value = Settings.CommonPL.IncludeSpecialRegisters;
                erIncludeNotExistingTableSpacesInSync.Properties.Value = Settings.CommonPL.IncludeNotExistingTableSpacesInSync;

            
                erIgnoreRangePartition.Properties.Value = Settings.CommonPL.IgnoreRangePartition;

                erIgnoreLockSize.Properties.Value = Settings.LUW.IgnoreLockSize;
                erIgnoreLogging.Properties.Value = Settings.LUW.IgnoreLogging;
                erCompareNumContainers.Properties.Value = Settings.LUW.CompareNumContainers;
                erIgnoreCollectIndexStats.Properties.Value = Settings.LUW.IgnoreCollectIndexStats;
                erIgnoreTableOrganization.Properties.Value = Settings.LUW.IgnoreTableOrganization;

                erIgnoreLabels.Properties.Value = Settings.ZOS.IgnoreLabels;
                erIgnoreTableAuditing.Properties.Value = Settings.ZOS.IgnoreTableAuditing;
                // This row sits under crCommon and reads CommonPL, although the rows around it
                // read ZOS.
                erIgnoreTableEncoding.Properties.Value = Settings.CommonPL.IgnoreTableEncoding;

                erIgnoreTableProcedures.Properties.Value = Settings.ZOS.IgnoreTableProcedures;
                erBind.Properties.Value = Settings.ZOS.Bind;
                erCompiler.Properties.Value = Settings.ZOS.Compiler;
                erPrecompiler.Properties.Value = Settings.ZOS.Precompiler;
                erPrelink.Properties.Value = Settings.ZOS.Prelink;
                erIgnorePRIQTYSECQTY.Properties.Value = Settings.ZOS.IgnorePriqtySecqty;
                erLink.Properties.Value = Settings.ZOS.Link;
                erGenerateDEFER.Properties.Value = Settings.ZOS.GenerateDEFERForIndexes;

                // Ignore true with Include false gives item 0, and both true gives item 1. Ignore
                // false gives item 2 whatever Include is. For example, Ignore=false and
                // Include=false shows item 2, which SaveUISettings writes back as Include=true.
                if (Settings.ZOS.IgnoreTableObjId) {
                    if (Settings.ZOS.IncludeTableObjId) {
                        erTableObjID.Properties.Value = repositoryItemComboBox1.Items[1];
                    }
                    else {
                        erTableObjID.Properties.Value = repositoryItemComboBox1.Items[0];
                    }
                }
                else {
                    erTableObjID.Properties.Value = repositoryItemComboBox1.Items[2];
                }

                // The same three-way mapping as for erTableObjID, applied to the tablespace flags.
                if (Settings.CommonPL.IgnoreTablespace) {
                    if (Settings.CommonPL.IncludeTablespace) {
                        erTablespaces.Properties.Value = repositoryItemComboBox1.Items[1];
                    }
                    else {
                        erTablespaces.Properties.Value = repositoryItemComboBox1.Items[0];
                    }
                }
                else {
                    erTablespaces.Properties.Value = repositoryItemComboBox1.Items[2];
                }

                erReportAddCompareDetails.Properties.Value = Settings.AddCompareDetailsToReport;
                erReportIgnoreEqualObjects.Properties.Value = Settings.IgnoreEqualObjects;
                // The enum value is used as an index into a two-item list, so only 0 or 1 load;
                // any other value throws and is handled by the catch below.
                erConflictResolution.Properties.Value = ricbConflictResolutionRules.Items[Convert.ToInt32(Settings.ConflictResolution)];
                
                // Loaded whether or not the row is visible; SaveUISettings writes it back only
                // while it is visible.
                erTestsPath.Properties.Value = Settings.Db2TestPath;

                // Runs after the values are loaded, because the visibility of
                // erReportIgnoreEqualObjects depends on the value just loaded into
                // erReportAddCompareDetails.
                UpdateControlsVisibility();
            }
            catch (Exception ex) {
                // An exception stops loading at the failing row, and rows after it keep their
                // earlier values. The error is reported as Controlled through
                // LinkParameters.Options.
                LinkParameters.Options.DoRaiseException(this, ex, ExceptionTypes.Controlled);
            }
        }

        #endregion

        #region Save Controls

        /// <summary>
        /// Copies the row values back into Settings. It relies on LoadUISettings having given each
        /// cast row a value of the expected type.
        /// </summary>
        public void SaveUISettings() {
            try
            {
                switch (UsedBy.ManageMode) {
                    case ManageModeInd.SchemaCompare: {
                            // These direct casts throw if a row value is null or of another type;
                            // the catch below reports the error.
                            Settings.AutoConnectOnStartup = (bool)erAutoConnect.Properties.Value;
                            Settings.ShowRecentlyUsed = (bool)merRecently.PropertiesCollection[0].Value;
                            // An unboxing cast: it succeeds only when the cell holds a boxed int.
                            Settings.RecentlyFileListCount = (int)merRecently.PropertiesCollection[1].Value;
                            Settings.ShowMessages = (bool)erWarnings.Properties.Value;

                            // The same Add_In guard as in loading; there the stored look-and-feel
                            // is left unchanged.
                            if (UsedBy.ApplicationType != ApplicationInd.Add_In){
                               //Settings.LookAndFeel is NOT Supported in Add_In.
                                Settings.LookAndFeel = (string)erLookAndFeel.Properties.Value;
                            }
                            break;
                        }

                    case ManageModeInd.SyncScr:
                    case ManageModeInd.Sync: {
                            Settings.CommonPL.AutoResolveConflicts = (bool)erAutoResolveConflicts.Properties.Value;
                            // DropExisting is assigned again later in every mode, so the final
                            // value is the row value regardless of mode.
                            Settings.CommonPL.DropExisting = (bool)erDropExisting.Properties.Value;
                            break;
                        }
                }

                // Everything from here on is saved in every mode, including rows hidden in the
                // current mode.
                Settings.CommonPL.CompareCurrentPath = (bool)erSchemaCompare.Properties.Value;
                Settings.CommonPL.DontLogTableOnRecreation = (bool)erDontLog.Properties.Value;
                Settings.CommonPL.IgnoreColumnOrder = (bool)erIgnoreColumnOrder.Properties.Value;
                Settings.CommonPL.IgnoreConstraintNames = (bool)erIgnoreConstraintNames.Properties.Value;
                Settings.CommonPL.IgnoreDataCapture = (bool)erIgnoreDataCapture.Properties.Value;
                Settings.CommonPL.IgnoreDataOptimization = (bool)erIgnoreDataOptimization.Properties.Value;
                Settings.CommonPL.IgnoreForeignKeys = (bool)erIgnoreForeignKeys.Properties.Value;
                Settings.CommonPL.IgnorePermissions = (bool)erIgnorePermissions.Properties.Value;
                Settings.CommonPL.IgnoreRemarks = (bool)erIgnoreRemarks.Properties.Value;
                Settings.CommonPL.IgnoreTableDropRule = (bool)erIgnoreTableDrop.Properties.Value;
                Settings.CommonPL.IgnoreWarningMessages = (bool)erIgnoreWarningMessages.Properties.Value;
                Settings.CommonPL.IgnoreWhiteSpaces = (bool)erIgnoreWhiteSpaces.Properties.Value;

                Settings.CommonPL.UseDataPreservation = (bool)erUseDataPreservation.Properties.Value;
                Settings.CommonPL.IncludeRestrictOnDropColumn = (bool)erIncludeRestrictOnDropColumn.Properties.Value;
                Settings.CommonPL.IgnoreStringUnits = (bool)erIgnoreStringUnits.Properties.Value;
                Settings.CommonPL.IgnoreCompress = (bool)erIgnoreCompress.Properties.Value;

                Settings.CommonPL.AlwaysGenerateDmlComands = (bool)erAlwaysGenerateDmlComands.Properties.Value;
                Settings.CommonPL.StatementDelimiter = (string)erStatementDelimiter.Properties.Value;
                // These two lines compare object references, so they match only when the row holds
                // the same item object from the combo list, as set in LoadUISettings or picked by
                // the user. Item 0 gives Ignore true and Include false, item 1 gives both true,
                // and item 2 gives Ignore false and Include true.
                Settings.CommonPL.IgnoreRoutineExternalName = erIgnoreRoutineExternalName.Properties.Value != repositoryItemComboBox1.Items[2];
                Settings.CommonPL.IncludeRoutineExternalName = erIgnoreRoutineExternalName.Properties.Value != repositoryItemComboBox1.Items[0];
                Settings.CommonPL.IncludeSpecialRegisters = (bool)erIncludeSpecialRegisters.Properties.Value;
                Settings.CommonPL.IgnoreRowMovements = (bool)erIncludeNoRowMovement.Properties.Value;
                Settings.CommonPL.IncludeNotExistingTableSpacesInSync = (bool)erIncludeNotExistingTableSpacesInSync.Properties.Value;

                Settings.CommonPL.DropExisting = (bool)erDropExisting.Properties.Value;

                Settings.CommonPL.IgnoreRangePartition = (bool)erIgnoreRangePartition.Properties.Value;

                Settings.LUW.IgnoreLockSize = (bool)erIgnoreLockSize.Properties.Value;
                Settings.LUW.IgnoreLogging = (bool)erIgnoreLogging.Properties.Value;
                Settings.LUW.CompareNumContainers = (bool)erCompareNumContainers.Properties.Value;
                Settings.LUW.IgnoreCollectIndexStats = (bool)erIgnoreCollectIndexStats.Properties.Value;
                Settings.LUW.IgnoreTableOrganization = (bool)erIgnoreTableOrganization.Properties.Value;


                Settings.ZOS.IgnoreLabels = (bool)erIgnoreLabels.Properties.Value;
                Settings.ZOS.IgnoreTableAuditing = (bool)erIgnoreTableAuditing.Properties.Value;
                Settings.CommonPL.IgnoreTableEncoding = (bool)erIgnoreTableEncoding.Properties.Value;

                Settings.ZOS.IgnoreTableProcedures = (bool)erIgnoreTableProcedures.Properties.Value;
                // These rows have no explicit editor. ToString on a null value throws, and the
                // catch below handles it.
                Settings.ZOS.Bind = erBind.Properties.Value.ToString();
                Settings.ZOS.Compiler = erCompiler.Properties.Value.ToString();
                Settings.ZOS.Precompiler = erPrecompiler.Properties.Value.ToString();
                Settings.ZOS.Prelink = erPrelink.Properties.Value.ToString();
                Settings.ZOS.IgnorePriqtySecqty = (bool)erIgnorePRIQTYSECQTY.Properties.Value;
                Settings.ZOS.Link = erLink.Properties.Value.ToString();
                Settings.ZOS.GenerateDEFERForIndexes = (bool)erGenerateDEFER.Properties.Value;

                // Here the string casts compare by value. A value that matches none of the three
                // items leaves both flags unchanged.
                if ((string)erTableObjID.Properties.Value == (string)repositoryItemComboBox1.Items[0]) {
                    Settings.ZOS.IgnoreTableObjId = true;
                    Settings.ZOS.IncludeTableObjId = false;
                }
                else if ((string)erTableObjID.Properties.Value == (string)repositoryItemComboBox1.Items[1])
                {
                    Settings.ZOS.IgnoreTableObjId = true;
                    Settings.ZOS.IncludeTableObjId = true;
                }
                else if ((string)erTableObjID.Properties.Value == (string)repositoryItemComboBox1.Items[2])
                {
                    Settings.ZOS.IgnoreTableObjId = false;
                    Settings.ZOS.IncludeTableObjId = true;
                }

                // The same three-way mapping back to the tablespace flag pair.
                if ((string)erTablespaces.Properties.Value == (string)repositoryItemComboBox1.Items[0]) {
                    Settings.CommonPL.IgnoreTablespace = true;
                    Settings.CommonPL.IncludeTablespace = false;
                }
                else if ((string)erTablespaces.Properties.Value == (string)repositoryItemComboBox1.Items[1]) {
                    Settings.CommonPL.IgnoreTablespace = true;
                    Settings.CommonPL.IncludeTablespace = true;
                }
                else if ((string)erTablespaces.Properties.Value == (string)repositoryItemComboBox1.Items[2]) {
                    Settings.CommonPL.IgnoreTablespace = false;
                    Settings.CommonPL.IncludeTablespace = true;
                }

                // Null checks here keep the previous setting when a row has no value.
                if (erReportAddCompareDetails.Properties.Value != null) {
                    Settings.AddCompareDetailsToReport = (bool)erReportAddCompareDetails.Properties.Value;
                }
                if (erReportIgnoreEqualObjects.Properties.Value != null) {
                    Settings.IgnoreEqualObjects = (bool)erReportIgnoreEqualObjects.Properties.Value;
                }
                if (erConflictResolution.Properties.Value != null) {
                    // The position of the chosen item becomes the enum value; a value not found in
                    // the list gives -1, which is cast as well.
                    Settings.ConflictResolution = (MigrationExecutionOptions.ConflictResolutionInd)ricbConflictResolutionRules.Items.IndexOf(erConflictResolution.Properties.Value);
                }
                // Settings.AutoResolveConflicts is set here in every mode, apart from the CommonPL
                // flag written in the Sync branch.
                if (erAutoResolveConflicts.Properties.Value != null) {
                    Settings.AutoResolveConflicts = (bool)erAutoResolveConflicts.Properties.Value;
                }

                // Visibility depends on the /DB2TEST=ON argument, so without it Db2TestPath keeps
                // its previous value.
                if (erTestsPath.Visible) {
                    Settings.Db2TestPath = erTestsPath.Properties.Value as string;
                }
            }
            catch (Exception ex) {
                // Settings assigned before the failing line stay changed, so a failure can leave a
                // partial save.
                LinkParameters.Options.DoRaiseException(this, ex, ExceptionTypes.Controlled);
            }
        }
        #endregion

        #region TRIB Engine

        /// <summary>
        /// Hides only the drop-existing row, leaving the other comparison rows as they are.
        /// </summary>
        public void HideOptionsForObjectCompare() {
            erDropExisting.Visible = false;
        }

        /// <summary>
        /// true shows and false hides this fixed set of comparison rows. Rows such as
        /// erStatementDelimiter, erTablespaces and erDontLog are not touched.
        /// </summary>
        public void HideTheOptions(bool DoIt) {
            erUseDataPreservation.Visible = DoIt;
            erIncludeRestrictOnDropColumn.Visible = DoIt;
            erIgnoreStringUnits.Visible = DoIt;
            erIgnoreCompress.Visible = DoIt;
            erDropExisting.Visible = DoIt;

            erIgnoreColumnOrder.Visible = DoIt;
            erIgnoreConstraintNames.Visible = DoIt;
            erIgnoreDataCapture.Visible = DoIt;
            erIgnoreDataOptimization.Visible = DoIt;
            erIgnoreForeignKeys.Visible = DoIt;
            erIgnoreLabels.Visible = DoIt;
            erIgnoreLockSize.Visible = DoIt;
            erIgnoreLogging.Visible = DoIt;
            erIgnorePermissions.Visible = DoIt;
            erIgnorePRIQTYSECQTY.Visible = DoIt;
            erIgnoreRemarks.Visible = DoIt;
            erIgnoreRoutineExternalName.Visible = DoIt;
            erIgnoreTableAuditing.Visible = DoIt;
            erIgnoreTableDrop.Visible = DoIt;
            erIgnoreTableEncoding.Visible = DoIt;
            erIgnoreTableProcedures.Visible = DoIt;
            erIgnoreWarningMessages.Visible = DoIt;
            erIgnoreWhiteSpaces.Visible = DoIt;
            erIncludeNoRowMovement.Visible = DoIt;
            erAutoResolveConflicts.Visible = DoIt;
            erCompareNumContainers.Visible = DoIt;
            erIgnoreCollectIndexStats.Visible = DoIt;
            erSchemaCompare.Visible = DoIt;
            erIgnoreRangePartition.Visible = DoIt;
            erIgnoreTableOrganization.Visible = DoIt;
        }

        #endregion

        /// <summary>
        /// Applies the defaults to Settings, shows them in the grid, and then calls Settings.Load.
        /// The order means the grid shows the defaults.
        /// </summary>
        public void LoadDefaults() {
            // Defaults are taken with LinkParameters.Options.PLSettings as input, so
            // LinkParameters must be set.
            Settings.ApplyDefaults(LinkParameters.Options.PLSettings);

            // Fills the grid from the defaulted Settings before the reload below.
            LoadUISettings();

            // Anything this call changes in Settings is not shown in the grid until LoadUISettings
            // runs again, and SaveUISettings would copy the grid's defaults over it.
            Settings.Load(LinkParameters.Options.PLSettings);
        }

        /// <summary>
        /// Undoes a look-and-feel preview from repItemImageCbx by re-applying the stored style;
        /// Add_In is skipped as in load and save.
        /// </summary>
        public void Cancel() {
            //restore the last saved style on cancel
            if (UsedBy.ApplicationType != ApplicationInd.Add_In){
                ApplyStyle(Settings.LookAndFeel);
            }
        }

        /// <summary>
        /// Offers the editor's current text as the initial file name and replaces the text only
        /// when the dialog returns OK. With DefaultExt set, a name typed without an extension gets
        /// ".pdf".
        /// </summary>
        private void ribeReportFilePath_ButtonClick(object sender, ButtonPressedEventArgs e) {
            var saveFileDialog = new SaveFileDialog {
                DefaultExt = "pdf",
                Filter = Resources.Schema_UI_MigrationWizard_PageOptions_RepFileFilter,
                FileName = ((ButtonEdit)sender).Text
            };

            // Cancelling the dialog leaves the editor text unchanged.
            if (saveFileDialog.ShowDialog() == DialogResult.OK) {
                ((ButtonEdit)sender).Text = saveFileDialog.FileName;
            }
        }

        /// <summary>
        /// Same flow as the report path, with "sql" as the default extension and the SQL file
        /// filter.
        /// </summary>
        private void ribeScriptFilePath_ButtonClick(object sender, ButtonPressedEventArgs e) {
            var saveFileDialog = new SaveFileDialog {
                DefaultExt = "sql",
                Filter = Resources.Schema_UI_MigrationWizard_PageOptions_SqlFileFilter,
                FileName = ((ButtonEdit)sender).Text
            };

            if (saveFileDialog.ShowDialog() == DialogResult.OK) {
                ((ButtonEdit)sender).Text = saveFileDialog.FileName;
            }
        }

        /// <summary>
        /// The execution category is shown only in Sync mode. The crLUW visibility set by
        /// InitMapping is left as it is.
        /// </summary>
        private void UpdateControlsVisibility() {
            // Only Sync shows the execution category; SchemaCompare and SyncScr hide it.
            crExecution.Visible = UsedBy.ManageMode == ManageModeInd.Sync;
            // The null check comes before the cast, so a row without a value hides its child
            // instead of throwing.
            erReportIgnoreEqualObjects.Visible = erReportAddCompareDetails.Properties.Value != null && (bool)erReportAddCompareDetails.Properties.Value;
            // Each argument, including the program path at index 0, is compared whole and
            // case-insensitively. "/db2test=on" matches, but "/DB2TEST=ON " with a trailing space
            // does not.
            erTestsPath.Visible = Environment.GetCommandLineArgs().Any(s => string.Equals(s, "/DB2TEST=ON", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Runs while the editor is still open, so the row value is set by hand instead of waiting
        /// for the grid to post it.
        /// </summary>
        private void riceReportAddDetails_CheckedChanged(object sender, EventArgs e) {
            // Copying Checked into the row first means UpdateControlsVisibility sees the new
            // state.
            erReportAddCompareDetails.Properties.Value = ((CheckEdit)sender).Checked;
            // Closing the editor commits the edit so the grid does not keep the old value in an
            // active editor.
            vGridOptions.CloseEditor();
            // This shows or hides erReportIgnoreEqualObjects right after the check box changes.
            UpdateControlsVisibility();
        }

        #region Windows Forms Designer Related Code

        /// <summary>
        /// Disposes the components container, which owns the image list, before the base control
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the row tree: crUI and crCompare (crCommon, crLUW, crZOS with nested bind
        /// options), then crExecution. It sets each row's Name and editor and fills
        /// repositoryItemComboBox1 with its three items in index order. Every row Name set here
        /// must match the nameof cases in vGridOptions_FocusedRowChanged, and the initial top-level
        /// rows are replaced once UsedBy is set.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();  
            var wPropertyControl = new System.ComponentModel.ComponentResourceManager(typeof(PropertyControl));
            multiEditorRowProperties1 = new MultiEditorRowProperties();
            repItemCERecent = new RepositoryItemCheckEdit();
            multiEditorRowProperties2 = new MultiEditorRowProperties();
            repositoryItemSpinEdit1 = new RepositoryItemSpinEdit();
            multiEditorRowProperties3 = new MultiEditorRowProperties();
            repositoryItemCheckEdit1 = new RepositoryItemCheckEdit();
            vGridOptions = new VGridControl();
            ilProperties2 = new ImageList(components);
            repositoryItemTextEdit1 = new RepositoryItemTextEdit();
            repositoryItemRadioGroup1 = new RepositoryItemRadioGroup();
            repositoryItemComboBox1 = new RepositoryItemComboBox();
            repItemImageCbx = new RepositoryItemImageComboBox();
            repItemcbxSkin = new RepositoryItemComboBox();
            ribeReportFilePath = new RepositoryItemButtonEdit();
            ribeScriptFilePath = new RepositoryItemButtonEdit();
            ricbScriptFileEncoding = new RepositoryItemComboBox();
            ricbConflictResolutionRules = new RepositoryItemComboBox();
            riceReportAddDetails = new RepositoryItemCheckEdit();
            repositoryItemCheckEdit2 = new RepositoryItemCheckEdit();
            crUI = new CategoryRow();
            erAutoConnect = new EditorRow();
            merRecently = new MultiEditorRow();
            erWarnings = new EditorRow();
            erLookAndFeel = new EditorRow();
            erSkin = new EditorRow();
            crCompare = new CategoryRow();
            crCommon = new CategoryRow();
            erStatementDelimiter = new EditorRow();
            erAutoResolveConflicts = new EditorRow();
            erDontLog = new EditorRow();
            erTablespaces = new EditorRow();
            erUseDataPreservation = new EditorRow();
            erIncludeRestrictOnDropColumn = new EditorRow();
            erIgnoreCompress = new EditorRow();
            erAlwaysGenerateDmlComands = new EditorRow();
            erIgnoreForeignKeys = new EditorRow();
            erIgnoreConstraintNames = new EditorRow();
            erIgnoreColumnOrder = new EditorRow();
            erIgnoreDataCapture = new EditorRow();
            erIgnoreDataOptimization = new EditorRow();
            erIgnorePermissions = new EditorRow();
            erIgnoreRemarks = new EditorRow();
            erIgnoreTableDrop = new EditorRow();
            erIgnoreWarningMessages = new EditorRow();
            erIgnoreWhiteSpaces = new EditorRow();
            erIgnoreRoutineExternalName = new EditorRow();
            erIncludeSpecialRegisters = new EditorRow();
            erIncludeNotExistingTableSpacesInSync = new EditorRow();
            erDropExisting = new EditorRow();
            erSchemaCompare = new EditorRow();
            erIncludeNoRowMovement = new EditorRow();
            erIgnoreTableEncoding = new EditorRow();
            erIgnoreRangePartition = new EditorRow();
            erIgnoreStringUnits = new EditorRow();
            crLUW = new CategoryRow();
            erIgnoreLockSize = new EditorRow();
            erIgnoreLogging = new EditorRow();
            erCompareNumContainers = new EditorRow();
            erIgnoreCollectIndexStats = new EditorRow();
            erIgnoreTableOrganization = new EditorRow();
            crZOS = new CategoryRow();
            erIgnoreLabels = new EditorRow();
            erIgnoreTableAuditing = new EditorRow();
            erGenerateDEFER = new EditorRow();
            erTableObjID = new EditorRow();
            erIgnoreTableProcedures = new EditorRow();
            erIgnorePRIQTYSECQTY = new EditorRow();
            crSQLProcedureDefaultBindOptions = new CategoryRow();
            erBind = new EditorRow();
            erCompiler = new EditorRow();
            erPrecompiler = new EditorRow();
            erPrelink = new EditorRow();
            erLink = new EditorRow();
            crExecution = new CategoryRow();
            erConflictResolution = new EditorRow();
            erReportAddCompareDetails = new EditorRow();
            erReportIgnoreEqualObjects = new EditorRow();
            erTestsPath = new EditorRow();
            SplitComments = new SplitterControl();
            pnlComments = new Panel();
            meComments = new MemoEdit();
            ((ISupportInitialize)(repItemCERecent)).BeginInit();
            ((ISupportInitialize)(repositoryItemSpinEdit1)).BeginInit();
            ((ISupportInitialize)(repositoryItemCheckEdit1)).BeginInit();
            ((ISupportInitialize)(vGridOptions)).BeginInit();
            ((ISupportInitialize)(repositoryItemTextEdit1)).BeginInit();
            ((ISupportInitialize)(repositoryItemRadioGroup1)).BeginInit();
            ((ISupportInitialize)(repositoryItemComboBox1)).BeginInit();
            ((ISupportInitialize)(repItemImageCbx)).BeginInit();
            ((ISupportInitialize)(repItemcbxSkin)).BeginInit();
            ((ISupportInitialize)(ribeReportFilePath)).BeginInit();
            ((ISupportInitialize)(ribeScriptFilePath)).BeginInit();
            ((ISupportInitialize)(ricbScriptFileEncoding)).BeginInit();
            ((ISupportInitialize)(ricbConflictResolutionRules)).BeginInit();
            ((ISupportInitialize)(riceReportAddDetails)).BeginInit();
            ((ISupportInitialize)(repositoryItemCheckEdit2)).BeginInit();
            pnlComments.SuspendLayout();
            ((ISupportInitialize)(meComments.Properties)).BeginInit();
            SuspendLayout();
            // 
            // multiEditorRowProperties1
            // 
            wPropertyControl.ApplyResources(multiEditorRowProperties1, "multiEditorRowProperties1");
            multiEditorRowProperties1.RowEdit = repItemCERecent;
            // 
            // repItemCERecent
            // 
            wPropertyControl.ApplyResources(repItemCERecent, "repItemCERecent");
            repItemCERecent.Name = "repItemCERecent";
            // 
            // multiEditorRowProperties2
            // 
            multiEditorRowProperties2.RowEdit = repositoryItemSpinEdit1;
            wPropertyControl.ApplyResources(multiEditorRowProperties2, "multiEditorRowProperties2");
            // 
            // repositoryItemSpinEdit1
            // 
            repositoryItemSpinEdit1.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            repositoryItemSpinEdit1.Name = "repositoryItemSpinEdit1";
            // 
            // multiEditorRowProperties3
            // 
            wPropertyControl.ApplyResources(multiEditorRowProperties3, "multiEditorRowProperties3");
            // 
            // repositoryItemCheckEdit1
            // 
            wPropertyControl.ApplyResources(repositoryItemCheckEdit1, "repositoryItemCheckEdit1");
            repositoryItemCheckEdit1.Name = "repositoryItemCheckEdit1";
            // 
            // vGridOptions
            // 
            vGridOptions.Cursor = Cursors.Default;
            wPropertyControl.ApplyResources(vGridOptions, "vGridOptions");
            vGridOptions.ImageList = ilProperties2;
            vGridOptions.Name = "vGridOptions";
            vGridOptions.OptionsBehavior.ResizeRowHeaders = false;
            vGridOptions.OptionsBehavior.UseEnterAsTab = true;
            vGridOptions.OptionsBehavior.UseTabKey = false;
            vGridOptions.RepositoryItems.AddRange(new RepositoryItem[] { repositoryItemSpinEdit1, repositoryItemCheckEdit1, repositoryItemTextEdit1, repositoryItemRadioGroup1, repositoryItemComboBox1, repItemCERecent, repItemImageCbx, repItemcbxSkin, ribeReportFilePath, ribeScriptFilePath, ricbScriptFileEncoding, ricbConflictResolutionRules, riceReportAddDetails, repositoryItemCheckEdit2 });
            vGridOptions.Rows.AddRange(new BaseRow[] { crUI, crCompare, crExecution });
            // 
            // ilProperties2
            // 
            ilProperties2.ImageStream = ((ImageListStreamer)(wPropertyControl.GetObject("ilProperties2.ImageStream")));
            ilProperties2.TransparentColor = Color.Teal;
            ilProperties2.Images.SetKeyName(0, "2.bmp");
            ilProperties2.Images.SetKeyName(1, "3.bmp");
            ilProperties2.Images.SetKeyName(2, "4.bmp");
            ilProperties2.Images.SetKeyName(3, "5.bmp");
            ilProperties2.Images.SetKeyName(4, "compare_settings.bmp");
            ilProperties2.Images.SetKeyName(5, "");
            ilProperties2.Images.SetKeyName(6, "");
            ilProperties2.Images.SetKeyName(7, "");
            ilProperties2.Images.SetKeyName(8, "");
            ilProperties2.Images.SetKeyName(9, "function.ico");
            ilProperties2.Images.SetKeyName(10, "options.gif");
            // 
            // repositoryItemTextEdit1
            // 
            wPropertyControl.ApplyResources(repositoryItemTextEdit1, "repositoryItemTextEdit1");
            repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // repositoryItemRadioGroup1
            // 
            repositoryItemRadioGroup1.Items.AddRange(new RadioGroupItem[] { new RadioGroupItem(wPropertyControl.GetObject("repositoryItemRadioGroup1.Items"), Resources.Schema_UI_Options_erIgnoreCS), new RadioGroupItem(wPropertyControl.GetObject("repositoryItemRadioGroup1.Items1"), Resources.Schema_UI_Options_erIgnoreC), new RadioGroupItem(wPropertyControl.GetObject("repositoryItemRadioGroup1.Items2"), Resources.Schema_UI_Options_erCS) });
            repositoryItemRadioGroup1.Name = "repositoryItemRadioGroup1";
            // 
            // repositoryItemComboBox1
            // 
            wPropertyControl.ApplyResources(repositoryItemComboBox1, "repositoryItemComboBox1");
            repositoryItemComboBox1.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)wPropertyControl.GetObject("repositoryItemComboBox1.Buttons")) });
            repositoryItemComboBox1.Items.AddRange(new object[] { Resources.Schema_UI_Options_erIgnoreCS, Resources.Schema_UI_Options_erIgnoreC, Resources.Schema_UI_Options_erCS });
            repositoryItemComboBox1.Name = "repositoryItemComboBox1";
            repositoryItemComboBox1.TextEditStyle = TextEditStyles.DisableTextEditor;
            // 
            // repItemImageCbx
            // 
            repItemImageCbx.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)wPropertyControl.GetObject("repItemImageCbx.Buttons")) });
            repItemImageCbx.Items.AddRange(new ImageComboBoxItem[] { new ImageComboBoxItem(wPropertyControl.GetString("repItemImageCbx.Items"), wPropertyControl.GetString("repItemImageCbx.Items1"), (int)wPropertyControl.GetObject("repItemImageCbx.Items2")), new ImageComboBoxItem(wPropertyControl.GetString("repItemImageCbx.Items3"), wPropertyControl.GetString("repItemImageCbx.Items4"), (int)wPropertyControl.GetObject("repItemImageCbx.Items5")), new ImageComboBoxItem(wPropertyControl.GetString("repItemImageCbx.Items6"), wPropertyControl.GetString("repItemImageCbx.Items7"), (int)wPropertyControl.GetObject("repItemImageCbx.Items8")), new ImageComboBoxItem(wPropertyControl.GetString("repItemImageCbx.Items9"), wPropertyControl.GetString("repItemImageCbx.Items10"), (int)wPropertyControl.GetObject("repItemImageCbx.Items11")), new ImageComboBoxItem(wPropertyControl.GetString("repItemImageCbx.Items12"), wPropertyControl.GetString("repItemImageCbx.Items13"), (int)wPropertyControl.GetObject("repItemImageCbx.Items14")) });
            repItemImageCbx.Name = "repItemImageCbx";
            repItemImageCbx.SmallImages = ilProperties2;
            // 
            // repItemcbxSkin
            // 
            wPropertyControl.ApplyResources(repItemcbxSkin, "repItemcbxSkin");
            repItemcbxSkin.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)wPropertyControl.GetObject("repItemcbxSkin.Buttons")) });
            repItemcbxSkin.Name = "repItemcbxSkin";
            repItemcbxSkin.TextEditStyle = TextEditStyles.DisableTextEditor;
            // 
            // ribeReportFilePath
            // 
            wPropertyControl.ApplyResources(ribeReportFilePath, "ribeReportFilePath");
            ribeReportFilePath.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            ribeReportFilePath.Name = "ribeReportFilePath";
            ribeReportFilePath.TextEditStyle = TextEditStyles.DisableTextEditor;
            ribeReportFilePath.ButtonClick += ribeReportFilePath_ButtonClick;
            // 
            // ribeScriptFilePath
            // 
            wPropertyControl.ApplyResources(ribeScriptFilePath, "ribeScriptFilePath");
            ribeScriptFilePath.Buttons.AddRange(new EditorButton[] { new EditorButton() });
            ribeScriptFilePath.Name = "ribeScriptFilePath";
            ribeScriptFilePath.TextEditStyle = TextEditStyles.DisableTextEditor;
            ribeScriptFilePath.ButtonClick += ribeScriptFilePath_ButtonClick;
            // 
            // ricbScriptFileEncoding
            // 
            wPropertyControl.ApplyResources(ricbScriptFileEncoding, "ricbScriptFileEncoding");
            ricbScriptFileEncoding.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)wPropertyControl.GetObject("ricbScriptFileEncoding.Buttons")) });
            ricbScriptFileEncoding.Name = "ricbScriptFileEncoding";
            ricbScriptFileEncoding.TextEditStyle = TextEditStyles.DisableTextEditor;
            // 
            // ricbConflictResolutionRules
            // 
            wPropertyControl.ApplyResources(ricbConflictResolutionRules, "ricbConflictResolutionRules");
            ricbConflictResolutionRules.Buttons.AddRange(new EditorButton[] { new EditorButton((ButtonPredefines)wPropertyControl.GetObject("ricbConflictResolutionRules.Buttons")) });
            ricbConflictResolutionRules.Items.AddRange(new object[] { wPropertyControl.GetString("ricbConflictResolutionRules.Items"), wPropertyControl.GetString("ricbConflictResolutionRules.Items1") });
            ricbConflictResolutionRules.Name = "ricbConflictResolutionRules";
            ricbConflictResolutionRules.TextEditStyle = TextEditStyles.DisableTextEditor;
            // 
            // riceReportAddDetails
            // 
            wPropertyControl.ApplyResources(riceReportAddDetails, "riceReportAddDetails");
            riceReportAddDetails.Name = "riceReportAddDetails";
            riceReportAddDetails.CheckedChanged += riceReportAddDetails_CheckedChanged;
            // 
            // repositoryItemCheckEdit2
            // 
            wPropertyControl.ApplyResources(repositoryItemCheckEdit2, "repositoryItemCheckEdit2");
            repositoryItemCheckEdit2.Name = "repositoryItemCheckEdit2";
            // 
            // crUI
            // 
            crUI.ChildRows.AddRange(new BaseRow[] { erAutoConnect, merRecently, erWarnings, erLookAndFeel, erSkin });
            crUI.Name = "crUI";
            crUI.Properties.Caption = wPropertyControl.GetString("crUI.Properties.Caption");
            crUI.Properties.ImageIndex = (int)wPropertyControl.GetObject("crUI.Properties.ImageIndex");
            // 
            // erAutoConnect
            // 
            erAutoConnect.Name = "erAutoConnect";
            erAutoConnect.Properties.Caption = wPropertyControl.GetString("erAutoConnect.Properties.Caption");
            erAutoConnect.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // merRecently
            // 
            merRecently.Name = "merRecently";
            merRecently.PropertiesCollection.AddRange(new MultiEditorRowProperties[] { multiEditorRowProperties1, multiEditorRowProperties2, multiEditorRowProperties3 });
            wPropertyControl.ApplyResources(merRecently, "merRecently");
            // 
            // erWarnings
            // 
            erWarnings.Name = "erWarnings";
            erWarnings.Properties.Caption = wPropertyControl.GetString("erWarnings.Properties.Caption");
            erWarnings.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erLookAndFeel
            // 
            erLookAndFeel.Name = "erLookAndFeel";
            erLookAndFeel.Properties.Caption = wPropertyControl.GetString("erLookAndFeel.Properties.Caption");
            erLookAndFeel.Properties.ImageIndex = (int)wPropertyControl.GetObject("erLookAndFeel.Properties.ImageIndex");
            erLookAndFeel.Properties.RowEdit = repItemImageCbx;
            erLookAndFeel.Properties.Value = wPropertyControl.GetString("erLookAndFeel.Properties.Value");
            // 
            // erSkin
            // 
            erSkin.Name = "erSkin";
            erSkin.Properties.Caption = wPropertyControl.GetString("erSkin.Properties.Caption");
            erSkin.Properties.RowEdit = repItemcbxSkin;
            wPropertyControl.ApplyResources(erSkin, "erSkin");
            // 
            // crCompare
            // 
            crCompare.ChildRows.AddRange(new BaseRow[] { crCommon, crLUW, crZOS });
            crCompare.Name = "crCompare";
            crCompare.Properties.Caption = wPropertyControl.GetString("crCompare.Properties.Caption");
            crCompare.Properties.ImageIndex = (int)wPropertyControl.GetObject("crCompare.Properties.ImageIndex");
            // 
            // crCommon
            // 
            crCommon.ChildRows.AddRange(new BaseRow[] { erStatementDelimiter, erAutoResolveConflicts, erDontLog, erTablespaces, erUseDataPreservation, erIncludeRestrictOnDropColumn, erIgnoreCompress, erAlwaysGenerateDmlComands, erIgnoreForeignKeys, erIgnoreConstraintNames, erIgnoreColumnOrder, erIgnoreDataCapture, erIgnoreDataOptimization, erIgnorePermissions, erIgnoreRemarks, erIgnoreTableDrop, erIgnoreWarningMessages, erIgnoreWhiteSpaces, erIgnoreRoutineExternalName, erIncludeSpecialRegisters, erIncludeNotExistingTableSpacesInSync, erDropExisting, erSchemaCompare, erIncludeNoRowMovement, erIgnoreTableEncoding, erIgnoreRangePartition, erIgnoreStringUnits });
            crCommon.Name = "crCommon";
            crCommon.Properties.Caption = wPropertyControl.GetString("crCommon.Properties.Caption");
            crCommon.Properties.ImageIndex = (int)wPropertyControl.GetObject("crCommon.Properties.ImageIndex");
            // 
            // erStatementDelimiter
            // 
            erStatementDelimiter.Name = "erStatementDelimiter";
            erStatementDelimiter.Properties.Caption = Resources.erStatementDelimiter;
            erStatementDelimiter.Properties.RowEdit = repositoryItemTextEdit1;
            erStatementDelimiter.Properties.Value = wPropertyControl.GetString("erStatementDelimiter.Properties.Value");
            // 
            // erAutoResolveConflicts
            // 
            erAutoResolveConflicts.Name = "erAutoResolveConflicts";
            erAutoResolveConflicts.Properties.Caption = wPropertyControl.GetString("erAutoResolveConflicts.Properties.Caption");
            erAutoResolveConflicts.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erDontLog
            // 
            erDontLog.Name = "erDontLog";
            erDontLog.Properties.Caption = Resources.erDontLog;
            erDontLog.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erTablespaces
            // 
            erTablespaces.Name = "erTablespaces";
            erTablespaces.Properties.Caption = Resources.erTablespaces;
            erTablespaces.Properties.RowEdit = repositoryItemComboBox1;
            erTablespaces.Properties.Value = wPropertyControl.GetObject("erTablespaces.Properties.Value");
            // 
            // erUseDataPreservation
            // 
            erUseDataPreservation.Name = "erUseDataPreservation";
            erUseDataPreservation.Properties.Caption = Resources.erUseDataPreservation;
            erUseDataPreservation.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIncludeRestrictOnDropColumn
            // 
            erIncludeRestrictOnDropColumn.Name = "erIncludeRestrictOnDropColumn";
            erIncludeRestrictOnDropColumn.Properties.Caption = Resources.erIncludeRestrictOnDropColumn;
            erIncludeRestrictOnDropColumn.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnoreCompress
            // 
            erIgnoreCompress.Name = "erIgnoreCompress";
            erIgnoreCompress.Properties.Caption = Resources.erIgnoreCompress;
            erIgnoreCompress.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erAlwaysGenerateDmlComands
            // 
            erAlwaysGenerateDmlComands.Name = "erAlwaysGenerateDmlComands";
            erAlwaysGenerateDmlComands.Properties.Caption = Resources.erAlwaysGenerateDmlComands;
            erAlwaysGenerateDmlComands.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnoreForeignKeys
            // 
            erIgnoreForeignKeys.Name = "erIgnoreForeignKeys";
            erIgnoreForeignKeys.Properties.Caption = Resources.erIgnoreForeignKeys;
            erIgnoreForeignKeys.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnoreConstraintNames
            // 
            erIgnoreConstraintNames.Name = "erIgnoreConstraintNames";
            erIgnoreConstraintNames.Properties.Caption = Resources.erIgnoreConstraintNames;
            erIgnoreConstraintNames.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnoreColumnOrder
            // 
            erIgnoreColumnOrder.Name = "erIgnoreColumnOrder";
            erIgnoreColumnOrder.Properties.Caption = Resources.erIgnoreColumnOrder;
            erIgnoreColumnOrder.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnoreDataCapture
            // 
            erIgnoreDataCapture.Name = "erIgnoreDataCapture";
            erIgnoreDataCapture.Properties.Caption = Resources.erIgnoreDataCapture;
            erIgnoreDataCapture.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnoreDataOptimization
            // 
            erIgnoreDataOptimization.Name = "erIgnoreDataOptimization";
            erIgnoreDataOptimization.Properties.Caption = Resources.erIgnoreDataOptimization;
            erIgnoreDataOptimization.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnorePermissions
            // 
            erIgnorePermissions.Name = "erIgnorePermissions";
            erIgnorePermissions.Properties.Caption = Resources.erIgnorePermissions;
            erIgnorePermissions.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnoreRemarks
            // 
            erIgnoreRemarks.Name = "erIgnoreRemarks";
            erIgnoreRemarks.Properties.Caption = Resources.erIgnoreRemarks;
            erIgnoreRemarks.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnoreTableDrop
            // 
            erIgnoreTableDrop.Name = "erIgnoreTableDrop";
            erIgnoreTableDrop.Properties.Caption = Resources.erIgnoreTableDropRule;
            erIgnoreTableDrop.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnoreWarningMessages
            // 
            erIgnoreWarningMessages.Name = "erIgnoreWarningMessages";
            erIgnoreWarningMessages.Properties.Caption = Resources.erIgnoreWarningMessages;
            erIgnoreWarningMessages.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnoreWhiteSpaces
            // 
            erIgnoreWhiteSpaces.Name = "erIgnoreWhiteSpaces";
            erIgnoreWhiteSpaces.Properties.Caption = Resources.erIgnoreWhiteSpaces;
            erIgnoreWhiteSpaces.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnoreRoutineExternalName
            // 
            erIgnoreRoutineExternalName.Name = "erIgnoreRoutineExternalName";
            erIgnoreRoutineExternalName.Properties.Caption = Resources.erIgnoreRoutineExternalName;
            erIgnoreRoutineExternalName.Properties.RowEdit = repositoryItemComboBox1;
            // 
            // erIncludeSpecialRegisters
            // 
            erIncludeSpecialRegisters.Name = "erIncludeSpecialRegisters";
            erIncludeSpecialRegisters.Properties.Caption = Resources.erIncludeSpecialRegisters;
            erIncludeSpecialRegisters.Properties.RowEdit = repositoryItemCheckEdit1;
            wPropertyControl.ApplyResources(erIncludeSpecialRegisters, "erIncludeSpecialRegisters");
            // 
            // erIncludeNotExistingTableSpacesInSync
            // 
            erIncludeNotExistingTableSpacesInSync.Name = "erIncludeNotExistingTableSpacesInSync";
            erIncludeNotExistingTableSpacesInSync.Properties.Caption = Resources.erIncludeNotExistingTablespacesInSync;
            erIncludeNotExistingTableSpacesInSync.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erDropExisting
            // 
            erDropExisting.Name = "erDropExisting";
            erDropExisting.Properties.Caption = wPropertyControl.GetString("erDropExisting.Properties.Caption");
            erDropExisting.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erSchemaCompare
            // 
            erSchemaCompare.Name = "erSchemaCompare";
            erSchemaCompare.Properties.Caption = Resources.Schema_UI_Options_erCompareCurrentPath;
            erSchemaCompare.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIncludeNoRowMovement
            // 
            erIncludeNoRowMovement.Name = "erIncludeNoRowMovement";
            erIncludeNoRowMovement.Properties.Caption = wPropertyControl.GetString("erIncludeNoRowMovement.Properties.Caption");
            erIncludeNoRowMovement.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnoreTableEncoding
            // 
            erIgnoreTableEncoding.Name = "erIgnoreTableEncoding";
            erIgnoreTableEncoding.Properties.Caption = Resources.erIgnoreTableEncoding;
            erIgnoreTableEncoding.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnoreRangePartition
            // 
            erIgnoreRangePartition.Name = "erIgnoreRangePartition";
            erIgnoreRangePartition.Properties.Caption = Resources.erIgnoreRangePartition;
            erIgnoreRangePartition.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnoreStringUnits
            // 
            erIgnoreStringUnits.Name = "erIgnoreStringUnits";
            erIgnoreStringUnits.Properties.Caption = wPropertyControl.GetString("erIgnoreStringUnits.Properties.Caption");
            erIgnoreStringUnits.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // crLUW
            // 
            crLUW.ChildRows.AddRange(new BaseRow[] { erIgnoreLockSize, erIgnoreLogging, erCompareNumContainers, erIgnoreCollectIndexStats, erIgnoreTableOrganization });
            crLUW.Name = "crLUW";
            crLUW.Properties.Caption = wPropertyControl.GetString("crLUW.Properties.Caption");
            crLUW.Properties.ImageIndex = (int)wPropertyControl.GetObject("crLUW.Properties.ImageIndex");
            // 
            // erIgnoreLockSize
            // 
            erIgnoreLockSize.Name = "erIgnoreLockSize";
            erIgnoreLockSize.Properties.Caption = wPropertyControl.GetString("erIgnoreLockSize.Properties.Caption");
            erIgnoreLockSize.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnoreLogging
            // 
            erIgnoreLogging.Name = "erIgnoreLogging";
            erIgnoreLogging.Properties.Caption = Resources.erIgnoreLogging;
            erIgnoreLogging.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erCompareNumContainers
            // 
            erCompareNumContainers.Name = "erCompareNumContainers";
            erCompareNumContainers.Properties.Caption = wPropertyControl.GetString("erCompareNumContainers.Properties.Caption");
            erCompareNumContainers.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnoreCollectIndexStats
            // 
            erIgnoreCollectIndexStats.Name = "erIgnoreCollectIndexStats";
            erIgnoreCollectIndexStats.Properties.Caption = wPropertyControl.GetString("erIgnoreCollectIndexStats.Properties.Caption");
            erIgnoreCollectIndexStats.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnoreTableOrganization
            // 
            erIgnoreTableOrganization.Name = "erIgnoreTableOrganization";
            erIgnoreTableOrganization.Properties.Caption = Resources.erIgnoreTableOrganization;
            erIgnoreTableOrganization.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // crZOS
            // 
            crZOS.ChildRows.AddRange(new BaseRow[] { erIgnoreLabels, erIgnoreTableAuditing, erGenerateDEFER, erTableObjID, erIgnoreTableProcedures, erIgnorePRIQTYSECQTY, crSQLProcedureDefaultBindOptions });
            crZOS.Name = "crZOS";
            crZOS.Properties.Caption = wPropertyControl.GetString("crZOS.Properties.Caption");
            crZOS.Properties.ImageIndex = (int)wPropertyControl.GetObject("crZOS.Properties.ImageIndex");
            // 
            // erIgnoreLabels
            // 
            erIgnoreLabels.Name = "erIgnoreLabels";
            erIgnoreLabels.Properties.Caption = Resources.erIgnoreLabels;
            erIgnoreLabels.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnoreTableAuditing
            // 
            erIgnoreTableAuditing.Name = "erIgnoreTableAuditing";
            erIgnoreTableAuditing.Properties.Caption = Resources.erIgnoreTableAuditing;
            erIgnoreTableAuditing.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erGenerateDEFER
            // 
            erGenerateDEFER.Name = "erGenerateDEFER";
            erGenerateDEFER.Properties.Caption = Resources.erGenerateDEFER;
            erGenerateDEFER.Properties.RowEdit = repositoryItemCheckEdit2;
            // 
            // erTableObjID
            // 
            erTableObjID.Name = "erTableObjID";
            erTableObjID.Properties.Caption = wPropertyControl.GetString("erTableObjID.Properties.Caption");
            erTableObjID.Properties.RowEdit = repositoryItemComboBox1;
            erTableObjID.Properties.Value = wPropertyControl.GetObject("erTableObjID.Properties.Value");
            // 
            // erIgnoreTableProcedures
            // 
            erIgnoreTableProcedures.Name = "erIgnoreTableProcedures";
            erIgnoreTableProcedures.Properties.Caption = Resources.erIgnoreTableProcedures;
            erIgnoreTableProcedures.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erIgnorePRIQTYSECQTY
            // 
            erIgnorePRIQTYSECQTY.Name = "erIgnorePRIQTYSECQTY";
            erIgnorePRIQTYSECQTY.Properties.Caption = wPropertyControl.GetString("erIgnorePRIQTYSECQTY.Properties.Caption");
            erIgnorePRIQTYSECQTY.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // crSQLProcedureDefaultBindOptions
            // 
            crSQLProcedureDefaultBindOptions.ChildRows.AddRange(new BaseRow[] { erBind, erCompiler, erPrecompiler, erPrelink, erLink });
            crSQLProcedureDefaultBindOptions.Name = "crSQLProcedureDefaultBindOptions";
            crSQLProcedureDefaultBindOptions.Properties.Caption = wPropertyControl.GetString("crSQLProcedureDefaultBindOptions.Properties.Caption");
            crSQLProcedureDefaultBindOptions.Properties.ImageIndex = (int)wPropertyControl.GetObject("crSQLProcedureDefaultBindOptions.Properties.ImageIndex");
            // 
            // erBind
            // 
            erBind.Name = "erBind";
            erBind.Properties.Caption = wPropertyControl.GetString("erBind.Properties.Caption");
            // 
            // erCompiler
            // 
            erCompiler.Name = "erCompiler";
            erCompiler.Properties.Caption = wPropertyControl.GetString("erCompiler.Properties.Caption");
            // 
            // erPrecompiler
            // 
            erPrecompiler.Name = "erPrecompiler";
            erPrecompiler.Properties.Caption = wPropertyControl.GetString("erPrecompiler.Properties.Caption");
            // 
            // erPrelink
            // 
            erPrelink.Name = "erPrelink";
            erPrelink.Properties.Caption = wPropertyControl.GetString("erPrelink.Properties.Caption");
            // 
            // erLink
            // 
            erLink.Name = "erLink";
            erLink.Properties.Caption = wPropertyControl.GetString("erLink.Properties.Caption");
            // 
            // crExecution
            // 
            crExecution.ChildRows.AddRange(new BaseRow[] { erConflictResolution, erReportAddCompareDetails, erTestsPath });
            crExecution.Name = "crExecution";
            crExecution.Properties.Caption = wPropertyControl.GetString("crExecution.Properties.Caption");
            crExecution.Properties.ImageIndex = (int)wPropertyControl.GetObject("crExecution.Properties.ImageIndex");
            // 
            // erConflictResolution
            // 
            erConflictResolution.Name = "erConflictResolution";
            erConflictResolution.Properties.Caption = wPropertyControl.GetString("erConflictResolution.Properties.Caption");
            erConflictResolution.Properties.RowEdit = ricbConflictResolutionRules;
            // 
            // erReportAddCompareDetails
            // 
            erReportAddCompareDetails.ChildRows.AddRange(new BaseRow[] { erReportIgnoreEqualObjects });
            erReportAddCompareDetails.Name = "erReportAddCompareDetails";
            erReportAddCompareDetails.Properties.Caption = wPropertyControl.GetString("erReportAddCompareDetails.Properties.Caption");
            erReportAddCompareDetails.Properties.RowEdit = riceReportAddDetails;
            // 
            // erReportIgnoreEqualObjects
            // 
            erReportIgnoreEqualObjects.Name = "erReportIgnoreEqualObjects";
            erReportIgnoreEqualObjects.Properties.Caption = wPropertyControl.GetString("erReportIgnoreEqualObjects.Properties.Caption");
            erReportIgnoreEqualObjects.Properties.RowEdit = repositoryItemCheckEdit1;
            // 
            // erTestsPath
            // 
            erTestsPath.Name = "erTestsPath";
            erTestsPath.Properties.Caption = wPropertyControl.GetString("erTestsPath.Properties.Caption");
            // 
            // SplitComments
            // 
            wPropertyControl.ApplyResources(SplitComments, "SplitComments");
            SplitComments.Name = "SplitComments";
            SplitComments.TabStop = false;
            // 
            // pnlComments
            // 
            pnlComments.Controls.Add(meComments);
            wPropertyControl.ApplyResources(pnlComments, "pnlComments");
            pnlComments.Name = "pnlComments";
            // 
            // meComments
            // 
            wPropertyControl.ApplyResources(meComments, "meComments");
            meComments.Name = "meComments";
            meComments.Properties.ReadOnly = true;
            meComments.TabStop = false;
            // 
            // PropertyControl
            // 
            Controls.Add(vGridOptions);
            Controls.Add(SplitComments);
            Controls.Add(pnlComments);
            Name = "PropertyControl";
            wPropertyControl.ApplyResources(this, "$this");
            ((ISupportInitialize)(repItemCERecent)).EndInit();
            ((ISupportInitialize)(repositoryItemSpinEdit1)).EndInit();
            ((ISupportInitialize)(repositoryItemCheckEdit1)).EndInit();
            ((ISupportInitialize)(vGridOptions)).EndInit();
            ((ISupportInitialize)(repositoryItemTextEdit1)).EndInit();
            ((ISupportInitialize)(repositoryItemRadioGroup1)).EndInit();
            ((ISupportInitialize)(repositoryItemComboBox1)).EndInit();
            ((ISupportInitialize)(repItemImageCbx)).EndInit();
            ((ISupportInitialize)(repItemcbxSkin)).EndInit();
            ((ISupportInitialize)(ribeReportFilePath)).EndInit();
            ((ISupportInitialize)(ribeScriptFilePath)).EndInit();
            ((ISupportInitialize)(ricbScriptFileEncoding)).EndInit();
            ((ISupportInitialize)(ricbConflictResolutionRules)).EndInit();
            ((ISupportInitialize)(riceReportAddDetails)).EndInit();
            ((ISupportInitialize)(repositoryItemCheckEdit2)).EndInit();
            pnlComments.ResumeLayout(false);
            ((ISupportInitialize)(meComments.Properties)).EndInit();
            ResumeLayout(false);
        }

        #endregion

    }
}
