/*
 * Holds the editable settings of an external table for a property grid: access driver type,
 * default directory and its owner, reject limit, access-parameter texts and a two-column locations
 * table. Each setter that stores a value, except DtLocations, calls notifyAboutChanges only when
 * the value differs. notifyAboutChanges fires the delegate taken from the shared TableAttributes,
 * then OnPropertiesUpdated. ForceReadOnly routes the grid's per-property read-only check through
 * calculateReadOnly. Copy builds a second instance bound to the same TableAttributes.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;

using Table = Quest.Toad.Oracle.Doe.Table;
using Quest.Toad.Oracle.Doe.Table.Enums;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.Table.External.Editors;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.GlobalizedProperties;
using External = Quest.Toad.Oracle.Doe.Table.External;


namespace Quest.Toad.Oracle.Doe.Table.External
{
	public sealed class AttrExternal : Quest.Toad.GlobalizedProperties.GlobalizedObject
	{
		/// <summary>
		/// Taken from TableAttributes once in the constructor; notifyAboutChanges calls it
		/// directly.
		/// </summary>
		private AttributesChangedEventHandler _attrChangedDelegate;

		private TableAttributes _tableAttrs;

		// access parameters attributes

		private TableEnumAccessDriverType _accessDriverType;

		private string _defaultDirectoryOwner = "";
		private string _defaultDirectory = "";
		private Quest.Toad.Oracle.Doe.Table.Enums.TableEnumExternalRejectLimit _rejectLimit;
		/// <summary>
		/// Numeric limit that goes with RejectLimit; calculateReadOnly leaves it editable only when
		/// RejectLimit is Specified.
		/// </summary>
		private int _rejectLimitValue;

		/// <summary>
		/// Location rows with LOCATION and DIRECTORY_NAME string columns, built in the constructor
		/// and replaced by Copy.
		/// </summary>
		private Quest.FastData.FastTable _dtLocations;

		private Table.External.AccessParameters.AttrRecordFormat _attrRecordFormat;
		private Table.External.AccessParameters.AttrCommonFieldDefinitions _attrCommonFieldDefinitions;
		private string _opaqueFormatSpec = "";
		private string _dataPumpSubquery = "";


		public AttrExternal(TableAttributes tableAttrs)
		{
			_tableAttrs = tableAttrs;
			// Cached here, so a later reassignment of the delegate on TableAttributes is not seen
			// by this object.
			_attrChangedDelegate = _tableAttrs.AttributesChangedDelegate;

			// The access-parameter sub-objects receive the same TableAttributes as this object.
			_attrRecordFormat = new Table.External.AccessParameters.AttrRecordFormat(tableAttrs);
			_attrCommonFieldDefinitions = new Table.External.AccessParameters.AttrCommonFieldDefinitions(tableAttrs);

			// Columns are added in this order, so LOCATION is column 0 and DIRECTORY_NAME column
			// 1.
			_dtLocations = new Quest.FastData.FastTable();
			Quest.FastData.FastColumn Col_Locations = new Quest.FastData.FastColumn("LOCATION", typeof(string));
			Quest.FastData.FastColumn Col_Directory = new Quest.FastData.FastColumn("DIRECTORY_NAME", typeof(string));
			this._dtLocations.Columns.Add(Col_Locations);
			this._dtLocations.Columns.Add(Col_Directory);
		}

		#region Browsable attributes
		[Browsable(false)]
		public Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType ActionType
		{
			get
			{
				return this.CommonTableAttributes.CreateAction;
			}
		}

		[Browsable(false)]
		public Table.Common.TableAttributes CommonTableAttributes
		{
			get
			{
				return _tableAttrs;
			}
		}

		[Browsable (false)]
		public External.AccessParameters.AttrRecordFormat RecordFormat
		{
			get
			{
				return _attrRecordFormat;
			}
		}

		[Browsable (false)]
		public External.AccessParameters.AttrCommonFieldDefinitions CommonFieldDefinitions
		{
			get
			{
				return _attrCommonFieldDefinitions;
			}
		}
		#endregion


		#region PropertyGrid Attributes
		#region General Category

		[GlobalizedCategoryAttribute ("General")]
		[Quest.Toad.GlobalizedProperties.GlobalizedNameAttribute ("Access Driver Type")]
		public TableEnumAccessDriverType AccessDriverType
		{
			get
			{
				return _accessDriverType;
			}
			set
			{
				// Setters notify only on an actual change, so assigning the current value raises
				// no event.
				if (_accessDriverType != value)
				{
					_accessDriverType = value;
					notifyAboutChanges();
				}
			}
		}


		[GlobalizedCategoryAttribute ("General")]
		[Quest.Toad.GlobalizedProperties.GlobalizedNameAttribute ("Default Directory")]
		[Editor(typeof(ExternalDefaultDirectoryEditor),typeof(UITypeEditor))]
		public EditorData DefaultDirectoryEdit
		{
			get
			{
				// A new EditorData is built on each read, wrapping the stored directory, with
				// ObjectValue set to the TableAttributes.
				EditorData eData = new EditorData(_defaultDirectory);
				eData.ObjectValue = this._tableAttrs;
				return eData;
			}
			// Writes through this property are discarded; the stored directory changes only
			// through DefaultDirectory.
			set{}
		}
		
		[Browsable(false)]
		public string DefaultDirectory
		{
			get
			{
				return _defaultDirectory;
			}
			set
			{
				if (_defaultDirectory != value)
				{
					_defaultDirectory = value;
					notifyAboutChanges();
				}
			}
		}

		[Browsable(false)]
		public string DefaultDirectoryOwner
		{
			get
			{
				return _defaultDirectoryOwner;
			}
			set
			{
				if (_defaultDirectoryOwner != value)
				{
					_defaultDirectoryOwner = value;
					notifyAboutChanges();
				}
			}
		}

		[GlobalizedCategoryAttribute ("General")]
		[Quest.Toad.GlobalizedProperties.GlobalizedNameAttribute ("Reject Limit")]
		[Editor(typeof(Quest.Toad.Oracle.Doe.Common.Editors.SmartEnumEditor), typeof(UITypeEditor))]
		public Quest.Toad.Oracle.Doe.Table.Enums.TableEnumExternalRejectLimit RejectLimit
		{
			get
			{
				return _rejectLimit;
			}
			set
			{
				if (_rejectLimit != value)
				{
					_rejectLimit = value;
					notifyAboutChanges();
				}
			}
		}

		[GlobalizedCategoryAttribute ("General")]
		[Quest.Toad.GlobalizedProperties.GlobalizedNameAttribute ("Reject Limit Value")]
		public int RejectLimitValue
		{
			get
			{
				return _rejectLimitValue;
			}
			set
			{
				if (_rejectLimitValue != value)
				{
					_rejectLimitValue = value;
					notifyAboutChanges();
				}
			}
		}
		#endregion

		#endregion

		#region Browsable Properties Attributes
		[Browsable(false)]
		public Quest.FastData.FastTable DtLocations
		{
			get
			{
				return _dtLocations;
			}
			// Unlike the other setters, replacing the table raises no change notification.
			set
			{
				_dtLocations = value;
			}
		}

		[Browsable(false)]
		public string OpaqueFormatSpec
		{
			get
			{
				return _opaqueFormatSpec;
			}
			set
			{
				if (_opaqueFormatSpec != value)
				{
					_opaqueFormatSpec = value;
					notifyAboutChanges();
				}
			}
		}

		[Browsable(false)]
		public string DataPumpSubquery
		{
			get
			{
				return _dataPumpSubquery;
			}
			set
			{
				if (_dataPumpSubquery != value)
				{
					_dataPumpSubquery = value;
					notifyAboutChanges();
				}
			}
		}
		#endregion

		#region Private Methods

		private void notifyAboutChanges () 
		{ 
			// The TableAttributes handler runs before OnPropertiesUpdated.
			_attrChangedDelegate (this, new EventArgs()); 
			this.OnPropertiesUpdated (this, new EventArgs ());
		}

		private bool calculateReadOnly(string propertyName)
		{
			// Properties not named in the switch stay editable.
			bool isReadOnly = false;
			switch (propertyName)
			{
				case "AccessDriverType":
					// Driver type can be chosen only for a new table: read-only whenever NewTable
					// is false.
					isReadOnly = !this._tableAttrs.NewTable;
					break;
				case "RejectLimitValue":
					// Example: RejectLimit Specified gives false (editable); any other RejectLimit
					// value gives true.
					isReadOnly = (this._rejectLimit == Quest.Toad.Oracle.Doe.Table.Enums.TableEnumExternalRejectLimit.Specified)?false:true;
					break;
			}
			return isReadOnly;
		}
		#endregion

		#region Support methods
	
		protected override bool ForceReadOnly(PropertyDescriptor oProp)
		{
			// Read-only state is decided by property name alone, so renaming AccessDriverType or
			// RejectLimitValue silently drops its rule.
			return this.calculateReadOnly(oProp.Name);
		}


		#endregion


		public AttrExternal Copy()
		{
			// The copy shares this TableAttributes, and its RecordFormat and
			// CommonFieldDefinitions are the new objects the constructor makes, not this
			// instance's.
			AttrExternal retVal = new AttrExternal(_tableAttrs);
			// Fields are set directly, bypassing the setters, so copying fires no change
			// notifications.
			retVal._accessDriverType = _accessDriverType;

			retVal._defaultDirectoryOwner = _defaultDirectoryOwner;
			retVal._defaultDirectory = _defaultDirectory;

			retVal._rejectLimit = this._rejectLimit;
			retVal._rejectLimitValue = this._rejectLimitValue;

			retVal._opaqueFormatSpec = _opaqueFormatSpec;
			retVal._dataPumpSubquery = _dataPumpSubquery;

			// The constructor-built locations table is discarded for this table's Copy().
			retVal._dtLocations = this._dtLocations.Copy();

			return retVal;

		}
	}
}
