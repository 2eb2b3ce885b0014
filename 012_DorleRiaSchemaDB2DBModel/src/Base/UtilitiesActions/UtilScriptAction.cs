/*
 * Builds the text of a DB2 utility script (export, import or load, runstats, rebuild) for a list
 * of paired schema objects. The constructor stores the pairs and the action. RootManager is read
 * from the first pair, so the database type decides whether GetScript calls the z/OS or the LUW
 * generator. Each generator switches on ActionType and hands the pairs to a utility class that
 * produces the final text. For LUW import and load-insert, UseImportOrLoad chooses between IMPORT
 * and LOAD. Errors are not rethrown: GetScript turns them into commented lines plus a message, and
 * it resets Pair after every call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using Quest.Toad.DB2Utility;

namespace DorleRia.Schema.DB2.DBModel.Base.UtilitiesActions
{
    [DebuggerDisplay("Pairs = {Pairs.Count} Utilitie = {ActionType}")]
    public class UtilScriptAction : IScriptAction
    {
        public UtilScriptAction(IList<ICNSPair> pairsList, ScriptActionType actionType)
        {
            Pairs = pairsList;
            ActionType = actionType;
            Trace.TraceInformation(string.Format("Utilitie '{0}'", actionType));
            // Reading RootManager here indexes Pairs[0], so the constructor needs at least one
            // pair, and that pair must implement IHasRootManager.
            Trace.TraceInformation(string.Format("Database '{0}'", RootManager.DBType));
            Trace.TraceInformation(string.Format("Total pairs '{0}'", pairsList.Count));
        }

        protected internal IList<ICNSPair> Pairs { get; private set; }
        public ICNSPair Pair { get; set; }

        public ICNSRootManager RootManager
        {
            get { return ((IHasRootManager)Pairs[0]).RootManager; }
        }

        /// <summary>
        /// Returns true to use IMPORT and false to use LOAD. If any UDB table pair has key-sequence
        /// organization or partition columns, IMPORT is forced whatever the settings say.
        /// Otherwise, when the settings turn LOAD off, IMPORT is used. When LOAD is allowed
        /// (settings missing or UseLoadUtil set), LUW uses IMPORT only if some base table on the
        /// second side has a column of a listed type or a bit-data Character column. For example, a
        /// LUW base table with one VarChar column gives true. Other database types get false.
        /// </summary>
        private bool UseImportOrLoad()
        {
            var settings = (UtilTemplateSettings)RootManager.PLSettings.GetOption(PlOptionIdx.DB2_LOAD_IMPORT_OPT);
            var noLoad = settings != null && !settings.UseLoadUtil;
            List<DataTypeInd> importTypes = new List<DataTypeInd>() {
                    DataTypeInd.VarChar,
                    DataTypeInd.Graphic,
                    DataTypeInd.Varbinary,
                    DataTypeInd.LongVarChar,
                    DataTypeInd.LongVarBinary,
                    DataTypeInd.Binary
            };

            foreach (ICNSPair pair in Pairs)
            {
                if (pair is CNS2PairTable_UDB)
                {
                    CNS2PairTable_UDB pt = pair as CNS2PairTable_UDB;
                    // Prefers the table from NodeSecond and falls back to NodeFirst when it is
                    // null.
                    CNS2Table_UDB table = (pt.NodeSecond ?? pt.NodeFirst) as CNS2Table_UDB;
                    if(table.KeySequenceOrganization.IsExists)
                    {
                        return true;
                    }
                    if (table.PartitionColumns.Count > 0)
                    {
                        return true;
                    }
                }
            }

            if (!noLoad)
            {
                if (RootManager.DBType == DBInd.UDB_LUW)
                {
                    // Only NodeSecond is checked here; OfType already drops null nodes and
                    // non-table nodes.
                    return Pairs.Select(p => p.NodeSecond).OfType<CNS2Table>().Where(t=> (t != null) && t.Type == CNS2Table.TypeInd.Base).SelectMany(t => t.Columns).Cast<CNS2Column>().Any(c => importTypes.Contains(c.Datatype.TypeInd) || (c.Datatype.TypeInd == DataTypeInd.Character && c.Datatype.Subtype == CNS2Datatype.SubtypeInd.BIT));
                }
                return false;
            }

            return true;
        }

        public string GenerateFinalScriptLuw()
        {
            // LOAD_REPLACE yields null and any unlisted action yields an empty string. IMPORT and
            // LOAD_INSERT share the same choice and pass ActionType on to the chosen utility.
            switch (ActionType)
            {
                case ScriptActionType.EXPORT:
                    var export = new ExportLuwUtil(Pairs, ScriptActionType.EXPORT);
                    return export.GenerateFinalScript();
                case ScriptActionType.IMPORT:
                    if (UseImportOrLoad())
                    {
                        var import = new ImportLuwUtil(this.Pairs, this.ActionType);
                        return import.GenerateFinalScript();
                    }
                    else
                    {
                        var load = new LoadLuwUtil(this.Pairs, this.ActionType);
                        return load.GenerateFinalScript();
                    }
                case ScriptActionType.LOAD_REPLACE:
                    return null;
                case ScriptActionType.LOAD_INSERT:
                    if (UseImportOrLoad())
                    {
                        var import = new ImportLuwUtil(this.Pairs, this.ActionType);
                        return import.GenerateFinalScript();
                    }
                    else
                    {
                        var load = new LoadLuwUtil(this.Pairs, this.ActionType);
                        return load.GenerateFinalScript();
                    }
                case ScriptActionType.RUNSTATS:
                    var stats = new RunstatsLuwUtil(this.Pairs);
                    return stats.GenerateFinalScript();

                default:
                    return String.Empty;
            }
        }

        public string GenerateFinalScriptZos()
        {
            switch (ActionType)
            {
                case ScriptActionType.EXPORT:
                    ExportZosUtil export = new ExportZosUtil(this.Pairs, ScriptActionType.EXPORT);
                    return export.GenerateFinalScript();
                // On z/OS, IMPORT is always generated by LoadZosUtil, like LOAD_INSERT.
                case ScriptActionType.IMPORT:
                    try
                    {

                        LoadZosUtil load = new LoadZosUtil(this.Pairs, this.ActionType);
                        return load.GenerateFinalScript();
                    }
                    finally
                    {
                        // Empties the static LightTemplate.Templates collection after each load
                        // generation, even when generation throws, so templates do not carry over
                        // to the next script.
                        LightTemplate.Templates.Clear();
                    }

                case ScriptActionType.LOAD_REPLACE:
                    return null;
                case ScriptActionType.LOAD_INSERT:
                    try
                    {
                        LoadZosUtil load = new LoadZosUtil(this.Pairs, this.ActionType);
                        return load.GenerateFinalScript();
                    }
                    finally
                    {
                        LightTemplate.Templates.Clear();
                    }
                case ScriptActionType.RUNSTATS:
                    RunstatsZosUtil stats = new RunstatsZosUtil(this.Pairs);
                    return stats.GenerateFinalScript();
                case ScriptActionType.REBUILD:
                    RebuildZosUtil reb = new RebuildZosUtil(this.Pairs);
                    return reb.GenerateFinalScript();
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Returns the script lines; on failure the partial text is dropped and the error and each
        /// inner exception are written as comment lines, naming the object when Pair is set.
        /// </summary>
        public virtual IList<string> GetScript()
        {
            if (Pairs.Count > 0)
            {
                ScriptBuilder currentScriptBuilder = new ScriptBuilder(false);
                IScriptBuilder finalScriptBuilder = null;

                try
                {
                    if (RootManager.DBType == DBInd.DB2_zOS)
                    {
                        currentScriptBuilder.Append(this.GenerateFinalScriptZos());
                    }
                    else
                    {
                        currentScriptBuilder.Append(this.GenerateFinalScriptLuw());
                    }
                }
                catch (Exception exc)
                {
                    // Drops any partial output, so the result holds only the error text.
                    currentScriptBuilder.ClearText();

                    string msg = "Error was raised during " + this.ActionType;
                    if (Pair != null)
                    {
                        // Names the object from NodeFirst, or from NodeSecond when NodeFirst is
                        // null.
                        NodeId nid = (Pair.NodeFirst ?? Pair.NodeSecond).FullID;
                        msg += " of " + nid.Type + " " + nid;
                    }
                    {
                        // The pattern ".+" prefixes every non-empty line with "--". Because '.'
                        // does not match '\n', each line is commented on its own. For example,
                        // "Error was raised during EXPORT\r\nIOException" becomes "--Error was
                        // raised during EXPORT\r\n--IOException".
                        currentScriptBuilder.AppendLine(System.Text.RegularExpressions.Regex.Replace(String.Join("\r\n", new string[] 
                            { 
                                msg, 
                                exc.GetType().Name, 
                                exc.Message, 
                                exc.StackTrace
                            }), ".+", "--$0"));
                        // Only the summary line goes into the message list; the details stay in
                        // the commented script text.
                        currentScriptBuilder.AddMessage(msg);
                        if (exc.InnerException != null)
                        {
                            Exception ie = exc.InnerException;
                            // Walks the whole chain of inner exceptions, and each block starts
                            // again with the same summary line.
                            do
                            {
                                currentScriptBuilder.AppendLine(System.Text.RegularExpressions.Regex.Replace(String.Join("\r\n", new string[] 
                                    { 
                                        msg, 
                                        ie.GetType().Name, 
                                        ie.Message, 
                                        ie.StackTrace
                                    }), ".+", "--$0"));
                                ie = ie.InnerException;
                            }
                            while (ie != null);
                        }
                    }
                }
                finally
                {
                    if (Pair != null)
                    {
                        // Pair names the object for one GetScript call only; it is cleared whether
                        // or not the call failed.
                        Pair = null;
                    }
                }
                // Replaces the messages from any earlier call.
                Messages = currentScriptBuilder.MessagesList;
                if (finalScriptBuilder != null)
                {
                    return finalScriptBuilder.BuiltScriptList.Concat(currentScriptBuilder.BuiltScriptList).ToList();
                }

                return currentScriptBuilder.BuiltScriptList;
            }

            // An empty pair list ends here in ArgumentNullException rather than an empty script.
            throw new ArgumentNullException();
        }

        public IEnumerable<string> Messages { get; set; }

        public ScriptActionType ActionType { get; private set; }
    }
}
