/*
 * Models one replica of an availability group, identified by two Guids stored in its location. The
 * group id sits in the Schema part, the replica id in the DatabaseObject part, and the replica
 * name rides along as an extra value. GetTrl encodes these and hands them, with health, role,
 * failover, availability mode and the local flag, to the private constructor, which fills and
 * caches the data. The node's only child is a database list keyed by both ids, which
 * GetAvailabilityDatabases unwraps into database nodes. Its memo always yields four lines,
 * whatever the replica's state.
 */
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.SqlServer.Common;
using Quest.Toad.SqlServer.Doe.Common;
using Quest.Toad.SqlServer.Doe.Common.Enums;
using Quest.Toad.SqlServer.Query;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.Exceptions;

namespace Quest.Toad.SqlServer.Trl.Availability
{
    public sealed class AvailabilityReplicaTrl : AvailabilityObjectTrl
    {
        #region nested type AvailabilityReplicaTrlData
        [Serializable]
        public sealed class AvailabilityReplicaTrlData : AvailabilityObjectTrlData
        {
            /// <summary>
            /// Copied from the Schema part of the location in the constructor.
            /// </summary>
            public Guid GroupId;
            public EnumAvailabilityMode AvailabilityMode;
            public bool IsLocal;
        }
        #endregion nested type AvailabilityReplicaTrlData
        #region Constructor(s)
        /// <summary>
        /// The base receives the replica id parsed from DatabaseObject as the node Id, while the
        /// group id is parsed below from Schema; GetTrlLocation writes both in format N so both
        /// parses succeed.
        /// </summary>
        private AvailabilityReplicaTrl(string trl, IConnection conn, string sName
            , EnumAvailabilityHealthState enumAvailabilityHealthState
            , EnumAvailabilityReplicaRole enumAvailabilityReplicaRole
            , EnumAvailabilityFailover enumAvailabilityFailover
            , EnumAvailabilityMode enumAvailabilityMode
            , bool bIsLocalReplica)
              : 
              base(trl, conn, new AvailabilityReplicaTrlData(), Guid.Parse(new TrlReadOnlyParser(trl).DatabaseObject)
                       , sName, enumAvailabilityHealthState, enumAvailabilityReplicaRole, enumAvailabilityFailover)
        {
            var parser = new TrlReadOnlyParser(trl);
            // This is the object the base constructor filled, so the cast succeeds and the replica
            // fields join the shared ones before CacheData stores it.
            var trlData = (AvailabilityReplicaTrlData)InternalData;
            trlData.GroupId = Guid.Parse(parser.Schema);
            trlData.AvailabilityMode = enumAvailabilityMode;
            trlData.IsLocal = bIsLocalReplica;
            CacheData(trlData);
        }
        #endregion Constructor(s)
        #region Properties

        public bool IsLocal { get { return ((AvailabilityReplicaTrlData)InternalData).IsLocal; } }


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
            int defaultImageIndex = 84;
            var internalData = (AvailabilityReplicaTrlData)InternalData;
            if (internalData != null)
            {
                // Same health overlay rule as the group node over replica base image 84: Healthy
                // gives 636, None gives 388, anything else 635.
                int synchStateImageIndex = ((internalData.SynchState == EnumAvailabilityHealthState.Healthy) ? 636 : ((internalData.SynchState == EnumAvailabilityHealthState.None) ? 388 : 635));
                defaultImageIndex = CompositeImageManager.CompositeImageIndex(synchStateImageIndex, defaultImageIndex);
            }
            return defaultImageIndex;
        }

        protected override TrlCollection GetListOfTrls()
        {
            // Both ids are parsed again from the location so the database list is scoped to this
            // replica within its group.
            TrlCollection trlCollection = new TrlCollection { AvailabilityDatabaseListTrl.GetTrl(Connection, Guid.Parse(this.Parser.Schema), Guid.Parse(this.Parser.DatabaseObject)) };
            return trlCollection;
        }
        public override string Description
        {
            get
            {
                // The blank delimiter and Name are passed as format arguments into the replica
                // label string.
                var astrParam = new string[] { ConstStrings.SqlDelimiter_Blank, Name };
                return string.Format(Strings.displayAvailabilityReplica, astrParam);
            }
            set { }
        }

        public override IEnumerable<string> DescriptionMemoLines
        {
            get
            {
                yield return Strings.displayAvailabilityReplica + ConstStrings.SqlDelimiter_Blank + Name;

                // Every branch yields four lines in all: a primary replica gives name, role,
                // health and failover; a non-primary gives name, health, failover and a blank; an
                // unknown health gives name and three blanks.
                if (SynchState != EnumAvailabilityHealthState.None)
                {
                    var syncState = ReplicaRole == EnumAvailabilityReplicaRole.Primary;
                    if (syncState)
                    {
                        yield return EnumAvailabilityReplicaRole.Primary.GlobalizedName();
                    }

                    foreach (var item in base.DescriptionMemoLines)
                    {
                        yield return item;
                    }

                    // Pads the non-primary case to match the primary case, which has the extra
                    // role line.
                    if (!syncState)
                        yield return ConstStrings.SqlDelimiter_Blank;
                }
                else
                {
                    for (int i = 0; i < 3; ++i)
                        yield return ConstStrings.SqlDelimiter_Blank;
                }
            }
        }

        public IEnumerable<AvailabilityDatabaseTrl> GetAvailabilityDatabases()
        {
            // Treats the first child as the database list, and the cast throws
            // InvalidCastException if it is not; the returned sequence casts each database lazily
            // as it is enumerated.
            var olExternalObjects = (AvailabilityDatabaseListTrl)GetTrls()[0];
            return olExternalObjects.GetTrls().AsEnumerable().Cast<AvailabilityDatabaseTrl>();
        }
        #endregion Method(s)

        #region Static Method(s)
        public static string GetTrlLocation(IConnection conn, Guid guidGroupId, Guid guidReplicaId, string sReplicaName)
        {
            // Both Guids use format N so the constructor and GetListOfTrls can parse them back,
            // and the replica name is carried in Extra.
            var trlParser = new TrlParser(conn.TypeTrl) { Type = "AVAILABILITYREPLICA", Schema = guidGroupId.ToString("N"), DatabaseObject = guidReplicaId.ToString("N") ,Extra = new string[] { sReplicaName } };
            return trlParser.Trl;
        }

        public static AvailabilityReplicaTrl GetTrl(IConnection conn, Guid guidGroupId, Guid guidReplicaId, string sName
            , EnumAvailabilityHealthState enumAvailabilityHealthState
            , EnumAvailabilityReplicaRole enumAvailabilityReplicaRole
            , EnumAvailabilityFailover enumAvailabilityFailover
            , EnumAvailabilityMode enumAvailabilityMode
            , bool bIsLocalReplica
            )
        {
            return new AvailabilityReplicaTrl(AvailabilityReplicaTrl.GetTrlLocation(conn, guidGroupId, guidReplicaId, sName), conn, sName
                , enumAvailabilityHealthState, enumAvailabilityReplicaRole, enumAvailabilityFailover, enumAvailabilityMode, bIsLocalReplica
                );
        }
        #endregion Static Method(s)
    }
}
