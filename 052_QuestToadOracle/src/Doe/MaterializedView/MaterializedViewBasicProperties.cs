/*
 * Holds the settings of one materialized view for a property grid. The category, name and order
 * attributes lay out the rows, and the ForceReadOnly and PropertyFilter overrides decide, by
 * property name, whether a row is read-only or shown. Those decisions depend on the action, the
 * build mode, the organization, the parallel setting and a few flags. Most setters do nothing when
 * the value is unchanged; several then call OnPropertiesUpdated, and BuildMode, UsingIndex,
 * Overflow and MaterializedViewType also raise ChangePages. Column names and column details are
 * replaced together through ChangeColumnList, and Clone copies through the copy constructor.
 */
using System;
using System.Collections;

using System.ComponentModel;

using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Services;
using Quest.Toad.Trl;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Oracle.Trl.MaterializedViews;
using Quest.Toad.Oracle.Doe.Common.Attributes.Physical;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.MaterializedView.Common;
using Quest.Toad.Oracle.Doe.MaterializedView.Editors;
using Quest.Toad.Oracle.Doe.MaterializedView.Enums;
using Quest.Toad.Oracle.Doe.Partitions;
using Quest.Toad.Oracle.Doe.Table.Common.Editors;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Doe.Table.Additional;

namespace Quest.Toad.Oracle.Doe.MaterializedView
{
	/// <summary>
	/// Basic properties of a materialized view.
	/// </summary>
	public sealed class MaterializedViewBasicProperties : GlobalizedObject, ICloneable
	{
		#region Variables
		/// <summary>
		/// Supplies the Location compared by the equality operator and is handed to ClusterEditor
		/// whenever ClusterName is read.
		/// </summary>
		private MaterializedViewTrl _mviewTrl;		

        private MaterializedViewUsingIndexEnum _usingIndex;	
		private MaterializedViewBuildModeEnum _buildMode;
		private EnumParallel _parallel;
		private EnumLogging _logging;
		private EnumCache _cache;
		private EnumCompression _compress;
		
        /// <summary>
        /// Only decides whether the ForUpdate row is shown; it is not copied or compared.
        /// </summary>
        private bool _showForUpdate = false;

		private bool _forUpdate;
        private bool _enableQueryRewrite;
        private bool _keyCompression;
        private bool _overflow;
        /// <summary>
        /// Drives only ForceReadOnly for the Overflow row; setting it raises no notification.
        /// </summary>
        private bool _overflowReadOnly;

		#endregion

		/// <summary>
		/// Handlers are kept in the base Events list under the static changePagesEvent key.
		/// UsingIndex passes UsingIndexChangedEventArgs, but BuildMode, Overflow and
		/// MaterializedViewType pass null arguments, so a handler must accept null e.
		/// </summary>
		public event EventHandler<UsingIndexChangedEventArgs> ChangePages
		{
			add { base.Events.AddHandler(changePagesEvent, value); }
			remove { base.Events.RemoveHandler(changePagesEvent, value); }
		}
		private static readonly object changePagesEvent = new object();
				
		#region Constructors

		/// <summary>
		/// Standard constructor
		/// </summary>
		public MaterializedViewBasicProperties(MaterializedViewTrl mviewTrl, EnumActionType action)
		{
			// Only the translator and action are set here; every other field keeps its initializer
			// or enum default.
			_mviewTrl = mviewTrl;
            _action = action;
		}

		/// <summary>
		/// Copy constructor
		/// </summary>
		public MaterializedViewBasicProperties(MaterializedViewBasicProperties mviewProps)
		{
			_name = mviewProps._name;
			_schemaName = mviewProps._schemaName;
			_mviewTrl = mviewProps._mviewTrl;
			_action = mviewProps._action;
			_usingIndex = mviewProps._usingIndex;
			_buildMode = mviewProps._buildMode;
            _organization = mviewProps._organization;
            _prebuiltType = mviewProps._prebuiltType;
			_parallel = mviewProps._parallel;
			_logging = mviewProps._logging;
			_degree = mviewProps._degree;
			_cache = mviewProps._cache;
			_compress = mviewProps._compress;
			_forUpdate = mviewProps._forUpdate;
            _enableQueryRewrite = mviewProps._enableQueryRewrite;
            _clusterName = mviewProps._clusterName;
            _clusterColumnsList = mviewProps._clusterColumnsList;
            _thresholdPct = mviewProps._thresholdPct;
            _keyCompression = mviewProps._keyCompression;
            _columnsForKeyCompression = mviewProps._columnsForKeyCompression;			
            _overflow = mviewProps._overflow; 
            _includeColumn = mviewProps._includeColumn;
			_lastRefreshDate = mviewProps._lastRefreshDate;	
			// ArrayList.Clone gives the copy its own list, so a later ChangeColumnList on either
			// object leaves the other's names intact; the stored items themselves are shared.
			_allMviewColumns = (ArrayList)mviewProps._allMviewColumns.Clone();
		}
		#endregion

