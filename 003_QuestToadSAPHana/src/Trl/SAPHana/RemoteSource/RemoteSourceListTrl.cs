/*
 * Lists the remote sources of the connected server. The constructor picks the
 * InitSql.ListRemoteSources query, and the base class runs it. CreateTrl turns each result row
 * into a RemoteSourceTrl whose RemoteSourceData is filled from the row. EncapsulateData wraps the
 * loaded data in a DBObjectLiveCache tied to this list. The remaining members supply a fixed icon
 * and place the list outside any schema, under the "Server Objects" parent.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Data;

namespace Quest.Toad.SAPHana.Trl.SAPHana.RemoteSource
{
    public sealed class RemoteSourceListTrl : BaseSAPHanaSqlTrl, ITrlImages, ITrlType
    {
        public RemoteSourceListTrl(IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(RemoteSourceListTrl), null, null, null, null, conn), conn)
        {
            // No parameters are set, so the query runs without any bound values.
            Sql = InitSql.ListRemoteSources;
        }

        public override string Description
        {
            get { return Global.GetString("List of Remote Sources"); }
        }

        public override string Name
        {
            get { return Global.GetString("Remote Sources"); }
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        /// <summary>
        /// Each column is read only when the result has it and its value is not null. Otherwise the
        /// field keeps its empty string, so a query that lacks, for example, AGENT_NAME still
        /// yields a node with AgentName set to "".
        /// </summary>
        protected override ITrl CreateTrl(FastData.FastRow row)
        {
            var remoteSourceName = string.Empty;
            var adapterName = string.Empty;
            var connectionInfo = string.Empty;
            var location = string.Empty;
            var agentName = string.Empty;

            if (row.Table.Columns.Contains("REMOTE_SOURCE_NAME") && row["REMOTE_SOURCE_NAME"] != null)
            {
                remoteSourceName = row["REMOTE_SOURCE_NAME"].ToString();
            }

            if (row.Table.Columns.Contains("ADAPTER_NAME") && row["ADAPTER_NAME"] != null)
            {
                adapterName = row["ADAPTER_NAME"].ToString();
            }

            if (row.Table.Columns.Contains("CONNECTION_INFO") && row["CONNECTION_INFO"] != null)
            {
                connectionInfo = row["CONNECTION_INFO"].ToString();
            }

            if (row.Table.Columns.Contains("LOCATION") && row["LOCATION"] != null)
            {
                location = row["LOCATION"].ToString();
            }

            if (row.Table.Columns.Contains("AGENT_NAME") && row["AGENT_NAME"] != null)
            {
                agentName = row["AGENT_NAME"].ToString();
            }

            // The remote source name is not stored in the data object; it goes to the
            // RemoteSourceTrl constructor, where it becomes the node name.
            var remoteSourceData = new RemoteSourceData
            {
                AdapterName = adapterName,
                AgentName = agentName,
                ConnectionInfo = connectionInfo,
                Location = location,
            };

            return new RemoteSourceTrl(remoteSourceName, remoteSourceData, Connection);
        }

        /// <summary>
        /// Registers no query text; the constructor takes its query from InitSql instead.
        /// </summary>
        public static void Init()
        {
        }


        public int ImageIndex
        {
            get { return (int) BarIcons.Remote_Source; }
        }

        public int SelectedImageIndex
        {
            get { return (int) BarIcons.Remote_Source; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        /// <summary>
        /// Reports false, so this list is not shown under a schema; ParentDescription gives the
        /// folder it sits in instead.
        /// </summary>
        public bool InSchema
        {
            get
            {
                return false;
            }
        }



        public string ParentDescription { get { return Global.GetString("Server Objects"); } }

        public string SubFolder { get { return null; } }
    }
}
