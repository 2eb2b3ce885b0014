/*
 * Generates DB2 LUW DDL for work action sets. ScriptAlter matches source and target actions by
 * name and builds one ALTER WORK ACTION SET statement with DROP, ADD and ALTER clauses and an
 * ENABLE/DISABLE switch. ScriptCreate builds a complete CREATE WORK ACTION SET statement. Both
 * write into the supplied IScriptBuilder, which they reset first, and return its BuiltScript.
 * CNS2PairWorkAction wraps one source/target action pair and renders its clause text, using
 * GetActionTypesClause and ActionTypeToString to turn the action type and threshold fields into
 * SQL keywords. When remarks differ, comment statements are appended after a COMMIT.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Class for calculate difference between Work Action Sets LUW
    /// </summary>
    public class CNS2PairWorkActionSet_UDB : CNS2PairWorkActionSet
    {
        /// <summary>
        /// Script difference
        /// </summary>
        /// <param name="iSB">Script Builder interface</param>
        /// <returns>Sql Script</returns>
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            // InitBuilder runs before the null check, so the builder is reset even when the method
            // returns an empty string.
            iSB.InitBuilder();
            if (NodeFirst == null || NodeSecond == null)
                return string.Empty;

            // Which node acts as source and which as target depends on iSB.Direction, so the same
            // pair can script in either direction.
            CNS2WorkActionSet_UDB oWasSource = GetSource(iSB.Direction) as CNS2WorkActionSet_UDB;
            CNS2WorkActionSet_UDB oWasTarget = GetTarget(iSB.Direction) as CNS2WorkActionSet_UDB;
            // If either set is a phantom, no ALTER script is produced.
            if (oWasSource.Phantom || oWasTarget.Phantom)
                return string.Empty;

            // This checkpoint is taken before the header is written, so the header can be rolled
            // back later if no clause follows it.
            int iChp = iSB.Checkpoint();

            iSB.AppendFormat("HEADER", "ALTER WORK ACTION SET {0}", oWasTarget.NameQuoted);

            // iNumber is the builder's list count just after the header. Comparing against it
            // later shows whether any clause was added.
            int iNumber = iSB.BuiltScriptList.Count;

            // Drop Actions
            string strWS = "";
            // Drop pass: each source action with no same-named target action adds a "DROP name"
            // line, and all such lines go out as one DROP ACTIONS fragment.
            foreach (CNS2WorkAction oA in oWasSource.WorkActions)
            {
                CNS2WorkAction oAct = oWasTarget.GetActionByName(oA.ActionName);
                if (oAct == null)
                    strWS = strWS + string.Format("\r\nDROP {0}", Quote(oA.ActionName));
            }
            if (strWS.Length > 0)
                iSB.AppendFormat("DROP ACTIONS", strWS);

            // Create Actions
            strWS = "";
            // bIsFirst becomes false after the first target action whether or not that action was
            // new. Only an added action at index 0 gets the unindented prefix; with target actions
            // A, B where only B is new, B is rendered indented.
            bool bIsFirst = true;
            foreach (CNS2WorkAction oA in oWasTarget.WorkActions)
            {
                CNS2WorkAction oAct = oWasSource.GetActionByName(oA.ActionName);
                if (oAct == null)
                {
                    // With a null source, CreateScript renders the whole action from the target.
                    // Passing bIsCreate false puts the ADD keyword in front.
                    CNS2PairWorkAction oPA = new CNS2PairWorkAction(null, oA, this);
                    strWS = strWS + string.Format("\r\n{0}", oPA.CreateScript(bIsFirst, false));
                }
                bIsFirst = false;
            }
            if (strWS.Length > 0)
                iSB.AppendFormat("ADD ACTIONS", strWS);

            // Alter Actions
            strWS = "";
            // Alter pass: actions found on both sides whose Equals returns false get an ALTER
            // clause from AlterScript.
            foreach (CNS2WorkAction oA in oWasTarget.WorkActions)
            {
                CNS2WorkAction oAct = oWasSource.GetActionByName(oA.ActionName);
                if (oAct != null)
                    if (!oAct.Equals(oA))
                    {
                        CNS2PairWorkAction oPA = new CNS2PairWorkAction(oAct, oA, this);
                        strWS = strWS + string.Format("\r\n{0}", oPA.AlterScript());
                    }
            }
            if (strWS.Length > 0)
                iSB.AppendFormat("ALTER ACTIONS", strWS);

            // The set's own enabled flag is compared separately from the per-action flags.
            if (oWasSource.Enable != oWasTarget.Enable)
                iSB.AppendFormat("ENABLED", "\r\n{0}", oWasTarget.Enable ? "ENABLE" : "DISABLE");

            // If nothing was appended since the header, rolling back to the checkpoint removes the
            // lone header. Otherwise the statement is closed with StatementDelimiter.
            if (iSB.BuiltScriptList.Count == iNumber)
                iSB.Rollback(iChp);
            else
                iSB.Append(StatementDelimiter);

            // A COMMIT is written before the remark statements only when an ALTER statement was
            // actually kept.
            if (NonEqualRemarks())
            {
                if (iSB.BuiltScriptList.Count > iNumber)
                    iSB.Append("\r\n \r\nCOMMIT" + StatementDelimiter);
                iSB.Append(PrintComment(iSB));            
            }

            return iSB.BuiltScript;
        }

        /// <summary>
        /// Script create.
        /// </summary>
        /// <param name="iSB">Script Builder interface</param>
        /// <returns>Sql Script</returns>
        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            // Only the target is needed. A null result, including a node that is not a
            // CNS2WorkActionSet_UDB, produces no script.
            CNS2WorkActionSet_UDB oWas = GetTarget(iSB.Direction) as CNS2WorkActionSet_UDB;
            if (oWas == null)
                return string.Empty;
            
            iSB.AppendFormat("Header", "CREATE WORK ACTION SET {0}", oWas.NameQuoted);

            string strObjectType;

            // The SERVICE CLASS and WORKLOAD forms contain a {0} placeholder that is filled with
            // the quoted ObjectName. DATABASE has no placeholder, so the name is dropped. Any
            // unlisted value also yields DATABASE.
            switch (oWas.ForServiceClass)
            {
                case ActionSetTargetInd.Database:
                    strObjectType = "DATABASE";
                    break;
                case ActionSetTargetInd.ServiceClass:
                    strObjectType = "SERVICE CLASS {0}";
                    break;
                case ActionSetTargetInd.Workload:
                    strObjectType = "WORKLOAD {0}";
                    break;
                default:
                    strObjectType = "DATABASE";
                    break;
            }
            iSB.AppendFormat("FOR", "\r\n  FOR {0}", string.Format(strObjectType, Quote(oWas.ObjectName)));

            iSB.AppendFormat("USING", "\r\n  USING WORK CLASS SET {0}", Quote(oWas.WorkClassSetName));

            string strWS = "";
            bool bIsFirst = true;
            // Each action is prefixed with ",\r\n" (three characters), and Substring(3) strips the
            // first prefix. For example, ",\r\nA,\r\nB" becomes "A,\r\nB" inside the parentheses.
            foreach (CNS2WorkAction oA in oWas.WorkActions)
            {
                CNS2PairWorkAction oPA = new CNS2PairWorkAction(null, oA, this);
                // bIsCreate true leaves out ADD, because in CREATE the actions are listed inside
                // the statement itself.
                strWS = strWS + string.Format(",\r\n{0}", oPA.CreateScript(bIsFirst, true));
                bIsFirst = false;
            }
            if (strWS.Length > 0)
                iSB.AppendFormat("ACTIONS", "\r\n  ({0})", strWS.Substring(3));
            // The ENABLE/DISABLE keyword is the last clause and carries the statement delimiter.
            iSB.AppendFormat("ENABLED", "\r\n  {0}{1}", (oWas.Enable ? "ENABLE" : "DISABLE"), StatementDelimiter);

            // Remarks are scripted only for a non-empty Comments value, after a COMMIT that
            // follows the CREATE.
            if (!string.IsNullOrEmpty(oWas.Comments))
            {
                iSB.Append("\r\n \r\nCOMMIT" + StatementDelimiter);
                iSB.Append(PrintComment(iSB));
            }

            return iSB.BuiltScript;
        }
    }

    /// <summary>
    /// Holds one action from each side, either of which may be null, plus the parent set pair whose
    /// Quote is used for identifiers. It renders the DROP, ADD and ALTER fragments that the
    /// action-set scripts join together.
    /// </summary>
    public class CNS2PairWorkAction
    {
        private readonly CNS2WorkAction m_source;
        private readonly CNS2WorkAction m_target;
        private readonly CNS2PairWorkActionSet m_parent;

        public CNS2PairWorkAction(CNS2WorkAction source, CNS2WorkAction target, CNS2PairWorkActionSet parent)
        {
            m_source = source;
            m_target = target;
            m_parent = parent;
        }

        public string DropScript()
        {
            // Uses the source name, so the source action must be present.
            return string.Format("DROP {0}", m_parent.Quote(m_source.ActionName));
        }

        public string AlterScript()
        {
            // Dispatches on which sides exist: target only gives an unindented ADD clause, source
            // only gives DROP, and both give an ALTER clause listing only the changed parts.
            if (m_source == null && m_target != null)
            {
                return CreateScript(true, false);
            }
            if (m_source != null && m_target == null)
            {
                return this.DropScript();
            }
            var res = string.Format("ALTER {0}", m_parent.Quote(m_target.ActionName));
            if (m_source.WorkClassName != m_target.WorkClassName)
                res += string.Format("\r\n  SET WORK CLASS {0}", m_parent.Quote(m_target.WorkClassName));

            // A change in the action type, the referenced object or any threshold field re-emits
            // the complete action-type clause built from the target, not just the field that
            // changed.
            if (m_source.ActionType != m_target.ActionType ||
                m_source.CollectAllPartitions != m_target.CollectAllPartitions ||
                m_source.RefObject != m_target.RefObject ||
                m_source.ThresholdFields.ThresholdPredicate != m_target.ThresholdFields.ThresholdPredicate ||
                m_source.ThresholdFields.MaxValue != m_target.ThresholdFields.MaxValue ||
                m_source.ThresholdFields.QueueSize != m_target.ThresholdFields.QueueSize ||
                m_source.ThresholdFields.CheckInterval != m_target.ThresholdFields.CheckInterval ||
                m_source.ThresholdFields.ThresholdActionType != m_target.ThresholdFields.ThresholdActionType ||
                m_source.ThresholdFields.CollectAllPartitions != m_target.ThresholdFields.CollectAllPartitions ||
                m_source.ThresholdFields.Execution != m_target.ThresholdFields.Execution)
                res += string.Format("\r\n{0}", GetActionTypesClause());

            // Templates are compared per key of the target dictionary. The enum key becomes clause
            // words by replacing underscores with spaces and upper-casing, so a key X_Y would give
            // "X Y HISTOGRAM TEMPLATE".
            foreach (HistTemplInd oHTInd in m_target.HistTeml.Keys)
            {
                if (m_source.HistTeml[oHTInd] != m_target.HistTeml[oHTInd])
                    res += string.Format("\r\n  {0} HISTOGRAM TEMPLATE {1}", oHTInd.ToString().Replace('_',' ').ToUpper(), m_parent.Quote(m_target.HistTeml[oHTInd]));
            }

            if (m_source.Enable != m_target.Enable)
                res += m_target.Enable ? "\r\n  ENABLE" : "\r\nDISABLE";
            return res;
        }

        public string CreateScript(bool bIsFirst, bool bIsCreate)
        {
            // The first action gets no leading indent. {2} is either ADD or empty, which leaves a
            // leading space when empty.
            string strRef = bIsFirst ? "{2} WORK ACTION {0} ON WORK CLASS {1}\r\n" : "  {2} WORK ACTION {0} ON WORK CLASS {1}\r\n"; 

            string res = string.Format(strRef, m_parent.Quote(m_target.ActionName), m_parent.Quote(m_target.WorkClassName), bIsCreate ? string.Empty : "ADD");

            res += GetActionTypesClause();
            foreach (KeyValuePair<HistTemplInd, string> oHTInd in m_target.HistTeml)
            {
                // Null template values are skipped. Template names here are wrapped in literal
                // double quotes instead of going through the parent's Quote.
                if (oHTInd.Value != null)
                    res += string.Format("\r\n  {0} HISTOGRAM TEMPLATE {1}", oHTInd.Key.ToString().Replace('_', ' ').ToUpper(), "\"" + oHTInd.Value + "\"");
            }

            res += m_target.Enable ? "\r\n  ENABLE" : "\r\n  DISABLE";

            return res;
        }

        private string GetActionTypesClause()
        {
            string strActions = "";

            // Map actions render as "<map keyword> TO <RefObject>". When actions build a threshold
            // predicate followed by the action and its execution mode. Every other type is passed
            // to ActionTypeToString.
            switch (m_target.ActionType)
            {
                case ActionTypeInd.Map_Activity_With_Nested:
                case ActionTypeInd.Map_Activity_Without_Nested:
                    strActions += string.Format("  {0} TO {1}", ActionTypeToString(m_target.ActionType, m_target.CollectAllPartitions), m_parent.Quote(m_target.RefObject));
                    break;
                case ActionTypeInd.When:
                    strActions += "  WHEN ";
                    switch (m_target.ThresholdFields.ThresholdPredicate)
                    {
                        case CNS2Threshold.PredicateInd.CONCDBC:
                            strActions += string.Format("CONCURRENTDBCOORDACTIVITIES > {0}", m_target.ThresholdFields.MaxValue);
                            // A QueueSize of 0 omits the queue condition and -1 means unbounded.
                            // For example, 10 yields " AND QUEUEDACTIVITIES  > 10", with a double
                            // space from the format.
                            if (m_target.ThresholdFields.QueueSize != 0)
                                strActions += string.Format(" AND QUEUEDACTIVITIES {0}", m_target.ThresholdFields.QueueSize == -1 ? " UNBOUNDED" : " > " + m_target.ThresholdFields.QueueSize);
                            break;
                        case CNS2Threshold.PredicateInd.TEMPSPACE:
                            // MaxValue is multiplied by 1024 as a long before the helper formats
                            // it, which avoids int overflow. A space is then inserted before the
                            // last character of the formatted text.
                            string strMemVal = DorleRia.Schema.Common.Pl.CNSTextHelper.IntToKbMbGb(m_target.ThresholdFields.MaxValue * 1024L, true);
                            strMemVal = strMemVal.Insert(strMemVal.Length - 1, " ");
                            strActions += string.Format("SQLTEMPSPACE > {0}", strMemVal);
                            break;
                        case CNS2Threshold.PredicateInd.ROWSRET:
                            strActions += string.Format("SQLROWSRETURNED > {0}", m_target.ThresholdFields.MaxValue);
                            break;
                        case CNS2Threshold.PredicateInd.ESTSQLCOST:
                            strActions += string.Format("ESTIMATEDSQLCOST > {0}", m_target.ThresholdFields.MaxValue);
                            break;
                        case CNS2Threshold.PredicateInd.TOTALTIME:
                            strActions += string.Format("ACTIVITYTOTALTIME > {0}", DorleRia.Schema.Common.Pl.CNSTextHelper.IntToTime(m_target.ThresholdFields.MaxValue));
                            break;
                        case CNS2Threshold.PredicateInd.CPUTIME:
                            strActions += string.Format("CPUTIME > {0} MINUTES CHECKING EVERY {1} SECONDS", m_target.ThresholdFields.MaxValue, m_target.ThresholdFields.CheckInterval);
                            break;
                        case CNS2Threshold.PredicateInd.SQLROWSREAD:
                            strActions += string.Format("SQLROWSREAD > {0} CHECKING EVERY {1} SECONDS", m_target.ThresholdFields.MaxValue, m_target.ThresholdFields.CheckInterval);
                            break;
                        // Any predicate not listed here stops scripting with an exception.
                        default:
                            throw new Exception("Not supported type");
                    }

                    // After the predicate come the action to take when the threshold is crossed,
                    // then CONTINUE when Execution is true or STOP EXECUTION when it is false.
                    strActions += string.Format("\r\n  {0}", ActionTypeToString(m_target.ThresholdFields.ThresholdActionType, m_target.ThresholdFields.CollectAllPartitions));
                    strActions += m_target.ThresholdFields.Execution ? "\r\n  CONTINUE" : "\r\n  STOP EXECUTION";
                    break;
                default:
                    strActions += string.Format("  {0}", ActionTypeToString(m_target.ActionType, m_target.CollectAllPartitions));
                    break;
            }
            return strActions;
        }

        /// <summary>
        /// The nullable flag chooses the partition wording: true gives ALL DATABASE PARTITIONS,
        /// false gives COORDINATOR DATABASE PARTITION, and null falls back to the enum name with
        /// underscores as spaces, upper-cased.
        /// </summary>
        private static string ActionTypeToString(ActionTypeInd type, bool? bCollectAllPartitions)
        {
            string strRes;
            switch (type)
            {
                case ActionTypeInd.None:
                    // None returns immediately and keeps two leading spaces of its own.
                    return "  COLLECT ACTIVITY DATA NONE";
                case ActionTypeInd.Collect_Activity_Data_With_Details:
                    strRes = bCollectAllPartitions.HasValue ?
                        bCollectAllPartitions.Value ?
                            "COLLECT ACTIVITY DATA ON ALL DATABASE PARTITIONS WITH DETAILS" :
                            "COLLECT ACTIVITY DATA ON COORDINATOR DATABASE PARTITION WITH DETAILS" :
                                type.ToString().ToUpper().Replace('_', ' ');
                    break;
                case ActionTypeInd.Collect_Activity_Data_With_Details_And_Values:
                    strRes = bCollectAllPartitions.HasValue ?
                        bCollectAllPartitions.Value ?
                            "COLLECT ACTIVITY DATA ON ALL DATABASE PARTITIONS WITH DETAILS AND VALUES" :
                            "COLLECT ACTIVITY DATA ON COORDINATOR DATABASE PARTITION WITH DETAILS AND VALUES" :
                                type.ToString().ToUpper().Replace('_', ' ');
                    break;
                case ActionTypeInd.Collect_Activity_Data_Without_Details:
                    strRes = bCollectAllPartitions.HasValue ?
                        bCollectAllPartitions.Value ?
                            "COLLECT ACTIVITY DATA ON ALL DATABASE PARTITIONS WITHOUT DETAILS" :
                            "COLLECT ACTIVITY DATA ON COORDINATOR DATABASE PARTITION WITHOUT DETAILS" :
                                type.ToString().ToUpper().Replace('_', ' ');
                    break;
                case ActionTypeInd.Collect_Activity_Data_With_Details_And_Section:
                    strRes = bCollectAllPartitions.HasValue ?
                        bCollectAllPartitions.Value ?
                            "COLLECT ACTIVITY DATA ON ALL DATABASE PARTITIONS WITH DETAILS, SECTION" :
                            "COLLECT ACTIVITY DATA ON COORDINATOR DATABASE PARTITION WITH DETAILS, SECTION" :
                                type.ToString().ToUpper().Replace('_', ' ');
                    break;
                // The null case uses a fixed text here. Converting the enum name would give
                // "...WITH DETAILS AND SECTION AND VALUES" without the comma.
                case ActionTypeInd.Collect_Activity_Data_With_Details_And_Section_And_Values:
                    strRes = bCollectAllPartitions.HasValue ?
                        bCollectAllPartitions.Value ?
                            "COLLECT ACTIVITY DATA ON ALL DATABASE PARTITIONS WITH DETAILS, SECTION AND VALUES" :
                            "COLLECT ACTIVITY DATA ON COORDINATOR DATABASE PARTITION WITH DETAILS, SECTION AND VALUES" :
                                "COLLECT ACTIVITY DATA WITH DETAILS, SECTION AND VALUES";
                    break;
                default:
                    // For example, Map_Activity_With_Nested becomes "MAP ACTIVITY WITH NESTED".
                    strRes = type.ToString().ToUpper().Replace('_', ' ');
                    break;
            }
            return strRes;
        }
    }
}
