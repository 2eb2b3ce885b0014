/*
 * Holds the editable settings of a materialized view log for display in a localized property grid,
 * and can compare or copy those settings. The grid reads the attributed properties, and the
 * ForceReadOnly and PropertyFilter overrides lock or hide fields depending on the other values and
 * on alter mode. Schema feeds the table picker, the chosen table feeds the column lists, and each
 * of those lists runs a new query through the connection on every read. Clone and IsEquals cover
 * the settings fields. Neither covers the connection-dependent lists.
 */
namespace Quest.Toad.Oracle.Doe.MaterializedViewLog
{
	using System;
	using System.Collections;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Data;
	using System.Windows.Forms;
	using System.Drawing.Design;
	using System.Text;

	using Quest.Toad.Db;
	using Quest.Toad.GlobalizedProperties;
	using Quest.Toad.Util;
	using Quest.Toad.Oracle.Doe.MaterializedViewLog.Enums;
	using Quest.Toad.Oracle.Trl.Tables;
	using Quest.Toad.Oracle.Trl.MaterializedViewLogs;
	using Quest.Toad.Trl;
	using Quest.Toad.Oracle.Doe.Partitions;
	using Quest.Toad.Oracle.Doe.Common.Editors;
	using Quest.Toad.Oracle.Doe.Table.Common.Editors;

	using Quest.Toad.Oracle.Doe.Utils;
	using Quest.Toad.Oracle.Doe.Common;

	/// <summary>
	/// Most properties are simple field wrappers. Behaviour lives in the Schema setter, the column
	/// lists and the grid hooks.
	/// </summary>
	internal sealed class MaterializedViewLogProperties : GlobalizedObject, ICloneable
	{
		private IConnection connection;

		private bool isalter = false;

		/// <summary>
		/// Static key under which OnSchemaChanged handlers are stored in the inherited Events list.
		/// </summary>
		private static readonly object onSchemaChangedEvent = new object();

		private ITrl ontable;
		private ITrl schema;

		private LoggingEnum logging;
		private CacheEnum cache;
		private ParallelEnum parallel;
		private string parallelDegree;
		private bool withPrimaryKey;
		private bool withRowId;
		private bool withSequence;
		private bool withObjectId;
		private string withColumns;
		private NewValuesEnum newvalues;
		private bool enablerowmovement;
		private bool shrinkspace;
		private bool compactonly;
		private bool cascade;

		public MaterializedViewLogProperties()
		{
		}

		[
		Browsable(true),
		TrlEditor("SchemaList", TrlDisplayType.JustLocation),
		Required(typeof(TrlEditor)),
		Editor(typeof(RequiredEditor), typeof(UITypeEditor)),
		GlobalizedName("Schema"),
		GlobalizedCategory(" General"),
		PropertyOrder(1),
		GlobalizedDescription("The schema of Materialized view log table.")
		]
		public ITrl Schema
		{
			get
			{
				return this.schema;
			}
			set
			{
				// ITrl is an interface, so != here is a reference comparison. Assigning the same
				// instance again raises no event.
				bool schemaChanged = false;
				if (this.schema != value)
				{
					schemaChanged = true;
				}

				this.schema = value;

				if (schemaChanged)
				{
					EventHandler eh = (EventHandler) Events[onSchemaChangedEvent];
					if (eh != null) eh(this, EventArgs.Empty);
				}
			}
		}

		[
		Browsable(false)
		]
		public ITrl SchemaList
		{
			get
			{
				// Reads through the connection, which only the IConnection constructor and the
				// copy constructor set.
				return this.connection.SchemaTrl;
			}
		}

		[
		Browsable(true),
		TrlEditor("TableList", TrlDisplayType.LocationAndCount),
		Required(typeof(TrlEditor)),
		Editor(typeof(RequiredEditor), typeof(UITypeEditor)),
		GlobalizedName("Table Name"),
		GlobalizedCategory(" General"),
		PropertyOrder(2),
		GlobalizedDescription("The name of Materialized view log table.")
		]
		public ITrl OnTable
		{
			get
			{
				return this.ontable;
			}
			set
			{
				this.ontable = value;
			}
		}

