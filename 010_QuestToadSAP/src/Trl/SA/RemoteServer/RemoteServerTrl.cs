using System;
using Quest.Toad.Db;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.RemoteServer
{
    /// <summary>
    /// A remote server Trl.  Not really much help
    /// other than the Drop.
    /// </summary>
    public sealed class RemoteServerTrl : ObjectTrl, ICloneable, ITrlDrop
    {
        /// <summary>
        /// A remote server node whose only action is producing a drop script.
        /// </summary>
        readonly private string _remoteServer;
        public RemoteServerTrl(IConnection conn, string remoteServer, object remoteServerData)
            : base(TrlStrings.CreateNewStringTrl(typeof(RemoteServerTrl), remoteServer,
                null, null, remoteServerData, conn), conn)
        {
            _remoteServer = remoteServer;
        }

        /// <summary>
        /// The name of the remote server
        /// </summary>
        public string RemoteServer
        {
            get { return _remoteServer; }
        }

        #region ObjectTrl and SQL Generation Members

        public override string Description
        {
            get { return Name; }
        }

        /// <summary>
        /// The name is fixed at construction; the setter ignores assigned values.
        /// </summary>
        public override string Name
        {
            get
            {
                return RemoteServer;
            }

            set
            {
            }
        }

        public override TrlCollection GetTrls()
        {
            return new TrlCollection();
        }

        /// <summary>
        /// Is this an object in a schema?
        /// if yes the user can enter the owner when we store it's TRl in the favorite folders.
        /// </summary>
        public override bool InSchema
        {
            get { return false; }
        }
        /// <summary>
        /// The parent object this object belongs to.
        /// </summary>
        public override string ParentDescription
        {
            get { return null; }
        }

        /// <summary>
        /// A name used for grouping the object in the DBA Tree.
        /// </summary>
        public override string SubFolder
        {
            get { return null; }
        }

        public override int ImageIndex
        {
            get { return 621; }
        }
        public override int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public override int StateImageIndex
        {
            get { return -1; }
        }
        #endregion

        #region ICloneable Members

        /// <summary>
        /// The clone carries no RemoteServerData, only the connection and name.
        /// </summary>
        public object Clone()
        {
            return new RemoteServerTrl(Connection, _remoteServer, null);
        }

        #endregion

        #region ITrlDrop Members

        /// <summary>
        /// Batch is turned off before the drop is added, so the script is built as a single
        /// statement rather than a batch.
        /// </summary>
        public string GetDropSql(object options)
        {
            AseSqlBuilder builder = new AseSqlBuilder(Connection);
            builder.Batch = false;
            builder.DropRemoteServer(Name);

            return builder.ToString();
        }

        /// <summary>
        /// Dropping a remote server brings along no other objects.
        /// </summary>
        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion
    }
}
