/*
 * Holds SET INTEGRITY options for one target table: whether to use an exception table, plus an
 * integrity mode and exception table names kept out of the property grid. The exception table
 * schema and name are picked as table reference objects whose setters also store their plain names
 * and raise OnPropertiesUpdated so the grid can refresh. ForceReadOnly unlocks the exception
 * options only in Checked mode.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Utilities.SetIntegrity
{
	internal sealed class TableIntegrityOptions : DB2BaseUtilObject
	{
		private ITrl tableTrl;
		private readonly IConnection connection;

		public TableIntegrityOptions(IConnection connection)
		{
			this.connection = connection;
		}

		[Browsable(false)]
		public ITrl TableTrl
		{
			get { return tableTrl; }
			set { tableTrl = value; }
		}

		[Browsable(false)]
		public string TableName
		{
			get { return tableTrl.Parser.DatabaseObject; }
		}

		[Browsable(false)]
		public string TableSchema
		{
			get { return tableTrl.Parser.Schema; }
		}

		#region Options not serialized

		/// <summary>
		/// Not browsable and set from outside; each change raises OnPropertiesUpdated so
		/// ForceReadOnly is applied again for this table.
		/// </summary>
		private IntegrityModeEnum integrityMode;

		[Browsable(false)]
		public IntegrityModeEnum IntegrityMode
		{
			get { return integrityMode; }
			set
			{
				integrityMode = value;
				//refresh properties for tables with different options
				OnPropertiesUpdated(this, EventArgs.Empty);
			}
		}

		private string exceptionTableSchema;

		[Browsable(false)]
		public string ExceptionTableSchema
		{
			get { return exceptionTableSchema; }
			set { exceptionTableSchema = value; }
		}

		private string exceptionTableName;

		[Browsable(false)]
		public string ExceptionTableName
		{
			get { return exceptionTableName; }
			set { exceptionTableName = value; }
		}

		/// <summary>
		/// Source list for the schema picker; the TrlEditor attribute on ExceptionTableSchemaTrl
		/// refers to it by this name as a string.
		/// </summary>
		[Browsable(false)]
		public ITrl SchemaListTrl { get { return connection.SchemaTrl; } }

		private ITrl exceptionTableSchemaTrl;
		private ITrl exceptionTableNameTrl;

		#endregion

		#region Exceptions properties

		[GlobalizedName("Use exception table")]
		[GlobalizedCategory("Exceptions")]
		[PropertyOrder(1)]
		[PropertyChange(true)]
		public bool UseExceptionTable { get; set; }

		#region ExceptionTableSchemaTrl

		[GlobalizedName("  Exception table schema")]
		[GlobalizedCategory("Exceptions")]
		[PropertyOrder(4)]
		[TrlEditor("SchemaListTrl", TrlDisplayType.SchemaOnly)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		public ITrl ExceptionTableSchemaTrl
		{
			get { return exceptionTableSchemaTrl; }
			set
			{
				exceptionTableSchemaTrl = value;
				// A null selection stores an empty string rather than null as the schema name.
				exceptionTableSchema = exceptionTableSchemaTrl != null
					? exceptionTableSchemaTrl.Name : string.Empty;
				OnPropertiesUpdated(this, null);
			}
		}

		#endregion

		#region ExceptionTableNameTrl

		/// <summary>
		/// The editor attribute names ExceptionTableSchemaTrl as a string, tying the table choice
		/// to the schema property by that name.
		/// </summary>
		[GlobalizedName("  Exception table name")]
		[GlobalizedCategory("Exceptions")]
		[PropertyOrder(5)]
		[PropertyChange(true)]
		[TrlEditor("ExceptionTableSchemaTrl", TrlDisplayType.SchemaOnly, "TABLE", null, true)]
		[Editor(typeof(TrlEditor), typeof(UITypeEditor))]
		public ITrl ExceptionTableNameTrl
		{
			get { return exceptionTableNameTrl; }
			set
			{
				exceptionTableNameTrl = value;
				exceptionTableName = exceptionTableNameTrl != null
					? exceptionTableNameTrl.Name : string.Empty; ;
				OnPropertiesUpdated(this, null);
			}
		}

		#endregion

		#endregion

		protected override bool ForceReadOnly(System.ComponentModel.PropertyDescriptor property)
		{
			switch (property.Name)
			{
				case "UseExceptionTable":
					return IntegrityMode != IntegrityModeEnum.Checked;
				case "ExceptionTableNameTrl":
				case "ExceptionTableSchemaTrl":
					// Exception table fields need Checked mode and UseExceptionTable on; e.g.
					// Checked with UseExceptionTable false keeps both locked.
					if (IntegrityMode != IntegrityModeEnum.Checked)
					{
						return true;
					}
					return !UseExceptionTable;
				default:
					return false;
			}
		}
	}
}