		#region Comparible Implementation

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public override bool Equals(object obj)
		{
			MaterializedViewBasicProperties item = obj as MaterializedViewBasicProperties;
			if (item == null)
				return false;
			
			// Delegates to the == operator below, so two distinct objects with equal compared
			// fields count as equal.
			return item == this;
		}

		public static bool operator ==(MaterializedViewBasicProperties lhs, MaterializedViewBasicProperties rhs)
		{
			// Returns false as soon as either side is null.
			if ((Object)lhs == null || (Object)rhs == null)
			{
				return false;
			}
			if ((Object)lhs == (Object)rhs)
			{
				return true;
			}

			// The translators are compared only by their Location, and the strings by value.
			return (lhs._name == rhs._name
				&& lhs._schemaName == rhs._schemaName
				&& lhs._mviewTrl.Location == rhs._mviewTrl.Location
				&& lhs._action == rhs._action
				&& lhs._usingIndex == rhs._usingIndex
				&& lhs._buildMode == rhs._buildMode
                && lhs._organization == rhs._organization
                && lhs._prebuiltType == rhs._prebuiltType
                && lhs._parallel == rhs._parallel
				&& lhs._logging == rhs._logging
				&& lhs._degree == rhs._degree
				&& lhs._cache == rhs._cache
				&& lhs._compress == rhs._compress
				&& lhs._forUpdate == rhs._forUpdate
                && lhs._enableQueryRewrite == rhs._enableQueryRewrite
                && lhs._clusterName== rhs._clusterName
                && lhs._clusterColumnsList == rhs._clusterColumnsList
                && lhs._thresholdPct == rhs._thresholdPct 
                && lhs._keyCompression== rhs._keyCompression
                && lhs._columnsForKeyCompression == rhs._columnsForKeyCompression
				&& lhs._overflow == rhs._overflow
                && lhs._includeColumn == rhs._includeColumn
                && lhs._lastRefreshDate == rhs._lastRefreshDate);
		}

		public static bool operator !=(MaterializedViewBasicProperties lhs, MaterializedViewBasicProperties rhs)
		{
			return !(lhs == rhs);
		}
		#endregion
		#region Properties
        /// <summary>
        /// Read only by Quote; with the initial true, Quote always passes values through
        /// DoeUtils.QuoteSql.
        /// </summary>
        private bool _toQuote = true;
	    
        #region Variables
     
        
		/// <summary>
		/// Alter makes RefreshDate visible and BuildMode, KeyCompression and UsingIndex read-only;
		/// Create is the starting state.
		/// </summary>
		private Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType _action = Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Create;
		private string _name = string.Empty;
	  	private string _schemaName = string.Empty;                    
	  	
		
		private MaterializedViewOrganizationEnum _organization = MaterializedViewOrganizationEnum.OrganizationHeap;


		private string _query = string.Empty;
        private MaterializedViewPrebuiltTypeEnum _prebuiltType = MaterializedViewPrebuiltTypeEnum.WithoutReducedPrecision;
		/// <summary>
		/// DoeUtils.DefaultValueString is the same fallback that grepStringDefault returns for
		/// unusable Degree input.
		/// </summary>
		private string _degree = DoeUtils.DefaultValueString;
	    	   
