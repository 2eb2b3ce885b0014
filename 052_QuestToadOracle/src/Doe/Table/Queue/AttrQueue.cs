/*
 * Holds the queue-table settings shown in a property grid: payload type with its schema and type
 * name, compatibility version, sort list, consumer, grouping, security and autocommit flags, and
 * primary and secondary instance numbers. Each setter that stores a field calls notifyAboutChanges
 * only when the value differs, firing the TableAttributes change delegate and then
 * OnPropertiesUpdated. PropertyFilter and ForceReadOnly decide by property name what the grid
 * shows and lets the user edit, keyed to the payload type and the table's create action. The
 * schema and type getters also push the connection and chosen schema into the static state of
 * their drop-down editors.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;

using Quest.Toad.Oracle.Doe.Table.Enums;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.Table.Queue.Editors;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.Table.Queue
{
	public sealed class AttrQueue : Quest.Toad.GlobalizedProperties.GlobalizedObject
	{
		/// <summary>
		/// Copied from TableAttributes in the constructor and invoked by notifyAboutChanges.
		/// </summary>
		private AttributesChangedEventHandler _attrChangedDelegate;


		private TableAttributes _tableAttrs;

		// general attributes
		private TableEnumPayloadtype _payloadtype;
		/// <summary>
		/// Schema and type name stay null until set or copied; the grid shows them only when
		/// Payloadtype is Object.
		/// </summary>
		private string _payloadtypeSchema;
		private string _payloadtypeType;
		private TableEnumOracleCompatibilityVersion _compatibility;
		/// <summary>
		/// Raw value behind SortListBrowsable; starts empty rather than null.
		/// </summary>
		private string _sortList = string.Empty;
		private bool _allowConsumers;
		private bool _allowMessageGrouping;
		private bool _secure;
		/// <summary>
		/// Autocommit starts on; every other flag starts false.
		/// </summary>
		private bool _autoCommit = true;
		private int _primaryInstance;
		private int _secondaryInstance;

		public AttrQueue (TableAttributes tableAttrs)
		{
			_tableAttrs = tableAttrs;
			_attrChangedDelegate = _tableAttrs.AttributesChangedDelegate;
		}

		
		[Browsable (false)]
		public TableAttributes CommonTableAttributes

		{
			get
			{
				return _tableAttrs;
			}
		}

		#region PropertyGrid properties
		#region General Category

		[PropertyOrder(10)]
		[GlobalizedCategoryAttribute("General")]
		[GlobalizedNameAttribute("Payload type")]
		public TableEnumPayloadtype Payloadtype
		{
			get
			{
				return _payloadtype;
			}
			set
			{
				if (_payloadtype != value)
				{
					_payloadtype = value;
					notifyAboutChanges ();
				}
			}
		}

		[PropertyOrder(20)]
		[GlobalizedCategoryAttribute("General")]
		[GlobalizedNameAttribute("Schema")]
		[Editor(typeof(QueuePayloadSchemaEditor), typeof(UITypeEditor))]
		public string PayloadtypeSchema
		{
			get
			{
				// Each read refreshes the editor's static connection. The static is shared by
				// every instance, so the last object read decides which ITrl the drop-down uses.
				QueuePayloadSchemaEditor.ITrl = this.CommonTableAttributes.ITrl;
				return _payloadtypeSchema;
			}
			set
			{
				if (_payloadtypeSchema != value)
				{
					_payloadtypeSchema = value;
					notifyAboutChanges ();
				}
			}
		}

		[PropertyOrder(30)]
		[GlobalizedCategoryAttribute("General")]
		[GlobalizedNameAttribute("Type")]
		[Editor(typeof(QueuePayloadTypeEditor), typeof(UITypeEditor))]
		public string PayloadtypeType
		{
			get
			{
				QueuePayloadTypeEditor.ITrl = this.CommonTableAttributes.ITrl;
				// Pushes the current schema so the type editor lists only that schema's types; the
				// editor trims it, and a blank schema makes it list all types.
				QueuePayloadTypeEditor.SchemaName = this._payloadtypeSchema;
				return _payloadtypeType;
			}
			set
			{
				if (_payloadtypeType != value)
				{
					_payloadtypeType = value;
					notifyAboutChanges ();
				}
			}
		}

		[PropertyOrder (40)]
		[GlobalizedCategoryAttribute ("General")]
		[GlobalizedNameAttribute ("Oracle Compatibility Version")]
		public TableEnumOracleCompatibilityVersion Compatibility
		{
			get
			{
				return _compatibility;
			}
			set
			{
				if (_compatibility != value)
				{
					_compatibility = value;
					notifyAboutChanges ();
				}
			}
		}
		/// <summary>
		/// Stored sort list, hidden from the grid, which edits it through SortListBrowsable.
		/// </summary>
		[Browsable (false)]
		public string SortList
		{
			get
			{
				return _sortList;
			}
			set
			{ 
				if (_sortList != value)
				{
					_sortList = value;
					notifyAboutChanges ();
				}
			}
		}

		[PropertyOrder(50)]
		[GlobalizedCategoryAttribute("General")]
		[GlobalizedNameAttribute("Sort List")]
		[Editor (typeof (Table.Common.Editors.ColumnEnrolmentEditor), typeof (UITypeEditor))]

		public Quest.Toad.Oracle.Doe.Common.Editors.EditorData SortListBrowsable
		{
			get
			{
				// A new EditorData is built on each read, with the current sort list as both its
				// value and ObjectValue.
				Quest.Toad.Oracle.Doe.Common.Editors.EditorData eData = new Quest.Toad.Oracle.Doe.Common.Editors.EditorData (SortList);
				eData.ObjectValue = SortList;
				// ENQ_TIME and PRIORITY are the only column names offered for the sort list.
				eData.ValuesList = new System.Collections.ArrayList();
				eData.ValuesList.Add ("ENQ_TIME");
				eData.ValuesList.Add ("PRIORITY");
				eData.CommonTitle = Quest.Toad.Util.Global.GetString ("Select Sort List");
				eData.Title1 = Quest.Toad.Util.Global.GetString ("Allowed column names:");
				eData.Title2 = Quest.Toad.Util.Global.GetString ("Sort list:");
				return eData;
			}
			set
			{
				// Goes through SortList so the change check and notification apply; the stored
				// text is whatever the edited value's ToString returns.
				SortList = value.ToString ();
			}
		}

		[PropertyOrder(60)]
		[GlobalizedCategoryAttribute("General")]
		[GlobalizedNameAttribute("Multiple Consumers")]
		public bool AllowConsumers
		{
			get
			{
				return _allowConsumers;
			}
			set
			{
				if (this._allowConsumers != value)
				{
					this._allowConsumers = value;
					notifyAboutChanges ();
				}
			}
		}

		[PropertyOrder(70)]
		[GlobalizedCategoryAttribute("General")]
		[GlobalizedNameAttribute("Allow Message Grouping")]
		public bool AllowMessageGrouping
		{
			get
			{
				return _allowMessageGrouping;
			}
			set
			{
				if (_allowMessageGrouping != value)
				{
					_allowMessageGrouping = value;
					notifyAboutChanges ();
				}
			}
		}

		[PropertyOrder(80)]
		[GlobalizedCategoryAttribute("General")]
		[GlobalizedNameAttribute("Secure")]
		public bool Secure
		{
			get
			{
				return _secure;
			}
			set
			{
				if (_secure != value)
				{
					_secure = value;
					notifyAboutChanges ();
				}
			}
		}

		[PropertyOrder(90)]
		[GlobalizedCategoryAttribute ("General")]
		[GlobalizedNameAttribute ("Autocommit")]
		public bool AutoCommit
		{
			get
			{
				return _autoCommit;
			}
			set
			{
				if (_autoCommit != value)
				{
					_autoCommit = value;
					notifyAboutChanges ();
				}
			}
		}
		[PropertyOrder (100)]
		[GlobalizedCategoryAttribute ("General")]
		[GlobalizedNameAttribute ("Primary Instance")]
		public int PrimaryInstance
		{
			get
			{
				return _primaryInstance;
			}
			set
			{
				if (_primaryInstance != value)
				{
					_primaryInstance = value;
					notifyAboutChanges ();
				}
			}
		}

		[PropertyOrder (110)]
		[GlobalizedCategoryAttribute ("General")]
		[GlobalizedNameAttribute ("Secondary Instance")]
		public int SecondaryInstance
		{
			get
			{
				return _secondaryInstance;
			}
			set
			{
				if (_secondaryInstance != value)
				{
					_secondaryInstance = value;
					notifyAboutChanges ();
				}
			}
		}
		/// <summary>
		/// Shares PropertyOrder 110 with SecondaryInstance.
		/// </summary>
		[Browsable (true)]
		[PropertyOrder(110)]
		[GlobalizedCategoryAttribute("General")]
		[GlobalizedNameAttribute("Table Comment")]
		public string TableComment
		{
			get
			{
				// Stored on the shared TableAttributes rather than here, and the setter calls no
				// notifyAboutChanges.
				return CommonTableAttributes.TableComment;
			}
			set
			{
				CommonTableAttributes.TableComment = value;
			}
		}
#endregion
		#endregion

		#region Private Methods

		private void notifyAboutChanges ()
		{
			_attrChangedDelegate (this,new EventArgs ());
			// Unlike the change delegate, OnPropertiesUpdated receives null event arguments.
			OnPropertiesUpdated (this, null);
		}

		


		private bool calculatePropertyVisible (string propertyName)
		{
			// Properties not named below are always visible.
			bool visible = true;
			switch (propertyName)
			{
				case "PayloadtypeType":
					// Schema and type are shown only for an Object payload; any other Payloadtype
					// hides both.
					if (Payloadtype == TableEnumPayloadtype.Object)
					{
						visible = true;
					}
					else
					{
						visible = false;
					}
					break;
				case "PayloadtypeSchema":
					if (Payloadtype == TableEnumPayloadtype.Object)
					{
						visible = true;
					}
					else
					{
						visible = false;
					}
					break;
				case "SortListBrowsable":
					{
						// The sort list is hidden when the action is Alter and shown for every
						// other action.
						visible = !(CommonTableAttributes.CreateAction == Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Alter);
					}
					break;
			}
			return visible;
		}
		
		#endregion

		public AttrQueue Copy ()
		{
			// The copy shares this TableAttributes; fields are set directly, so no change
			// notifications fire.
			AttrQueue qa = new AttrQueue (_tableAttrs);
			qa._payloadtype = _payloadtype;
			qa._payloadtypeSchema = this._payloadtypeSchema;
			qa._payloadtypeType = this._payloadtypeType;

			qa._compatibility = _compatibility;
			qa._sortList = _sortList;
			qa._allowConsumers = _allowConsumers;
			qa._allowMessageGrouping = _allowMessageGrouping;
			qa._secure = _secure;
			qa._primaryInstance = _primaryInstance;
			qa._secondaryInstance = _secondaryInstance;
			qa._autoCommit = _autoCommit;

			return qa;
		}

		protected override bool PropertyFilter (PropertyDescriptor oProp)
		{
			return this.calculatePropertyVisible (oProp.Name);
		}

		protected override bool ForceReadOnly (PropertyDescriptor oProp)
		{
			// Under Alter only PrimaryInstance, SecondaryInstance, TableComment and Compatibility
			// stay editable and every other property is forced read-only; for any other action
			// nothing is forced read-only here.
			if (this.CommonTableAttributes.CreateAction == Quest.Toad.Oracle.Doe.Common.Enums.EnumActionType.Alter)
			{
				if (oProp.Name == "PrimaryInstance" || oProp.Name == "SecondaryInstance" ||
					oProp.Name == "TableComment" || oProp.Name == "Compatibility")
				{
					return false;
				}
				else
				{
					return true;
				}
			}
			else
			{
				return false;
			}
		}
	}
}
