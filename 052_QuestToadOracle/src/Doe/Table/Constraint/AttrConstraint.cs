/*
 * Holds the editable settings of one table constraint (check, foreign key, primary key or unique)
 * and exposes them to a property grid. Most setters store a value only when it differs and then
 * call notifyAboutChanges, which raises the owner's delegate and OnPropertiesUpdated. The
 * *Browsable properties wrap the plain string properties in EditorData, with choice lists taken
 * from the shared TableAttributes. PropertyFilter and ForceReadOnly decide which properties show
 * and which can be edited, based on the constraint type, the table type and the create action.
 * SuggestName builds names such as EMP_C01 and checks them against the other constraints in
 * TableAttributes.TableConstraintList.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Table.Columns;
using Quest.Toad.Oracle.Doe.Table.Common;
using Quest.Toad.Oracle.Doe.Table.Common.Editors;
using Quest.Toad.Oracle.Doe.Table.Enums;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.Table.Constraint
{
	/// <summary>
	/// Summary description for AttrConstraint.
	/// </summary>
	public sealed class AttrConstraint : GlobalizedObject
	{

		// === Methods ===

		public AttrConstraint(AttributesChangedEventHandler attrChangedDelegate, TableAttributes tableAttrs, int id)
		{
			// This constructor leaves the constraint type at its field defaults: the enum is Check
			// and _constraintTypeString holds the enum name "Check", not the text from
			// GetConstraintTypeName. Copy uses this constructor and then overwrites the fields
			// directly.
			_tableAttrs = tableAttrs;
			_attrChangedDelegate = attrChangedDelegate;
			_id = id;
		}

		public AttrConstraint(TableEnumConstraintType constrType, AttributesChangedEventHandler attrChangedDelegate,
																		TableAttributes tableAttrs, int id):
			this(attrChangedDelegate, tableAttrs, id)
		{
			// The display string comes from TableAttributes, so it matches the entries in
			// ConstraintsTypes that DefineTableConstraintType later compares against.
			_constraintType = constrType;
			_constraintTypeString = _tableAttrs.GetConstraintTypeName(_constraintType);
		}


		[Browsable(false)]
		public TableEnumConstraintType TableConstraintType
		{
			get
			{
				return _constraintType;
			}

			// Only the enum changes here, and _constraintTypeString keeps its old value. The
			// ConstraintTypeString setter goes the other way and derives the enum from the string.
			set
			{
				if (value != _constraintType)
				{
					_constraintType = value;
					notifyAboutChanges();
				}
			}
		}

		[Browsable(false)]
		public string ConstraintTypeString
		{
			get
			{
				return _constraintTypeString;
			}

			set
			{
				if (value != _constraintTypeString)
				{
					_constraintTypeString = value;
					// A string that matches none of the first four ConstraintsTypes entries maps
					// to None. A null value differs from the stored string and reaches Equals in
					// DefineTableConstraintType, which throws.
					_constraintType = DefineTableConstraintType(_constraintTypeString);
					notifyAboutChanges();
				}
			}
		}


		[PropertyOrder(15), GlobalizedCategory("General"), GlobalizedName("Constraint Type"),
			Editor(typeof(DropDownEditor), typeof(UITypeEditor))]
		public EditorData TableConstraintTypeBrowsable
		{
			get
			{
				EditorData data = new EditorData(ConstraintTypeString);
				data.ObjectValue = ConstraintTypeString;
				// The drop-down offers AvailableConstraintsTypes, and the chosen text comes back
				// through the setter as a string.
				data.ValuesList = _tableAttrs.AvailableConstraintsTypes;
				return data;
			}

			set
			{
				// The ConstraintTypeString setter has already set the enum, so the following
				// TableConstraintType assignment normally finds the same value and raises no
				// second notification. A null value throws at ToString.
				this.ConstraintTypeString = value.ToString();
				TableConstraintType = DefineTableConstraintType(ConstraintTypeString);
			}
		}

		[Browsable(false)]
		public TableAttributes CommonTableAttributes
		{
			get
			{
				return _tableAttrs;
			}
		}


		[Browsable(true)]
		public string TableConstraintTypeName
		{
			get
			{
				string constrTypeName = "?";

				// Any value other than the four known types, including None, gives the localized
				// "None". calculatePropertyVisible always hides this property from the grid.
				switch (_constraintType)
				{
					case TableEnumConstraintType.Check:
						constrTypeName = Global.GetString("Check Constraint");
						break;
					case TableEnumConstraintType.ForeignKey:
						constrTypeName = Global.GetString("Foreign Key Constraint");
						break;
					case TableEnumConstraintType.PrimaryKey:
						constrTypeName = Global.GetString("Primary Key Constraint");
						break;
					case TableEnumConstraintType.Unique:
						constrTypeName = Global.GetString("Unique Constraint");
						break;
					default:
						constrTypeName = Global.GetString("None");
						break;
				}

				return constrTypeName;
			}
		}


		[PropertyOrder(10), GlobalizedCategory("General"), GlobalizedName("Constraint Name"),
			Editor(typeof(ConstrainNameSuggestEditor), typeof(UITypeEditor))]
		public string ConstraintName
		{
			get
			{
				// Each read stores this instance in the static
				// ConstrainNameSuggestEditor.CurAttrConstraint, so that editor works with
				// whichever constraint last had its name read.
				ConstrainNameSuggestEditor.CurAttrConstraint = this;
				return _constraintName;
			}

			set
			{
				// The setters share one pattern: assigning the current value does nothing, and
				// only a real change raises notifyAboutChanges.
				if (_constraintName != value)
				{
					_constraintName = value;
					notifyAboutChanges();
				}
			}
		}

		[PropertyOrder(20), GlobalizedCategory("General"), GlobalizedName("Enabled Constraint")]
		public bool EnabledConstraint
		{
			get
			{
				return _enabled;
			}

			set
			{
				if (_enabled != value)
				{
					_enabled = value;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Shown only for primary key and unique constraints while EnabledConstraint is false.
		/// </summary>
		[PropertyOrder(30), GlobalizedCategory("General"), GlobalizedName("Keep Index")]
		public bool KeepIndex
		{
			get
			{
				return _keepIndex;
			}

			set
			{
				if (_keepIndex != value)
				{
					_keepIndex = value;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Shown only for foreign key constraints.
		/// </summary>
		[PropertyOrder(110), GlobalizedCategory("Options"), GlobalizedName("On Delete Set Null")]
		public bool OnDeleteSetNull
		{
			get
			{
				return _onDeleteSetNull;
			}

			set
			{
				if (_onDeleteSetNull != value)
				{
					_onDeleteSetNull = value;
					notifyAboutChanges();
				}
			}
		}

		[PropertyOrder(120), GlobalizedCategory("Options"), GlobalizedName("Validate")]
		public bool Validate
		{
			get
			{
				return _validate;
			}

			set
			{
				if (_validate != value)
				{
					_validate = value;
					notifyAboutChanges();
				}
			}
		}

		[PropertyOrder(130), GlobalizedCategory("Options"), GlobalizedName("Rely")]
		public bool Rely
		{
			get
			{
				return _rely;
			}

			set
			{
				if (_rely != value)
				{
					_rely = value;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// This flag controls whether ExceptionsIntoSchemaNameBrowsable and
		/// ExceptionsIntoTableNameBrowsable are visible.
		/// </summary>
		[PropertyOrder(140), GlobalizedCategory("Options"), GlobalizedName("Exceptions Into")]
		public bool ExceptionsInto
		{
			get
			{
				return _exceptionsInto;
			}

			set
			{
				if (_exceptionsInto != value)
				{
					_exceptionsInto = value;
					notifyAboutChanges();
				}
			}
		}


		[Browsable(false)]
		public string ExceptionsIntoSchemaName
		{
			get
			{
				return _exceptionsIntoSchemaName;
			}

			set
			{
				if (_exceptionsIntoSchemaName != value)
				{
					_exceptionsIntoSchemaName = value;
					notifyAboutChanges();
				}
			}
		}

		[PropertyOrder(150), GlobalizedCategory("Options"), GlobalizedName("Exceptions Into Schema Name"),
			Editor(typeof(DropDownEditor), typeof(UITypeEditor))]
		public EditorData ExceptionsIntoSchemaNameBrowsable
		{
			get
			{
				EditorData data = new EditorData(ExceptionsIntoSchemaName);
				data.ObjectValue = ExceptionsIntoSchemaName;
				// The schema choices come from ArrSchemas, the same list that the foreign key
				// schema drop-down uses.
				data.ValuesList = _tableAttrs.ArrSchemas;
				return data;
			}

			set
			{
				this.ExceptionsIntoSchemaName = value.ToString();
			}
		}


		/// <summary>
		/// Read-only view of _constraintType, used by the visibility rules and by name generation.
		/// </summary>
		[Browsable(false)]
		public TableEnumConstraintType ConstraintTypeEnum
		{
			get
			{
				return _constraintType;
			}
		}

		[Browsable(false)]
		public string ExceptionsIntoTableName
		{
			get
			{
				return _exceptionsIntoTableName;
			}

			set
			{
				if (_exceptionsIntoTableName != value)
				{
					_exceptionsIntoTableName = value;
					notifyAboutChanges();
				}
			}
		}

		[PropertyOrder(160), GlobalizedCategory("Options"), GlobalizedName("Exceptions Into Table Name"),
			Editor(typeof(DropDownEditor), typeof(UITypeEditor))]
		public EditorData ExceptionsIntoTableNameBrowsable
		{
			get
			{
				EditorData data = new EditorData(ExceptionsIntoTableName);
				data.ObjectValue = ExceptionsIntoTableName;
				// The table choices depend on the schema currently chosen. Changing the schema
				// does not clear ExceptionsIntoTableName.
				data.ValuesList = _tableAttrs.GetTablesList(ExceptionsIntoSchemaName);
				return data;
			}

			set
			{
				this.ExceptionsIntoTableName = value.ToString();
			}
		}

		[PropertyOrder(170), GlobalizedCategory("Options"), GlobalizedName("Deferrable")]
		public bool Deferrable
		{
			get
			{
				return _deferrable;
			}

			set
			{
				if (_deferrable != value)
				{
					_deferrable = value;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Shown only when Deferrable is true, and never for a primary key on an index-organized
		/// table.
		/// </summary>
		[PropertyOrder(180), GlobalizedCategory("Options"), GlobalizedName("Deferrable Initially")]
		public TableEnumDeferrableInitially DeferrableInitially
		{
			get
			{
				return _deferrableInitially;
			}

			set
			{
				if (_deferrableInitially != value)
				{
					_deferrableInitially = value;
					notifyAboutChanges();
				}
			}
		}


		/// <summary>
		/// Shown only for check constraints.
		/// </summary>
		[PropertyOrder(50), GlobalizedCategory("General"), GlobalizedName("Check Constraint Text")]
		public string CheckConstraintText
		{
			get
			{
				return _checkConstraintText;
			}

			set
			{
				if (_checkConstraintText != value)
				{
					_checkConstraintText = value;
					notifyAboutChanges();
				}
			}
		}

		[Browsable(false)]
		public string DestinationColumnsList
		{
			get
			{
				return _destinationColumnsList;
			}

			set
			{
				if (_destinationColumnsList != value)
				{
					_destinationColumnsList = value;
					
					// This keeps _changedDestColumnList equal to the new list, so
					// RefreshDestinationColumnList finds nothing to apply after a direct edit.
					if (_changedDestColumnList != _destinationColumnsList)
					{
						_changedDestColumnList = _destinationColumnsList;
					}
					
					notifyAboutChanges();
				}
			}
		}

		[Browsable(false)]
		public string ChangedColumnList
		{
			get
			{
				return _changedDestColumnList;
			}

			// This sets both column fields but calls only OnPropertiesUpdated. The
			// attributes-changed delegate is not raised for this path.
			set
			{

				if (_changedDestColumnList != value)
				{
					_changedDestColumnList = value;
					_destinationColumnsList = value;
					OnPropertiesUpdated(this, null);
				}
			}
		}


		[PropertyOrder(60), GlobalizedCategory("General"), GlobalizedName("Destination Columns List"),
			Editor(typeof(ColumnEnrolmentEditor), typeof(UITypeEditor))]
		public EditorData DestinationColumnsListBrowsable
		{
			get
			{
				EditorData data = new EditorData(DestinationColumnsList);
				data.ObjectValue = DestinationColumnsList;
				data.ValuesList = _tableAttrs.SimpleColumnList;
				data.CommonTitle = Global.GetString("Select columns");
				data.Title1 = Global.GetString("Source columns:");
				data.Title2 = Global.GetString("Destination columns:");

				// Editing is banned when altering an existing table and the constraint was not
				// newly added. New constraints, and the create and create-like actions, keep the
				// editor open.
				if ((_tableAttrs.CreateAction == EnumActionType.Alter) && (!_newAddedConstraint))
				{
					data.BanEdit = true;
				}

				return data;
			}

			set
			{
				this.DestinationColumnsList = value.ToString();
			}
		}

		[Browsable(false)]
		public string DestinationForeignColumnsList
		{
			get
			{
				return _destinationForeignColumnsList;
			}

			set
			{
				if (_destinationForeignColumnsList != value)
				{
					_destinationForeignColumnsList = value;					
					notifyAboutChanges();
				}
			}
		}

		[Browsable(false), PropertyOrder(190), GlobalizedCategory("Foreign Key"),
			GlobalizedName("Destination Foreign Columns List"), Editor(typeof(ColumnEnrolmentEditor), typeof(UITypeEditor))]
		public EditorData DestinationForeignColumnsListBrowsable
		{
			get
			{
				EditorData data = new EditorData(DestinationForeignColumnsList);
				data.ObjectValue = DestinationForeignColumnsList;
				// The source columns come from _foreignReferencedColumnsList, so their order
				// follows ForeignReferencedColumnsOrder, alphabetical or by position.
				data.ValuesList = TableAttributes.StrListToArray(_foreignReferencedColumnsList);
				data.CommonTitle = Global.GetString("Select columns");
				data.Title1 = Global.GetString("Source columns:");
				data.Title2 = Global.GetString("Destination columns:");

				if ((_tableAttrs.CreateAction == EnumActionType.Alter) && (!_newAddedConstraint))
				{
					data.BanEdit = true;
				}

				return data;
			}

			set
			{
				this.DestinationForeignColumnsList = value.ToString();
			}
		}


		[Browsable(false)]
		public string ForeignReferencedTableName
		{
			get
			{
				return _foreignReferencedTableName;
			}

			set
			{
				if (_foreignReferencedTableName != value)
				{
					_foreignReferencedTableName = value;
					// Columns are fetched for the new table in the current foreign schema.
					System.Collections.ArrayList listA = _tableAttrs.GetColumnsListForTable(_foreignReferencedTableName, ForeignReferencedSchemaName);
					// The by-position list must be built before Sort, because Sort reorders listA
					// in place. Reversing these lines would make both cached lists alphabetical.
					this._foreignReferencedColumnsList_B = TableAttributes.ArrayToStrList(listA);
					listA.Sort();
					this._foreignReferencedColumnsList_A = TableAttributes.ArrayToStrList(listA);
					// Any order other than Alphabetical selects the by-position list.
					if (this._foreignReferencedColumnsOrder == TableEnumColumnSortOrder.Alphabetical)
					{
						this._foreignReferencedColumnsList = this._foreignReferencedColumnsList_A;
					}
					else
					{
						this._foreignReferencedColumnsList = this._foreignReferencedColumnsList_B;
					}

					// Earlier column picks belong to the previous table, so they are cleared. That
					// assignment raises its own notification when the old list was not empty, and
					// a second one follows.
					DestinationForeignColumnsList = "";
					notifyAboutChanges();
				}
			}
		}

		[Browsable(false), PropertyOrder(170), GlobalizedCategory("Foreign Key"),
			GlobalizedName("Foreign Referenced Table Name"), Editor(typeof(DropDownEditor), typeof(UITypeEditor))]
		public EditorData ForeignReferencedTableNameBrowsable
		{
			get
			{
				EditorData data = new EditorData(ForeignReferencedTableName);
				data.ObjectValue = ForeignReferencedTableName;
				// The table choices are listed for the schema currently stored in
				// ForeignReferencedSchemaName.
				data.ValuesList = _tableAttrs.GetTablesList(ForeignReferencedSchemaName);
				

				return data;
			}

			set
			{
				this.ForeignReferencedTableName = value.ToString();
			}
		}

		[Browsable(false)]
		public string ForeignReferencedSchemaName
		{
			get
			{
				return _foreignReferencedSchemaName;
			}

			set
			{
				if (_foreignReferencedSchemaName != value)
				{
					_foreignReferencedSchemaName = value;
					notifyAboutChanges();
				}
			}
		}

		[Browsable(false), PropertyOrder(160), GlobalizedCategory("Foreign Key"),
			GlobalizedName("Foreign Referenced Schema Name"), Editor(typeof(DropDownEditor), typeof(UITypeEditor))]
		public EditorData ForeignReferencedSchemaNameBrowsable
		{
			get
			{
				EditorData data = new EditorData(ForeignReferencedSchemaName);
				data.ObjectValue = ForeignReferencedSchemaName;
				data.ValuesList = _tableAttrs.ArrSchemas;
				return data;
			}

			set
			{
				string schemaName = value.ToString();
				if (schemaName != ForeignReferencedSchemaName)
				{
					// The new schema is passed explicitly, because ForeignReferencedSchemaName
					// still holds the old one at this point.
					System.Collections.ArrayList listA = _tableAttrs.GetColumnsListForTable(ForeignReferencedTableName, schemaName);
					this._foreignReferencedColumnsList_B = TableAttributes.ArrayToStrList(listA);
					listA.Sort();
					this._foreignReferencedColumnsList_A = TableAttributes.ArrayToStrList(listA);
					if (this._foreignReferencedColumnsOrder == TableEnumColumnSortOrder.Alphabetical)
					{
						this._foreignReferencedColumnsList = this._foreignReferencedColumnsList_A;
					}
					else
					{
						this._foreignReferencedColumnsList = this._foreignReferencedColumnsList_B;
					}


					// The schema is stored only after the lists are rebuilt. Setting the table
					// name to empty then runs its setter, and if the name was not already empty,
					// that setter reloads both lists for an empty table name in the new schema and
					// clears the destination columns.
					ForeignReferencedSchemaName = schemaName;
					ForeignReferencedTableName = "";
					DestinationForeignColumnsList = "";
				}
			}
		}

		[Browsable(false), PropertyOrder(190), GlobalizedCategory("Foreign Key"),
			GlobalizedName("Foreign Referenced Columns List"), ReadOnly(true)]
		public string ForeignReferencedColumnsList
		{
			get
			{
				return _foreignReferencedColumnsList;
			}
		}

		/// <summary>
		/// This setter has no change check and raises no notification. It only switches
		/// _foreignReferencedColumnsList between the two cached lists.
		/// </summary>
		[Browsable(false), PropertyOrder(200), GlobalizedCategory("Foreign Key"),
			GlobalizedName("Foreign Referenced Columns Order")]
		public TableEnumColumnSortOrder ForeignReferencedColumnsOrder
		{
			get
			{
				return this._foreignReferencedColumnsOrder;
			}

			set
			{
				this._foreignReferencedColumnsOrder = value;
				// Only ByPosition picks the positional list. Every other value picks the
				// alphabetical one.
				if (this._foreignReferencedColumnsOrder == TableEnumColumnSortOrder.ByPosition)
				{
					this._foreignReferencedColumnsList = this._foreignReferencedColumnsList_B;
				}
				else
				{
					this._foreignReferencedColumnsList = this._foreignReferencedColumnsList_A;
				}
			}
		}





		[PropertyOrder(70), GlobalizedCategory("General"), GlobalizedName("Foreign Referenced Columns List"),
			Editor(typeof(ColumnsForForeignKeyEditor), typeof(UITypeEditor))]
		public ExpandableForeignKeyOption ReferencedColumnListBrowsable
		{
			get
			{
				// A new wrapper around this instance is built on each read. ForceReadOnly makes it
				// read-only for existing constraints unless the action is CreateLike.
				return new ExpandableForeignKeyOption(this);
			}
		}



		[Browsable(false)]
		public int id
		{
			get
			{
				return this._id;
			}
		}

		/// <summary>
		/// Defaults to true and raises no notification when set. It unlocks all properties in
		/// ForceReadOnly and lifts BanEdit on the column editors.
		/// </summary>
		[Browsable(false)]
		public bool NewAdded
		{

			get
			{
				return _newAddedConstraint;
			}
			set
			{
				_newAddedConstraint = value;
			}
		}

		// === Internal functionality ===

		private void notifyAboutChanges()
		{
			// The delegate is invoked without a null check, so the first constructor must receive
			// a non-null handler before any property changes. It runs before OnPropertiesUpdated.
			this._attrChangedDelegate(this, new EventArgs());
			OnPropertiesUpdated(this, null);				
		}


		private bool calculatePropertyVisible(string propertyName)
		{
			// Names not listed below fall through with true, so they are visible, unless their
			// attributes hide them.
			bool result = true;

			switch (propertyName)
			{
				case "ConstraintName":
					result = true;
					break;
				case "EnabledConstraint":
					result = true;
					break;
				case "KeepIndex":
					// Example: a unique constraint with EnabledConstraint false shows KeepIndex,
					// and enabling it hides KeepIndex again.
					result = (ConstraintTypeEnum == TableEnumConstraintType.PrimaryKey || ConstraintTypeEnum == TableEnumConstraintType.Unique) && (!EnabledConstraint);
					break;
				case "Validate":
					result = true;
					break;
				case "Rely":
					result = true;
					break;
				case "ExceptionsInto":
					result = true;
					break;
				case "ExceptionsIntoSchemaNameBrowsable":
					result = ExceptionsInto;
					break;
				case "ExceptionsIntoTableNameBrowsable":
					result = ExceptionsInto;
					break;
				case "OnDeleteSetNull":
					result = ConstraintTypeEnum == TableEnumConstraintType.ForeignKey;
					break;
				case "Deferrable":
					// A primary key on an index-organized table hides Deferrable. Every other
					// combination shows it.
					result = (!((_tableAttrs.TableType == TableEnumTableType.IndexOrganized) && (_constraintType == TableEnumConstraintType.PrimaryKey)));
					break;
				case "DeferrableInitially":
					// DeferrableInitially follows Deferrable, except in the index-organized
					// primary key case, where both are hidden.
					if ((_tableAttrs.TableType == TableEnumTableType.IndexOrganized) && (_constraintType == TableEnumConstraintType.PrimaryKey))
					{
						result = false;
					}
					else
					{
						result = Deferrable;
					}

					break;
				case "CheckConstraintText":
					result = (ConstraintTypeEnum == TableEnumConstraintType.Check);
					break;
				case "DestinationColumnsListBrowsable":
					// Check constraints have no column list here. Only foreign key, primary key
					// and unique constraints show it.
					result = ((ConstraintTypeEnum == TableEnumConstraintType.ForeignKey)
						|| (ConstraintTypeEnum == TableEnumConstraintType.PrimaryKey)
						|| (ConstraintTypeEnum == TableEnumConstraintType.Unique));
					break;
				case "DestinationForeignColumnsListBrowsable":
					result = (ConstraintTypeEnum == TableEnumConstraintType.ForeignKey);
					break;
				case "ForeignReferencedTableNameBrowsable":
					result = (ConstraintTypeEnum == TableEnumConstraintType.ForeignKey);
					break;
				case "ForeignReferencedSchemaNameBrowsable":
					result = (ConstraintTypeEnum == TableEnumConstraintType.ForeignKey);
					break;
				case "ForeignReferencedColumnsOrder":
					result = (ConstraintTypeEnum == TableEnumConstraintType.ForeignKey);
					break;
				case "ForeignReferencedColumnsList":
					result = (ConstraintTypeEnum == TableEnumConstraintType.ForeignKey);
					break;
				case "ReferencedColumnListBrowsable":
					result = (ConstraintTypeEnum == TableEnumConstraintType.ForeignKey);
					break;
				case "TableConstraintTypeName":
					result = false;
					break;
				default:
					break;
			}

			return result;
		}


		private TableEnumConstraintType DefineTableConstraintType(string constrTypeString)
		{
			TableEnumConstraintType constrType = TableEnumConstraintType.None;

			// Positions 0 to 3 of ConstraintsTypes are matched in that order against Check,
			// ForeignKey, PrimaryKey and Unique. The first equal entry wins, and no match leaves
			// None.
			if (constrTypeString.Equals(_tableAttrs.ConstraintsTypes[0]))
				constrType = TableEnumConstraintType.Check;
			else if (constrTypeString.Equals(_tableAttrs.ConstraintsTypes[1]))
				constrType = TableEnumConstraintType.ForeignKey;
			else if (constrTypeString.Equals(_tableAttrs.ConstraintsTypes[2]))
				constrType = TableEnumConstraintType.PrimaryKey;
			else if (constrTypeString.Equals(_tableAttrs.ConstraintsTypes[3]))
				constrType = TableEnumConstraintType.Unique;

			return constrType;
		}

		public AttrConstraint Copy()
		{
			// The copy keeps the same id, so ConstraintNameIsDuplicate treats the original and the
			// copy as one constraint. Fields are assigned directly, so no notifications fire.
			// _newAddedConstraint and _changedDestColumnList are not copied and keep their
			// defaults, true and empty.
			AttrConstraint newObj = new AttrConstraint(_attrChangedDelegate, _tableAttrs, id);
			newObj._constraintName = _constraintName;
			newObj._constraintNameSave = _constraintNameSave;
			newObj._enabled = _enabled;
			newObj._keepIndex = _keepIndex;
			newObj._validate = _validate;
			newObj._rely = _rely;
			newObj._onDeleteSetNull = _onDeleteSetNull;
			newObj._exceptionsInto = _exceptionsInto;
			newObj._exceptionsIntoSchemaName = _exceptionsIntoSchemaName;
			newObj._exceptionsIntoTableName = _exceptionsIntoTableName;
			newObj._deferrable = _deferrable;
			newObj._deferrableInitially = _deferrableInitially;
			newObj._checkConstraintText = _checkConstraintText;
			newObj._destinationColumnsList = _destinationColumnsList;
			newObj._foreignReferencedTableName = _foreignReferencedTableName;
			newObj._foreignReferencedSchemaName = _foreignReferencedSchemaName;
			newObj._foreignReferencedColumnsList = _foreignReferencedColumnsList;
			newObj._foreignReferencedColumnsList_A = _foreignReferencedColumnsList_A;
			newObj._foreignReferencedColumnsList_B = _foreignReferencedColumnsList_B;
			newObj._foreignReferencedColumnsOrder = _foreignReferencedColumnsOrder;
			newObj._destinationForeignColumnsList = _destinationForeignColumnsList;
			newObj._constraintTypeString = _constraintTypeString;
			newObj._constraintType = _constraintType;

			return newObj;
		}

		public void SaveConstraintName()
		{
			// Only the field is saved. RestoreConstraintName later writes it back through the
			// public setter.
			_constraintNameSave = _constraintName;
		}

		public void RestoreConstraintName()
		{
			// Going through the setter means a restore notifies only when the name actually
			// changes.
			this.ConstraintName = _constraintNameSave;
		}


		public string SuggestName()
		{
			string suggestStr = string.Empty;

			// Sequence numbers 1 to 999 are tried in turn, and the first name not used by another
			// constraint is returned. If all 999 are taken, the result is empty. A primary key
			// name ignores the number, so once it is taken every try fails.
			for (int i = 1; i < 1000; i++)
			{
				suggestStr = GenerateConstraintName(this, i);

				if (ConstraintNameIsDuplicate(this, suggestStr))
				{
					suggestStr = string.Empty;
				}
				else
				{
					break;
				}
			}

			return suggestStr;
		}


		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			// Grid visibility depends only on the property name and the current state, through
			// calculatePropertyVisible.
			return calculatePropertyVisible(oProp.Name);
		}

		protected override bool ForceReadOnly(PropertyDescriptor oProp)
		{
			// New constraints, and tables being created like another, have every property
			// editable.
			if(NewAdded)
			{
				return false;
			}

			if (this._tableAttrs.CreateAction == EnumActionType.CreateLike)
			{
				return false;
			}

			// For existing constraints, only Validate, Rely, EnabledConstraint, KeepIndex and
			// ConstraintName stay editable, and every other property is forced read-only.
			if (oProp.Name == "Validate")
			{
				return false;
			}

			if (oProp.Name == "Rely")
			{
				return false;
			}

			if (oProp.Name == "EnabledConstraint")
			{
				return false;
			}

			if (oProp.Name == "KeepIndex")
			{
				return false;
			}

			if (oProp.Name == "ConstraintName")
			{
				return false;
			}

			if (oProp.Name == "ReferencedColumnListBrowsable")
			{
				return true;
			}

			return true;
		}


		public void RefreshDestinationColumnList()
		{
			// Applies to any type other than Check, Unique and None, such as ForeignKey and
			// PrimaryKey.
			if ((_constraintType != TableEnumConstraintType.Check) && (_constraintType != TableEnumConstraintType.Unique)
				&& (_constraintType != TableEnumConstraintType.None))
			{
				// The fields differ only when _changedDestColumnList was not kept in step, for
				// example on a copy, where it starts empty. In that case the destination list
				// takes the pending value and a notification fires.
				if (_changedDestColumnList != _destinationColumnsList)
				{
					_destinationColumnsList = _changedDestColumnList;
					notifyAboutChanges();
				}
			}
		}

		/// <summary>
		/// Builds the name from the unquoted table name, an underscore and a type suffix, then
		/// quotes it with SmartQuoteStr. For example, table EMP, a check constraint and sequenceNumber 3 give
		/// EMP_C03 before quoting, and a foreign key with sequenceNumber 12 gives EMP_R12.
		/// </summary>
		private static string GenerateConstraintName(AttrConstraint curConstraintAttr, int sequenceNumber)
		{
			// The table name is unquoted first so that its quotes do not end up inside the
			// combined name. SmartQuoteStr quotes the result as a whole.
			string generatedName = DoeUtils.UnquoteSql(curConstraintAttr.CommonTableAttributes.TableName) + "_";

			string currConstraintNumber = string.Empty;

			switch (curConstraintAttr.ConstraintTypeEnum)
			{
				case TableEnumConstraintType.Check:
					currConstraintNumber = string.Format("C{0}", toString2digit(sequenceNumber));
					break;
				case TableEnumConstraintType.ForeignKey:
					currConstraintNumber = string.Format("R{0}", toString2digit(sequenceNumber));
					break;
				case TableEnumConstraintType.PrimaryKey:
					// The primary key suffix is fixed and ignores sequenceNumber.
					currConstraintNumber = "PK";
					break;
				case TableEnumConstraintType.Unique:
					currConstraintNumber = string.Format("U{0}", toString2digit(sequenceNumber));
					break;
				default:
					// None and any other type get a "Constraint" prefix with the padded number,
					// for example EMP_Constraint07.
					currConstraintNumber = string.Format("Constraint{0}", toString2digit(sequenceNumber));
					break;
			}

			return TableAttributes.SmartQuoteStr(generatedName + currConstraintNumber);
		}

		private static string toString2digit(int ivalue)
		{
			// Pads 0 to 9 to two digits, so 5 gives "05", while 10 gives "10" and 123 gives "123".
			// Negative numbers are not padded, so -3 gives "-3".
			if ((ivalue >= 0) && (ivalue <= 9))
			{
				return string.Format("0{0}", ivalue);
			}
			else
			{
				return ivalue.ToString();
			}
		}

		private static bool ConstraintNameIsDuplicate(AttrConstraint curConstraintAttr, string constraintName)
		{
			bool duplicate = false;

			// List entries that are not AttrConstraint are skipped. The constraint being named is
			// excluded by id rather than by reference.
			for (int i = 0; i < curConstraintAttr.CommonTableAttributes.TableConstraintList.Count; i++)
			{
				AttrConstraint cAttr = curConstraintAttr.CommonTableAttributes.TableConstraintList[i] as AttrConstraint;

				if (cAttr!=null)
				{
					// The comparison ignores case and surrounding spaces, so " emp_c01" collides
					// with "EMP_C01". The loop stops at the first collision.
					if ((cAttr.id!=curConstraintAttr.id)&&(cAttr.ConstraintName.ToUpper().Trim() == constraintName.ToUpper().Trim()))
					{
						duplicate = true;
						break;
					}
				}
			}

			return duplicate;
		}



		// === Private data ===


		private AttributesChangedEventHandler _attrChangedDelegate = null;
		/// <summary>
		/// The defaults give a Check constraint whose type string is the enum name until the second
		/// constructor replaces it.
		/// </summary>
		private TableEnumConstraintType _constraintType = TableEnumConstraintType.Check;
		private string _constraintTypeString = TableEnumConstraintType.Check.ToString();
		private TableAttributes _tableAttrs = null;


		/// <summary>
		/// Starts true and is never copied by Copy, so every copy counts as newly added.
		/// </summary>
		private bool _newAddedConstraint = true;

		private string _constraintName = string.Empty;
		private string _constraintNameSave = string.Empty;
		private bool _enabled = true;
		private bool _keepIndex = false;
		private bool _validate = true;
		private bool _rely = false;
		private bool _onDeleteSetNull = false;
		private bool _exceptionsInto = false;
		private string _exceptionsIntoSchemaName = string.Empty;
		private string _exceptionsIntoTableName = string.Empty;
		private bool _deferrable = false;
		private TableEnumDeferrableInitially _deferrableInitially = TableEnumDeferrableInitially.InitiallyDeferred;

		private string _checkConstraintText = string.Empty;
		private string _destinationColumnsList = string.Empty;
		/// <summary>
		/// Pending destination column list. It is kept equal to _destinationColumnsList by both
		/// column setters and applied by RefreshDestinationColumnList when the two differ.
		/// </summary>
		private string _changedDestColumnList = string.Empty;

		private string _foreignReferencedTableName = string.Empty;
		private string _foreignReferencedSchemaName = string.Empty;
		private string _foreignReferencedColumnsList = string.Empty;
		/// <summary>
		/// Cached referenced column lists built by ArrayToStrList: _A is sorted alphabetically and
		/// _B keeps the order GetColumnsListForTable returned. _foreignReferencedColumnsList points
		/// at one of them.
		/// </summary>
		string _foreignReferencedColumnsList_A = string.Empty;
		string _foreignReferencedColumnsList_B = string.Empty;
		private TableEnumColumnSortOrder _foreignReferencedColumnsOrder = TableEnumColumnSortOrder.ByPosition;
		private string _destinationForeignColumnsList = string.Empty;
		/// <summary>
		/// Stays -1 only until a constructor assigns the id passed in. Copies share the id with
		/// their original.
		/// </summary>
		private int _id = -1;


		internal bool CheckColumnsInConstrains()
		{
			// Check and None constraints have no column list, so they always pass.
			if (this._constraintType == Enums.TableEnumConstraintType.Check || (this._constraintType == TableEnumConstraintType.None))
			{
				return true;
			}

			bool isConsist = false;
			// Split always returns at least one entry for a non-null string. An empty list gives
			// one empty entry, so the result is false unless some column name trims to empty.
			string[] cols = this._destinationColumnsList.Split(new char[] { ',' });

			if (cols.Length == 0)
			{
				return true;
			}

			for (int i = 0; i < cols.Length; i++)
			{
				isConsist = false;
				foreach (AttrColumn col in this._tableAttrs.ColumnList)
				{
					isConsist = false;

					// Matching ignores case and surrounding spaces. Example: "ID, NAME" against
					// columns ID, NAME and AGE returns true, while "ID,SALARY" returns false at
					// SALARY.
					if (string.Compare(col.ColumnName.Trim(), cols[i].Trim(), true) == 0)
					{
						isConsist = true;
						break;
					}
				}

				if (!isConsist)
				{
					return false;
				}
			}

			return true;
		}
	}
}
