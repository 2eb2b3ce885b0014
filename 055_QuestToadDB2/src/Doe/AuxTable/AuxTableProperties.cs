using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Xml.Serialization;

using DorleRia.Schema.Common.PlInterfaces.Scripter;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Scripter;
using Quest.Toad.ADO.DB2;
using Quest.Toad.Config.DB2;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Trl.AuxTable;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe.AuxTable
{
	/// <summary>
	/// Editable property set for a single auxiliary table, shown in a property grid. InitProperties
	/// fills it from a loaded table object. The base-table setters cascade, so that each later
	/// choice is cleared when an earlier one changes. The *List properties supply the choices that
	/// each TrlEditor offers.
	/// </summary>
	public sealed class AuxTableProperties : FilteredObject, ICloneable
	{
		#region Constructors

		public AuxTableProperties()
			: base()
		{ // Do not remove this default constructor, even though it is not used!
		}

		public AuxTableProperties(IConnection connection)
			: this()
		{
			this.connection = connection;
		}

		#endregion

		#region Data Members

		bool isValidObject;
		readonly IConnection connection;
		/// <summary>
		/// Created on first read of Factory and kept afterwards. The statement terminator is
		/// therefore read from settings only once per instance.
		/// </summary>
		DB2Scripter.Factory factory = null;
		/// <summary>
		/// Set only when InitProperties accepts an auxiliary table; otherwise it stays null.
		/// </summary>
		CNS2Table_ZOS auxTableObject = null;

		private string name = string.Empty;
		private string schema = string.Empty;
		private ITrl baseTableSchema = null;
		private ITrl baseTable = null;
		private ITrl baseColumn = null;
		private ITrl basePartition = null;
		/// <summary>
		/// baseDB and baseTS come from getBaseTS, not from the user. They are empty strings
		/// whenever no base table is set or its properties could not be read.
		/// </summary>
		private string baseDB = null;
		private string baseTS = null;
		private string auxDB = null;
		private ITrl auxTS = null;
		private string comment = string.Empty;

		/// <summary>
		/// Snapshot of the values loaded by InitProperties. ColumnList, PartitionList and TSList
		/// compare the current selection with these, so the loaded entries can be handed to the
		/// list again.
		/// </summary>
		ITrl origTableSchema = null;
		ITrl origTable = null;
		ITrl origColumn = null;
		ITrl origPartition = null;
		string origDB = null;
		ITrl origTS = null;

		#endregion

		#region Properties

		[Browsable(false), XmlIgnore]
		public bool IsValidObject
		{
			get { return this.isValidObject; }
			set { this.isValidObject = value; }
		}


		[Browsable(false), XmlIgnore]
		public DB2Scripter.Factory Factory
		{
			get {
				if(factory == null)
				{
					factory = new DB2Scripter.Factory();
					factory.PLSettings.SetOption(ScripterOptionInd.OPT_TERMINATOR, DB2Settings.Instance.StatementTerminator);
					factory.PLSettings.SetOption(ScripterOptionInd.OPT_PERMANENTGRANT, true);
				}
				return factory;
			}
		}

		[Browsable(false), XmlIgnore]
		public CNS2Table_ZOS AuxTableObject
		{
			get { return this.auxTableObject; }
		}

		[Browsable(false)]
		public string Schema
		{
			get { return this.schema; }
			set { this.schema = value; }
		}

        [Browsable(false)]
		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}


		[Browsable(false)]
		public ITrl SchemaList
		{
			get
			{
				return this.connection.SchemaTrl;
			}
		}

		[TrlEditor("SchemaList", TrlDisplayType.Just),
         Editor(typeof(TrlEditor), typeof(UITypeEditor)),
		 GlobalizedName("Base Table Creator"),
		 GlobalizedCategory("Base"),
         PropertyChange,
		 PropertyOrder(1),
		 GlobalizedDescription("Creator of the base table.")]
		public ITrl BaseTableSchema
		{
			get { return this.baseTableSchema; }
			set
			{
				// A null on either side always counts as a change, so assigning null still clears
				// the dependent selections. For example, a new schema clears BaseTable, which
				// clears BaseColumn, which clears BasePartition.
				if(this.baseTableSchema == null || value == null || this.baseTableSchema.Location != value.Location)
				{
					this.baseTableSchema = value;
					BaseTable = null;
				}
			}

		}

		[TrlEditor("BaseTableSchema", TrlDisplayType.Just, "TABLE", null, false),
         Required(typeof(TrlEditor)),
         Editor(typeof(RequiredEditor), typeof(UITypeEditor)),
		 GlobalizedName("Base Table Name"),
		 GlobalizedCategory("Base"),
         PropertyChange,
		 PropertyOrder(2),
		 GlobalizedDescription("Name of the base table.")]
		public ITrl BaseTable
		{
			get { return this.baseTable; }
			set
			{
				if(this.baseTable == null || value == null || this.baseTable.Location != value.Location)
				{
					this.baseTable = value;
					// getBaseTS runs after the column is cleared. Because it also runs when the
					// value is null, clearing the table resets baseDB and baseTS to empty.
					BaseColumn = null;
                    getBaseTS();
				}
			}

		}

		[Browsable(false)]
		public ITrl ColumnList
		{
			get
			{
				// When the chosen table is the one loaded originally, the list is also given the
				// original column. This keeps the column offered while editing an existing
				// auxiliary table.
				if(this.baseTable == null)
					return null;
				else if(this.origTable != null && this.baseTable.Location == this.origTable.Location)
				{
					return new AuxTableColListTrl(this.baseTable.Location + "/AUXLOBCOLUMN/", this.baseTS, new TrlCollection(this.origColumn), this.connection);
				}
				else
				{
					return new AuxTableColListTrl(this.baseTable.Location + "/AUXLOBCOLUMN/", this.baseTS, this.connection);
				}

			}
		}

		[TrlEditor("ColumnList", TrlDisplayType.Just),
         Required(typeof(TrlEditor)),
         Editor(typeof(RequiredEditor), typeof(UITypeEditor)),
		 GlobalizedName("Base Table Column"),
		 GlobalizedCategory("Base"),
         PropertyChange,
		 PropertyOrder(3),
		 GlobalizedDescription("Name of the base table LOB column supported.")]
		public ITrl BaseColumn
		{
			get { return this.baseColumn; }
			set
			{
				if (this.baseColumn == null || value == null || this.baseColumn.Location != value.Location)
				{
					this.baseColumn = value;
					BasePartition = null;
				}
			}
		}

		[Browsable(false)]
		public ITrl PartitionList
		{
			get
			{
				// Same pattern as ColumnList, one level down. The partition path extends the
				// column's Location, and the original partition is passed only when the column is
				// unchanged.
				if (this.baseColumn == null)
					return null;
				else if (this.origColumn != null && this.baseColumn.Location == this.origColumn.Location)
				{
					return new AuxTablePartListTrl(this.baseColumn.Location + "/PARTITION", this.baseTS, new TrlCollection(this.origPartition), this.connection);
				}
				else
					return new AuxTablePartListTrl(this.baseColumn.Location + "/PARTITION", this.baseTS, this.connection);
			}
		}

		[TrlEditor("PartitionList", TrlDisplayType.Just, true),
         Required(typeof(TrlEditor)),
         Editor(typeof(RequiredEditor), typeof(UITypeEditor)),
		 GlobalizedName("Base Column Partition"),
		 GlobalizedCategory("Base"),
		 PropertyOrder(4),
		 GlobalizedDescription("Base table LOB column partition supported.")]
		public ITrl BasePartition
		{
			get { return this.basePartition; }
			set
			{
				if (this.basePartition == null || value == null || this.basePartition.Location != value.Location)
				{
					this.basePartition = value;
				}
			}
		}

		[GlobalizedName("Database"),
		 GlobalizedCategory("General"),
		 PropertyOrder(1),
		 GlobalizedDescription("Database in which the auxiliary table is defined.")]
		public string Database
		{
			get { return this.auxDB; }
			set
			{
				// Changing the database drops the tablespace, because a tablespace belongs to one
				// database. Setting the same value keeps it.
				if (this.auxDB != value)
				{
					this.auxDB = value;
					this.auxTS = null;
				}
			}
		}

		[Browsable(false)]
		public ITrl TSList
		{
			get
			{
				// With no database there is nothing to list, so the Tablespace editor gets no
				// choices.
				if (string.IsNullOrEmpty(this.auxDB))
					return null;

				// A plain string comparison. If the database is back to the loaded one, the
				// original tablespace is passed along as well.
				if (this.auxDB == this.origDB)
				{
					return new AuxTableTSListTrl(connection.TypeTrl.Location + "AUXLOBTABLESPACE/" + TrlParser.Encode(this.auxDB), new TrlCollection(this.origTS), this.connection);
				}
				return new AuxTableTSListTrl(connection.TypeTrl.Location + "AUXLOBTABLESPACE/" + TrlParser.Encode(this.auxDB), this.connection);
			}
		}


		[TrlEditor("TSList", TrlDisplayType.Just, true),
         Required(typeof(TrlEditor)),
         Editor(typeof(RequiredEditor), typeof(UITypeEditor)),
		 GlobalizedName("Tablespace"),
		 GlobalizedCategory("General"),
		 PropertyOrder(2),
		 GlobalizedDescription("Tablespace in which the auxiliary table is defined.")]
		public ITrl Tablespace
		{
			get { return this.auxTS; }
			set
			{
				if (this.auxTS == null || value == null || this.auxTS.Location != value.Location)
				{
					this.auxTS = value;
				}
			}
		}

		[GlobalizedName("Comment"),
		 GlobalizedCategory("General"),
		 PropertyOrder(3)]
		public string Comment
		{
			get { return this.comment; }
			set { this.comment = value; }
		}


		#endregion

		#region Methods
		private void InitProperties(CNS2Table_ZOS tableObject)
		{
			// A null object, or a table whose type is not AUXIN, is treated as not found. The user
			// is warned, both the full and the per-schema auxiliary table list caches are
			// invalidated so the stale entry disappears, and the object stays invalid with no
			// fields set other than a given table's schema and name.
			if (tableObject == null || (tableObject as CNS2Table).Type != CNS2Table.TypeInd.Auxilary)
			{
				if (tableObject != null)
				{
					schema = tableObject.RealFullID.SchemaName;
					name = tableObject.Name;
				}
				// Names are double-quoted in the message only when the connection's scheme says
				// they need quoting in SQL.
				var schemaInSQL = connection.Scheme.NeedsQuoteInSql(connection, schema) ? DB2TrlParser.DoubleQuote(schema) : schema;
				var tableName = connection.Scheme.NeedsQuoteInSql(connection, name) ? DB2TrlParser.DoubleQuote(name) : name;
				var message = string.Format(Global.GetString("Unable to locate Table {0}.{1}."), schemaInSQL, tableName) + Environment.NewLine;

				ConfirmationForm.Show( Confirmations.InvalidPropertyObject, ConfirmationButtons.OK, DialogResult.OK
									   , SystemIcons.Warning, Global.ApplicationTitle, message, null, null );

				// Both the all-schemas list and the list for this schema are invalidated.
				AuxTableListTrl list;
				list = new AuxTableListTrl(connection.TypeTrl.Location + "AUXTABLE", connection);
				list.InvalidateCache();
				list = new AuxTableListTrl(connection.TypeTrl.Location + "AUXTABLE/" + TrlParser.Encode(schema), connection);
				list.InvalidateCache();

				isValidObject = false;
				return;
			}

			auxTableObject = tableObject;
            // The base table's owner is taken from the table object's AuxBaseTable.
            string ownerName = tableObject.AuxBaseTable.Owner;
            if (string.IsNullOrEmpty(ownerName))
                // There are cases in Toad Product code where get passed a CNS2Table_ZOS
                // object without setting the owner        
                ownerName = tableObject.ParentSchema.Name;
			
			// Locations are built by joining encoded name segments. The base column extends the
			// table's Location, and the partition extends the column's. For example, a table at L
			// with column C and partition 3 gives L/AUXLOBCOLUMN/C, then
			// L/AUXLOBCOLUMN/C/PARTITION/3.
			baseTableSchema = new SchemaTrl(connection.TypeTrl.Location + "SCHEMA/QUEST_SCHEMA_PLACE_HOLDER/" + TrlParser.Encode(ownerName), connection);
			baseTable = new TableTrl(connection.TypeTrl.Location + "TABLE/" + TrlParser.Encode(ownerName) + "/" + TrlParser.Encode(tableObject.AuxBaseTable.Name), connection);
			// getBaseTS must run before auxDB and auxTS are assigned. It writes Database, and if
			// the base database differs from auxDB, that setter nulls auxTS. Assigning both
			// afterwards keeps the table's own values.
			getBaseTS();
			baseColumn = new BaseTrl(baseTable.Location + "/AUXLOBCOLUMN/" + TrlParser.Encode(tableObject.AuxColName), connection);
			basePartition = new BaseTrl(baseColumn.Location + "/PARTITION/" + TrlParser.Encode(tableObject.AuxPartition.ToString()), connection);

			auxDB = tableObject.TablespaceDB;
			auxTS = new BaseTrl(connection.TypeTrl.Location + "AUXLOBTABLESPACE/" + TrlParser.Encode(auxDB) + "/" + TrlParser.Encode(tableObject.Tablespace), connection);
			// A null comment leaves the existing comment value unchanged.
			if (tableObject.Comments != null)
			{
				this.comment = tableObject.Comments;
			}

			// Snapshot taken last, after every field holds its loaded value. isValidObject is set
			// only on this path.
			origTableSchema = baseTableSchema;
			origTable = baseTable;
			origColumn = baseColumn;
			origPartition = basePartition;
			origDB = auxDB;
			origTS = auxTS;
            isValidObject = true;
		}

		private void getBaseTS()
		{
			// Both values are reset first, so a missing table, a failed lookup or missing columns
			// all leave them empty rather than stale.
			baseDB = string.Empty;
			baseTS = string.Empty;
			if (baseTable != null)
			{
				// Reads the base table's properties and uses only the first row. TSNAME gives the
				// base tablespace and DBNAME the base database.
				ShowTrl trl = TableTrl.TablePropertiesTrl(baseTable.Location + "/PROPERTIES", connection,
					String.Format(GlobalString.Tables + " {0}.{1}", baseTable.Parser.Schema, baseTable.Parser.DatabaseObject)) as ShowTrl;
				FastData.FastTable tmpTable;
				int colIndex = -1;
                int DBIndex = -1;
				if (trl != null)
				{
					if ((tmpTable = trl.FastTable) != null && tmpTable.Rows.Count >= 1)
					{
						if ((colIndex = tmpTable.Columns.IndexOf("TSNAME")) >= 0)
						{
							this.baseTS = tmpTable.Rows[0][colIndex].ToString();
						}

                        if ((DBIndex = tmpTable.Columns.IndexOf("DBNAME")) >= 0)
                        {
                            this.baseDB = tmpTable.Rows[0][DBIndex].ToString();
                            // This assignment goes through the Database setter. So a base database
                            // different from the current auxDB also clears the chosen tablespace.
                            this.Database = this.baseDB;
                        }
					}
				}
			}
		}

		// Used for clone method
		private AuxTableProperties(IConnection connection, string name, string schema,
                     ITrl baseTableSchema, ITrl baseTable, ITrl baseColumn, ITrl basePartition,
                     string auxDB, ITrl auxTS, string comment)
		{
			// This constructor has no this() chaining and copies references as given. The ITrl
			// selections are shared with the source object.
			this.connection = connection;
			this.name = name;
			this.schema = schema;
			this.baseTableSchema = baseTableSchema;
			this.baseTable = baseTable;
			this.baseColumn = baseColumn;
			this.basePartition = basePartition;
			this.auxDB = auxDB;
			this.auxTS = auxTS;
			this.comment = comment;
		}
		#endregion

		#region ICloneable Members

		public AuxTableProperties(CNS2Table_ZOS originalObject, IConnection connection)
			: this(connection)
		{
			// InitProperties may show a warning dialog and leave IsValidObject false. Callers can
			// check it to tell whether the table loaded.
			this.InitProperties(originalObject);
		}

		public object Clone()
		{
			AuxTableProperties clone = new AuxTableProperties(this.connection,
					this.name, this.schema,
					this.baseTableSchema, this.baseTable, this.baseColumn, this.basePartition,
					this.auxDB, this.auxTS, this.comment);
			// baseTS and baseDB are not constructor parameters, so they are copied here.
			// ColumnList and PartitionList pass baseTS to their lists. The orig* snapshot,
			// auxTableObject and IsValidObject are not copied.
			clone.baseTS = this.baseTS;
			clone.baseDB = this.baseDB;
			return clone;
		}

		#endregion

		#region PropertyFilter

		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			// No property is excluded by this filter.
			return true;
		}

		protected override bool ForceReadOnly(PropertyDescriptor property)
		{
			switch(property.Name)
			{
				// The value follows the base table's database through getBaseTS.
				case "Database":
				{ // Always read-only, the Database property is for display only, Tablespace is settable
					return true;
				}

				case "BaseColumn":
				{ // Read-only until a base table is chosen
					// Once a base table is set, control falls to break and the method returns
					// false, so the column becomes editable. BasePartition behaves the same way
					// with BaseColumn.
					if(this.baseTable == null)
					{
						return true;
					}
				}
				break;

				case "BasePartition":
				{ // Read-only until a base column is chosen
					if(this.baseColumn == null)
					{
						return true;
					}
				}
				break;
			}

			return false;
		}
		#endregion
	}
}
