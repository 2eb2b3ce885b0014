// Stand-in for the desktop host's editor file format: the SQL text of a .tef/.sql file (plain text here).
using System.Collections.Generic;
using System.IO;
using Quest.Toad.Db;

namespace Quest.Toad.Editor
{
    public static partial class ToadEditorFormat
    {
        public static string ReadFile(string fileName)
        {
            return File.ReadAllText(fileName, EditorControl.FileEncoding(fileName));
        }

        public static void SaveFile(string fileName, string contents, object results, List<CommandResult> commandResults, object layout, bool includeData)
        {
            File.WriteAllText(fileName, contents ?? string.Empty);
        }
    }
}
