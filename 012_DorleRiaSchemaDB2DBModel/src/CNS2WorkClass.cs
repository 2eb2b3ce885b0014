/*
 * Represents a DB2 LUW work class node: its work type, an optional value range with its units, a
 * routine schema and its placement within the work class set. Comparison is split in two, each
 * part after the base class's own check. NeedRecreateTo flags work type and evaluation order
 * changes, and NeedAlterTo flags range, schema and placement changes. CopyTo copies all of these
 * fields onto another work class.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.GlobalizedProperties;

namespace DorleRia.Schema.DB2.DBModel
{
public class CNS2WorkClass : CNS2Node
    {
        public enum WorkTypeInd
        {
            /// <summary>
            /// Values start at 1, so the default 0 of an unset mWorkType matches none of the named
            /// members.
            /// </summary>
            ALL = 1,
            READ = 2,
            WRITE = 3,
            CALL = 4,
            DML = 5,
            DDL = 6,
            LOAD = 7
        }

        public enum RangeUnitsInd
        {
            none = 0,
            CARDINALITY = 1,
            TIMERONCOST = 2,
            /// <summary>
            /// Alias of none: both are 0 and compare equal.
            /// </summary>
            None = none,
        }

        public enum PositionInd
        {
            /// <summary>
            /// GlobalizedName supplies the display text, while the member names carry the placement
            /// meaning.
            /// </summary>
            [GlobalizedName("None")] None = 0,
            [GlobalizedName("Last")] LAST = 1,
            [GlobalizedName("Before")] BEFORE_WORKCLASSNAME = 2, //mus specify WorkClassName at Parameter PositionWorkClassName
            [GlobalizedName("After")] AFTER_WORKCLASSNAME = 3, //mus specify WorkClassName at Parameter PositionWorkClassName
            [GlobalizedName("At Position")] AT_POSITION = 4,
        }

        private WorkTypeInd mWorkType;
        private RangeUnitsInd mRangeUnits;
        private double? mFromValue;
        private double? mToValue;
        private string mRoutineSchema;
        private PositionInd mPosition;
        private string mPositionWorkClassName;
        private short mEvaluationOrder;

        #region IMPORTANT
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
                return true;
            else
                return NeedAlterTo((CNS2WorkClass)newState);
        }

        /// <summary>
        /// Range units, bounds, routine schema and placement can change in place. FromValue and
        /// ToValue are nullable, so null matches only null, and null against 0 counts as a change.
        /// WorkType and EvaluationOrder are not checked here because NeedRecreateTo covers them.
        /// </summary>
        private bool NeedAlterTo(CNS2WorkClass oTarget)
        {
            if ((this.RangeUnits != oTarget.RangeUnits) ||
                (this.FromValue != oTarget.FromValue) ||
                (this.ToValue != oTarget.ToValue) ||
                (this.RoutineSchema != oTarget.RoutineSchema) ||
                (this.Position != oTarget.Position) ||
                (this.PositionWorkClassName != oTarget.PositionWorkClassName))
                return true;

            return false;
        }

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            else
                return NeedRecreateTo((CNS2WorkClass)newState);
        }

        /// <summary>
        /// A change of work type or evaluation order forces the work class to be recreated rather
        /// than altered.
        /// </summary>
        private bool NeedRecreateTo(CNS2WorkClass oTarget)
        {
            if (this.WorkType != oTarget.WorkType) return true;
            if (this.EvaluationOrder != oTarget.EvaluationOrder) return true;

            return false;
        }
        #endregion
        #region Public Properties
        public WorkTypeInd WorkType
        {
            get { return mWorkType; }
            set { mWorkType = value; }
        }

        public RangeUnitsInd RangeUnits
        {
            get { return mRangeUnits; }
            set { mRangeUnits = value; }
        }

        public double? FromValue
        {
            get { return mFromValue; }
            set { mFromValue = value; }
        }

        public double? ToValue
        {
            get { return mToValue; }
            set { mToValue = value; }
        }

        public string RoutineSchema
        {
            get { return mRoutineSchema; }
            set { mRoutineSchema = value; }
        }

        public PositionInd Position
        {
            get { return mPosition; }
            set { mPosition = value; }
        }

        public short EvaluationOrder
        {
            get { return mEvaluationOrder; }
            set { mEvaluationOrder = value; }
        }

        public string PositionWorkClassName
        {
            get { return mPositionWorkClassName; }
            set { mPositionWorkClassName = value; }
        }

        #endregion

        public override SQLObject ItemType
        {
            get { return SQLObject.WorkClass; }
        }

        public override DBInd DBType
        {
            get { return DBInd.LUW; }
        }

        /// <summary>
        /// If the target is not a CNS2WorkClass, this returns quietly after base.CopyTo without
        /// copying the class fields. Name is assigned here explicitly in addition to whatever
        /// base.CopyTo copies.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            CNS2WorkClass oTarget = iNodeTarget as CNS2WorkClass;
            if (oTarget == null)
            {
                return;
            }
            oTarget.Name = this.Name;
            oTarget.RoutineSchema = this.RoutineSchema;
            oTarget.FromValue = this.FromValue;
            oTarget.ToValue = this.ToValue;
            oTarget.PositionWorkClassName = this.PositionWorkClassName;
            oTarget.EvaluationOrder = this.EvaluationOrder;
            oTarget.WorkType = this.WorkType;
            oTarget.RangeUnits = this.RangeUnits;
            oTarget.Position = this.Position;
        }
    }
}
