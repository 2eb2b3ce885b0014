/*
 * Edits an Oracle index in a tabbed form and turns the edited values into SQL. Initialize fills
 * two property objects, one for basic settings (table or cluster, uniqueness, partitioning,
 * tablespace) and one for attributes (logging, bitmap, domain, storage). They start empty, from a
 * table the form was opened on, or from an existing index through LoadExistingIndex, which also
 * keeps copies of them as originals. Property grids edit both objects, and
 * basicProperties_PropertiesUpdated keeps the column picker and partitions page in step with the
 * basic settings. GetScript validates, then either joins CREATE INDEX clauses in a fixed order or
 * passes the current and original objects to IndexAlterEngine for an alter script.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using NJFLib.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.ActionManagement;
using Quest.Toad.Db;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Gui;
using Quest.Toad.Map;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Doe.Common;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.Index;
using Quest.Toad.Oracle.Doe.Partitions;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Oracle.Trl.Indexes;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Trl;
using Quest.Toad.Util;


namespace Quest.Toad.Oracle.Doe.Index {
	public sealed class IndexEditForm : OracleDoeForm {
		/// <summary>
		/// Attribute settings shown in lpgIndexProperties; the clause builders read this object to
		/// produce most of the CREATE text.
		/// </summary>
		private IndexProperties properties = null;
		/// <summary>
		/// Copy of properties taken at the end of LoadExistingIndex, so it stays null on a plain
		/// create; GetScript passes it to the alter engine as the before state.
		/// </summary>
		private IndexProperties originalProperties = null;
		private IndexBasicProperties basicProperties = null;
		/// <summary>
		/// Copy of basicProperties taken together with originalProperties in LoadExistingIndex.
		/// </summary>
		private IndexBasicProperties originalBasicProperties = null;
		/// <summary>
		/// Partition definition used by Partitions() for the CREATE text; it is rebuilt in
		/// basicProperties_PropertiesUpdated and can stay null, in which case no partition clause
		/// is written.
		/// </summary>
		private AttrPartitionParentObject _parentPartitionObject;
		/// <summary>
		/// True when the form was opened on a table, so the first entry of Trls is that table
		/// rather than an index.
		/// </summary>
		private bool createFromObject;

		private System.ComponentModel.IContainer components;
		private Quest.Toad.Doe.Base.DoePageControl doePageControlAttributes;
		private LivePropertyGrid lpgIndexProperties;
		private Quest.Toad.Doe.Base.DoePageControl doePageControlPartitions;
		private PartitionsControl partitionsControl;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private Quest.Toad.Doe.Base.DoePageControl doePageControlColumns;
		private System.Windows.Forms.Panel panelTop;
		private Quest.Toad.Oracle.Doe.Common.OracleNameSchemaControl nameSchemaControl;
		private System.Windows.Forms.Panel panelTable;
		private System.Windows.Forms.Panel panelColumns;
		private DevExpress.XtraEditors.GroupControl groupControlTable;
		private System.Windows.Forms.Panel panel4;
		private IndexColumnEnrolmentControl indexColumnEnrolmentControl;
		private LivePropertyGrid lpgBasicIndexProperties;
		private CollapsibleSplitter collapsibleSplitterColumns;

		public IndexEditForm() {
			InitializeComponent();

			// Lets a script error that points at a control mark and focus that control.
			SelectErrorContext += new SelectErrorContextHandler(IndexEditForm_SelectErrorContext);

			DatabaseType = ToadObjectType.Oracle_Index.ToString();

			// The Advanced checkbox is shown only in the analysts app, and the attribute and
			// partition pages then follow its current state.
			if (MapValidation.IsAnalystsApp()) {
				CkAdvanced.Visibility = BarItemVisibility.Always;
				SetAdvancedPages(CkAdvanced.Checked);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					// Both property objects were registered in Initialize and are unregistered
					// here before the container is disposed.
					UnregisterObject(properties);
					UnregisterObject(basicProperties);

					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		protected override void Initialize() {
			createFromObject = false;

			// Both property objects are rebuilt on every Initialize and bound to the grids and
			// registered only after the branches below have filled them.
			properties = new IndexProperties(Connection);
			basicProperties = new IndexBasicProperties(Connection);
			// Fires when a basic setting changes in the grid and is also called directly at the
			// end of LoadExistingIndex.
			basicProperties.PropertiesUpdated += new EventHandler(basicProperties_PropertiesUpdated);

			TrlParser indexTrlParser = new TrlParser(Trl);

			// For example, a Trl of type TABLE with one entry in Trls means the form was opened
			// from that table.
			createFromObject = indexTrlParser.Type == "TABLE" && Trls.Count > 0;

			// The index schema starts as the schema named in the form's Trl; the table schema
			// copies it unless a source table or an existing index replaces it below.
			properties.Schema = DoeUtils.CreateSchemaTrl(Trl, indexTrlParser.Schema);

			basicProperties.IndexTableSchema = properties.Schema;

			nameSchemaControl.Trl = Trl;
			nameSchemaControl.DatabaseObjectChanged += new ChangingEventHandler(nameSchemaControl_DatabaseObjectChanged);
			((RepositoryItemButtonEdit)nameSchemaControl.SchemaControl.Properties).TextEditStyle = TextEditStyles.HideTextEditor;

			// Three paths: opened from a table (prefill the table and its columns), editing or
			// copying an existing index (load it), or a plain create (leave defaults).
			if (createFromObject) { // was opened from a table
				TrlParser tableTrlParser = new TrlParser(Trls[0]);
				basicProperties.IndexTableSchema = DoeUtils.CreateSchemaTrl(Trls[0], tableTrlParser.Schema);
				basicProperties.IndexTable = Trls[0];
				indexColumnEnrolmentControl.Table = basicProperties.IndexTable as TableTrl;
			} else if (!IsCreate) { // load the data
				LoadExistingIndex(Trl as IndexTrl);

				// A create-like form copies an existing index, so the name is blanked to force a
				// new one; CheckForErrors rejects a name equal to the loaded one.
				if (IsCreateLike) {
					properties.Name = "";
					nameSchemaControl.ObjectName = "";
				} else {
					// A true alter cannot rename or move the index, so the name and schema control
					// is locked and both property objects switch to alter mode.
					nameSchemaControl.Enabled = false;
					properties.Altering = true;
					basicProperties.Altering = true;
				}
			}

			lpgIndexProperties.SelectedObject = properties;
			lpgBasicIndexProperties.SelectedObject = basicProperties;

			RegisterObject(properties);
			RegisterObject(basicProperties);

		}

		/// <summary>
		/// Returns the index's column names in index order, or null when trl is not an IndexTrl.
		/// </summary>
		private static ArrayList GetIndexColumns(ITrl trl) {
			ArrayList indexColumnNames = null;
			IndexTrl indexTrl = trl as IndexTrl;

			if (indexTrl != null) {
				TrlCollection columnTrls = indexTrl.GetColumnTrls();
				indexColumnNames = new ArrayList(columnTrls.Count);

				foreach (ColumnTrl columnTrl in columnTrls) {
					indexColumnNames.Add(columnTrl.Name);
				}
			}
			return indexColumnNames;
		}

		/// <summary>
		/// Wraps each selected column's name and datatype as an IndexColumn; every entry is cast to
		/// ColumnTrl.
		/// </summary>
		private static ArrayList GetSelectedIndexColumns(TrlCollection columns) {
			ArrayList indexColumns = new ArrayList();

			foreach (ITrl iTrl in columns) {
				var columnTrl = iTrl as ColumnTrl;
				indexColumns.Add(new IndexColumn(columnTrl.Name, columnTrl.Datatype));
			}

			return indexColumns;
		}

		/// <summary>
		/// Same as GetSelectedIndexColumns but produces the ColumnObjectCollection form that the
		/// partition parent object asks for through GetIndexColumnsCollection.
		/// </summary>
		private static ColumnObjectCollection GetSelectedIndexColumnsCollection(TrlCollection columns) {
			var indexColumns = new ColumnObjectCollection();

			foreach (ITrl iTrl in columns) {
				var columnTrl = iTrl as ColumnTrl;
				indexColumns.Add(new ColumnObject(columnTrl.Name, columnTrl.Datatype));
			}

			return indexColumns;
		}

		/// <summary>
		/// Builds a TABLE Trl for the table an index belongs to by reusing the index Trl's location
		/// with type, schema and object swapped; Extra is cleared. Returns null when trl is not an
		/// IndexTrl.
		/// </summary>
		private static ITrl IndexTableTrl(ITrl trl) {
			IndexTrl indexTrl = trl as IndexTrl;

			if (indexTrl != null) {
				var tableTrlParser = new TrlParser(trl) {
					Type = "TABLE",
					Schema = indexTrl.TableSchema,
					DatabaseObject = indexTrl.TableName,
					Extra = null
				};

				return tableTrlParser.CreateTrl(trl.Connection);
			}

			return null;
		}

		/// <summary>
		/// Builds a TABLE Trl from a schema and table name, starting from the connection's TypeTrl.
		/// </summary>
		private static TableTrl CreateTableTrl(string schema, string table, Connection connection) {
			var tableTrlParser = new TrlParser(connection.TypeTrl) {
				Type = "TABLE",
				Schema = schema,
				DatabaseObject = table
			};

			return tableTrlParser.CreateTrl(connection) as TableTrl;
		}

		/// <summary>
		/// Only index Trls on this form's own connection are handled by this form.
		/// </summary>
		protected override bool HandleType(ITrl trl) {
			return (trl.Connection == Connection && (trl is IndexTrl));
		}

		public override ScriptInfo GetScript() {
			// Earlier error marks are cleared so only the errors from this run stay shown.
			errorProvider.Clear();

			ScriptInfo script = new ScriptInfo();

			// The name and schema are copied from the header control here, because the control and
			// the property object are not bound to each other.
			properties.Name = nameSchemaControl.ObjectName;
			properties.Schema = DoeUtils.CreateSchemaTrl(Trl, nameSchemaControl.ObjectSchema);

			// Only the errors found here stop generation; Columns and FromWhereClause can still
			// add errors while the text is built, so a returned script may carry both SQL and
			// errors.
			CheckForErrors(script);

			if (script.Errors.Count == 0) {
				NotificationInfo info;
				string sqlString;

				// The clause order follows the CREATE INDEX syntax; Index() must run before
				// Columns() because it copies IndexType into properties, which Columns reads.
				if (IsCreate || IsCreateLike) {
					info = new NotificationInfo(ObjectActivity.CreateObject, Trl);
					// The table is attached as an extra Trl so the notification also refers to it.
					info.ExtraTrls.Add(basicProperties.IndexTable);
					info.Append(Index());
					info.Append(Columns(script));
					info.Append(DomainInformation());
					info.Append(FromWhereClause(script));
					info.Append(Modifiers());
					info.Append(PhysicalAttributes());
					info.Append(CreationOptions());
					info.Append(KeyCompression());
					info.Append(Partitions());
					info.Append(Storage());
					// Ends the CREATE statement; Monitoring and PrimaryKey each write their own
					// extra statement after it.
					info.Append(";\n");
					info.Append(Monitoring());
					info.Append(PrimaryKey(script));
					script.NotificationInfo.Add(info);
				} else {
					info = new NotificationInfo(ObjectActivity.AlterObject, Trl);
					// For an alter, the engine compares the current objects with the copies taken
					// at load time and writes only the changes.
					sqlString = IndexAlterEngine.AlterScript(
							   Connection,
							   basicProperties,
							   originalBasicProperties,
							   properties,
							   originalProperties);
					info.Append(sqlString);
					script.NotificationInfo.Add(info);
				}
			}
			return script;
		}

		/// <summary>
		/// Adds one error for each missing or invalid required value; errors tied to a control are
		/// also marked on it through errorProvider.
		/// </summary>
		private void CheckForErrors(ScriptInfo script) {
			ScriptError scriptError;

			if (string.IsNullOrEmpty(properties.Name)) {
				scriptError = new ScriptError(
					Global.GetString("Missing Name"),
					Global.GetString("You need to enter a name"),
					doePageControlColumns,
					nameSchemaControl,
					nameSchemaControl.NameControl);
				script.Errors.Add(scriptError);
				errorProvider.SetError(nameSchemaControl.NameControl, scriptError.Description);
			}

			if (properties.Schema == null) {
				scriptError = new ScriptError(
					Global.GetString("Missing Schema"),
					Global.GetString("You need to enter a schema"),
					doePageControlColumns,
					nameSchemaControl,
					nameSchemaControl.SchemaControl);
				script.Errors.Add(scriptError);
				errorProvider.SetError(nameSchemaControl.SchemaControl, scriptError.Description);
			}

			// Table indexes need a table and cluster indexes need a cluster; the grid property
			// name is passed so the error can point at that row.
			if (basicProperties.IndexType == IndexTypeEnum.Table) {
				if (basicProperties.IndexTable == null) {
					scriptError = new ScriptError(
						Global.GetString("Missing Table"),
						Global.GetString("You need to enter a name"),
						doePageControlColumns,
						lpgBasicIndexProperties,
						"IndexTable");
					script.Errors.Add(scriptError);
				}
			} else // must be cluster
				{
				if (basicProperties.IndexCluster == null) {
					scriptError = new ScriptError(
						Global.GetString("Missing Cluster"),
						Global.GetString("You need to enter a name"),
						doePageControlColumns,
						lpgBasicIndexProperties,
						"IndexCluster");
					script.Errors.Add(scriptError);
				}
			}

			// For a copy, the new name must differ from the name of the index that was loaded.
			if (IsCreateLike && (properties.Name == originalProperties.Name)) {
				scriptError = new ScriptError(
					Global.GetString("Same Name"),
					Global.GetString("You need to enter a different name"),
					doePageControlColumns,
					nameSchemaControl,
					nameSchemaControl.NameControl);
				script.Errors.Add(scriptError);
				errorProvider.SetError(nameSchemaControl.NameControl, scriptError.Description);
			}

			if (!IsCreate) {
				if (basicProperties == originalBasicProperties && properties == originalProperties) {
					if (basicProperties == originalBasicProperties) {
						scriptError = new ScriptError(
							Global.GetString("Nothing to alter"),
							Global.GetString("You must make changes to the index before creating an alter script"),
							doePageControlColumns,
							lpgBasicIndexProperties,
							null);
						return;
					}

					if (properties == originalProperties) {
						scriptError = new ScriptError(
							Global.GetString("Nothing to alter"),
							Global.GetString("You must make changes to the index before creating an alter script"),
							doePageControlAttributes,
							lpgIndexProperties,
							null);
					}
				}
			}
		}

		/// <summary>
		/// Builds the CREATE INDEX ... ON line. A bitmap index that is not a domain index replaces
		/// any UNIQUE prefix, because it is assigned second: a primary key with Bitmap set gives
		/// "CREATE BITMAP INDEX".
		/// </summary>
		private string Index() {
			string uniqueness = string.Empty;

			if (basicProperties.IndexUniqueness == IndexUniquenessEnum.PrimaryKey || basicProperties.IndexUniqueness == IndexUniquenessEnum.Unique) {
				uniqueness = "UNIQUE ";
			}

			if (properties.Bitmap && !properties.Domain) {
				uniqueness = "BITMAP ";
			}

			// Copies the type into the attribute object so that Columns and the attribute grid see
			// the same type as the basic grid.
			properties.IndexType = basicProperties.IndexType;

			if (basicProperties.IndexType == IndexTypeEnum.Table) {
				// A table index names the table in its own schema; a cluster index uses ON CLUSTER
				// with the cluster schema.
				return string.Format("CREATE {0}INDEX {1}.{2} ON {3}.{4}\n", uniqueness, DoeUtils.SchemaName(properties.Schema), DoeUtils.QuoteSql(properties.Name), DoeUtils.SchemaName(basicProperties.IndexTableSchema), DoeUtils.QuoteSql(basicProperties.IndexTable.Name));
			} else {
				return string.Format("CREATE {0}INDEX {1}.{2} ON CLUSTER {3}.{4}\n", uniqueness, DoeUtils.SchemaName(properties.Schema), DoeUtils.QuoteSql(properties.Name), DoeUtils.SchemaName(basicProperties.ClusterSchema), DoeUtils.QuoteSql(basicProperties.IndexCluster.Name));
			}
		}

		/// <summary>
		/// Builds the column list only for table indexes; cluster indexes have none, and an empty
		/// string comes back. With no columns selected it adds a "No Columns" error and returns an
		/// empty string.
		/// </summary>
		private string Columns(ScriptInfo script) {
			if (properties.IndexType == IndexTypeEnum.Table) {
				TrlCollection columns = indexColumnEnrolmentControl.SelectedColumns;

				if (columns.Count > 0) {
					var columnsCsv = new CommaDelimitedStringCollection();

					foreach (ITrl iTrl in columns) {
						var columnTrl = iTrl as ColumnTrl;
						var escapedColumnName = "{0}";

						// The placeholder keeps the column name and the DESC suffix separate so
						// that the quoting below applies only to the name.
						if (columnTrl.DescendingInIndex) {
							escapedColumnName = "{0} DESC";
						}

						// A column whose Comment equals this fixed marker string is written as its
						// raw name; every other name goes through QuoteSql.
						if (columnTrl.Comment == "{0ED01A31-ECC3-4e69-A282-DE57466EE3EE}") {
							columnsCsv.Add(string.Format(escapedColumnName, columnTrl.Name));
						} else {
							columnsCsv.Add(string.Format(escapedColumnName, DoeUtils.QuoteSql(columnTrl.Name)));
						}
					}

					// For example, columns A and B DESC give "(A, B DESC)" once the comma
					// separators are widened with a space.
					return string.Format("({0})\n", columnsCsv.ToString().Replace(",", ", "));
				} else {
					script.Errors.Add(
						new ScriptError(
							Global.GetString("No Columns"),
							Global.GetString("No columns have been selected"),
							doePageControlColumns,
							indexColumnEnrolmentControl,
							null));
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Only domain indexes get INDEXTYPE IS schema.type, with an optional PARAMETERS('...')
		/// when parameters are set.
		/// </summary>
		private string DomainInformation() {
			var sb = new StringBuilder();

			if (properties.Domain) {
				sb.AppendFormat("INDEXTYPE IS {0}.{1}\n",
					DoeUtils.SchemaName(properties.IndexIndexTypeSchema),
					DoeUtils.ObjectName(properties.IndexIndexType));

				if (!string.IsNullOrEmpty(properties.IndexIndexTypeParameters)) {
					sb.AppendFormat("PARAMETERS('{0}')\n", properties.IndexIndexTypeParameters);
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Writes the FROM and WHERE clauses of a bitmap join index; domain and non-bitmap indexes
		/// write nothing.
		/// </summary>
		private string FromWhereClause(ScriptInfo script) {
			if (properties.Domain) {
				return string.Empty;
			}

			StringBuilder sb = new StringBuilder();

			if (properties.Bitmap) {
				bool fromToSet = false;
				bool whereToSet = false;

				if (!String.IsNullOrEmpty(properties.JoinFrom)) {
					// The user may type the keyword or not; for example "t1, t2" becomes "FROM t1,
					// t2" while "from t1" is kept as is.
					if (properties.JoinFrom.StartsWith("FROM ", StringComparison.OrdinalIgnoreCase)) {
						sb.AppendFormat("{0}\n", properties.JoinFrom);
					} else {
						sb.AppendFormat("FROM {0}\n", properties.JoinFrom);
					}

					fromToSet = true;
				}
				if (!String.IsNullOrEmpty(properties.JoinWhere)) {
					if (properties.JoinWhere.StartsWith("WHERE ", StringComparison.OrdinalIgnoreCase)) {
						sb.AppendFormat("{0}\n", properties.JoinWhere);
					} else {
						sb.AppendFormat("WHERE {0}\n", properties.JoinWhere);
					}

					whereToSet = true;
				}

				// Exactly one of the two clauses set is an error; both set or neither set is
				// accepted.
				if (fromToSet && !whereToSet || !fromToSet && whereToSet) {
					if (!fromToSet) {
						script.Errors.Add(
							new ScriptError(
								Global.GetString("No From Clause"),
								Global.GetString("If you have a where clause you must enter a from clause"),
								doePageControlAttributes,
								lpgIndexProperties,
								"JoinFrom"));
					} else if (!whereToSet) {
						script.Errors.Add(
							new ScriptError(
								Global.GetString("No Where Clause"),
								Global.GetString("If you have a from clause you must enter a where clause"),
								doePageControlAttributes,
								lpgIndexProperties,
								"JoinWhere"));
					}
				}
			}

			return sb.ToString();
		}

		/// <summary>
		/// Logging and parallel settings always write either the keyword or its NO form, so the
		/// statement never relies on the server default for them.
		/// </summary>
		private string Modifiers() {
			if (properties.Domain) {
				return string.Empty;
			}

			var sb = new StringBuilder();

			if (properties.Logging) {
				sb.Append("LOGGING\n");
			} else if (!properties.Domain) {
				sb.Append("NOLOGGING\n");
			}

			if (properties.Parallel) {
				// Degree and instances are upper-cased so values typed in lower case still match
				// the keyword spelling.
				sb.Append(string.Format("PARALLEL ( DEGREE {0} INSTANCES {1} )\n", properties.Degree.ToUpper(), properties.Instances.ToUpper()));
			} else if (!properties.Domain) {
				sb.Append("NOPARALLEL\n");
			}

			if (properties.Reverse) {
				sb.Append("REVERSE\n");
			}

			return sb.ToString();
		}

		/// <summary>
		/// Each physical attribute is written only when it has a value that is not
		/// DoeUtils.DefaultValueString; the tablespace only when one is chosen.
		/// </summary>
		private string PhysicalAttributes() {
			if (properties.Domain) {
				return string.Empty;
			}

			var sb = new StringBuilder();

			if (basicProperties.Tablespace != null) {
				sb.Append(string.Format("TABLESPACE {0}\n", basicProperties.Tablespace.Name));
			}

			if (!String.IsNullOrEmpty(properties.PrecentFree) && properties.PrecentFree != DoeUtils.DefaultValueString) {
				sb.Append(string.Format("PCTFREE {0}\n", properties.PrecentFree));
			}

			if (!String.IsNullOrEmpty(properties.InitialTransaction) && properties.InitialTransaction != DoeUtils.DefaultValueString) {
				sb.Append(string.Format("INITRANS {0}\n", properties.InitialTransaction));
			}

			if (!String.IsNullOrEmpty(properties.MaximumTransaction) && properties.MaximumTransaction != DoeUtils.DefaultValueString) {
				sb.Append(string.Format("MAXTRANS {0}\n", properties.MaximumTransaction));
			}

			return sb.ToString();
		}

		/// <summary>
		/// Creation-time options, each written only when its flag is set; these are also written
		/// for domain indexes.
		/// </summary>
		private string CreationOptions() {
			var sb = new StringBuilder();

			if (properties.ComputeStatistics) {
				sb.Append("COMPUTE STATISTICS\n");
			}

			if (properties.NotSorted) {
				sb.Append("NOSORT\n");
			}

			if (properties.Online) {
				sb.Append("ONLINE\n");
			}

			return sb.ToString();
		}

		private string KeyCompression() {
			if (properties.Compress) {
				// An empty prefix count is stored back as "0" in the property object before it is
				// written.
				if (string.IsNullOrEmpty(properties.CompressPrefixColumns)) {
					properties.CompressPrefixColumns = "0";
				}

				return string.Format("COMPRESS {0}\n", properties.CompressPrefixColumns);
			}
			return string.Empty;
		}

		/// <summary>
		/// The partition clause comes from the partition parent object; it is skipped for domain
		/// indexes, non-partitioned indexes, or when no parent object has been built.
		/// </summary>
		private string Partitions() {
			if (properties.Domain) {
				return string.Empty;
			}

			if (basicProperties.IndexPartition != IndexPartitionEnum.NonPartitioned && _parentPartitionObject != null) {
				return _parentPartitionObject.AttrPartition.GetCreateIndexSQL(basicProperties.IndexPartition);
			}

			return string.Empty;
		}

		private string Storage() {
			if (properties.Domain) {
				return string.Empty;
			}

			// The STORAGE block is written only if at least one storage value differs from its
			// default, so an all-default index gets no STORAGE clause at all.
			if ((properties.InitialExtent != DoeUtils.DefaultValueString ||
				properties.NextExtent != DoeUtils.DefaultValueString ||
				properties.MinimumExtents != DoeUtils.DefaultValueString ||
				properties.MaximumExtents != DoeUtils.DefaultValueString ||
				properties.PercentIncrease != DoeUtils.DefaultValueString ||
				properties.FreeLists != DoeUtils.DefaultValueString ||
				properties.FreeListGroups != DoeUtils.DefaultValueString ||
				properties.BufferPool != IndexBufferPoolEnum.Default)) {
				var sb = new StringBuilder();

				sb.Append("STORAGE (\n");
				if (properties.InitialExtent != DoeUtils.DefaultValueString) {
					// Extent sizes are combined with their chosen units by DoeUtils.GetUnitsValue;
					// counts and percentages below are written as typed.
					sb.Append(string.Format("\tINITIAL {0}\n", DoeUtils.GetUnitsValue(properties.InitialExtent, properties.InitialUnits)));
				}

				if (properties.NextExtent != DoeUtils.DefaultValueString) {
					sb.Append(string.Format("\tNEXT {0}\n", DoeUtils.GetUnitsValue(properties.NextExtent, properties.NextUnits)));
				}

				if (properties.MinimumExtents != DoeUtils.DefaultValueString) {
					sb.Append(string.Format("\tMINEXTENTS {0}\n", properties.MinimumExtents));
				}

				if (properties.MaximumExtents != DoeUtils.DefaultValueString) {
					// The unlimited marker is written as this fixed literal, and LoadExistingIndex
					// maps the same literal back to the unlimited marker when reading an index.
					if (properties.MaximumExtents == DoeUtils.UnlimitedValueString) {
						sb.Append(string.Format("\tMAXEXTENTS {0}\n", "2147483645"));
					} else {
						sb.Append(string.Format("\tMAXEXTENTS {0}\n", properties.MaximumExtents));
					}
				}

				if (properties.PercentIncrease != DoeUtils.DefaultValueString) {
					sb.Append(string.Format("\tPCTINCREASE {0}\n", properties.PercentIncrease));
				}

				if (properties.FreeLists != DoeUtils.DefaultValueString) {
					sb.Append(string.Format("\tFREELISTS {0}\n", properties.FreeLists));
				}

				if (properties.FreeListGroups != DoeUtils.DefaultValueString) {
					sb.Append(string.Format("\tFREELIST GROUPS {0}\n", properties.FreeListGroups));
				}

				if (properties.BufferPool != IndexBufferPoolEnum.Default) {
					sb.Append(string.Format("\tBUFFER_POOL {0}\n", properties.BufferPool.ToString().ToUpper()));
				}
				sb.Append(")\n");

				return sb.ToString();
			}

			return string.Empty;
		}

		/// <summary>
		/// Monitoring is switched on by a separate ALTER INDEX statement after the CREATE, since it
		/// is not part of CREATE INDEX here.
		/// </summary>
		private string Monitoring() {
			if (properties.Monitoring) {
				return string.Format("\n\nALTER INDEX {0}.{1}\n\tMONITORING USAGE;\n", DoeUtils.SchemaName(properties.Schema), DoeUtils.QuoteSql(properties.Name));
			}

			return string.Empty;
		}

		/// <summary>
		/// A primary key is added as a separate ALTER TABLE constraint named after the index plus
		/// "_PK", with Columns() reused so the key lists the same columns in the same order.
		/// </summary>
		private string PrimaryKey(ScriptInfo script) {
			if (basicProperties.IndexUniqueness == IndexUniquenessEnum.PrimaryKey) {
				return string.Format(
					"\n\nALTER TABLE {0}.{1}\n\tADD CONSTRAINT {2}\n\tPRIMARY KEY {3};\n",
					DoeUtils.SchemaName(basicProperties.IndexTableSchema),
					DoeUtils.QuoteSql(basicProperties.IndexTable.Name),
					DoeUtils.QuoteSql(properties.Name + "_PK"),
					Columns(script)
					);
			}

			return string.Empty;
		}

		/// <summary>
		/// Copies every value of an existing index into both property objects, then takes the
		/// original copies, wires the partition parent object and locks the column and partition
		/// controls. Does nothing when indexTrl is null.
		/// </summary>
		private void LoadExistingIndex(IndexTrl indexTrl) {
			if (indexTrl != null) {
				var indexTrlParser = new TrlParser(indexTrl);

				properties.Name = indexTrl.Name;
				properties.Schema = DoeUtils.CreateSchemaTrl(indexTrl, indexTrlParser.Schema);

				basicProperties.IndexTableSchema = DoeUtils.CreateSchemaTrl(indexTrl, indexTrl.TableSchema);

				// The table Trl is built from the index Trl's base location with the index's table
				// schema and name.
				indexTrlParser = new TrlParser(indexTrlParser.BaseTrl) {
					Schema = indexTrl.TableSchema,
					Type = "TABLE",
					DatabaseObject = indexTrl.TableName
				};

				basicProperties.IndexTable = indexTrlParser.CreateTrl();
				if (indexTrl.IndexType == "CLUSTER") {
					basicProperties.IndexType = IndexTypeEnum.Cluster;
				} else {
					basicProperties.IndexType = IndexTypeEnum.Table;
				}

				if (String.IsNullOrEmpty(indexTrl.TablespaceName)) {
					basicProperties.Tablespace = null;
				} else {
					basicProperties.Tablespace = new Quest.Toad.Oracle.Trl.Tablespace.TablespaceTrl(Connection.SchemaTrl.Location + "/TABLESPACES/" + indexTrl.TablespaceName, Connection);
				}

				// Uniqueness starts as non-unique; a primary-key flag wins over a plain unique
				// flag.
				basicProperties.IndexUniqueness = IndexUniquenessEnum.NonUnique;
				if (indexTrl.PrimaryKey) {
					basicProperties.IndexUniqueness = IndexUniquenessEnum.PrimaryKey;
				} else if (indexTrl.Unique) {
					basicProperties.IndexUniqueness = IndexUniquenessEnum.Unique;
				}

				// Partitioned indexes are global unless also flagged local; for example
				// Partitioned and LocalPartition both true give Local.
				basicProperties.IndexPartition = IndexPartitionEnum.NonPartitioned;
				if (indexTrl.Partitioned) {
					basicProperties.IndexPartition = IndexPartitionEnum.Global;
					if (indexTrl.LocalPartition) {
						basicProperties.IndexPartition = IndexPartitionEnum.Local;
					}
				}

				// A join index is shown as the Bitmap option, which lets FromWhereClause write its
				// FROM and WHERE clauses again.
				properties.Bitmap = indexTrl.JoinIndex;
				properties.JoinFrom = indexTrl.JoinIndexFrom;
				properties.JoinWhere = indexTrl.JoinIndexWhere;
				properties.Logging = indexTrl.Logging;
				properties.Monitoring = indexTrl.Monitoring;
				properties.Parallel = indexTrl.Parallel;
				properties.Degree = indexTrl.Degree;
				properties.Instances = indexTrl.Instances;
				properties.Domain = indexTrl.Domain;
				properties.IndexIndexTypeSchema = DoeUtils.CreateSchemaTrl(indexTrl, indexTrl.IndexIndexTypeSchema);

				// The same parser is reused to build the INDEXTYPES Trl for a domain index's index
				// type.
				indexTrlParser.Schema = indexTrl.IndexIndexTypeSchema;
				indexTrlParser.Type = "INDEXTYPES";
				indexTrlParser.DatabaseObject = indexTrl.IndexIndexType;

				properties.IndexIndexType = indexTrlParser.CreateTrl();

				properties.IndexIndexTypeParameters = indexTrl.IndexIndexTypeParameters;
				properties.PrecentFree = indexTrl.PrecentFree;
				properties.InitialTransaction = indexTrl.InitialTransaction;
				properties.MaximumTransaction = indexTrl.MaximumTransaction;
				// Extents start as the default value in kilobytes; only a value that parses as a
				// whole number is split by DoeUtils.UnitParse into value and unit.
				properties.InitialExtent = DoeUtils.DefaultValueString;
				properties.InitialUnits = EnumStorageUnit.Kilobyte;

				int extent;

				if (Int32.TryParse(indexTrl.InitialExtent, out extent)) {
					string value;
					DoeUtils.UnitParse(extent.ToString(), out value, out EnumStorageUnit units);
					properties.InitialExtent = value;
					properties.InitialUnits = units;
				}

				properties.NextExtent = DoeUtils.DefaultValueString;
				properties.NextUnits = EnumStorageUnit.Kilobyte;

				if (Int32.TryParse(indexTrl.NextExtent, out extent)) {
					DoeUtils.UnitParse(extent.ToString(), out string value, out EnumStorageUnit units);
					properties.NextExtent = value;
					properties.NextUnits = units;
				}

				properties.MinimumExtents = indexTrl.MinimumExtents;
				properties.MaximumExtents = indexTrl.MaximumExtents;

				if (indexTrl.MaximumExtents == "2147483645") {
					properties.MaximumExtents = DoeUtils.UnlimitedValueString;
				}

				properties.PercentIncrease = indexTrl.PercentIncrease;
				properties.FreeLists = indexTrl.FreeLists;
				properties.FreeListGroups = indexTrl.FreeListGroups;

				switch (indexTrl.BufferPool) {
					case "KEEP":
						properties.BufferPool = IndexBufferPoolEnum.Keep;
						break;

					case "RECYCLE":
						properties.BufferPool = IndexBufferPoolEnum.Recycle;
						break;

					default:
						properties.BufferPool = IndexBufferPoolEnum.Default;
						break;
				}

				indexColumnEnrolmentControl.Table = basicProperties.IndexTable as TableTrl;
				// The column picker is filled before the copies are taken, and it is disabled
				// below because columns cannot be changed when altering.
				indexColumnEnrolmentControl.SelectedColumns = indexTrl.GetColumnTrls();

				// The copies are taken after all values are loaded, so they match the index as
				// read; the alter engine compares the edited objects against them.
				originalProperties = (IndexProperties)properties.Clone();
				originalBasicProperties = (IndexBasicProperties)basicProperties.Clone();

				// An alter partition object for this index, using this form's name and column
				// callbacks.
				_parentPartitionObject = new AttrPartitionParentObject(EnumActionType.Alter, ToadObjectType.Oracle_Index, new GetHostObjectName(GetIndexName), new GetHostObjectColumnsCollection(GetIndexColumnsCollection), Trl);
				partitionsControl.ActivateControl(_parentPartitionObject);

				partitionsControl.Enabled = false;
				indexColumnEnrolmentControl.Enabled = false;

				collapsibleSplitterColumns.Collapse();

				// Runs the same update the grid would fire, so the column picker and partitions
				// page match the loaded settings.
				basicProperties_PropertiesUpdated(this, new EventArgs());
			}
		}

		/// <summary>
		/// Callback for the partition object: the columns currently selected in the column picker.
		/// </summary>
		public ColumnObjectCollection GetIndexColumnsCollection() {
			return GetSelectedIndexColumnsCollection(indexColumnEnrolmentControl.SelectedColumns);
		}

		private void IndexEditForm_Load(object sender, EventArgs e) {
			if (IsCreate) {
				nameSchemaControl.Select();
				ActiveControl = nameSchemaControl;
			} else {
				lpgBasicIndexProperties.Select();
				// On an existing index, focus goes to the basic grid with this named property
				// selected.
				lpgBasicIndexProperties.SelectedProperty = "DeallocateUnusedSpace";
			}

			nameSchemaControl.SchemaLabel = "Schema:";
		}

		/// <summary>
		/// Only errors whose extra context is a Control are marked and focused here; errors that
		/// carry a grid property name instead are not handled in this method.
		/// </summary>
		private void IndexEditForm_SelectErrorContext(object sender, SelectErrorContextArgs args) {
			if (args.Context.ExtraContext != null) {
				if (args.Context.ExtraContext is Control control) {
					errorProvider.SetError(control, args.ScriptError.Description);
					control.Select();
				}
			}
		}

		private void nameSchemaControl_DatabaseObjectChanged(object sender, ChangingEventArgs e) {
			// Keeps the form's DatabaseObject equal to the name typed in the header; a non-string
			// value gives null.
			DatabaseObject = e.NewValue as string;
		}

		/// <summary>
		/// Pushes the basic settings to the attribute object and the layout: column picker only on
		/// create for table indexes, partitions page only when a table is set and the index is
		/// partitioned.
		/// </summary>
		private void basicProperties_PropertiesUpdated(object sender, EventArgs e) {
			properties.IndexType = basicProperties.IndexType;
			properties.OnPropertiesUpdated(this, new EventArgs());

			indexColumnEnrolmentControl.Visible = IsCreate && basicProperties.IndexType == IndexTypeEnum.Table;
			collapsibleSplitterColumns.Enabled = basicProperties.IndexType == IndexTypeEnum.Table;

			// SetAdvancedPages also writes this flag, so the call that runs last decides whether
			// the partitions page is shown.
			doePageControlPartitions.ShowPage = (basicProperties.IndexTable != null && basicProperties.IndexPartition != IndexPartitionEnum.NonPartitioned);
			if (basicProperties.IndexTable != null && indexColumnEnrolmentControl.Visible) {
				indexColumnEnrolmentControl.Table = basicProperties.IndexTable as TableTrl;

				if (doePageControlPartitions.ShowPage) {
					EnumActionType actionType = EnumActionType.Alter;
					ITrl trl = Trl;

					// On create the partition object is built on the chosen table; otherwise on
					// the index being edited.
					if (IsCreate) {
						actionType = EnumActionType.Create;
						trl = indexColumnEnrolmentControl.Table;
					}

					_parentPartitionObject =
						new AttrPartitionParentObject(
							actionType,
							ToadObjectType.Oracle_Index,
							new GetHostObjectName(GetIndexName),
							new GetHostObjectColumnsCollection(GetIndexColumnsCollection),
							trl);
					// For a global index, subpartition records and templates are cleared first,
					// then the partition list itself is emptied.
					if (basicProperties.IndexPartition == IndexPartitionEnum.Global) {
						foreach (AttrPartitionRecord apr in _parentPartitionObject.AttrPartition.PartitionsList) { // a global index has no subpartition objects
							apr.PartitionSubPart.ClearAll();
							apr.ParentAttributes.AttrSubPartitionTemplate.SubpartitionRecordList.Clear();
							apr.ParentAttributes.AttrSubPartitionTemplate.SubpartitionRecordListOrig.Clear();
						}
						// for global partition doesn't have partition records
						_parentPartitionObject.AttrPartition.PartitionsList.Clear();
					}
					partitionsControl.ActivateControl(_parentPartitionObject);
				}
			}
		}

		#region Methods for Toad action conditions and invocation

		/// <summary>
		/// Toolbar alter action. For an index whose IndexType is "IOT - TOP", it runs the
		/// Oracle.AlterTable action on the index's table; every other case uses the normal DOE
		/// alter.
		/// </summary>
		public static void Alter(object sender, ItemClickEventArgs e) {
			UIActionEntry itemEntry = UIActionEntry.GetUIActionEntry(e.Item);

			if (itemEntry != null) {
				ITrl[] trls = itemEntry.UIInvocationPoint.GetDataTrls();

				if (trls.Length > 0) {
					IndexTrl indexTrl = trls[0] as IndexTrl;

					if (indexTrl.IndexType == "IOT - TOP") { // for IOT-TOP Index we hijack the 'Alter' action and alter the overflow table...
						ActionEntry action = Quest.Toad.ActionManagement.ActionManager.GetActionByName("Oracle.AlterTable");
						var trlParser = new TrlParser(trls[0]) {
							Type = "TABLE",
							DatabaseObject = indexTrl.TableName,
							Schema = indexTrl.TableSchema
						};

						action.Invoker.Invoke(action, new ITrl[] { trlParser.CreateTrl() });
						return;
					}
				}
			}

			BaseDoeForm.Alter(sender, e);
		}

		/// <summary>
		/// Name callback for the partition object; reads the header control, so it reflects unsaved
		/// edits.
		/// </summary>
		public string GetIndexName() {
			return nameSchemaControl.ObjectName;
		}

		#endregion Methods for Toad action conditions and invocation

		/// <summary>
		/// Shows or hides the attribute and partition pages together.
		/// </summary>
		private void SetAdvancedPages(bool bAdvanced) {
			doePageControlAttributes.ShowPage = bAdvanced;
			doePageControlPartitions.ShowPage = bAdvanced;
		}

		/// <summary>
		/// Re-applies page visibility from the Advanced checkbox state.
		/// </summary>
		public override void SetAdvancedVisibility() {
			SetAdvancedPages(CkAdvanced.Checked);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(IndexEditForm));
			this.doePageControlAttributes = new Quest.Toad.Doe.Base.DoePageControl();
			this.lpgIndexProperties = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
			this.doePageControlPartitions = new Quest.Toad.Doe.Base.DoePageControl();
			this.partitionsControl = new PartitionsControl();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.doePageControlColumns = new Quest.Toad.Doe.Base.DoePageControl();
			this.panelColumns = new System.Windows.Forms.Panel();
			this.panelTable = new System.Windows.Forms.Panel();
			this.panel4 = new System.Windows.Forms.Panel();
			this.groupControlTable = new DevExpress.XtraEditors.GroupControl();
			this.lpgBasicIndexProperties = new Quest.Toad.GlobalizedProperties.LivePropertyGrid();
			this.collapsibleSplitterColumns = new NJFLib.Controls.CollapsibleSplitter();
			this.indexColumnEnrolmentControl = new Quest.Toad.Oracle.Doe.Index.IndexColumnEnrolmentControl();
			this.panelTop = new System.Windows.Forms.Panel();
			this.nameSchemaControl = new OracleNameSchemaControl();
			this.doePageControlAttributes.SuspendLayout();
			this.doePageControlPartitions.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.doePageControlColumns.SuspendLayout();
			this.panelColumns.SuspendLayout();
			this.panelTable.SuspendLayout();
			this.panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupControlTable)).BeginInit();
			this.groupControlTable.SuspendLayout();
			this.panelTop.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			// 
			// doePageControlAttributes
			// 
			this.doePageControlAttributes.Controls.Add(this.lpgIndexProperties);
			this.doePageControlAttributes.Description = null;
			this.helpTopicProvider.SetHelpFile(this.doePageControlAttributes, "");
			this.helpTopicProvider.SetHelpTopic(this.doePageControlAttributes, "");
			this.doePageControlAttributes.ImageIndex = 44;
			resources.ApplyResources(this.doePageControlAttributes, "doePageControlAttributes");
			this.doePageControlAttributes.Name = "doePageControlAttributes";
			this.doePageControlAttributes.ShowLabel = false;
			this.doePageControlAttributes.ShowPage = true;
			// 
			// lpgIndexProperties
			// 
			resources.ApplyResources(this.lpgIndexProperties, "lpgIndexProperties");
			this.helpTopicProvider.SetHelpFile(this.lpgIndexProperties, "");
			this.helpTopicProvider.SetHelpTopic(this.lpgIndexProperties, "");
			this.lpgIndexProperties.Name = "lpgIndexProperties";
			this.lpgIndexProperties.PropertySort = PropertySort.Categorized;
			this.lpgIndexProperties.TabStop = false;
			// 
			// doePageControlPartitions
			// 
			this.doePageControlPartitions.Controls.Add(this.partitionsControl);
			this.doePageControlPartitions.Description = null;
			this.helpTopicProvider.SetHelpFile(this.doePageControlPartitions, "");
			this.helpTopicProvider.SetHelpTopic(this.doePageControlPartitions, "");
			this.doePageControlPartitions.ImageIndex = 44;
			resources.ApplyResources(this.doePageControlPartitions, "doePageControlPartitions");
			this.doePageControlPartitions.Name = "doePageControlPartitions";
			this.doePageControlPartitions.ShowLabel = false;
			this.doePageControlPartitions.ShowPage = false;
			// 
			// partitionsControl
			// 
			resources.ApplyResources(this.partitionsControl, "partitionsControl");
			this.helpTopicProvider.SetHelpFile(this.partitionsControl, "");
			this.helpTopicProvider.SetHelpTopic(this.partitionsControl, "");
			this.partitionsControl.Name = "partitionsControl";
			this.partitionsControl.TabStop = false;
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// doePageControlColumns
			// 
			this.doePageControlColumns.Controls.Add(this.panelColumns);
			this.doePageControlColumns.Controls.Add(this.panelTop);
			this.doePageControlColumns.Description = null;
			this.helpTopicProvider.SetHelpFile(this.doePageControlColumns, "");
			this.helpTopicProvider.SetHelpTopic(this.doePageControlColumns, "");
			this.doePageControlColumns.ImageIndex = 44;
			resources.ApplyResources(this.doePageControlColumns, "doePageControlColumns");
			this.doePageControlColumns.Name = "doePageControlColumns";
			this.doePageControlColumns.ShowLabel = false;
			this.doePageControlColumns.ShowPage = true;
			// 
			// panelColumns
			// 
			this.panelColumns.Controls.Add(this.panelTable);
			resources.ApplyResources(this.panelColumns, "panelColumns");
			this.helpTopicProvider.SetHelpFile(this.panelColumns, "");
			this.helpTopicProvider.SetHelpTopic(this.panelColumns, "");
			this.panelColumns.Name = "panelColumns";
			this.panelColumns.TabStop = true;
			// 
			// panelTable
			// 
			resources.ApplyResources(this.panelTable, "panelTable");
			this.panelTable.Controls.Add(this.panel4);
			this.helpTopicProvider.SetHelpFile(this.panelTable, "");
			this.helpTopicProvider.SetHelpTopic(this.panelTable, "");
			this.panelTable.Name = "panelTable";
			this.panelTable.TabStop = true;
			// 
			// panel4
			// 
			this.panel4.Controls.Add(this.groupControlTable);
			resources.ApplyResources(this.panel4, "panel4");
			this.helpTopicProvider.SetHelpFile(this.panel4, "");
			this.helpTopicProvider.SetHelpTopic(this.panel4, "");
			this.panel4.Name = "panel4";
			this.panel4.TabStop = true;
			// 
			// groupControlTable
			// 
			this.groupControlTable.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.groupControlTable.Controls.Add(this.lpgBasicIndexProperties);
			this.groupControlTable.Controls.Add(this.collapsibleSplitterColumns);
			this.groupControlTable.Controls.Add(this.indexColumnEnrolmentControl);
			resources.ApplyResources(this.groupControlTable, "groupControlTable");
			this.helpTopicProvider.SetHelpFile(this.groupControlTable, "");
			this.helpTopicProvider.SetHelpTopic(this.groupControlTable, "");
			this.groupControlTable.Name = "groupControlTable";
			this.groupControlTable.TabStop = true;
			// 
			// lpgBasicIndexProperties
			// 
			resources.ApplyResources(this.lpgBasicIndexProperties, "lpgBasicIndexProperties");
			this.helpTopicProvider.SetHelpFile(this.lpgBasicIndexProperties, "");
			this.helpTopicProvider.SetHelpTopic(this.lpgBasicIndexProperties, "");
			this.lpgBasicIndexProperties.Name = "lpgBasicIndexProperties";
			this.lpgBasicIndexProperties.PropertySort = PropertySort.Categorized;
			// 
			// collapsibleSplitterColumns
			// 
			this.collapsibleSplitterColumns.AnimationDelay = 20;
			this.collapsibleSplitterColumns.AnimationStep = 20;
			this.collapsibleSplitterColumns.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
			this.collapsibleSplitterColumns.ControlToHide = this.indexColumnEnrolmentControl;
			resources.ApplyResources(this.collapsibleSplitterColumns, "collapsibleSplitterColumns");
			this.collapsibleSplitterColumns.ExpandParentForm = false;
			this.helpTopicProvider.SetHelpFile(this.collapsibleSplitterColumns, "");
			this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitterColumns, "");
			this.collapsibleSplitterColumns.HotColor = System.Drawing.Color.Lavender;
			this.collapsibleSplitterColumns.Name = "collapsibleSplitter1";
			this.collapsibleSplitterColumns.UseAnimations = false;
			this.collapsibleSplitterColumns.VisualStyle = NJFLib.Controls.VisualStyles.Toad;
			// 
			// indexColumnEnrolmentControl
			// 
			resources.ApplyResources(this.indexColumnEnrolmentControl, "indexColumnEnrolmentControl");
			this.helpTopicProvider.SetHelpFile(this.indexColumnEnrolmentControl, "");
			this.helpTopicProvider.SetHelpTopic(this.indexColumnEnrolmentControl, "");
			this.indexColumnEnrolmentControl.Name = "indexColumnEnrolmentControl";
			this.indexColumnEnrolmentControl.Table = null;
			// 
			// panelTop
			// 
			resources.ApplyResources(this.panelTop, "panelTop");
			this.panelTop.Controls.Add(this.nameSchemaControl);
			this.helpTopicProvider.SetHelpFile(this.panelTop, "");
			this.helpTopicProvider.SetHelpTopic(this.panelTop, "");
			this.panelTop.Name = "panelTop";
			this.panelTop.TabStop = true;
			// 
			// nameSchemaControl
			// 
			resources.ApplyResources(this.nameSchemaControl, "nameSchemaControl");
			this.helpTopicProvider.SetHelpFile(this.nameSchemaControl, "");
			this.helpTopicProvider.SetHelpTopic(this.nameSchemaControl, "");
			this.nameSchemaControl.Name = "nameSchemaControl";
			this.nameSchemaControl.NameLabel = "Name:";
			this.nameSchemaControl.ObjectName = "";
			this.nameSchemaControl.ObjectSchema = "";
			this.nameSchemaControl.SchemaLabel = "Schema:";
			this.nameSchemaControl.ShowName = true;
			this.nameSchemaControl.ShowSchema = true;
			// 
			// IndexEditForm
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.doePageControlColumns);
			this.Controls.Add(this.doePageControlPartitions);
			this.Controls.Add(this.doePageControlAttributes);
			this.helpTopicProvider.SetHelpFile(this, "");
			this.helpTopicProvider.SetHelpTopic(this, "");
			this.Name = "IndexEditForm";
			this.Pages.AddRange(new Quest.Toad.Doe.Base.DoePageControl[] {
            this.doePageControlColumns,
            this.doePageControlAttributes,
            this.doePageControlPartitions});
			this.ShowSqlPage = true;
			this.TopPanel = this.panelTop;
			this.Load += new System.EventHandler(this.IndexEditForm_Load);
			this.Controls.SetChildIndex(this.doePageControlAttributes, 0);
			this.Controls.SetChildIndex(this.doePageControlPartitions, 0);
			this.Controls.SetChildIndex(this.doePageControlColumns, 0);
			this.doePageControlAttributes.ResumeLayout(false);
			this.doePageControlPartitions.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.doePageControlColumns.ResumeLayout(false);
			this.doePageControlColumns.PerformLayout();
			this.panelColumns.ResumeLayout(false);
			this.panelTable.ResumeLayout(false);
			this.panel4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupControlTable)).EndInit();
			this.groupControlTable.ResumeLayout(false);
			this.panelTop.ResumeLayout(false);
			this.panelTop.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion Windows Form Designer generated code
	}
}
