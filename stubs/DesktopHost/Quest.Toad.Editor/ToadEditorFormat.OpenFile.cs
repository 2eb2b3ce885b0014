// Stand-in for the desktop host's editor file format: what the automation activities call.
using System.Collections.Generic;
using Quest.Toad.Db;

namespace Quest.Toad.Editor
{
    public static partial class ToadEditorFormat
    {
        /// <summary>
        /// Reads an editor file: its text, the result sets saved with it (none in a plain text
        /// file) and the editor state after it.
        /// </summary>
        public static void OpenFile(object editor, object owner, string fileName, out List<CommandResult> commandResults, out string text, out string postState, object layout = null)
        {
            commandResults = new List<CommandResult>();
            text = ReadFile(fileName);
            postState = string.Empty;
        }
    }
}
