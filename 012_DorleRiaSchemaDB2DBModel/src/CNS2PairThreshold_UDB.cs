/*
 * Generates DB2 UDB CREATE THRESHOLD and ALTER THRESHOLD scripts for a compared pair of threshold
 * definitions. ScriptCreate writes the header, domain, enforcement scope, enable flag, predicate
 * clause, collect-activity clause and execution action in that order. Private static helpers turn
 * each enum indicator into its SQL keyword text. ScriptAlter produces output only when the
 * database type is DB2UDB. It asks RecreateNeedToAlter whether the differences touch fields that
 * need recreation; if so, ScriptAlterThroughRecreation drops and recreates the threshold, and
 * otherwise ScriptAlter_UDB emits one ALTER THRESHOLD holding only the clauses whose values
 * differ.
 */
using System;

using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Pairs a source and a target threshold under a database pair; GetSource and GetTarget pick
    /// the side from the builder's direction flag.
    /// </summary>
    public class CNS2PairThreshold_UDB : CNS2TopPair<CNS2Threshold, CNS2PairDatabase>
    {

        /// <summary>
        /// Maps the predicate indicator to the keyword written after WHEN. A null predicate or an
        /// indicator not listed in the switch yields an empty string.
        /// </summary>
        private static string GetPredicate(CNS2Threshold.PredicateInd? predicate)
        {
            if (predicate == null)
            {
                return string.Empty;
            }

            if (predicate != null)
            {
                switch (predicate.Value)
                {
                    case CNS2Threshold.PredicateInd.CONCDBC:
                        return "CONCURRENTDBCOORDACTIVITIES";
                    case CNS2Threshold.PredicateInd.CONCWCN:
                        return "CONCURRENTWORKLOADACTIVITIES";
                    case CNS2Threshold.PredicateInd.CONCWOC:
                        return "CONCURRENTWORKLOADOCCURRENCES";
                    case CNS2Threshold.PredicateInd.CONNIDLETIME:
                        return "CONNECTIONIDLETIME";
                    case CNS2Threshold.PredicateInd.DBCONN:
                        return "TOTALDBPARTITIONCONNECTIONS";
                    case CNS2Threshold.PredicateInd.MCONN:
                        return "TOTALMEMBERCONNECTIONS";
                    case CNS2Threshold.PredicateInd.ESTSQLCOST:
                        return "ESTIMATEDSQLCOST";
                    case CNS2Threshold.PredicateInd.ROWSRET:
                        return "SQLROWSRETURNED";
                    case CNS2Threshold.PredicateInd.SCCONN:
                        return "TOTALSCPARTITIONCONNECTIONS";
                    case CNS2Threshold.PredicateInd.SCMCONN:
                        return "TOTALSCMEMBERCONNECTIONS";
                    case CNS2Threshold.PredicateInd.TEMPSPACE:
                        return "SQLTEMPSPACE";
                    case CNS2Threshold.PredicateInd.TOTALTIME:
                        return "ACTIVITYTOTALTIME";
                    case CNS2Threshold.PredicateInd.AGGTEMPSPACE:
                        return "AGGSQLTEMPSPACE";
                    case CNS2Threshold.PredicateInd.CPUTIME:
                        return "CPUTIME";
                    case CNS2Threshold.PredicateInd.CPUTIMEINSC:
                        return "CPUTIMEINSC";
                    case CNS2Threshold.PredicateInd.SQLROWSREAD:
                        return "SQLROWSREAD";
                    case CNS2Threshold.PredicateInd.ROWSREADINSC:
                        return "SQLROWSREADINSC";
                    case CNS2Threshold.PredicateInd.UOWTOTALTIME:
                        return "UOWTOTALTIME";
                }
            }

            return string.Empty;

        }
        /// <summary>
        /// Builds the text that follows COLLECT ACTIVITY DATA. Every listed option except N is
        /// prefixed by the partition scope and a newline, so the details keyword lands on the next
        /// line, indented two spaces; N gives NONE with no scope. Example: D with
        /// collectAllPartitions true gives "ON ALL DATABASE PARTITIONS", then a newline, then "
        /// WITH DETAILS". Unlisted values give an empty string.
        /// </summary>
        private static string GetCollectActivityData(CNS2Threshold.CollectDataInd collectData, bool collectAllPartitions)
        {
            string partitions = collectAllPartitions ? ("ON ALL DATABASE PARTITIONS" + Environment.NewLine) : ("ON COORDINATOR DATABASE PARTITION" + Environment.NewLine);
            switch (collectData)
            {
                case CNS2Threshold.CollectDataInd.A:
                    return partitions + "  WITHOUT DETAILS";
                case CNS2Threshold.CollectDataInd.D:
                    return partitions + "  WITH DETAILS";
                case CNS2Threshold.CollectDataInd.N:
                    return "  NONE";
                case CNS2Threshold.CollectDataInd.V:
                    return partitions + "  WITH DETAILS AND VALUES";
                case CNS2Threshold.CollectDataInd.S:
                    return partitions + "  WITH DETAILS, SECTION";
                case CNS2Threshold.CollectDataInd.X:
                    return partitions + "  WITH DETAILS, SECTION AND VALUES";
                default:
                    return string.Empty;
            }
        }



        /// <summary>
        /// Formats MaxValue with the unit its predicate needs. Time predicates go through
        /// CNSTextHelper.IntToTime and temp-space predicates through IntToKbMb. Every other
        /// predicate prints the raw number, and a null predicate gives an empty string.
        /// </summary>
        private static string GetMaxValue(CNS2Threshold.PredicateInd? predicate, long value)
        {
            if (predicate == null)
            {
                return string.Empty;
            }
            if (predicate != null)
            {
                string result;
                switch (predicate.Value)
                {
                    case CNS2Threshold.PredicateInd.CONNIDLETIME:
                    case CNS2Threshold.PredicateInd.UOWTOTALTIME:
                    case CNS2Threshold.PredicateInd.TOTALTIME:
                        // If IntToTime already ended the text with a day, hour or minute unit, the
                        // text is kept as is; otherwise " MINUTES" is appended for idle,
                        // unit-of-work and activity total time.
                        result = CNSTextHelper.IntToTime(value);
                        if (result.EndsWith("DAYS") || result.EndsWith("HOURS") || result.EndsWith("MINUTES") || result.EndsWith("DAY") || result.EndsWith("HOUR") || result.EndsWith("MINUTE"))
                        {
                            return result;
                        }
                        return result + " MINUTES";
                    case CNS2Threshold.PredicateInd.CPUTIME:
                    case CNS2Threshold.PredicateInd.CPUTIMEINSC:
                        // CPU-time predicates use the same check but append " SECONDS" when no
                        // day, hour or minute unit was produced.
                        result = CNSTextHelper.IntToTime(value);
                        if (result.EndsWith("DAYS") || result.EndsWith("HOURS") || result.EndsWith("MINUTES") || result.EndsWith("DAY") || result.EndsWith("HOUR") || result.EndsWith("MINUTE"))
                        {
                            return result;
                        }
                        return result + " SECONDS";
                    case CNS2Threshold.PredicateInd.AGGTEMPSPACE:
                    case CNS2Threshold.PredicateInd.TEMPSPACE:
                        // A trailing M, K or G is split off by a space, e.g. "10M" (length 3) gets
                        // a space inserted at index 2 and becomes "10 M". A result with no such
                        // letter gets " K" appended.
                        result = CNSTextHelper.IntToKbMb(value, true);
                        if (result.EndsWith("M") || result.EndsWith("K") || result.EndsWith("G"))
                        {
                            return result.Insert(result.Length - 1, " ");
                        }
                        return result + " K";
                }
            }
            return value.ToString();
        }

        /// <summary>
        /// Builds the full clause as "WHEN &lt;predicate&gt; &gt; &lt;value&gt;" plus an optional
        /// suffix. Queueing thresholds add a queue-size condition. Non-queueing CPU-time and
        /// rows-read predicates add a CHECKING EVERY n SECONDS interval instead. Example: CONCDBC
        /// with MaxValue 5, queueing, Queuesize -1 gives "WHEN CONCURRENTDBCOORDACTIVITIES &gt; 5
        /// AND QUEUEDACTIVITIES UNBOUNDED".
        /// </summary>
        private static string FullPredicateClause(CNS2Threshold target)
        {
            string predicate = GetPredicate(target.Predicate);
            string value = GetMaxValue(target.Predicate, target.MaxValue);
            string checkingOrQueueing = string.Empty;
            if (target.IsQueueing)
            {
                // A queue size of -1 is written as UNBOUNDED; any other value is written as "> n".
                string queuesize = target.Queuesize == -1 ? "UNBOUNDED" : "> " + target.Queuesize;
                // Only SCCONN queues connections. Every other predicate, including a null one
                // through the default branch, queues activities.
                switch (target.Predicate)
                {
                    case CNS2Threshold.PredicateInd.CONCDBC:
                        checkingOrQueueing = string.Format(" AND QUEUEDACTIVITIES {0}", queuesize);
                        break;
                    case CNS2Threshold.PredicateInd.SCCONN:
                        checkingOrQueueing = string.Format(" AND QUEUEDCONNECTIONS {0}", queuesize);
                        break;
                    default:
                        checkingOrQueueing = string.Format(" AND QUEUEDACTIVITIES {0}", queuesize);
                        break;
                }
            }
            else if (target.Predicate != null)
            {
                switch (target.Predicate.Value)
                {
                    case CNS2Threshold.PredicateInd.CPUTIME:
                    case CNS2Threshold.PredicateInd.CPUTIMEINSC:
                    case CNS2Threshold.PredicateInd.SQLROWSREAD:
                    case CNS2Threshold.PredicateInd.ROWSREADINSC:
                        checkingOrQueueing = string.Format(" CHECKING EVERY {0} SECONDS", target.Interval);
                        break;
                }
            }
            return string.Format("WHEN {0} > {1}{2}", predicate, value, checkingOrQueueing);
        }

        /// <summary>
        /// Emits the CREATE THRESHOLD statement for the target side and returns an empty string
        /// when there is no target. Each clause is appended under a block name (Header,
        /// ENFORCEMENT, ENABLE, PREDICATE, ACTIONS).
        /// </summary>
        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            var target = GetTarget(iSB.Direction);
            if (target == null)
            {
                return string.Empty;
            }

            iSB.AppendFormat("Header", "CREATE THRESHOLD {0}\r\n", target.NameQuoted);

            //domain belong
            var domain = string.Empty;
            // Turns the domain indicator into the subject of FOR ... ACTIVITIES. SB names a
            // service class under its parent, so it needs both DomainName and ParentName. An
            // unlisted domain leaves the subject empty.
            switch (target.Domain)
            {
                case CNS2Threshold.DomainInd.DB:
                    domain = "DATABASE";
                    break;
                case CNS2Threshold.DomainInd.SB:
                    domain = string.Format("SERVICE CLASS {0} UNDER {1}", Quote(target.DomainName), Quote(target.ParentName));
                    break;
                case CNS2Threshold.DomainInd.SP:
                    domain = string.Format("SERVICE CLASS {0}", Quote(target.DomainName));
                    break;
                case CNS2Threshold.DomainInd.WA:
                    domain = string.Format("WORK ACTION SET {0}", Quote(target.DomainName));
                    break;
                case CNS2Threshold.DomainInd.WD:
                    domain = string.Format("WORKLOAD {0}", Quote(target.DomainName));
                    break;
                case CNS2Threshold.DomainInd.SQ:
                    // Statement text is written as a string literal, so single quotes inside it
                    // are doubled; a null text becomes ''.
                    domain = string.Format("STATEMENT TEXT '{0}'", (target.StatementText ?? string.Empty).Replace("'", "''"));
                    break;
            }

            iSB.AppendFormat("ENFORCEMENT", "  FOR {0} ACTIVITIES\r\n", domain);

            var enforcement_object = string.Empty;

            // An enforcement indicator not listed here leaves the ENFORCEMENT clause empty.
            switch (target.Enforcement)
            {
                case CNS2Threshold.EnforcementInd.D:
                    enforcement_object = "DATABASE";
                    break;
                case CNS2Threshold.EnforcementInd.P:
                    enforcement_object = "DATABASE PARTITION";
                    break;
                case CNS2Threshold.EnforcementInd.W:
                    enforcement_object = "WORKLOAD OCCURRENCE";
                    break;
            }

            iSB.AppendFormat("ENFORCEMENT", "  ENFORCEMENT {0}\r\n", enforcement_object);
            iSB.AppendFormat("ENABLE", "  {0}\r\n", target.Enabled ? "ENABLE" : "DISABLE");
            //predicate
            iSB.AppendFormat("PREDICATE", "    {0}\r\n", FullPredicateClause(target));
            // The execution action and the statement delimiter are appended directly after this
            // clause, completing the statement.
            iSB.AppendFormat("ACTIONS", "  COLLECT ACTIVITY DATA {0} " + Environment.NewLine, GetCollectActivityData(target.CollectData, target.CollectAllPartitions));
            iSB.Append(string.Format("{0}{1}", GetExecution(target), StatementDelimiter));

            // When comments exist, a COMMIT statement is placed between the CREATE and the comment
            // script from PrintComment.
            if (!string.IsNullOrEmpty(target.Comments))
            {
                iSB.Append("\r\n \r\nCOMMIT" + StatementDelimiter);
                iSB.Append(PrintComment(iSB));
            }
            return iSB.BuiltScript;
        }
        /// <summary>
        /// Only DB2UDB databases get an alter script; DB2i and any other type return an empty
        /// string. For DB2UDB, RecreateNeedToAlter chooses between drop-and-create and an in-place
        /// ALTER.
        /// </summary>
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            var target = GetTarget(iSB.Direction);
            if (target == null)
            {
                return string.Empty;
            }

            switch (RootManager.DBType)
            {
                case DBInd.DB2UDB:
                    if (RecreateNeedToAlter(iSB.Direction))
                    {
                        return ScriptAlterThroughRecreation(iSB);
                    }
                    return ScriptAlter_UDB(iSB);
                case DBInd.DB2i:
                    return string.Empty;
                default:
                    return string.Empty;
            }

        }

        /// <summary>
        /// Recreates the threshold only when the pair compares NonEqual, and returns an empty
        /// string otherwise. The builder is switched to Separate build mode with the
        /// AlterThroughRecreation modifier. The finally block restores both even if ScriptDrop or
        /// ScriptCreate throws, so later scripts built on the same builder keep the previous mode.
        /// </summary>
        protected override string ScriptAlterThroughRecreation(IScriptBuilder iSB)
        {
            string result;
            if (GetCompareStatus() == CompareStatus.NonEqual)
            {
                iSB.InitBuilder();
                iSB.SetModifier(ScriptModifier.AlterThroughRecreation);
                iSB.SetNewBuildMode(ScriptBuildMode.Separate);
                try
                {
                    // The DROP is written only in Incremental manage mode; in other modes the
                    // script contains only the CREATE.
                    if (RootManager.ManageMode == ManageModeInd.Incremental)
                    {
                        ScriptDrop(iSB);
                    }
                    // The checkpoint marks the boundary between the drop part and the create part.
                    iSB.Checkpoint();
                    ScriptCreate(iSB);
                    result = iSB.BuiltScript;
                }
                finally
                {
                    iSB.RestoreOldBuildMode();
                    iSB.ClearModifier(ScriptModifier.AlterThroughRecreation);
                }
            }
            else
            {
                return string.Empty;
            }
            return result;
        }


        /// <summary>
        /// Maps the execution indicator to the action clause. R also names the remap service class
        /// and adds a second line choosing whether an event monitor record is logged. Unlisted
        /// values give an empty string.
        /// </summary>
        private static string GetExecution(CNS2Threshold oThresholdTarget)
        {
            string execution = string.Empty;

            switch (oThresholdTarget.Execution)
            {
                case CNS2Threshold.ExecutionInd.C:
                    execution = "  CONTINUE";
                    break;
                case CNS2Threshold.ExecutionInd.S:
                    execution = "  STOP EXECUTION";
                    break;
                case CNS2Threshold.ExecutionInd.F:
                    execution = "  FORCE APPLICATION";
                    break;
                case CNS2Threshold.ExecutionInd.R:
                    execution = String.Format("  REMAP ACTIVITY TO {0}{1}{2}", oThresholdTarget.RemapSCName, Environment.NewLine, oThresholdTarget.ViolationRecordLogged ? "  LOG EVENT MONITOR RECORD" : "  NO EVENT MONITOR RECORD");
                    break;
                default:
                    break;
            }
            return execution;
        }

        /// <summary>
        /// Builds an in-place ALTER THRESHOLD that lists only the changed clauses, and only when
        /// the source server version is 9.5 or later. Below 9.5 nothing is appended after
        /// InitBuilder.
        /// </summary>
        private string ScriptAlter_UDB(IScriptBuilder iSB)
        {
            // When recreation is needed, the base ScriptAlter handles the pair instead.
            if (RecreateNeedToAlter(iSB.Direction))
            {
                return base.ScriptAlter(iSB);
            }
            iSB.InitBuilder();
            // With neither side present there is nothing to alter.
            if (NodeFirst == null && NodeSecond == null)
            {
                return string.Empty;
            }
            var sourceTh = GetSource(iSB.Direction);
            var targetTh = GetTarget(iSB.Direction);
            var alterSupportedVersion = new CNSVersion(9, 5);

            if ((CNSVersion)GetSourceServerVersion(iSB.SchemaDirection) >= alterSupportedVersion)
            {
                // The checkpoint, together with the list count taken right after the header, shows
                // whether any clause followed. If the count is unchanged, the bare ALTER header is
                // rolled back instead of being emitted on its own.
                int ckpntAlterBegin = iSB.Checkpoint();
                iSB.Append(string.Format("ALTER THRESHOLD {0}", sourceTh.ScriptFullName()));
                int lenNoUpdate = iSB.BuiltScriptList.Count;

                // A change in predicate, limit, queue size, execution, interval, remap class or
                // logging makes the method write both the WHEN clause and the execution action
                // from the target values.
                if (targetTh.Predicate != sourceTh.Predicate || targetTh.MaxValue != sourceTh.MaxValue || targetTh.Queuesize != sourceTh.Queuesize || sourceTh.Execution != targetTh.Execution || sourceTh.Interval != targetTh.Interval
                    || sourceTh.RemapSCName != targetTh.RemapSCName || sourceTh.ViolationRecordLogged != targetTh.ViolationRecordLogged)
                {
                    iSB.AppendFormat("PREDICATE", string.Format("\r\n  {0}", FullPredicateClause(targetTh)));
                    iSB.Append(string.Format("\r\n{0}", GetExecution(targetTh)));
                }

                if (targetTh.CollectData != sourceTh.CollectData || targetTh.CollectAllPartitions != sourceTh.CollectAllPartitions)
                {
                    iSB.Append(string.Format("\r\n  COLLECT ACTIVITY DATA {0}", GetCollectActivityData(targetTh.CollectData, targetTh.CollectAllPartitions)));
                }

                if (targetTh.Enabled != sourceTh.Enabled)
                {
                    iSB.Append("ENABLED", string.Format("\r\n  {0}", targetTh.Enabled ? "ENABLE" : "DISABLE"));
                }

                if (iSB.BuiltScriptList.Count == lenNoUpdate)
                {
                    iSB.Rollback(ckpntAlterBegin);
                }
                else
                {
                    // The delimiter is added only when the statement gained at least one clause.
                    iSB.Append(StatementDelimiter);
                }

                // Remark changes are scripted even when no clause changed. The COMMIT separator is
                // added only if an ALTER statement was kept, which the count shows after the
                // rollback or the delimiter.
                if (NonEqualRemarks())
                {
                    if (iSB.BuiltScriptList.Count > lenNoUpdate)
                    {
                        iSB.Append("\r\n \r\nCOMMIT" + StatementDelimiter);
                    }
                    iSB.Append(PrintComment(iSB));
                }
            }
            return iSB.BuiltScript;
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.Threshold_UDB; }
        }
        /// <summary>
        /// Decides whether the differences require drop and recreate. An in-place alter is possible
        /// only when both servers are UDB. Equal needs nothing. NonEqual avoids recreation only if
        /// partition collection, creator, domain, enforcement, domain name, parent name and
        /// predicate all match. Any other status or server combination returns true.
        /// </summary>
        public override bool RecreateNeedToAlter(bool bDirection)
        {
            var pairServer = PairServType;
            if (pairServer == PairServerTypeInd.BothUDB)
            {
                var curStatus = GetCompareStatusCurrentOnly();
                switch (curStatus)
                {
                    case CompareStatus.Equal:
                        return false;
                    case CompareStatus.NonEqual:
                        var source = GetSource(bDirection);
                        var target = GetTarget(bDirection);

                        if ((source.CollectAllPartitions == target.CollectAllPartitions) &&
                           (source.CreatedByUser == target.CreatedByUser) &&
                           (source.Domain == target.Domain) && (source.Enforcement == target.Enforcement) &&
                           (source.DomainName == target.DomainName) && (source.ParentName == target.ParentName) && (source.Predicate == target.Predicate))
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                }
                return true;
            }
            return true;
        }
    }
}
