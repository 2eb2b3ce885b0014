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
    }
}
