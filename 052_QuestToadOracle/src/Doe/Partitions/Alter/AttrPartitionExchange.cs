/*
 * Edits the options for exchanging one partition with a table: the target table, index handling,
 * validation, global index update with an optional parallel clause, and an optional exceptions
 * table given by schema and name. The partition name is read from the AttrPartitionRecord and is
 * read-only. Every other value is held in this object, and each setter raises the base update hook
 * only when the value changes. Two getters also publish state to static members of their editors:
 * WithTable sets ExchangeWithTableEditor.PartitionRecord and ExceptionsIntoTable sets
 * ExceptionTableNameEditor.AttrExchange. PropertyFilter hides the parallel rows unless global
 * indexes are updated, and hides the exception rows unless ExceptionsInto is set.
 */
using System.ComponentModel;
using System.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Partitions.Editors;
using Quest.Toad.Oracle.Doe.Partitions.Enums;
using Quest.Toad.Oracle.Doe.Common.Editors;

namespace Quest.Toad.Oracle.Doe.Partitions.Alter
{
	public sealed class AttrPartitionExchange : GlobalizedObject 
	{
		private AttrPartitionParentObject _parentAttributes;
		private AttrPartitionRecord _partitionRecord;

		private bool _validation;
		/// <summary>
		/// No initialiser, so it starts at the enum's default value; the parallel rows appear only
		/// once it is set to Update.
		/// </summary>
		private EnumGlobalIndexesUpdate _globalIndexesUpdate;
		private EnumParallelSpecify _parallelSpecify = EnumParallelSpecify.DontSpecify;
		private int _parallelValue;
		private bool _exceptionsInto;
		private bool _createSpecifiedExceptionsTable;

		private string _withTable = "";
		private EnumIndexesIncluding _indexesIncluding = EnumIndexesIncluding.Excluding;
		private string _exceptionsIntoSchema = "";
		private string _exceptionsIntoTable = "";

		public AttrPartitionExchange(AttrPartitionParentObject tableAttributes, AttrPartitionRecord partitionRecord)
		{
			_parentAttributes = tableAttributes;
			_partitionRecord = partitionRecord;
		}

		/// <summary>
		/// Browsable(false) keeps this accessor out of the grid while still exposing the parent
		/// attributes to code that holds this object.
		/// </summary>
		[Browsable(false)]
		public AttrPartitionParentObject ParentAttributes
		{
			get
			{
				return _parentAttributes;
			}
		}
		
		//----------------------------------------------------------------
		//Partition name
		[GlobalizedCategory("General"),
		GlobalizedName("Exchange Partition"),
		PropertyOrder(10),
		ReadOnly(true)]
		public string ExchangePartitionName
		{
			get
			{
				return _partitionRecord.PartitionName;
			}
		}

