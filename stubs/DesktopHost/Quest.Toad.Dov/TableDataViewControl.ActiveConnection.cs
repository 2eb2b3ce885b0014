// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Db;

namespace Quest.Toad.Dov
{
    public partial class TableDataViewControl
    {
        /// <summary>The grid showing the data.</summary>
        public Control MainControl { get { return Grid; } }

        /// <summary>The session the data is read on.</summary>
        public IDbConnection GetActiveDbConnection()
        {
            var connection = Trl == null ? null : Trl.Connection as Connection;
            return connection == null ? null : connection.Db(ConnectionType.Data);
        }
    }
}
