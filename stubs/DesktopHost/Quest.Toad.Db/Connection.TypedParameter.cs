// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;

namespace Quest.Toad.Db
{
    public partial class Connection
    {
        /// <summary>A parameter of the given data type (no further type information).</summary>
        public IDataParameter CreateParameter(string datatype)
        {
            return CreateParameter(datatype, null);
        }
    }
}
