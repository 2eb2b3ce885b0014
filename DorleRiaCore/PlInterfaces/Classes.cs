// Own code: the engine core's value classes (versions, connection options, scripts, events).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text;

namespace DorleRia.Schema.Common.PlInterfaces
{

    /// <summary>Where a model comes from: a live database, a DDL file or a snapshot, and how to reach it.</summary>
    [Serializable]
    public class ConnectionOptions : ICloneable, IConnectionOptions
    {
        public ConnectionTypeInd ConnectionType { get; set; }
        /// <summary>The server type as the client reports it (e.g. "DB2/LINUXX8664", "DB2"), null until known.</summary>
        public string DbType { get; set; }
        public string DataSource { get; set; }
        public string CurrentDB { get; set; }
        public string CurrentSchema { get; set; }
        public string DBAlias { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public string Port { get; set; }
        public string Protocol { get; set; }
        public string Security { get; set; }
        public int Timeout { get; set; }
        public bool WinAuth { get; set; }
        public string Home { get; set; }
        /// <summary>DDL script file(s) (';'-separated) or snapshot file of an offline model.</summary>
        public string Path { get; set; }
        public bool IsFake { get; set; }
        /// <summary>The database name of a model that stands for no server (the scripter's fake connection).</summary>
        public const string FakeDatabaseName = "[FAKE DB]";

        private bool m_notExists;

        /// <summary>No database stands behind these options: set explicitly, or named with the fake database name.</summary>
        public bool NotExists
        {
            get { return m_notExists || CurrentDB == FakeDatabaseName; }
            set { m_notExists = value; }
        }
        public bool ConnectByDBAlias { get; set; }
        public string DefaultSchemaAuth { get; set; }
        public string CurrentPath { get; set; }
        public bool UseCustomConnString { get; set; }
        public string CustomConnectionString { get; set; }
        public string Version { get; set; }
        public string DisplayName { get; set; }

        /// <summary>A readable description of the source: the file for offline models, else user@database.</summary>
        public string GetFullDef()
        {
            if (!string.IsNullOrEmpty(DisplayName)) return DisplayName;
            if (!string.IsNullOrEmpty(Path)) return Path;
            return (string.IsNullOrEmpty(Login) ? string.Empty : Login + "@") + (DBAlias ?? CurrentDB ?? DataSource);
        }

        /// <summary>As GetFullDef(separator); bShort leaves the user out.</summary>
        public string GetFullDef(string separator, bool bShort)
        {
            if (!bShort) return GetFullDef(separator);
            if (!string.IsNullOrEmpty(DisplayName)) return DisplayName;
            if (!string.IsNullOrEmpty(Path)) return Path;
            return DBAlias ?? CurrentDB ?? DataSource;
        }

        /// <summary>
        /// As GetFullDef, the parts of user@database joined with the separator; a script by its file name without
        /// its extension (the callers make file names of it and the save dialogs add the extension of the type picked).
        /// </summary>
        public string GetFullDef(string separator)
        {
            if (!string.IsNullOrEmpty(DisplayName)) return DisplayName;
            if (!string.IsNullOrEmpty(Path)) return System.IO.Path.GetFileNameWithoutExtension(Path);
            return (string.IsNullOrEmpty(Login) ? string.Empty : Login + separator) + (DBAlias ?? CurrentDB ?? DataSource);
        }

        public object Clone() { return MemberwiseClone(); }
        public override string ToString() { return GetFullDef(); }
    }



    /// <summary>A named step of a generated script and the actions that write its statements.</summary>
    public interface ICNSActionsBlock
    {
        string Name { get; }
        IList<IScriptAction> Actions { get; }
        string Text { get; }
    }

    /// <summary>A script step: its actions' statements, in order.</summary>
    public class CNSScriptBlock : ICNSActionsBlock
    {
        private readonly List<IScriptAction> m_actions;
        private string m_text;

        public CNSScriptBlock(string name, IEnumerable<IScriptAction> actions)
        {
            Name = name;
            m_actions = new List<IScriptAction>(actions ?? new IScriptAction[0]);
        }

        public string Name { get; private set; }
        public IList<IScriptAction> Actions { get { return m_actions; } }

