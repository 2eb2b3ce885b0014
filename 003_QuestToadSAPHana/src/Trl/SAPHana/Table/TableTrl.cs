/*
 * Represents one SAP HANA table as a node in the object tree and builds the SQL and metadata that
 * other features ask of it: its CREATE script, drop and rename statements, column and constraint
 * property lists, child tab nodes, and foreign-key relations. The table's catalog data can arrive
 * with the node or be null, and GetTrlSource fills it from the schema's table list on first use.
 * Constraint details come from the foreign-key, unique-constraint and primary-key tab queries.
 * Each query's cache is invalidated before its rows are read, and the rows are merged into
 * ConstraintProperties that CreateTableScriptGenerator turns into script. Data type lookups share
 * one list that is cached on first use and chosen by row or column storage, and series tables get
 * a SERIES clause from the static GetTableSeriesSql.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.SAPHana.Trl.SAPHana.Scheme;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
using Quest.Toad.SAPHana.Trl.SAPHana.Dependency;
using Quest.Toad.Util;
using Quest.Toad.SAPHana.Doe.SAPHana.Table;
using Quest.Toad.SAPHana.Doe;
using Quest.Toad.SAPHana.Trl.SAPHana.Column;
using Quest.Toad.SAPHana.Trl.SAPHana;
using Quest.Toad.SAPHana.Trl.SAPHana.Datatype;
using Quest.Toad.Controls;
using static Quest.Toad.Util.Global;
using Quest.Toad.SAPHana.Dov.Table;
using Quest.Toad.SAPHana.SQL;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Table
{
	public sealed class TableTrl : BaseSchemaObjectWithSourceTrl, ITrlColumnList, ITrl, ITrlDrop, ICloneable, ITrlRename, ITrlDependencies, ITrlRelation
	{
		/// <summary>
		/// Catalog data for this table. It is null when the node is built by GetObjectTrl or as a
		/// referenced table, and GetTrlSource fills it lazily.
		/// </summary>
		private TableData m_TableData;
		/// <summary>
		/// Data type list cached by GetDataType on first call. Its row or column variant is fixed
		/// from TableType at that moment and reused afterwards.
		/// </summary>
		private ITrl dataTypes;
		/// <summary>
		/// All arguments also go into the TRL string for the base class. tableData may be null, but
		/// any other value must be a TableData or the cast throws.
		/// </summary>
		public TableTrl(string schema, string tableName, string owner, object tableData, IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(TableTrl), schema, tableName, owner, tableData, conn), conn)
		{
			Name = tableName;
			m_TableData = (TableData)tableData;
		}

		public TableData TableData
		{
			get { return m_TableData; }
		}

		public bool Is_Column_Table { get; set; }

		public override string SubFolder
		{
			get
			{
				// Non-system tables return null and so get no subfolder. System tables are grouped
				// under a localized folder name.
				if (SystemObject == false)
				{
					return null;
				}
				return Global.GetString("System Tables");
			}
		}

		public Table_Type TableType
		{
			// Case-insensitive check: only a table type of COLUMN maps to Table_Type.COLUMN, and
			// every other value, such as ROW, maps to ROW. This needs TableData to be set.
			get { return TableData.TableType.ToUpper() == "COLUMN" ? Table_Type.COLUMN : Table_Type.ROW; }
		}

		public override string Description
		{
			get { return GetString("Table - ") + Parser.DatabaseObject; }
		}

		public ColumnTrl GetColumnByName(string columnName)
		{
			// Exact, case-sensitive match on the name, taking the first hit. It returns null when
			// no column matches. Each call asks GetColumnTrls for the column list.
			return GetColumnTrls().Cast<ColumnTrl>().FirstOrDefault(columnTrl => columnName.Equals(columnTrl.Name));
		}

		public List<ColumnProperties> ColumnList
		{
			get
			{
				// Every access builds a new TableColumnsControl in alter mode for this table and
				// returns the column list it produces, so repeated reads give separate lists.
				TableColumnsControl test = new TableColumnsControl();
				test.TableType = TableData.TableType.ToUpper() == "COLUMN" ? Table_Type.COLUMN : Table_Type.ROW;
				test.IsAlter = true;
				test.Trl = this;
				return test.Columns;
			}
		}

		public static readonly Sql SqlListUniqueConstraints = new Sql(
			typeof(TableTrl),
			"SqlListUniqueConstraints", "List tables unique constraints");

		/// <summary>
		/// Adds the only query text this file gives SqlListUniqueConstraints. The query excludes
		/// primary keys, so only non-primary unique keys for the given schema and table name are
		/// listed.
		/// </summary>
		public static void Init()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append(@"select * from CONSTRAINTS where IS_UNIQUE_KEY = 'TRUE' and IS_PRIMARY_KEY = 'FALSE' and SCHEMA_NAME = {{StringQuote(?)}} and TABLE_NAME = {{StringQuote(?)}}  ");
			SqlListUniqueConstraints.Add(sb.ToString(), "SAP Hana", "1.0.0");
		}

		/// <summary>
		/// Builds read-only constraint descriptions in three passes: first foreign keys, then
		/// unique constraints, then primary keys. The later passes merge multi-column constraints
		/// by name into entries already in the list.
		/// </summary>
		public List<ConstraintProperties> GetTableConstraintsProperties()
		{
			List<ConstraintProperties> tableConstraintProperties = new List<ConstraintProperties>();
			SAPHanaShowTrl refTrls = (SAPHanaShowTrl)ForeignKeysTab.CreateReferenceToTrlGrouped(this, base.Connection);
			if (refTrls != null)
			{
				// The cache is dropped first so the rows reflect the current catalog and not an
				// earlier read.
				refTrls.InvalidateCache();
				foreach (var row in refTrls.FastTable.Rows)
				{
					ConstraintProperties constProp = new ConstraintProperties(this, true);
					constProp.ReadOnly = true;
					constProp.Columns = ColumnList;
					constProp.ConstraintName = row["CONSTRAINT_NAME"].ToString();
					constProp.ConstraintType = ConstraintTypeEnum.FOREIGNKEY;
					var columnName = row["SOURCE_COLUMNS"].ToString();
					if (!string.IsNullOrEmpty(columnName))
					{
						if (constProp.ForeignKeyColumns == null)
						{
							constProp.ForeignKeyColumns = new TrlCollection();
						}

						// Column lists arrive as comma-separated, possibly quoted names. For
						// example, "A", "B" splits into "A" and "B" after quotes and spaces are
						// removed. A name with no matching column adds null.
						var arrayOfblocks = columnName.Split(',');
						foreach (var block in arrayOfblocks)
						{
							ColumnTrl columnTrl = GetColumnByName(block.Replace("\"", "").Trim());
							constProp.ForeignKeyColumns.Add(columnTrl);
						}

					}
					var schemaName = row["REFERENCED_SCHEMA_NAME"].ToString();
					var schemaOwner = row["REFERENCED_SCHEMA_OWNER"].ToString();
					if (!string.IsNullOrEmpty(schemaName) && !string.IsNullOrEmpty(schemaOwner))
					{
						SchemaTrl refSchemaTrl = new SchemaTrl(this.Connection, schemaName, schemaOwner, null);
						constProp.ReferenceSchema = refSchemaTrl;
					}
					var tableName = row["REFERENCED_TABLE_NAME"].ToString();
					TableTrl refTableTrl = null;
					// A referenced table is built without catalog data, and only when schema,
					// owner and table name are all present. Reference columns are resolved against
					// it.
					if (!string.IsNullOrEmpty(schemaName) && !string.IsNullOrEmpty(schemaOwner) && !string.IsNullOrEmpty(tableName))
					{
						refTableTrl = new TableTrl(schemaName, tableName, schemaOwner, null, this.Connection);
						constProp.ReferenceTable = refTableTrl;
					}
					var refcolumnNames = row["TARGET_COLUMNS"].ToString();
					if (!string.IsNullOrEmpty(refcolumnNames) && refTableTrl != null)
					{
						if (constProp.ReferenceColumns == null)
						{
							constProp.ReferenceColumns = new TrlCollection();
						}

						var arrayOfblocks = refcolumnNames.Split(',');
						foreach (var block in arrayOfblocks)
						{
							ColumnTrl columnTrl = refTableTrl.GetColumnByName(block.Replace("\"", "").Trim());
							constProp.ReferenceColumns.Add(columnTrl);
						}
					}

					// Columns that are missing from the result set are treated as no rule. A value
					// such as "SET NULL" becomes SET_NULL before Enum.Parse, which throws if no
					// enum member has that name.
					var upadateRule = refTrls.FastTable.Columns.Contains("UPDATE_RULE") ? row["UPDATE_RULE"].ToString() : string.Empty;
					if (!string.IsNullOrEmpty(upadateRule))
					{
						constProp.Update_Action = (Update_Action)Enum.Parse(typeof(Update_Action), upadateRule.ToUpper().Replace(' ', '_'));
					}

					var deleteRule = refTrls.FastTable.Columns.Contains("DELETE_RULE") ? row["DELETE_RULE"].ToString() : string.Empty;
					if (!string.IsNullOrEmpty(deleteRule))
					{
						constProp.Delete_Action = (Delete_Action)Enum.Parse(typeof(Delete_Action), deleteRule.ToUpper().Replace(' ', '_'));
					}
					tableConstraintProperties.Add(constProp);
				}
			}

			SAPHanaShowTrl uniqueTrl = (SAPHanaShowTrl)UniqueConstraintsTab.CreateUniqueConstraintTrl(this, base.Connection);
			if (uniqueTrl != null)
			{
				uniqueTrl.InvalidateCache();
				foreach (var row in uniqueTrl.FastTable.Rows)
				{
					ColumnTrl columnTrl = GetColumnByName(row["COLUMN_NAME"].ToString());
					bool found = false;
					// One row arrives per constraint column. A row joins an earlier entry with the
					// same constraint name only if that entry's Unique collection is already set;
					// otherwise a new UNIQUE entry is started.
					foreach (ConstraintProperties cProp in tableConstraintProperties)
					{
						if (cProp.ConstraintName.Equals(row["CONSTRAINT_NAME"].ToString()) && cProp.Unique != null)
						{
							found = true;
							cProp.Unique.Add(columnTrl);
							break;
						}
					}
					if (!found)
					{
						ConstraintProperties constProp = new ConstraintProperties(this, true);
						constProp.ReadOnly = true;
						constProp.Columns = ColumnList;
						constProp.ConstraintName = row["CONSTRAINT_NAME"].ToString();
						constProp.ConstraintType = ConstraintTypeEnum.UNIQUE;
						constProp.Unique = new TrlCollection();
						constProp.Unique.Add(columnTrl);
						tableConstraintProperties.Add(constProp);
					}
				}
			}

			SAPHanaShowTrl primaryTrl = (SAPHanaShowTrl)PrimaryKeysTab.CreateTrl(this, base.Connection);
			if (primaryTrl != null)
			{
				primaryTrl.InvalidateCache();
				foreach (var row in primaryTrl.FastTable.Rows)
				{
					ColumnTrl columnTrl = GetColumnByName(row["COLUMN_NAME"].ToString());
					bool found = false;
					// Same merge as the unique pass, keyed on the PrimaryKey collection, so a
					// two-column key yields one entry holding both columns.
					foreach (ConstraintProperties cProp in tableConstraintProperties)
					{
						if (cProp.ConstraintName.Equals(row["CONSTRAINT_NAME"].ToString()) && cProp.PrimaryKey != null)
						{
							found = true;
							cProp.PrimaryKey.Add(columnTrl);
							break;
						}
					}
					if (!found)
					{
						ConstraintProperties constProp = new ConstraintProperties(this, true);
						constProp.ReadOnly = true;
						constProp.Columns = ColumnList;
						constProp.ConstraintName = row["CONSTRAINT_NAME"].ToString();
						constProp.ConstraintType = ConstraintTypeEnum.PRIMARYKEY;
						constProp.PrimaryKey = new TrlCollection();
						constProp.PrimaryKey.Add(columnTrl);
						tableConstraintProperties.Add(constProp);
					}
				}
			}

			return tableConstraintProperties;
		}

		/// <summary>
		/// Turns each column node into editable ColumnProperties marked Existing, with the original
		/// name kept so that later renames can be detected.
		/// </summary>
		public List<ColumnProperties> GetTableColumnsProperites()
		{
			List<ColumnProperties> tableColumnsProperites = new List<ColumnProperties>();
			foreach (ColumnTrl trlEntity in GetColumnTrls())
			{
				ColumnProperties tableColumnProp = new ColumnProperties(trlEntity, TableType);
				tableColumnProp.Existing = true;
				DataTypeTrl dataTypTrl = GetDataType(trlEntity.RawDatatype, trlEntity.Length, trlEntity.Precision, trlEntity.Scale);
				tableColumnProp.OriginalColumnName = trlEntity.Name;
				tableColumnProp.ColumnName = trlEntity.Name;
				tableColumnProp.Comment = trlEntity.Comment;
				tableColumnProp.DataType = dataTypTrl;
				tableColumnProp.NotNull = !trlEntity.AllowNulls;
				// A default that is neither null nor DBNull is cast directly to string.
				if (trlEntity.DefaultValue != null && trlEntity.DefaultValue != DBNull.Value)
				{
					tableColumnProp.DefaultValue = (string)trlEntity.DefaultValue;
				}
				// Length is copied only for variable-length types. Precision and scale are copied
				// only when a type was resolved and the value is present.
				if (dataTypTrl != null && dataTypTrl.VariableLength)
				{
					tableColumnProp.Length = trlEntity.Length;
				}
				if (dataTypTrl != null)
				{
					if (trlEntity.Precision.HasValue)
					{
						tableColumnProp.Precision = trlEntity.Precision.Value;
					}
				}
				if (dataTypTrl != null)
				{
					if (trlEntity.Scale.HasValue)
					{
						tableColumnProp.Scale = trlEntity.Scale.Value;
					}
				}
				tableColumnProp.PrimaryKey = trlEntity.PrimaryKey ? 1 : 0;
				tableColumnsProperites.Add(tableColumnProp);
			}
			return tableColumnsProperites;
		}

		/// <summary>
		/// Builds the HANA SERIES clause. For example, key ID, equidistant increment 1, missing
		/// allowed, no min or max, and instant column TS gives SERIES (SERIES KEY (ID), then
		/// EQUIDISTANT INCREMENT BY 1, MISSING ELEMENTS ALLOWED, NO MINVALUE, NO MAXVALUE, and
		/// PERIOD FOR SERIES (TS)), with each clause on its own line.
		/// </summary>
		public static string GetTableSeriesSql(TableSeries series, IConnection conn)
		{
			ITrlScheme scheme = conn.Scheme;
			StringBuilder seriesSb = new StringBuilder();
			seriesSb.Append("SERIES (");
			if (series.KeyColumns != null && series.KeyColumns.Count > 0)
			{
				// Each identifier is quoted only when the scheme says it needs quoting, so plain
				// names stay bare.
				seriesSb.AppendFormat("SERIES KEY ({0})\n  ", string.Join(", ", series.KeyColumns.Select(s => scheme.NeedsQuoteInSql(conn, s) ? scheme.Quote(conn, s, true) : s)));
			}

			string equidistance = "NOT EQUIDISTANT ";
			if (series.IsEquidistant)
			{
				equidistance = $"EQUIDISTANT INCREMENT BY {series.IncrementBy}\n  MISSING ELEMENTS {(series.IsMissingAllowed ? "" : "NOT ")}ALLOWED";
			}
			seriesSb.AppendLine(equidistance);

			// Min and max values are placed inside single quotes exactly as given, and an empty
			// value gives the NO form.
			seriesSb.AppendLine(String.IsNullOrEmpty(series.MinValue) ? "  NO MINVALUE " : string.Format("  MINVALUE '{0}'", series.MinValue));
			seriesSb.AppendLine(String.IsNullOrEmpty(series.MaxValue) ? "  NO MAXVALUE " : string.Format("  MAXVALUE '{0}'", series.MaxValue));

			seriesSb.Append("  PERIOD FOR SERIES (");
			if (series.IsInstant)
			{
				seriesSb.Append(scheme.NeedsQuoteInSql(conn, series.PeriodInstantColumn) ? scheme.Quote(conn, series.PeriodInstantColumn, true) : series.PeriodInstantColumn);
			}
			else
			{
				// For a non-instant period, an empty start or end column is written as the literal
				// NULL.
				seriesSb.AppendFormat("{0}, {1}",
					string.IsNullOrEmpty(series.PeriodStartColumn) ? "NULL" : (scheme.NeedsQuoteInSql(conn, series.PeriodStartColumn) ? scheme.Quote(conn, series.PeriodStartColumn, true) : series.PeriodStartColumn),
					string.IsNullOrEmpty(series.PeriodEndColumn) ? "NULL" : (scheme.NeedsQuoteInSql(conn, series.PeriodEndColumn) ? scheme.Quote(conn, series.PeriodEndColumn, true) : series.PeriodEndColumn));
			}

			seriesSb.Append("))");
			return seriesSb.ToString();
		}

		/// <summary>
		/// Resolves a raw type name case-insensitively against the cached type list. It returns a
		/// new DataTypeTrl carrying the given precision and scale, and a length only for
		/// variable-length types. It returns null when the name is unknown.
		/// </summary>
		private DataTypeTrl GetDataType(string rawTypeName, int? length, int? precision, int? scale)
		{
			if (dataTypes == null)
			{
				if (this.TableType == Table_Type.ROW)
				{
					dataTypes = new RowDataTypeListTrl(this.Parser.Schema, this.Connection);
				}
				else
				{
					dataTypes = new DataTypeListTrl(this.Parser.Schema, this.Connection);
				}
			}

			foreach (DataTypeTrl DataTyp in dataTypes.GetTrls())
			{
				if (DataTyp != null)
					if (DataTyp.Name.Equals(rawTypeName, StringComparison.InvariantCultureIgnoreCase))
					{
						DataTypeTrl newType = new DataTypeTrl(this.Parser.Schema, DataTyp.Parser.DatabaseObject, this.Connection, DataTyp.VariableLength, precision, scale, DataTyp.IsUserType);
						if (DataTyp.VariableLength == true)
						{
							newType.Length = length;
						}
						return newType;
					}
			}

			return null;
		}

		public override int ImageIndex
		{
			get
			{
				// Starts from the column-table or row-table image, then overlays the series image
				// for series tables. The virtual check runs last and replaces the result, so a
				// virtual table never shows the series overlay.
				int imageCode = Is_Column_Table ? 771 : 772;
				if (TableData != null && TableData.IsSeriesTable)
				{
					imageCode = CompositeImageManager.CompositeImageIndex(new[] { 622, imageCode });
				}

				if (TableData != null && TableData.IsVirtaulTable)
				{
					imageCode = CompositeImageManager.CompositeImageIndex(new[] { 418, 111 });
				}

				return imageCode;
			}
		}

		#region ITrlDrop Members

		public string GetDropSql(object options)
		{
			SAPHanaSqlBuilder sb = new SAPHanaSqlBuilder(Connection);
			// The drop statement is built with Batch off, and the options are not used.
			sb.Batch = false;
			sb.DropTable(this);
			return sb.ToString();
		}

		public ITrl[] GetDropExtraTrls(object options)
		{
			// Dropping a table brings no extra objects along with it.
			return null;
		}

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			// The owner is taken from Parser.Extra[0]. The clone shares this instance's TableData
			// object and copies the system and column-table flags.
			return new TableTrl(Parser.Schema, Name, Parser.Extra[0].ToString(), this.TableData, Connection)
			{
				SystemObject = this.SystemObject,
				Is_Column_Table = this.Is_Column_Table
			};
		}

		#endregion

		public TrlCollection GetColumnTrls()
		{
			// Builds a new column list node for this table, passing its schema, name, owner and
			// the TABLE object kind, and returns its children.
			return new ColumnListTrl(this, Parser.Schema, Parser.DatabaseObject, Parser.Extra[0], "TABLE", this.Connection).GetTrls();
		}

		/// <summary>
		/// The order of the child nodes is the order of the tabs. A virtual table gets its virtual
		/// column list inserted at position 1, right after the columns and before the data tab, and
		/// the script view always comes last.
		/// </summary>
		public override TrlCollection GetTrls()
		{
			TrlCollection csc = new TrlCollection();
			csc.Add(new ColumnListTrl(this, Parser.Schema, Parser.DatabaseObject, Parser.Extra[0], "TABLE", this.Connection));
			csc.Add(TableDataTab.CreateTrl(this, Connection));
			csc.Add(TableInfoTab.CreateTrl(this, Connection));
			csc.Add(new TableDependencyTrl(this.Location + @"/FULLDEPENDENCES", Connection) { TableTrl = this });
			csc.Add(PrimaryKeysTab.CreateTrlGrouped(this, Connection));
			csc.Add(ForeignKeysTab.CreateReferenceToTrlGrouped(this, Connection));
			csc.Add(UniqueConstraintsTab.CreateUniqueConstraintTrlGrouped(this, Connection));
			csc.Add(IndexTab.CreateTrlWithoutPK(this, Connection));
			TrlCollection ctrl = csc;
			if (TableData != null && TableData.IsVirtaulTable)
			{
				ctrl.Insert(1, new Quest.Toad.SAPHana.Trl.SAPHana.VirtualColumn.VirtualColumnListTrl(Parser.Schema, Parser.DatabaseObject, Parser.Extra[0], Connection));
			}
			ctrl.Add(TableScriptViewControl.CreateTrl(this, Connection));
			return ctrl;
		}

		public string GetTrlSource(bool setuser)
		{
			// A table built without its data (GetObjectTrl, a referenced table) takes it from its
			// schema's table list.
			if (m_TableData == null)
				m_TableData = ((TableTrl)new TableListTrl(Parser.Schema, Connection).GetTrls().Single(s => s.Name == Name)).TableData;

			// A virtual table with remote details returns only its CREATE VIRTUAL TABLE statement,
			// and none of the column or constraint script below is built.
			if (TableData != null && TableData.IsVirtaulTable && TableData.VirtualTableData != null)
			{
				SAPHanaSqlBuilder bld = new SAPHanaSqlBuilder(Connection);
				bld.Batch = true;
				bld.CreateVirtualTable(Parser.Schema, Name, TableData.VirtualTableData.RemoteSourceName, TableData.VirtualTableData.RemoteDbName, TableData.VirtualTableData.RemoteOwnerName, TableData.VirtualTableData.RemoteObjectName);
				return bld.ToString();
			}

			StringBuilder sb = new StringBuilder();
			string temporaryType = string.Empty;
			// A temporary type takes precedence in the prefix. For example, GLOBAL gives CREATE
			// GLOBAL TEMPORARY COLUMN TABLE, while a history session with no temporary type gives
			// CREATE HISTORY COLUMN TABLE.
			if (TableData.TemporaryType != "NONE")
				temporaryType = TableData.TemporaryType + " TEMPORARY ";
			else if (TableData.SessionType == "HISTORY")
				temporaryType = "HISTORY ";
			SAPHanaScheme scheme = (SAPHanaScheme)Connection.Scheme;
			// Column and constraint properties are gathered before any text is written, and the
			// generator emits them in a fixed order: column definitions and inline constraints
			// inside the parentheses, then separate constraint statements after the semicolon.
			var tableProperties = new CreateTableScriptGenerator(this.Connection, this.ColumnList, GetTableConstraintsProperties());
			sb.Append(string.Format("CREATE {2}{0} TABLE {1}", TableData.TableType, scheme.GetQuotedObjectName(Connection, this.Name), temporaryType));
			sb.Append(" (" + "\n");
			sb.Append(tableProperties.CreateColumns());
			sb.Append(tableProperties.CreateConstraintColumns());
			sb.Append(" " + "\n" + ")");
			// History tables get the HISTORY session clause after the closing parenthesis, and it
			// is written even when the prefix was TEMPORARY.
			if (TableData.SessionType == "HISTORY")
			{
				sb.AppendLine("\r\n");
				sb.AppendLine("UNLOAD PRIORITY 5 AUTO MERGE WITH PARAMETERS ('SESSION_TYPE'='HISTORY')");
			}
			if (TableData.IsSeriesTable && TableData.Series != null)
			{
				sb.AppendLine().Append(GetTableSeriesSql(TableData.Series, Connection));
			}
			sb.AppendLine(";");
			sb.Append(tableProperties.CreateTableConstraints(this));
			tableProperties.CommentColumns(this);
			return sb.ToString();
		}

		protected override string GetTrlSource()
		{
			return GetTrlSource(false);
		}

		#region ITrlRename Members

		public string GetRenameSQL(string newName)
		{
			// The rename statement is built with Batch on, from the current name and schema.
			SAPHanaSqlBuilder builder = new SAPHanaSqlBuilder(Connection) { Batch = true };
			builder.RenameTable(base.Name, base.Parser.Schema, newName);
			return builder.ToString();
		}

		public ITrl GetRenamedTrl(string newName)
		{
			// The TRL string is parsed again to obtain the schema and owner. The new node shares
			// this node's TableData under the new name.
			SAPHanaTrlParser p = new SAPHanaTrlParser(Parser.ToString());

			return new TableTrl(p.Schema, newName, p.Owner, m_TableData, Connection);
		}

		#endregion

		#region ITrlDependencies Members

		/// <summary>
		/// Builds a node without catalog data. GetTrlSource loads that data when a script is first
		/// requested.
		/// </summary>
		public static TableTrl GetObjectTrl(IConnection conn, string schema, string tableName, string tableOwner)
		{
			return new TableTrl(schema, tableName, tableOwner, null, conn);
		}

		public ObjectDependencyTrl DependUsesTrl
		{
			get
			{
				// Each access creates a new dependency node, so nothing is cached between calls.
				return new ObjectDependencyTrl(this, Connection, ObjDependency.TABLE, DependencyType.DependUses);
			}
		}

		public ObjectDependencyTrl DependUsedByTrl
		{
			get
			{
				return new ObjectDependencyTrl(this, Connection, ObjDependency.TABLE, DependencyType.DependUsedBy);
			}
		}

		public TrlCollection GetDependUses()
		{
			return DependUsesTrl.GetDependences();
		}

		public TrlCollection GetDependUsedBy()
		{
			return DependUsedByTrl.GetDependences();
		}
		#endregion //ITrlDependencies Members

		#region ITrlRelation Members

		/// <summary>
		/// Groups the rows by constraint name, so a multi-column key gives one relation whose
		/// columns follow row order. The other table is looked up by TABLE_NAME in SCHEMA_NAME.
		/// Single throws unless exactly one table of that name exists there.
		/// </summary>
		public TrlRelation[] GetReferedTo()
		{
			System.Collections.ArrayList arr = new System.Collections.ArrayList();

			var ii = (SAPHanaShowTrl)ForeignKeysTab.CreateReferenceFromTrl(this, this.Connection);
			FastData.FastTable t = ii.FastTable;
			var constraintNames = t.Rows.Select(s => s[@"CONSTRAINT_NAME"].ToString()).Distinct();
			foreach (string constraintName in constraintNames)
			{
				var rowsInConstraint = t.Rows.Where(w => w[@"CONSTRAINT_NAME"].ToString() == constraintName);
				var anyRow = rowsInConstraint.First();
				string referentialTableName = anyRow[@"TABLE_NAME"].ToString();
				string refenentialSchemaName = anyRow[@"SCHEMA_NAME"].ToString();
				TableTrl reftab = (TableTrl)new TableListTrl(refenentialSchemaName, this.Connection).GetTrls().Single(s => s.Name == referentialTableName);
				var refsColumnsInConstraint = rowsInConstraint.Select(s => s[@"COLUMN_NAME"].ToString()).ToArray();
				var selColumnsInConstraint = rowsInConstraint.Select(s => s[@"REFERENCED_COLUMN_NAME"].ToString()).ToArray();
				// COLUMN_NAME values are resolved on the other table and REFERENCED_COLUMN_NAME
				// values on this table, and this table is passed to TrlRelation first.
				ITrl[] refCols = ColumnRelations(reftab, refsColumnsInConstraint);
				ITrl[] thisCols = ColumnRelations(this, selColumnsInConstraint);
				TrlRelation newRel = new TrlRelation(constraintName, this, thisCols, reftab, refCols);
				arr.Add(newRel);

			}
			return (TrlRelation[])arr.ToArray(typeof(TrlRelation));
		}

		/// <summary>
		/// Mirrors GetReferedTo but reads the REFERENCED_ schema and table columns. Here
		/// COLUMN_NAME belongs to this table, and the other table is passed to TrlRelation first.
		/// </summary>
		public TrlRelation[] GetReferedBy()
		{
			System.Collections.ArrayList arr = new System.Collections.ArrayList();
			var ii = (SAPHanaShowTrl)ForeignKeysTab.CreateReferenceToTrl(this, this.Connection);
			FastData.FastTable t = ii.FastTable;
			var constraintNames = t.Rows.Select(s => s[@"CONSTRAINT_NAME"].ToString()).Distinct();
			foreach (string constraintName in constraintNames)
			{
				var rowsInConstraint = t.Rows.Where(w => w[("CONSTRAINT_NAME")].ToString() == constraintName);
				var anyRow = rowsInConstraint.First();
				string referentialTableName = anyRow[@"REFERENCED_TABLE_NAME"].ToString();
				string refenentialSchemaName = anyRow[@"REFERENCED_SCHEMA_NAME"].ToString();
				TableTrl reftab = (TableTrl)new TableListTrl(refenentialSchemaName, this.Connection).GetTrls().Single(s => s.Name == referentialTableName);
				var refsColumnsInConstraint = rowsInConstraint.Select(s => s[@"REFERENCED_COLUMN_NAME"].ToString()).ToArray();
				var selColumnsInConstraint = rowsInConstraint.Select(s => s[@"COLUMN_NAME"].ToString()).ToArray();
				ITrl[] refCols = ColumnRelations(reftab, refsColumnsInConstraint);
				ITrl[] thisCols = ColumnRelations(this, selColumnsInConstraint);
				TrlRelation newRel = new TrlRelation(constraintName, reftab, refCols, this, thisCols);
				arr.Add(newRel);
			}
			return (TrlRelation[])arr.ToArray(typeof(TrlRelation));
		}

		/// <summary>
		/// Maps names to column nodes in order and silently skips names with no match, so the
		/// result can be shorter than the input.
		/// </summary>
		private static ITrl[] ColumnRelations(TableTrl tableTrl, string[] columns)
		{
			var result = new System.Collections.ArrayList();
			foreach (var column in columns)
			{
				ColumnTrl colTrl = tableTrl.GetColumnByName(column);
				if (colTrl != null)
				{
					result.Add(colTrl);
				}
			}
			return (ITrl[])result.ToArray(typeof(ITrl));
		}

		#endregion
	}
}
