/*
 * Generates DB2 event monitor DDL for a compared pair of monitors. Creation writes the target
 * monitor's events, its WRITE TO destination with options that depend on the target type, the
 * start mode and, for file or pipe targets, partition and scope clauses, then the remark comment.
 * Alteration only adds logical-group tables that exist in the first node but not in the second.
 * Dropping first deactivates the source monitor if it is active. Each script method resets the
 * shared builder first and returns its accumulated text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Event monitor pair.
    /// </summary>
    public class CNS2PairEventMonitor : CNS2TopPair<CNS2EventMonitor_UDB, CNS2PairDatabase>
    {
        /// <summary>
        /// Script alter.
        /// </summary>
        /// <param name="iSB"></param>
        /// <returns></returns>
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            iSB.Append(string.Format("ALTER EVENT MONITOR {0}", NodeFirst.NameQuoted));
            // Alter can only add logical groups here. Each table of the first node whose logical
            // group finds no partner in the second node (the pair's second element is null) gets
            // an ADD LOGICAL GROUP clause, and other differences produce no clause.
            IEnumerable<CNS2EventMonitor_UDB.EventTable> colCreateTab = PairCollector.CollectPairs(NodeFirst.Tables, NodeSecond.Tables,
                t => t.LogicalGroup, (t1, t2) => new { t1, t2 })
                .Where(p => p.t2 == null).Select(p => p.t1);
            foreach(CNS2EventMonitor_UDB.EventTable t in colCreateTab)
            {
                iSB.Append("\r\n  ADD LOGICAL GROUP\r\n    ");
                t.Script(iSB);
            }
            
            iSB.Append(StatementDelimiter);

            return iSB.BuiltScript;
        }

        /// <summary>
        /// Script create.
        /// </summary>
        /// <param name="iSB"></param>
        /// <returns></returns>
        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            
            // The builder direction picks which side is the target; with no target on that side
            // there is nothing to create, so an empty string is returned.
            CNS2EventMonitor_UDB oEvtMon = GetTarget(iSB.Direction);
            if(oEvtMon == null)
                return String.Empty;

            iSB.Append("CREATE EVENT MONITOR " + oEvtMon.NameQuoted + "\r\n  FOR ");
            bool bFirstEvent = true;
            // Events are sorted by type so the clause order is stable whatever order they were
            // loaded in; every event after the first is preceded by a comma and a line break.
            foreach (CNS2EventMonitor_UDB.Event e in from t in oEvtMon.Events orderby t.Type select t)
            {
                if (bFirstEvent)
                {
                    bFirstEvent = false;
                    e.Script(iSB);
                }
                else
                {
                    iSB.Append(",\r\n  ");
                    e.Script(iSB);
                }
            }

            iSB.Append("\r\n  WRITE TO ");
            iSB.Append(oEvtMon.TargetType.Script());
            iSB.Append(" ");

            // Buffer size and blocking mode are emitted only for general, threshold violation and
            // statistics monitors. The lambda is shared by the file and table branches so both
            // apply the same rule.
            Action OutBufferSizeNonblockedInserter = () =>
            {
                if (oEvtMon.EventMonitorType.IsGeneral() ||
                    oEvtMon.EventMonitorType == CNS2EventMonitor_UDB.EventMonitorTypeInd.ThresholdViolations ||
                    oEvtMon.EventMonitorType == CNS2EventMonitor_UDB.EventMonitorTypeInd.Statistics)
                {
                    iSB.Append("\r\n    BUFFERSIZE " + oEvtMon.BufferSize);
                    iSB.Append("\r\n    " + (oEvtMon.IOMode == CNS2EventMonitor_UDB.IOModeInd.Blocked ? "BLOCKED" : "NONBLOCKED"));
                }
            };

            switch (oEvtMon.TargetType)
            {
                case CNS2EventMonitor_UDB.TargetTypeInd.Pipe:
                    iSB.Append("'" + oEvtMon.TargetName + "'");
                    break;
                case CNS2EventMonitor_UDB.TargetTypeInd.File:
                    iSB.Append("'" + oEvtMon.TargetName + "'");
                    // A non-positive limit is written as NONE, e.g. MaxFiles 0 gives MAXFILES NONE
                    // while 5 gives MAXFILES 5; MAXFILESIZE follows the same rule.
                    iSB.Append("\r\n    MAXFILES " + ((oEvtMon.MaxFiles > 0) ? oEvtMon.MaxFiles.ToString() : "NONE"));
                    iSB.Append("\r\n    MAXFILESIZE " + ((oEvtMon.MaxFileSize > 0) ? oEvtMon.MaxFileSize.ToString() : "NONE"));
                    OutBufferSizeNonblockedInserter.Invoke();
                    // Write mode is scripted only for general and activities monitors, and any
                    // value other than Append gives REPLACE.
                    if (oEvtMon.EventMonitorType.IsGeneral() || oEvtMon.EventMonitorType == CNS2EventMonitor_UDB.EventMonitorTypeInd.Activities)
                    {
                        iSB.Append("\r\n    " + ((oEvtMon.WriteMode == CNS2EventMonitor_UDB.WriteModeInd.Append) ? "APPEND" : "REPLACE"));
                    }
                    break;
                case CNS2EventMonitor_UDB.TargetTypeInd.Table:
                case CNS2EventMonitor_UDB.TargetTypeInd.UnformattedEventTable:
                    bool bFirstTable = true;
                    // Tables are listed in logical-group order and separated by commas; the buffer
                    // options after them apply to Table targets only, not to unformatted event
                    // tables.
                    foreach (CNS2EventMonitor_UDB.EventTable t in from t in oEvtMon.Tables orderby t.LogicalGroup select t)
                    {
                        if (bFirstTable)
                        {
                            bFirstTable = false;
                            iSB.Append("\r\n    ");
                            t.Script(iSB);
                        }
                        else
                        {
                            iSB.Append(",\r\n    ");
                            t.Script(iSB);
                        }
                    }
                    if (oEvtMon.TargetType == CNS2EventMonitor_UDB.TargetTypeInd.Table)
                    {
                        OutBufferSizeNonblockedInserter();
                    }
                    break;
            }

            iSB.Append("\r\n  " + (oEvtMon.Autostarted ? "AUTOSTART" : "MANUALSTART"));
            // Partition and scope clauses are added only for file and pipe targets; table targets
            // end with the start mode.
            if (oEvtMon.TargetType == CNS2EventMonitor_UDB.TargetTypeInd.File ||
                oEvtMon.TargetType == CNS2EventMonitor_UDB.TargetTypeInd.Pipe)
            {
                switch (oEvtMon.EventMonitorType)
                {
                    case CNS2EventMonitor_UDB.EventMonitorTypeInd.Locking:
                    case CNS2EventMonitor_UDB.EventMonitorTypeInd.PackageCache:
                    case CNS2EventMonitor_UDB.EventMonitorTypeInd.ChangeHistory:
                    case CNS2EventMonitor_UDB.EventMonitorTypeInd.UnitOfWork:
                        break;
                    default:
                        // General monitors, or a server whose major version is 10 or lower, use
                        // DBPARTITIONNUM; otherwise MEMBER is used, e.g. major version 11 with a
                        // non-general type gives ON MEMBER n. Locking, package cache, change
                        // history and unit of work monitors get no such clause.
                        string sDbPart = oEvtMon.EventMonitorType.IsGeneral() || RootManager.ServerForExecute.Connection.ServerVersion.Major <= 10
                            ? "DBPARTITIONNUM"
                            : "MEMBER";
                        iSB.Append("\r\n  ON " + sDbPart + " " + oEvtMon.DbPartitionNum);
                        break;
                }
                switch (oEvtMon.EventMonitorType)
                {
                    case CNS2EventMonitor_UDB.EventMonitorTypeInd.Tables:
                    case CNS2EventMonitor_UDB.EventMonitorTypeInd.TableSpaces:
                    case CNS2EventMonitor_UDB.EventMonitorTypeInd.Bufferpools:
                    case CNS2EventMonitor_UDB.EventMonitorTypeInd.Connections:
                        // Only table, table space, bufferpool and connection monitors carry a
                        // scope, and anything but Global is written as LOCAL.
                        iSB.Append("\r\n  " + (oEvtMon.MonScope == CNS2EventMonitor_UDB.MonScopeInd.Global ? "GLOBAL" : "LOCAL"));
                        break;
                }
            }

            iSB.Append(StatementDelimiter);

            iSB.Append(PrintComment(iSB));

            return iSB.BuiltScript;
        }

        /// <summary>
        /// Script drop.
        /// </summary>
        /// <param name="iSB"></param>
        /// <returns></returns>
        public override string ScriptDrop(IScriptBuilder iSB)
        {
            iSB.InitBuilder();
            
            // Drop works on the source side of the direction, the mirror of create, and yields an
            // empty string when that side has no monitor.
            CNS2EventMonitor_UDB oEvtMon = GetSource(iSB.Direction);
            if(oEvtMon == null)
                return String.Empty;
            
            // An active monitor is switched off first so the DROP statement that follows acts on a
            // stopped monitor.
            if (oEvtMon.IsActive)
                iSB.Append(string.Format("SET EVENT MONITOR {0} STATE 0{1}",
                    oEvtMon.NameQuoted, StatementDelimiter));

            iSB.Append(string.Format("DROP EVENT MONITOR {0}{1}", oEvtMon.NameQuoted, StatementDelimiter));

            return iSB.BuiltScript;
        }

        /// <summary>
        /// Pair type.
        /// </summary>
        public override SQLObject ItemType
        {
            get { return SQLObject.EventMonitor; }
        }
    }
}
