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
    /// <summary>A server version (major, minor, modification level).</summary>
    [Serializable]
    public class CNSVersion : ICNSVersion, IComparable<ICNSVersion>
    {
        public static readonly CNSVersion V8_0 = new CNSVersion(8, 0), V8_1_1 = new CNSVersion(8, 1, 1), V8_2_2 = new CNSVersion(8, 2, 2),
            V9_0 = new CNSVersion(9, 0), V9_1 = new CNSVersion(9, 1), V9_5 = new CNSVersion(9, 5), V9_7 = new CNSVersion(9, 7),
            V10_0 = new CNSVersion(10, 0), V10_5 = new CNSVersion(10, 5), V10_5_4 = new CNSVersion(10, 5, 4);

        public CNSVersion(int major) : this(major, 0, 0) { }
        public CNSVersion(int major, int minor) : this(major, minor, 0) { }
        public CNSVersion(int major, int minor, int build) { Major = major; Minor = minor; Build = build; }

        public int Major { get; private set; }
        public int Minor { get; private set; }
        public int Build { get; private set; }
        public Version Value { get { return new Version(Major, Minor, Build); } }

        public int CompareTo(ICNSVersion other)
        {
            if (other == null) return 1;
            int c = Major.CompareTo(other.Major);
            if (c != 0) return c;
            c = Minor.CompareTo(other.Minor);
            if (c != 0) return c;
            var o = other as CNSVersion;
            return o == null ? 0 : Build.CompareTo(o.Build);
        }

        public int CompareTo(object obj) { return CompareTo(obj as ICNSVersion); }
        public override bool Equals(object obj) { var v = obj as ICNSVersion; return v != null && CompareTo(v) == 0; }
        public override int GetHashCode() { return Major * 10000 + Minor * 100 + Build; }
        public override string ToString() { return Major + "." + Minor + "." + Build; }
    }

    /// <summary>Where a model comes from: a live database, a DDL file or a snapshot, and how to reach it.</summary>
    [Serializable]
    public class ConnectionOptions : ICloneable
    {
        public ConnectionTypeInd ConnectionType { get; set; }
        public DBInd DbType { get; set; }
        public string DataSource { get; set; }
        public string CurrentDB { get; set; }
        public string CurrentSchema { get; set; }
        public string DBAlias { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public int Port { get; set; }
        public string Protocol { get; set; }
        public string Security { get; set; }
        public int Timeout { get; set; }
        public bool WinAuth { get; set; }
        public string Home { get; set; }
        /// <summary>DDL script file(s) (';'-separated) or snapshot file of an offline model.</summary>
        public string Path { get; set; }
        public bool IsFake { get; set; }
        public bool NotExists { get; set; }
        public bool ConnectByDBAlias { get; set; }
        public bool DefaultSchemaAuth { get; set; }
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

        public object Clone() { return MemberwiseClone(); }
        public override string ToString() { return GetFullDef(); }
    }

    public delegate void CommandExecutingEventHandler(object sender, CommandExecutingEventArgs e);

    /// <summary>Progress of a long command (load, script, execution) raised to the UI.</summary>
    public class CommandExecutingEventArgs : EventArgs
    {
        public enum CallbackFlagInd { None, Start, Step, Finish, Error, Cancel, Message, LoadingStart, LoadingFinish, ScriptingStart, ScriptingFinish, ExecutionStart, ExecutionFinish }

        public CommandExecutingEventArgs() { }
        public CommandExecutingEventArgs(CallbackFlagInd flag) { CallbackFlag = flag; }
        public CommandExecutingEventArgs(object progress, CallbackFlagInd flag) { Progress = progress; CallbackFlag = flag; }

        public CallbackFlagInd CallbackFlag { get; set; }
        public object Progress { get; set; }
        public Exception ErrorException { get; set; }
        public object ExecutionResult { get; set; }
        public ICNSNode Node { get; set; }
        public object Tag { get; set; }
        public bool CmdCanceled { get; set; }
    }

    /// <summary>One piece of a generated script with the object it belongs to.</summary>
    [Serializable]
    public class ScriptBlock
    {
        public ScriptBlock() { }
        public ScriptBlock(string text, NodeId id) { Text = text; Id = id; }
        public string Text { get; set; }
        public NodeId Id { get; set; }
        public SQLObject ItemType { get; set; }
        public override string ToString() { return Text; }
    }

    /// <summary>A generated script: ordered blocks, joined into its text.</summary>
    [Serializable]
    public class CNSScript : ICNSScript
    {
        public static string CurrentSchema = "CURRENT SCHEMA";
        public static string CurrentPath = "CURRENT PATH";
        private readonly List<ScriptBlock> m_blocks = new List<ScriptBlock>();

        public IList<ScriptBlock> Blocks { get { return m_blocks; } }
        public bool NoTransaction { get; set; }
        public SQLObject ItemType { get; set; }
        public string Text { get { return string.Concat(m_blocks.Select(b => b.Text)); } }

        public ScriptBlock AddBlock(string text) { return AddBlock(text, null); }
        public ScriptBlock AddBlock(string text, NodeId id) { var b = new ScriptBlock(text, id); m_blocks.Add(b); return b; }
        public void Fill(IEnumerable<string> lines) { foreach (var l in lines) AddBlock(l); }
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
    public class ScriptExecuteMarker
    {
        public ScriptExecuteMarker(string script, bool executed) { Script = script; Executed = executed; }
        public string Script { get; private set; }
        public bool Executed { get; set; }
    }

    /// <summary>Old and new values of one compared property.</summary>
    [Serializable]
    public class CNSValuesPair<T>
    {
        public CNSValuesPair(T value) { First = value; Second = value; }
        public CNSValuesPair(T first, T second) { First = first; Second = second; }
        public T First { get; set; }
        public T Second { get; set; }
    }

    /// <summary>Renamed columns of a table: old name to new name.</summary>
    public class DependencesColumnsList
    {
        private readonly Dictionary<string, string> m_map = new Dictionary<string, string>();
        public DependencesColumnsList(string oldName, string newName) { if (!string.IsNullOrEmpty(oldName)) m_map[oldName] = newName; }
        public void Add(string oldName, string newName) { m_map[oldName] = newName; }
        public string GetNewColumnName(string oldName) { string n; return oldName != null && m_map.TryGetValue(oldName, out n) ? n : oldName; }
        public ICollection<string> GetKeys() { return m_map.Keys; }
    }

    /// <summary>Strings of an assembly's resource file.</summary>
    public class ResourceHelper
    {
        private readonly ResourceManager m_manager;
        public ResourceHelper(Assembly assembly, string baseName)
        {
            if (baseName != null && baseName.EndsWith(".resources", StringComparison.Ordinal))
                baseName = baseName.Substring(0, baseName.Length - ".resources".Length);
            m_manager = new ResourceManager(baseName, assembly);
        }
        public string GetString(string key) { try { return m_manager.GetString(key) ?? key; } catch (MissingManifestResourceException) { return key; } }
        /// <summary>The string for the key (the key itself when missing), formatted with args when given.</summary>
        public string GetResString(string key, params object[] args)
        {
            string s = GetString(key);
            return args == null || args.Length == 0 ? s : string.Format(s, args);
        }
    }

    /// <summary>Options of a saved compare project.</summary>
    [Serializable]
    public class CNSProjectOptions
    {
        public bool NoSnapshots { get; set; }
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
        public object MigrationAdvOptions { get; set; }
        public bool DoRaiseException() { return !NoConnections; }
    }
}
