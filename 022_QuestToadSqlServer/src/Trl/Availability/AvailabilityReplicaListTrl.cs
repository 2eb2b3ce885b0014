/*
 * Lists the replicas of one availability group by running a registered query with the group id as
 * a parameter and turning each result row into a replica node. Init stores the query in a static
 * field that every constructor copies, so Init has to run before any instance is built or the list
 * has no query. The group id travels as the Schema part of the location: GetTrl writes it, the
 * constructor binds it to @AvailabilityGroupId, and CreateTrl reads it again so each child replica
 * carries its group. The class also supplies extra columns, icons and a help topic for the list.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Quest.FastData;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Doe.Common;
using Quest.Toad.SqlServer.Doe.Common.Enums;
using Quest.Toad.SqlServer.Doe.Utils;
using Quest.Toad.SqlServer.LiveCache;
using Quest.Toad.SqlServer.Query;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Data;

namespace Quest.Toad.SqlServer.Trl.Availability
{
    public sealed class AvailabilityReplicaListTrl : SSFilteredSqlTrl, ITrlExtraColumnsAvailable, ITrlImages, ITrlType, ITrlHelpTopic
    {
        #region Field(s)
        static Sql _sql;
        #endregion Field(s)
        #region Constructor
        public static void Init()
        {
            // The query is registered for server version 11.0, and the static field is shared by
            // all instances.
            _sql = new Sql(typeof(AvailabilityReplicaListTrl), "ListAvailabilityReplicas", "List SQL Server All Availability Replicas of Replica");
            _sql.AddSqlServer(Quest.Toad.SqlServer.Query.Availability.AvailabilityReplicaList2012, "11.0");
        }

        public AvailabilityReplicaListTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
            var trlParser = new TrlReadOnlyParser(trl);
            // Without a Schema part there is no group id, so Sql and Parameters are not set here.
            if (trlParser.Schema!= null)
            {
                var guidGroupId = Guid.Parse(new TrlReadOnlyParser(trl).Schema);
                this.Sql = _sql;                
                // Bound as a uniqueidentifier holding the parsed Guid, so the query receives a
                // typed group id rather than text.
                this.Parameters = new object[] { new SqlParameter("@AvailabilityGroupId", SqlDbType.UniqueIdentifier) { DbType = DbType.Guid, Value = guidGroupId } };
            }
        }
        #endregion Constructor
        #region ITrl member(s)
        public override string Name
        {
            get { return Strings.displayAvailabilityReplicas; }
        }
        #endregion
        #region SqlTrl member(s)
        protected override object EncapsulateData(object data)
        {
            // Wraps the raw query result in a list cache tied to this node.
            return new SqlServerListCache(this, data);
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // Parsed for each row from the same Schema the constructor bound, so every child gets
            // this list's group id.
            var ownGroupId = Guid.Parse(base.Parser.Schema);

            // A NULL IsLocal value is turned into false below instead of reading Value, which
            // would throw on NULL.
            var isLocal = (SqlBoolean) DoeUtils.ReadSqlBooleanField(row, "IsLocal");

            // Health, role, failover mode and availability mode fall back to 0 before being cast
            // to their enums; the Id and Name columns are cast directly, and a NULL Id makes
            // SqlGuid.Value throw.
            var trl = AvailabilityReplicaTrl.GetTrl(Connection, ownGroupId, ((SqlGuid)row[ConstStrings.SqlTrlColumnName_Id]).Value,
                (string)row[ConstStrings.SqlTrlColumnName_Name],
                (EnumAvailabilityHealthState)DoeUtils.ReadIntField(row, "SynchronizationHealth", 0),
                (EnumAvailabilityReplicaRole)DoeUtils.ReadIntField(row, "Role", 0),
                (EnumAvailabilityFailover)DoeUtils.ReadIntField(row, "FailoverMode", 0),
                (EnumAvailabilityMode)DoeUtils.ReadIntField(row, "AvailabilityMode", 0),
                (isLocal.IsNull) ? false: isLocal.Value
                );            

            return trl;
        }

        protected override bool HasCount
        {
            get { return true; }
        }
        #endregion
        #region SSFilterSqlTrl member(s)
        protected override string FilterString
        {
            get { return "WHERE"; }
        }
        #endregion SSFilterSqlTrl member(s)
        #region ITrlList
        #region ITrlExtraColumnsAvailable Member(s)
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // Each column pairs a display label with a SQL expression; ISNULL substitutes 3
                // for a missing role, -1 for missing health and 2 for a missing failover mode, so
                // these columns never show NULL.
                var colsAvailable = new List<TrlExtraColumn>()
                    {
                        new SimpleExtraColumn(Global.GetString("Replica ID"), "ar.replica_id", false),
                        new SimpleExtraColumn(Global.GetString("Role"), "ISNULL(arst.role, 3)", true),
                        new SimpleExtraColumn(Global.GetString("Health"), "ISNULL(CAST(arst.synchronization_health AS int), -1)", false),
                        new SimpleExtraColumn(Global.GetString("Failover Mode"), "ISNULL(ar.failover_mode, 2)", false)
                    };

                return colsAvailable;
            }

        }//property ExtraColumnsAvailable

        public int ImageIndex { get { return 84; } }

        /// <summary>
        /// Selected rows show the same icon as unselected ones.
        /// </summary>
        public int SelectedImageIndex { get { return ImageIndex; } }

        public int StateImageIndex { get { return -1; } }

        #endregion ITrlExtraColumnsAvailable Member(s)

        #region ITrlAdmin Members

        public bool InSchema
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region ITrlList Members

        public string ParentDescription
        {
            get { return null; }
        }

        #endregion

        public string SubFolder
        {
            get {return null; }
        }
        #endregion ITrlList

        #region ITrl member(s)
        public string HelpTopic
        {
            get { return "Database_Browser\\Object_Explorer.htm"; }
        }
        public string HelpFile
        {
            get { return "Toad.chm"; }
        }
        #endregion
        #region Static Method(s)
        public static string GetTrlLocation(IConnection connection, Guid guidGroupId)
        {
            // Format N writes the Guid as 32 hex digits without hyphens, which Guid.Parse in the
            // constructor reads back.
            var location = new TrlParser(connection.TypeTrl) { Type = "AVAILABILITYREPLICA", Schema = guidGroupId.ToString("N") };
            return location.Trl;
        }
        public static AvailabilityReplicaListTrl GetTrl(IConnection connection, Guid ownGroupId)

        {
            return new AvailabilityReplicaListTrl(GetTrlLocation(connection, ownGroupId), connection);
        }
        #endregion Static Method(s)
    }
}