        /// <summary>The statements of every action (each ends a line); written once, then kept.</summary>
        public string Text
        {
            get
            {
                if (m_text == null)
                {
                    var sb = new StringBuilder();
                    foreach (var action in m_actions)
                        foreach (var line in action.GetScript())
                        {
                            if (string.IsNullOrEmpty(line)) continue;
                            sb.Append(line);
                            if (!line.EndsWith("\n", StringComparison.Ordinal)) sb.Append("\r\n");
                        }
                    m_text = sb.ToString();
                }
                return m_text;
            }
        }

        /// <summary>Positions in Text of the delimiter where it stands outside quotes (the chars in quotes open and close a quoted part).</summary>
        public SortedList<int, string> Split(string delimiter, IList<char> quotes)
        {
            var result = new SortedList<int, string>();
            string text = Text;
            char open = '\0';
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (open != '\0')
                {
                    if (c == open) open = '\0';
                    continue;
                }
                if (quotes != null && quotes.Contains(c)) { open = c; continue; }
                if (string.CompareOrdinal(text, i, delimiter, 0, delimiter.Length) == 0)
                {
                    result.Add(i, delimiter);
                    i += delimiter.Length - 1;
                }
            }
            return result;
        }

        public override string ToString() { return Text; }
    }

    /// <summary>A statement (or several) given as text.</summary>
    public class ScriptActionCustom : IScriptAction
    {
        private readonly string m_text;
        public ScriptActionCustom(string text) { m_text = text; }
        public ICNSPair Pair { get { return null; } }
        public ScriptActionType ActionType { get { return ScriptActionType.Custom; } }
        public IList<string> GetScript() { return string.IsNullOrEmpty(m_text) ? new List<string>() : new List<string> { m_text }; }
        public override string ToString() { return m_text; }
    }

    /// <summary>Comment lines in the script (each line prefixed with -- when bAsComment).</summary>
    public class ScriptActionComment : IScriptAction
    {
        private readonly List<string> m_lines;
        private readonly bool m_bAsComment;
        public ScriptActionComment(string text) : this(text, false) { }
        public ScriptActionComment(string text, bool bAsComment) : this(new List<string> { text }, bAsComment) { }
        public ScriptActionComment(IList<string> lines, bool bAsComment) { m_lines = new List<string>(lines ?? new string[0]); m_bAsComment = bAsComment; }
        public ICNSPair Pair { get { return null; } }
        public ScriptActionType ActionType { get { return ScriptActionType.Comment; } }
        public IList<string> GetScript()
        {
            if (!m_bAsComment) return new List<string>(m_lines);
            return m_lines.Select(l => string.Join("\r\n", (l ?? string.Empty).Replace("\r\n", "\n").Split('\n').Select(x => "-- " + x)) + "\r\n").ToList();
        }
    }

    /// <summary>A generated script: its steps in order.</summary>
    public class CNSScript : ICNSScript
    {
        public static string CurrentSchema = null;
        public static string CurrentPath = null;
        private readonly List<ICNSActionsBlock> m_blocks = new List<ICNSActionsBlock>();

        public IList<ICNSActionsBlock> Blocks { get { return m_blocks; } }
        public bool NoTransaction { get; set; }
        public SQLObject ItemType { get; set; }
        public string Text { get { return string.Concat(m_blocks.Select(b => b.Text)); } }

        public CNSScriptBlock AddBlock(string name, IScriptAction action) { return AddBlock(name, new[] { action }); }
        public CNSScriptBlock AddBlock(string name, IEnumerable<IScriptAction> actions) { var b = new CNSScriptBlock(name, actions); m_blocks.Add(b); return b; }
        public CNSScriptBlock AddBlock(string name, string text) { return AddBlock(name, new ScriptActionCustom(text)); }
        public override string ToString() { return Text; }
    }

    /// <summary>A script kept as text (view, routine or trigger bodies).</summary>
    [Serializable]
    public class TextStorage
    {
        public enum StorageType { Plain, TriggerBody, RoutineBody, ViewBody }
        public TextStorage() { }
        public TextStorage(StorageType type) { Type = type; }
        public StorageType Type { get; private set; }
        public string Text { get; set; }
        public override string ToString() { return Text; }
    }

