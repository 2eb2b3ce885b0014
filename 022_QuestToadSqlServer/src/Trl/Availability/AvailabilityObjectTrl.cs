/*
 * Holds the fields shared by the availability nodes and the base class that reads them. A derived
 * constructor passes a fresh data object, which the first constructor fills with id, name, role,
 * health and failover. Nodes built with the short constructor leave the field null, and the first
 * read of InternalData loads the object from the live cache and keeps it. Role, health and
 * failover properties all read through InternalData, and the memo text joins the lines yielded by
 * DescriptionMemoLines.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;

using Quest.Toad.Db;
using Quest.Toad.SqlServer.Doe.Common.Enums;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SqlServer.Trl.Availability
{
    [Serializable]
    public class AvailabilityObjectTrlData
    {
        public Guid Id;
        public string Name;
        public EnumAvailabilityReplicaRole ReplicaRole;
        public EnumAvailabilityHealthState SynchState;
        public EnumAvailabilityFailover Failover;
    }

    public abstract class AvailabilityObjectTrl : LhsObjectTrl
    {
        #region field(s)
        private AvailabilityObjectTrlData _availObjectTrlData;
        #endregion field(s)
        #region Constructor(s)

        protected AvailabilityObjectTrl(string trl, IConnection conn, AvailabilityObjectTrlData availabilityObjectTrlData, Guid guidId
            , string sName, EnumAvailabilityHealthState enumAvailabilityHealthState, EnumAvailabilityReplicaRole enumAvailabilityReplicaRole
            , EnumAvailabilityFailover enumAvailabilityFailover)
            : base(trl, conn)
        {
            // The passed object is kept by reference, so a derived constructor can add its own
            // fields to it afterwards and then cache it.
            _availObjectTrlData = availabilityObjectTrlData;
            _availObjectTrlData.Id = guidId;
            _availObjectTrlData.Name = sName;
            
            _availObjectTrlData.ReplicaRole = enumAvailabilityReplicaRole;
            _availObjectTrlData.SynchState = enumAvailabilityHealthState;
            _availObjectTrlData.Failover = enumAvailabilityFailover;
        }

        protected AvailabilityObjectTrl(string trl, IConnection conn) : base(trl, conn)
        { }
        #endregion Constructor(s)
        #region Properties
        public virtual EnumAvailabilityHealthState SynchState
        {
            get { return InternalData.SynchState; }
        }
        public virtual EnumAvailabilityReplicaRole ReplicaRole
        {
            get { return InternalData.ReplicaRole; }
        }
        public virtual EnumAvailabilityFailover Failover
        {
            get { return InternalData.Failover; }
        }

        public virtual string DescriptionMemo
        {
            // Each yielded line becomes one memo line, separated by Environment.NewLine; derived
            // classes change the memo by overriding DescriptionMemoLines.
            get { return string.Join(Environment.NewLine, DescriptionMemoLines); }
            // Assignments are ignored because the memo is always derived.
            set { }
        }

        public virtual IEnumerable<string> DescriptionMemoLines
        {
            get
            {
                yield return SynchState.GlobalizedName() ;
                yield return Failover.GlobalizedName() ;
            }
        }

        public AvailabilityObjectTrlData InternalData
        {
            get
            {
                // Loaded at most once when the cache returns data; if it returns null the field
                // stays null and the next read asks the cache again.
                _availObjectTrlData = _availObjectTrlData ?? (AvailabilityObjectTrlData)GetLiveCache().Data;
                return _availObjectTrlData;
            }
        }
        #endregion Properties
        #region Static Method(s)
        public static BindingList<AvailabilityObjectTrl> GetAvailabilityObjecs(IEnumerable<ITrl> ieITrls)
        {
            // Cast throws InvalidCastException at the first element that is not an
            // AvailabilityObjectTrl, and ToList copies the sequence so the list does not follow
            // later changes to the source. Items may be edited but not added or removed, and
            // ListChanged events are switched off.
            var oReferenceObjects = new BindingList<AvailabilityObjectTrl>(ieITrls.Cast<AvailabilityObjectTrl>().ToList())
            {
                AllowEdit = true
                ,
                AllowNew = false
                ,
                AllowRemove = false
                ,
                RaiseListChangedEvents = false
            };
            return oReferenceObjects;
        }
        #endregion Static Method(s)
    }
}
