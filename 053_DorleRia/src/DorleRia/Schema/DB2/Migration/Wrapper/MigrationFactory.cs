/*
 * Launches DB2 migration, comparison and DDL-extraction dialogs for items the user selected in the
 * host, and routes the scripts they produce back into the host editor. The static handlers map
 * each selected item's parser type to an SQLObject kind through the two GetDataType overloads.
 * They then build a NodeId path for each item, such as schema plus object or database plus
 * tablespace, and store the list in the wizard's MigratedIDCollection. The constructor assembles
 * CNS2Parameters from stored module settings and the current connection, then builds the dialog.
 * If it returns before that point, migrationWizard stays null and every caller stops. The wizard's
 * Finished and Canceled events lead to Dispose, and generated scripts go to
 * MigrationScriptGenerated, which finds or opens a connection and opens the script in an editor,
 * optionally rewritten with syncpoints.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using DorleRia.General.Sys;
using DorleRia.General.SysInterfaces;
using DorleRia.General.UI;
using DorleRia.General.UI.Help;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.DB2.Migration.Wrapper.Properties;
using DorleRia.Schema.General.UI;
using Quest.QP5;
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.DB2Utility;
using Quest.Toad.Gui;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Plugin;
using Quest.Toad.Settings;
using Quest.Toad.Trl;
using Quest.Windows.UI;
using Quest.Windows.UI.Wizard;

namespace DorleRia.Schema.DB2.Migration.Wrapper
{
    public class MigrationFactory : IEditControlOpen, IDisposable
    {
        /// <summary>
        /// Assigned only in DoFileOpen, where it is set to this instance, and in Dispose, where it
        /// is set back to null. While it is non-null, DoFileOpen will not start a second wizard,
        /// and the constructor shows an in-progress message instead of building a dialog.
        /// </summary>
        private MigrationFactory m_migrationFactory;
        /// <summary>
        /// Entry mode handed to the wizard. The constructor turns NotSet into ReverseEngineering,
        /// and Dispose resets it to NotSet. DoFileOpen acts only when the mode is
        /// ReverseEngineering.
        /// </summary>
        private MigrationModeInd MigrationEntry;
        /// <summary>
        /// Three-state cache of the trace registry value. 0 means the registry has not been read
        /// yet, -1 means it was read and was absent, zero or unparsable, and any other number is
        /// the stored value. Only 1 turns tracing on.
        /// </summary>
        private int m_isTraceKeyGathered;
        /// <summary>
        /// Stays null whenever the constructor returns before InitializeMigrationWizardDialog.
        /// Callers test it before queuing Start.
        /// </summary>
        private MigrationWizardDlg migrationWizard;

        /// <summary>
        /// Reads the registry only on first use and caches the result in m_isTraceKeyGathered, so
        /// later reads cost nothing. Example: a string value "1" parses to 1 and yields true. A
        /// DWORD 2 is cached as 2 and yields false. A missing key leaves 0, which becomes -1 and
        /// yields false.
        /// </summary>
        private bool GatherInformation
        {
            get
            {
                // Zero is the "not read yet" marker. Any cached value, including -1, skips the
                // registry on later calls.
                if (m_isTraceKeyGathered == 0)
                {
                    // OpenSubKey returns null when the key does not exist. In that case the cache
                    // falls through to the -1 marker below.
                    var regKey = Registry.CurrentUser.OpenSubKey(@"Software\Quest Software\Compare\DB2");
                    if (regKey != null)
                    {
                        // The default of 0 covers a key that exists but has no such value. The
                        // three branches below accept a DWORD, a string or binary data.
                        var val = regKey.GetValue("GatherTraceInformation", 0);
                        if (val is int)
                        {
                            m_isTraceKeyGathered = (int) val;
                        }
                        else if (val is string)
                        {
                            // A string that does not parse as an integer leaves the cache at 0.
                            // The check below then turns that into -1.
                            if (int.TryParse(val.ToString(), out var intVal))
                            {
                                m_isTraceKeyGathered = intVal;
                            }
                        }
                        else if (val is byte[] && ((byte[]) val).Length > 0)
                        {
                            // For binary data only the first byte counts. For example, bytes {1,
                            // 0, 0, 0} give 1 and turn tracing on.
                            m_isTraceKeyGathered = ((byte[]) val)[0];
                        }
                    }

                    // Replacing 0 with -1 records that the registry was already consulted, so an
                    // absent or zero value is not looked up again on every access.
                    if (m_isTraceKeyGathered == 0)
                    {
                        m_isTraceKeyGathered = -1;
                    }
                }

                // Only an exact 1 enables tracing. Values such as 2 or 255 are cached but read as
                // off.
                return m_isTraceKeyGathered == 1;
            }
        }

        /// <summary>
        /// Opens the wizard in Full mode with the Migration entry and no preselected object IDs.
        /// Start is queued through Plugin.BeginInvoke rather than run inside this handler.
        /// </summary>
        public static void Entry(object sender, ITrl[] trls)
        {
            var factory = new MigrationFactory(ManageModeInd.Full, MigrationModeInd.Migration);
            // A null dialog means the constructor stopped early, for example because a wizard was
            // already running or a required setting was missing. The user has already been shown a
            // message in that case.
            if (factory.migrationWizard == null)
                return;
            Plugin.BeginInvoke(new ThreadStart(factory.migrationWizard.Start));
        }

        /// <summary>
        /// Builds connection parameters from the current host connection and a NodeId for each
        /// selected item. It then opens DDLExtractDlg, whose returned script is passed to
        /// MigrationScriptGenerated. With no current connection the parameters keep their defaults.
        /// </summary>
        public static void ExtractDDL(object sender, ITrl[] trls)
        {
            var param = new ConnectParamsExDLL();
            var toadConnectMediator = Plugin.CurrentConnection;
            if (toadConnectMediator != null)
            {
                param.Login = toadConnectMediator.ConnectOptions.UserName;
                // The host stores the password encrypted. It is decrypted here because the
                // migration layer receives it in plain form.
                param.Password = Plugin.Decrypt(toadConnectMediator.ConnectOptions.Password);
                param.DBAlias = toadConnectMediator.ConnectOptions.Database;
                param.DisplayName = toadConnectMediator.ConnectOptions.Name;
                param.CurrentDB = param.DBAlias;
                // The DefaultSchema extra parameter wins. Otherwise the login is used, and if the
                // login is empty, the database alias is used. Example: no DefaultSchema, empty
                // login, database "SAMPLE" gives "SAMPLE".
                param.DefaultSchemaAuth =
                    toadConnectMediator.ConnectOptions.ExtraParameters.ContainsKey("DefaultSchema")
                        ? toadConnectMediator.ConnectOptions.ExtraParameters["DefaultSchema"]
                        : string.IsNullOrEmpty(param.Login)
                            ? param.CurrentDB
                            : param.Login;
                // The z/OS flag is derived only from the connection type string being exactly
                // "DB2ZOS". Any other type is treated as non-z/OS.
                param.SetDBInd(toadConnectMediator.Type == "DB2ZOS");
                param.SetVersion(toadConnectMediator.Version.Version);

                // The driver-interface connection type is chosen only when the extra parameter is
                // present and equals "Yes". Its DataSource then comes from the host name. A
                // missing key or any other value gives Standard.
                if (toadConnectMediator.ConnectOptions.ExtraParameters.ContainsKey("IsDataServerDriverInterface"))
                {
                    var str = string.Empty;
                    toadConnectMediator.ConnectOptions.ExtraParameters.TryGetValue("IsDataServerDriverInterface", out str);
                    if (str == "Yes")
                    {
                        param.ConnectionType = ConnectionTypeInd.DataServerDriverInterface;
                        param.DataSource = toadConnectMediator.ConnectOptions.HostName;
                    }
                    else
                    {
                        param.ConnectionType = ConnectionTypeInd.Standard;
                    }
                }
                else
                {
                    param.ConnectionType = ConnectionTypeInd.Standard;
                }

                // A custom connection string takes over the connection. DataSource is cleared,
                // which overwrites the host name assigned in the driver-interface branch above.
                if (toadConnectMediator.ConnectOptions.ExtraParameters.ContainsKey("CustomConnectionString"))
                {
                    param.UseCustomConnString = true;
                    param.CustomConnectionString =
                        toadConnectMediator.ConnectOptions.ExtraParameters["CustomConnectionString"];
                    param.DataSource = string.Empty;
                }
            }

            // Options are created for migration, and help requests raised by them are forwarded to
            // the host's help viewer with the topic link and file name.
            var args = new ConnectDlgEventArgs();
            args.InstanceEnvironment = new CNS2Instance(Plugin.MainForm);
            args.Parameters = new CNS2Parameters();
            args.Parameters.Options = new CNS2OptionsMigration();
            args.Parameters.Options.HelpActivated +=
                delegate(object sender2, HelpSystemEventArgs e) { Plugin.ShowHelpTopic(e.Item.HTMLLink, e.Item.FileName); };

            // Identifies the caller as the plugin application, running in Migrator mode, against
            // DB2.
            args.Parameters.UsedBy = new WhoUseIt(ApplicationInd.Plugins, ManageModeInd.Migrator, DBTypeInd.DB2);
            args.Connect1 = param;
            // Collects one NodeId path per selected item. Items whose type is Unknown are skipped
            // silently here, whereas the wizard paths report them alongside system objects.
            var items = new List<NodeId>();
            foreach (var trl in trls)
            {
                var sqlObject = GetDataType(trl.Parser);
                if (sqlObject == SQLObject.Unknown)
                {
                    continue;
                }

                switch (sqlObject)
                {
                    case SQLObject.Tablespace:
                    {
                        // On z/OS a tablespace belongs to a database, so the parser's Schema field
                        // is used as the database name and the path is Database then Tablespace.
                        // Elsewhere the tablespace is a top-level node.
                        if (trl.Connection.Type == "DB2ZOS")
                        {
                            items.Add(NodeId.Create(NodeId.Create(trl.Parser.Schema, SQLObject.Database, null),
                                NodeId.Create(trl.Parser.DatabaseObject, SQLObject.Tablespace, null)));
                        }
                        else
                        {
                            items.Add(NodeId.Create(trl.Parser.DatabaseObject, SQLObject.Tablespace, null));
                        }

                        break;
                    }

                    case SQLObject.DB2Subsystem:
                    {
                        // A subsystem node is named after the connection's database rather than
                        // any parser field.
                        items.Add(NodeId.Create(trl.Connection.ConnectOptions.Database, sqlObject, null));
                        break;
                    }

                    case SQLObject.Schema:
                    case SQLObject.Database:
                    case SQLObject.Wrapper:
                    case SQLObject.DB2Buffer:
                    case SQLObject.DBPartitionGroup:
                    case SQLObject.DB2Event:
                    case SQLObject.StorageGroup:
                    {
                        // These kinds are top-level objects, so they are keyed by the item's Name
                        // without a schema.
                        items.Add(NodeId.Create(trl.Name, sqlObject, null));
                        break;
                    }

                    case SQLObject.Procedure:
                    case SQLObject.Function:
                    {
                        string extraParam = null;
                        // On z/OS with at least two Extra entries, the routine's third NodeId
                        // argument is the second entry if it is non-empty, otherwise the first.
                        // Example: Extra {"P(INT)", "V2"} gives "V2", and Extra {"P(INT)", ""}
                        // gives "P(INT)".
                        if (trl.Connection.Type == "DB2ZOS" && trl.Parser.Extra != null && trl.Parser.Extra.Length >= 2)
                        {
                            if (!string.IsNullOrEmpty(trl.Parser.Extra[1]))
                            {
                                extraParam = trl.Parser.Extra[1];
                            }
                            else
                            {
                                extraParam = trl.Parser.Extra[0];
                            }
                        }

                        // The + operator joins the schema node and the routine node into one path,
                        // with the schema as parent.
                        var idSchema = NodeId.Create(trl.Parser.Schema, SQLObject.Schema, null) +
                                       NodeId.Create(trl.Parser.DatabaseObject, sqlObject, extraParam);
                        // This builds the display form of the routine's signature from Extra[0],
                        // in the same way WizardForObjects does for its display-name map.
                        if (trl.Parser.Extra != null && trl.Parser.Extra.Length >= 1)
                        {
                            var idText = trl.Parser.Extra[0];
                            // set special schema.proc(int,int) idexes for migration wizard and RootManager
                            if (extraParam != null && !string.IsNullOrEmpty(extraParam.TrimEnd(new char[]{})))
                            {
                                var indexOfBrace = idText.IndexOf('(');
                                // The brace must come after at least one character. Text with no
                                // "(" (index -1), or with "(" in the first position, is left
                                // unchanged. Example: "PROC(INT,INT)" with "V2" gives
                                // "PROC.V2(INT,INT)".
                                if (indexOfBrace > 0)
                                {
                                    idText = idText.Substring(0, indexOfBrace) + "." + extraParam + idText.Substring(indexOfBrace);
                                }
                            }
                        }

                        items.Add(idSchema);
                        break;
                    }

                    case SQLObject.DB2Alias:
                    {
                        NodeId id = null;
                        var idSchema = NodeId.Create(trl.Parser.Schema, SQLObject.Schema, null);
                        // An alias carries its extra qualifier only when Extra has exactly one
                        // entry. With none, or with several, the alias node gets no third
                        // argument.
                        if (trl.Parser.Extra != null && trl.Parser.Extra.Length == 1)
                        {
                            id = idSchema + NodeId.Create(trl.Parser.DatabaseObject, sqlObject, trl.Parser.Extra[0]);
                        }
                        else
                        {
                            id = NodeId.Create(idSchema,
                                NodeId.Create(trl.Parser.DatabaseObject, sqlObject, null));
                        }

                        items.Add(id);
                        break;
                    }

                    case SQLObject.DB2ConstraintPrimaryKey:
                    case SQLObject.DB2ConstraintUniqueKey:
                    case SQLObject.DB2ConstraintForeignKey:
                    case SQLObject.DB2ConstraintTableCheck:
                    {
                        // Constraints sit under their table, giving the path schema, then table,
                        // then constraint. The table name comes from Extra[0]; for CONSTRAINT
                        // items, GetDataType has already required at least two Extra entries.
                        var idSchema = NodeId.Create(trl.Parser.Schema, SQLObject.Schema, null);
                        var idTable = NodeId.Create(trl.Parser.Extra[0], SQLObject.Table, null);
                        var idConstr = NodeId.Create(trl.Parser.DatabaseObject, sqlObject, null);
                        items.Add(idSchema + idTable + idConstr);
                        break;
                    }

                    case SQLObject.AuditPolicy:
                    {
                        // Audit policies are not schema-qualified, so the node holds only the
                        // object name.
                        items.Add(NodeId.Create(trl.Parser.DatabaseObject, sqlObject, null));
                        break;
                    }
                    default:
                        // Every other kind is placed under its schema.
                        var idSchema1 = NodeId.Create(trl.Parser.Schema, SQLObject.Schema, null);
                        var idDbo = NodeId.Create(idSchema1, NodeId.Create(trl.Parser.DatabaseObject, sqlObject, null));
                        items.Add(idDbo);
                        break;
                }
            }

            // The collected paths tell the extraction dialog which objects to preselect.
            args.Parameters.PluginOptions.MigratedIDCollection = items;
            var extractDll = new DDLExtractDlg(args);
            // The script the dialog returns is handed to MigrationScriptGenerated, which opens it
            // in the host editor.
            extractDll.ReturnScript = MigrationScriptGenerated;
            extractDll.ToadConnection = toadConnectMediator;
            extractDll.RootManager = new CNS2RootManager();
            // The log folder is the LogFilePath setting when it is set. An empty setting falls
            // back to the plugin folder under the application data directory.
            extractDll.RootManager.PLLogger.Logger = new Logger("QM DB2",
                Settings.Default.LogFilePath == string.Empty
                    ? Plugin.ApplicationDataDirectory + "Plugins\\DB2 Migration"
                    : Settings.Default.LogFilePath,
                "QuestDB2Migration.log");
            // SQL logging is always switched on for extraction.
            extractDll.RootManager.PLSettings.SetOption(PlOptionIdx.LogSQL, true);

            // The cast requires the QuoteIdentifiers setting to hold a bool. True maps to quoting
            // identifiers Always and false to Never.
            var useQuotedIdentifier = (bool) ModuleSettings.GetSetting(null, "QuoteIdentifiers");
            extractDll.RootManager.PLSettings.SetOption(PlOptionIdx.QuoteIdentifier,
                useQuotedIdentifier ? QuotingTypeInd.Always : QuotingTypeInd.Never);

            // The statement terminator is read from Plugin.CurrentConnection at this point, so the
            // terminator in generated DDL matches the host connection.
            extractDll.RootManager.PLSettings.SetOption(PlOptionIdx.StatementTerminator, Plugin.CurrentConnection.StatementTerminator);
            extractDll.RootManager.ManageMode = ManageModeInd.Migrator;

            // The first server is set from the connection parameters before Start, so the dialog
            // opens already pointed at it.
            extractDll.RootManager.SetServerFirst(param.ToStructure());
            extractDll.Start();
        }

        /// <summary>
        /// Object-list migration in Full mode. Every object in each selected list is expanded and
        /// preselected.
        /// </summary>
        public static void MigrateObjectLists(object sender, ITrl[] trls)
        {
            WizardForObjectLists(trls, ManageModeInd.Full, MigrationModeInd.ObjectList);
        }

        /// <summary>
        /// Same expansion as the migration variant, but the wizard opens in Compare mode.
        /// </summary>
        public static void CompareObjectLists(object sender, ITrl[] trls)
        {
            WizardForObjectLists(trls, ManageModeInd.Compare, MigrationModeInd.ObjectListComparing);
        }

        /// <summary>
        /// Expands each selected object list into its member items and builds NodeId paths for
        /// them. Unrecognised types are collected into a warning text, and at most 14 descriptions
        /// are listed, followed by "..." at the 15th. Example: 20 such items give 14 lines plus
        /// "...". After any warning the wizard still opens, even if nothing was collected.
        /// </summary>
        private static void WizardForObjectLists(ITrl[] trls, ManageModeInd mode, MigrationModeInd migrationEntry)
        {
            IList<ITrlObject> sysObjects = new List<ITrlObject>();
            var sysObjectsStringBuilder = string.Empty;
            IList<NodeId> imageList = new List<NodeId>();
            foreach (var trl in trls)
            {
                // The host resolves one list entry into the items it contains, and each of those
                // is handled separately below.
                var trlCollection = Plugin.GetObjectListTrls(trl);
                foreach (ITrl trlElement in trlCollection)
                {
                    if (trl is ITrlObject && (trl as ITrlObject).SystemObject)
                    {
                        sysObjects.Add(trl as ITrlObject);

                        // Descriptions are appended only while the count is below 15. The 15th
                        // adds "...", and later items are counted but add no text.
                        if (sysObjects.Count < 15)
                        {
                            sysObjectsStringBuilder += trl.Description + Environment.NewLine;
                        }
                        else if (sysObjects.Count == 15)
                        {
                            sysObjectsStringBuilder += "..." + Environment.NewLine;
                        }
                    }
                    else
                    {
                        SQLObject dataType = GetDataType(trlElement.Parser);

                        // Constraint items are dropped from the list without being reported in the
                        // warning.
                        if ((dataType == SQLObject.DB2ConstraintForeignKey) ||
                            (dataType == SQLObject.DB2ConstraintPrimaryKey) ||
                            (dataType == SQLObject.DB2ConstraintTableCheck) ||
                            (dataType == SQLObject.DB2ConstraintUniqueKey)) continue;
                        // Items whose type GetDataType does not recognise are counted and
                        // described like system objects, and are not added to the image list.
                        if (dataType == SQLObject.Unknown)
                        {
                            sysObjects.Add(trl as ITrlObject);

                            if (sysObjects.Count < 15)
                            {
                                sysObjectsStringBuilder += trlElement.Description + Environment.NewLine;
                            }
                            else if (sysObjects.Count == 15)
                            {
                                sysObjectsStringBuilder += "..." + Environment.NewLine;
                            }
                        }
                        else
                        {
                            switch (dataType)
                            {
                                // Inside the foreach, continue moves on to the next list element,
                                // so subsystem items are left out entirely.
                                case SQLObject.DB2Subsystem:
                                    continue;
                                case SQLObject.Tablespace:
                                {
                                    if (trlElement.Connection.Type == "DB2ZOS")
                                    {
                                        imageList.Add(NodeId.Create(NodeId.Create(trlElement.Parser.Schema, SQLObject.Database, null),
                                            NodeId.Create(trlElement.Parser.DatabaseObject, SQLObject.Tablespace, null)));
                                    }
                                    else
                                    {
                                        imageList.Add(NodeId.Create(trlElement.Parser.DatabaseObject, SQLObject.Tablespace, null));
                                    }

                                    break;
                                }

                                case SQLObject.Schema:
                                case SQLObject.Database:
                                case SQLObject.StorageGroup:
                                {
                                    imageList.Add(NodeId.Create(trlElement.Name, dataType, null));
                                    break;
                                }
                                default:
                                    // The first Extra entry, when present, becomes the object
                                    // node's third argument. An empty or null Extra gives a plain
                                    // schema/object path.
                                    var idSchema = NodeId.Create(trlElement.Parser.Schema, SQLObject.Schema, null);
                                    var idDbo = NodeId.Create(idSchema,
                                        trlElement.Parser.Extra == null || trlElement.Parser.Extra.Length == 0
                                            ? NodeId.Create(trlElement.Parser.DatabaseObject, dataType, null)
                                            : NodeId.Create(trlElement.Parser.DatabaseObject, dataType,
                                                trlElement.Parser.Extra[0]));
                                    imageList.Add(idDbo);
                                    break;
                            }
                        }
                    }
                }
            }

            // The warning text depends on the mode. Unlike WizardForObjects, this method goes on
            // to open the wizard afterwards whatever the counts are.
            if (sysObjects.Count > 0)
            {
                if (mode == ManageModeInd.Compare)
                {
                    ConfirmationForm.Show(Resources.ComparingSysObjects_Text, sysObjectsStringBuilder);
                }
                else
                {
                    ConfirmationForm.Show(Resources.MigratingSysObjects_Text, sysObjectsStringBuilder);
                }
            }

            // The host's current connection is switched to the first selected list's connection
            // before the constructor reads it. This requires trls to hold at least one element.
            Plugin.CurrentConnection = trls[0].Connection;
            var wrapper = new MigrationFactory(mode, migrationEntry);
            if (wrapper.migrationWizard == null)
                return;
            // The constructor always stores a CNS2Parameters object in the wizard arguments, so
            // this cast matches what it built.
            var param = (CNS2Parameters)wrapper.migrationWizard.WizardArgs.Parameters;
            param.PluginOptions.MigratedIDCollection = imageList;
            Plugin.BeginInvoke(new ThreadStart(wrapper.migrationWizard.Start));
        }

        /// <summary>
        /// Direct object migration in Full mode with the Tool entry.
        /// </summary>
        public static void MigrateObjects(object sender, ITrl[] trls)
        {
            // provide access for all object types except system objects
            WizardForObjects(trls, ManageModeInd.Full, MigrationModeInd.Tool);
        }

        /// <summary>
        /// Same handling as MigrateObjects, but the wizard opens in Compare mode.
        /// </summary>
        public static void CompareObjects(object sender, ITrl[] trls)
        {
            // provide access for all object types except system objects
            WizardForObjects(trls, ManageModeInd.Compare, MigrationModeInd.ToolComparing);
        }

        /// <summary>
        /// DDL comparison. Its DDLComparing entry makes the constructor use a separate folder and
        /// options file and a fixed first connection.
        /// </summary>
        public static void CompareDDLObjects(object sender, ITrl[] trls)
        {
            WizardForObjects(trls, ManageModeInd.Compare, MigrationModeInd.DDLComparing);
        }

        /// <summary>
        /// Builds NodeId paths for the selected items themselves, without expanding lists. It also
        /// maps routine NodeIds to signature text for display. A license check can stop the
        /// process, and the wizard is skipped when every submitted item was a system or
        /// unrecognised object.
        /// </summary>
        private static void WizardForObjects(ITrl[] trls, ManageModeInd mode, MigrationModeInd migrationEntry)
        {
            IList<ITrlObject> sysObjects = new List<ITrlObject>();
            var sysObjectsStringBuilder = string.Empty;
            IList<NodeId> imageList = new List<NodeId>();

            // Maps routine NodeIds to their text as "name(params)", or "name.extra(params)" on
            // z/OS. It is passed to the wizard only when not empty.
            var displayNames = new Dictionary<NodeId, string>();

            // A null array skips collection. The empty lists then flow on to the license check and
            // the wizard.
            if (trls != null)
            {
                foreach (var trl in trls)
                {
                    // Key and check items are skipped by their raw parser type before any mapping.
                    // Items of type CONSTRAINT are not in this list, so they reach GetDataType and
                    // are placed by the default branch.
                    if (trl.Parser.Type == "KEYPRIMARY" ||
                        trl.Parser.Type == "KEYUNIQUE" ||
                        trl.Parser.Type == "KEYFOREIGN" ||
                        trl.Parser.Type == "CHECK") continue;
                    if (trl is ITrlObject && (trl as ITrlObject).SystemObject)
                    {
                        sysObjects.Add(trl as ITrlObject);

                        if (sysObjects.Count < 15)
                        {
                            sysObjectsStringBuilder += trl.Description + Environment.NewLine;
                        }
                        else if (sysObjects.Count == 15)
                        {
                            sysObjectsStringBuilder += "..." + Environment.NewLine;
                        }
                    }
                    else
                    {
                        // GetDataType can throw ArgumentException for a CONSTRAINT item with an
                        // unrecognised type letter. Nothing here catches it.
                        SQLObject dataType = GetDataType(trl.Parser);

                        if (dataType == SQLObject.Unknown)
                        {
                            sysObjects.Add(trl as ITrlObject);

                            if (sysObjects.Count < 15)
                            {
                                sysObjectsStringBuilder += trl.Description + Environment.NewLine;
                            }
                            else if (sysObjects.Count == 15)
                            {
                                sysObjectsStringBuilder += "..." + Environment.NewLine;
                            }
                        }
                        else
                        {
                            switch (dataType)
                            {
                                case SQLObject.DB2Subsystem:
                                    // Subsystem items are left out of the image list. They are not
                                    // counted as system objects either.
                                    continue;
                                case SQLObject.Tablespace:
                                {
                                    if (trl.Connection.Type == "DB2ZOS")
                                    {
                                        imageList.Add(NodeId.Create(NodeId.Create(trl.Parser.Schema, SQLObject.Database, null), NodeId.Create(trl.Parser.DatabaseObject, SQLObject.Tablespace, null)));
                                    }
                                    else
                                    {
                                        imageList.Add(NodeId.Create(trl.Parser.DatabaseObject, SQLObject.Tablespace, null));
                                    }
                                    break;
                                }

                                case SQLObject.Schema:
                                case SQLObject.Database:
                                case SQLObject.StorageGroup:
                                {
                                    imageList.Add(NodeId.Create(trl.Name, dataType, null));
                                    break;
                                }
                                case SQLObject.DB2Alias:
                                {
                                    NodeId id = null;
                                    var idSchema = NodeId.Create(trl.Parser.Schema, SQLObject.Schema, null);

                                    if (trl.Parser.Extra != null && trl.Parser.Extra.Length == 1)
                                    {
                                        id = idSchema + NodeId.Create(trl.Parser.DatabaseObject, dataType, trl.Parser.Extra[0]);
                                    }
                                    else
                                    {
                                        id = NodeId.Create(idSchema, NodeId.Create(trl.Parser.DatabaseObject, dataType, null));
                                    }

                                    imageList.Add(id);
                                    break;
                                }
                                case SQLObject.Function:
                                case SQLObject.Procedure:
                                {
                                    string extraParam = null;
                                    // Here the z/OS qualifier is always Extra[0], whereas
                                    // ExtractDDL prefers a non-empty Extra[1].
                                    if (trl.Connection.Type == "DB2ZOS" && trl.Parser.Extra != null && trl.Parser.Extra.Length >= 2)
                                    {
                                        extraParam = trl.Parser.Extra[0];
                                    }

                                    var idSchema = NodeId.Create(NodeId.Create(trl.Parser.Schema, SQLObject.Schema, null),
                                                    NodeId.Create(trl.Parser.DatabaseObject, dataType, extraParam));
                                    if (trl.Parser.Extra != null && trl.Parser.Extra.Length >= 1)
                                    {
                                        var idText = trl.Parser.Extra[0];
                                        // set special schema.proc(int,int) idexes for migration wizard and RootManager
                                        if (extraParam != null && !string.IsNullOrEmpty(extraParam.TrimEnd(new char[]{})))
                                        {
                                            var indexOfBrace = idText.IndexOf('(');
                                            if (indexOfBrace > 0)
                                            {
                                                idText = idText.Substring(0, indexOfBrace) + "." + extraParam + idText.Substring(indexOfBrace);
                                            }
                                        }

                                        // Dictionary.Add throws when the key is already present.
                                        // Selecting two routines whose NodeIds compare as equal
                                        // would therefore stop here.
                                        displayNames.Add(idSchema, idText);
                                    }

                                    imageList.Add(idSchema);
                                    break;
                                }
                                case SQLObject.AuditPolicy:
                                {
                                    imageList.Add(NodeId.Create(trl.Parser.DatabaseObject, dataType, null));
                                    break;
                                }
                                default:
                                    var idSchema1 = NodeId.Create(trl.Parser.Schema, SQLObject.Schema, null);
                                    var idDbo = NodeId.Create(idSchema1, NodeId.Create(trl.Parser.DatabaseObject, dataType, null));
                                    imageList.Add(idDbo);
                                    break;
                            }
                        }
                    }
                }
            }

            // When a current connection exists but is not allowed to open comparisons, a license
            // message is shown and nothing else happens. With no current connection, this check is
            // skipped.
            if (Plugin.CurrentConnection != null && !Plugin.CurrentConnection.CanOpenCompareForConnection)
            {
                ConfirmationForm.Show(Resources.FeatureNotAvailableWithThisLic_Text);
                return;
            }

            // If every submitted item was a system or unrecognised object, the counts match and
            // the wizard is not opened. Example: 3 system items out of 3 returns. 2 system items
            // plus 1 KEYPRIMARY item gives 2 against 3, so the wizard opens with an empty list.
            if (sysObjects.Count > 0)
            {
                if (mode == ManageModeInd.Compare)
                {
                    ConfirmationForm.Show(Resources.ComparingSysObjects_Text, sysObjectsStringBuilder);
                }
                else
                {
                    ConfirmationForm.Show(Resources.MigratingSysObjects_Text, sysObjectsStringBuilder);
                }

                // if only system objects were submitted, do not show migration wizard
                if (sysObjects.Count == trls.Length) return;
            }

            // migrationEntry mode should be set here
            var wrapper = new MigrationFactory(mode, migrationEntry);
            if (wrapper.migrationWizard == null)
                return;
            var param = (CNS2Parameters)wrapper.migrationWizard.WizardArgs.Parameters;
            param.PluginOptions.MigratedIDCollection = imageList;
            // Display names are attached only when at least one routine supplied signature text.
            if (displayNames.Any())
            {
                param.PluginOptions.DisplayNames = displayNames;
            }
            Plugin.BeginInvoke(new ThreadStart(wrapper.migrationWizard.Start));
        }
        private static SQLObject GetDataType(ITrlParser parser)
        {
            if (parser.Type == "CONSTRAINT" && parser.Extra.Length >= 2)
            {
                switch (parser.Extra[1])
                {
                    case "P":
                        return SQLObject.DB2ConstraintPrimaryKey;
                    case "F":
                        return SQLObject.DB2ConstraintForeignKey;
                    case "U":
                        return SQLObject.DB2ConstraintUniqueKey;
                    case "K":
                    case "I":
                        return SQLObject.DB2ConstraintTableCheck;
                    default:
                        throw new ArgumentException("ConstraintTrl constructor: Unknown constraint type.");
                }
            }

            return GetDataType(parser.Type);
        }

        /// <summary>
        /// Maps a parser type string to its SQLObject kind by exact, case-sensitive match. Several
        /// table variants collapse to Table, and the z/OS, LUW and subsystem database types
        /// collapse to DB2Subsystem. Any unlisted string, including lowercase spellings, yields
        /// Unknown, which callers skip or report with system objects.
        /// </summary>
        private static SQLObject GetDataType(string type)
        {
            switch (type)
            {
                case "DISTINCTTYPE":
                    return SQLObject.DB2DistinctType;
                case "ARRAYTYPE":
                case "ASSOCIATIVEARRAYTYPE":
                    return SQLObject.PLSQLArrayType;
                case "CURSORTYPE":
                    return SQLObject.PLSQLRecordType;
                case "ROWTYPE":
                    return SQLObject.PLSQLRowType;
                case "EVENT":
                    return SQLObject.DB2Event;
                case "TABLESPACE":
                    return SQLObject.Tablespace;
                case "TABLE":
                case "CGTTABLE":
                case "AUXTABLE":
                case "MQTABLE":
                case "CLONETABLE":
                    return SQLObject.Table;
                case "INDEX":
                    return SQLObject.DB2Index;
                case "ROLE":
                    return SQLObject.DB2Role;
                case "BUFFER":
                    return SQLObject.DB2Buffer;
                case "STRUCTUREDTYPE":
                    return SQLObject.DB2StructType;
                case "SYNONYM":
                    return SQLObject.DB2Synonym;
                case "SCHEMA":
                    return SQLObject.Schema;
                case "KEYPRIMARY":
                    return SQLObject.DB2ConstraintPrimaryKey;
                case "KEYUNIQUE":
                    return SQLObject.DB2ConstraintUniqueKey;
                case "KEYFOREIGN":
                    return SQLObject.DB2ConstraintForeignKey;
                case "CHECK":
                    return SQLObject.DB2ConstraintTableCheck;
                case "VIEW":
                    return SQLObject.View;
                case "SEQUENCE":
                    return SQLObject.DB2Sequence;
                case "DATABASE":
                    return SQLObject.Database;
                case "NICKNAME":
                    return SQLObject.DB2Nickname;
                case "FUNCTION":
                    return SQLObject.Function;
                case "PROCEDURE":
                    return SQLObject.Procedure;
                case "ALIAS":
                    return SQLObject.DB2Alias;
                case "TRIGGER":
                    return SQLObject.DB2Trigger;
                case "USER":
                    return SQLObject.User;
                case "GROUP":
                    return SQLObject.DB2Group;
                case "COLLECTION":
                    return SQLObject.DB2Package;
                case "WRAPPER":
                    return SQLObject.Wrapper;
                case "STORAGEGROUP":
                    return SQLObject.StorageGroup;
                case "DBPARTITIONGROUP":
                    return SQLObject.DBPartitionGroup;
                case "ZOSDATABASE":
                case "SUBSYSTEM":
                case "LUWDATABASE":
                    return SQLObject.DB2Subsystem;
                case "VARIABLE":
                    return SQLObject.Variable;
                case "PLSQLPACKAGE":
                    return SQLObject.PLSQLPackage;
                case "MODULE":
                    return SQLObject.PLSQLModule;
                case "ROWPERMISSION":
                    return SQLObject.DB2Permission;
                case "MASK":
                    return SQLObject.DB2Mask;
                case "USAGELIST":
                    return SQLObject.DB2UsageList;
                case "TRANSFORM":
                    return SQLObject.DB2Transform;
                case "AUDITPOLICY":
                    return SQLObject.AuditPolicy;
                default:
                    return SQLObject.Unknown;
            }
        }

        /// <summary>
        /// Builds the wizard arguments from the current connection and stored settings; a return
        /// before InitializeMigrationWizardDialog leaves migrationWizard null, which callers check
        /// before starting the wizard.
        /// </summary>
        public MigrationFactory(ManageModeInd mode, MigrationModeInd migrationEntry)
        {
            // The field keeps the mode for the wizard and for DoFileOpen. The parameter
            // migrationEntry is still read separately below for the DDLComparing checks.
            MigrationEntry = migrationEntry;

            // DDL comparison uses its own folder. That folder is used for the trace file and for
            // the default user folder.
            var migrationFolderPath = "Plugins\\DB2 Migration";
            if (migrationEntry == MigrationModeInd.DDLComparing) 
                migrationFolderPath = "Plugins\\DB2 Compare DDL";
            var userFolderPath = Plugin.ApplicationDataDirectory + migrationFolderPath;
            if (GatherInformation)
            {
                // Path.GetDirectoryName returns the plugin folder, which is created if missing so
                // that FileStream can open the trace file.
                var filePath = userFolderPath + Path.DirectorySeparatorChar + "TraceFile.txt";
                var dirName = Path.GetDirectoryName(filePath);

                if (!Directory.Exists(dirName))
                {
                    Directory.CreateDirectory(dirName);
                }

                // FileMode.Append keeps lines from earlier runs. FileShare.Write lets other
                // writers open the same file while this stream holds it.
                Stream fs = new FileStream(filePath, FileMode.Append, FileAccess.Write, FileShare.Write);
                var trace = new TextWriterTraceListener(fs);
                // set the autoflush property to true for Trace
                Trace.AutoFlush = true;

                // Add trace listener tp the Listeners collection.
                trace.TraceOutputOptions = trace.TraceOutputOptions | TraceOptions.LogicalOperationStack |
                                            TraceOptions.DateTime | TraceOptions.Timestamp | TraceOptions.Callstack;
                // Trace.Listeners and Trace.AutoFlush are process-wide, so this listener receives
                // every later Trace call in the process, not only those made here.
                Trace.Listeners.Add(trace);
                Trace.TraceInformation("Start");
            }

            // Returning here, before InitializeMigrationWizardDialog, is what leaves
            // migrationWizard null for callers.
            if (m_migrationFactory != null)
            {
                ConfirmationForm.Show(ConfirmationButtons.YesNoCancel, "Migration is in progress...",
                    "Another one is not allowed!");
                return;
            }

            // NotSet is promoted so that an unspecified entry behaves as reverse engineering, both
            // in the check below and in DoFileOpen.
            if (MigrationEntry == MigrationModeInd.NotSet)
            {
                MigrationEntry = MigrationModeInd.ReverseEngineering;
            }

            if (GatherInformation)
                Trace.TraceInformation("Init CNS2MigrationOptions");
            var param = new CNS2Parameters();
            // Records that the caller is the plugin, in the requested mode, against DB2. Settings
            // code further down can branch on this.
            param.UsedBy = new WhoUseIt(ApplicationInd.Plugins, mode, DBTypeInd.DB2);

            param.Options = new CNS2OptionsMigration();

            // DDL comparison keeps its options under a separate application name and XML file,
            // apart from migration options.
            if (migrationEntry == MigrationModeInd.DDLComparing)
            {
                param.Options.AppName = "DB2 Compare DDL";
                param.Options.FileName = "DB2CompareDDLOptions.xml";
            }

            param.Options.HelpActivated += delegate(object sender, HelpSystemEventArgs e)
            {
                Plugin.ShowHelpTopic(e.Item.HTMLLink, e.Item.FileName);
            };

            // An empty UserFolder setting falls back to the mode-specific folder under application
            // data.
            param.Options.UserFolder = Settings.Default.UserFolder == string.Empty
                ? Plugin.ApplicationDataDirectory + migrationFolderPath
                : Settings.Default.UserFolder;

            // Every mode except reverse engineering needs AdvancedAlterPreserveData. A null value
            // is treated as no connection, so a warning is shown and the constructor returns with
            // migrationWizard null.
            if (MigrationEntry != MigrationModeInd.ReverseEngineering)
            {
                var sValue = "AdvancedAlterPreserveData";
                var value = ModuleSettings.GetSetting("DB2", sValue);

                if (value != null)
                {
                    // The cast requires the stored setting to be a bool.
                    param.Options.PLSettings.SetOption(PlOptionIdx.CAAlterPreserveData, (bool)value);
                }
                else
                {
                    ConfirmationForm.Show(ConfirmationButtons.OK, "Warning", "A Database connection is required before proceeding. Please connect and retry.");
                    return;
                }
            }

            if (migrationEntry == MigrationModeInd.DDLComparing)
            {
                // Only DDL comparison merges ambiguous changes across objects.
                param.Options.PLSettings.SetOption(PlOptionIdx.MergeAmbigousChangesAcrossObjects, true);
            }

            //_runstats options
            var sValue1 = "ZOSSettings.RunstatsSettings.EnableRunstats";
            // Each optional utility setting below is applied only when present. A missing one
            // leaves the option at its default.
            var value2 = ModuleSettings.GetSetting("DB2", sValue1);

            if (value2 != null)
            {
                param.Options.PLSettings.SetOption(PlOptionIdx.RunStatsForTable, (bool)value2);
            }

            var sValue2 = "ZOSSettings.RunstatsSettings.AlwaysCollectIndexStatistics";
            var value3 = ModuleSettings.GetSetting("DB2", sValue2);

            if (value3 != null)
            {
                param.Options.PLSettings.SetOption(PlOptionIdx.RunStatsForIndex, (bool)value3);
            }

            string sValue3 = "LUWSettings.RunstatsSettings.EnableRunstats";
            object value4 = ModuleSettings.GetSetting("DB2", sValue3);

            if (value4 != null)
            {
                param.Options.PLSettings.SetOption(PlOptionIdx.RunstatsForTableLUW, (bool)value4);
            }

            var sValue4 = "ZOSSettings.AllUtilSettings";
            var value5 = ModuleSettings.GetSetting("DB2", sValue4);

            if (value5 != null)
            {
                // The all-utility settings are passed through as objects, without a cast.
                param.Options.PLSettings.SetOption(PlOptionIdx.AllUtilParmsZOS, value5);
            }
            var sValue5 = "LUWSettings.AllUtilSettings";
            var value6 = ModuleSettings.GetSetting("DB2", sValue5);

            if (value6 != null)
            {
                param.Options.PLSettings.SetOption(PlOptionIdx.AllUtilParmsLUW, value6);
            }

            var sValue6 = "ZOSSettings.AllUtilSettings.UseTempTables";
            var value7 = ModuleSettings.GetSetting("DB2", sValue6);

            if (value7 != null)
            {
                param.Options.PLSettings.SetOption(PlOptionIdx.UseTempTablesForAllUtil, value7);
            }

            var sValue7 = "ZOSSettings.CheckDataSettings.EnableCheckData";
            var value8 = ModuleSettings.GetSetting("DB2", sValue7);

            if (value8 != null)
            {
                param.Options.PLSettings.SetOption(PlOptionIdx.CheckDataEnableCheckData, value8);
            }

            // These three options are fixed whatever the stored settings say.
            param.Options.PLSettings.SetOption(PlOptionIdx.RunStatsAfterAlter, true);
            param.Options.PLSettings.SetOption(PlOptionIdx.CAAlterRecreateIndexes, true);
            param.Options.PLSettings.SetOption(PlOptionIdx.CAAlterRespectInvalid, false);

            // The cast requires QuoteIdentifiers to hold a bool. True maps to Always quoting and
            // false to Never.
            var useQuotedIdentifier = (bool)ModuleSettings.GetSetting(null, "QuoteIdentifiers");
            param.Options.PLSettings.SetOption(PlOptionIdx.QuoteIdentifier, useQuotedIdentifier ? QuotingTypeInd.Always : QuotingTypeInd.Never);

            // Full mode adds dependency checking and does not skip prerequisite checks. Compare
            // mode leaves both options at their defaults.
            if (mode == ManageModeInd.Full)
            {
                param.Options.PLSettings.SetOption(PlOptionIdx.CheckDependency, true);
                param.Options.PLSettings.SetOption(PlOptionIdx.SkipPrerequisetChecking, false);
            }

            if (GatherInformation)
                Trace.TraceInformation("Init logger");
            // A file logger is attached only when tracing is on and no logger is set. Its folder
            // follows the same LogFilePath fallback as in ExtractDDL.
            if (GatherInformation && param.Options.ControlLogger == null)
            {
                var logger = new Logger("QM DB2",
                    Settings.Default.LogFilePath == string.Empty
                        ? Plugin.ApplicationDataDirectory + "Plugins\\DB2 Migration"
                        : Settings.Default.LogFilePath,
                    "QuestDB2Migration.log");
                // The size cap comes from the SetMaxLogfileSize setting.
                logger.SetMaxLogfileSize(Settings.Default.SetMaxLogfileSize);
                param.Options.ControlLogger = logger;
            }

            if (GatherInformation)
                Trace.TraceInformation("Invoke Icon Start");

            if (GatherInformation)
                Trace.TraceInformation("Init params for wizard");
            var args = new ConnectDlgEventArgs();
            args.InstanceEnvironment = new CNS2Instance(Plugin.MainForm);

            // The wizard fills its list of recent connections by calling InitRecentList, which
            // returns the host's DB2 connections.
            param.PluginOptions.RegisteredListHandler = InitRecentList;
            param.PluginOptions.PLSettings = param.Options.PLSettings;
            var connectParam = new ConnectParams();
            var connectMediator = Plugin.CurrentConnection;

            // Copies the host connection as the registered current connection. Unlike ExtractDDL,
            // DefaultSchemaAuth falls back only to the login, and ConnectionType is changed only
            // when the driver-interface flag equals "Yes".
            if (connectMediator != null)
            {
                connectParam.Login = connectMediator.ConnectOptions.UserName;
                connectParam.Password = Plugin.Decrypt(connectMediator.ConnectOptions.Password);
                connectParam.DBAlias = connectMediator.ConnectOptions.Database;
                connectParam.DisplayName = connectMediator.ConnectOptions.Name;
                connectParam.CurrentDB = connectParam.DBAlias;
                connectParam.DefaultSchemaAuth =
                    connectMediator.ConnectOptions.ExtraParameters.ContainsKey("DefaultSchema")
                        ? connectMediator.ConnectOptions.ExtraParameters["DefaultSchema"]
                        : connectParam.Login;
                if (connectMediator.ConnectOptions.ExtraParameters.ContainsKey("IsDataServerDriverInterface"))
                {
                    var str = string.Empty;
                    connectMediator.ConnectOptions.ExtraParameters.TryGetValue("IsDataServerDriverInterface", out str);
                    if (str == "Yes")
                    {
                        connectParam.ConnectionType = ConnectionTypeInd.DataServerDriverInterface;
                        connectParam.DataSource = connectMediator.ConnectOptions.HostName;
                    }
                }

                param.PluginOptions.CurrentRegisteredConnection = connectParam;
            }


            args.InstanceEnvironment.LinkParameters = param;
            args.Parameters = param;

            // DDL comparison starts its first side on an unregistered connection with alias TEST
            // and schema SCHEMA1. Other modes take the first stored connection.
            if (migrationEntry == MigrationModeInd.DDLComparing)
            {
                args.Connect1 = new ConnectParams
                {
                    DBAlias = "TEST",
                    CurrentSchema = "SCHEMA1",
                    ConnectionType = ConnectionTypeInd.UnRegisteredD
                };
            }
            else
            {
                args.Connect1 = (ConnectParams)param.Options.ConnectionList[0];
            }
            // The stored ConnectionList must hold at least two entries, or indexing it throws
            // before the wizard is created.
            args.Connect2 = (ConnectParams)param.Options.ConnectionList[1];
            if (GatherInformation)
                Trace.TraceInformation("Init new wizard");
            // Only after this call is migrationWizard non-null, so any return above leaves it
            // null.
            InitializeMigrationWizardDialog(args);

            if (Plugin.CurrentConnection != null)
            {
                // The host connection's statement terminator is applied after the dialog exists.
                // With no current connection, the option keeps its default.
                param.Options.PLSettings.SetOption(PlOptionIdx.StatementTerminator, Plugin.CurrentConnection.StatementTerminator);
            }
            if (GatherInformation)
                Trace.TraceInformation("new MigrationFactory() - done!");
        }
        /// <summary>
        /// Creates the dialog and attaches the collaborators it calls back into: the project
        /// loader, script execution, syncpoint reformatting, help resources and the
        /// recent-connection list. Both Finished and Canceled lead to LinkWizardForm_Finished,
        /// which calls Dispose. Generated scripts go to MigrationScriptGenerated.
        /// </summary>
        private void InitializeMigrationWizardDialog(ConnectDlgEventArgs args)
        {
            migrationWizard = new MigrationWizardDlg(Plugin.MainForm, args);
            migrationWizard.LoadProjectManager = new CNS2RootManager();
            migrationWizard.ExecuteScriptInToad = new CNS2ExecuteScriptInToad();
            migrationWizard.ReformatScript = ReformatToSYNCifNeeded;
            migrationWizard.ResHelper = PLHelper.ResHelper;
            migrationWizard.MigrationMode = MigrationEntry;
            migrationWizard.RegisteredListHandler = InitRecentList;
            ((IWizardControl)migrationWizard.WizardControl).Finished += LinkWizardForm_Finished;
            ((IWizardControl)migrationWizard.WizardControl).Canceled += LinkWizardForm_Finished;
            migrationWizard.ScriptGenerated = MigrationScriptGenerated;
        }

        /// <summary>
        /// Does nothing while the wizard is executing, so a Finished or Canceled event at that time
        /// leaves the handlers and fields in place. Otherwise it detaches both handlers before
        /// disposing the dialog, clears the running marker so DoFileOpen can start again, and
        /// resets the entry mode.
        /// </summary>
        public void Dispose()
        {
            if (migrationWizard != null && migrationWizard.Processing == ProcessingModeInd.Executing)
                return;

            if (migrationWizard != null)
            {
                ((IWizardControl)migrationWizard.WizardControl).Finished -= LinkWizardForm_Finished;
                ((IWizardControl)migrationWizard.WizardControl).Canceled -= LinkWizardForm_Finished;
                migrationWizard.Dispose();
            }

            m_migrationFactory = null;
            MigrationEntry = MigrationModeInd.NotSet;
        }

        /// <summary>
        /// Creates a CompareWrapper through its own constructor, then points its wizard at the
        /// project file before queuing Start. A null dialog ends the call silently.
        /// </summary>
        public static void OpenFile(string file)
        {
            MigrationFactory migrationFactory = new CompareWrapper();

            if (migrationFactory.migrationWizard == null)
                return;

            migrationFactory.migrationWizard.ProjectFile = file;
            Plugin.BeginInvoke(new ThreadStart(migrationFactory.migrationWizard.Start));
        }

        /// <summary>
        /// Opens a project file only for a reverse-engineering instance that has a dialog. The
        /// first call marks this instance as running and queues Start. Later calls are ignored
        /// until Dispose clears the marker.
        /// </summary>
        void IEditControlOpen.DoFileOpen(string file)
        {
            if (MigrationEntry != MigrationModeInd.ReverseEngineering)
                return;

            if (migrationWizard == null)
                return;

            if (m_migrationFactory == null)
            {
                m_migrationFactory = this;
                migrationWizard.ProjectFile = file;
                Plugin.BeginInvoke(new ThreadStart(migrationWizard.Start));
            }
        }

        /// <summary>
        /// Lists every host connection whose ProviderType is "DB2" as ConnectParams. The password
        /// is decrypted only when one is stored. DefaultSchemaAuth is set only when the extra
        /// parameter exists.
        /// </summary>
        public List<ConnectParams> InitRecentList()
        {
            var param = new List<ConnectParams>();
            foreach (var connect in Plugin.AvailableConnections)
            {
                if (connect.ProviderType == "DB2")
                {
                    var connectParam = new ConnectParams();
                    connectParam.Login = connect.UserName;
                    if (connect.Password != null)
                    {
                        connectParam.Password = Plugin.Decrypt(connect.Password);
                    }

                    connectParam.DBAlias = connect.Database;
                    connectParam.DisplayName = connect.Name;
                    if (connect.ExtraParameters.ContainsKey("DefaultSchema"))
                    {
                        connectParam.DefaultSchemaAuth = connect.ExtraParameters["DefaultSchema"];
                    }

                    // Here the mere presence of the IsDataServerDriverInterface key selects the
                    // driver-interface type, whatever its value. The constructor, by contrast,
                    // requires "Yes".
                    if (connect.ExtraParameters.ContainsKey("IsDataServerDriverInterface"))
                    {
                        connectParam.ConnectionType = ConnectionTypeInd.DataServerDriverInterface;
                        connectParam.DataSource = connect.HostName;
                    }

                    param.Add(connectParam);
                }
            }

            return param;
        }

        private void bi_ItemClicked(object sender, EventArgs e)
        {
            // Shows the existing dialog again. migrationWizard must already have been built.
            migrationWizard.ShowWizard();
        }

        private void LinkWizardForm_Finished(object sender, WizardControlEventArgs e)
        {
            // Runs Dispose for both finishing and cancelling the wizard.
            Dispose();
        }

        /// <summary>
        /// Opens a generated script in the host editor. The connection is, in order of preference:
        /// an IConnection passed in Tag; the current connection, if the user accepts it for
        /// snapshot or unregistered sources; an existing connection matched by database and host;
        /// or a newly opened one. If no connection results, nothing is opened.
        /// </summary>
        private static void MigrationScriptGenerated(object sender, ScriptGenEventArgs e)
        {
            var connectionMediator = Plugin.CreateConnectionMediator("DB2");
            // SavePassword is set so the new connection description keeps the password taken from
            // the wizard parameters.
            connectionMediator.SavePassword = true;

            connectionMediator.UserName = e.ConnectParams.Login;
            connectionMediator.Password = e.ConnectParams.Password;
            connectionMediator.Database = e.ConnectParams.DBAlias.Trim();
            // DefaultSchema is added only when not already present and only when the wizard
            // supplied a non-empty value, which is trimmed first.
            if (!connectionMediator.ExtraParameters.ContainsKey("DefaultSchema") &&
                !string.IsNullOrEmpty(e.ConnectParams.DefaultSchemaAuth))
            {
                connectionMediator.ExtraParameters.Add("DefaultSchema", e.ConnectParams.DefaultSchemaAuth.Trim());
            }

            if (e.ConnectParams.ConnectionType == ConnectionTypeInd.DataServerDriverInterface &&
                !connectionMediator.ExtraParameters.ContainsKey("IsDataServerDriverInterface"))
            {
                connectionMediator.ExtraParameters.Add("IsDataServerDriverInterface", "Yes");
            }

            // This is captured before any connection is opened. It later decides the statement
            // terminator handed to the syncpoint rewriter.
            var bCreateConnection = Plugin.CurrentConnection == null;
            IConnection conn = null;
            ConnectionOptions connectOptions;
            // If the conversion throws, DB2 information extraction is started and the conversion
            // is retried once. A second failure propagates to the caller.
            try
            {
                connectOptions = CNS2Connection.ConvertToFullConnection(e.ConnectParams);
            }
            catch
            {
                CNS2Connection.StartDB2InfoExtraction(null, false);
                connectOptions = CNS2Connection.ConvertToFullConnection(e.ConnectParams);
            }

            // A caller can supply a ready connection through Tag, which bypasses all lookup.
            if (e.Tag != null)
            {
                conn = (IConnection)e.Tag;
            }
            else
            {
                // Snapshot and unregistered sources have no server to connect to. The user is
                // asked whether to use the current connection, and Cancel leaves conn null, so the
                // method returns.
                if (connectOptions.ConnectionType == ConnectionTypeInd.Snapshot ||
                    connectOptions.ConnectionType == ConnectionTypeInd.UnRegisteredD)
                {
                    if (ConfirmationForm.Show(ConfirmationButtons.OKCancel, "No connection to pass script",
                        "Would you like to use current connection?") == DialogResult.OK)
                    {
                        conn = Plugin.CurrentConnection;
                    }
                }
                else
                {
                    // A null DataSource becomes "LOCAL" as the host name, which the matching below
                    // compares against.
                    connectionMediator.HostName = connectOptions.DataSource ?? "LOCAL";
                    // For driver-interface connections, the options of the first open connection
                    // with the same database and host name are reused instead of the freshly built
                    // description.
                    if (e.ConnectParams.ConnectionType == ConnectionTypeInd.DataServerDriverInterface &&
                        Plugin.Connections != null)
                    {
                        foreach (IConnection connection in Plugin.Connections)
                        {
                            if (connection.ConnectOptions.Database == connectionMediator.Database &&
                                connection.ConnectOptions.HostName == connectionMediator.HostName)
                            {
                                connectionMediator = connection.ConnectOptions;
                                break;
                            }
                        }
                    }
                    conn = Plugin.OpenConnection(connectionMediator);
                }
            }

            // Stops when there is no connection, for example after the user declined the prompt
            // above.
            if (conn == null) return;

            // added 458052: Syncpoints
            var generateSyncPoint = (bool)ModuleSettings.GetSetting("DB2", "GenerateSyncpoints");

            if (!conn.Connected)
            {
                conn.Connect();
            }

            // With no current connection at the start, ";" is used. Otherwise the connection's own
            // terminator is used. For example, a connection with terminator "@" passes "@" to the
            // rewriter.
            string _stmtterm = string.Empty;
            // e.ConnectParams.DefaultSchemaAuth is set from Plugin.CurrentConnection
            // so no need to change it once there is a connection
            if (bCreateConnection)
            {
                _stmtterm = ";";
            }
            else
            {
                _stmtterm = conn.StatementTerminator;
            }

            // The script text is captured by the editor delegates built below.
            var newScript = e.ScriptText;
            ThreadStart openScript;
            if (generateSyncPoint)
            {
                openScript = () =>
                {
                    // Connection type "DB2" selects the z/OS dialect for syncpoint rewriting, and
                    // any other type selects LUW. This branch does not pass EditorCaption.
                    Plugin.OpenScriptInEditor(
                        SyncpointGenerator.RewriteScript(newScript,
                            conn.Type == "DB2" ? Language.DB2ZOS : Language.DB2LUW, _stmtterm), conn,
                        e.ConnectParams.DefaultSchemaAuth);
                };
            }
            else
            {
                openScript = () => { Plugin.OpenScriptInEditor(newScript, conn, e.ConnectParams.DefaultSchemaAuth, e.EditorCaption); };
            }

            // An empty script opens nothing, although a connection may already have been opened
            // and connected above.
            if (!string.IsNullOrEmpty(newScript))
            {
                // Control.Invoke runs the delegate on the main form's UI thread and waits for it
                // to finish.
                Plugin.MainForm.Invoke(openScript);
            }
        }

        /// <summary>
        /// Rewrites the script held in arg.Tag with syncpoints when a current connection exists,
        /// GenerateSyncpoints is true and the script is non-empty. With no current connection, Tag
        /// is left as it was. Otherwise the original string is put back.
        /// </summary>
        public void ReformatToSYNCifNeeded(object sender, EventArgsAdv arg)
        {
            string str = (string) arg.Tag;
            if (Plugin.CurrentConnection != null)
            {
                var generateSyncPoint = (bool) ModuleSettings.GetSetting("DB2", "GenerateSyncpoints");
                string oldScript = str;
                if (generateSyncPoint && !string.IsNullOrEmpty(str))
                {
                    // Connection type "DB2" selects the z/OS dialect and any other type selects
                    // LUW, using the current connection's terminator.
                    arg.Tag = SyncpointGenerator.RewriteScript(oldScript,
                        Plugin.CurrentConnection.Type == "DB2" ? Language.DB2ZOS : Language.DB2LUW,
                        Plugin.CurrentConnection.StatementTerminator);
                }
                else
                {
                    arg.Tag = oldScript;
                }
            }
        }

        /// <summary>
        /// Runs a script on a connection opened from the login, password and trimmed alias in the
        /// given options. A null or empty script returns before any connection is created.
        /// </summary>
        private class CNS2ExecuteScriptInToad : ICNSExecuteScriptInToad
        {
            public void ExecuteScriptInToad(string str, ConnectionOptions opt)
            {
                if (string.IsNullOrEmpty(str))
                    return;

                var mediator = Plugin.CreateConnectionMediator("DB2");
                mediator.SavePassword = true;

                mediator.UserName = opt.Login;
                mediator.Password = opt.Password;
                mediator.Database = opt.DBAlias.Trim();

                var connection = Plugin.OpenConnection(mediator);

                // The script runs on the connection just opened, not on the host's current
                // connection.
                Plugin.ExecuteScript(str, connection);
            }
        }
    }
}
