// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;

namespace Quest.FastData.RowRead
{
    public partial class RowReaderFactory<T>
    {
        /// <summary>The reader as this factory's reader type (a connection's proxy reader is unwrapped first); null if it is another kind.</summary>
        protected static T Convert(IDataReader reader)
        {
            var proxy = reader as Quest.Toad.Db.ProxyDataReader;
            return (proxy != null ? proxy.DataReader : reader) as T;
        }
    }
}
