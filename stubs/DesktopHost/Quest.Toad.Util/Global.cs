// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;

namespace Quest.Toad.Util
{
    /// <summary>Application-wide helpers: localized strings (the text as given), settings, the main window.</summary>
    public static partial class Global
    {
        public static string GetString(string text) { return text; }
        public static string GetString(string format, params object[] args) { return args == null || args.Length == 0 ? format : string.Format(format, args); }
        public static Quest.Toad.Gui.ToadMainForm MainForm { get; set; }

    /// <summary>A path under the application folder (a Windows-style relative path is accepted).</summary>
    public static string ResolveAppPath(string relativePath)
    {
        string rel = (relativePath ?? string.Empty).Replace('\\', System.IO.Path.DirectorySeparatorChar);
        return System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, rel);
    }

    /// <summary>Mapped drives are a Windows idea: the path is handed back as it is.</summary>
    public static string GetUNCOrLocalPathFromMappedDrive(string path) { return path; }

    public static Quest.Toad.ConnectionManager.ConnectionHierarchy ConnHierarchy { get { return Quest.Toad.ConnectionManager.ConnectionHierarchy.Instance; } }
    public static bool UnitTesting { get; set; }
    public static bool FirstRunOnNewVersion { get; set; }
    public static ApplicationSettings Settings { get; } = new ApplicationSettings();
    public static System.Windows.Forms.ImageList ImageList { get { return _imageList ?? (_imageList = GlobalImageList.Create()); } }
    private static System.Windows.Forms.ImageList _imageList;

    public static bool InvokeRequired { get { return MainForm != null && MainForm.InvokeRequired; } }

    public static void Invoke(Action action)
    {
        if (InvokeRequired) MainForm.Invoke(action);
        else action();
    }

    public static bool CompareStrings(string a, string b) { return string.Equals(a, b, StringComparison.OrdinalIgnoreCase); }

        public static object Invoke(Delegate method, params object[] args)
        {
            if (InvokeRequired) return MainForm.Invoke(method, args);
            return method.DynamicInvoke(args);
        }

        public static T Invoke<T>(Func<T> method)
        {
            if (InvokeRequired) return (T)MainForm.Invoke(method);
            return method();
        }

        public static void BeginInvoke(Delegate method, params object[] args)
        {
            if (MainForm != null && MainForm.IsHandleCreated) MainForm.BeginInvoke(method, args);
            else method.DynamicInvoke(args);
        }

        public static string ApplicationTitle { get; set; } = "Toad";
        public static string ApplicationDirectory { get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(System.IO.Path.DirectorySeparatorChar); } }
        public static string ApplicationLocalData { get { return DataDirectory("Toad.Local"); } }

        private static string DataDirectory(string name)
        {
            string root = Environment.GetEnvironmentVariable("TOAD_DATA_DIR");
            if (string.IsNullOrEmpty(root)) root = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), name);
            System.IO.Directory.CreateDirectory(root);
            return root;
        }

        /// <summary>Whether the application runs without a window (the -batch command line).</summary>
        public static bool BatchMode { get; set; }
        /// <summary>The connection of the active window.</summary>
        public static Quest.Toad.Db.Connection CurrentConnection { get; set; }
        /// <summary>Schema value meaning "leave the current schema as the server set it".</summary>
        public const string DoNotChangeDefaultSchemaString = "<default>";
        public static BindVariableList BindVariables { get; } = new BindVariableList();

        /// <summary>A short file-name-safe hash of a text (hex of its SHA-1).</summary>
        public static string EncodedHash(string text)
        {
            using (var sha = System.Security.Cryptography.SHA1.Create())
            {
                byte[] hash = sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text ?? string.Empty));
                var sb = new System.Text.StringBuilder();
                foreach (byte b in hash) sb.Append(b.ToString("x2"));
                return sb.ToString();
            }
        }

        public static bool IsDbTypeStringType(System.Data.DbType type)
        {
            return type == System.Data.DbType.String || type == System.Data.DbType.AnsiString || type == System.Data.DbType.StringFixedLength || type == System.Data.DbType.AnsiStringFixedLength || type == System.Data.DbType.Xml;
        }
    }
}
