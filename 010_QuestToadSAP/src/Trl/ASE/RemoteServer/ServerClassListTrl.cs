using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.RemoteServer
{
    /// <summary>
    /// Trl class for listing server classes for remote servers
    /// </summary>
    /// <inheritdoc />
    public sealed class ServerClassListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages
    {
        /// <summary>
        /// Sql for listing server classes
        /// </summary> 
        private static readonly Sql ListServerClasses = new Sql(typeof(ServerClassListTrl),
            "Server Classes",
            @"List of server classes for remote servers");

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn"></param>
        public ServerClassListTrl(IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ServerClassListTrl), null, null, null, null, conn), conn)
        {
            // The single query is tagged from ASE 11.0.0, so Init must register it before the list
            // is read.
            Sql = ListServerClasses;
        }

        /// <summary>
        /// Creates a trl object from fast row
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        protected override ITrl CreateTrl(FastRow row)
        {
            // Column 0 is the class name. A NULL value gives an empty name.
            var connectionData = string.Empty;
            if (row[0] != null)
            {
                connectionData = row[0].ToString();
            }
            // No tooltip data is passed to the child node.
            return new ServerClassTrl(Connection, connectionData, null);
        }

        /// <summary>
        /// Server class names are read from spt_values rows of type 'X' with a number of 0 or more,
        /// leaving out 'access_server'.
        /// </summary>
        public static void Init()
        {
            // SQL used to obtain the list of available server classes
            ListServerClasses.Add(@"select name from master.dbo.spt_values where type = 'X' and number >= 0 and name not in ('access_server') order by name asc", "ASE", "11.0.0");
        }

        #region Implementation of ITrlType

        /// <summary>
        /// Show in schema
        /// </summary>
        /// <inheritdoc />
        public bool InSchema => false;

        /// <summary>
        /// Description of the parent trl
        /// </summary>
        /// <inheritdoc />
        public string ParentDescription => Global.GetString(@"Server Objects");

        /// <summary>
        /// SubFolder description
        /// </summary>
        /// <inheritdoc />
        public string SubFolder => null;

        #endregion

        #region Implementation of ITrlImages

        /// <summary>
        /// The list of all available images for this trl
        /// </summary>
        /// <inheritdoc />
        public int ImageIndex => -1;

        /// <summary>
        /// The image list to be used
        /// </summary>
        /// <inheritdoc />
        public int SelectedImageIndex => ImageIndex;

        /// <summary>
        /// The state image
        /// </summary>
        /// <inheritdoc />
        public int StateImageIndex => -1;

        #endregion

        #region Overrides of ITrl

        /// <summary>
        /// Gets the description
        /// </summary>
        /// <inheritdoc />
        public override string Description => Global.GetString(@"List of Server Classes");

        /// <summary>
        /// Gets the name
        /// </summary>
        /// <inheritdoc />
        public override string Name => Global.GetString(@"Server Class");

        #endregion

        /// <summary>
        /// Rows are wrapped in a live cache bound to this list node.
        /// </summary>
        protected override object EncapsulateData(object data) => new DBObjectLiveCache(this, data);
    }
}
