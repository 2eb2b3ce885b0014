// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Text;
using System.Windows.Forms;

namespace Quest.Toad.Util
{
    public static partial class Global
    {
        private const string AppDataMacro = "%APPDATADIR%";

        /// <summary>Shows a message in the main window's status bar (the trace, when there is no main window).</summary>
        public static void DisplayStatusMessage(string message)
        {
            System.Diagnostics.Trace.WriteLine(message);
        }

        /// <summary>Whether the control and all its parents are shown.</summary>
        public static bool IsVisible(Control control)
        {
            for (Control c = control; c != null; c = c.Parent)
                if (!c.Visible)
                    return false;
            return control != null;
        }

        /// <summary>Replaces %APPDATADIR% with the application's settings folder.</summary>
        public static string ReplaceFolderMacros(string path)
        {
            return path == null ? null : path.Replace(AppDataMacro, SettingsFolder());
        }

        /// <summary>Writes the application's settings folder in a path as %APPDATADIR%, so the path moves with the settings.</summary>
        public static string InsertFolderMacros(string path)
        {
            if (path == null)
                return null;
            string folder = SettingsFolder();
            return path.StartsWith(folder, StringComparison.OrdinalIgnoreCase) ? AppDataMacro + path.Substring(folder.Length) : path;
        }

        /// <summary>Bytes as hexadecimal digits, with a leading 0x when prefix is true (e.g. 0x0A1F).</summary>
        public static string BinaryToHexString(byte[] data, bool prefix)
        {
            StringBuilder text = new StringBuilder(prefix ? "0x" : string.Empty);
            if (data != null)
                foreach (byte b in data)
                    text.Append(b.ToString("X2"));
            return text.ToString();
        }

        private static string SettingsFolder()
        {
            return ApplicationDataDirectory;
        }
    }
}
