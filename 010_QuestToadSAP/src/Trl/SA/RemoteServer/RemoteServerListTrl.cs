/*
 * Lists the remote servers recorded in the SYS.SYSSERVER catalog of a SQL Anywhere or IQ database
 * and builds one RemoteServerTrl per row. Init registers the same query for IQ from 12.7.0 and SQL
 * Anywhere from 9.0.0. The constructor assigns it as this list's Sql. CreateTrl reads columns by
 * position, so its indexes must follow the select order srvid, srvname, srvclass, srvinfo,
 * srvreadonly.
 */
using System.Collections.Generic;
using System.Text;

using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.SA.RemoteServer
{
    /// <summary>
    /// The server name is not stored here; it becomes the RemoteServerTrl name instead.
    /// </summary>
    public sealed class RemoteServerData
    {
        public int ServerID { get; set; }
        public string ServerClass { get; set; }
        public string ServerInfo { get; set; }
        public bool ReadOnly { get; set; } 
    }

    public sealed class RemoteServerListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages
    {
        private static readonly Sql _listRemoteServers = new Sql(typeof(RemoteServerListTrl),
                                             "Remote Servers", "List of remote servers");
        /// <summary>
        /// No database name is passed, so the TRL string carries only the type and connection.
        /// </summary>
        public RemoteServerListTrl(IConnection conn)
            : base(
                TrlStrings.CreateNewStringTrl(
                    typeof(RemoteServerListTrl), null, null, null, null, conn), conn)    
        {
            Sql = _listRemoteServers;
        }

        /// <summary>
        /// Example: the row (4, "rs1", "ODBC", "dsn", "N") gives ServerID 4, ServerClass "ODBC",
        /// ReadOnly false, and a RemoteServerTrl named "rs1".
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            int server_id = 0;
            string server_name = string.Empty;
            string server_class = string.Empty;
            string server_info = string.Empty;
            bool server_readonly = false;

            // Only null and DBNull are skipped; unlike the publication list, an empty string is
            // kept as is.
            if (row[0] != null && row[0] != System.DBNull.Value)
                int.TryParse(row[0].ToString(), out server_id);

            if (row[1] != null && row[1] != System.DBNull.Value)
                server_name = row[1].ToString();

            if (row[2] != null && row[2] != System.DBNull.Value)
                server_class = row[2].ToString();

            if (row[3] != null && row[3] != System.DBNull.Value)
                server_info = row[3].ToString();

			 // Only the exact text "Y" counts as read-only; "y" or any other value yields false.
			 if (row[4] != null && row[4] != System.DBNull.Value)
                server_readonly = row[4].ToString().Equals("Y");

            RemoteServerData remoteServerData =
                new RemoteServerData
                {
                    ServerID = server_id,
                    ServerClass = server_class,
                    ServerInfo = server_info,
                    ReadOnly = server_readonly
                };
            return new RemoteServerTrl(Connection, server_name, remoteServerData);
        }

        static public void Init()
        {
            // Column order here fixes the positions that CreateTrl reads; rows are sorted by
            // server name.
            const string sql = "SELECT srvid, srvname, srvclass, srvinfo, srvreadonly FROM SYS.SYSSERVER ORDER BY srvname;";
            _listRemoteServers.Add(sql, "IQ", "12.7.0");
            _listRemoteServers.Add(sql, "SQLAnywhere", "9.0.0");
        }
        /// <summary>
        /// Is this an object in a schema?
        /// if yes the user can enter the owner when we store it's TRl in the favorite folders.
        /// </summary>
        public bool InSchema
        {
            // False because remote servers are shown under the "Server Objects" parent rather than
            // inside a schema.
            get { return false; }
        }
        /// <summary>
        /// The parent object this object belongs to.
        /// </summary>
        public string ParentDescription
        {
            get { return Global.GetString("Server Objects"); }
        }
        /// <summary>
        /// A name used for grouping the object in the DBA tree.
        /// </summary>
        public string SubFolder
        {
            get { return null; }
        }

        public int ImageIndex
        {
            // Same index 621 that RemoteServerTrl uses, so list and item share an icon.
            get { return 621; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }
        #region ITrl Members

        public override string Description
        {
            get { return Global.GetString("List of Remote Servers"); }
        }

        public override string Name
        {
            get { return Global.GetString ("Remote Servers"); }
        }

        protected override object EncapsulateData(object data)
        {
            // Wraps the data with a handle to this list so the cache can re-run it.
            return new DBObjectLiveCache(this, data);
        }
        #endregion ITrl Members
    }
}