		/// <summary>
		/// Column names only; these fill the choice lists of the cluster-columns and include-column
		/// editors.
		/// </summary>
		private ArrayList _allMviewColumns = new ArrayList();
		/// <summary>
		/// Holds MaterializedViewColumnProperty items, which MviewColumnsCollection casts each
		/// entry to.
		/// </summary>
		private ArrayList _columnsInfoList = new ArrayList();
        /// <summary>
        /// Reused across reads of MviewColumnsCollection instead of being recreated.
        /// </summary>
        private ColumnObjectCollection _columnsInfoCollection = new ColumnObjectCollection();
		private string _clusterName = string.Empty;
		private string _clusterColumnsList = string.Empty;
		/// <summary>
		/// Kept as text; unlike Degree and ColumnsForKeyCompression, its setter does no digit
		/// filtering.
		/// </summary>
		private string _thresholdPct = "0";
		private string _columnsForKeyCompression = "0";
		private string _includeColumn = string.Empty;
		private string _lastRefreshDate = string.Empty;


		#endregion
		
        /// <summary>
        /// Replaces the materialized view column lists and notifies about the change
        /// </summary>
        public void ChangeColumnList(ArrayList columnNames, ArrayList columns)
        {
            // Both selections name columns from the old list, so they are reset first; each setter
            // raises OnPropertiesUpdated only if its value was not already empty.
            IncludeColumn = ClusterColumnsList = string.Empty;
            // The lists are cleared and refilled in place, so code that already holds them through
            // MviewColumnsNamesList, MviewColumnsList or an EditorData.ValuesList sees the new
            // contents.
            _allMviewColumns.Clear();            
            _allMviewColumns.AddRange(columnNames);
            _columnsInfoList.Clear();
            _columnsInfoList.AddRange(columns);
            OnPropertiesUpdated(this, null);
        }

        public string GetMaterializedViewName()
        {
            return Name;
        }

		#region Not Browseble Properties       
	    [Browsable(false)]
		public MaterializedViewTrl Trl
		{
			get {return _mviewTrl;}
			set {_mviewTrl = value;}
		}
        
        [Browsable(false)]
        public EnumActionType ActionType
        {
            get { return _action; }
            set
            {
                if (value != _action)
                {
                    _action = value;
                }
            }
        }

        [Browsable(false)]
        public ArrayList MviewColumnsList
        {
            get { return _columnsInfoList; }
        }

        [Browsable(false)]
        public ColumnObjectCollection MviewColumnsCollection
        {
            get
            {
                // Every read rebuilds the same shared instance from MviewColumnsList, so a
                // collection returned earlier changes too. An entry that is not a
                // MaterializedViewColumnProperty makes the foreach cast throw.
                _columnsInfoCollection.Clear();
                foreach (MaterializedViewColumnProperty info in MviewColumnsList)
                {
                    _columnsInfoCollection.Add(new ColumnObject(info.ColumnName, info.DataType));
                }
                return _columnsInfoCollection;
            }
        }

        public ColumnObjectCollection GetMviewColumnsCollection()
        {
            return MviewColumnsCollection;
        }

        [Browsable(false)]
        public ArrayList MviewColumnsNamesList
        {
            get { return _allMviewColumns; }
        }

		[Browsable(false)]
		public MaterializedViewOrganizationEnum MaterializedViewType
        {
			get {return _organization;}
			// Unlike the other setters, the notifications below fire even when the value is
			// unchanged, so assigning the current organization still refreshes visibility and
			// pages.
			set 
			{
				if (value != _organization)
				{
					_organization = value;
				}
                OnPropertiesUpdated(this, null);
                ((EventHandler<UsingIndexChangedEventArgs>)Events[changePagesEvent])?.Invoke(this, null);
            }			
		}

		[Browsable(false)]
		public string Name
		{
			get {return _name;}
			set {if (value != _name) {_name = value;}}
		}
        
        [Browsable(false)]
        public string SchemaName
		{
            get { return _schemaName; }
            set { if (value != _schemaName) { _schemaName = value; } }
        }

		[Browsable(false)]
		public string Query
		{
			get { return _query; }
			set { if (value != _query) { _query = value; } }
		}

		#endregion
        #region Browsable Properties

		/// <summary>
		/// PropertyChange(true) marks this, UsingIndex and Parallel. Changing BuildMode alters
		/// which Cache, Parallel, Logging, PrebuiltType and Compress rows are shown.
		/// </summary>
		[GlobalizedCategory("Build"), GlobalizedName("Build Mode"), PropertyOrderAttribute(10), PropertyChange(true)]
		public MaterializedViewBuildModeEnum BuildMode 
		{
			get {return _buildMode;}
			set 
			{
				if (value != _buildMode)
				{
					_buildMode = value;
                    OnPropertiesUpdated(this, null);
                    ((EventHandler<UsingIndexChangedEventArgs>)Events[changePagesEvent])?.Invoke(this, null);                        
				}
			}
		}

