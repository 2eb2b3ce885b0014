/*
 * Edits a list of versioned data definitions and previews what each one returns. Each version
 * holds either SQL text or the name of an ODBC schema collection, with a parameter list and a flag
 * for setting the schema first. An optional item list on the left selects a DataDefinitionItem,
 * whose definition is copied into the version combo. Picking a version loads its text, parameters
 * and flags into the editor and bar. SaveChanges writes that state back into currentVersion, so
 * every switch must save the outgoing version before the next one is loaded. Host code supplies
 * parameter names and values through events, and Execute runs either GetSchema or the SQL and
 * shows the first table in the grid.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using NJFLib.Controls;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Grid;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Gui.Dialogs;
using Quest.Toad.Processing;
using Quest.Toad.Util;
using Quest.Toad.Util.Iterators;

#endregion

namespace Quest.Toad.Odbc.Scheme.Editor {
    /// <summary>
    /// State lives in three places: the DataVersion objects in repositoryVersion.Items, the
    /// currentVersion/currentItem fields, and the bar and editor controls. Several handlers are
    /// detached and reattached around changes so that one change causes exactly one load.
    /// </summary>
    public sealed class DataDefinitionControl: BaseUserControl {
        #region Events

        /// <summary>
        /// Keys for the component's Events list, so a handler slot only exists once someone
        /// subscribes; code checks Events[key] != null to know whether the host listens.
        /// </summary>
        private static readonly object executedEvent = new object();
        private static readonly object executeParameterEvent = new object();
        private static readonly object availableParameterEvent = new object();
        private static readonly object selectedItemChangedEvent = new object();

        /// <summary>
        /// Passed to SelectedItemChanged; CurrentItem is null when the list ends up with no
        /// selection, e.g. after the last item is removed.
        /// </summary>
        public sealed class SelectedItemChangedArgs {
            public readonly DataDefinitionItem CurrentItem;

            internal SelectedItemChangedArgs(DataDefinitionItem item) {
                CurrentItem = item;
            }
        }

        /// <summary>
        /// Raised just before execution; the handler fills Parameters with name/value pairs that
        /// currentVersion.GetParameters turns into the argument array.
        /// </summary>
        public sealed class ExecuteParameterArgs {
            public readonly DataDefinitionItem CurrentItem;
            private Dictionary<string, object> parameters;

            internal ExecuteParameterArgs(DataDefinitionItem item) {
                CurrentItem = item;
            }

            /// <summary>
            /// Created lazily, so a handler can add entries directly; if a handler sets it to null,
            /// the next read returns a fresh empty dictionary, so executeItem_ItemClick never
            /// receives null here.
            /// </summary>
            public Dictionary<string, object> Parameters {
                get {
                    if (parameters == null) {
                        parameters = new Dictionary<string, object>();
                    }
                    return parameters;
                }
                set { parameters = value; }
            }
        }

        /// <summary>
        /// Asks the host which parameter names are offered for CurrentItem; leaving Parameters null
        /// means none are offered.
        /// </summary>
        public sealed class AvailableParameterArgs {
            public readonly DataDefinitionItem CurrentItem;
            private string[] parameters;

            internal AvailableParameterArgs(DataDefinitionItem item) {
                CurrentItem = item;
            }

            public string[] Parameters {
                get { return parameters; }
                set { parameters = value; }
            }
        }

        #endregion

        #region Delegates

        public delegate void AvailableParameterHandler(object sender, AvailableParameterArgs args);

        public delegate void ExecuteParameterHandler(object sender, ExecuteParameterArgs args);

        /// <summary>
        /// Returns the item to append to the selection list; returning null cancels the add.
        /// </summary>
        public delegate DataDefinitionItem NewItemHandler(object sender, EventArgs args);

        public delegate void SelectedItemChangedHandler(object sender, SelectedItemChangedArgs args);

        #endregion

        #region Constructor

        public DataDefinitionControl() {
            InitializeComponent();
            // Indices point into the shared Global.ImageList.
            barManager.Images = Global.ImageList;
            executeItem.ImageIndex = 117;
            useSqlItem.ImageIndex = 198;
            addItem.ImageIndex = 62;
            removeItem.ImageIndex = 7;
            // Item-list mode is the default; the DataDefinition setter hides these again for
            // single-definition mode.
            selectionPanel.Visible = selectionSplitter.Visible = true;
            // Wired here rather than in InitializeComponent; the DataDefinitions setter and
            // addItem_ItemClick detach and reattach it while filling the list.
            selectionList.SelectedIndexChanged += selectionList_SelectedIndexChanged;
            // The result pane stays collapsed until an execution produces a FastTable.
            resultSplitter.Collapse();
        }
        #endregion

        #region Fields

        /// <summary>
        /// Version currently shown in the editor, or null before the first load and briefly during
        /// reloads; SaveChanges writes only into this object, so it must still point to the
        /// outgoing version when SaveChanges runs.
        /// </summary>
        private DataVersion currentVersion;
        /// <summary>
        /// Item selected in the list whose Definition receives saved edits; stays null in
        /// single-definition mode.
        /// </summary>
        private DataDefinitionItem currentItem;
        /// <summary>
        /// Backing value for AllowSetSchema; it is applied to setSchemaFirstItem on every version
        /// load.
        /// </summary>
        private bool allowSetSchema;
        // Events
        public event EventHandler Executed {
            add { Events.AddHandler(executedEvent, value); }
            remove { Events.RemoveHandler(executedEvent, value); }
        }

        public event ExecuteParameterHandler ExecuteParameter {
            add { Events.AddHandler(executeParameterEvent, value); }
            remove { Events.RemoveHandler(executeParameterEvent, value); }
        }

        public event AvailableParameterHandler AvailableParameter {
            add { Events.AddHandler(availableParameterEvent, value); }
            remove { Events.RemoveHandler(availableParameterEvent, value); }
        }

        public event SelectedItemChangedHandler SelectedItemChanged {
            add { Events.AddHandler(selectedItemChangedEvent, value); }
            remove { Events.RemoveHandler(selectedItemChangedEvent, value); }
        }

        /* GETTABLE PROPERTIES */

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataDefinitionItem SelectedItem {
            get { return currentItem; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IConnection Connection {
            // Shared with the editor; execution needs it non-null, otherwise Execute only clears
            // the grid.
            get { return editorControl.Connection; }
            set { editorControl.Connection = value; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> PreviewColumns {
            // If the grid holds no FastTable yet, this runs a full execution first, which saves
            // edits, may show the SQL confirmation dialog and queries the database; an empty list
            // means execution produced no table.
            get {
                var columns = new List<string>();
                FastTable previewResults = grid.DataSource as FastTable;
                if (previewResults == null) {
                    executeItem_ItemClick(null, null);
                    previewResults = grid.DataSource as FastTable;
                }
                if (previewResults != null) {
                    foreach (FastColumn column in previewResults.Columns) {
                        columns.Add(column.ColumnName);
                    }
                }
                return columns;
            }
        }

        /* SETTABLE PROPERTIES */

        [DefaultValue(true)]
        public bool AllowOdbc {
            // When this is hidden, SaveChanges always stores DataTypeEnum.Sql, because the Schema
            // type needs AllowOdbc to be true.
            get { return useSqlItem.Visibility == BarItemVisibility.Always; }
            set { useSqlItem.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never; }
        }

        private bool allowParameters = true;

        [DefaultValue(true)]
        public bool AllowParameters {
            get { return allowParameters; }
            // SaveChanges runs first so currentVersion.DataType reflects the SQL toggle before
            // visibility is decided. Parameter items are shown only if parameters are allowed, the
            // version is SQL and an AvailableParameter handler exists. Other methods assign this
            // property to itself just to re-run this check.
            set {
                allowParameters = value;
                SaveChanges();
                parameterLabelItem.Visibility = parameterItem.Visibility = allowParameters && currentVersion != null
                                                                           && currentVersion.DataType == DataTypeEnum.Sql
                                                                           && Events[availableParameterEvent] != null
                                                                               ? BarItemVisibility.Always
                                                                               : BarItemVisibility.Never;
            }
        }

        [DefaultValue(false)]
        public bool AllowSetSchema {
            get { return allowSetSchema; }
            // With no version loaded only the flag is stored; versionItem_EditValueChanged
            // reapplies it when a version is loaded.
            set {
                allowSetSchema = value;
                if (currentVersion != null) {
                    setSchemaFirstItem.Visibility = allowSetSchema && currentVersion.DataType == DataTypeEnum.Sql
                                                        ? BarItemVisibility.Always
                                                        : BarItemVisibility.Never;
                }
            }
        }

        [DefaultValue(false)]
        public bool AllowAdd {
            // Add and remove buttons start hidden in InitializeComponent, matching the false
            // defaults.
            get { return addItem.Visibility == BarItemVisibility.Always; }
            set { addItem.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never; }
        }

        [DefaultValue(false)]
        public bool AllowRemove {
            get { return removeItem.Visibility == BarItemVisibility.Always; }
            set { removeItem.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never; }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DataDefinition DataDefinition {
            // Saves pending edits, then puts the same DataVersion objects held by the combo into a
            // new definition and sorts them using DataVersion's own ordering.
            get {
                SaveChanges();
                DataDefinition definition = new DataDefinition();
                foreach (DataVersion version in repositoryVersion.Items) {
                    definition.Versions.Add(version);
                }
                definition.Versions.Sort();
                return definition;
            }
            set {
                // Single-definition mode: the list is hidden and currentItem stays null, so edits
                // reach the caller only through this getter.
                selectionPanel.Visible = selectionSplitter.Visible = false;
                AssignDefinition(value);
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<DataDefinitionItem> DataDefinitions {
            get {
                // SaveItemChanges first writes the shown definition into the selected item, so the
                // returned items include unsaved edits.
                SaveItemChanges();
                List<DataDefinitionItem> items = new List<DataDefinitionItem>();
                foreach (DataDefinitionItem item in selectionList.Items) {
                    items.Add(item);
                }
                return items;
            }
            set {
                // Items are appended to whatever the list already holds; the selection handler is
                // detached during the loop so it runs once at the end rather than per add.
                selectionPanel.Visible = selectionSplitter.Visible = true;
                selectionList.SelectedIndexChanged -= selectionList_SelectedIndexChanged;
                foreach (DataDefinitionItem item in value) {
                    selectionList.Items.Add(item);
                }
                selectionList.SelectedIndexChanged += selectionList_SelectedIndexChanged;
                selectionList_SelectedIndexChanged(null, null);
            }
        }


        /// <summary>
        /// The DataDefinition getter builds a new definition object, so the item always receives a
        /// fresh one holding the combo's version objects.
        /// </summary>
        private void SaveItemChanges() {
            SaveChanges();
            if (currentItem != null) {
                currentItem.Definition = DataDefinition;
            }
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Loads a definition into the version combo. The combo handler is detached so setting
        /// EditValue does not load a half-filled list. currentVersion is cleared so the SaveChanges
        /// inside the final load does not write the old editor text into a version of the previous
        /// definition. Each version is copied with the DataVersion copy constructor, so edits stay
        /// on the copies until read back through DataDefinition.
        /// </summary>
        private void AssignDefinition(DataDefinition value) {
            versionItem.EditValueChanged -= versionItem_EditValueChanged;
            repositoryVersion.Items.Clear();
            currentVersion = null;
            if (value != null) {
                foreach (DataVersion version in new IterReverse(value.Versions)) {
                    repositoryVersion.Items.Add(new DataVersion(version));
                }
            }
            // A null or empty definition still gets one blank version, so a version is always
            // selectable.
            if (repositoryVersion.Items.Count == 0) {
                repositoryVersion.Items.Add(new DataVersion());
            }
            versionItem.EditValue = repositoryVersion.Items[0];
            versionItem.EditValueChanged += versionItem_EditValueChanged;
            // Invoked directly because the handler was detached when EditValue was set.
            versionItem_EditValueChanged(null, null);
        }

        /// <summary>
        /// Writes editor text, SQL/ODBC choice, set-schema flag and parameter list into
        /// currentVersion; does nothing when no version is loaded.
        /// </summary>
        private void SaveChanges() {
            if (currentVersion != null) {
                currentVersion.SqlOrSchema = editorControl.Editor.Document.Text;
                currentVersion.DataType = AllowOdbc && !useSqlItem.Down ? DataTypeEnum.Schema : DataTypeEnum.Sql;
                // The flag is kept only while its button is visible, which requires AllowSetSchema
                // and SQL type; otherwise it is reset to false.
                if (setSchemaFirstItem.Visibility == BarItemVisibility.Always) {
                    currentVersion.SetSchemaFirst = setSchemaFirstItem.Down;
                }
                else {
                    currentVersion.SetSchemaFirst = false;
                }
                if (currentVersion.DataType == DataTypeEnum.Schema) {
                    // Case-insensitive check: an ODBC entry whose text starts with "select" or
                    // "show", e.g. "SELECT * FROM t", prompts the user to switch to SQL.
                    if (currentVersion.SqlOrSchema.StartsWith("select", StringComparison.InvariantCultureIgnoreCase)
                        || currentVersion.SqlOrSchema.StartsWith("show", StringComparison.InvariantCultureIgnoreCase)) {
                        if (
                            ConfirmationForm.Show(ConfirmationButtons.YesNo, Global.ApplicationTitle,
                                                  Global.GetString(
                                                      "Your text looks like a SQL query. Do you want to switch from using ODBC to SQL for fetching the data?")) ==
                            DialogResult.Yes) {
                            currentVersion.DataType = DataTypeEnum.Sql;
                            // Pressing the toggle before the self-assignments matters: the
                            // AllowParameters setter calls SaveChanges again, which now reads SQL
                            // from the toggle and does not prompt a second time.
                            useSqlItem.Down = true;
                            AllowParameters = AllowParameters;
                            AllowSetSchema = AllowSetSchema;
                        }
                    }
                }
                // Cleared and refilled so the version's list matches the combo's order, including
                // removals.
                currentVersion.Parameters.Clear();
                foreach (string parameter in repositoryParameter.Items) {
                    currentVersion.Parameters.Add(parameter);
                }
            }
        }

        /// <summary>
        /// Plus asks for a minimum version and either selects an existing version with that minimum
        /// or adds a new empty SQL version. Delete removes the current version. Both paths detach
        /// the combo handler while editing the list and then load the result once.
        /// </summary>
        private void repositoryVersion_ButtonClick(object sender, ButtonPressedEventArgs e) {
            if (e.Button.Kind == ButtonPredefines.Plus) {
                string minVersion =
                    LineInputForm.Show(Global.ApplicationTitle,
                                       Global.GetString(
                                           "Enter minimum version for this new entry. Leave empty for no minimum version. (Use format Major.Minor.Patch)"),
                                       String.Empty);
                // Null means the dialog was cancelled; an empty or blank string means no minimum
                // version.
                if (minVersion != null) {
                    SaveChanges();
                    versionItem.EditValueChanged -= versionItem_EditValueChanged;
                    minVersion = minVersion.Trim();
                    DatabaseVersion version;
                    if (!String.IsNullOrEmpty(minVersion)) {
                        version = new DatabaseVersion(minVersion.Trim());
                    }
                    else {
                        version = null;
                    }
                    // Versions with empty text are dropped during the search. A version whose
                    // minimum equals the entered one is selected instead of adding a duplicate;
                    // for example, entering nothing selects an existing entry that has no minimum.
                    foreach (DataVersion dataVersion in new IterIsolate(repositoryVersion.Items)) {
                        if (String.IsNullOrEmpty(dataVersion.SqlOrSchema)) {
                            repositoryVersion.Items.Remove(dataVersion);
                        }
                        else if ((dataVersion.MinimumVersion == null && version == null)
                                 || (version != null && version.Equals(dataVersion.MinimumVersion))) {
                            versionItem.EditValue = dataVersion;
                            versionItem.EditValueChanged += versionItem_EditValueChanged;
                            versionItem_EditValueChanged(null, null);
                            return;
                        }
                    }
                    // Only reached when no match was found; the new entry becomes the selection at
                    // once.
                    repositoryVersion.Items.Add(versionItem.EditValue = new DataVersion(version, DataTypeEnum.Sql, null));
                    versionItem.EditValueChanged += versionItem_EditValueChanged;
                    versionItem_EditValueChanged(null, null);
                }
            }
            else if (e.Button.Kind == ButtonPredefines.Delete) {
                versionItem.EditValueChanged -= versionItem_EditValueChanged;
                // currentVersion is cleared after removal so the reload's SaveChanges does not
                // write into the removed version; if the list is now empty, the reload creates a
                // blank version.
                if (currentVersion != null) {
                    repositoryVersion.Items.Remove(currentVersion);
                    if (repositoryVersion.Items.Count > 0) {
                        versionItem.EditValue = repositoryVersion.Items[0];
                    }
                    currentVersion = null;
                }
                versionItem.EditValueChanged += versionItem_EditValueChanged;
                versionItem_EditValueChanged(null, null);
            }
        }

        /// <summary>
        /// Runs the current version and shows its first table in the grid. Edits are saved first so
        /// the editor text is what runs, and the grid is cleared so a failed run leaves no stale
        /// result.
        /// </summary>
        private void executeItem_ItemClick(object sender, ItemClickEventArgs e) {
            SaveChanges();
            grid.DataSource = null;
            // Without a version or connection nothing runs, and the grid stays empty.
            if (currentVersion != null && Connection!= null) {
                Dictionary<string, object> parameters = null;
                var parameterHandler = (ExecuteParameterHandler) Events[executeParameterEvent];
                if (parameterHandler != null) {
                    var args = new ExecuteParameterArgs(currentItem);
                    parameterHandler(this, args);
                    parameters = args.Parameters;
                }
                // Parameters is null when no ExecuteParameter handler is subscribed, and
                // GetParameters receives that null.
                object[] parameterArray = currentVersion.GetParameters(parameters);
                switch (currentVersion.DataType) {
                    case DataTypeEnum.Schema:
                        string dataType = currentVersion.SqlOrSchema;
                        DataTable results = null;
                        OdbcConnection connection = (OdbcConnection) Connection.Db(ConnectionType.Data);
                        object syncObject = ((Quest.Toad.Db.Connection) Connection).SyncObject(connection);
                        // The data connection is used under its sync object; the finally below
                        // releases both the lock and the connection even when GetSchema throws.
                        Lock.Acquire(syncObject);
                        try {
                            // With no parameters, the "%" restriction is tried first in position
                            // one, then in position two if that returns no rows or throws. Only if
                            // the second attempt throws is the collection read without
                            // restrictions.
                            if (parameterArray == null || parameterArray.Length == 0) {
                                try {
                                    results = connection.GetSchema(dataType, new string[] {"%"});
                                    if (results.Rows.Count == 0) {
                                        results = connection.GetSchema(dataType, new string[] {null, "%"});
                                    }
                                }
                                catch (OdbcException) {
                                    try {
                                        results = connection.GetSchema(dataType, new string[] {null, "%"});
                                    }
                                    catch (OdbcException) {
                                        results = connection.GetSchema(dataType);
                                    }
                                }
                            }
                            else if (parameterArray.Length == 1) {
                                try {
                                    results = connection.GetSchema(dataType, new string[] {parameterArray[0].ToString()});
                                    if (results.Rows.Count == 0) {
                                        results = connection.GetSchema(dataType,
                                                                       new string[] {null, parameterArray[0].ToString()});
                                    }
                                }
                                catch (OdbcException) {
                                    try {
                                        results = connection.GetSchema(dataType,
                                                                       new string[] {null, parameterArray[0].ToString()});
                                    }
                                    catch (OdbcException) {
                                        results = connection.GetSchema(dataType);
                                    }
                                }
                            }
                            else if (parameterArray.Length == 2) {
                                results = connection.GetSchema(dataType,
                                                               new string[]
                                                               {parameterArray[0].ToString(), null, parameterArray[1].ToString()});
                                if (results.Rows.Count == 0) {
                                    results = connection.GetSchema(dataType,
                                                                   new string[]
                                                                   {
                                                                       null, parameterArray[0].ToString(),
                                                                       parameterArray[1].ToString()
                                                                   });
                                }
                            }
                        }
                        finally {
                            Lock.Release(syncObject);
                            Connection.Release(connection);
                        }
                        if (results != null) {
                            grid.DataSource = new FastTable(results);
                        }
                        else {
                            grid.DataSource = null;
                        }
                        break;
                    case DataTypeEnum.Sql:
                        // SQL runs on the Internal connection, which the finally block below
                        // releases.
                        IDbConnection connection2 = editorControl.Connection.Db(ConnectionType.Internal);
                        try {
                            // The schema is changed only if the flag is set and the host supplied
                            // a "Schema" value, or else a "Database" value; the value is cast to
                            // string.
                            if (currentVersion.SetSchemaFirst && parameters != null) {
                                if (parameters.ContainsKey("Schema")) {
                                    editorControl.Connection.ChangeSchema(connection2, (string) parameters["Schema"]);
                                }
                                else if (parameters.ContainsKey("Database")) {
                                    editorControl.Connection.ChangeSchema(connection2, (string)parameters["Database"]);
                                }
                            }
                            // With parameters, a single statement runs through an adapter with
                            // ReadRows set to 50. Otherwise the text is run as a script.
                            if (parameterArray != null) {
                                FastTable result = new FastTable();
                                IFastDataAdapter dataAdapter = editorControl.Connection.Adapter(connection2, currentVersion.SqlOrSchema, parameterArray);
                                dataAdapter.ReadRows = 50;
                                dataAdapter.Fill(result);
                                grid.DataSource = result;
                            }
                            else {
                                ScriptEngine engine = new ScriptEngine(editorControl.Connection, connection2);
                                // The first failing command's exception is rethrown, and the loop
                                // stops at the first command that returns a FastTable.
                                foreach (CommandResult result in engine.ExecuteScript(currentVersion.SqlOrSchema)) {
                                    if (result.Exception != null) {
                                        throw result.Exception;
                                    }
                                    FastTable resultTable = result.Result as FastTable;
                                    if (resultTable != null) {
                                        grid.DataSource = resultTable;
                                        break;
                                    }
                                }
                            }
                        }
                        finally {
                            editorControl.Connection.Release(connection2);
                        }
                        break;
                }
            }
            // Executed fires only when a table is shown, and its handler receives null EventArgs.
            if (grid.DataSource is FastTable) {
                if (resultSplitter.IsCollapsed) {
                    resultSplitter.Expand();
                }
                var handler = (EventHandler) Events[executedEvent];
                if (handler != null) {
                    handler(this, null);
                }
            }
        }

        /// <summary>
        /// Handles a new selection in the version combo. SaveChanges runs while currentVersion
        /// still points to the outgoing version, and only then is the new one loaded. The handler
        /// detaches itself while it works, because the property assignments below can run
        /// SaveChanges and change controls.
        /// </summary>
        private void versionItem_EditValueChanged(object sender, EventArgs e) {
            SaveChanges();
            versionItem.EditValueChanged -= versionItem_EditValueChanged;
            if (repositoryVersion.Items.Count == 0) {
                // Only reached when the list is empty; a blank version is created so
                // currentVersion is never null after this.
                repositoryVersion.Items.Add(currentVersion = new DataVersion());
            }
            else {
                currentVersion = (DataVersion) versionItem.EditValue;
            }
            editorControl.Editor.Document.Text = currentVersion.SqlOrSchema;
            repositoryParameter.Items.Clear();
            List<string> parameters = currentVersion.Parameters;
            foreach (string parameter in parameters) {
                repositoryParameter.Items.Add(parameter);
            }
            setSchemaFirstItem.Down = currentVersion.SetSchemaFirst;
            useSqlItem.Down = currentVersion.DataType == DataTypeEnum.Sql;
            var handler = (AvailableParameterHandler) Events[availableParameterEvent];
            // A version with no stored parameters is offered the host's names; they are saved into
            // the version at the next SaveChanges.
            if (parameters.Count == 0 && handler != null) {
                AvailableParameterArgs args = new AvailableParameterArgs(currentItem);
                handler(this, args);
                if (args.Parameters != null) {
                    foreach (string s in args.Parameters) {
                        repositoryParameter.Items.Add(s);
                    }
                }
            }
            if (repositoryParameter.Items.Count > 0) {
                // The last parameter is preselected, so Plus inserts after the end by default.
                parameterItem.EditValue = repositoryParameter.Items[repositoryParameter.Items.Count - 1];
            }
            // Self-assignments re-run the visibility checks for the newly loaded version.
            AllowParameters = AllowParameters;
            AllowSetSchema = AllowSetSchema;
            versionItem.EditValueChanged += versionItem_EditValueChanged;
        }

        /// <summary>
        /// SaveItemChanges writes the edits into the previous item first. If nothing is selected
        /// now, the editor keeps showing the last definition, but with currentItem null, later
        /// edits are saved to no item.
        /// </summary>
        private void selectionList_SelectedIndexChanged(object sender, EventArgs e) {
            SaveItemChanges();
            // Compared before currentItem is replaced; the event fires only when the selected
            // reference differs.
            bool changed = !(selectionList.SelectedItem == currentItem);
            currentItem = (DataDefinitionItem) selectionList.SelectedItem;
            if (currentItem != null) {
                AssignDefinition(currentItem.Definition);
            }
            var handler = (SelectedItemChangedHandler) Events[selectedItemChangedEvent];
            if (changed && handler != null) {
                handler(this, new SelectedItemChangedArgs(currentItem));
            }
        }

        /// <summary>
        /// currentItem is cleared before the direct handler call, so SaveItemChanges does not write
        /// into the removed item; the handler then loads whatever the list now selects.
        /// </summary>
        private void removeItem_ItemClick(object sender, ItemClickEventArgs e) {
            if (selectionList.SelectedItem != null) {
                versionItem.EditValueChanged -= versionItem_EditValueChanged;
                selectionList.Items.Remove(selectionList.SelectedItem);
                currentItem = null;
                versionItem.EditValueChanged += versionItem_EditValueChanged;
                selectionList_SelectedIndexChanged(null, null);
            }
        }

        /// <summary>
        /// The selection handler is detached while adding and selecting, then called once: it saves
        /// the previously selected item and loads the new one.
        /// </summary>
        private void addItem_ItemClick(object sender, ItemClickEventArgs e) {
            if (NewItem != null) {
                DataDefinitionItem item = NewItem(sender, new EventArgs());
                if (item != null) {
                    selectionList.SelectedIndexChanged -= selectionList_SelectedIndexChanged;
                    selectionList.Items.Add(item);
                    selectionList.SelectedItem = item;
                    selectionList.SelectedIndexChanged += selectionList_SelectedIndexChanged;
                    selectionList_SelectedIndexChanged(null, null);
                }
            }
        }

        /// <summary>
        /// A plain delegate field, not an event; the Add button does nothing while it is null.
        /// </summary>
        public NewItemHandler NewItem;

        /// <summary>
        /// Plus only works when an AvailableParameter handler exists and offers at least one name;
        /// Delete works on its own. Changes reach the version only at the next SaveChanges.
        /// </summary>
        private void repositoryParameter_ButtonClick(object sender, ButtonPressedEventArgs e) {
            var handler = (AvailableParameterHandler) Events[availableParameterEvent];
            if (e.Button.Kind == ButtonPredefines.Plus && handler != null) {
                AvailableParameterArgs args = new AvailableParameterArgs(currentItem);
                handler(this, args);
                if (args.Parameters != null && args.Parameters.Length > 0) {
                    // Built here as a read-only combo embedded in the confirmation dialog, with
                    // the first entry preselected.
                    ComboBoxEdit comboSelect = new ComboBoxEdit();
                    comboSelect.Properties.Sorted = true;
                    comboSelect.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
                    foreach (string parameter in args.Parameters) {
                        comboSelect.Properties.Items.Add(parameter);
                    }
                    comboSelect.EditValue = comboSelect.Properties.Items[0];
                    if (
                        ConfirmationForm.Show(Confirmations.OK, ConfirmationButtons.OKCancel, SystemIcons.Question,
                                              Global.ApplicationTitle,
                                              Global.GetString(
                                                  "Select the parameter you wish to insert after the selected parameter from the list below:"),
                                              null, comboSelect) == DialogResult.OK) {
                        int index = -1;
                        if (parameterItem.EditValue != null) {
                            index = repositoryParameter.Items.IndexOf(parameterItem.EditValue);
                        }
                        // Inserts after the selected parameter; e.g. [A,B,C] with B selected
                        // (index 1) gives [A,B,X,C]. With C selected (2+1 is not < 3) or nothing
                        // selected, the name is appended. Names already in the list are not
                        // rejected.
                        if (index >= 0 && index + 1 < repositoryParameter.Items.Count) {
                            repositoryParameter.Items.Insert(index + 1, comboSelect.EditValue);
                        }
                        else {
                            repositoryParameter.Items.Add(comboSelect.EditValue);
                        }
                    }
                }
            }
            else if (e.Button.Kind == ButtonPredefines.Delete) {
                if (parameterItem.EditValue != null) {
                    // Selection falls back to the first remaining parameter, or null when the list
                    // is empty.
                    repositoryParameter.Items.Remove(parameterItem.EditValue);
                    if (repositoryParameter.Items.Count > 0) {
                        parameterItem.EditValue = repositoryParameter.Items[0];
                    }
                    else {
                        parameterItem.EditValue = null;
                    }
                }
            }
        }

        /// <summary>
        /// Toggling SQL/ODBC re-evaluates the parameter and set-schema visibility. The
        /// AllowParameters setter saves first, which stores the new type and can trigger the SQL
        /// confirmation when switching to ODBC.
        /// </summary>
        private void useSqlItem_DownChanged(object sender, ItemClickEventArgs e) {
            AllowParameters = AllowParameters;
            AllowSetSchema = AllowSetSchema;
        }

        #endregion

        #region Designer

        private IContainer components;
        private BarManager barManager;
        private BarDockControl barDockControlTop;
        private BarDockControl barDockControlBottom;
        private BarDockControl barDockControlLeft;
        private BarDockControl barDockControlRight;
        private EditorControl editorControl;
        private PanelControl resultPanel;
        private ToadGridControl grid;
        private LabelControl resultLabel;
        private CollapsibleSplitter resultSplitter;
        private Bar bar;
        private BarButtonItem executeItem;
        private BarButtonItem useSqlItem;
        private BarStaticItem versionLabelItem;
        private BarEditItem versionItem;
        private RepositoryItemComboBox repositoryVersion;
        private CollapsibleSplitter selectionSplitter;
        private PanelControl selectionPanel;
        private LabelControl selectionLabel;
        private ListBoxControl selectionList;
        private BarButtonItem addItem;
        private BarButtonItem removeItem;
        private BarStaticItem parameterLabelItem;
        private BarEditItem parameterItem;
        private RepositoryItemComboBox repositoryParameter;
        private BarButtonItem setSchemaFirstItem;
        private RepositoryItemCheckEdit repositorySetSchema;

        /// <summary>
        /// Disposes the components container created in InitializeComponent before the base
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the bar, editor, result grid and selection panel, and wires the add, remove,
        /// execute, SQL-toggle, version and parameter handlers. setSchemaFirstItem gets no click
        /// handler; its Down state is only read in SaveChanges.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(DataDefinitionControl));
            barManager = new BarManager(components);
            bar = new Bar();
            addItem = new BarButtonItem();
            removeItem = new BarButtonItem();
            executeItem = new BarButtonItem();
            useSqlItem = new BarButtonItem();
            parameterLabelItem = new BarStaticItem();
            parameterItem = new BarEditItem();
            repositoryParameter = new RepositoryItemComboBox();
            versionLabelItem = new BarStaticItem();
            versionItem = new BarEditItem();
            repositoryVersion = new RepositoryItemComboBox();
            barDockControlTop = new BarDockControl();
            barDockControlBottom = new BarDockControl();
            barDockControlLeft = new BarDockControl();
            barDockControlRight = new BarDockControl();
            editorControl = new EditorControl();
            resultPanel = new PanelControl();
            grid = new ToadGridControl();
            resultLabel = new LabelControl();
            resultSplitter = new CollapsibleSplitter();
            selectionSplitter = new CollapsibleSplitter();
            selectionPanel = new PanelControl();
            selectionList = new ListBoxControl();
            selectionLabel = new LabelControl();
            repositorySetSchema = new RepositoryItemCheckEdit();
            setSchemaFirstItem = new BarButtonItem();
            ((ISupportInitialize) barManager).BeginInit();
            ((ISupportInitialize) repositoryParameter).BeginInit();
            ((ISupportInitialize) repositoryVersion).BeginInit();
            ((ISupportInitialize) resultPanel).BeginInit();
            resultPanel.SuspendLayout();
            ((ISupportInitialize) selectionPanel).BeginInit();
            selectionPanel.SuspendLayout();
            ((ISupportInitialize) selectionList).BeginInit();
            ((ISupportInitialize) repositorySetSchema).BeginInit();
            SuspendLayout();
            // 
            // barManager
            // 
            barManager.AllowCustomization = false;
            barManager.AllowQuickCustomization = false;
            barManager.AllowShowToolbarsPopup = false;
            barManager.Bars.AddRange(new Bar[] {bar});
            barManager.DockControls.Add(barDockControlTop);
            barManager.DockControls.Add(barDockControlBottom);
            barManager.DockControls.Add(barDockControlLeft);
            barManager.DockControls.Add(barDockControlRight);
            barManager.Form = this;
            barManager.Items.AddRange(new BarItem[] {
                executeItem, useSqlItem, versionItem, versionLabelItem, addItem, removeItem, parameterLabelItem,
                parameterItem, setSchemaFirstItem
            });
            barManager.MaxItemId = 14;
            barManager.RepositoryItems.AddRange(new RepositoryItem[] {repositoryVersion, repositoryParameter, repositorySetSchema});
            // 
            // bar
            // 
            bar.BarName = "Tabs";
            bar.DockCol = 0;
            bar.DockRow = 0;
            bar.DockStyle = BarDockStyle.Top;
            bar.LinksPersistInfo.AddRange(new LinkPersistInfo[] {
                new LinkPersistInfo(addItem),
                new LinkPersistInfo(removeItem),
                new LinkPersistInfo(executeItem, true),
                new LinkPersistInfo(useSqlItem, true),
                new LinkPersistInfo(setSchemaFirstItem),
                new LinkPersistInfo(parameterLabelItem, true),
                new LinkPersistInfo(parameterItem),
                new LinkPersistInfo(versionLabelItem, true),
                new LinkPersistInfo(versionItem)
            });
            bar.OptionsBar.AllowQuickCustomization = false;
            bar.OptionsBar.DisableClose = true;
            bar.OptionsBar.DisableCustomization = true;
            bar.OptionsBar.DrawDragBorder = false;
            bar.OptionsBar.UseWholeRow = true;
            resources.ApplyResources(bar, "bar");
            // 
            // addItem
            // 
            resources.ApplyResources(addItem, "addItem");
            addItem.Id = 6;
            addItem.Name = "addItem";
            addItem.Visibility = BarItemVisibility.Never;
            addItem.ItemClick += addItem_ItemClick;
            // 
            // removeItem
            // 
            resources.ApplyResources(removeItem, "removeItem");
            removeItem.Id = 7;
            removeItem.Name = "removeItem";
            removeItem.Visibility = BarItemVisibility.Never;
            removeItem.ItemClick += removeItem_ItemClick;
            // 
            // executeItem
            // 
            resources.ApplyResources(executeItem, "executeItem");
            executeItem.Id = 1;
            executeItem.Name = "executeItem";
            executeItem.ItemClick += executeItem_ItemClick;
            // 
            // useSqlItem
            // 
            useSqlItem.ButtonStyle = BarButtonStyle.Check;
            resources.ApplyResources(useSqlItem, "useSqlItem");
            useSqlItem.Id = 3;
            useSqlItem.Name = "useSqlItem";
            useSqlItem.DownChanged += useSqlItem_DownChanged;
            // 
            // parameterLabelItem
            // 
            parameterLabelItem.Border = BorderStyles.NoBorder;
            resources.ApplyResources(parameterLabelItem, "parameterLabelItem");
            parameterLabelItem.Id = 8;
            parameterLabelItem.Name = "parameterLabelItem";
            parameterLabelItem.TextAlignment = StringAlignment.Near;
            // 
            // parameterItem
            // 
            parameterItem.Edit = repositoryParameter;
            parameterItem.Id = 10;
            parameterItem.Name = "parameterItem";
            parameterItem.Width = 110;
            // 
            // repositoryParameter
            // 
            resources.ApplyResources(repositoryParameter, "repositoryParameter");
            repositoryParameter.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo),
                new EditorButton(ButtonPredefines.Plus),
                new EditorButton(ButtonPredefines.Delete)
            });
            repositoryParameter.Name = "repositoryParameter";
            repositoryParameter.TextEditStyle = TextEditStyles.DisableTextEditor;
            repositoryParameter.ButtonClick += repositoryParameter_ButtonClick;
            // 
            // versionLabelItem
            // 
            versionLabelItem.Border = BorderStyles.NoBorder;
            resources.ApplyResources(versionLabelItem, "versionLabelItem");
            versionLabelItem.Id = 5;
            versionLabelItem.Name = "versionLabelItem";
            versionLabelItem.TextAlignment = StringAlignment.Near;
            // 
            // versionItem
            // 
            versionItem.AutoFillWidth = true;
            versionItem.Edit = repositoryVersion;
            versionItem.Id = 4;
            versionItem.Name = "versionItem";
            versionItem.EditValueChanged += versionItem_EditValueChanged;
            // 
            // repositoryVersion
            // 
            resources.ApplyResources(repositoryVersion, "repositoryVersion");
            repositoryVersion.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo),
                new EditorButton(ButtonPredefines.Plus),
                new EditorButton(ButtonPredefines.Delete)
            });
            repositoryVersion.Name = "repositoryVersion";
            repositoryVersion.TextEditStyle = TextEditStyles.DisableTextEditor;
            repositoryVersion.ButtonClick += repositoryVersion_ButtonClick;
            // 
            // barDockControls
            // 
            helpTopicProvider.SetHelpFile(barDockControlTop, "");
            helpTopicProvider.SetHelpTopic(barDockControlTop, "");
            helpTopicProvider.SetHelpFile(barDockControlBottom, "");
            helpTopicProvider.SetHelpTopic(barDockControlBottom, "");
            helpTopicProvider.SetHelpFile(barDockControlLeft, "");
            helpTopicProvider.SetHelpTopic(barDockControlLeft, "");
            helpTopicProvider.SetHelpFile(barDockControlRight, "");
            helpTopicProvider.SetHelpTopic(barDockControlRight, "");
            // 
            // editorControl
            // 
            editorControl.AllowBreakpoints = false;
            editorControl.AllowDrop = true;
            resources.ApplyResources(editorControl, "editorControl");
            editorControl.Encoding = null;
            helpTopicProvider.SetHelpFile(editorControl, "");
            helpTopicProvider.SetHelpTopic(editorControl, "");
            editorControl.Name = "editorControl";
            editorControl.ReadOnly = false;
            // 
            // resultPanel
            // 
            resultPanel.Controls.Add(grid);
            resultPanel.Controls.Add(resultLabel);
            resources.ApplyResources(resultPanel, "resultPanel");
            helpTopicProvider.SetHelpFile(resultPanel, "");
            helpTopicProvider.SetHelpTopic(resultPanel, "");
            resultPanel.Name = "resultPanel";
            // 
            // grid
            // 
            grid.AllowCardView = false;
            grid.AllowDeleteRow = true;
            grid.AllowFilter = SettingOverride.No;
            grid.AllowFooter = SettingOverride.Yes;
            grid.AllowGridView = true;
            grid.AllowGroup = SettingOverride.Yes;
            grid.AllowInsertRow = true;
            grid.AllowOpenAsChart = false;
            grid.AllowOpenInPivotGrid = false;
            grid.AllowOpenInReportDesigner = false;
            grid.AllowOpenInTableBrowser = false;
            grid.AllowSaveToXSD = true;
            grid.AllowSort = SettingOverride.No;
            grid.AutoBestFit = SettingOverride.Yes;
            grid.AutoPopulateColumns = true;
            grid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            grid.ColumnAutoWidth = false;
            grid.Connection = null;
            grid.DataSource = null;
            grid.DefaultSchema = null;
            grid.DisposeOldSource = false;
            resources.ApplyResources(grid, "grid");
            grid.Editable = false;
            grid.ForceReadAll = false;
            grid.ForceSingleClickEditing = false;
            helpTopicProvider.SetHelpFile(grid, "");
            helpTopicProvider.SetHelpTopic(grid, "");
            grid.Name = "grid";
            grid.ShowBatchPanel = SettingOverride.No;
            grid.ShowContextMenu = false;
            grid.ShowNavigatorPanel = SettingOverride.Yes;
            grid.ShowNavigatorPanelEditButtons = true;
            grid.UseEmbeddedNavigator = false;
            // 
            // resultLabel
            // 
            resources.ApplyResources(resultLabel, "resultLabel");
            helpTopicProvider.SetHelpFile(resultLabel, "");
            helpTopicProvider.SetHelpTopic(resultLabel, "");
            resultLabel.Name = "resultLabel";
            // 
            // resultSplitter
            // 
            resultSplitter.AnimationDelay = 20;
            resultSplitter.AnimationStep = 20;
            resultSplitter.BorderStyle3D = Border3DStyle.Flat;
            resultSplitter.ControlToHide = resultPanel;
            resources.ApplyResources(resultSplitter, "resultSplitter");
            resultSplitter.ExpandParentForm = false;
            helpTopicProvider.SetHelpFile(resultSplitter, "");
            helpTopicProvider.SetHelpTopic(resultSplitter, "");
            resultSplitter.HotColor = Color.Lavender;
            resultSplitter.Name = "collapsibleSplitter1";
            resultSplitter.TabStop = false;
            resultSplitter.UseAnimations = false;
            resultSplitter.VisualStyle = VisualStyles.Mozilla;
            // 
            // selectionSplitter
            // 
            selectionSplitter.AnimationDelay = 20;
            selectionSplitter.AnimationStep = 20;
            selectionSplitter.BorderStyle3D = Border3DStyle.Flat;
            selectionSplitter.ControlToHide = selectionPanel;
            selectionSplitter.ExpandParentForm = false;
            helpTopicProvider.SetHelpFile(selectionSplitter, "");
            helpTopicProvider.SetHelpTopic(selectionSplitter, "");
            selectionSplitter.HotColor = Color.Lavender;
            resources.ApplyResources(selectionSplitter, "selectionSplitter");
            selectionSplitter.Name = "collapsibleSplitter1";
            selectionSplitter.TabStop = false;
            selectionSplitter.UseAnimations = false;
            selectionSplitter.VisualStyle = VisualStyles.Mozilla;
            // 
            // selectionPanel
            // 
            selectionPanel.Controls.Add(selectionList);
            selectionPanel.Controls.Add(selectionLabel);
            resources.ApplyResources(selectionPanel, "selectionPanel");
            helpTopicProvider.SetHelpFile(selectionPanel, "");
            helpTopicProvider.SetHelpTopic(selectionPanel, "");
            selectionPanel.Name = "selectionPanel";
            // 
            // selectionList
            // 
            resources.ApplyResources(selectionList, "selectionList");
            helpTopicProvider.SetHelpFile(selectionList, "");
            helpTopicProvider.SetHelpTopic(selectionList, "");
            selectionList.Name = "selectionList";
            // 
            // selectionLabel
            // 
            resources.ApplyResources(selectionLabel, "selectionLabel");
            helpTopicProvider.SetHelpFile(selectionLabel, "");
            helpTopicProvider.SetHelpTopic(selectionLabel, "");
            selectionLabel.Name = "selectionLabel";
            // 
            // repositorySetSchema
            // 
            resources.ApplyResources(repositorySetSchema, "repositorySetSchema");
            repositorySetSchema.GlyphAlignment = DevExpress.Utils.HorzAlignment.Near;
            repositorySetSchema.Name = "repositorySetSchema";
            // 
            // setSchemaFirstItem
            // 
            setSchemaFirstItem.ButtonStyle = BarButtonStyle.Check;
            resources.ApplyResources(setSchemaFirstItem, "setSchemaFirstItem");
            setSchemaFirstItem.Id = 13;
            setSchemaFirstItem.Name = "setSchemaFirstItem";
            // 
            // DataDefinitionControl
            // 
            Controls.Add(editorControl);
            Controls.Add(selectionSplitter);
            Controls.Add(selectionPanel);
            Controls.Add(resultSplitter);
            Controls.Add(resultPanel);
            Controls.Add(barDockControlLeft);
            Controls.Add(barDockControlRight);
            Controls.Add(barDockControlBottom);
            Controls.Add(barDockControlTop);
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "DataDefinitionControl";
            resources.ApplyResources(this, "$this");
            ((ISupportInitialize) barManager).EndInit();
            ((ISupportInitialize) repositoryParameter).EndInit();
            ((ISupportInitialize) repositoryVersion).EndInit();
            ((ISupportInitialize) resultPanel).EndInit();
            resultPanel.ResumeLayout(false);
            resultPanel.PerformLayout();
            ((ISupportInitialize) selectionPanel).EndInit();
            selectionPanel.ResumeLayout(false);
            selectionPanel.PerformLayout();
            ((ISupportInitialize) selectionList).EndInit();
            ((ISupportInitialize) repositorySetSchema).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
