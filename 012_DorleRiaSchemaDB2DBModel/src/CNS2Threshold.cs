/*
 * Model node for a single DB2 threshold. It holds the threshold's domain, predicate, enforcement
 * scope, data-collection mode, action on violation and queueing limits. CopyTo copies every field
 * declared here onto another threshold. NeedAlterTo and NeedRecreateTo compare this state with a
 * target state. Each first defers to the base class, then sorts the remaining settings into those
 * that can change in place and those that force drop-and-create. Interval stores -1 when unset and
 * reads back as 60.
 */
using System;
using System.Collections.Generic;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.SingleTree.ModelDifferencesBaseClasses;
using Quest.Toad.GlobalizedProperties;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Concrete threshold node. The nested enums supply the choice lists, and the GlobalizedName
    /// attribute on a member carries its display text.
    /// </summary>
    public class CNS2Threshold : CNS2NodeWithParentLink
    {
        #region Enums
        /// <summary>
        /// DB through SQ take the implicit values 0 to 5, so the explicit HISTOGRAM = 6 continues
        /// the sequence. Inserting a member before HISTOGRAM would shift the implicit values and
        /// make two members share one value.
        /// </summary>
        public enum DomainInd
        {
            [GlobalizedName( "Database" )]
            DB,

            [GlobalizedName( "Service subclass" )]
            SB,

            [GlobalizedName( "Service superclass" )]
            SP,

            [GlobalizedName( "Work action set" )]
            WA,

            [GlobalizedName( "Workload definition" )]
            WD,

            [GlobalizedName( "Statement text" )]
            SQ,
            // members the DB2 plug-in (055) uses
            HISTOGRAM = 6,
        }

        /// <summary>
        /// AGGTEMPSPACE through UOWTOTALTIME take the implicit values 0 to 17, so DBCONN10 = 18
        /// continues the sequence. None of the explicitly numbered members from 18 to 37 carries a
        /// GlobalizedName attribute.
        /// </summary>
        public enum PredicateInd
        {
            [GlobalizedName( "Aggregate SQL temp space" )]
            AGGTEMPSPACE,

            [GlobalizedName( "Concurrent database coord activities" )]
            CONCDBC,

            [GlobalizedName( "Concurrent workload activities" )]
            CONCWCN,

            [GlobalizedName( "Concurrent workload occurences" )]
            CONCWOC,

            [GlobalizedName( "Connection idle time" )]
            CONNIDLETIME,

            [GlobalizedName( "CPU Time" )]
            CPUTIME,

            [GlobalizedName( "CPU time while executing in a particular service subclass" )]
            CPUTIMEINSC,

            [GlobalizedName( "Total database partition connections" )]
            DBCONN,

            [GlobalizedName( "Total member connections" )]
            MCONN,

            [GlobalizedName( "SQL rows read" )]
            SQLROWSREAD,

            [GlobalizedName( "SQL rows read while executing in a service subclass" )]
            ROWSREADINSC,

            [GlobalizedName( "Estimated SQL cost" )]
            ESTSQLCOST,

            [GlobalizedName( "SQL rows returned" )]
            ROWSRET,

            [GlobalizedName( "Total SC partition connections" )]
            SCCONN,

            [GlobalizedName( "Total SC member connections" )]
            SCMCONN,

            [GlobalizedName( "SQL temp space" )]
            TEMPSPACE,

            [GlobalizedName( "Activity total time" )]
            TOTALTIME,

            [GlobalizedName( "UOW total time" )]
            UOWTOTALTIME, // Unit of work total time
            DBCONN10 = 18,
            SCCONN10 = 19,
            // members the DB2 plug-in (055) uses
            CARDINALITY = 20,
            COORDPARTITIONNUM = 21,
            EVALUATEUOWEND = 22,
            HISTOGRAM_DATA_COLLECTION = 23,
            QUEUEDCONNECTIONS = 24,
            SQLLOCKS = 25,
            SQLROWSMODIFIED = 26,
            SQLROWSREADPERSECOND = 27,
            SQLROWSRETURNEDPERSECOND = 28,
            SQLROWSWRITTEN = 29,
            TOTALRQSTTIME = 30,
            CardDbaseContIsNotNULL = 31,
            ConcurrentDBCoordActivitiesIsNotNULL = 32,
            ConcurrentWorkloadOccurrencesIsNotNULL = 33,
            RowsReturnedIsNotNULL = 34,
            SQLCostIsNotNULL = 35,
            SQLRowsReadIsNotNULL = 36,
            SQLRowsReturnedIsNotNULL = 37,
        }

        /// <summary>
        /// Stored in CreatedByUser. NeedRecreateTo compares it, so changing the origin forces
        /// recreation.
        /// </summary>
        public enum OriginInd
        {
            [GlobalizedName( "User" )]
            User,

            [GlobalizedName( "Work action set" )]
            WorkActionSet
        }

        /// <summary>
        /// D, P, W and M are 0 to 3, and the explicit NONE = 4, STOP = 5 and UOW = 6 follow on from
        /// them.
        /// </summary>
        public enum EnforcementInd
        {
            [GlobalizedName( "Database" )]
            D,

            [GlobalizedName( "Database partition" )]
            P,

            [GlobalizedName( "Workload occurrence" )]
            W,

            [GlobalizedName( "Member" )]
            M,
            // members the DB2 plug-in (055) uses
            NONE = 4,
            STOP = 5,
            UOW = 6,
        }

        /// <summary>
        /// A through X are 0 to 5. The explicit members 6 and 7 follow on from them and have no
        /// display names.
        /// </summary>
        public enum CollectDataInd
        {
            [GlobalizedName( "Activity data without details" )]
            A,

            [GlobalizedName( "Activity data with details" )]
            D,

            [GlobalizedName( "None" )]
            N,

            [GlobalizedName( "Activity data with details and values" )]
            V,

            [GlobalizedName( "Activity data with details and section" )]
            S,

            [GlobalizedName( "Activity data with details, section and values" )]
            X,
            // members the DB2 plug-in (055) uses
            COLLECT_DETAILS_PARTITION = 6,
            COLLECT_HISTOGRAM = 7,
        }

        /// <summary>
        /// C, S, F and R are 0 to 3, and COLLECT_AND_CONTINUE = 4 follows on from them.
        /// </summary>
        public enum ExecutionInd
        {
            [GlobalizedName( "Execution continues" )]
            C,

            [GlobalizedName( "Execution stops" )]
            S,

            [GlobalizedName( "Force application" )]
            F,

            [GlobalizedName( "Remap activity to" )]
            R,
            // members the DB2 plug-in (055) uses
            COLLECT_AND_CONTINUE = 4,
        }
        #endregion

        #region Normal interface

        private CNS2Threshold.DomainInd mDomain;
        /// <summary>
        /// -1 marks an unset interval, and the getter then reports 60. CopyTo copies the raw field,
        /// so an unset interval stays unset on the copy. NeedAlterTo compares through the getter,
        /// so an unset interval and an explicit 60 count as equal.
        /// </summary>
        private long _interval = -1;
        public long Interval
        {
            get { return ( _interval == -1 ? (long)60 : _interval ); }
            set { this._interval = value; }
        }
        public CNS2Threshold.DomainInd Domain
        {
            get { return mDomain; }
            set { mDomain = value; }
        }

        private CNS2Threshold.EnforcementInd mEnforcement;

        public CNS2Threshold.EnforcementInd Enforcement
        {
            get { return mEnforcement; }
            set { mEnforcement = value; }
        }

        private bool bEnabled;

        public bool Enabled
        {
            get { return bEnabled; }
            set { bEnabled = value; }
        }

        private CNS2Threshold.CollectDataInd mCollectData;

        public CNS2Threshold.CollectDataInd CollectData
        {
            get { return mCollectData; }
            set { mCollectData = value; }
        }

        private CNS2Threshold.ExecutionInd mExecution;

        public CNS2Threshold.ExecutionInd Execution
        {
            get { return mExecution; }
            set { mExecution = value; }
        }

        /// <summary>
        /// Nullable, so a new threshold has no predicate. In NeedRecreateTo, null equals only null.
        /// </summary>
        private CNS2Threshold.PredicateInd? mPredicate;

        public CNS2Threshold.PredicateInd? Predicate
        {
            get { return mPredicate; }
            set { mPredicate = value; }
        }

        private bool bIsQueueing;

        public bool IsQueueing
        {
            get { return bIsQueueing; }
            set { bIsQueueing = value; }
        }

        private int nQueuesize;

        public int Queuesize
        {
            get { return nQueuesize; }
            set { nQueuesize = value; }
        }

        private long nMaxValue;

        public long MaxValue
        {
            get { return nMaxValue; }
            set { nMaxValue = value; }
        }

        private bool bCollectAllPartitions;

        public bool CollectAllPartitions
        {
            get { return bCollectAllPartitions; }
            set { bCollectAllPartitions = value; }
        }

        /// <summary>
        /// Holds an OriginInd value (User or WorkActionSet), not a bool, despite the field name.
        /// </summary>
        private CNS2Threshold.OriginInd bCreatedByUser;

        public CNS2Threshold.OriginInd CreatedByUser
        {
            get { return bCreatedByUser; }
            set { bCreatedByUser = value; }
        }

        private string mDomainName;

        public string DomainName
        {
            get { return mDomainName; }
            set { mDomainName = value; }
        }

        /// <summary>
        /// Compared in NeedAlterTo, so a changed remap target is handled in place rather than by
        /// recreation.
        /// </summary>
        public string RemapSCName { get; set; }

        public bool ViolationRecordLogged { get; set; }

        private string mParentName;

        public string ParentName
        {
            get { return mParentName; }
            set { mParentName = value; }
        }
        public string StatementText { get; set; }

        /// <summary>
        /// Always UDB for this node type.
        /// </summary>
        public override DBInd DBType
        {
            get { return DBInd.UDB; }
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.Thresholds; }
        }

        /// <summary>
        /// base.CopyTo runs before the type check. A target that is not a CNS2Threshold therefore
        /// already has its base state copied when the ArgumentException is thrown.
        /// </summary>
        public override void CopyTo( ICNSNode iNodeTarget )
        {
            base.CopyTo( iNodeTarget );
            var oThresholdTarget = iNodeTarget as CNS2Threshold;
            if ( oThresholdTarget == null )
                throw new ArgumentException( "Wrong type.", "iNodeTarget" );

            oThresholdTarget.mDomain = mDomain;
            oThresholdTarget.StatementText = StatementText;
            oThresholdTarget.mEnforcement = mEnforcement;
            oThresholdTarget.bEnabled = bEnabled;
            oThresholdTarget.mCollectData = mCollectData;
            oThresholdTarget.mExecution = mExecution;
            oThresholdTarget.mPredicate = mPredicate;
            oThresholdTarget.bIsQueueing = bIsQueueing;
            oThresholdTarget.nQueuesize = nQueuesize;
            oThresholdTarget.nMaxValue = nMaxValue;
            oThresholdTarget.bCollectAllPartitions = bCollectAllPartitions;
            oThresholdTarget.bCreatedByUser = bCreatedByUser;
            oThresholdTarget.mDomainName = mDomainName;
            oThresholdTarget.mParentName = mParentName;
            oThresholdTarget.RemapSCName = RemapSCName;
            oThresholdTarget.ViolationRecordLogged = ViolationRecordLogged;
            oThresholdTarget._interval = _interval;
        }

        /// <summary>
        /// Any base-level difference wins first. The cast throws InvalidCastException if newState
        /// is not a CNS2Threshold.
        /// </summary>
        public override bool NeedAlterTo( ICNSNode newState )
        {
            if ( base.NeedAlterTo( newState ) )
                return true;

            return NeedAlterTo( (CNS2Threshold)newState );

        }
        /// <summary>
        /// These are the settings treated as changeable in place. The strings RemapSCName is
        /// compared by value, so null and "" differ.
        /// </summary>
        private bool NeedAlterTo( CNS2Threshold oSecond )
        {
            if ( CollectData != oSecond.CollectData ||
                 Enabled != oSecond.Enabled ||
                 Execution != oSecond.Execution ||
                 IsQueueing != oSecond.IsQueueing ||
                 MaxValue != oSecond.MaxValue ||
                 Queuesize != oSecond.Queuesize ||
                 Interval != oSecond.Interval ||
                 RemapSCName != oSecond.RemapSCName ||
                 ViolationRecordLogged != oSecond.ViolationRecordLogged
            )
            {
                return true;
            }
            return false;
        }

        public override bool NeedRecreateTo( ICNSNode newState )
        {
            if ( base.NeedRecreateTo( newState ) )
                return true;

            return NeedRecreateTo( (CNS2Threshold)newState );

        }
        /// <summary>
        /// Returns false only when every identity setting matches. Domain, its name, the parent,
        /// the predicate, the statement text, the enforcement scope, the origin or the partition
        /// flag differing on any one forces recreation.
        /// </summary>
        private bool NeedRecreateTo( CNS2Threshold oThresholdTarget )
        {
            if ( 
                CollectAllPartitions == oThresholdTarget.CollectAllPartitions
                && CreatedByUser == oThresholdTarget.CreatedByUser
                && Domain == oThresholdTarget.Domain
                && Enforcement == oThresholdTarget.Enforcement
                && DomainName == oThresholdTarget.DomainName
                && ParentName == oThresholdTarget.ParentName
                && Predicate == oThresholdTarget.Predicate
                && StatementText == oThresholdTarget.StatementText
                )
                return false;
            return true;
        }
        #endregion


        /// <summary>
        /// Fields start at their defaults: enums at their first member (DB, D, A, C, User),
        /// Predicate null, Enabled false, and Interval reading 60.
        /// </summary>
        public CNS2Threshold()
        {
        }
    }
}
