/*
 * Turns one compared object pair and an action type into script lines plus messages. GetScript
 * dispatches on ActionType to the pair's scripting calls, most of which write into a fresh
 * ScriptBuilder. The create and restore-source paths first gather register statements through
 * ScriptRegistrers, which reads and updates the static CNSScript.CurrentSchema and CurrentPath
 * that ScriptActionResetRegisters also changes. Run in sequence, actions therefore emit a register
 * only when its value changes. An exception raised during the dispatch becomes commented lines in
 * the output plus a message, and Messages is filled only once GetScript has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class ScriptAction : IScriptAction
    {
        private readonly ICNSPair _pair;
        private readonly ScriptActionType _actionType;

        /// <summary>
        /// Schema qualifier of the node, or null when the node does not implement IHasQualifier.
        /// </summary>
        public string CurrentSchema
        {
            get
            {
                var node = GetNode();
                var qualifier = node as IHasQualifier;

                return qualifier?.Qualifier;
            }
        }

        private string CurrentPath
        {
            get
            {
                ICNSNode node = GetNode();

                var hasFuncPath = node as IHasFuncPath;
                // No path register is needed when the node has no function path.
                if (hasFuncPath == null || hasFuncPath.FuncPath == null)
                {
                    return null;
                }

                var funcPath = hasFuncPath.FuncPath;
                // Restore-source keeps the stored path as written, without mapping or requoting.
                if (ActionType == ScriptActionType.RestoreSource)
                {
                    return funcPath;
                }

                // Requires the node to be a CNS2Node; without a mapper or a schema ancestor in
                // RealFullID, the stored path is returned unchanged.
                var mapper = ((CNS2Node) node).ParentDatabase.Mapper;
                var nodeIdSchema = node.RealFullID.GetParent(SQLObject.Schema);

                if (mapper == null || nodeIdSchema == null)
                {
                    return funcPath;
                }

                // Quoting follows the root manager's Quoting option, so Pair must implement
                // IHasRootManager.
                bool quote = (QuotingTypeInd) ((IHasRootManager) Pair).RootManager.PLSettings.GetOption(PlOptionIdx.Quoting) == QuotingTypeInd.Quote;
                var schemaName = nodeIdSchema.Name.Quote(quote);

                // Splits the path into SQL names and replaces the real schema with the FullID
                // schema; every other name goes through NameToModel, duplicates are removed and
                // the names are rejoined with commas. For example, with a real schema SRC and a
                // FullID schema TGT, the path SRC,SYSFUN becomes TGT followed by SYSFUN as mapped,
                // quoted according to the option.
                funcPath = Regex.Matches(funcPath, RegexPatterns.DB2SQLNamePattern)
                    .OfType<Match>().Select(m => m.Value).Select(m => m == schemaName
                        ? node.FullID.GetParent(SQLObject.Schema).Name.Quote(quote)
                        : m.NameToModel(true).Quote(quote))
                        .Distinct().ToArray()
                        .Join(",");

                return funcPath;
            }
        }

        /// <summary>
        /// Falls back to NodeSecond when NodeFirst is null.
        /// </summary>
        private ICNSNode GetNode() => Pair.NodeFirst ?? Pair.NodeSecond;

        /// <summary>
        /// Collects register statements to place before the object's script, or returns null when
        /// neither register changes. Each CNSScript value is compared with the node's value and
        /// updated in the same call that scripts it. A second action on the same schema and path
        /// therefore emits nothing.
        /// </summary>
        private IScriptBuilder ScriptRegistrers()
        {
            IScriptBuilder registrers = null;

            var script = this.CurrentSchema;
            if (!string.IsNullOrEmpty(script) && script != CNSScript.CurrentSchema)
            {
                // The assignment inside the argument records the new schema before ScriptRegisters
                // receives it.
                registrers = ((CNSPair) Pair).ScriptRegisters(registrers, CNSScript.CurrentSchema = script);
            }

            script = this.CurrentPath;
            if (!string.IsNullOrEmpty(script) && script != CNSScript.CurrentPath)
            {
                // Passes on the builder from the schema step, which may still be null, so both
                // registers end up in one builder.
                registrers = ((CNSPair) Pair).ScriptSETPATH(registrers, CNSScript.CurrentPath = script);
            }

            return registrers;
        }

        public ICNSPair Pair => _pair;
        public ScriptActionType ActionType => _actionType;

        public ScriptAction(ICNSPair pair, ScriptActionType actionType)
        {
            _pair = pair;
            _actionType = actionType;
        }

        /// <summary>
        /// Builds this action's lines; any register lines come first, followed by the builder's
        /// lines. Messages is replaced on every call.
        /// </summary>
        public IList<string> GetScript()
        {
            var scriptBuilder = new ScriptBuilder(false);
            IScriptBuilder registrers = null;

            try
            {
                switch (ActionType)
                {
                    case ScriptActionType.Alter:
                        _pair.ScriptAlter(scriptBuilder);
                        // here we check messages for alter, since during script alter we wouldn't always find
                        // a diff, e.g. defaults.
                        try
                        {
                            foreach (var m in _pair.GetSyncMessages(scriptBuilder.Direction))
                                scriptBuilder.AddMessage(m.Message);
                        }
                        catch
                        {
                            // we tried to get messages, but failed, so just ignore that
                        }
                        break;

                    case ScriptActionType.ReCreate:
                        // When the pair omits creation, nothing is scripted and no messages are
                        // gathered.
                        if (!_pair.WillOmitCreated)
                        {
                            var createScripts = ((IHasRootManager)_pair).RootManager.CreateScripts;
                            // A prebuilt create script stored under RealFullID is used verbatim;
                            // in that case no registers are emitted and CNSScript keeps its
                            // values.
                            if (createScripts != null && createScripts.ContainsKey(_pair.NodeFirst.RealFullID))
                            {
                                scriptBuilder.Append(createScripts[_pair.NodeFirst.RealFullID]);
                            }
                            else
                            {
                                registrers = this.ScriptRegistrers();
                                _pair.ScriptCreate(scriptBuilder);
                            }

                            try
                            {
                                foreach (var m in _pair.GetSyncMessages(scriptBuilder.Direction))
                                    scriptBuilder.AddMessage(m.Message);
                            }
                            catch
                            {
                                // we tried to get messages, but failed, so just ignore that
                            }
                        }
                        break;

                    case ScriptActionType.RestoreSource:
                        if (!_pair.WillOmitCreated)
                        {
                            // Registers are gathered before the source is scripted so they can be
                            // placed in front of it.
                            registrers = this.ScriptRegistrers();
                            _pair.ScriptRestoreSource(scriptBuilder);
                        }
                        break;
                    case ScriptActionType.Drop:
                        if (!_pair.WillOmitDropped)
                        {
                            _pair.ScriptDrop(scriptBuilder);
                        }

                        break;
                    case ScriptActionType.Reorg:
                        // The pair must implement IScriptReorg; otherwise the cast throws and the
                        // catch block below reports the failure.
                        scriptBuilder.Append(((IScriptReorg)_pair).ScriptReorg());
                        break;
                    case ScriptActionType.RunStats:
                        // RUNSTATS is refused here; the exception is caught below and turned into
                        // a commented error in the script.
                        throw new ApplicationException("It's wrong way to generate utilities [RUNSTATS]");
                    case ScriptActionType.Export:
                        // Export and ExportFromTarget both call ScriptExportFromTarget, so they
                        // give the same output.
                        scriptBuilder.Append(((IScriptData)_pair).ScriptExportFromTarget());
                        break;
                    case ScriptActionType.Import:
                        scriptBuilder.Append(((IScriptData)_pair).ScriptImportFromTarget());
                        break;

                    case ScriptActionType.ImportFromSource:
                        scriptBuilder.Append(((IScriptData)_pair).ScriptImportFromSource());
                        break;
                    case ScriptActionType.ExportFromTarget:
                        scriptBuilder.Append(((IScriptData)_pair).ScriptExportFromTarget());
                        break;

                    case ScriptActionType.Unload:
                        ((IHasRootManager)_pair).RootManager.UnloadMigrateData(true, true);
                        break;

                    case ScriptActionType.Rebind:
                        // Rebind is skipped for pairs that will be created.
                        if (!_pair.WillCreated)
                        {
                            _pair.ScriptRebind(scriptBuilder);
                        }
                        break;

                    case ScriptActionType.RebuildTrigger:
                        {
                            var tableScript = ((IScriptData)_pair).ScriptAfterData();
                            // A null script from the pair adds nothing.
                            if (tableScript != null)
                            {
                                scriptBuilder.Append(tableScript);
                            }

                        }
                        break;

                    case ScriptActionType.CheckData:
                        {
                            var tableScript = ((ICheckData)_pair).ScriptCheckData();
                            if (tableScript != null)
                            {
                                scriptBuilder.Append(tableScript);
                            }
                        }
                        break;
                }
            }
            catch (Exception e)
            {
                // Clears the builder's text before the error lines are written.
                scriptBuilder.ClearText();

                // Needs at least one node; the report names the action, the node's type and its
                // id.
                var pairNodeId = (Pair.NodeFirst ?? Pair.NodeSecond).FullID;

                // The header, the exception type, the message and the stack trace are joined with
                // CRLF. The regex then prefixes each non-empty line with "--", so the report stays
                // an SQL comment; for example, the message "x" becomes "--x".
                var error = "Error was raised during "
                    + this.ActionType + " of " + pairNodeId.Type + " " + pairNodeId;

                // inform about error in the script
                scriptBuilder.AppendLine(Regex.Replace(String.Join("\r\n", error, e.GetType().Name, e.Message, e.StackTrace), ".+", "--$0"));
                scriptBuilder.AddMessage(error);

                if (e.InnerException != null)
                {
                    Exception excep = e.InnerException;

                    // Each inner exception down the chain gets its own commented block, which
                    // repeats the same header.
                    do
                    {
                        scriptBuilder.AppendLine(Regex.Replace(String.Join("\r\n", error, excep.GetType().Name, excep.Message, excep.StackTrace), ".+", "--$0"));
                        excep = excep.InnerException;
                    } while (excep != null);
                }
            }

            // Messages is set only here, so it stays null until GetScript first runs.
            this.Messages = scriptBuilder.MessagesList;

            // Register lines come first so they take effect before the object's statements.
            return registrers == null
                ? scriptBuilder.BuiltScriptList
                : registrers.BuiltScriptList.Concat(scriptBuilder.BuiltScriptList).ToList();
        }

        public IEnumerable<string> Messages { get; private set; }

        public override string ToString()
        {
            return string.Format("{0} - {1}", this.Pair.GetFriendlyName(), this.ActionType);
        }
    }
}
