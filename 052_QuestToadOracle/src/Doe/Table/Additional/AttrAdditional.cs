/*
 * Holds the additional table attributes edited in a property grid and decides, per property and
 * per table type, which ones are shown, which are editable and which go into the generated script.
 * Each setter stores a value only when it differs, after normalizing numeric text, and then calls
 * notifyAboutChanges. That method fires the owning TableAttributes' change delegate and then
 * OnPropertiesUpdated. Visibility and read-only rules are recomputed from the owner's TableType
 * and CreateAction whenever PropertyFilter, ForceReadOnly or GetInScript is called, and they never
 * modify stored values. ClusterEditor is a modal editor that lists clusters through a static ITrl,
 * which the ClusterName getter sets.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Windows.Forms;

using Quest.FastData;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Notification;
using Quest.Toad.Util;

using Quest.Toad.Oracle.Doe.Common.Attributes.Physical;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Table.Common.Editors;
using DataTableEditor = Quest.Toad.Oracle.Doe.Table.Common.Editors.DataTableEditor;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.Table.Enums;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Trl.Clusters;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Doe.Table.Additional
{
    /// <summary>
    /// Summary description of Attr_Additional.
    /// </summary>
    public sealed class AttrAdditional : GlobalizedObject
    {
        /// <summary>
        /// The change handler taken from the owner at construction; notifyAboutChanges invokes it
        /// directly, so it must be non-null.
        /// </summary>
        private AttributesChangedEventHandler _attrChangedDelegate;

        /// <summary>
        /// The owner; it supplies the table type, the create action, the column list and the ITrl
        /// that the rules and editors read.
        /// </summary>
        private TableAttributes _tableAttrs;

        /// <summary>
        /// Initializes a new instance of the AttrAdditional class.
        /// </summary>
        /// <param name="tableAttrs"></param>
        public AttrAdditional(TableAttributes tableAttrs)
        {
            // tableAttrs must be non-null, since the next line dereferences it; Copy passes the
            // same owner to the new instance.
            _tableAttrs = tableAttrs;

            _attrChangedDelegate = _tableAttrs.AttributesChangedDelegate;
        }

        #region Properties

        /// <summary>
        /// Parallel
        /// </summary>
        [PropertyOrder(10), PropertyChange(true), GlobalizedCategory("General"), GlobalizedName("Parallel")]
        public bool Parallel
        {
            get
            {
                return _parallel;
            }
            set
            {
                // Every setter in this class checks for a change first, so assigning the current
                // value again fires no notifications and no grid refresh.
                if (_parallel != value)
                {
                    _parallel = value;

                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// Degree
        /// </summary>
        [PropertyOrder(20), GlobalizedCategory("General"), GlobalizedName("Degree"), Editor(typeof(PhysicalAttributesFieldEditor), typeof(UITypeEditor))]
        public string Degree
        {
            get
            {
                return _degree;
            }
            set
            {
                // Normalizes the value before comparing it, so input that reduces to the stored
                // value fires nothing, and input that reduces to empty text is stored as the
                // localized "Default" string.
                string degr = grepStringDefault(value);
                if (_degree != degr)
                {
                    _degree = degr;

                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// Logging
        /// </summary>
        [PropertyOrder(40), GlobalizedCategory("General"), GlobalizedName("Logging")]
        public bool Logging
        {
            get
            {
                return _logging;
            }
            set
            {
                if (_logging != value)
                {
                    _logging = value;

                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// Cache
        /// </summary>
        [PropertyOrder(50), GlobalizedCategory("General"), GlobalizedName("Cache")]
        public bool Cache
        {
            get
            {
                return _cache;
            }
            set
            {
                if (_cache != value)
                {
                    _cache = value;

                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// Monitoring
        /// </summary>
        [PropertyOrder(60), GlobalizedCategory("General"), GlobalizedName("Monitoring")]
        public TableEnumMonitoring Monitoring
        {
            get
            {
                return _monitoring;
            }
            set
            {
                if (_monitoring != value)
                {
                    _monitoring = value;

                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// Compress
        /// </summary>
        [PropertyOrder(70), GlobalizedCategory("General"), GlobalizedName("Compress")]
        public EnumCompression Compress
        {
            get
            {
                return _compress;
            }
            set
            {
                if (_compress != value)
                {
                    _compress = value;

                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// RowDependencies
        /// </summary>
        [PropertyOrder(80), GlobalizedCategory("General"), GlobalizedName("Row Dependencies")]
        public EnumBoolTriplicate RowDependencies
        {
            get
            {
                return _rowDependencies;
            }
            set
            {
                if (_rowDependencies != value)
                {
                    _rowDependencies = value;

                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// EnableRowMovement
        /// </summary>
        [PropertyOrder(90), GlobalizedCategory("General"), GlobalizedName("Enable Row Movement")]
        public bool EnableRowMovement
        {
            get
            {
                return _enableRowMovement;
            }
            set
            {
                if (_enableRowMovement != value)
                {
                    _enableRowMovement = value;

                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// OnCommit
        /// </summary>
        [PropertyOrder(100), GlobalizedCategory("Global Temporary Parameters"), GlobalizedName("On Commit")]
        public TableEnumOnCommit OnCommit
        {
            get
            {
                return _onCommit;
            }
            set
            {
                if (_onCommit != value)
                {
                    _onCommit = value;

                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// MappingTable
        /// </summary>
        [PropertyOrder(120), GlobalizedCategory("Index-Organized Parameters"), GlobalizedName("Mapping Table")]
        public bool MappingTable
        {
            get
            {
                return _mappingTable;
            }
            set
            {
                if (_mappingTable != value)
                {
                    _mappingTable = value;

                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// ThresholdPct
        /// </summary>
        [PropertyOrder(130), GlobalizedCategory("Index-Organized Parameters"), GlobalizedName("Threshold Pct")]
        public string ThresholdPct
        {
            get
            {
                return _thresholdPct;
            }
            set
            {
                // Keeps ThresholdPct a non-negative integer string; input with no usable number
                // becomes "0".
                string pct = grepInteger(value);
                if (_thresholdPct != pct)
                {
                    _thresholdPct = pct;

                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// KeyCompression
        /// </summary>
        [PropertyOrder(140), GlobalizedCategory("Index-Organized Parameters"), GlobalizedName("Key Compression")]
        public bool KeyCompression
        {
            get
            {
                return _keyCompression;
            }
            set
            {
                if (_keyCompression != value)
                {
                    _keyCompression = value;

                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// ColumnsForKeyCompression
        /// </summary>
        [PropertyOrder(150), GlobalizedCategory("Index-Organized Parameters"), GlobalizedName("Prefix Columns")]
        public string ColumnsForKeyCompression
        {
            get
            {
                return _columnsForKeyCompression;
            }
            set
            {
                // Uses the same normalization as ThresholdPct, so the prefix column count is
                // always a non-negative integer string, "0" by default.
                string cols = grepInteger(value);
                if (_columnsForKeyCompression != cols)
                {
                    _columnsForKeyCompression = cols;

                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// Overflow
        /// </summary>
        [PropertyOrder(160), GlobalizedCategory("Index-Organized Parameters"), GlobalizedName("Overflow")]
        public bool Overflow
        {
            get
            {
                return _overflow;
            }
            set
            {
                if (_overflow != value)
                {
                    _overflow = value;

                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// IncludeColumnEdit
        /// </summary>
        [PropertyOrder(170), GlobalizedCategory("Index-Organized Parameters"), GlobalizedName("Include Column"), Editor(typeof(DropDownEditor), typeof(UITypeEditor))]
        public EditorData IncludeColumnEdit
        {
            get
            {
                // A fresh EditorData is built on every read, so the dropdown's ValuesList always
                // reflects the owner's current SimpleColumnList.
                EditorData editorData = new EditorData(IncludeColumn);
                editorData.ObjectValue = IncludeColumn;
                editorData.ValuesList = _tableAttrs.SimpleColumnList;

                return editorData;
            }
            set
            {
                // Routing through IncludeColumn keeps the change check and the notification; value
                // must be non-null for ToString to work.
                IncludeColumn = value.ToString();
            }
        }

        /// <summary>
        /// IncludeColumn
        /// </summary>
        [Browsable(false)]
        public string IncludeColumn
        {
            get
            {
                return _includeColumn;
            }
            set
            {
                // Hidden from the grid by Browsable(false); users edit it through
                // IncludeColumnEdit, while scripting code can read the plain string.
                if (_includeColumn != value)
                {
                    _includeColumn = value;

                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// ClusterName
        /// </summary>
        [PropertyOrder(180), GlobalizedCategory("Cluster properties"), GlobalizedName("Cluster"), Editor(typeof(ClusterEditor), typeof(UITypeEditor))]
        public string ClusterName
        {
            get
            {
                // ClusterEditor.ITrl is static and shared, so each read of ClusterName points the
                // editor at this table's ITrl before the modal editor opens; the last table whose
                // ClusterName was read wins.
                ClusterEditor.ITrl = _tableAttrs.ITrl;
                return _clusterName;
            }
            set
            {
                // A null value is ignored and keeps the previous name, but an empty string is
                // accepted as a change.
                if (value != null && _clusterName != value)
                {
                    _clusterName = value;

                    notifyAboutChanges();
                }
            }
        }

        /// <summary>
        /// ClusterColumnsListEdit
        /// </summary>
        [PropertyOrder(190), GlobalizedCategory("Cluster properties"), GlobalizedName("Columns"), Editor(typeof(ColumnEnrolmentEditor), typeof(UITypeEditor))]
        public EditorData ClusterColumnsListEdit
        {
            get
            {
                // Builds the two-list column selector: source columns come from the owner's column
                // list, and the current selection is the stored ClusterColumnsList text.
                EditorData editorData = new EditorData(ClusterColumnsList);
                editorData.ValuesList = _tableAttrs.SimpleColumnList;
                editorData.ObjectValue = ClusterColumnsList;
                // The dialog titles are passed through Global.GetString, so they appear localized.
                editorData.CommonTitle = Global.GetString("Select columns");
                editorData.Title1 = Global.GetString("Source columns:");
                editorData.Title2 = Global.GetString("Destination columns:");

                return editorData;
            }
            set
            {
                // Stores the editor's result as text through ClusterColumnsList, which applies the
                // change check and the notification.
                ClusterColumnsList = value.ToString();
            }
        }

        /// <summary>
        /// ClusterColumnsList
        /// </summary>
        [Browsable(false)]
        public string ClusterColumnsList
        {
            get
            {
                return _clusterColumnsList;
            }
            set
            {
                if (_clusterColumnsList != value)
                {
                    _clusterColumnsList = value;

                    notifyAboutChanges();
                }
            }
        }

        #endregion Properties

        private void notifyAboutChanges()
        {
            // The owner's change handlers run first, then OnPropertiesUpdated runs with null event
            // arguments.
            _attrChangedDelegate(this, new EventArgs());

            OnPropertiesUpdated(this, null);
        }

        #region Utils

        private static string grepStringDefault(string str)
        {
            // The fallback is the localized "Default" text, not the literal used to initialize
            // _degree.
            string defaultString = Global.GetString("Default");

            // str must be non-null; ToCharArray on null throws NullReferenceException.
            string strRes = DoeUtils.RemoveNonNumber(str.ToCharArray());

            if (String.IsNullOrEmpty(strRes))
            {
                return defaultString;
            }

            return strRes;
        }

        private static string grepInteger(string str)
        {
            // Unlike grepStringDefault, the fallback here is the literal "0".
            string defaultString = "0";

            string strRes = DoeUtils.RemoveNonNumber(str.ToCharArray());
            if (String.IsNullOrEmpty(strRes))
            {
                strRes = defaultString;
            }

            // The fallback value of -1 lets a failed conversion and a negative result both take
            // the same branch below, which yields "0".
            int intRes = DoeUtils.ConvertToInt(strRes, -1);
            if (intRes >= 0)
            {
                // Re-formatting from the parsed integer stores that integer's own text in the
                // current culture, not the stripped input.
                strRes = intRes.ToString(CultureInfo.CurrentCulture);
            }
            else
            {
                strRes = defaultString;
            }

            return strRes;
        }

        private bool calculatePropertyVisible(string propertyName)
        {
            // Starts as visible, so properties with no case below, such as Parallel, Degree and
            // Logging, are always shown.
            bool isVisible = true;

            switch (propertyName)
            {
                case ("OnCommit"):
                    // On Commit only makes sense for global temporary tables, so it is hidden for
                    // every other type.
                    isVisible = _tableAttrs.TableType == TableEnumTableType.GlobalTemporary;
                    break;
                case ("MappingTable"):
                    // The index-organized parameters (MappingTable, ThresholdPct, KeyCompression,
                    // Overflow, IncludeColumnEdit) are shown only when the table type is
                    // IndexOrganized.
                    isVisible = _tableAttrs.TableType == TableEnumTableType.IndexOrganized;
                    break;
                case ("ThresholdPct"):
                    isVisible = _tableAttrs.TableType == TableEnumTableType.IndexOrganized;
                    break;
                case ("KeyCompression"):
                    isVisible = _tableAttrs.TableType == TableEnumTableType.IndexOrganized;
                    break;
                case ("ColumnsForKeyCompression"):
                    // Also depends on KeyCompression. Because the KeyCompression setter notifies,
                    // turning it on for an index-organized table makes Prefix Columns appear after
                    // the grid refreshes.
                    isVisible = _tableAttrs.TableType == TableEnumTableType.IndexOrganized && KeyCompression;
                    break;
                case ("Overflow"):
                    isVisible = _tableAttrs.TableType == TableEnumTableType.IndexOrganized;
                    break;
                case ("IncludeColumnEdit"):
                    isVisible = _tableAttrs.TableType == TableEnumTableType.IndexOrganized;
                    break;
                case ("ClusterName"):
                    // Both cluster properties are shown only for clustered tables.
                    isVisible = _tableAttrs.TableType == TableEnumTableType.Clustered;
                    break;
                case ("ClusterColumnsListEdit"):
                    isVisible = _tableAttrs.TableType == TableEnumTableType.Clustered;
                    break;
                case ("EnableRowMovement"):
                    // Row movement is offered only for standard tables.
                    isVisible = _tableAttrs.TableType == TableEnumTableType.Standard;
                    break;
                case ("Cache"):
                    // Cache is hidden only for index-organized tables.
                    isVisible = _tableAttrs.TableType != TableEnumTableType.IndexOrganized;
                    break;
                case ("Compress"):
                    // Compress is hidden for index-organized, clustered and external tables, and
                    // shown for the rest.
                    isVisible = _tableAttrs.TableType != TableEnumTableType.IndexOrganized && _tableAttrs.TableType != TableEnumTableType.Clustered && _tableAttrs.TableType != TableEnumTableType.External;
                    break;
                case ("Monitoring"):
                    // The table type matters only when the action is Create; for any other action
                    // Monitoring is always shown. A table type with no case in the inner switch
                    // keeps the default, visible.
                    if (_tableAttrs.CreateAction == Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Create)
                    {
                        switch (_tableAttrs.TableType)
                        {
                            case TableEnumTableType.Standard:
                                isVisible = true;
                                break;
                            case TableEnumTableType.GlobalTemporary:
                                isVisible = false;
                                break;
                            case TableEnumTableType.IndexOrganized:
                                isVisible = false;
                                break;
                            case TableEnumTableType.Clustered:
                                isVisible = false;
                                break;
                            case TableEnumTableType.AdvancedQueuing:
                                isVisible = true;
                                break;
                            case TableEnumTableType.External:
                                isVisible = false;
                                break;
                        }
                    }
                    else
                    {
                        isVisible = true;
                    }
                    break;
                case ("RowDependencies"):
                    // Row Dependencies is hidden for advanced-queuing and external tables.
                    isVisible = _tableAttrs.TableType != TableEnumTableType.AdvancedQueuing && _tableAttrs.TableType != TableEnumTableType.External;
                    break;
            }

            return isVisible;
        }

        private bool calculateReadOnly(string propertyName)
        {
            // Despite its name, this variable holds whether the property is editable, and the
            // method returns its negation. Names with no case keep true and return false, meaning
            // they are not forced read-only.
            bool isReadOnly = true;

            switch (propertyName)
            {
                case ("Parallel"):
                    // Example: for a Standard table the variable is true and the method returns
                    // false, so Parallel is editable; for a Clustered table it returns true, so
                    // Parallel is locked.
                    isReadOnly = _tableAttrs.TableType != TableEnumTableType.GlobalTemporary && _tableAttrs.TableType != TableEnumTableType.Clustered;
                    break;
                case ("Degree"):
                    // Degree is editable only while Parallel is checked on a type other than
                    // GlobalTemporary or Clustered. Because the Parallel setter notifies, ticking
                    // Parallel unlocks Degree after the refresh.
                    isReadOnly = Parallel && _tableAttrs.TableType != TableEnumTableType.GlobalTemporary && _tableAttrs.TableType != TableEnumTableType.Clustered;
                    break;
                case ("Instances"):
                    isReadOnly = Parallel && _tableAttrs.TableType != TableEnumTableType.GlobalTemporary && _tableAttrs.TableType != TableEnumTableType.Clustered;
                    break;
                case ("Logging"):
                    // Logging is editable for Standard, IndexOrganized and AdvancedQueuing tables
                    // and locked for GlobalTemporary, Clustered and External.
                    switch (_tableAttrs.TableType)
                    {
                        case TableEnumTableType.Standard:
                            isReadOnly = true;
                            break;
                        case TableEnumTableType.GlobalTemporary:
                            isReadOnly = false;
                            break;
                        case TableEnumTableType.IndexOrganized:
                            isReadOnly = true;
                            break;
                        case TableEnumTableType.Clustered:
                            isReadOnly = false;
                            break;
                        case TableEnumTableType.AdvancedQueuing:
                            isReadOnly = true;
                            break;
                        case TableEnumTableType.External:
                            isReadOnly = false;
                            break;
                    }
                    break;
                case ("Cache"):
                    // Cache is locked for external and clustered tables and editable otherwise.
                    if (_tableAttrs.TableType == TableEnumTableType.External || _tableAttrs.TableType == TableEnumTableType.Clustered)
                    {
                        isReadOnly = false;
                    }
                    else
                    {
                        isReadOnly = true;
                    }
                    break;
                case ("Monitoring"):
                    // Monitoring is editable for Standard, GlobalTemporary and AdvancedQueuing
                    // tables and locked for the other three types.
                    switch (_tableAttrs.TableType)
                    {
                        case TableEnumTableType.Standard:
                            isReadOnly = true;
                            break;
                        case TableEnumTableType.GlobalTemporary:
                            isReadOnly = true;
                            break;
                        case TableEnumTableType.IndexOrganized:
                            isReadOnly = false;
                            break;
                        case TableEnumTableType.Clustered:
                            isReadOnly = false;
                            break;
                        case TableEnumTableType.AdvancedQueuing:
                            isReadOnly = true;
                            break;
                        case TableEnumTableType.External:
                            isReadOnly = false;
                            break;
                    }
                    break;
                case ("Compress"):
                    // Compress is editable for Standard and AdvancedQueuing tables; for other
                    // types it is locked, and most of them already hide it.
                    switch (_tableAttrs.TableType)
                    {
                        case TableEnumTableType.Standard:
                            isReadOnly = true;
                            break;
                        case TableEnumTableType.GlobalTemporary:
                            isReadOnly = false;
                            break;
                        case TableEnumTableType.IndexOrganized:
                            isReadOnly = false;
                            break;
                        case TableEnumTableType.Clustered:
                            isReadOnly = false;
                            break;
                        case TableEnumTableType.AdvancedQueuing:
                            isReadOnly = true;
                            break;
                        case TableEnumTableType.External:
                            isReadOnly = false;
                            break;
                    }
                    break;
                case ("RowDependencies"):
                    // Row Dependencies can be changed only while the action is Create.
                    isReadOnly = _tableAttrs.CreateAction != Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Create;
                    break;
                case ("EnableRowMovement"):
                    // Enable Row Movement is editable for Standard and IndexOrganized tables;
                    // since it is visible only for Standard tables, it is editable whenever it is
                    // shown.
                    switch (_tableAttrs.TableType)
                    {
                        case TableEnumTableType.Standard:
                            isReadOnly = true;
                            break;
                        case TableEnumTableType.GlobalTemporary:
                            isReadOnly = false;
                            break;
                        case TableEnumTableType.IndexOrganized:
                            isReadOnly = true;
                            break;
                        case TableEnumTableType.Clustered:
                            isReadOnly = false;
                            break;
                        case TableEnumTableType.AdvancedQueuing:
                            isReadOnly = false;
                            break;
                        case TableEnumTableType.External:
                            isReadOnly = false;
                            break;
                    }
                    break;
                case ("OnCommit"):
                    // On Commit is editable only for global temporary tables, the same condition
                    // that makes it visible.
                    isReadOnly = _tableAttrs.TableType == TableEnumTableType.GlobalTemporary;
                    break;
                case ("MappingTable"):
                    // Mapping Table is editable only for index-organized tables when the action is
                    // not Create; otherwise it is locked.
                    isReadOnly = _tableAttrs.TableType == TableEnumTableType.IndexOrganized && _tableAttrs.CreateAction != Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Create;
                    break;
                case ("ThresholdPct"):
                    isReadOnly = _tableAttrs.TableType == TableEnumTableType.IndexOrganized;
                    break;
                case ("KeyCompression"):
                    isReadOnly = _tableAttrs.TableType == TableEnumTableType.IndexOrganized && _tableAttrs.CreateAction != Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Create;
                    break;
                case ("ColumnsForKeyCompression"):
                    // Prefix Columns additionally requires KeyCompression to be on, matching its
                    // visibility rule.
                    isReadOnly = _tableAttrs.TableType == TableEnumTableType.IndexOrganized && KeyCompression && _tableAttrs.CreateAction != Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Create;
                    break;
                case ("Overflow"):
                    isReadOnly = _tableAttrs.TableType == TableEnumTableType.IndexOrganized && _tableAttrs.CreateAction != Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Create;
                    break;
                case ("IncludeColumnEdit"):
                    // Include Column is editable only when Overflow is on, so the Overflow
                    // setter's notification is what unlocks it.
                    isReadOnly = _tableAttrs.TableType == TableEnumTableType.IndexOrganized && Overflow;
                    break;
                case ("ClusterName"):
                    // The cluster name and column list are editable only for clustered tables.
                    isReadOnly = _tableAttrs.TableType == TableEnumTableType.Clustered;
                    break;
                case ("ClusterColumnsListEdit"):
                    isReadOnly = _tableAttrs.TableType == TableEnumTableType.Clustered;
                    break;
            }

            // Negated so the result means "force read-only", as ForceReadOnly and GetInScript
            // expect.
            return !isReadOnly;
        }

        /// <summary>
        /// Get should include this parameter in STORAGE section to script it
        /// </summary>
        /// <param name="attributeName">Attribute name</param>
        /// <param name="value">Property value</param>
        public bool GetInScript(string attributeName, Object value)
        {
            // A null value leaves strVal empty, so the final test returns false.
            var strVal = "";
            if (null != value)
                strVal = value.ToString().Trim();

            // Hidden or locked properties are never scripted, whatever their value.
            bool isReadOnly = !calculatePropertyVisible(attributeName) || calculateReadOnly(attributeName);

            // A property is scripted only when it is shown and editable, its value is non-null,
            // and the trimmed text is neither empty nor DoeUtils.DefaultValueString. Example:
            // Degree "  " on an editable grid trims to empty and returns false.
            return !isReadOnly && null != value && strVal != DoeUtils.DefaultValueString && !String.IsNullOrEmpty(strVal);
        }

        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            // Names not handled in calculatePropertyVisible default to visible.
            return calculatePropertyVisible(oProp.Name);
        }

        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            // Returns true when the property must be locked; unlisted names return false.
            return calculateReadOnly(oProp.Name);
        }

        public AttrAdditional Copy()
        {
            // The copy shares the same owner and change delegate. Its fields are assigned
            // directly, bypassing the setters, so copying fires no notifications and no
            // normalization.
            AttrAdditional copy = new AttrAdditional(_tableAttrs);

            copy._parallel = _parallel;
            copy._degree = _degree;
            copy._logging = _logging;
            copy._cache = _cache;
            copy._monitoring = _monitoring;
            copy._compress = _compress;
            copy._rowDependencies = _rowDependencies;
            copy._enableRowMovement = _enableRowMovement;
            copy._onCommit = _onCommit;
            copy._mappingTable = _mappingTable;
            copy._thresholdPct = _thresholdPct;
            copy._keyCompression = _keyCompression;
            copy._columnsForKeyCompression = _columnsForKeyCompression;
            copy._overflow = _overflow;
            copy._includeColumn = _includeColumn;
            copy._clusterName = _clusterName;
            copy._clusterColumnsList = _clusterColumnsList;

            return copy;
        }

        /// <summary>
        /// These initial values keep the numeric strings valid before any setter runs. _degree
        /// starts as the literal "Default", while an emptied Degree is later stored as the
        /// localized string.
        /// </summary>
        private string _degree = "Default";
        private string _thresholdPct = "0";
        private string _columnsForKeyCompression = "0";
        private string _includeColumn = "";
        private string _clusterName = "";
        private string _clusterColumnsList = "";
        private bool _parallel;
        private bool _logging;
        private bool _cache;
        private TableEnumMonitoring _monitoring;
        private EnumCompression _compress;
        private EnumBoolTriplicate _rowDependencies;
        private bool _enableRowMovement;
        private TableEnumOnCommit _onCommit;
        private bool _mappingTable;
        private bool _keyCompression;
        private bool _overflow;

        #endregion
    }

    #region Editors

    /// <summary>
    /// UITypeEditor for the ClusterName
    /// </summary>
    public sealed class ClusterEditor : UITypeEditor
    {
        #region Custom Properties

        /// <summary>
        /// This is static, so one ITrl serves every grid in the process; the ClusterName getter
        /// overwrites it on each read.
        /// </summary>
        public static ITrl ITrl { get => _itrl; set => _itrl = value; }

        private static ITrl _itrl;
        /// <summary>
        /// Caches the last fetched cluster list; if a later fetch yields no FastTable, the previous
        /// list is shown again.
        /// </summary>
        private static FastTable _DT_clusters;

        #endregion Custom Properties

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            object returnObject = value;

            // With no ITrl set, there is nothing to query, so the value is returned unchanged and
            // no dialog opens.
            if (null == _itrl)
            {
                return value;
            }
            try
            {
                // Queries clusters over the current ITrl's connection, with a location derived
                // from the ITrl's own location.
                ClusterListTrl clusterTrl = new ClusterListTrl(_itrl.Location + "/ClusterListTrl", _itrl.Connection);
                if (clusterTrl.FastTable != null)
                {
                    _DT_clusters = clusterTrl.FastTable;
                }
                // Opens the selection dialog over the cached table, keyed by the CLUSTER_NAME
                // column.
                DataTableEditor _dataTableEditor = DataTableEditor.EditValue(_DT_clusters, "CLUSTER_NAME", 2f);
                // Only an OK result changes anything; a cancelled or missing dialog returns the
                // original value.
                if (_dataTableEditor != null && _dataTableEditor.DialogResult == DialogResult.OK)
                {
                    returnObject = _dataTableEditor.GetSelectedValue("CLUSTER_NAME");
                    if (null != returnObject)
                    {
                        // Writes the choice through the property descriptor so the ClusterName
                        // setter's change check and notification run, and the same value is also
                        // returned to the grid.
                        context.PropertyDescriptor.SetValue(context.Instance, returnObject);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure while querying or selecting is reported, and the value selected so
                // far, or the original value, is returned.
                NotificationManager.Exception(this, e, true);
            }
            return returnObject;
        }

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Modal style makes the grid show an ellipsis button that calls EditValue.
            return UITypeEditorEditStyle.Modal;
        }
    }
    #endregion
}