		//--------------------------
		[ GlobalizedCategory("General"), 
			GlobalizedName("With Table"),
			PropertyOrder(20),
			Editor(typeof(ExchangeWithTableEditor), typeof(UITypeEditor))]
		public string WithTable
		{ 
			get
			{
				// Assigned on every read because the editor's PartitionRecord is static; the
				// editor sees the record of whichever instance last read WithTable.
				ExchangeWithTableEditor.PartitionRecord = _partitionRecord;
				return _withTable;
			}
			set
			{
				if (_withTable != value) 
				{
					_withTable = value;
					notifyAboutChanges();
				}
			}
		}
		//-------------------------------------------------
		[ GlobalizedCategory("General"),
			GlobalizedName("Indexes"),
			PropertyOrder(30)]
		public EnumIndexesIncluding IndexesIncluding
		{ 
			get
			{
				return _indexesIncluding;
			}
			set
			{
				if (_indexesIncluding != value) 
				{
					_indexesIncluding = value;
					notifyAboutChanges();
				}
			}
		}
		//-------------------------------------
		[ GlobalizedCategory("General"), 
			GlobalizedName("Validation"),
			PropertyOrder(40)]
		public bool Validation
		{ 
			get
			{
				return _validation;
			}
			set
			{
				if (_validation != value) 
				{
					_validation = value;
					notifyAboutChanges();
				}
			}
		}
		//-------------------------------------------------
		[ GlobalizedCategory("General"), 
			GlobalizedName("Global Indexes"),
			PropertyOrder(50)]
		public EnumGlobalIndexesUpdate GlobalIndexesUpdate
		{ 
			get
			{
				return _globalIndexesUpdate;
			}
			set
			{
				if (_globalIndexesUpdate != value) 
				{
					_globalIndexesUpdate = value;
					notifyAboutChanges();
				}
			}
		}
		//-------------------------------------------------
		[GlobalizedCategory("General"),
			GlobalizedName("Parallel clause"),
			PropertyOrder(60)]
		public EnumParallelSpecify ParallelSpecify
		{
			get
			{
				return _parallelSpecify;
			}
			set
			{
				if (_parallelSpecify != value) 
				{
					_parallelSpecify = value;
					notifyAboutChanges();
				}
			}
		}
		//-------------------------------------------------
		[GlobalizedCategory("General"),
			GlobalizedName("Parallel value"),
			PropertyOrder(65)]			
		public int ParallelValue
		{
			get
			{
				return _parallelValue;
			}
			set
			{
				if (_parallelValue != value) 
				{
					_parallelValue = value;
					notifyAboutChanges();
				}
			}
		}
		//-------------------------------------------------
		[ GlobalizedCategory("General"),
			GlobalizedName("Exceptions Into"),
			PropertyOrder(70)]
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
		//-------------------------------------------------
		[Browsable(false)]
		public string ExceptionsIntoSchema
		{
			// The raw schema string is hidden from the grid. It is edited through
			// ExceptionsIntoSchemaBrowsable, which writes back through this setter so the change
			// still raises an update.
			get
			{
				return _exceptionsIntoSchema;
			}
			set
			{
				if (_exceptionsIntoSchema != value) 
				{
					_exceptionsIntoSchema = value;
					notifyAboutChanges();
				}
			}
		}
		//------------
		[ GlobalizedCategory("General"),
			GlobalizedName("Schema"),
		        PropertyOrder(80),
			Editor(typeof(DropDownEditor), typeof(UITypeEditor))]
		public EditorData ExceptionsIntoSchemaBrowsable
		{ 
			get
			{
				// Built afresh on every read from the current schema, with the parent's ArrSchemas
				// supplied as the list of choices.
				EditorData oEd = new EditorData(ExceptionsIntoSchema);
				oEd.ObjectValue = ExceptionsIntoSchema;
				oEd.ValuesList = _parentAttributes.ArrSchemas;
				return oEd;
			}
			set
			{
				// Stores the chosen item's text through the ExceptionsIntoSchema setter, so
				// re-selecting the same schema raises no update.
				ExceptionsIntoSchema = value.ToString();
			}
		}
		//--------------------------
		[GlobalizedCategory("General"),
		GlobalizedName("Table"),
		PropertyOrder(90),
		Editor(typeof(ExceptionTableNameEditor), typeof(UITypeEditor))]
		public string ExceptionsIntoTable
		{

			get 
			{ 
				// Publishes this instance through the editor's static AttrExchange on every read;
				// the editor holds whichever instance was read last.
				ExceptionTableNameEditor.AttrExchange = this;
				return _exceptionsIntoTable; 
			} 
			set
			{
				if (_exceptionsIntoTable != value)
				{
					_exceptionsIntoTable = value;
					notifyAboutChanges();
				}
			}
		}
    //--------------------------
    [GlobalizedCategory("General"), 
    GlobalizedName("Create Specified Table"), 
    PropertyOrder(100)]
    public bool CreateSpecifiedExceptionsTable
    { 
      get
      {
        return _createSpecifiedExceptionsTable;
      }
      set
      {
        if (_createSpecifiedExceptionsTable != value) 
        {
          _createSpecifiedExceptionsTable = value;
          notifyAboutChanges();
        }
      }
    }


		private bool calculatePropertyVisible(string propertyName)
		{
			bool value = true;
			switch (propertyName)
			{
				case "ParallelSpecify":
					// Example: GlobalIndexesUpdate at Update with ParallelSpecify at SpecifyValue
					// shows both parallel rows. Any other GlobalIndexesUpdate value hides both,
					// whatever ParallelSpecify holds.
					value = GlobalIndexesUpdate == EnumGlobalIndexesUpdate.Update;
					break;
				case "ParallelValue":
					value = GlobalIndexesUpdate == EnumGlobalIndexesUpdate.Update && ParallelSpecify == EnumParallelSpecify.SpecifyValue;
					break;
				case "ExceptionsIntoSchemaBrowsable":
					// The schema, table and create-table rows all follow the single ExceptionsInto
					// flag.
					value = ExceptionsInto;
					break;
				case "ExceptionsIntoTable":
					value = ExceptionsInto;
					break;
				case "CreateSpecifiedExceptionsTable":
					value = ExceptionsInto;
					break;
				default:
					break;
			}
			return value;
		}

		protected override bool PropertyFilter(PropertyDescriptor oProp) 
		{ 
			// Names are matched as strings, so the case for the wrapper
			// ExceptionsIntoSchemaBrowsable, not ExceptionsIntoSchema, must stay in step with its
			// property name.
			return (calculatePropertyVisible(oProp.Name)); 
		} 

		protected override bool ForceReadOnly(PropertyDescriptor oProp) 
		{ 
			return false;
		} 

		////---------------------------------------------------------
		#region private methods	
		//---------
		private void notifyAboutChanges()
		{
			// Sends this object as sender with null arguments to the base class hook.
			OnPropertiesUpdated(this,null);
		}
		#endregion
	}
}
