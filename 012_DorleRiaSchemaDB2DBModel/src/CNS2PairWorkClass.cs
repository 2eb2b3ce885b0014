/*
 * Produces DB2 LUW DDL for one work class pair. Creating yields a WORK CLASS fragment, or an ADD
 * fragment when the pair compares as Different, rather than a standalone statement. Dropping
 * yields DROP WORK CLASS. On UDB, altering either hands over to the base ScriptAlter when
 * RecreateNeedToAlter says so, or writes ALTER WORK CLASS with changed range, schema and position
 * clauses for source servers at version 9.5 or later. DDL synchronisation is delegated to the
 * parent work class set pair. Private helpers build the work type, routine schema, position and
 * FOR/FROM/TO clauses from the target work class.
 */
using System;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using System.Windows.Forms;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Class for calculate difference between Work classes LUW
    /// </summary>
    public class CNS2PairWorkClass : CNS2Pair<CNS2WorkClass, CNS2PairWorkClassSet_LUW>
    {
        public override string ScriptCreate(IScriptBuilder iSB)
        {
            return ScriptCreateWorkClass(iSB);
        }

        public override string ScriptDrop(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            // Only the source work class is needed, and its full name identifies the class to
            // drop.
            CNS2WorkClass source = this.GetSource(iSB.Direction);
            if (source == null)
            {
                return string.Empty;
            }
            iSB.Append(string.Format("DROP WORK CLASS {0} {1}", source.ScriptFullName(), Environment.NewLine));
            return iSB.ToString();
        }

        public override string ScriptAlter(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            var target = GetTarget(iSB.Direction);
            if (target == null)
                return string.Empty;

            // Only the UDB database type produces an alter script; every other type returns an
            // empty string.
            switch (RootManager.DBType)
            {
                case DBInd.UDB:
                    CompareStatus cs = GetCompareStatus();
                    return this.ScriptAlter_UDB(iSB);
                case DBInd.CNPDB:
                    return string.Empty;
                default:
                    return string.Empty;
            }

        }

        /// <summary>
        /// Produces nothing for Identical pairs. Otherwise the builder runs with catalog modifiers
        /// set and in Alter build mode: it drops the class (in Synch manage mode only) and then
        /// creates it. The finally block restores the build mode and clears the modifiers even if
        /// scripting throws.
        /// </summary>
        protected override string ScriptAlterThroughRecreation(IScriptBuilder iSB)
        {
            CompareStatus cs = GetCompareStatus();
            if (cs != CompareStatus.Identical)
            {
                iSB.InitBuilder();
                iSB.SetModifier(ScriptModifier.DoNotCommitCatalog | ScriptModifier.DoNotUseCatalog);
                iSB.SetNewBuildMode(ScriptBuildMode.Alter);
                try
                {
                    if (RootManager.ManageMode == ManageModeInd.Synch)
                    {
                        this.ScriptDrop(iSB);
                    }
                    iSB.Checkpoint();
                    this.ScriptCreate(iSB);
                    return iSB.BuiltScript;
                }
                finally
                {
                    iSB.RestoreOldBuildMode();
                    iSB.ClearModifier(ScriptModifier.DoNotCommitCatalog | ScriptModifier.DoNotUseCatalog);
                }
            }
            return string.Empty;
        }

        private string ScriptAlter_UDB(IScriptBuilder iSB)
        {
            // Changes that RecreateNeedToAlter reports, such as a different work type or
            // evaluation order, go through the base ScriptAlter instead of an in-place ALTER.
            if (RecreateNeedToAlter(iSB.Direction))
                return base.ScriptAlter(iSB);

            iSB.InitBuilder();

            if (NodeFirst == null && NodeSecond == null)
                return string.Empty;

            CNS2WorkClass sourceWorkClass = GetSource(iSB.Direction);
            CNS2WorkClass targetWorkClass = GetTarget(iSB.Direction);
            CNSVersion lowerVersion = new CNSVersion(9, 5);

            // An in-place ALTER is written only when the source server is version 9.5 or later;
            // otherwise nothing is appended after InitBuilder.
            if (this.GetSourceServerVersion(iSB.SchemaDirection) >= lowerVersion)
            {
                int iChp = iSB.Checkpoint();
                bool keyChanged = false;

                // The statement names the source class. The clauses that follow take their values
                // from the target.
                iSB.Append(string.Format("ALTER WORK CLASS {0}", sourceWorkClass.ScriptFullName()));

                // A change in the from value, to value or units re-emits the full FOR clause from
                // the target.
                if (targetWorkClass.FromValue != sourceWorkClass.FromValue ||
                    targetWorkClass.ToValue != sourceWorkClass.ToValue ||
                    targetWorkClass.RangeUnits != sourceWorkClass.RangeUnits)
                {
                    iSB.AppendFormat("FORFROMTOALTERCLAUSE", string.Format("\r\n  {0}", this.GetForFromToClause(targetWorkClass)));
                    keyChanged = true;
                }
                if (targetWorkClass.RoutineSchema != sourceWorkClass.RoutineSchema)
                {
                    iSB.Append("SCHEMAALTERCLAUSE", string.Format("\r\n  {0}", GetSchemaClause(targetWorkClass, false)));
                    keyChanged = true;
                }
                if (targetWorkClass.Position != sourceWorkClass.Position)
                {
                    iSB.Append("POSITIONCLAUSE", string.Format("\r\n  {0}", GetPositionClause(targetWorkClass)));
                    keyChanged = true;
                }
                // If none of the three clauses was added, rolling back to the first checkpoint
                // removes the bare ALTER header.
                if (!keyChanged)
                {
                    iSB.Checkpoint();
                    iSB.Rollback(iChp);
                }
            }

            return iSB.BuiltScript;
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.WorkClass; }
        }

        #region Script DDL Synch
        public override void ScriptDDLSynch(IScriptBuilder iSB)
        {
            this.Parent.ScriptDDLSynch(iSB);
        }
        #endregion

        /// <summary>
        /// Returns true for any pair that is not UDB on both sides and for any compare status not
        /// listed. For Different, it returns true only when the work type or evaluation order
        /// differs; other changes can be altered in place.
        /// </summary>
        public override bool RecreateNeedToAlter(bool bDirection)
        {
            CNSPair.PairServerTypeInd servType = PairServType;
            if (servType == CNSPair.PairServerTypeInd.BothUDB)
            {
                CompareStatus cs = this.GetCompareStatusCurrentOnly();
                switch (cs)
                {
                    case CompareStatus.Identical:
                        return false;
                    case CompareStatus.Different:
                        CNS2WorkClass source = GetSource(bDirection);
                        CNS2WorkClass target = GetTarget(bDirection);
                        if (source.WorkType != target.WorkType
                              ||
                                source.EvaluationOrder != target.EvaluationOrder
                               )
                            return true;
                        return false;
                    case CompareStatus.ExistInBoth:
                    case CompareStatus.ExistInFirst:
                        return false;

                    default:
                        return true;
                }


            }
            return true;
        }

        private string ScriptCreateWorkClass_UDB(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            var oTargetWorkClass = GetTarget(iSB.Direction);
            if (oTargetWorkClass == null)
                return string.Empty;

            // A Different pair gets an "ADD name" fragment, and any other status gets a "WORK
            // CLASS name" fragment. Both carry the work type attributes and the position clause.
            var cs = this.GetCompareStatus();
            string prsScript;
            switch (cs)
            {
                case CompareStatus.Different:
                    prsScript = "  ADD {0} WORK TYPE {1} {2}";
                    break;
                default:
                    prsScript = "  WORK CLASS {0} WORK TYPE {1} {2}";
                    break;
            }

            // The builder section key is "WC_" followed by the class name.
            iSB.AppendFormat(
                string.Format("WC_{0}",
                    oTargetWorkClass.Name),
                prsScript,
                Quote(oTargetWorkClass.Name), GetWorkAttribute(oTargetWorkClass),
                GetPositionClause(oTargetWorkClass)
                );

            return iSB.ToString();
        }

        private string ScriptCreateWorkClass(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            if (GetTarget(iSB.Direction) == null)
                return string.Empty;

            if (GetTarget(iSB.Direction) == null)
                return string.Empty;
            return ScriptCreateWorkClass_UDB(iSB);
        }

        /// <summary>
        /// The clauses follow the work type: ALL gets range and schema, CALL gets schema, DDL and
        /// LOAD get none, DML, READ and WRITE get range, and any other type yields an empty string.
        /// The work type is printed by its enum name.
        /// </summary>
        private string GetWorkAttribute(CNS2WorkClass oColTarget)
        {
            switch (oColTarget.WorkType)
            {
                case CNS2WorkClass.WorkTypeInd.ALL:
                    return string.Format("{0}{1}{2}", oColTarget.WorkType, GetForFromToClause(oColTarget), GetSchemaClause(oColTarget, true));
                case CNS2WorkClass.WorkTypeInd.CALL:
                    return string.Format("{0}{1}", oColTarget.WorkType, GetSchemaClause(oColTarget, true));
                case CNS2WorkClass.WorkTypeInd.DDL:
                case CNS2WorkClass.WorkTypeInd.LOAD:
                    return string.Format("{0}", oColTarget.WorkType);
                case CNS2WorkClass.WorkTypeInd.DML:
                case CNS2WorkClass.WorkTypeInd.READ:
                case CNS2WorkClass.WorkTypeInd.WRITE:
                    return string.Format("{0}{1}", oColTarget.WorkType, GetForFromToClause(oColTarget));

                default:
                    return string.Empty;
            }
        }

        private string GetSchemaClause(CNS2WorkClass oColTarget, bool bCreate)
        {
            // An empty routine schema adds nothing when creating, but an alter sets " ROUTINES
            // ALL" explicitly.
            if (string.IsNullOrEmpty(oColTarget.RoutineSchema))
            {
                return bCreate ? string.Empty : string.Format(" ROUTINES ALL");
            }
            return string.Format(" ROUTINES IN SCHEMA {0}", Quote(oColTarget.RoutineSchema));
        }

        private static string GetPositionClause(CNS2WorkClass oColTarget)
        {
            // AFTER and BEFORE need a work class name and otherwise produce nothing. AT uses
            // EvaluationOrder, so 3 yields " POSITION AT 3".
            switch (oColTarget.Position)
            {
                case CNS2WorkClass.PositionInd.AFTER_WORKCLASSNAME:
                    return (oColTarget.PositionWorkClassName == null)
                            ? string.Empty
                            : string.Format(" POSITION AFTER {0}",
                                oColTarget.PositionWorkClassName);

                case CNS2WorkClass.PositionInd.AT_POSITION:
                    return string.Format(" POSITION AT {0}", oColTarget.EvaluationOrder);

                case CNS2WorkClass.PositionInd.BEFORE_WORKCLASSNAME:
                    return (oColTarget.PositionWorkClassName == null)
                            ? string.Empty
                            : string.Format(" POSITION BEFORE {0}",
                                oColTarget.PositionWorkClassName);

                case CNS2WorkClass.PositionInd.LAST:
                    return " POSITION LAST";

                default:
                    return string.Empty;
            }
        }

        private string GetForFromToClause(CNS2WorkClass oColTarget)
        {
            // With no range units, the unbounded all-units clause is emitted only when NodeSecond
            // exists. Otherwise, from and to both 0 or both null give FROM (from value or 0) TO
            // UNBOUNDED; any other pair gives FROM from TO to, with -1 meaning UNBOUNDED. For
            // example, 5 and -1 yield " FOR <units> FROM 5 TO UNBOUNDED".
            switch (oColTarget.RangeUnits)
            {
                case CNS2WorkClass.RangeUnitsInd.None:
                    return (NodeSecond != null) ? " FOR ALL UNITS UNBOUNDED" : "";

                default:
                    return (oColTarget.FromValue == 0 && oColTarget.ToValue == 0) || oColTarget.FromValue == null && oColTarget.ToValue == null ?
                        string.Format(" FOR {0} FROM {1} TO UNBOUNDED",
                            oColTarget.RangeUnits,
                            oColTarget.FromValue != null ? oColTarget.FromValue : 0) :
                                string.Format(" FOR {0} FROM {1}{2}",
                                    oColTarget.RangeUnits,
                                    oColTarget.FromValue,
                                    string.Format(" TO {0}", oColTarget.ToValue == -1 ? "UNBOUNDED" : oColTarget.ToValue.ToString())
                            );
            }
        }
    }
}
