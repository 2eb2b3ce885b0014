// Stand-in for the desktop program's plug-in services (Quest.Toad.Plugin, not here): connections, scripts, help and folders for the DB2 compare wrapper.
using System;
using System.Collections.Generic;
using System.IO;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Plugin
{
    public static partial class Plugin
    {
        /// <summary>The saved connections.</summary>
        public static IEnumerable<ConnectMediator> AvailableConnections
        {
            get { return ConnectionHierarchy.Instance.Items; }
        }

        /// <summary>The application's data folder, ending with a separator.</summary>
        public static string ApplicationDataDirectory
        {
            get { return Global.ApplicationDataDirectory + Path.DirectorySeparatorChar; }
        }

        /// <summary>A new, empty connection description of the provider named (e.g. "DB2").</summary>
        public static ConnectMediator CreateConnectionMediator(string providerType)
        {
            foreach (Provider provider in Provider.Providers)
                if (string.Equals(provider.Type, providerType, StringComparison.OrdinalIgnoreCase))
                    return provider.CreateMediator();
            throw new InvalidOperationException("No " + providerType + " provider is loaded.");
        }

        /// <summary>Opens (or reuses) the connection the mediator describes.</summary>
        public static IConnection OpenConnection(ConnectMediator mediator)
        {
            return ConnectionFacade.GetConnection(mediator);
        }

        /// <summary>Runs the script on the connection and returns the statements' results; the first failing statement's error is thrown.</summary>
        public static System.Collections.Generic.List<CommandResult> ExecuteScript(string script, IConnection connection)
        {
            var results = new System.Collections.Generic.List<CommandResult>();
            using (var engine = new ScriptEngine(connection))
            {
                foreach (CommandResult r in engine.ExecuteScript(script))
                {
                    results.Add(r);
                    if (r.Exception != null) throw r.Exception;
                }
            }
            return results;
        }

        /// <summary>The members of an object list node.</summary>
        public static TrlCollection GetObjectListTrls(ITrl trl)
        {
            return trl.GetTrls();
        }

        /// <summary>Shows a topic of a help file, when the file is there.</summary>
        public static void ShowHelpTopic(string link, string file)
        {
            if (!string.IsNullOrEmpty(file) && File.Exists(file))
                System.Windows.Forms.Help.ShowHelp(Global.MainForm, file, System.Windows.Forms.HelpNavigator.Topic, link);
        }

        /// <summary>Opens a new SQL editor on the connection with the script, running in the schema given.</summary>
        public static EditorForm OpenScriptInEditor(string sql, IConnection connection, string schema)
        {
            return OpenScriptInEditor(sql, connection, schema, null);
        }

        /// <summary>Opens a new SQL editor on the connection with the script, running in the schema given, with the caption given.</summary>
        public static EditorForm OpenScriptInEditor(string sql, IConnection connection, string schema, string caption)
        {
            EditorForm editor = OpenScriptInEditor(sql, connection);
            if (!string.IsNullOrEmpty(schema))
                editor.SelectedDatabase = schema;
            if (!string.IsNullOrEmpty(caption))
                editor.Text = caption;
            return editor;
        }
    }
}
