/*
 * Edits an Oracle materialized view log in create, alter or create-like mode and turns the edited
 * values into CREATE or ALTER SQL. Initialize picks the action type, builds the general and
 * physical property objects, fills them from the object's metadata unless creating, then builds
 * the partition attributes from the log table name that loading sets. LoadProperties keeps a clone
 * of the loaded general values, and GetScript compares the live values against it so that alter
 * output holds only changed clauses. Both property objects are registered in Initialize and
 * unregistered in Dispose.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Forms;

using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Notification;
using Quest.Toad.Oracle.Doe.Common.Attributes.Physical;
using Quest.Toad.Oracle.Doe.Common.Enums;
using Quest.Toad.Oracle.Doe.MaterializedViewLog.Enums;
using Quest.Toad.Oracle.Doe.Partitions;
using Quest.Toad.Oracle.Doe.Partitions.SubPartitionTemplate;
using Quest.Toad.Oracle.Doe.Utils;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Oracle.Trl.MaterializedViewLogs;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.MaterializedViewLog
{
	public sealed partial class MaterializedViewLogEditForm : OracleDoeForm
	{
		/// <summary>
		/// Live general values shown in livePropertyGrid1; Schema comes from the trl, and OnTable
		/// from metadata or from the user.
		/// </summary>
		private MaterializedViewLogProperties properties;
		/// <summary>
		/// Clone taken at the end of LoadProperties, so it is only set when the form is not in
		/// create mode; the alter branch of GetScript compares every general value against it.
		/// </summary>
		private MaterializedViewLogProperties properties_original;
		private AttrPhysical physical_properties;
        private AttrPartitionParentObject partition_properties;
        /// <summary>
        /// Filled from the "Log Table" metadata column; in create mode it stays empty, so the table
        /// location built in Initialize ends in a bare "/".
        /// </summary>
        private string LogTable = string.Empty;

		public MaterializedViewLogEditForm()
		{
			InitializeComponent();
            // The form label is a localized string looked up through Global.GetString.
            this.DatabaseType = Global.GetString("Materialized View Log");
		}

		protected override void Initialize()
		{
            // The checks below run in order and each may overwrite the last, so if several flags
            // were true CreateLike would win; with none true the value stays Create.
            EnumActionType alterContext = EnumActionType.Create;
            if (IsCreate)
            {
                alterContext = EnumActionType.Create;
            }

            if (IsAlter)
            {
                alterContext = EnumActionType.Alter;
            }

            if (IsCreateLike)
            {
                alterContext = EnumActionType.CreateLike;
            }

            // Must be created before LoadProperties, which writes the loaded values into it.
            properties = new MaterializedViewLogProperties(this.Connection);
		    TrlParser trlP = new TrlParser(this.Trl);
		    properties.Schema = DoeUtils.CreateSchemaTrl(this.Trl, trlP.Schema);
		    properties.OnSchemaChanged += properties_OnSchemaChanged;
            properties.IsAlter = this.IsAlter;
            // Also created before LoadProperties, which fills it from the physical info row.
            physical_properties = new AttrPhysical(EnumPhysicalAttributeType.Standard, this.Trl, Quest.Toad.Db.ToadObjectType.MaterializedViewLog, alterContext);
            // This has to precede building tableTrlLoc, because LoadProperties is what sets
            // LogTable.
            if (!this.IsCreate)
		    {
		        LoadProperties();
            }

            String tableTrlLoc = trlP.BaseTrl + "/TABLE/" + trlP.Schema + "/" + LogTable;
            TableTrl tableTrl = new TableTrl(tableTrlLoc, this.Trl.Connection, string.Empty);

            // MaterializedViewName is passed as a method, so the table name is read from OnTable
            // when the partition code asks for it, not now.
            partition_properties = new AttrPartitionParentObject(alterContext, Quest.Toad.Db.ToadObjectType.MaterializedViewLog, MaterializedViewName, this.properties.GetTableColumnsCollection, tableTrl);

		    // When altering a log that has no partitions, both partition pages are hidden.
		    if (IsAlter && (partition_properties.AttrPartition.PartitionsList.Count == 0))
		    {
                doePartitionsPage.ShowPage = false;
                doeSubpartitionPage.ShowPage = false;
            }
            livePropertyGrid1.SelectedObject = properties;
            // Keeps DatabaseObject in step with the table the user picks.
            livePropertyGrid1.PropertyValueChanged += new PropertyValueChangedEventHandler(livePropertyGrid1_PropertyValueChanged);
		    livePropertyGrid_Physical.SelectedObject = physical_properties;
		    partitionsControl.ActivateControl(partition_properties);
            subPartitionTemplateControl.ActivateControl(partition_properties, "");
            // Registration here is paired with UnregisterObject in Dispose.
            this.RegisterObject(properties);
            this.RegisterObject(physical_properties);

            if (this.IsCreateLike)
            {
                // Create-like copies the loaded settings but clears the table, so CheckForErrors
                // reports a missing table until one is chosen.
                properties.OnTable = null;
            }
		}

		private void properties_OnSchemaChanged(object sender, EventArgs e)
		{
            // A table from the old schema no longer applies, so it is cleared before the update
            // notice is raised.
            properties.OnTable = null;
		    properties.OnPropertiesUpdated(sender, e);
		}

        private void livePropertyGrid1_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Only the OnTable property updates the form's object name, using the new value's
            // string form.
            if (e.ChangedItem.PropertyDescriptor.Name == "OnTable")
            {
                this.DatabaseObject = e.ChangedItem.Value.ToString();
            }
        }

		private void LoadProperties()
		{
			// The cast relies on HandleType, which only accepts a MaterializedViewLogTrl on this
			// connection.
			MaterializedViewLogTrl materializedviewlogTrl = (MaterializedViewLogTrl) this.Trl;
			
			TrlCollection trlc = materializedviewlogTrl.GetTrls();
			// Attributes are read from the first child trl and the first row of its table.
			MaterializedViewLogInfoTrl logInfoTrl = (MaterializedViewLogInfoTrl)trlc[0];
			var infoRow = (FastData.FastRow)logInfoTrl.FastTable.Rows[0];

			// The table trl path is this log's location plus the encoded "On Table" value.
			properties.OnTable = TrlScheme.CreateTrl(String.Format("{0}/{1}", Trl.Location, TrlParser.Encode(infoRow["On Table"])), Trl.Connection);

			// Each pair of checks sets a value only on a known string; any other text leaves the
			// property unchanged.
			if (infoRow["Logging"].ToString() == "YES") properties.Logging = LoggingEnum.LOGGING;
			if (infoRow["Logging"].ToString() == "NO") properties.Logging = LoggingEnum.NOLOGGING;

			if (infoRow["Cache"].ToString().Trim() == "Y") properties.Cache = CacheEnum.CACHE;
			if (infoRow["Cache"].ToString().Trim() == "N") properties.Cache = CacheEnum.NOCACHE;

            // Example: "1" gives NOPARALLEL; "DEFAULT" gives PARALLEL with the degree untouched;
            // "4" gives PARALLEL with degree "4".
            String parallel = infoRow["Parallel (Degree)"].ToString().Trim();
		    if (parallel == "1")
		    {
		        properties.Parallel = ParallelEnum.NOPARALLEL;
		    }
		    else
		    {
                properties.Parallel = ParallelEnum.PARALLEL;
		        if (parallel != "DEFAULT")
		        {
		            properties.ParallelDegree = parallel;
		        }
		    }
		    if (infoRow["With RowID"].ToString() == "YES") properties.WithRowId = true;
			if (infoRow["With RowID"].ToString() == "NO") properties.WithRowId = false;

			if (infoRow["With Primary Key"].ToString() == "YES") properties.WithPrimaryKey = true;
			if (infoRow["With Primary Key"].ToString() == "NO") properties.WithPrimaryKey = false;

			if (infoRow["With Object ID"].ToString() == "YES") properties.WithObjectId = true;
			if (infoRow["With Object ID"].ToString() == "NO") properties.WithObjectId = false;

			if (infoRow["With Sequence"].ToString() == "YES") properties.WithSequence = true;
			if (infoRow["With Sequence"].ToString() == "NO") properties.WithSequence = false;

			// The filter column list is kept as the editor's text, which GetScript later places in
			// parentheses.
			properties.WithColumns = new Common.Editors.EditorData(infoRow["Filter Columns"].ToString());

			if (infoRow["New Values"].ToString() == "YES") properties.NewValues = NewValuesEnum.INCLUDING;
			if (infoRow["New Values"].ToString() == "NO") properties.NewValues = NewValuesEnum.EXCLUDING;

			if (infoRow["Row Movement"].ToString() == "ENABLED") properties.EnableRowMovement = true;
			if (infoRow["Row Movement"].ToString() == "DISABLED") properties.EnableRowMovement = false;

            // The snapshot is taken after every general value is set; physical attributes are not
            // part of it.
            properties_original = (MaterializedViewLogProperties) properties.Clone();
		    LogTable = infoRow["Log Table"].ToString();

            // Physical attributes come from a separate trl at the same location, with its cache
            // cleared first so the row is read fresh.
            TablePhysicalInfoTrl tablePhysicalInfoTrl = new TablePhysicalInfoTrl(Trl.Location, Trl.Connection);
            tablePhysicalInfoTrl.InvalidateCache();

            physical_properties.LoadPhysicalAttributes(tablePhysicalInfoTrl.FastTable.Rows[0]);
        }

		protected override bool HandleType(ITrl trl)
		{
            // Only logs on this form's own connection are handled.
            return (trl.Connection == this.Connection) && (trl is MaterializedViewLogTrl);
		}

		protected override void Dispose(bool disposing)
		{
		    if (disposing)
		    {
		        if (components != null)
		        {
                    // Unregistering happens only on the disposing path when components is not
                    // null.
                    this.UnregisterObject(properties);
                    this.UnregisterObject(physical_properties);
                    components.Dispose();
                }
            }
			
            base.Dispose(disposing);
		}

        public override ScriptInfo GetScript()
        {
            ScriptInfo script = new ScriptInfo();
            // Any error leaves the script with no SQL at all.
            CheckForErrors(script);

            if (script.Errors.Count == 0)
            {
                if (this.IsCreate || this.IsCreateLike)
                {
                    NotificationInfo createScript = new NotificationInfo(ObjectActivity.Create, this.Trl);

                    // Example output start: CREATE MATERIALIZED VIEW LOG, then ON "SCOTT"."EMP" on
                    // its own line; each option that is not Default adds its own line after it.
                    createScript.Append("CREATE MATERIALIZED VIEW LOG\n");
                    createScript.Append(string.Format("ON \"{0}\".\"{1}\"\n", properties.Schema.Name, properties.OnTable.Name));
                    if (properties.Logging != LoggingEnum.Default)
                    {
                        createScript.Append(string.Format("{0}\n", properties.Logging.ToString()));
                    }
                    if (properties.Cache != CacheEnum.Default)
                    {
                        createScript.Append(string.Format("{0}\n", properties.Cache.ToString()));
                    }

                    // Physical storage clauses follow logging and cache, before row movement and
                    // parallel.
                    createScript.Append(physical_properties.GetCreateSql());
                    if (properties.EnableRowMovement)
                    {
                        createScript.Append("ENABLE ROW MOVEMENT\n");
                    }
                    if (properties.Parallel != ParallelEnum.Default)
                    {
                        createScript.Append(properties.Parallel.ToString());
                        // Example: PARALLEL with degree "8" writes "PARALLEL 8"; a degree of
                        // "Default" writes just "PARALLEL".
                        if (properties.Parallel == ParallelEnum.PARALLEL && properties.ParallelDegree != "Default")
                        {
                            createScript.Append(string.Format(" {0}", properties.ParallelDegree));
                        }
                        createScript.Append("\n");
                    }

                    // The partition clause comes before the WITH clause.
                    createScript.Append(partition_properties.AttrPartition.GetCreateSQL());

                    // The WITH line is written if any flag is set or a column list exists.
                    // Example: primary key and row id set with columns "A, B" give "WITH PRIMARY
                    // KEY, ROWID(A, B)".
                    if (properties.WithObjectId || properties.WithPrimaryKey || properties.WithRowId || properties.WithSequence || !string.IsNullOrEmpty(properties.WithColumns.ToStringValue))
                    {
                        createScript.Append("WITH ");
                        StringCollection collection = new StringCollection();
                        if (properties.WithObjectId)
                        {
                            collection.Add("OBJECT ID");
                        }
                        if (properties.WithPrimaryKey)
                        {
                            collection.Add("PRIMARY KEY");
                        }
                        if (properties.WithRowId)
                        {
                            collection.Add("ROWID");
                        }
                        if (properties.WithSequence)
                        {
                            collection.Add("SEQUENCE");
                        }
                        string[] stringArray = new string[collection.Count];
                        collection.CopyTo(stringArray, 0);
                        createScript.Append(string.Join(", ", stringArray));
                        if (!string.IsNullOrEmpty(properties.WithColumns.ToStringValue))
                        {
                            createScript.Append(string.Format("({0})", properties.WithColumns.ToString()));
                        }
                        createScript.Append("\n");
                    }
                    if (properties.NewValues != NewValuesEnum.Default)
                    {
                        createScript.Append(string.Format("{0} NEW VALUES", properties.NewValues.ToString()));
                    }

                    // One terminator closes the whole CREATE statement.
                    createScript.Append(";\n");
                    script.NotificationInfo.Add(createScript);
                }
                else
                {
                    NotificationInfo alterScript = new NotificationInfo(ObjectActivity.Alter, this.Trl);

                    // IsEquals decides whether this ALTER statement is written at all; when it
                    // returns true, neither these clauses nor the physical alter SQL appear.
                    if (!properties.IsEquals(properties_original))
                    {
                        alterScript.Append("ALTER MATERIALIZED VIEW LOG\n");
                        alterScript.Append(string.Format("ON \"{0}\".\"{1}\"\n", properties.Schema.Name, properties.OnTable.Name));
                        // Logging and cache are written only when they are not Default and differ
                        // from the loaded value.
                        if (properties.Logging != LoggingEnum.Default && properties.Logging != properties_original.Logging)
                        {
                            alterScript.Append(string.Format("{0}\n", properties.Logging.ToString()));
                        }
                        if (properties.Cache != CacheEnum.Default && properties.Cache != properties_original.Cache)
                        {
                            alterScript.Append(string.Format("{0}\n", properties.Cache.ToString()));
                        }
                        // A change in either direction produces an ENABLE or DISABLE clause.
                        if (properties.EnableRowMovement && (properties.EnableRowMovement != properties_original.EnableRowMovement))
                        {
                            alterScript.Append("ENABLE ROW MOVEMENT\n");
                        }
                        else if (!properties.EnableRowMovement && (properties.EnableRowMovement != properties_original.EnableRowMovement))
                        {
                            alterScript.Append("DISABLE ROW MOVEMENT\n");
                        }
                        // Example: loaded PARALLEL 4, now PARALLEL 8, writes "PARALLEL 8"; now
                        // PARALLEL with degree "Default" writes just "PARALLEL"; a move to Default
                        // writes nothing.
                        if (properties.Parallel != ParallelEnum.Default && (properties.Parallel != properties_original.Parallel || (properties.Parallel == ParallelEnum.PARALLEL && properties.ParallelDegree != properties_original.ParallelDegree)))
                        {
                            alterScript.Append(properties.Parallel.ToString());
                            if (properties.Parallel == ParallelEnum.PARALLEL && properties.ParallelDegree != "Default" && properties.ParallelDegree != properties_original.ParallelDegree)
                            {
                                alterScript.Append(string.Format(" {0}", properties.ParallelDegree));
                            }
                            alterScript.Append("\n");
                        }
                        // Each flag that is set now but was not set when loaded is listed after ADD.
                        // The column list is appended when its text changed.
                        if ((properties.WithObjectId && !properties_original.WithObjectId) || (properties.WithPrimaryKey && !properties_original.WithPrimaryKey) || (properties.WithRowId && !properties_original.WithRowId) || (properties.WithSequence && !properties_original.WithSequence) || properties.WithColumns.ToStringValue != properties_original.WithColumns.ToStringValue)
                        {
                            // Flags that were set when loaded and are now cleared are not written,
                            // so nothing is ever dropped here.
                            alterScript.Append("ADD ");
                            StringCollection withCollection = new StringCollection();
                            if (properties.WithObjectId && !properties_original.WithObjectId)
                            {
                                withCollection.Add("OBJECT ID");
                            }
                            if (properties.WithPrimaryKey && !properties_original.WithPrimaryKey)
                            {
                                withCollection.Add("PRIMARY KEY");
                            }
                            if (properties.WithRowId && !properties_original.WithRowId)
                            {
                                withCollection.Add("ROWID");
                            }
                            if (properties.WithSequence && !properties_original.WithSequence)
                            {
                                withCollection.Add("SEQUENCE");
                            }
                            string[] withStrings = new string[withCollection.Count];
                            withCollection.CopyTo(withStrings, 0);
                            alterScript.Append(string.Join(", ", withStrings));
                            // The list is written whole, in parentheses, whenever its text differs
                            // from the loaded text.
                            if (properties.WithColumns.ToStringValue != properties_original.WithColumns.ToStringValue)
                            {
                                alterScript.Append(string.Format("({0})", properties.WithColumns.ToString()));
                            }
                            alterScript.Append("\n");
                        }
                        if (properties.NewValues != NewValuesEnum.Default && properties.NewValues != properties_original.NewValues)
                        {
                            alterScript.Append(string.Format("{0} NEW VALUES", properties.NewValues.ToString()));
                        }

                        // Physical changes go last, just before the statement's terminator.
                        alterScript.Append(physical_properties.GetAlterSql());
                        alterScript.Append(";\n");
                    }
                    // Shrink is a second, separate statement, written only when both shrink and
                    // row movement are on, whether or not anything else changed; COMPACT and
                    // CASCADE follow in that order.
                    if (properties.ShrinkSpace && properties.EnableRowMovement)
                    {
                        alterScript.Append("ALTER MATERIALIZED VIEW LOG\n");
                        alterScript.Append(string.Format("ON \"{0}\".\"{1}\"\n", properties.Schema.Name, properties.OnTable.Name));
                        alterScript.Append("SHRINK SPACE");
                        if (properties.CompactOnly)
                        {
                            alterScript.Append(" COMPACT");
                        }
                        if (properties.Cascade)
                        {
                            alterScript.Append(" CASCADE");
                        }
                        alterScript.Append(";\n");
                    }
                    // The alter notification is added even when neither statement was written.
                    script.NotificationInfo.Add(alterScript);
                }
            }

            return script;
        }
		private bool IsDefault(string value)
		{
            // Null, empty and the literal "Default" all count as default.
            if ((value == "Default") || string.IsNullOrEmpty(value))
			{
				return true;
			}

            return false;
		}

		private void CheckForErrors(ScriptInfo script)
		{
            // A missing table object and a table with an empty name raise the same error, which
            // points to the OnTable row of the general page's grid.
            if ((this.properties.OnTable == null) || (string.IsNullOrEmpty(this.properties.OnTable.Name)))
            {
                ScriptError error = new ScriptError(Global.GetString("Missing Table Name"), Global.GetString("You need to enter a name"), this.doeGeneralPage, this.livePropertyGrid1, "OnTable");
                script.Errors.Add(error);
            }
        }

        public string MaterializedViewName()
        {
            // Reads OnTable at call time, so the result follows the table currently chosen.
            return properties.OnTable.Name;
        }
    }
}
