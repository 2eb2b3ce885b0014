/*
 * Represents one remote server node, identified by the server name passed to its constructor. Its
 * only child is the remote server info tab, and GetDropSql passes Name to
 * AseSqlBuilder.DropRemoteServer with batching off. Clone copies the connection and name but
 * passes null for the tooltip data.
 */
using System;
using Quest.FastData;
using Quest.Toad.ADO;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.ASE.RemoteServer
{
    /// <summary>
    /// Trl for remote server objects for SAP
    /// </summary>
    /// <inheritdoc />
    public sealed class RemoteServerTrl : ObjectTrl, ICloneable, ITrlDrop
    {
        /// <summary>
        /// Backs RemoteServer, Name and Description; the Name setter discards assigned values, so
        /// this name is fixed for the object's lifetime.
        /// </summary>
        private readonly string _remoteServer;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="remoteServer"></param>
        /// <param name="remoteServerData">Shows as tooltip</param>
        public RemoteServerTrl(IConnection conn, string remoteServer, object remoteServerData)
            : base(
                TrlStrings.CreateNewStringTrl(typeof(RemoteServerTrl), remoteServer, null, null, remoteServerData, conn),
                conn)
        {
            _remoteServer = remoteServer;
        }

        public string RemoteServer => _remoteServer;

        #region Overrides of ObjectTrl

        /// <summary>
        /// Gets the description
        /// </summary>
        public override string Description => Name;

        /// <summary>
        /// Gets/sets the name
        /// </summary>
        public override string Name { get => RemoteServer; set { } }

        /// <summary>
        /// A new collection holding a new info tab trl is built on every call.
        /// </summary>
        public override TrlCollection GetTrls() => new TrlCollection
            {
                RemoteServerInfoTab.CreateTrl(this,Connection)
            };

        public override bool InSchema => false;
        public override string ParentDescription => null;
        public override string SubFolder => null;
        public override int ImageIndex => 621;
        public override int SelectedImageIndex => ImageIndex;
        public override int StateImageIndex => -1;

        #endregion

        #region Overrides of Object

        public object Clone() => new  RemoteServerTrl(Connection, _remoteServer, null);

        #endregion

        #region Implementation of ITrlDrop

        /// <inheritdoc />
        public string GetDropSql(object options)
        {
            // Batch is set to false before the drop statement is added, and the statement is built
            // from Name, which returns the stored server name.
            var sqlbuilder = new AseSqlBuilder(Connection) { Batch = false };
            sqlbuilder.DropRemoteServer(Name);
            return sqlbuilder.ToString();
        }

        /// <inheritdoc />
        public ITrl[] GetDropExtraTrls(object options) => null;

        #endregion
    }
}