		[
		Browsable(false)
		]
		public ITrl TableList
		{
			get
			{
				// The table picker is built anew on each read from the current Schema, so it
				// follows schema changes without extra state.
				TrlParser trlparser = new TrlParser(this.Schema);
				return new TableListTrl(trlparser.Trl, this.connection);
			}
		}
		#region logging

		[
		Browsable(true),
		GlobalizedName("Logging"),
		GlobalizedCategory(" Modifiers"),
		PropertyOrder(1)
		]
		public LoggingEnum Logging
		{
			get {return this.logging;}
			set {this.logging = value;}
		}
	
		#endregion
	
		#region cache

		[
		Browsable(true),	
		GlobalizedName("Cache"),
		GlobalizedCategory(" Modifiers"),
		PropertyOrder(2)
		]
		public CacheEnum Cache
		{
			get {return this.cache;}
			set {this.cache = value;}
		}
	
		#endregion
	
		#region parallel

		[
		Browsable(true),
		GlobalizedName("Parallel"),
		GlobalizedCategory(" Modifiers"),
		PropertyOrder(3),
		PropertyChange(true)
		]
		public ParallelEnum Parallel
		{
			get {return this.parallel;}
			set {this.parallel = value;}
		}
	
		#endregion

		#region parallel degree

		[
		Browsable(true),
		Editor(typeof(Quest.Toad.Oracle.Doe.Common.Attributes.Physical.PhysicalAttributesFieldEditor), typeof(UITypeEditor)),
		GlobalizedName("Degree Of Parallelism"),
		GlobalizedCategory(" Modifiers"),
		PropertyOrder(4)
		]
		public string ParallelDegree
		{
			get {return this.parallelDegree;}
			set 
			{
				// The input goes through DoeUtils.GrepStringDefault before it is stored. The
				// inequality test only skips a write that would store the same string.
				string oldParallelDegree = DoeUtils.GrepStringDefault(value);
				if (this.parallelDegree != oldParallelDegree)
				{
					this.parallelDegree = oldParallelDegree;
				}
			}
		}

		#endregion
	
		#region with primary key
		[
		Browsable(true),	
		GlobalizedName("Primary Key"),
		GlobalizedCategory(" With"),
		PropertyOrder(1)
		]
		public bool WithPrimaryKey
		{
			get {return this.withPrimaryKey;}
			set {this.withPrimaryKey = value;}
		}

		#endregion
	
		#region with row id
		[
		Browsable(true),	
		GlobalizedName("Row Id"),
		GlobalizedCategory(" With"),
		PropertyOrder(2)
		]
		public bool WithRowId
		{
			get {return this.withRowId;}
			set {this.withRowId = value;}
		}
	
		#endregion
	
		#region with sequence
		[
		Browsable(true),	
		GlobalizedName("Sequence"),
		GlobalizedCategory(" With"),
		PropertyOrder(3)
		]
		public bool WithSequence
		{
			get {return this.withSequence;}
			set {this.withSequence = value;}
		}
	
		#endregion
	
		#region with object id
		[
		Browsable(true),	
		GlobalizedName("Object Id"),
		GlobalizedCategory(" With"),
		PropertyOrder(4)
		]
		public bool WithObjectId
		{
			get {return this.withObjectId;}
			set {this.withObjectId = value;}
		}
	
		#endregion
	
		#region with columns

		[
		Editor(typeof(ColumnEnrolmentEditor), typeof(UITypeEditor)),
		GlobalizedName("Columns"),
		GlobalizedCategory(" With"),
		PropertyOrder(5)
		]
		public EditorData WithColumns
		{
			get
			{
				// Each read wraps the stored column text in a new EditorData, together with a
				// freshly queried list of the table's columns and localized dialog titles.
				EditorData edittemp  = new EditorData(this.withColumns);
				edittemp.ObjectValue	= this.withColumns;
				edittemp.ValuesList		= this.TableColumnList;
				edittemp.CommonTitle	= Global.GetString( "Select columns" );
				edittemp.Title1			= Global.GetString( "Source columns:" );
				edittemp.Title2			= Global.GetString( "Destination columns:" );
				return edittemp;
			}
			// Only the string form of the edited value is kept.
			set{this.withColumns = value.ToString();}
		}