    /// <summary>An externally run script (e.g. data unload/load) and whether it has run.</summary>
    /// <summary>A script to run outside (an unload or load step) and whether it has run.</summary>
    public class ScriptExecuteMarker
    {
        public ScriptExecuteMarker(ICNSScript text, bool processed) { Text = text; Processed = processed; }
        public ICNSScript Text { get; private set; }
        public bool Processed { get; set; }
    }

    /// <summary>Old and new values of one compared property.</summary>
    [Serializable]
    public class CNSValuesPair<T>
    {
        public CNSValuesPair(T value) { First = value; Second = value; }
        public CNSValuesPair(T first, T second) { First = first; Second = second; }
        /// <summary>The source side's value for the direction (First when bDirection).</summary>
        public T GetSourceValue(bool bDirection) { return bDirection ? First : Second; }
        public T GetTargetValue(bool bDirection) { return bDirection ? Second : First; }
        public void SetSourceValue(bool bDirection, T value) { if (bDirection) First = value; else Second = value; }
        public T First { get; set; }
        public T Second { get; set; }
    }

    /// <summary>Renamed columns of a table: old name to new name.</summary>
    public class DependencesColumnsList
    {
        /// <summary>The schemas and tables whose columns are looked for in the dependent text.</summary>
        public string SchemaNames { get; set; }
        public string TableNames { get; set; }
        private readonly Dictionary<string, string> m_map = new Dictionary<string, string>();
        public DependencesColumnsList(string oldName, string newName) { if (!string.IsNullOrEmpty(oldName)) m_map[oldName] = newName; }
        public void Add(string oldName, string newName) { m_map[oldName] = newName; }
        public string GetNewColumnName(string oldName) { string n; return oldName != null && m_map.TryGetValue(oldName, out n) ? n : oldName; }
        public ICollection<string> GetKeys() { return m_map.Keys; }
    }


    /// <summary>Options of a saved compare project.</summary>
    [Serializable]
    public class CNSProjectOptions
    {
        public bool NoSnapshots { get; set; }
        public bool IncludeNodesList { get; set; }
        public bool NoConnections { get; set; }
        public bool IncludeFilter { get; set; }
        public bool IncludeMapping { get; set; }
        public bool IncludePLSettings { get; set; }
        public bool UseBackColor { get; set; }
        public bool UseFont { get; set; }
        public string CurrentSchema { get; set; }
        public string DataSource { get; set; }
        public string CurrentDB { get; set; }
        public string ProjectDescription { get; set; }
        /// <summary>Every project carries them (the wizard reads them from any project it opens).</summary>
        public MigrationExecutionOptions MigrationAdvOptions { get; set; } = new MigrationExecutionOptions();
        public bool DoRaiseException() { return !NoConnections; }
    }
}

namespace DorleRia.General.SysInterfaces
{
    using DorleRia.Schema.Common.PlInterfaces;
    public delegate void CommandExecutingEventHandler(object sender, CommandExecutingEventArgs e);

    /// <summary>Progress of a long command (load, script, execution) raised to the UI.</summary>
    public class CommandExecutingEventArgs : EventArgs
    {
        public enum CallbackFlagInd { None, Start, Step, Finish, Error, Cancel, Message, LoadingStart, LoadingFinish, ScriptingStart, ScriptingFinish, ExecutionStart, ExecutionFinish,
        Before = 13,
        SwitchOn = 14,
        INDETERMINATE = 15,
        All = 16,
        Undefined = 17,
        First = 18,
        Second = 19,
        CFI_Unknown,
        CFI_ExecuteScript,
        CFI_GetTreeSyncScript,
        CFI_ReassemblePairsTree,
        CFI_SourceIndentModel,
        CFI_SourceLoadModel,
        CFI_TargetLoadModel,
        Left,
        Right,
        Both,
 }

        public CommandExecutingEventArgs() { }
        public CommandExecutingEventArgs(CallbackFlagInd flag) { CallbackFlag = flag; }
        public CommandExecutingEventArgs(object progress, CallbackFlagInd flag) { Progress = progress as ICommandProgress; CallbackFlag = flag; }

        public CallbackFlagInd CallbackFlag { get; set; }
        public ICommandProgress Progress { get; set; }
        public Exception ErrorException { get; set; }
        public object ExecutionResult { get; set; }
        public ICNSNode Node { get; set; }
        public object Tag { get; set; }
        public bool CmdCanceled { get; set; }
    }
}
