/*
 * Models one availability group as a browser node whose data is filled once at construction and
 * then read back through the shared cache. GetTrl builds a location from the group id and name. It
 * passes that location, with the group's health, role and primary replica server name, into the
 * private constructor. The constructor reads the id back out of the location's Schema part as a
 * Guid, fixes failover to None and caches the filled data. The node has one child, a replica list
 * bound to the same group id, and its icon overlays a health marker on a group image.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Doe.Common.Enums;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.Util;
using Quest.Toad.Trl;
using System.Data.SqlClient;
using Quest.Toad.SqlServer.Dov.Availability;
using Quest.Toad.Controls;
using Quest.Toad.Exceptions;
using System.Data.SqlTypes;
using Quest.Toad.SqlServer.Query;

namespace Quest.Toad.SqlServer.Trl.Availability
{
    public sealed class AvailabilityGroupTrl : AvailabilityObjectTrl
    {
        #region nested type AvailabilityGroupTrlData
        /// <summary>
        /// Serializable data for a group node, adding the primary replica server name to the shared
        /// availability fields.
        /// </summary>
        [Serializable]
        public sealed class AvailabilityGroupTrlData : AvailabilityObjectTrlData
        {
            public string PrimaryReplicaServerName;
        }
        #endregion nested type AvailabilityGroupTrlData
        #region Constructor(s)
        AvailabilityGroupTrl(string trl, IConnection conn, string sName
            , EnumAvailabilityHealthState enumAvailabilityHealthState
            , EnumAvailabilityReplicaRole enumAvailabilityReplicaRole
            , string primaryReplicaServerName
            )
            :
            base(trl, conn, new AvailabilityGroupTrlData(), Guid.Parse(new TrlReadOnlyParser(trl).Schema)
            , sName, enumAvailabilityHealthState, enumAvailabilityReplicaRole, EnumAvailabilityFailover.None
            )
        {
            // InternalData returns the instance handed to the base constructor, so this cast
            // succeeds and the name lands in the same object before CacheData stores it.
            var internalData = (AvailabilityGroupTrlData)InternalData;
            internalData.PrimaryReplicaServerName = primaryReplicaServerName;
            CacheData(internalData);
        }
        #endregion Constructor(s)
        #region Properties
        public string PrimaryReplicaServerName
        {
            get
            {
                return ((AvailabilityGroupTrlData)InternalData).PrimaryReplicaServerName;
            }
        }

        #region ITrlAdmin Members

        public override bool InSchema
        {
            get
            {
                return false;
            }
        }

        #endregion

        #endregion Properties
        #region Method(s)

        protected override int GetImageIndex()
        {
            int defaultImageIndex = 50;
            var internalData = (AvailabilityGroupTrlData)InternalData;
            if (internalData != null)
            {
                // Healthy picks overlay 636, None picks 388, and every other health value falls to
                // 635; for a healthy group the result is the composite of 636 over base image 50.
                int synchStateImageIndex = ((internalData.SynchState == EnumAvailabilityHealthState.Healthy) ? 636 : ((internalData.SynchState == EnumAvailabilityHealthState.None) ? 388 : 635));
                defaultImageIndex = CompositeImageManager.CompositeImageIndex(synchStateImageIndex, defaultImageIndex);
            }
            return defaultImageIndex;
        }

        protected override TrlCollection GetListOfTrls()
        {
            // The group id stored in Schema keys the replica list, so every child listed belongs
            // to this group.
            TrlCollection trlCollection = new TrlCollection { AvailabilityReplicaListTrl.GetTrl(Connection, Guid.Parse(this.Parser.Schema)) };
            return trlCollection;
        }

        public override string Description
        {
            get
            {
                var astrParam = new string[] { Strings.displayAvailabilityReplica, Name };
                return string.Format(Strings.displayServerObjectFormat, astrParam);
            }
            // Assignments are discarded; the text is always rebuilt from Name.
            set { }
        }
        #endregion Method(s)
        #region Static Method(s)

        public static string GetTrlLocation(IConnection conn, string sGroupId, string sGroupName)
        {
            // sGroupId goes into Schema unchanged and the constructor later passes it to
            // Guid.Parse, so it must be a string Guid.Parse accepts or construction throws
            // FormatException.
            var trlParser = new TrlParser(conn.TypeTrl) { Type = "AVAILABILITYGROUP", Schema = sGroupId, DatabaseObject = sGroupName };
            return trlParser.Trl;
        }

        public static AvailabilityGroupTrl GetTrl(IConnection conn, string sGroupId, string sName
            , EnumAvailabilityHealthState enumAvailabilityHealthState
            , EnumAvailabilityReplicaRole enumAvailabilityReplicaRole
            , string primaryReplicaServerName)
        {
            return new AvailabilityGroupTrl(AvailabilityGroupTrl.GetTrlLocation(conn, sGroupId, sName), conn
                , sName, enumAvailabilityHealthState, enumAvailabilityReplicaRole, primaryReplicaServerName);
        }
        #endregion Static Method(s)
    }
}
