using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.ASE.RemoteServer
{
    /// <summary>
    /// Trl for server class objects for SAP
    /// </summary>
    /// <inheritdoc />
    public sealed class ServerClassTrl : ObjectTrl
    {
        /// <summary>
        /// The class name, returned as both Name and Description.
        /// </summary>
        private readonly string _serverClass;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="serverClass"></param>
        /// <param name="serverClassData">Shows as tooltip</param>
        public ServerClassTrl(IConnection conn, string serverClass, object serverClassData)
            : base(
                TrlStrings.CreateNewStringTrl(typeof(ServerClassTrl), serverClass, null, null, serverClassData, conn),
                conn)
        {
            // Server class nodes carry only their name. They have no drop, source or clone
            // support.
            _serverClass = serverClass;
        }



        public string ServerClass => _serverClass;

        /// <summary>
        /// Gets the description
        /// </summary>
        public override string Description => Name;
        #region Overrides of ObjectTrl

        /// <summary>
        /// Gets/sets the name
        /// </summary>
        public override string Name { get => ServerClass; set { } }

        /// <summary>
        /// An empty collection means this node shows no detail tabs.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            return new TrlCollection();
        }

        /// <inheritdoc />
        public override bool InSchema => false;
        /// <inheritdoc />
        public override string ParentDescription => null;
        /// <inheritdoc />
        public override string SubFolder => null;
        /// <inheritdoc />
        public override int ImageIndex => -1;
        /// <inheritdoc />
        public override int SelectedImageIndex => ImageIndex;
        /// <inheritdoc />
        public override int StateImageIndex => -1;

        #endregion
    }
}
