using System.Text;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.RemoteServer
{
    /// <summary>
    /// Trl class for listing remote servers for current database
    /// </summary>
    public sealed class RemoteServerListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages
    {
        /// <summary>
        /// Sql for listing remote servers
        /// </summary> 
        private static readonly Sql ListRemoteServers = new Sql(typeof(RemoteServerListTrl),
            "Remote Servers",
            @"List of remote servers");

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn"></param>
        public RemoteServerListTrl(IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(RemoteServerListTrl), null, null, null, null, conn), conn)
        {
            // The single query is tagged from ASE 11.0.0, so Init must register it before the list
            // is read.
            Sql = ListRemoteServers;
        }

        /// <summary>
        /// Creates a trl object from fast row
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        protected override ITrl CreateTrl(FastRow row)
        {
            // A NULL srvname gives a node with an empty name.
            var remorserver = string.Empty;
            if (row[0] != null)
            {
                remorserver = row[0].ToString();
            }

            // No tooltip data is passed. The node holds only the server name.
            return new RemoteServerTrl(Connection, remorserver, null);
        }

        /// <summary>
        /// Lists every row of sysservers sorted by name.
        /// </summary>
        public static void Init()
        {
            // SQL used to obtain the list of available remote servers
            ListRemoteServers.Add(@"select srvname from master.dbo.sysservers order by srvname asc", "ASE", "11.0.0");
        }

        #region Implementation of ITrlType

        /// <summary>
        /// Show in schema
        /// </summary>
        public bool InSchema => false;

        /// <summary>
        /// Description of the parent trl
        /// </summary>
        public string ParentDescription => Global.GetString(@"Server Objects");

        /// <summary>
        /// SubFolder description
        /// </summary>
        public string SubFolder => null;

        #endregion

        #region Implementation of ITrlImages

        /// <summary>
        /// The list of all available images for this trl
        /// </summary>
        public int ImageIndex => 621;

        /// <summary>
        /// The image list to be used
        /// </summary>
        public int SelectedImageIndex => ImageIndex;

        /// <summary>
        /// The state image
        /// </summary>
        public int StateImageIndex => -1;

        #endregion

        #region Overrides of ITrl

        /// <summary>
        /// Gets the description
        /// </summary>
        /// <inheritdoc />
        public override string Description => Global.GetString(@"List of Remote Servers");

        /// <summary>
        /// Gets the name
        /// </summary>
        /// <inheritdoc />
        public override string Name => Global.GetString(@"Remote Servers");

        #endregion

        /// <summary>
        /// Rows are wrapped in a live cache bound to this list node.
        /// </summary>
        protected override object EncapsulateData(object data) => new DBObjectLiveCache(this, data);
    }
}
