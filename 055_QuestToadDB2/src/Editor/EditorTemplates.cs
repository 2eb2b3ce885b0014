using System.IO;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Editor
{
    /// <summary>
    /// The user's code templates for new DB2 objects: a template named "proc" is the text of
    /// Templates\DB2\proc.sql under the application data directory.
    /// </summary>
    public static class EditorTemplates
    {
        /// <summary>The text of the named template; null when the user has not saved one.</summary>
        public static string GetCodeTemplate(string name)
        {
            string dir = Global.ApplicationDataDirectory;
            if (string.IsNullOrEmpty(dir) || string.IsNullOrEmpty(name))
                return null;
            string path = Path.Combine(Path.Combine(Path.Combine(dir, "Templates"), "DB2"), name + ".sql");
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }
    }
}
