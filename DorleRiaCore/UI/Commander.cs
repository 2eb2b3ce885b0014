// Own code: the engine's command interfaces: the commander the UI drives and the events it raises.
using System;
using System.Collections.Generic;
using DorleRia.General.SysInterfaces;

namespace DorleRia.General.SysInterfaces
{
    /// <summary>A control or form that carries the compare environment (a CNSInstance).</summary>
    public interface ICNSInstantiated
    {
        /// <summary>
        /// Typed as object on both sides, so a caller casts what GetInstance returns, and
        /// SetInstance accepts any value.
        /// </summary>
        object GetInstance();
        void SetInstance(object oEnvironment);
    }
}

namespace DorleRia.Schema.Common.PlInterfaces
{
    /// <summary>A block of a compare document: a named span ending at an offset, inside a parent block.</summary>
    public interface ICNSOffsetBlock
    {
        int EndOffset { get; }
        string Name { get; }
        string Label { get; }
        ICNSOffsetBlock_States States { get; }
        ICNSOffsetBlock Parent { get; }
    }

    /// <summary>Runs the engine's commands (connect, load, compare, script, execute) one after another.</summary>
    public interface ICNSCommander
    {
        /// <summary>
        /// Each event hands handlers the command's Type, so one handler can tell commands apart. It
        /// also passes event args whose Args is the LogicalCommandArgs given to the command call,
        /// plus any extra values in oParams.
        /// </summary>
        event CmdStartEventHandler CmdStart;
        event CmdExecutingEventHandler CmdExecuting;
        event CmdStopEventHandler CmdStop;

        ICNSCommandManager GetCurrentCmdManager();
        /// <summary>
        /// CreateCmdManager and SetCurrentCmdManager take the same bFirst flag that the connect,
        /// server, object list, schema list and snapshot commands below also take.
        /// </summary>
        void CreateCmdManager(bool bFirst);
        void SetCurrentCmdManager(bool bFirst);
        void Start();
        void CloseCurrentCmdManager();
        void CloseCmdManagers();
        void CancelCurrentCommand();
        void CancelCurrentCommand(bool bWait);
        void ExchangeWClear();

        /// <summary>
        /// Every command method returns void, even the Get ones, so what a command yields cannot
        /// come back as a return value. The LogicalCommandArgs passed in is what links the call to
        /// its later events.
        /// </summary>
        void SetConnectParams(ConnectionOptions connectParams, bool bFirst, LogicalCommandArgs args);
        void GetConnectParams(bool bFirst, LogicalCommandArgs args);
        void GetServer(bool bFirst, LogicalCommandArgs args);
        void SetPLSettings(ICNSPLSettings settings, LogicalCommandArgs args);
        void SetPLSettings(ICNSPLSettings settings, ManageModeInd manageMode, LogicalCommandArgs args);
        void SetFilter(IFilterComponent filter, LogicalCommandArgs args);
        void GetFilter(LogicalCommandArgs args);
        void SetMapper(ICNSMapper mapper, LogicalCommandArgs args);
        void GetMapper(LogicalCommandArgs args);
        void FillPairTree(LogicalCommandArgs args);
        void FillPairTree2(bool bPrimarySync);
        void ReassemblePairsTree(LogicalCommandArgs args);
        void GetRootPair(LogicalCommandArgs args);
        void GetTreeSyncScript(bool bDirection, LogicalCommandArgs args);
        void GetTreeSyncScript2(bool bDirection, LogicalCommandArgs args);
        void GetNodeSyncScripts(NodeId fullId, IScriptBuilder scriptBuilder, LogicalCommandArgs args);
        void GetDDLScripts(NodeId id1, NodeId id2, ICNSComparedDocs docs, LogicalCommandArgs args);
        void ExecuteScript(bool bDirection, ICNSScript script, LogicalCommandArgs args);
        void GetDependentObjectList(bool bDirection, IEnumerable<NodeId> selItems, LogicalCommandArgs args);
        void GetObjectsList(bool bFirst, SQLObject kind, LogicalCommandArgs args);
        void GetObjectsListRM(SQLObject kind, LogicalCommandArgs args);
        void GetSchemasList(bool bFirst, LogicalCommandArgs args);
        void CreateSnapshot(ConnectionOptions connectParams, LogicalCommandArgs args);
        void SaveSnapshot(bool bFirst, string file, LogicalCommandArgs args);
        void SaveProject(string file, CNSProjectOptions options, LogicalCommandArgs args);
        void LoadProject(string file, ICNSPLSettings settings, LogicalCommandArgs args);
    }

    /// <summary>The queue a commander's commands run in.</summary>
    public interface ICNSCommandManager : IDisposable
    {
    }

    /// <summary>Arguments a UI passes with a command; handed back with its events.</summary>
    public class LogicalCommandArgs
    {
        /// <summary>
        /// One shared instance whose Tag has a public setter. Setting Tag on Empty changes it for
        /// every caller that passes Empty, and the events for those calls cannot be told apart by
        /// Args.
        /// </summary>
        public static readonly LogicalCommandArgs Empty = new LogicalCommandArgs();

        public object Tag { get; set; }
    }

    /// <summary>
    /// Successful, Failed and Canceled are the outcomes a CommandStopEventArgs can carry in
    /// ExecutionResult; a fresh args object holds Successful, the value 0.
    /// </summary>
    public enum LogicalCommandResult
    {
        Successful,
        Failed,
        Canceled
    }

    public class CommandStartEventArgs : EventArgs
    {
        public ICommandProgress Progress { get; set; }
        public LogicalCommandArgs Args { get; set; }
    }

    public class CommandStopEventArgs : EventArgs
    {
        public LogicalCommandResult ExecutionResult { get; set; }
        public Exception ErrorException { get; set; }
        public bool CmdCanceled { get; set; }
        public LogicalCommandArgs Args { get; set; }
    }

    /// <summary>
    /// All three delegates share one shape: the command's Type first, its event args second, then a
    /// params array. A raiser may pass any number of extra values; passing none gives an empty
    /// oParams array, while an explicit null gives a null array.
    /// </summary>
    public delegate void CmdStartEventHandler(Type typeCmd, CommandStartEventArgs e, params object[] oParams);
    public delegate void CmdExecutingEventHandler(Type typeCmd, CommandExecutingEventArgs e, params object[] oParams);
    public delegate void CmdStopEventHandler(Type typeCmd, CommandStopEventArgs e, params object[] oParams);
}