		#endregion

		#region new values
		[
		Browsable(true),
		GlobalizedName("New Values"),
		GlobalizedCategory("Data"),
		PropertyOrder(1)
		]
		public NewValuesEnum NewValues
		{
			get {return this.newvalues;}
			set {this.newvalues = value;}
		}
	
		#endregion

		#region enable row movement

		[
		Browsable(true),
		GlobalizedName("Enable Row Movement"),
		GlobalizedCategory("Data"),
		PropertyOrder(2),
		PropertyChange(true)
		]
		public bool EnableRowMovement
		{
			get{return this.enablerowmovement;}
			set{this.enablerowmovement = value;}
		}

		#endregion

		#region shrink space

		[
		Browsable(true),
		GlobalizedName("Shrink Space"),
		GlobalizedCategory("Data"),
		PropertyOrder(3),
		PropertyChange(true)
		]
		public bool ShrinkSpace
		{
			get{return this.shrinkspace;}
			set{this.shrinkspace = value;}
		}
	
	
		#endregion

		#region compact only

		[
		Browsable(true),
		GlobalizedName("Compact Only"),
		GlobalizedCategory("Data"),
		PropertyOrder(4)
		]
		public bool CompactOnly
		{
			get{return this.compactonly;}
			set{this.compactonly = value;}
		}

		#endregion

		#region cascade

		[
		Browsable(true),
		GlobalizedName("Cascade"),
		GlobalizedCategory("Data"),
		PropertyOrder(5)
		]
		public bool Cascade
		{
			get{return this.cascade;}
			set{this.cascade = value;}
		}
	
		#endregion
	
		[
		Browsable(false)
		]
		public bool IsAlter
		{
			get 
			{
				return this.isalter;
			}
			set 
			{
				this.isalter = value;
			}
		}


		[
		Browsable(false)
		]
		public ArrayList TableColumns
		{
			get
			{
				// Runs the column query again on every read. The result is empty when OnTable is
				// null.
				return this.TableColumnList;
			}
		}

		public ColumnObjectCollection GetTableColumnsCollection()
		{
			return this.TableColumnsCollection;
		}

		[
		Browsable(false)
		]
		public ColumnObjectCollection TableColumnsCollection
		{
			get
			{
				return this.columnListCollection;
			}
		}

		public MaterializedViewLogProperties(IConnection connection)
		{
			this.connection = connection;
		}

		/// <summary>
		/// The shrink, compact-only and cascade flags are not copied, so a clone starts with them
		/// false.
		/// </summary>
		private MaterializedViewLogProperties(MaterializedViewLogProperties materializedViewLogProperties)
		{
			this.connection	= materializedViewLogProperties.connection;
			this.isalter	= materializedViewLogProperties.isalter;
			this.ontable	= materializedViewLogProperties.ontable;
			this.schema		= materializedViewLogProperties.schema;
			this.logging	= materializedViewLogProperties.logging;
			this.cache		= materializedViewLogProperties.cache;
			this.parallel	= materializedViewLogProperties.parallel;
			this.parallelDegree  = materializedViewLogProperties.parallelDegree;
			this.withPrimaryKey  = materializedViewLogProperties.withPrimaryKey;
			this.withRowId	 = materializedViewLogProperties.withRowId;
			this.withSequence	 = materializedViewLogProperties.withSequence;
			this.withObjectId  = materializedViewLogProperties.withObjectId;
			this.withColumns	 = materializedViewLogProperties.withColumns;
			this.newvalues	 = materializedViewLogProperties.newvalues;
			this.enablerowmovement = materializedViewLogProperties.enablerowmovement;
		}

