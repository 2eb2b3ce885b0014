// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Editor;

namespace Quest.Toad.QueryBuilder
{
    public partial class QueryBuilder
    {
        /// <summary>The editor the built query goes back to.</summary>
        public EditorControl TargetEditor { get; private set; }

        /// <summary>The query the builder works on.</summary>
        public string Sql { get; set; }

        /// <summary>Takes the query of an editor to build on; the result is sent back to that editor.</summary>
        public void ReceiveSql(EditorControl editor, int imageIndex)
        {
            TargetEditor = editor;
            Sql = editor == null ? null : editor.Text;
        }
    }
}
