/*
 * Describes a Teradata server to the shared compare layer. It wires in a TeraDataConnection,
 * creates TeraDataDatabase objects, quotes identifiers with double quotes and supplies BT; and ET;
 * as the transaction delimiters.
 */
using System;
using Quest.DataCompare.PL;
using System.Data.Common;
using Quest.DataCompare.PL.Actions;

using Teradata.Client.Provider;

namespace Quest.DataCompare.PLTeraData
{
    public class ServerTeraData : Server
    {
        public ServerTeraData()
        {
            m_ioConnection = new TeraDataConnection();
        }

        /// <summary>
        /// Wraps the name in double quotes and doubles any embedded quote, so a"b becomes "a""b". A
        /// null name yields an empty string, not a quoted one.
        /// </summary>
        public override string Quote(string name)
        {
            if (name == null)
            {
                return string.Empty;
            }

            return "\"" + name.Replace("\"", "\"\"") + "\"";
        }

        public override bool HasDatabaseConcept
        {
            get { return true; }
        }

        protected override Database newDbObject()
        {
            return new TeraDataDatabase();
        }

        public override Quest.DataCompare.PL.Enumerators.ServerType ServerType
        {
            get
            {
                return Quest.DataCompare.PL.Enumerators.ServerType.SERVER_TERADATA;
            }
        }

        public override bool IsSpecificSqlException(Exception e)
        {
            return e is TdException;
        }

        /// <summary>
        /// BT; and ET; are Teradata-mode transaction statements, which matches the TERADATA session
        /// mode that TeraDataConnection puts in its connection strings.
        /// </summary>
        public override string BeginTranStatement
        {
            get { return "BT;"; }
        }

        public override string CommitStatement
        {
            get { return "ET;"; }
        }
    }
}