		protected override bool ForceReadOnly(System.ComponentModel.PropertyDescriptor oProp)
		{
			// ParallelDegree is locked unless Parallel is PARALLEL. Shrink Space needs Enable Row
			// Movement. Compact Only and Cascade need both Enable Row Movement and Shrink Space.
			// In alter mode Schema and OnTable are locked. The three deciding properties carry
			// PropertyChange(true).
			bool isro = false;

			if (oProp.Name == "ParallelDegree" && Parallel != ParallelEnum.PARALLEL)
			{
				isro = true;
			}
			if (oProp.Name == "ShrinkSpace" && this.EnableRowMovement==false)
			{
				isro = true;
			}
			if (oProp.Name == "CompactOnly")
			{
				if (this.EnableRowMovement==false || this.ShrinkSpace==false)
				{
					isro = true;
				}
			}
			if (oProp.Name == "Cascade")
			{
				if (this.EnableRowMovement==false || this.ShrinkSpace==false)
				{
					isro = true;
				}
			}
			if (this.IsAlter && oProp.Name == "Schema")
			{
				isro = true;
			}
			if (this.IsAlter && oProp.Name == "OnTable")
			{
				isro = true;
			}
			return isro;
		}

		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			// The shrink, compact-only and cascade fields are hidden unless the object is in alter
			// mode. Everything else stays visible.
			bool ret = true;
			if(oProp.Name == "ShrinkSpace" && this.IsAlter == false)
			{
				ret = false;
			}
			if(oProp.Name == "CompactOnly" && this.IsAlter == false)
			{
				ret = false;
			}
			if(oProp.Name == "Cascade" && this.IsAlter == false)
			{
				ret = false;
			}
			return ret;
		}

		public event EventHandler OnSchemaChanged
		{
			add{Events.AddHandler(onSchemaChangedEvent, value);}
			remove{Events.RemoveHandler(onSchemaChangedEvent, value);}
		}

		private ArrayList TableColumnList
		{
			get
			{
				// Collects the text of the first field of each row the column query returns, for
				// the chosen table's location.
				ArrayList columnNames = new ArrayList();

				if (this.OnTable != null)
				{
					foreach (Quest.FastData.FastRow fastRow in new MaterializedViewLogTableColumnsTrl(this.OnTable.Location, this.connection).FastTable.Rows)
					{
						columnNames.Add(fastRow[0].ToString());
					}
				}

				return columnNames;
			}
		}

		private ColumnObjectCollection columnListCollection
		{
			get
			{
				// Same query as TableColumnList, but each row's first two fields are kept as a
				// ColumnObject.
				ColumnObjectCollection columnObjects = new ColumnObjectCollection();

				if (this.OnTable != null)
				{
					foreach (Quest.FastData.FastRow fastRow in new MaterializedViewLogTableColumnsTrl(this.OnTable.Location, this.connection).FastTable.Rows)
					{
						columnObjects.Add(new ColumnObject(fastRow[0].ToString(), fastRow[1].ToString()));
					}
				}

				return columnObjects;
			}
		}
		public object Clone()
		{
			return new MaterializedViewLogProperties(this);
		}

		/// <summary>
		/// Returns false at the first differing field. Schema, OnTable, alter mode and the shrink,
		/// compact-only and cascade flags are not compared. Strings are compared by value.
		/// </summary>
		public bool IsEquals(MaterializedViewLogProperties materializedViewLogProperties)
		{
			if (this.logging != materializedViewLogProperties.logging)
			{
				return false;
			}
			if (this.cache != materializedViewLogProperties.cache)
			{
				return false;
			}
			if (this.parallel != materializedViewLogProperties.parallel)
			{
				return false;
			}
			if (this.parallelDegree != materializedViewLogProperties.parallelDegree)
			{
				return false;
			}
			if (this.withPrimaryKey != materializedViewLogProperties.withPrimaryKey)
			{
				return false;
			}
			if (this.withRowId != materializedViewLogProperties.withRowId)
			{
				return false;
			}
			if (this.withSequence != materializedViewLogProperties.withSequence)
			{
				return false;
			}
			if (this.withObjectId != materializedViewLogProperties.withObjectId)
			{
				return false;
			}
			if (this.withColumns != materializedViewLogProperties.withColumns)
			{
				return false;
			}
			if (this.newvalues != materializedViewLogProperties.newvalues)
			{
				return false;
			}
			if (this.enablerowmovement != materializedViewLogProperties.enablerowmovement)
			{
				return false;
			}
			return true;
		}
	}
}
