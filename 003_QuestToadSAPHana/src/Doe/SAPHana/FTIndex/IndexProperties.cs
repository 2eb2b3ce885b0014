/*
 * Holds the settings of a full-text index on a table column and presents them in a property grid,
 * either to view an existing index or to create a new one. The constructors fill the names and
 * version numbers from an ITrl that describes the index's parent object, or copy them from another
 * instance; Clone is built on that copy constructor. An optional original instance supplies the
 * ...Original values and the Is...Changed comparisons used in Alter mode. From LanguageColumn
 * onward, the option setters raise OnPropertiesUpdated only when the value really changes.
 * PropertyFilter decides, by database version and action type, which options the grid shows, and
 * the Trl setter clears the language column when the parent object changes.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Drawing.Design;
using DevExpress.XtraLayout;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Doe.Components;
using Quest.Toad.Util;
using Quest.Toad.SAPHana.Doe.Common.Enums;
using Quest.Toad.SAPHana.Doe.SAPHana.Table;
using Quest.Toad.SAPHana.Trl.SAPHana.Column;
using Quest.Toad.Trl;
using Quest.Toad.SAPHana.Trl.SAPHana.FTIndex;

namespace Quest.Toad.SAPHana.Doe.SAPHana.FTIndex
{
   /// <summary>
    /// Class is used by the main UI object PropertyGrid
    /// to display full text index properties.
    /// </summary>
    public sealed class IndexProperties : GlobalizedObject, IIndexProperties
    {
        private const int MaxDopValue = 0;

 


        #region Private member Variables
        private bool _isLoading = false;
        private string _indexName;
        private string _databaseName;
        private string _schemaName;
        private string _objectName;
        private TableProperties.EnumInitialOptions _initialOptions;
        /// <summary>
        /// Starts as Create, and both public constructors overwrite it. PropertyFilter and the
        /// Is...Changed properties branch on this value.
        /// </summary>
        private EnumActionType _actionType = EnumActionType.Create /* Action Create Index or Alter Index */;
        private EnumIndexType _indexType;
        private bool _dropExistingIndex = false; // default is Drop only
        private int _maxDop;
        private ITrl _fileGroup;
        private string _filter = string.Empty;

        private bool _isPrimaryKey;
        private bool _isUniqueConstraint;

        /// <summary>
        /// These are the defaults a new create form shows: every switch Off, phrase ratio 0.2, and
        /// an empty language detection collection.
        /// </summary>
        private EnumOnOff _fuzzySearch = EnumOnOff.Off;
        private float _phraseRatio = 0.2f;
        private EnumOnOff _searchOnly = EnumOnOff.Off;
        private EnumOnOff _fastPreprocess = EnumOnOff.Off;
        private TrlCollection _analysisLanguageTrls = new TrlCollection();

        private IList _ilstNameUsingXMLIndexItems;
        private IndexColumnsList _indexColumnList;
        /// <summary>
        /// Snapshot of the index as it was loaded, assigned from outside through
        /// IndexPropertiesOriginal. The ...Original getters fall back to the current values while
        /// it is null. The Is...Changed properties and DoesIndexTypeNeedChangeToNonClusteredOnInit
        /// dereference it in Alter mode, so it must be set before they are read.
        /// </summary>
        private IndexProperties _origIndexProperties;
        private int _dataBaseVersionMajor;
        private int _dataBaseVersionMinor;

        private ITrl _trl;
        /// <summary>
        /// Filled lazily on the first read of MimeTypeData and then cached for the life of this
        /// instance, so its query runs at most once per instance.
        /// </summary>
        private ArrayList _mimeTypeData = null;
        private EnumOnOff _textAnalysis = EnumOnOff.Off;
        private EnumOnOff _textMining = EnumOnOff.Off;
        /// <summary>
        /// Default set of separators for a new index. It is a C# string literal, so the escaped
        /// backslash and escaped double quote each stand for one character.
        /// </summary>
        private string _tokenSeparators = "\\/;,.:-_()[]<>!?*@+{}=\" &#$~|";
        /// <summary>
        /// Set only by CreateDropAndCreateIndexStatement and never cleared.
        /// IsRecreateScriptGenerated reports it.
        /// </summary>
        private bool isRecreateScriptGenerated=false;
        private EnumQueueCommand queueCommand = EnumQueueCommand.ACTIVATE;

        private ITrl _languageColumnTrl = null;
        private ITrl _mimeTypeColumnTrl = null;

        private string _mimeType = null;

        private string _textMiningConfiguration = null;
        private string _textMiningConfigurationOverlay = null;
        private string _configuration = null;

        #endregion Private member Variables



        #region Ctors
        /// <summary>
        /// Every other constructor chains here, so IndexColumns is never null.
        /// </summary>
        private IndexProperties() : base()
        {
            _indexColumnList = new IndexColumnsList();
        }

        /// <summary>
        /// This overload stores the given action type. Names
        /// and version numbers stay unset.
        /// </summary>
        public IndexProperties(ITrl trl, EnumActionType enumActionType, TableProperties.EnumInitialOptions enumInitialOptions) 	
            : this()
		{
            // Only this overload stores _initialOptions. The copy constructor does not carry it
            // over.
            _initialOptions = enumInitialOptions;
            _actionType = enumActionType;
            
			_trl=trl;
        }

        /// <summary>
        /// Reads the parent's location from trl. The parser's Schema becomes the database name and
        /// Extra[1] becomes the schema. The version numbers come from the trl's connection.
        /// </summary>
        public IndexProperties(ITrl trl, EnumActionType enumActionType) : this()
        {
            _trl = trl;
            _actionType = enumActionType;

            _databaseName = trl.Parser.Schema;
            _schemaName = trl.Parser.Extra[1];
            _objectName = IndexPropertiesBase.GetIndexParentObjectName(trl);
            // IndexName starts with the same value as ObjectName, the parent object name from
            // IndexPropertiesBase, until a caller assigns it.
            _indexName = IndexPropertiesBase.GetIndexParentObjectName(trl);
            // Major and minor are stored separately. Only the major part is exposed, through
            // DataBaseVersionMajor.
            _dataBaseVersionMajor = trl.Connection.Version.Major;
            _dataBaseVersionMinor = trl.Connection.Version.Minor;
        }
        [Browsable(false)]
        public string Filter
        {
            get { return _filter; }
            set { _filter = value; }
        }

        /// <summary>
        /// Copies the names, the filter, the action and index type, the drop flag, the degree
        /// value, the file group, the version and the key flags. Full-text options such as
        /// FuzzySearch, the language and mime type columns, _trl, _initialOptions and the original
        /// snapshot are not copied. A clone therefore starts with their defaults and a new
        /// IndexColumnsList from the private constructor.
        /// </summary>
        public IndexProperties(IndexProperties indexProps)  : this()
        {
            _indexName = indexProps._indexName;
            _databaseName = indexProps._databaseName;
            _schemaName = indexProps._schemaName;
            _objectName = indexProps._objectName;
            _filter = indexProps._filter;
            _actionType = indexProps._actionType;
            _indexType = indexProps._indexType;
            _dropExistingIndex = indexProps._dropExistingIndex;
            _maxDop = indexProps._maxDop;
            // The file group ITrl is shared by reference with the source, not duplicated.
            _fileGroup = indexProps._fileGroup;
            _dataBaseVersionMajor = indexProps._dataBaseVersionMajor;
            _dataBaseVersionMinor = indexProps._dataBaseVersionMinor;

            _isPrimaryKey = indexProps._isPrimaryKey;
            _isUniqueConstraint = indexProps._isUniqueConstraint;
        }

        #endregion Ctors


        #region Change IndexType Methods

        void ChangeIndexType(EnumIndexType enumIndexType)
        {
        }

        #endregion Change IndexType Methods


        #region Public Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IndexProperties IndexPropertiesOriginal
        {
            get { return _origIndexProperties; }
            set { _origIndexProperties = value; }
        }
        [Browsable(false)]
        public bool IsLoading
        {
            get { return _isLoading; }
            set { _isLoading = value; }
        }
        [Browsable(false)]
        public EnumActionType ActionType
        {
            get { return _actionType; }
            private set { _actionType = value; }
        }

        [Browsable(false)]
        public string Database
        {
            get { return _databaseName; }
            set
            {
                // The equality check only skips a redundant store. No update event is raised here,
                // unlike the option setters further down.
                if (value != _databaseName)
                    _databaseName = value;
            }
        }
        [Browsable(false)]
        public string ObjectSchema
        {
            get { return _schemaName; }
            set
            {
                if (value != _schemaName)
                    _schemaName = value;
            }
        }
        [Browsable(false)]
        public string ObjectName
        {
            get { return _objectName; }
            set
            {
                if (value != _objectName)
                    _objectName = value;
            }
        }
        [Browsable(false)]
        public string IndexName
        {
            get { return _indexName; }
            set
            {
                if (value != _indexName)
                    _indexName = value;
            }
        }
        [Browsable(false)]
        public ArrayList MimeTypeData
        {
            get
            {
                // The first read queries the mime type names on Global.CurrentConnection, not on
                // the connection of Trl. Later reads return the cached list even if the connection
                // changes.
                if (_mimeTypeData == null)
                {
                    _mimeTypeData = new ArrayList();
                    Connection connection = Global.CurrentConnection;
                    string query = "Select MIME_TYPE_NAME from M_TEXT_ANALYSIS_MIME_TYPES";
                    ProxyCommand cmd = connection.CreateCommand(query);
                    // Reads every row and takes one string from column 0 of each. An empty result
                    // leaves an empty list, which is still cached, so the query is not repeated.
                    IDataReader dr = cmd.ExecuteReader();
                    while (dr.Read())
                    {
                        _mimeTypeData.Add(dr.GetString(0));
                    }
                }
                return _mimeTypeData;
            }

        }
        [Browsable(false)]
        public string ObjectSchemaOriginal
        {
            get
            {
                // With no original snapshot the current value is returned. Before an existing
                // index is loaded, the original and current names therefore compare equal.
                if (IndexPropertiesOriginal != null)
                    return IndexPropertiesOriginal.ObjectSchema;
                else  // initial state
                    return ObjectSchema;
            }
        }
        [Browsable(false)]
        public string ObjectNameOriginal
        {
            get
            {

                if (IndexPropertiesOriginal != null)
                    return IndexPropertiesOriginal.ObjectName;
                else  // initial state
                    return ObjectName;
            }
        }
        [Browsable(false)]
        public string IndexNameOriginal
        {
            get
            {
                if (IndexPropertiesOriginal != null)
                    return IndexPropertiesOriginal.IndexName;
                else  // initial state
                    return IndexName;
            }
        }
        [Browsable(false)]
        public string DatabaseOriginal
        {
            get
            {
                if (IndexPropertiesOriginal != null)
                    return IndexPropertiesOriginal.Database;
                else  // initial state
                    return Database;
            }
        }
        [Browsable(false)]
        public bool IsIndexTableNameChanged
        {
            get
            {
                bool bRes = false;
                // Only Alter compares against the snapshot. For Create or View the result is false
                // and IndexPropertiesOriginal is never touched, so it may be null then.
                if (_actionType == EnumActionType.Alter)
                    bRes = ObjectSchema != IndexPropertiesOriginal.ObjectSchema
                           ||
                           ObjectName != IndexPropertiesOriginal.ObjectName;
                return bRes;
            }
        }
        [Browsable(false)]
        public bool IsIndexDataBaseNameChanged
        {
            get
            {
                bool bRes = false;
                if (_actionType == EnumActionType.Alter)
                    bRes = _databaseName != IndexPropertiesOriginal.Database;
                return bRes;
            }
        }
        [Browsable(false)]
        public bool IsIndexNameChanged
        {
            get
            {
                bool bRes = false;
                // Example: renaming IX_A to IX_B gives true in Alter mode, and the same rename
                // gives false in Create mode.
                if (_actionType == EnumActionType.Alter)
                    bRes = _indexName != IndexPropertiesOriginal.IndexName;
                return bRes;
            }
        }
        [Browsable(false)]
        public bool DoesIndexTypeNeedChangeToNonClusteredOnInit
        {
            get
            {
                // Reads the original's private _indexType field directly. The result is true only
                // when altering an index whose original type is Clustered.
                bool bRes = (ActionType == EnumActionType.Alter)
                            && (IndexPropertiesOriginal._indexType == EnumIndexType.Clustered);

                return (bRes);
            }
        }
        [Browsable(false)]
        [PropertyOrder(20)]
        [GlobalizedCategory(" Basic Attributes")]
        [GlobalizedName("Index type")]
        public EnumIndexType IndexTypeBrowsable
        {
            // Hidden from the grid. Reading it returns IndexType, and assigning it has no effect.
            get { return IndexType; }
            set { }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IList NameUsingXMLIndexItems
        {
            get 
            {
                return _ilstNameUsingXMLIndexItems; 
            }
            set 
            {
                _ilstNameUsingXMLIndexItems = value;
            }
        }
        [Browsable(false)]
        public bool DropExistingIndex
        {
            get 
            {
                return _dropExistingIndex;
            }
            set
            {
                if (value != _dropExistingIndex)
                    _dropExistingIndex = value;
            }
        }


        [PropertyOrder(140)]
        [GlobalizedCategory("Storage")]
        [GlobalizedName("File Group_OLD")]  // keep FileGroup_OLD in case I will need get back to previous behavior
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [TrlEditor("FilegroupList", TrlDisplayType.IgnoreSchemaName, true)]
        [Browsable(false)]
        public ITrl FileGroupBrowsableOld
        {
            get 
            {
                return _fileGroup;
            }
            set
            {
                _fileGroup = value;
            }
        }

        [Browsable(false)]
        public IndexColumnsList IndexColumns
        {
            get { return _indexColumnList; }
        }
 
        [Browsable(false)]
        public int DataBaseVersionMajor
        {
            get { return _dataBaseVersionMajor; }
        }

        [Browsable(false)]
        public bool IsRecreateScriptGenerated
        {
            get { return isRecreateScriptGenerated; }
        }

        [Browsable(false)]
        public bool IsPrimaryKey
        {
            get { return _isPrimaryKey; }
            set
            {
                if (value != _isPrimaryKey)
                    _isPrimaryKey = value;
            }
        }

        [Browsable(false)]
        public bool IsUniqueConstraint
        {
            get { return _isUniqueConstraint; }
            set
            {
                if (value != _isUniqueConstraint)
                    _isUniqueConstraint = value;
            }
        }
        [Browsable(false)]
        public bool IsXML
        {
            get
            {
                // Like IsColumnStoreIndex, this tests the _indexType field, which only the copy
                // constructor assigns, rather than the IndexType property.
                return _indexType == EnumIndexType.XML;
            }
        }
        [Browsable(false)]
        public bool IsColumnStoreIndex
        {
            get
            {
                return _indexType == EnumIndexType.Columnstore;
            }
        }

        /// <summary>
        /// Builds the copy through the copy constructor, so only the fields that constructor lists
        /// carry over.
        /// </summary>
        public object Clone()
        {
            return new IndexProperties(this);
        }
        #endregion Public Properties


        #region Public methods

        /// <summary>
        /// Returns whether the condition for altering a clustered index held. The type change
        /// itself is left to ChangeIndexType.
        /// </summary>
        public bool ChangeIndexTypeToNonClusteredIfNeed()
        {
            bool bRes = DoesIndexTypeNeedChangeToNonClusteredOnInit;
            if (bRes)
                ChangeIndexType(EnumIndexType.Nonclustered);
            return (bRes);
        }

        #endregion Public methods


        #region Status and Idle Event Handlers

        /// <summary>
        /// Idle handlers for bar items. Both delegate to CheckIsXMLIndex and differ only in whether
        /// the flag is inverted before it becomes barItem.Enabled.
        /// </summary>
        public static void ActionEntryIdleHandler_CheckIsNotXMLIndex(DevExpress.XtraBars.BarItem barItem)
        {
            CheckIsXMLIndex(barItem, true);
        }

        public static void ActionEntryIdleHandler_CheckIsXMLIndex(DevExpress.XtraBars.BarItem barItem)
        {
            CheckIsXMLIndex(barItem, false);
        }

        /// <summary>
        /// Walks the data trls of the item's invocation point and stops at the first one whose
        /// connection major version is below 9 or that is an IndexTrl. If anything in the lookup
        /// throws, the empty catch leaves barItem.Enabled as it was.
        /// </summary>
        public static void CheckIsXMLIndex(DevExpress.XtraBars.BarItem barItem, bool bInvertCheck)
        {
            try
            {
                bool bChecked = false;
                UIActionEntry uiActionEntry = UIActionEntry.GetUIActionEntry(barItem);
                ITrl[] trls = uiActionEntry.UIInvocationPoint.GetDataTrls();
                if (trls != null)
                    foreach (ITrl trl in trls)
                    {
                        if (trl.Connection.Version.Major < 9)
                            break;
                        Quest.Toad.SAPHana.Trl.SAPHana.Index.IndexTrl indexTrl = trl as Quest.Toad.SAPHana.Trl.SAPHana.Index.IndexTrl;
                        if (indexTrl != null)
                            break;
                    }
                barItem.Enabled = bInvertCheck ? !bChecked : bChecked;
            }
            catch
            {
                // Do nothing
            }
        }


        #endregion Status and Idle Event Handlers


        #region Private methods  above
        private bool GetCreateIndexSpatialScript(StringBuilder sbScript, bool wDropExisting)
        {
            bool bExec = false;

            return bExec;
        }
        private string GetRelationIndexOptions()
        {
            return GetRelationIndexOptions(ActionType);
        }

        private string GetRelationIndexOptions(EnumActionType scriptActionType)
        {
            EnumActionType enumActionType = ActionType;
            // Switches ActionType to the requested script action while the builder is prepared,
            // then restores it before returning, so the instance keeps its own action type
            // afterwards.
            ActionType = scriptActionType;
            StringBuilder stbIndexOption = new StringBuilder(40);
            ActionType = enumActionType;

            return stbIndexOption.ToString();
        }

        private string GetSetIndexOption()
        {
            StringBuilder stbSetIndexOption = new System.Text.StringBuilder();
      
            return stbSetIndexOption.ToString();            
        }

        string CreateDropAndCreateIndexStatement()
        {
            isRecreateScriptGenerated = true;        // Set flag that drop/create script was generaated 

            StringBuilder strBuilder = new StringBuilder();
 
            return strBuilder.ToString();
        }

        /// <summary>
        /// Appends a comma and a newline, so the next option starts on its own line.
        /// </summary>
        private static void AddSpace_Comma_Newline(StringBuilder valueBuilder)
        {
            valueBuilder.Append(",\n");
        }

        /// <summary>
        /// Only the length of relOptions matters, so it must not be null. Non-empty options get
        /// ",\n" before DROP_EXISTING. An empty string opens a new "\nWITH\n" clause first.
        /// Example: with relOptions "" the command gains "\nWITH\nDROP_EXISTING".
        /// </summary>
        private void AddDropExistingParameter(StringBuilder command, string relOptions)
        {
            if (relOptions.Length > 0)
                AddSpace_Comma_Newline(command);
            else
                command.Append("\n").Append("WITH\n");

            command.Append("DROP_EXISTING");
        }

        #endregion Private methods

 
        /// <summary>
        /// Returns true only for the property name "MaxDopBrowsable". A null name and any other
        /// name give false.
        /// </summary>
        private bool OnIsEditableValue(string propName)
        {
            bool bResult = false;

            if (propName != null)
                switch (propName)
                {
                    case "MaxDopBrowsable":
                        bResult = true;
                        break;
                    default:
                        break;
                }

            return bResult;
        }

        [Browsable(false)]
        public string StorageFGTxt
        {
            // Fixed placeholders: StorageFGTxt always reads as empty and ignores assignments, and
            // AllowFGTxt is always false.
            get { return string.Empty; }
            set { }
        }
        [Browsable(false)]
        public bool AllowFGTxt
        {
            get { return false; }
        }
        [Browsable(false)]
        public EnumActionType ActionTypeObject
        {
            get
            {
                // Always View, whatever the value of _actionType.
                return EnumActionType.View;
            }
        }

        [Browsable(false)]
        public EnumIndexType IndexType
        {
            // Always Nonclustered. The _indexType field is not consulted.
            get { return EnumIndexType.Nonclustered; }
         
        }
        /// <summary>
        /// Get/Set Trl object
        /// </summary>
        [Browsable(false)]
        public ITrl Trl
        {
            get { return _trl; }
            set
            {
                // Only a different reference counts as a change.
                if (ReferenceEquals(_trl, value) == false)
                {
                    _trl = value;

                    // Clearing goes through the LanguageColumn setter, which raises
                    // OnPropertiesUpdated only if a column was selected. The column list that
                    // column came from is built from this Trl.
                    LanguageColumn = null;
                }
            }
        }

        #region Column attributes
        /// <summary>
        /// This option and the three after it store the value directly and raise no
        /// OnPropertiesUpdated, unlike the options that follow them.
        /// </summary>
        [GlobalizedName("Fuzzy Search")]
        [GlobalizedCategory(" Options")]
        [PropertyOrder(1)]
        [GlobalizedDescription("Specifies whether the fuzzy search index should be used.")]
        public EnumOnOff FuzzySearch
        {
            get
            {
                return _fuzzySearch;
            }
            set
            {
                _fuzzySearch = value;
            }
        }

        [GlobalizedName("Phrase Ratio")]
        [GlobalizedCategory(" Options")]
        [PropertyOrder(2)]
        [GlobalizedDescription("Specifies the percentage of the phrase index. Value must be between 0.0 and 1.0")]
        public float PhraseRatio
        {
            get
            {
                return _phraseRatio;
            }
            set
            {
                // Stored as given. This setter does not check the value against the range in the
                // description.
                _phraseRatio = value;
            }
        }

        [GlobalizedName("Search Only")]
        [GlobalizedCategory(" Options")]
        [PropertyOrder(3)]
        [GlobalizedDescription("If set to ON the original document content is not stored.")]
        public EnumOnOff SearchOnly
        {
            get
            {
                return _searchOnly;
            }
            set
            {
                _searchOnly = value;
            }
        }

        [GlobalizedName("Fast Preprocess")]
        [GlobalizedCategory(" Options")]
        [PropertyOrder(4)]
        [GlobalizedDescription("If set to ON, fast preprocessing is used, i.e. linguistic searches are not possible.")]
        public EnumOnOff FastPreprocess
        {
            get
            {
                return _fastPreprocess;
            }
            set
            {
                _fastPreprocess = value;
            }
        }

        [TrlEditor("ColumnList", TrlDisplayType.IgnoreSchemaName)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedName("Language Column")]
        [GlobalizedCategory(" Options")]
        [PropertyOrder(5)]
        [GlobalizedDescription("The language column.")]
        public ITrl LanguageColumn
        {
            get
            {
                return _languageColumnTrl;
            }
            set
            {
                // Choosing a non-null column forces FastPreprocess to Off. Clearing it to null
                // leaves FastPreprocess as it was. The update event fires once, after both
                // changes.
                if (ReferenceEquals(_languageColumnTrl, value) == false)
                {
                    _languageColumnTrl = value;

                    if (_languageColumnTrl != null)
                    {
                        FastPreprocess = EnumOnOff.Off;
                    }

                    OnPropertiesUpdated(this, new System.EventArgs());
                }
            }
        }


        /// <summary>
        /// The editor attribute names AnalysisLanguageList, the property further down that lists
        /// the selectable languages from Trl's connection. Only replacing the collection with
        /// another instance raises the update event. Adding items to the current collection
        /// bypasses this setter.
        /// </summary>
        [TrlCollectionEditor(true, "AnalysisLanguageList", TrlDisplayType.IgnoreSchemaName)]
        [Editor(typeof(TrlCollectionEditor), typeof(UITypeEditor))]
        [GlobalizedName("Language Detection")]
        [GlobalizedCategory(" Options")]
        [PropertyOrder(6)]
        [GlobalizedDescription("Set of languages to be considered for language detection.")]
        public TrlCollection LanguageDetection
        {
            get
            {
                return _analysisLanguageTrls;
            }
            set
            {
                if (ReferenceEquals(_analysisLanguageTrls, value) == false)
                {
                    _analysisLanguageTrls = value;
                    OnPropertiesUpdated(this, new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// Lists its choices through the ColumnList property, as LanguageColumn does, and shares
        /// PropertyOrder 5 with it.
        /// </summary>
        [TrlEditor("ColumnList", TrlDisplayType.IgnoreSchemaName)]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedName("Mime Type Column")]
        [GlobalizedCategory(" Options")]
        [PropertyOrder(5)]
        [GlobalizedDescription("Column where the mime-type of a document is specified.")]
        public ITrl MimeTypeColumn
        {
            get
            {
                return _mimeTypeColumnTrl;
            }
            set
            {
                if (ReferenceEquals(_mimeTypeColumnTrl, value) == false)
                {
                    _mimeTypeColumnTrl = value;

                    OnPropertiesUpdated(this, new System.EventArgs());
                }
            }
        }

        [GlobalizedName("Text Analysis")]
        [GlobalizedCategory(" Options")]
        [PropertyOrder(7)]
        [GlobalizedDescription("Enables text analysis capabilities on the indexed column.")]
        public EnumOnOff TextAnalysis
        {
            get
            {
                return _textAnalysis;
            }
            set
            {

                if (_textAnalysis != value)
                {
                    _textAnalysis = value;
                    OnPropertiesUpdated(this, new System.EventArgs());
                }
            }
        }

        /// <summary>
        /// The combo box is filled from the MimeTypeData property named in the attribute, so
        /// opening this editor triggers that property's one-time query.
        /// </summary>
        [ComboBox("MimeTypeData")]
        [Required(typeof(ComboBoxEditor))]
        [Editor(typeof(RequiredEditor), typeof(UITypeEditor))]
        [GlobalizedName("Mime Type")]
        [GlobalizedCategory(" Options")]
        [PropertyOrder(8)]
        [GlobalizedDescription("Specifies the default mime type used for preprocessing.")]
        public string MimeType
        {
            get
            {

                return _mimeType;

            }
            set
            {
                // String inequality compares values, so changing null to an empty string counts as
                // a change and raises the event.
                if (_mimeType != value)
                {
                    _mimeType = value;
                    OnPropertiesUpdated(this, new System.EventArgs());
                }
            }
        }
        /// <summary>
        /// Shares PropertyOrder 8 with MimeType.
        /// </summary>
        [GlobalizedName("Text Mining")]
        [GlobalizedCategory(" Options")]
        [PropertyOrder(8)]
        [GlobalizedDescription("Controls whether to enable text mining.")]
        public EnumOnOff TextMining
        {
            get
            {
                return _textMining;
            }
            set
            {
                if (_textMining != value)
                {
                    _textMining = value;
                    OnPropertiesUpdated(this, new System.EventArgs());
                }
            }
        }

        [GlobalizedName("Token Separators")]
        [GlobalizedCategory(" Options")]
        [PropertyOrder(9)]
        [GlobalizedDescription("Specifies a set of characters used for token separation. ")]
        public string TokenSeparators
        {
            get
            {
                return _tokenSeparators;
            }
            set
            {
                if (_tokenSeparators != value)
                {
                    _tokenSeparators = value;
                    OnPropertiesUpdated(this, new System.EventArgs());
                }
            }
        }
        [GlobalizedName("Text Mining Configuration")]
        [GlobalizedCategory(" Options")]
        [PropertyOrder(10)]
        [GlobalizedDescription("Specifies the name of a standard text mining configuration. ")]
        public string TextMiningConfiguration
        {
            get
            {
                return _textMiningConfiguration;
            }
            set
            {
                if (_textMiningConfiguration != value)
                {
                    _textMiningConfiguration = value;
                    OnPropertiesUpdated(this, new System.EventArgs());
                }
            }
        }

        [GlobalizedName("Text Mining Configuration Overlay")]
        [GlobalizedCategory(" Options")]
        [PropertyOrder(11)]
        [GlobalizedDescription("Specifies literal text mining configuration data that should override the text mining configuration file.")]
        public string TextMiningConfigurationOverlay
        {
            get
            {
                return _textMiningConfigurationOverlay;
            }
            set
            {
                if (_textMiningConfigurationOverlay != value)
                {
                    _textMiningConfigurationOverlay = value;
                    OnPropertiesUpdated(this, new System.EventArgs());
                }
            }
        }

        [GlobalizedName("Configuration")]
        [GlobalizedCategory(" Options")]
        [PropertyOrder(12)]
        [GlobalizedDescription("Specifies the name of a standard text analysis configuration. ")]
        public string Configuration
        {
            get
            {
                return _configuration;
            }
            set
            {
                if (_configuration != value)
                {
                    _configuration = value;
                    OnPropertiesUpdated(this, new System.EventArgs());
                }
            }
        }
   
        /// <summary>
        /// Plain setter with no event. PropertyFilter hides this in Create mode at every version.
        /// In View mode it is shown only when the index's ExtraData.IsSyn is false.
        /// </summary>
        [GlobalizedName("Queue command")]
        [GlobalizedCategory(" Queue Command")]
        [PropertyOrder(1)]
        [GlobalizedDescription("Queue command.")]
        public EnumQueueCommand QueueCommand
        {
            get
            {
                return queueCommand;
            }
            set
            {
                queueCommand = value;
            }
        }

        [Browsable(false)]
        public ITrl ColumnList
        {
            get
            {
                // Builds a new ColumnListTrl on every read from the current Trl: the parser's
                // Schema, the Trl name and Extra[0], with the object type fixed as "Table". Trl
                // must be set before a column editor asks for this.
                ColumnListTrl trl = new ColumnListTrl(null, this.Trl.Parser.Schema, this.Trl.Name, this.Trl.Parser.Extra[0], "Table", this.Trl.Connection);
                return trl;
            }
        }

        [Browsable(false)]
        public ITrl AnalysisLanguageList
        {
            get
            {
                // Builds a new list object on every read, bound to the connection of Trl, so Trl
                // must be set first.
                Quest.Toad.SAPHana.Trl.SAPHana.Language.AnalysisLanguageListTrl trl = new Quest.Toad.SAPHana.Trl.SAPHana.Language.AnalysisLanguageListTrl(this.Trl.Connection);
                return trl;
            }
        }

        #endregion

        #region Property visibility

        /// <summary>
        /// The version comes from Trl's connection, or from Global.CurrentConnection when Trl is
        /// null. From 1.0.120 upward the most options are available. From 1.0.110 up to 1.0.120,
        /// TextMiningConfigurationOverlay is also hidden. Below 1.0.110, the text analysis, text
        /// mining, mime type, token separator and configuration options are hidden too.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            DatabaseVersion db_version = _trl != null ? _trl.Connection.Version : Global.CurrentConnection.Version;

            if (db_version >= new DatabaseVersion("1.0.120"))
            {
                // View shows only a short list of properties. QueueCommand casts _trl to
                // FTIndexTrl, so in View mode Trl must be of that type when QueueCommand is
                // filtered.
                if (_actionType == EnumActionType.View)
                {
                    switch (oProp.Name)
                    {
                        case "QueueCommand":
                            return !((Quest.Toad.SAPHana.Trl.SAPHana.FTIndex.FTIndexTrl)_trl).ExtraData.IsSyn;

                        case "PhraseRatio":
                        case "FuzzySearch":
                        case "TextMining":
                        case "TextMiningConfiguration":
                        case "TextMiningConfigurationOverlay":
                            return true;

                        default:
                            return false;
                    }

                }
                else if (_actionType == EnumActionType.Create)
                {
                    // Create at this version shows everything except QueueCommand.
                    switch (oProp.Name)
                    {
                        case "QueueCommand":
                            return false;
                        default:
                            return true;
                    }
                }
            }
            else if (db_version >= new DatabaseVersion("1.0.110") && db_version < new DatabaseVersion("1.0.120"))
            {
                if (_actionType == EnumActionType.View)
                {

                    switch (oProp.Name)
                    {
                        case "QueueCommand":
                            return !((Quest.Toad.SAPHana.Trl.SAPHana.FTIndex.FTIndexTrl)_trl).ExtraData.IsSyn;

                        case "PhraseRatio":
                        case "FuzzySearch":
                        case "TextMining":
                        case "TextMiningConfiguration":
                            return true;
                        default:
                            return false;
                    }
                    
                }
                else if (_actionType == EnumActionType.Create)
                {
                    // Example: version 1.0.115 fails the first test and passes this range. In
                    // Create mode TextMiningConfigurationOverlay and QueueCommand are then hidden,
                    // and every other property is shown.
                    switch (oProp.Name)
                    {
                        case "TextMiningConfigurationOverlay":
                        case "QueueCommand":
                            return false;
                        default:
                            return true;
                    }
                }
            }
            else  if (db_version < new DatabaseVersion("1.0.110"))
            {
                if (_actionType == EnumActionType.View)
                {

                    // Before 1.0.110, View shows only PhraseRatio, FuzzySearch and, when IsSyn is
                    // false, QueueCommand.
                    switch (oProp.Name)
                    {
                        case "QueueCommand":
                            return !((Quest.Toad.SAPHana.Trl.SAPHana.FTIndex.FTIndexTrl)_trl).ExtraData.IsSyn;

                        case "PhraseRatio":
                        case "FuzzySearch":
                            return true;
                        default:
                            return false;
                    }

                }
                else if (_actionType == EnumActionType.Create)
                {
                    // Before 1.0.110, Create still shows the basic options, such as FuzzySearch,
                    // PhraseRatio, SearchOnly, FastPreprocess, the language and mime type columns,
                    // and LanguageDetection.
                    switch (oProp.Name)
                    {
                        case "TextMining":
                        case "TextMiningConfiguration":
                        case "TextMiningConfigurationOverlay":
                        case "TokenSeparators":
                        case "MimeType":
                        case "Configuration":
                        case "TextAnalysis":
                        case "QueueCommand":
                            return false;
                        default:
                            return true;
                    }
                }
            }
            // Reached for action types other than View and Create, including Alter, and for any
            // version that no branch matched. The property is then shown.
            return true;
        }
        #endregion
    }
}
