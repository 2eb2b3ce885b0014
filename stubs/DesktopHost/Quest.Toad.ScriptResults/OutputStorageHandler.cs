// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;

namespace Quest.Toad.ScriptResults
{
    /// <summary>The main window's output messages (a table the output window shows).</summary>
    public class OutputStorageHandler
    {
        private static readonly OutputStorageHandler defaultInstance = new OutputStorageHandler();

        public static OutputStorageHandler DefaultInstance { get { return defaultInstance; } }

        public DataTable Storage { get; } = new DataTable("Output");

        public void Clear()
        {
            Storage.Rows.Clear();
        }
    }
}