		[GlobalizedCategory("Build"), GlobalizedName("Prebuild type"), PropertyOrderAttribute(20)]
        public MaterializedViewPrebuiltTypeEnum PrebuiltType
		{
            get { return _prebuiltType; }
			set 
			{
                if (value != _prebuiltType)
				{					
                    _prebuiltType = value;
				}
			}
		}		

		[GlobalizedCategory("General"), GlobalizedName("Using Index"), PropertyOrderAttribute(80), PropertyChange(true)]
		public MaterializedViewUsingIndexEnum UsingIndex 
		{
			get {return _usingIndex;}
			set 
			{
				if (value != _usingIndex)
				{
					_usingIndex = value;
                    ((EventHandler<UsingIndexChangedEventArgs>)Events[changePagesEvent])?.Invoke(this, new UsingIndexChangedEventArgs(_usingIndex));
                }
			}
		}

		[GlobalizedCategory("General"), GlobalizedName("Parallel"), PropertyOrderAttribute(10), PropertyChange(true),
		 Editor(typeof(SmartEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public EnumParallel Parallel 
		{
			get {return _parallel;}
			set 
			{
				if (_parallel != value)
				{
					_parallel = value;
					// Degree is shown only while Parallel is EnumParallel.Parallel, so the grid
					// has to be refreshed when this changes.
					OnPropertiesUpdated(this, null);
				}
			}
		}

		[GlobalizedCategory("General"), GlobalizedName("Degree"), PropertyOrderAttribute(20),
		 Editor(typeof(PhysicalAttributesFieldEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string Degree 
		{
			get {return _degree;} 
			set
			{
				// Input is normalised before comparison. If RemoveNonNumber yields "007", it is
				// stored as "7"; if it yields nothing or a number too big for Int32,
				// DefaultValueString is stored.
				string newValue = grepStringDefault(value);
				if (_degree != newValue)
				{
					_degree = newValue;
				}
			}
		}
		
		[GlobalizedCategory("General"), GlobalizedName("Logging"), PropertyOrderAttribute(40), 
		 Editor(typeof(SmartEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public EnumLogging Logging 
		{
			get {return _logging;}
			set 
			{
				if (_logging != value)
				{
					_logging = value;
				}				
			}
		}

		[GlobalizedCategory("General"), GlobalizedName("Cache"), PropertyOrderAttribute(50), 
		 Editor(typeof(SmartEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public EnumCache Cache
		{
			get {return _cache;}
			set 
			{
				if (_cache != value)
				{
					_cache = value;
				}				
			}
		}

		[GlobalizedCategory("General"), GlobalizedName("Compress"), PropertyOrderAttribute(70),
		 Editor(typeof(SmartEnumEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public EnumCompression Compress 
		{
			get {return _compress;}
			set 
			{
				if (_compress != value)
				{
					_compress = value;
				}				
			}
		}


        [Browsable(false)]
        public bool ShowForUpdate
        {
            get { return _showForUpdate; }
            set
            {
                if (value != _showForUpdate)
                {
                    _showForUpdate = value;
                    OnPropertiesUpdated(this, null);
                }
            }
        }

		[GlobalizedCategory("General"), GlobalizedName("Allow update"), PropertyOrderAttribute(90)]
		public bool ForUpdate
		{
			get { return _forUpdate; }
			set 
			{ 
				if (value != _forUpdate)
				{
					_forUpdate = value;
                    OnPropertiesUpdated(this, null);
				}	
			}
		}

		[GlobalizedCategory("General"), GlobalizedName("Enable Query Rewrite"), PropertyOrderAttribute(100)]
		public bool EnableQueryRewrite
		{
			get { return _enableQueryRewrite; }
			set { if (_enableQueryRewrite != value) { _enableQueryRewrite = value; } }
		}
		

		[GlobalizedCategory("Cluster properties"), GlobalizedName("Cluster"), PropertyOrderAttribute(180), Editor(typeof(ClusterEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string ClusterName
		{
			// Reading the value also sets the static ClusterEditor.ITrl to this object's
			// translator, so the editor sees whichever instance the grid read last.
			get {ClusterEditor.ITrl = _mviewTrl; return _clusterName;}
			set {if (_clusterName != value) {_clusterName = value;}}
		}

		[GlobalizedCategory("Cluster properties"), GlobalizedName("Columns"), PropertyOrderAttribute(190), Editor(typeof(ColumnEnrolmentEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public EditorData ClusterColumnsListEdit
		{
			get 
			{ 
				// Wraps the current comma-free or listed text together with all column names as
				// the choice list; the titles are passed through Global.GetString.
				EditorData oData = new EditorData(ClusterColumnsList); 
				oData.ObjectValue = ClusterColumnsList; 
				oData.ValuesList = _allMviewColumns; 
				oData.CommonTitle = Quest.Toad.Util.Global.GetString("Select columns"); 
				oData.Title1 = Quest.Toad.Util.Global.GetString("Source columns:"); 
				oData.Title2 = Quest.Toad.Util.Global.GetString("Destination columns:");
				return oData;
			}
			// Stores the editor's result as text through ClusterColumnsList, so its update
			// notification still fires.
			set {ClusterColumnsList = value.ToString();}			
		}

		[Browsable(false)]
		public string ClusterColumnsList 
		{	
			get {return _clusterColumnsList;} 
			set 
			{
				if (_clusterColumnsList != value)
				{	
					_clusterColumnsList = value;
                    OnPropertiesUpdated(this, null);
				}
			}
		}

		[GlobalizedCategory("Index Organized Parameters"), GlobalizedName("Threshold Pct"), PropertyOrderAttribute(110)]
		public string ThresholdPct
		{			
			get {return _thresholdPct;} 
			set { if (value != _thresholdPct) { _thresholdPct = value; } }
		}
		
		[GlobalizedCategory("Index Organized Parameters"), GlobalizedName("Key Compression"), PropertyOrderAttribute(120)]
		public bool KeyCompression
		{
			get {return _keyCompression;} 
			set 
			{ 
				if (_keyCompression != value) 
				{	
					_keyCompression = value;
                    // ColumnsForKeyCompression is shown only while this is true, hence the
                    // refresh.
                    OnPropertiesUpdated(this, null);
				} 
			}
		}

		[GlobalizedCategory("Index Organized Parameters"), GlobalizedName("Columns For Key Compression"), PropertyOrderAttribute(130)]
		public string ColumnsForKeyCompression
		{
			get {return _columnsForKeyCompression;}
			set 
			{ 
				// For example, digits "3" are stored as "3"; empty digits or a number that
				// overflows Int32 are stored as "0".
				string newValue = grepInteger(value);
				if (_columnsForKeyCompression != newValue) 
				{	
					_columnsForKeyCompression = newValue;
				} 
			}
		}
		
		[GlobalizedCategory("Index Organized Parameters"), GlobalizedName("Overflow"), PropertyOrderAttribute(140)]
		public bool Overflow
		{
			get {return _overflow;} 
			set 
			{
				if (_overflow != value)
				{
					_overflow = value;
					// The IncludeColumnEdit row depends on this flag, so the grid is refreshed and
					// pages are notified with null arguments.
					OnPropertiesUpdated(this, null);
                    ((EventHandler<UsingIndexChangedEventArgs>)Events[changePagesEvent])?.Invoke(this, null);
                }
			}
		}		

        [Browsable(false)]
        public bool OverflowReadOnly 
        {
            get { return _overflowReadOnly; } 
            set 
            {
                if (value != _overflowReadOnly) 
                { 
                    _overflowReadOnly = value; 
                } 
            }
        }

		[GlobalizedCategory("Index Organized Parameters"), GlobalizedName("Include Column"), PropertyOrderAttribute(150), Editor(typeof(DropDownEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public EditorData IncludeColumnEdit
		{	
			get
			{
				// Offers every column name in a drop-down, with the current IncludeColumn as the
				// selected value.
				EditorData oData	= new EditorData(IncludeColumn); 
				oData.ObjectValue	= IncludeColumn; 
				oData.ValuesList	= _allMviewColumns; 
				return oData;
			}
			// A null value throws here, because ToString is called on it.
			set {IncludeColumn = value.ToString();}
		}

		[Browsable(false)]
		public string IncludeColumn
		{
			get {return _includeColumn;}
			set {if (_includeColumn != value) {_includeColumn = value;OnPropertiesUpdated(this, null);}}
		}
		
		[GlobalizedCategory("Last Refresh"), GlobalizedName("Last Date"), PropertyOrderAttribute(200)]
		public string RefreshDate
		{
			get { return _lastRefreshDate; }
			// No change check and no notification; the row is always read-only in the grid.
			set { _lastRefreshDate = value; }
		}

        #endregion
        #endregion

        #region Protected methods

		protected override bool ForceReadOnly(System.ComponentModel.PropertyDescriptor oProp)
		{
			// Any property name not listed stays editable.
			bool isReadOnly = false;

			switch (oProp.Name)
			{
				case "RefreshDate" :
					isReadOnly = true;
                    break;				
                case "BuildMode":
                case "KeyCompression":
                case "UsingIndex":
                    isReadOnly = (_action == EnumActionType.Alter);
                    break;
                case "Overflow" :
                    isReadOnly = (_overflowReadOnly);
					break;
				default:
					break;
			}
			return isReadOnly;
		}
		
        protected override bool PropertyFilter(System.ComponentModel.PropertyDescriptor oProp)
		{
			// Visibility is recomputed from current state each time the grid asks for descriptors,
			// which is why dependent setters call OnPropertiesUpdated.
			return SetPropertyVisible(oProp.Name);
		}
        #endregion

        #region Private methods
		private bool SetPropertyVisible(string propName)
		{
			// Names not listed, such as BuildMode, UsingIndex or EnableQueryRewrite, stay visible
			// unless marked Browsable(false).
			bool isVisible = true;
			switch (propName)
			{
				case "RefreshDate" :
					isVisible = _action == EnumActionType.Alter;
					break;				
				case "Degree" :
					isVisible = (EnumParallel.Parallel == _parallel);
					break;
				case "Cache" :
					// For example, with a Prebuilt build mode, or an index organization with any
					// build mode, Cache is hidden.
					isVisible = ((MaterializedViewBuildModeEnum.Prebuilt != _buildMode) && 
                        (_organization != MaterializedViewOrganizationEnum.OrganizationIndex));
					break;
				case "Parallel" :
				case "Logging" :
					isVisible = (MaterializedViewBuildModeEnum.Prebuilt != _buildMode);
					break;
                case "PrebuiltType":
                    isVisible = (MaterializedViewBuildModeEnum.Prebuilt == _buildMode);
                    break;
				case "ThresholdPct" :
				case "KeyCompression" :
				case "Overflow" :
					isVisible = (_organization == MaterializedViewOrganizationEnum.OrganizationIndex);
					break;
				case "ColumnsForKeyCompression" :
					// Both conditions are needed: with index organization but KeyCompression
					// false, the column count row stays hidden.
					isVisible = _organization == MaterializedViewOrganizationEnum.OrganizationIndex && KeyCompression;
					break;
				case "IncludeColumnEdit" :
					isVisible = _organization == MaterializedViewOrganizationEnum.OrganizationIndex && Overflow;
					break;
				case "ClusterName" :
				case "ClusterColumnsListEdit":
					isVisible = _organization == MaterializedViewOrganizationEnum.Cluster;
					break;
				case "Compress" :
					// For example, heap organization with a Prebuilt build mode hides Compress,
					// and cluster organization hides it with any build mode.
					isVisible = ((MaterializedViewOrganizationEnum.OrganizationHeap == _organization) && (MaterializedViewBuildModeEnum.Prebuilt != _buildMode) );
					break;
				case "ForUpdate":
					isVisible = _showForUpdate;
                    break;
				default:
					break;
			}
			return isVisible;
		}

		private string Quote(string value)
		{
			if (_toQuote)
				value = DoeUtils.QuoteSql(value);
			return value;
		}

		private MaterializedViewOrganizationEnum DefineMviewType(TablePhysicalInfoTrl physTrl)
		{
			// Stays heap when no row matches Name, or when the matching row is neither
			// index-organized nor clustered.
			MaterializedViewOrganizationEnum mviewType = MaterializedViewOrganizationEnum.OrganizationHeap;

						
			foreach (Quest.FastData.FastRow row in physTrl.FastTable.Rows)
			{
				// Table names are trimmed and compared case-insensitively; only the first matching
				// row is examined, because every branch then breaks.
				if (string.Compare(ReadField(row, "TABLE_NAME",string.Empty).ToString().Trim(), Name.Trim(), true) == 0)
				{
					string clusterName = string.Empty;
					string iotType = string.Empty;
					clusterName = DataRowFieldToString(row, "CLUSTER_NAME");
					iotType = DataRowFieldToString(row, "IOT_TYPE");
					
					// Both IOT and IOT_OVERFLOW count as index organization, and this check comes
					// before the cluster name, so it wins if both are set.
					if(string.Compare(iotType, "IOT_OVERFLOW", true) == 0 || 
						string.Compare(iotType, "IOT", true) == 0)
					{                        
                        mviewType = MaterializedViewOrganizationEnum.OrganizationIndex;
						break;
					}
					else if(string.IsNullOrEmpty(clusterName))
					{
						break;
					}

					mviewType = MaterializedViewOrganizationEnum.Cluster;
					break;
				}
			}
			
			return mviewType;
		}

		private bool EnableCompression(DatabaseVersion dbVersion)
		{
			bool result = false;
			// For example, 10.x gives true, 9.2 gives true and 9.0 gives false; any other major
			// version, lower or higher, gives false.
			if (dbVersion.Major == 10)
			{
				result = true;
			}
			else if (dbVersion.Major == 9)
			{
				result = (dbVersion.Minor >= 2);
			}
			
			return result;
		}

		/// <summary>
		/// Convert string value of data row to string 
		/// </summary>
		/// <param name="dataRow">Data row</param>
		/// <param name="fieldName">Name of field</param>
		private string DataRowFieldToString(Quest.FastData.FastRow dataRow, string fieldName)
		{
			string result = "";
			try
			{
				// A missing field or a null value throws here; the exception is swallowed and ""
				// is returned.
				result = dataRow[fieldName].ToString().Trim();
			}
			catch{}

			return result;
		}
		
        /// <summary>
        /// Read value from data row
        /// </summary>
        /// <param name="DR">Data row</param>
        /// <param name="fieldName">Name of field</param>
        /// <param name="defaultValue">Default value</param>
        private object ReadField(Quest.FastData.FastRow DR, string fieldName, object defaultValue)
		{
			object result = defaultValue;
			try
			{
				result = DR[fieldName];
			}
			catch
			{
			}

			// Both a throwing indexer and a null field value fall back to defaultValue.
			return result == null ? defaultValue : result;
		}
		/// <summary>
		/// Processes number string, if string not contains number, value = DoeUtils.DefaultValueString.
		/// </summary>
		private string grepStringDefault(string str)
		{
			string defaultValue = DoeUtils.DefaultValueString;
			// str must not be null, because ToCharArray is called before any check.
			string radix = DoeUtils.RemoveNonNumber(str.ToCharArray());
			if (string.IsNullOrEmpty(radix))
				return defaultValue;

			int number = -1;
			try
			{
				// A digit run too long for Int32 throws OverflowException; number then stays -1,
				// so the default is returned.
				number = Int32.Parse(radix);
			}
			catch{}
			if (number >= 0)
			{
				return number.ToString();
			}

			return defaultValue;
		}

		/// <summary>
		/// Processes number string, if string not contains number, value = 0.
		/// </summary>
		private string grepInteger(string str)
		{
			string defaultValue = "0";
			string radix = DoeUtils.RemoveNonNumber(str.ToCharArray());
			if (string.IsNullOrEmpty(radix))
				radix = defaultValue;

			int number = -1;
			try
			{
				number = Int32.Parse(radix);
			}
			catch{}
			if (number >= 0)
			{
				radix = number.ToString();
			}
			else
			{
				// Reached only when the parse failed, for example on overflow, since the filtered
				// digits cannot form a negative number.
				radix = defaultValue;
			}
			return radix;
		}

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            // Produces a separate object through the copy constructor, so the copy's own
            // column-name list can change without affecting this one.
            return new MaterializedViewBasicProperties(this);
        }

        #endregion
    }
}
