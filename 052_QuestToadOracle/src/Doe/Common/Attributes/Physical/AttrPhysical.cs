using System;
using System.ComponentModel;
using System.Data;
using Quest.FastData;
using Quest.Toad.Common;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe;
using Quest.Toad.Oracle.Doe.Common;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Table.Enums;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Doe.Common.Attributes.Physical
{
	/// <summary>
	/// Physical storage settings of a table, index or partition, shown in a property grid and
	/// turned into the attribute and STORAGE clauses of create and alter statements. Numeric
	/// settings are kept as strings so that DoeUtils.DefaultValueString can stand for "not set",
	/// and any setting left at that value is left out of the generated SQL.
	/// </summary>
	public sealed class AttrPhysical : GlobalizedObject
	{
		#region variables

		private AttrPhysical _origPhysAttributes;
		private EnumPhysicalAttributeType _physicalAttributeType;
		private ITrl _trl;
		private ToadObjectType _parentObjectType;
		private EnumActionType _actionType;

		/// <summary>
		/// Every numeric field starts at the default marker, so a new instance writes none of these
		/// clauses until a value is set or loaded.
		/// </summary>
		private string _pctFree = DoeUtils.DefaultValueString;
		private string _percentUsed = DoeUtils.DefaultValueString;
		private string _initialTrans = DoeUtils.DefaultValueString;
		private string _maxTrans = DoeUtils.DefaultValueString;
		/// <summary>
		/// Tablespace starts empty rather than at the default marker; getInScript skips both, so
		/// either way nothing is written.
		/// </summary>
		private string _tablespace = string.Empty;

		private bool _logging = false;
		private bool _compressing = false;

		private string _initialExtent = DoeUtils.DefaultValueString;
		private EnumStorageUnit _initialExtentUnit;
		private string _nextExtent = DoeUtils.DefaultValueString;
		private EnumStorageUnit _nextExtentUnit;
		private string _pctIncrease = DoeUtils.DefaultValueString;
		private string _freeLists = DoeUtils.DefaultValueString;
		private string _freeGroups = DoeUtils.DefaultValueString;
		private string _minExtents = DoeUtils.DefaultValueString;
		private string _maxExtents = DoeUtils.DefaultValueString;
		private string _optimal = DoeUtils.DefaultValueString;
		private EnumStorageUnit _optimalUnit;
		private EnumStorageBufferPool _bufferPool = EnumStorageBufferPool.DEFAULT;

		private TableEnumTableType _tableType;

		/// <summary>
		/// This is a separate field from _origPhysAttributes. Only GetAlterSql(AttrPhysical) sets
		/// it, and needToBeIncluded reads it to decide which storage settings are written.
		/// </summary>
		private AttrPhysical origPhysAttributes;

		#endregion variables

		#region constructors

		/// <summary>
		/// Constructor of AttrPhysical
		/// </summary>
		/// <param name="physicalAttributeType">use PCTFREE, INITRANS and MAXTRANS</param>
		/// <param name="trl">help object of class ITrl</param>
		/// <param name="parentObjectType">ToadObjectType of the object to which we want to adjust physical attributes</param>
		/// <param name="actionType">action that will be used (choose between action Create and Alter</param>
		public AttrPhysical(EnumPhysicalAttributeType physicalAttributeType, ITrl trl, ToadObjectType parentObjectType, EnumActionType actionType)
		{
			standardConstrMethod(physicalAttributeType, trl, parentObjectType, actionType);
		}

		/// <summary>
		/// Constructor of AttrPhysical
		/// </summary>
		/// <param name="physicalAttributeType">use PCTFREE, INITRANS and MAXTRANS</param>
		/// <param name="trl">help object of class ITrl</param>
		/// <param name="parentObjectType">ToadObjectType of the object to which we want to adjust physical attributes</param>
		/// <param name="actionType">action that will be used (choose between action Create and Alter</param>
		/// <param name="tableType">explain which type of object we have to adjust physical attributes</param>
		public AttrPhysical(EnumPhysicalAttributeType physicalAttributeType, ITrl trl, ToadObjectType parentObjectType, EnumActionType actionType, TableEnumTableType tableType)
		{
			standardConstrMethod(physicalAttributeType, trl, parentObjectType, actionType);
			this._tableType = tableType;
		}

		/// <summary>
		/// Standard constructor of AttrPhysical with checking action and adjust original value of physical attributes
		/// </summary>
		/// <param name="physicalAttributeType">use PCTFREE, INITRANS and MAXTRANS</param>
		/// <param name="trl">help object of class ITrl</param>
		/// <param name="parentObjectType">ToadObjectType of the object to which we want to adjust physical attributes</param>
		/// <param name="actionType">action that will be used (choose between action Create and Alter</param>
		private void standardConstrMethod(EnumPhysicalAttributeType physicalAttributeType, ITrl trl, ToadObjectType parentObjectType, EnumActionType actionType)
		{
			this._physicalAttributeType = physicalAttributeType;
			_trl = trl;
			this._parentObjectType = parentObjectType;
			// The settings are assigned before the snapshot is built, so the snapshot gets the
			// same attribute type and parent type as this instance.
			this._actionType = actionType;

			// important for CreateForm and analyze if we have to create a script with alter statments
			// stored original value
			if (_actionType == EnumActionType.Create)
			{
				_origPhysAttributes = new AttrPhysical(this._physicalAttributeType, trl, parentObjectType, EnumActionType.Alter);
			}
		}
		#endregion constructors

		#region properties

		/// <summary>
		/// action that will be used (Create or Alter)
		/// </summary>
		[Browsable(false)]
		public EnumActionType ActionType
		{
			get { return _actionType; }
		}
		/// <summary>
		/// original physical attributes
		/// </summary>
		[Browsable(false)]
		public AttrPhysical OriginalPhysicalAttributes
		{
			get { return _origPhysAttributes; }
		}
		/// <summary>
		/// use PCTFREE, INITRANS and MAXTRANS
		/// </summary>
		[Browsable(false)]
		public EnumPhysicalAttributeType PhysicalAttrType
		{
			get	{ return this._physicalAttributeType; }
			set	{ _physicalAttributeType = value; }
		}
		/// <summary>
		/// type of table (Default, IndexOrganized, AdvancedQueuing, ...)
		/// </summary>
		[Browsable(false)]
		[PropertyChange(true)]
		public TableEnumTableType TableType
		{
			get	{ return this._tableType; }
			set	{ _tableType = value; }
		}

		/// <summary>
		/// Percent free for index or table
		/// </summary>
		[PropertyOrder(5)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Percent Free")]
		[Editor(typeof(PhysicalAttributesFieldEditor), typeof( System.Drawing.Design.UITypeEditor))]
		public string PctFree
		{
			get	{ return this._pctFree; }
			set
			{
				string displayText = value;
				// Input is normalised before it is compared, so two inputs that normalise to the
				// same text do not count as a change.
				displayText = DoeUtils.GrepStringDefault(displayText);
				// check if this instance of _pctFree is different than the incomming value
				if (_pctFree != displayText)
				{
					_pctFree = displayText;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Percent used in a data block  -  only for table
		/// </summary>
		[PropertyOrder(10)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Percent Used")]
		[Editor(typeof(PhysicalAttributesFieldEditor), typeof( System.Drawing.Design.UITypeEditor))]
		public string PercentUsed
		{
			get	{ return this._percentUsed; }
			set
			{
				string displayText = value;
				displayText = DoeUtils.GrepStringDefault(displayText);
				if (_percentUsed != displayText)
				{
					_percentUsed = displayText;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Initial transaction entries for pre-allocation
		/// </summary>
		[PropertyOrder(20)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Initial Trans")]
		[Editor(typeof(PhysicalAttributesFieldEditor), typeof( System.Drawing.Design.UITypeEditor))]
		public string InitialTrans
		{
			get	{ return this._initialTrans; }
			set
			{
				string displayText = value;
				displayText = DoeUtils.GrepStringDefault(displayText);
				if (_initialTrans != displayText)
				{
					_initialTrans = displayText;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Maximum transaction entries for data block
		/// </summary>
		[PropertyOrder(30)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Max Trans")]
		[Editor(typeof(PhysicalAttributesFieldEditor), typeof( System.Drawing.Design.UITypeEditor))]
		public string MaxTrans
		{
			get	{ return this._maxTrans; }
			set
			{
				string displayText = value;
				displayText = DoeUtils.GrepStringDefault(displayText);
				if (_maxTrans != displayText)
				{
					_maxTrans = displayText;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Nologging for object
		/// </summary>
		[PropertyOrder(40)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Logging")]
		public bool Logging
		{
			get { return this._logging; }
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
		/// Table is defined as NOCOMPRESS by default
		/// When set to TRUE, COMPRESS will be set
		/// </summary>
		[PropertyOrder(50)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Compress")]
		public bool Compress
		{
			get { return this._compressing; }
			set
			{
				if (_compressing != value)
				{
					_compressing = value;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Tablespace for table
		/// </summary>
		[PropertyOrder(60)]
		[GlobalizedCategory("General")]
		[GlobalizedName("Tablespace")]
		[Editor(typeof(TableSpaceEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string Tablespace
		{
			get
			{
				// TableSpaceEditor.Trl is static. Reading the property points the tablespace
				// drop-down at this instance's ITrl, and the last instance read wins.
				TableSpaceEditor.Trl = _trl;
				return this._tablespace;
			}
			set
			{
				if (_tablespace != value)
				{
					_tablespace = value;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Initial extent
		/// </summary>
		[PropertyOrder(70)]
		[GlobalizedCategory("Storage")]
		[GlobalizedName("Initial Extent")]
		[Editor(typeof(PhysicalAttributesFieldEditor), typeof( System.Drawing.Design.UITypeEditor))]
		public string StorageInitialExtent
		{
			get	{ return this._initialExtent; }
			set
			{
				string displayText = value;
				displayText = DoeUtils.GrepStringDefault(displayText);
				if (_initialExtent != displayText)
				{
					_initialExtent = displayText;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Unit for initial extent
		/// </summary>
		[PropertyOrder(71)]
		[GlobalizedCategory("Storage")]
		[GlobalizedName("Initial Extent Unit")]
		public EnumStorageUnit InitialExtentUnit
		{
			get { return this._initialExtentUnit; }
			set
			{
				if (_initialExtentUnit != value)
				{
					_initialExtentUnit = value;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Size of next extent allocated
		/// </summary>
		[PropertyOrder(80)]
		[GlobalizedCategory("Storage")]
		[GlobalizedName("Next Extent")]
		[Editor(typeof(PhysicalAttributesFieldEditor), typeof( System.Drawing.Design.UITypeEditor))]
		public string StorageNextExtent
		{
			get	{ return this._nextExtent; }
			set
			{
				string displayText = value;
				displayText = DoeUtils.GrepStringDefault(displayText);
				if (_nextExtent != displayText)
				{
					_nextExtent = displayText;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Unit of next extent
		/// </summary>
		[PropertyOrder(81)]
		[GlobalizedCategory("Storage")]
		[GlobalizedName("Next Extent Unit")]
		public EnumStorageUnit NextExtentUnit
		{
			get { return this._nextExtentUnit; }
			set
			{
				if (_nextExtentUnit != value)
				{
					_nextExtentUnit = value;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Percent an extent grows over the last
		/// </summary>
		[PropertyOrder(90)]
		[GlobalizedCategory("Storage")]
		[GlobalizedName("Pct Increase")]
		[Editor(typeof(PhysicalAttributesFieldEditor), typeof( System.Drawing.Design.UITypeEditor))]
		public string StoragePctIncrease
		{
			get	{ return this._pctIncrease; }
			set
			{
				string displayText = value;
				displayText = DoeUtils.GrepStringDefault(displayText);
				if (_pctIncrease != displayText)
				{
					_pctIncrease = displayText;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Number of free lists
		/// </summary>
		[PropertyOrder(100)]
		[GlobalizedCategory("Storage")]
		[GlobalizedName("Free Lists")]
		[Editor(typeof(PhysicalAttributesFieldEditor), typeof( System.Drawing.Design.UITypeEditor))]
		public string StorageFreeLists
		{
			get	{ return this._freeLists; }
			set
			{
				string displayText = value;
				displayText = DoeUtils.GrepStringDefault(displayText);
				if (_freeLists != displayText)
				{
					_freeLists = displayText;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Number of free groups
		/// </summary>
		[PropertyOrder(110)]
		[GlobalizedCategory("Storage")]
		[GlobalizedName("Free Groups")]
		[Editor(typeof(PhysicalAttributesFieldEditor), typeof( System.Drawing.Design.UITypeEditor))]
		public string StorageFreeGroups
		{
			get	{ return this._freeGroups; }
			set
			{
				string displayText = value;
				displayText = DoeUtils.GrepStringDefault(displayText);
				if (_freeGroups != displayText)
				{
					_freeGroups = displayText;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Optimal size for rollback
		/// </summary>
		[PropertyOrder(112)]
		[GlobalizedCategory("Storage")]
		[GlobalizedName("Optimal Rollback Size")]
		[Editor(typeof(OptimalRollbackEditor), typeof( System.Drawing.Design.UITypeEditor))]
		public string Optimal
		{
			get	{ return this._optimal;	}
			set
			{
				string displayText = value;
				// Only integers from 0 to 99999999 or the literal NULL are kept; other input falls
				// back to the default marker. GetStorageClause writes NULL as "OPTIMAL NULL".
				displayText = DoeUtils.ValidateInteger(displayText, 0, 99999999, "NULL", DoeUtils.DefaultValueString);
				if (_optimal != displayText)
				{
					_optimal = displayText;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Unit for optimal size for rollback
		/// </summary>
		[PropertyOrder(114)]
		[GlobalizedCategory("Storage")]
		[GlobalizedName("Optimal Rollback Size Unit")]
		public EnumStorageUnit OptimalUnit
		{
			get { return this._optimalUnit; }
			set
			{
				if (_optimalUnit != value)
				{
					_optimalUnit = value;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Minimum extents to allocate when object is created
		/// </summary>
		[PropertyOrder(120)]
		[GlobalizedCategory("Storage")]
		[GlobalizedName("Min Extents")]
		[Editor(typeof(PhysicalAttributesFieldEditor), typeof( System.Drawing.Design.UITypeEditor))]
		public string StorageMinExtents
		{
			get	{ return this._minExtents; }
			set
			{
				string displayText = value;
				displayText = DoeUtils.GrepStringDefault(displayText);
				if (_minExtents != displayText)
				{
					_minExtents = displayText;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Total number of extents saved
		/// </summary>
		[PropertyOrder(130)]
		[GlobalizedCategory("Storage")]
		[GlobalizedName("Max Extents")]
		[Editor(typeof(MaxExtentsFieldEditor), typeof(System.Drawing.Design.UITypeEditor))]
		public string StorageMaxExtents
		{
			get	{ return this._maxExtents; }
			set
			{
				string displayText = "";
				// UNLIMITED is kept as trimmed upper case text and is not passed through
				// GrepStringDefault, so it can reach the MAXEXTENTS clause. A null value throws
				// here because Trim is called on it.
				if (value.Trim().ToUpper() == "UNLIMITED")
				{
					displayText = value.Trim().ToUpper();
				}
				else
				{
					displayText = DoeUtils.GrepStringDefault(value);
				}
				if (_maxExtents != displayText)
				{
					_maxExtents = displayText;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Keep, recycle or default
		/// </summary>
		[PropertyOrder(140)]
		[GlobalizedCategory("Storage")]
		[GlobalizedName("Storage Buffer Pool")]
		public EnumStorageBufferPool StorageBufferPool
		{
			get { return this._bufferPool; }
			set
			{
				if (_bufferPool != value)
				{
					_bufferPool = value;
					notifyAboutChanges();
				}
			}
		}
		#endregion properties

		#region help func

		private static void notifyAboutChanges()
		{
		}

		private static int intParse(string valueStr, int defaultValue)
		{
			return DoeUtils.ConvertToInt(valueStr, defaultValue);
		}

		/// <summary>
		/// called by PropertyGrid - by Reflection
		/// </summary>
		/// <param name="propertyName"></param>
		/// <returns></returns>
		private bool calculatePropertyVisible(string propertyName)
		{
			bool retval = true;

			switch (propertyName)
			{
				case "Logging":
					retval = (this.PhysicalAttrType == EnumPhysicalAttributeType.Partition);
					break;

				case "Compress":
					retval = (this.PhysicalAttrType == EnumPhysicalAttributeType.Partition);
					break;

				case "PctFree":
					retval = (this.PhysicalAttrType != EnumPhysicalAttributeType.UsingIndex);
					break;

				case "PercentUsed":
					// PCTUSED is hidden for index-organized tables and for index attributes,
					// whether the index case comes from the table type or from the attribute type.
					retval = (this.TableType != TableEnumTableType.IndexOrganized && this.PhysicalAttrType != EnumPhysicalAttributeType.UsingIndex && this.PhysicalAttrType != EnumPhysicalAttributeType.IndexOrganized);
					break;
			}

			return retval;
		}

		/// <summary>
		/// called by PropertyGrid - by Reflection
		/// </summary>
		/// <param name="propName"></param>
		/// <returns></returns>
		private bool calculateReadOnly(string propName)
		{
			// Advanced queuing tables use their own rule set, and the general rules below do not
			// apply to them.
			if (this._parentObjectType == ToadObjectType.Table && this._tableType == TableEnumTableType.AdvancedQueuing)
			{
				return calculateReadOnlyQueue(propName);
			}

			bool retval = false;

			switch (propName)
			{
				case "StorageInitialExtent":
				case "InitialExtentUnit":
					// The initial extent is editable only on create; the alter path locks it.
					retval = (_actionType == EnumActionType.Alter);
					break;

				case "StorageNextExtent":
				case "NextExtentUnit":
				case "StoragePctIncrease":
				case "StorageFreeLists":
				case "StorageMinExtents":
				case "StorageMaxExtents":
					// These storage values are locked only when an index-organized table or index
					// is being created.
					retval = (_actionType == EnumActionType.Create && EnumPhysicalAttributeType.IndexOrganized == _physicalAttributeType && (_parentObjectType == ToadObjectType.Index || _parentObjectType == ToadObjectType.Table));
					break;

				case "Tablespace":
					if (_actionType == EnumActionType.Create && this._parentObjectType == ToadObjectType.Index)
					{
						// On index create the tablespace is locked unless the attributes belong to
						// a partition.
						retval = (EnumPhysicalAttributeType.Partition != _physicalAttributeType);
					}
					break;

				case "Optimal":
					retval = true;
					break;

				case "OptimalUnit":
					retval = true;
					break;

				case "StorageFreeGroups":
					// && binds tighter than ||. For a table this is read-only on create when the
					// table type is Default or IndexOrganized, and it is read-only for any
					// advanced queuing type whatever the parent or action.
					retval = (this._parentObjectType == ToadObjectType.Table && ((this.TableType == TableEnumTableType.Standard || this.TableType == TableEnumTableType.IndexOrganized) && _actionType == EnumActionType.Create) || this.TableType == TableEnumTableType.AdvancedQueuing);
					break;
			}

			return retval;
		}

		/// <summary>
		/// called by PropertyGrid - by Reflection
		/// </summary>
		/// <param name="propName"></param>
		/// <returns></returns>
		private static bool calculateReadOnlyQueue(string propName)
		{
			bool retval = true;

			switch (propName)
			{
				case "PctFree":
				case "PercentUsed":
				case "InitialTrans":
				case "MaxTrans":
				case "Tablespace":
				case "StorageBufferPool":
					retval = false;
					break;
			}

			return retval;
		}
		#endregion help func

		#region public functions

		/// <summary>
		/// create copy of physical attributes
		/// </summary>
		public AttrPhysical Copy()
		{
			// The constructor is called with the same action type, so a Create copy gets its own
			// snapshot as well. The fields are then copied directly, which skips setter
			// normalisation and change notification.
			AttrPhysical retval = new AttrPhysical(this.PhysicalAttrType, this._trl, _parentObjectType, _actionType);
			//Copy new property inside the attribute Physical
			retval._actionType = this._actionType;
			retval._pctFree = this._pctFree;
			retval._percentUsed = this._percentUsed;
			retval._initialTrans = this._initialTrans;
			retval._maxTrans = this._maxTrans;
			retval._tablespace = this._tablespace;
			retval._logging = this._logging;
			retval._compressing = this._compressing;
			retval._initialExtent = this._initialExtent;
			retval._nextExtent = _nextExtent;
			retval._pctIncrease = this._pctIncrease;
			retval._freeLists = _freeLists;
			retval._freeGroups = _freeGroups;
			retval._minExtents = _minExtents;
			retval._maxExtents = _maxExtents;
			retval._bufferPool = _bufferPool;
			retval._optimal = _optimal;
			retval._optimalUnit = _optimalUnit;
			retval._initialExtentUnit = _initialExtentUnit;
			retval._nextExtentUnit = _nextExtentUnit;
            retval._tableType = _tableType;

			return retval;
		}

		/// <summary>
		/// If something is different return true, otherwise return false; false means it does not require any change.
		/// </summary>
		/// <param name="attrPhysicalCompare"></param>
		/// <returns></returns>
		public bool NotEqual(AttrPhysical attrPhysicalCompare)
		{
			bool retval = false;

			if (attrPhysicalCompare._pctFree != this._pctFree) retval = true;
			if (attrPhysicalCompare._percentUsed != this._percentUsed) retval = true;
			if (attrPhysicalCompare._initialTrans != this._initialTrans) retval = true;
			if (attrPhysicalCompare._maxTrans != this._maxTrans) retval = true;
			if (attrPhysicalCompare._logging != this._logging) retval = true;
			if (attrPhysicalCompare._compressing != this._compressing) retval = true;
			// For a table's common attributes on create, a tablespace difference is ignored.
			// GetCreateSql does not write TABLESPACE on create, so that difference would produce
			// no SQL.
			bool condition = this._parentObjectType != ToadObjectType.Table || this._physicalAttributeType != EnumPhysicalAttributeType.Standard || this._actionType != EnumActionType.Create;
			if (condition && attrPhysicalCompare._tablespace != this._tablespace) retval = true;
			if (attrPhysicalCompare._initialExtent != this._initialExtent) retval = true;
			if (attrPhysicalCompare._nextExtent != this._nextExtent) retval = true;
			if (attrPhysicalCompare._pctIncrease != this._pctIncrease) retval = true;
			if (attrPhysicalCompare._freeLists != this._freeLists) retval = true;
			if (attrPhysicalCompare._freeGroups != this._freeGroups) retval = true;
			if (attrPhysicalCompare._minExtents != this._minExtents) retval = true;
			if(attrPhysicalCompare._maxExtents != this._maxExtents) retval = true;
			if (attrPhysicalCompare._bufferPool != this._bufferPool) retval = true;
			if (attrPhysicalCompare._optimal != this._optimal) retval = true;
			if (attrPhysicalCompare._optimalUnit != this._optimalUnit) retval = true;
			if (attrPhysicalCompare._initialExtentUnit != this._initialExtentUnit) retval = true;
			if (attrPhysicalCompare._nextExtentUnit != this._nextExtentUnit) retval = true;

			return retval;
		}


		/// <summary>
		/// Load physical attributes from FastRow (from Database)
		/// </summary>
		/// <param name="row"></param>
		public void LoadPhysicalAttributes(FastRow row)
		{
			// Each value goes through the property setters, so it is normalised twice: once here
			// and once in the setter. Missing columns read as empty text.
			this.PctFree = DoeUtils.GrepStringDefault(DoeUtils.ReadField(row, "PCT_FREE", "").ToString());
			this.PercentUsed = DoeUtils.GrepStringDefault(DoeUtils.ReadField(row, "PCT_USED", "").ToString());
			this.InitialTrans = DoeUtils.GrepStringDefault(DoeUtils.ReadField(row, "INI_TRANS", "").ToString());
			this.MaxTrans = DoeUtils.GrepStringDefault(DoeUtils.ReadField(row, "MAX_TRANS", "").ToString());
			this.Tablespace = DoeUtils.ReadField(row, "TABLESPACE_NAME", "").ToString();
			this.Logging = parseToBool(DoeUtils.ReadField(row, "LOGGING", ""));
			this.Compress = parseEnableDisable(DoeUtils.ReadField(row, "COMPRESSION", ""));

			// StorageClause
			this.StorageInitialExtent = DoeUtils.GrepStringDefault(DoeUtils.ReadField(row, "INITIAL_EXTENT", "").ToString());
			this.StorageNextExtent = DoeUtils.GrepStringDefault(DoeUtils.ReadField(row, "NEXT_EXTENT", "").ToString());
			this.StoragePctIncrease = DoeUtils.GrepStringDefault(DoeUtils.ReadField(row, "PCT_INCREASE", "").ToString());
			this.StorageFreeLists = DoeUtils.GrepStringDefault(DoeUtils.ReadField(row, "FREELISTS", "").ToString());
			this.StorageFreeGroups = DoeUtils.GrepStringDefault(DoeUtils.ReadField(row, "FREELIST_GROUPS", "").ToString());
			this.StorageMinExtents = DoeUtils.GrepStringDefault(DoeUtils.ReadField(row, "MIN_EXTENTS", "").ToString());
			this.StorageMaxExtents = DoeUtils.GrepStringDefault(DoeUtils.ReadField(row, "MAX_EXTENTS", "").ToString());

			string buffPool = DoeUtils.ReadField(row, "BUFFER_POOL", "").ToString();
			// Only the first letter is checked, so KEEP and RECYCLE map to their enums. An empty
			// or unknown value becomes DEFAULT.
			if (buffPool.Trim().ToUpper().StartsWith("K")) this.StorageBufferPool = EnumStorageBufferPool.KEEP;
			else if (buffPool.Trim().ToUpper().StartsWith("R")) this.StorageBufferPool = EnumStorageBufferPool.RECYCLE;
			else this.StorageBufferPool = EnumStorageBufferPool.DEFAULT;

			string sizeStr;
			EnumStorageUnit enumStorageUnit;
			// The extent texts are loaded first and only then split into a number and a unit,
			// because UnitParse works on the stored property text. Optimal is not split here.
			DoeUtils.UnitParse(StorageInitialExtent, out sizeStr, out enumStorageUnit);
			StorageInitialExtent = sizeStr;
			InitialExtentUnit = enumStorageUnit;
			DoeUtils.UnitParse(StorageNextExtent, out sizeStr, out enumStorageUnit);
			StorageNextExtent = sizeStr;
			NextExtentUnit = enumStorageUnit;

			// The Create snapshot is taken after loading, so GetAlterSql() compares against the
			// loaded catalog values and not against defaults.
			if (_actionType == EnumActionType.Create)
			{
				_origPhysAttributes = this.Copy();
			}
		}

		/// <summary>
		/// Generate SQL statment for alter SQL
		/// </summary>
		/// <returns></returns>
		public string GetAlterSql()
		{
			// When anything differs, this returns the whole clause set from GetCreateSql, not just
			// the changed settings. With no snapshot or no difference it returns an empty string.
			if (_origPhysAttributes != null && this.NotEqual(_origPhysAttributes))
			{
				return this.GetCreateSql();
			}
			else
				return string.Empty;
		}

		/// <summary>
		/// Generate Sql for alter Sql
		/// </summary>
		/// <param name="attributes">New AttrPhysical object</param>
		/// <returns>New attribute to String</returns>
		public string GetAlterSql(AttrPhysical attributes)
		{
			if (_origPhysAttributes != null && this.NotEqual(attributes))
			{
				// Storing the argument makes needToBeIncluded write only the storage settings that
				// differ from it. The other attribute clauses are still written whenever they are
				// set.
				origPhysAttributes = attributes;
				return this.GetCreateSql();
			}
			else
				return string.Empty;
		}

		/// <summary>
		/// Test if Initial Extent Has To be Include or not
		/// </summary>
		/// <param name="property"></param>
		/// <returns></returns>
		private bool needToBeIncluded(string property)
		{
			//On Create
			if (origPhysAttributes == null)
				return true;

			object neww = this.GetType().GetProperty(property).GetValue(this, null);
			object old = origPhysAttributes.GetType().GetProperty(property).GetValue(origPhysAttributes, null);

			//On Update
			return (string.Compare(old.ToString().Trim(), neww.ToString().Trim(), true) != 0);
		}

		/// <summary>
		/// Generate the storage clause
		/// </summary>
		/// <returns></returns>
		private string GetStorageClause()
		{
			System.Text.StringBuilder sbStorageClause = new System.Text.StringBuilder();
			// Extent sizes must also parse as non-negative integers, because sizeWithUnit would
			// otherwise produce a negative size.
			if (needToBeIncluded("StorageInitialExtent") && getInScriptDeep("StorageInitialExtent", this.StorageInitialExtent))
				sbStorageClause.AppendLine("INITIAL " + sizeWithUnit(StorageInitialExtent, InitialExtentUnit));
			if (needToBeIncluded("StorageNextExtent") && getInScriptDeep("StorageNextExtent", this.StorageNextExtent))
				sbStorageClause.AppendLine("NEXT " + sizeWithUnit(this.StorageNextExtent, NextExtentUnit));
			if (needToBeIncluded("StorageMinExtents") && getInScript("StorageMinExtents", this.StorageMinExtents))
				sbStorageClause.AppendLine("MINEXTENTS " + this.StorageMinExtents.ToString());
			// This check is not numeric, so UNLIMITED passes through as written.
			if (needToBeIncluded("StorageMaxExtents") && getInScript("StorageMaxExtents", this.StorageMaxExtents))
				sbStorageClause.AppendLine("MAXEXTENTS " + this.StorageMaxExtents.ToString());
			if (needToBeIncluded("StoragePctIncrease") && getInScript("StoragePctIncrease", this.StoragePctIncrease))
				sbStorageClause.AppendLine("PCTINCREASE " + this.StoragePctIncrease.ToString());
			if (needToBeIncluded("StorageFreeLists") && getInScript("StorageFreeLists", this.StorageFreeLists))
				sbStorageClause.AppendLine("FREELISTS " + this.StorageFreeLists.ToString());
			if (needToBeIncluded("StorageFreeGroups") && getInScript("StorageFreeGroups", this.StorageFreeGroups))
				sbStorageClause.AppendLine("FREELIST GROUPS " + this.StorageFreeGroups.ToString());
			// OPTIMAL is written either as a sized value or as the literal NULL; any other text is
			// skipped.
			if (needToBeIncluded("Optimal") && getInScript("Optimal", this.Optimal))
			{
				if (getInScriptDeep("Optimal", this.Optimal))
					sbStorageClause.AppendLine("OPTIMAL " + sizeWithUnit(this.Optimal, OptimalUnit));
				else if (string.Compare(this.Optimal.ToString().Trim(), "NULL", true) == 0)
					sbStorageClause.AppendLine("OPTIMAL NULL");
			}
			// DEFAULT is never written, because leaving BUFFER_POOL out has the same meaning.
			if (needToBeIncluded("StorageBufferPool") && calculatePropertyVisible("StorageBufferPool") && this.StorageBufferPool != EnumStorageBufferPool.DEFAULT)
			{
				if (this.StorageBufferPool == EnumStorageBufferPool.KEEP)
					sbStorageClause.AppendLine("BUFFER_POOL KEEP");
				else if (this.StorageBufferPool == EnumStorageBufferPool.RECYCLE)
					sbStorageClause.AppendLine("BUFFER_POOL RECYCLE");
				else
					sbStorageClause.AppendLine("BUFFER_POOL DEFAULT");
			}
			return sbStorageClause.ToString();
		}

		/// <summary>
		/// generate string with physical attributes
		/// for definition of table, index, nested table, ...
		/// </summary>
		/// <returns></returns>
		public string GetCreateSql()
		{
			// PCTFREE, PCTUSED, INITRANS, MAXTRANS
			System.Text.StringBuilder sbAttrPhysical = new System.Text.StringBuilder();
			if (getInScript("PctFree", this.PctFree))
				sbAttrPhysical.AppendLine("PCTFREE " + this.PctFree.ToString());
			if (getInScript("PercentUsed", this.PercentUsed))
				sbAttrPhysical.AppendLine("PCTUSED " + this.PercentUsed.ToString());
			if (getInScript("InitialTrans", this.InitialTrans)) 
				sbAttrPhysical.AppendLine("INITRANS " + this.InitialTrans.ToString());
			if (getInScript("MaxTrans", this.MaxTrans))
				sbAttrPhysical.AppendLine("MAXTRANS " + this.MaxTrans.ToString());

			// Storage
			string storageClause = GetStorageClause();
			// An empty storage clause gives no STORAGE ( ) wrapper. Even the shortest entry is
			// longer than five characters once its line break is added.
			if (storageClause.Length > 5)
			{
				sbAttrPhysical.AppendLine("STORAGE ( ");
				sbAttrPhysical.Append(storageClause);
				sbAttrPhysical.AppendLine(")");
			}

			// TABLESPACE is written only outside Create, which is why NotEqual ignores tablespace
			// differences for a table's common attributes on create.
			if (getInScript("Tablespace", this.Tablespace) && _actionType != EnumActionType.Create)
			{
				sbAttrPhysical.AppendLine("TABLESPACE " + this.Tablespace.ToString().Trim());
			}

			// Logging and compress are considered only for partition attributes. getInScript
			// also requires the property to be visible, and calculatePropertyVisible shows these
			// two only for partitions. On create only a set option is written, so a new partition
			// keeps the object's defaults; NOLOGGING and NOCOMPRESS are written only on alter.
			if (this.PhysicalAttrType == EnumPhysicalAttributeType.Partition)
			{
				// Logging
				if (getInScript("Logging", this.Logging))
				{
					if (this.Logging)
						sbAttrPhysical.AppendLine("LOGGING");
					else if (_actionType == EnumActionType.Alter)
						sbAttrPhysical.AppendLine("NOLOGGING");
				}

				// Compress
				if (getInScript("Compress", this.Compress))
				{
					if (this.Compress)
						sbAttrPhysical.AppendLine("COMPRESS");
					else if (_actionType == EnumActionType.Alter)
						sbAttrPhysical.AppendLine("NOCOMPRESS");
				}
			}

			return sbAttrPhysical.ToString();
		}

		/// <summary>
		/// check if a particular property has to be written into the script
		/// </summary>
		/// <param name="attributeName"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		private bool getInScript(string attributeName, object value)
		{
			string forAnalys = "";
			if (value != null)
				forAnalys = value.ToString().Trim();
			return	(calculatePropertyVisible(attributeName) && !calculateReadOnly(attributeName) && value != null && forAnalys != DoeUtils.DefaultValueString && forAnalys != string.Empty);
		}

		/// <summary>
		/// check if a particular property has to be written into the script and holds a non-negative number
		/// </summary>
		/// <param name="attributeName"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		private bool getInScriptDeep(string attributeName, object value)
		{
			if (!getInScript(attributeName, value)) return false;
			// Text that is not an integer converts to -1 and is rejected. For example, "UNLIMITED"
			// or "abc" fail and "0" passes.
			int valueInt = DoeUtils.ConvertToInt(value, -1);
			return (valueInt >= 0);
		}

		/// <summary>
		/// return the string (for example 8M) from storage size and storage unit
		/// </summary>
		/// <param name="size">size of storage</param>
		/// <param name="unit">unit of storage</param>
		/// <returns>string (e.g. 8M)</returns>
		private string sizeWithUnit(object size, EnumStorageUnit unit)
		{
			int realSize = DoeUtils.ConvertToInt(size, -1);
			
			string retval = string.Empty;
			if (unit == EnumStorageUnit.Gigabyte)
				retval = (realSize * 1024).ToString() + "M";
			else if (unit == EnumStorageUnit.Megabyte)
				retval = (realSize).ToString() + "M";
			else
				retval = (realSize).ToString() + "K";
			return retval;
		}
		#endregion public functions

		#region overrides
		/// <summary>
		///  Overrides GlobalizedObject.PropertyFilter().
		/// </summary>
		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			// Grid visibility and script inclusion share one rule, so hiding a property also keeps
			// it out of the SQL.
			return calculatePropertyVisible(oProp.Name);
		}

		/// <summary>
		///  Overrides GlobalizedObject.ForceReadOnly().
		/// </summary>
		protected override bool ForceReadOnly(PropertyDescriptor oProp)
		{
			return calculateReadOnly(oProp.Name);
		}
		#endregion overrides

		#region conversions

		/// <summary>
		/// return bool from object o
		/// </summary>
		/// <param name="o">object with text Y or N</param>
		/// <returns>return true for Y or false for N</returns>
		private static bool parseToBool(object o)
		{
			bool retval = false;
			string txt = string.Empty;
			if (o != null) txt = o.ToString();
			if (txt != null && txt.Length > 0)
			{
				// A string of only spaces is not empty, so indexing [0] after Trim throws
				// IndexOutOfRangeException.
				if (txt.Trim().ToUpper()[0] == 'Y' || txt.Trim().ToUpper()[0] == 'T')
				{
					retval = true;
				}
			}
			return retval;
		}


		// NOT... - false
		// "" - false
		// other texts - true
		private bool parseToBoolByNot(object o)
		{
			bool retval = false;
			string txt = string.Empty;

			if (o != null) txt = o.ToString();
			if (txt != null && txt.Trim().ToUpper().StartsWith("NOT"))
			{
				retval = false;
			}
			else
			{
				retval = true;
			}
			// Checked last so that null or empty text gives false even though the branch above
			// returned true.
			if (string.IsNullOrEmpty(txt))
				retval = false;

			return retval;
		}

		/// <summary>
		/// return bool from object o
		/// </summary>
		/// <param name="o">object with text "enable..." or "disable..."</param>
		/// <returns>return true for "enable..." or false for "disable..."</returns>
		private static bool parseEnableDisable(object o)
		{
			bool retval = false;
			string txt = string.Empty;
			if (o != null) txt = o.ToString();
			if (txt != null && txt.Length > 0)
			{
				if (txt.Trim().ToUpper()[0] == 'E')
				{
					retval = true;
				}
			}
			return retval;
		}

		#endregion conversions
	}
}
