// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;

namespace Quest.Toad.Notification
{
    public partial class OutputCategory
    {
        /// <summary>A category for messages of a source on a session.</summary>
        public OutputCategory(string name, object source, IDbConnection connection) : this(name) { Source = source; Connection = connection; }

        public object Source { get; private set; }
        public IDbConnection Connection { get; private set; }

        public static implicit operator OutputEventArgs.OutputCategory(OutputCategory category)
        {
            return category == null ? null : new OutputEventArgs.OutputCategory(category.Name, category.Source, category.Connection);
        }
    }
}
