/*
 * Builds DB2 service class DDL from a pair of compared nodes. ScriptCreate writes a CREATE SERVICE
 * CLASS for the target side, ScriptAlter writes one ALTER holding only the clauses whose values
 * differ between source and target, and ScriptDrop disables and then drops the source class. Each
 * method first resets the shared script builder and picks source and target through the builder's
 * Direction. A class with a non-empty ParentServiceClassName gets UNDER, activity-collection and
 * histogram clauses. A class without a parent instead gets COLLECT REQUEST METRICS, and only on
 * target servers at V9_7 or later.
 */
using System;
using Q = DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairServiceClass : CNS2TopPair
    {
        #region Constants

        /// <summary>
        /// Sentinel for an AgentPriority that was left unset; -32768 equals short.MinValue, so it
        /// fits the short returned by DefaultInt.
        /// </summary>
        private const int INT_DEFAULT = -32768; //It's a DEFAULT value of short!
        /// <summary>
        /// Keyword written by ScriptAlter when the target's AgentPriority is the INT_DEFAULT
        /// sentinel, so that the priority is reset rather than set to -32768.
        /// </summary>
        private const string STR_DEFAULT = "DEFAULT";

        public static short DefaultInt { get { return INT_DEFAULT; } }

        #endregion

        public override string ScriptCreate(Q.IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            // A missing target node yields an empty script, which is how callers get no CREATE for
            // that side.
            CNS2ServiceClass iTarget = (CNS2ServiceClass)GetTarget(iSB.Direction);
            if (iTarget == null) { return string.Empty; }

            Q.ICNSVersion iTargetServerVersion = GetSourceServerVersion(iSB.SchemaDirection);

            iSB.AppendFormat("Header", "CREATE SERVICE CLASS {0}", Quote(iTarget.SCName));

            if (!string.IsNullOrEmpty(iTarget.ParentServiceClassName))
                iSB.AppendFormat("UNDER", "  UNDER {0}", Quote(iTarget.ParentServiceClassName));

            // An unset priority adds no AGENT PRIORITY clause at all, so the server applies its
            // own default.
            if (iTarget.AgentPriority != INT_DEFAULT)
                iSB.AppendFormat("AGENT PRIORITY", "\r\n  AGENT PRIORITY {0}", iTarget.AgentPriority.ToString());

            // The bufferpool clause needs a target server at V9_7 or later, and the
            // RelativePriorityRestricted value always suppresses it.
            if ((DorleRia.Schema.Common.Pl.CNSVersion)GetTargetServerVersion(iSB.Direction) >= DorleRia.Schema.Common.Pl.CNSVersion.V9_7 && iTarget.BufferpoolPriority != CNS2ServiceClass.RelativePriorityRestricted)
                iSB.AppendFormat("BUFFERPOOL", "\r\n  BUFFERPOOL PRIORITY {0}", iTarget.BufferpoolPriority.ToString().ToUpper());

            if (iTarget.PrefetchPriority != CNS2ServiceClass.RelativePriorityRestricted)
                iSB.AppendFormat("PREFETCH", "\r\n  PREFETCH PRIORITY {0}", iTarget.PrefetchPriority.ToString().ToUpper());

            // OUTBOUND CORRELATOR is always written: a null or empty correlator becomes NONE, and
            // any other value is wrapped in single quotes.
            iSB.AppendFormat("OUTBOUND", "\r\n  OUTBOUND CORRELATOR {0}", string.IsNullOrEmpty(iTarget.OutboundCorrelator) ? "NONE" : "'" + iTarget.OutboundCorrelator + "'");

            // Activity collection and aggregate clauses apply only to subclasses; for example,
            // WithDetails on all partitions gives "COLLECT ACTIVITY DATA ON ALL DATABASE
            // PARTITIONS WITH DETAILS".
            if (!string.IsNullOrEmpty(iTarget.ParentServiceClassName))
            {
                iSB.AppendFormat("ACTDATA", "\r\n  COLLECT ACTIVITY DATA ");
                if (iTarget.CollectActData == CNS2ServiceClass.CollectActivityDataInd.None)
                {
                    iSB.Append("NONE");
                }
                else
                {
                    iSB.Append(iTarget.CollectActPartitionIsAllDataBasePartitions ? "ON ALL DATABASE PARTITIONS" : "ON COORDINATOR DATABASE PARTITION");
                    // Only the five listed values add a suffix; any other non-None value leaves
                    // just the partition phrase.
                    switch (iTarget.CollectActData)
                    {
                        case CNS2ServiceClass.CollectActivityDataInd.WithoutDetails:
                            iSB.Append(" WITHOUT DETAILS");
                            break;
                        case CNS2ServiceClass.CollectActivityDataInd.WithDetails:
                            iSB.Append(" WITH DETAILS");
                            break;
                        case CNS2ServiceClass.CollectActivityDataInd.WithDetailsAndValues:
                            iSB.Append(" WITH DETAILS AND VALUES");
                            break;
                        case CNS2ServiceClass.CollectActivityDataInd.WithDetailsAndSection:
                            iSB.Append(" WITH DETAILS, SECTION");
                            break;
                        case CNS2ServiceClass.CollectActivityDataInd.WithDetailsAndSectionAndValues:
                            iSB.Append(" WITH DETAILS, SECTION AND VALUES");
                            break;
                    }
                }

                // The enum member name, upper-cased, is used directly as the SQL keyword.
                iSB.AppendFormat("AGGREGATE", "\r\n  COLLECT AGGREGATE ACTIVITY DATA {0}", iTarget.CollectAggActData.ToString().ToUpper());
                iSB.AppendFormat("REQUEST", "\r\n  COLLECT AGGREGATE REQUEST DATA {0}", iTarget.CollectAggReqDataIsBase ? "BASE" : "NONE");
            }
            else if ((DorleRia.Schema.Common.Pl.CNSVersion)GetTargetServerVersion(iSB.Direction) >= DorleRia.Schema.Common.Pl.CNSVersion.V9_7)
            {
                iSB.AppendFormat("COLLECTREQ", "\r\n  COLLECT REQUEST METRICS {0}", iTarget.CollectRequestMetrics.ToString().ToUpper());
            }

            if (!string.IsNullOrEmpty(iTarget.ParentServiceClassName))
            {
                foreach (CNS2ServiceClass.HistTemplInd ind in iTarget.HistTemlates.Keys)
                {
                    // An empty template name falls back to SYSDEFAULTHISTOGRAM, and a set name is
                    // quoted.
                    string sValue = !String.IsNullOrEmpty(iTarget.HistTemlates[ind]) ? Quote(iTarget.HistTemlates[ind]) : "SYSDEFAULTHISTOGRAM";
                    // Underscores in the key name become spaces in the clause, so a key named A_B
                    // is written as "A B HISTOGRAM TEMPLATE".
                    iSB.AppendFormat(ind.ToString(), "\r\n  {0} HISTOGRAM TEMPLATE {1}", ind.ToString().Replace('_', ' '), sValue);
                }
            }

            // ENABLE or DISABLE is always the last clause, and it carries the statement delimiter
            // that ends the CREATE.
            iSB.AppendFormat("ENABLE", "\r\n  {0}{1}", iTarget.Enable ? "ENABLE" : "DISABLE", StatementDelimiter);

            if (!String.IsNullOrEmpty(iTarget.Comments))
            {
                // A COMMIT separates the CREATE from the comment statements produced by
                // PrintComment.
                iSB.Append("\r\n \r\nCOMMIT" + StatementDelimiter);
                iSB.Append(PrintComment(iSB));
            }

            return iSB.BuiltScript;
        }

        public override string ScriptAlter(Q.IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            // Both sides must exist for an ALTER; one-sided pairs produce nothing here.
            if (NodeFirst == null || NodeSecond == null) { return string.Empty; }

            CNS2ServiceClass iSource = (CNS2ServiceClass)GetSource(iSB.Direction);
            CNS2ServiceClass iTarget = (CNS2ServiceClass)GetTarget(iSB.Direction);
            if (iSource.Phantom || iTarget.Phantom)
                return string.Empty;

            // The checkpoint lets the ALTER header be discarded at the end if no clause follows
            // it.
            int cp = iSB.Checkpoint();
            iSB.Append("ALTER HEADER", string.Format("ALTER SERVICE CLASS {0}", Quote(iSource.SCName)));
            if (!string.IsNullOrEmpty(iTarget.ParentServiceClassName))
                iSB.AppendFormat("UNDER", " UNDER {0}", Quote(iTarget.ParentServiceClassName));

            // Snapshot of the block count after the header, compared against at the end to tell
            // whether any clause was added.
            int cnt = iSB.BuiltScriptList.Count;

            if (iSource.AgentPriority != iTarget.AgentPriority)
                iSB.AppendFormat("Agent Priority", "\r\nAGENT PRIORITY {0}", iTarget.AgentPriority == INT_DEFAULT ? STR_DEFAULT : iTarget.AgentPriority.ToString());

            if ((DorleRia.Schema.Common.Pl.CNSVersion)GetTargetServerVersion(iSB.Direction) >= DorleRia.Schema.Common.Pl.CNSVersion.V9_7 && iSource.BufferpoolPriority != iTarget.BufferpoolPriority && iTarget.BufferpoolPriority != CNS2ServiceClass.RelativePriorityRestricted)
                iSB.AppendFormat("Bufferpool Priority", "\r\nBUFFERPOOL PRIORITY {0}", iTarget.BufferpoolPriority.ToString().ToUpper());

            if (iSource.PrefetchPriority != iTarget.PrefetchPriority && iTarget.PrefetchPriority != CNS2ServiceClass.RelativePriorityRestricted)
                iSB.AppendFormat("Prefetch Priority", "\r\nPREFETCH PRIORITY {0}", iTarget.PrefetchPriority.ToString().ToUpper());

            if (iSource.OutboundCorrelator != iTarget.OutboundCorrelator)
                iSB.AppendFormat("OUTBOUND", "\r\nOUTBOUND CORRELATOR {0}", string.IsNullOrEmpty(iTarget.OutboundCorrelator) ? "NONE" : "'" + iTarget.OutboundCorrelator + "'");

            // A change in either the collection level or the partition scope rewrites the whole
            // COLLECT ACTIVITY DATA clause from the target values.
            if (iSource.CollectActData != iTarget.CollectActData || iSource.CollectActPartitionIsAllDataBasePartitions != iTarget.CollectActPartitionIsAllDataBasePartitions)
            {
                iSB.AppendFormat("ACTDATA", "\r\n  COLLECT ACTIVITY DATA ");
                if (iTarget.CollectActData == CNS2ServiceClass.CollectActivityDataInd.None)
                {
                    iSB.Append("NONE");
                }
                else
                {
                    iSB.Append(iTarget.CollectActPartitionIsAllDataBasePartitions ? "ON ALL DATABASE PARTITIONS" : "ON COORDINATOR DATABASE PARTITION");
                    switch (iTarget.CollectActData)
                    {
                        case CNS2ServiceClass.CollectActivityDataInd.WithoutDetails:
                            iSB.Append(" WITHOUT DETAILS");
                            break;
                        case CNS2ServiceClass.CollectActivityDataInd.WithDetails:
                            iSB.Append(" WITH DETAILS");
                            break;
                        case CNS2ServiceClass.CollectActivityDataInd.WithDetailsAndValues:
                            iSB.Append(" WITH DETAILS AND VALUES");
                            break;
                        case CNS2ServiceClass.CollectActivityDataInd.WithDetailsAndSection:
                            iSB.Append(" WITH DETAILS, SECTION");
                            break;
                        case CNS2ServiceClass.CollectActivityDataInd.WithDetailsAndSectionAndValues:
                            iSB.Append(" WITH DETAILS, SECTION AND VALUES");
                            break;
                    }
                }
            }

            if (iSource.CollectAggActData != iTarget.CollectAggActData)
                iSB.AppendFormat("AGGREGATE", "\r\n  COLLECT AGGREGATE ACTIVITY DATA {0}", iTarget.CollectAggActData.ToString().ToUpper());
            if (iSource.CollectAggReqDataIsBase != iTarget.CollectAggReqDataIsBase)
                iSB.AppendFormat("REQUEST", "\r\n  COLLECT AGGREGATE REQUEST DATA {0}", iTarget.CollectAggReqDataIsBase ? "BASE" : "NONE");

            if ((DorleRia.Schema.Common.Pl.CNSVersion)GetTargetServerVersion(iSB.Direction) >= DorleRia.Schema.Common.Pl.CNSVersion.V9_7 && iSource.CollectRequestMetrics != iTarget.CollectRequestMetrics)
                iSB.AppendFormat("COLLECTREQ", "\r\n  COLLECT REQUEST METRICS {0}", iTarget.CollectRequestMetrics.ToString().ToUpper());

            if (!string.IsNullOrEmpty(iTarget.ParentServiceClassName))
            {
                // Only templates found on both sides are compared, and a template whose name was
                // cleared falls back to SYSDEFAULTHISTOGRAM.
                foreach (CNS2ServiceClass.HistTemplInd ind in iSource.HistTemlates.Keys)
                    if (iTarget.HistTemlates.ContainsKey(ind) && iSource.HistTemlates[ind] != iTarget.HistTemlates[ind])
                        iSB.AppendFormat(ind.ToString(), "\r\n  {0} HISTOGRAM TEMPLATE {1}", ind.ToString().Replace('_', ' '), !String.IsNullOrEmpty(iTarget.HistTemlates[ind]) ? Quote(iTarget.HistTemlates[ind]) : "SYSDEFAULTHISTOGRAM");
            }

            if (iSource.Enable != iTarget.Enable)
                iSB.AppendFormat("ENABLE", "\r\n  {0}", iTarget.Enable ? "ENABLE" : "DISABLE");

            // If nothing was appended since the header, rolling back removes the bare "ALTER
            // SERVICE CLASS" text; otherwise the delimiter closes the statement.
            if (iSB.BuiltScriptList.Count == cnt)
            {
                iSB.Rollback(cp);
            }
            else
            {
                iSB.Append(StatementDelimiter);
            }

            if (NonEqualRemarks())
            {
                // COMMIT is written only when an ALTER statement was kept, so a remarks-only
                // change produces just the comment statements.
                if (iSB.BuiltScriptList.Count > cnt)
                {
                    iSB.Append("\r\n \r\nCOMMIT" + StatementDelimiter);
                }
                iSB.Append(PrintComment(iSB));
            }

            return iSB.BuiltScript;
        }

        public override string ScriptDrop(Q.IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            CNS2ServiceClass iSource = (CNS2ServiceClass)GetSource(iSB.Direction);
            if (iSource == null) { return string.Empty; }

            // The class is disabled and committed before it is dropped; UNDER is repeated in both
            // statements so that a subclass is addressed under its parent.
            iSB.AppendFormat("DISABLE", "ALTER SERVICE CLASS {0}", iSource.NameQuoted);
            if (!string.IsNullOrEmpty(iSource.ParentServiceClassName))
                iSB.AppendFormat("UNDER", " UNDER {0}", Quote(iSource.ParentServiceClassName));
            iSB.AppendFormat("DISABLE", " DISABLE{0}", StatementDelimiter);
            iSB.Append("\r\n \r\nCOMMIT" + StatementDelimiter);
            iSB.AppendFormat("DROP", "DROP SERVICE CLASS {0}", iSource.NameQuoted);
            if (!string.IsNullOrEmpty(iSource.ParentServiceClassName))
                iSB.AppendFormat("UNDER", " UNDER {0}", Quote(iSource.ParentServiceClassName));
            iSB.AppendFormat("DELIMETER", StatementDelimiter);

            return iSB.BuiltScript;
        }

        public override Q.SQLObject ItemType => Q.SQLObject.ServiceClass;
    }
}
