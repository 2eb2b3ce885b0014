/*
 * Runs a schema comparison through a commander control and turns the commander's command events
 * into progress rows, script text and a conflict list. DoStartCompare prepares the progress rows
 * and fills the pair tree. GetTreeSyncScript then produces the sync script and, with it, an unload
 * script, and ExecuteScript runs them. OnCmdStart, OnCmdExecuting and OnCmdStop react to each
 * command. They send progress snapshots and the final state to the UI thread through the invoke
 * control, and each finished command ends in ProcessFinished. The progress row indexes set by
 * PrepareProgress are shared with DoRefreshProgress, so ProgressCtrl must be assigned before a
 * comparison starts.
 */
namespace DorleRia.General.UI
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    using DorleRia.Schema.Common.Pl;
    using DorleRia.Schema.Common.PlInterfaces;
    using DorleRia.Schema.DB2.DBModel;
    using DorleRia.General.Sys;
    using DorleRia.General.SysInterfaces;
    using DorleRia.General.UI.Base;
    using DorleRia.General.UI.WizardPages; // ConflictedItem

    /// <summary>
    /// Signature of ProcessFinished: the finished command's type, whether its result was
    /// Successful, and whether it was canceled.
    /// </summary>
    public delegate void SCPFinishedEventHandler(Type typeCmd, bool bSuccess, bool bCanceled);

    public partial class SchemaCompareProcess : UCBaseDC, ICNSInstantiated
    {
        #region ProcessFinished Event
        public event SCPFinishedEventHandler ProcessFinished;
        /// <summary>
        /// Called only from the finish step in OnCmdStop, which runs on the invoke control's thread
        /// whenever that control reports InvokeRequired.
        /// </summary>
        private void RaiseProcessFinished(Type typeCmd, bool bSuccess, bool bCanceled)
        {
            if (this.ProcessFinished != null) this.ProcessFinished(typeCmd, bSuccess, bCanceled);
        }
        #endregion

        #region ProgressChanged Event
        public event ProgressChangedEventHandler ProgressChanged;
        /// <summary>
        /// Receives the overall interval of the multi-progress control, read just after one of its
        /// sub-progress rows has been refreshed.
        /// </summary>
        private void RaizeProgressChanged(Interval inInterval)
        {
            if (this.ProgressChanged != null) this.ProgressChanged(inInterval);
        }
        #endregion

        #region Fields
        private bool m_ExecuteMigrationScript = false;
        private object m_oEnvironment = null;
        private ConnectDlgEventArgs m_args = null;
        private IMultiProgress m_ProgressStatusCtrl = null;
        private CNSCommander m_Commander = null;
        private string m_Script = null;
        private string m_ScriptUnLoadMigrateData = null;
        private string m_ScriptExecutionError = null;
        /// <summary>
        /// Row indexes returned by ProgressCtrl.AddProgress in PrepareProgress; -1 means no row was
        /// added, and DoRefreshProgress skips a -1 index.
        /// </summary>
        private int m_ProgressIndexSource = -1;
        private int m_ProgressIndexTarget = -1;
        private int m_ProgressIndexScriptExec = -1;
        private int m_ProgressIndexCompare = -1;
        private int m_ProgressIndexScriptGet = -1;
        /// <summary>
        /// Number of items with MessTypeInd 2 (conflicts) found after the last successful
        /// sync-script command.
        /// </summary>
        private int m_ConflictsCount = 0;
        /// <summary>
        /// для кроссплатформенных асинхронных вызовов
        /// </summary>
        private Control m_InvokeControl = null;

        /// <summary>
        /// Both scripts are set in OnCmdStop after a successful sync-script command and read by
        /// ExecuteScript; after such a command the unload script is never null, because an empty
        /// CNSScript replaces a missing one.
        /// </summary>
        private ICNSScript m_CNSScript = null;
        private ICNSScript m_CNSUnloadScript = null;
        private TreeControl treeControl;
        /// <summary>
        /// Direction flag passed to the sync-script, execute and BindList calls; the unload script
        /// is executed with its negation.
        /// </summary>
        private bool m_Direction = true;

        #endregion

        #region Constructors

        /// <summary>
        /// A sender that is not a Control leaves this control as the invoke target. SetInstance
        /// must come before LinkParameters is assigned, because that setter writes through the
        /// stored environment. CreateHandle makes sure this control can take the BeginInvoke call
        /// in OnCmdStart. Both branches add the commander as a child control and create and start a
        /// command manager before the event handlers are attached.
        /// </summary>
        public SchemaCompareProcess(object sender, ConnectDlgEventArgs iargs)
        {
            Control oSender = sender as Control;
            m_InvokeControl = (oSender != null) ? oSender : (Control)this;

            this.SetInstance(iargs.InstanceEnvironment);
            this.LinkParameters = iargs.Parameters;
            m_args = iargs;

            this.CreateHandle();
            if (iargs.Commander != null)
            {
                m_Commander = iargs.Commander;
                this.Controls.Add(m_Commander);
                NewCmdManager(false);
            }
            else
            {
                m_Commander = new CNSCommander();
                this.Controls.Add(m_Commander);
                NewCmdManager(false);
            }            
            AttachCommanderToEvents();

        }

        /// <summary>
        /// Unhooks the commander's events before disposing its current command manager and then the
        /// commander itself, so no late command event reaches a disposed control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.Commander != null)
            {
                DeattachCommanderFromEvents();
                ICNSCommandManager cmdManager = m_Commander.GetCurrentCmdManager();
                if (cmdManager != null)
                {
                    cmdManager.Dispose();
                }
                m_Commander.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Properties and Methods

        public TreeControl TheTree
        {
            get { return this.treeControl; }
            set { this.treeControl = value; }
        }

        public bool ExecuteMigrationScript
        {
            get { return m_ExecuteMigrationScript; }
            set { m_ExecuteMigrationScript = value; }
        }

        public string ScriptExecutionError
        {
            get { return m_ScriptExecutionError; }
            set { m_ScriptExecutionError = value; }
        }

        public string Script
        {
            get { return this.m_Script; }
        }

        public string ScriptUnloadMigrateData
        {
            get { return this.m_ScriptUnLoadMigrateData; }
        }

        public int ConflictsCount
        {
            get { return this.m_ConflictsCount; }
        }

        /// <summary>
        /// The parameters live on the environment object and not in this control. A null
        /// environment gives null on get and makes set do nothing, and the direct cast expects a
        /// CNSInstance.
        /// </summary>
        public CNSParameters LinkParameters
        {
            get
            {
                CNSInstance oCNSInstance = (CNSInstance)this.GetInstance();
                if (oCNSInstance != null) return (CNSParameters)oCNSInstance.LinkParameters;
                return null;
            }
            set
            {
                CNSInstance oCNSInstance = (CNSInstance)this.GetInstance();
                if (oCNSInstance != null) oCNSInstance.LinkParameters = value;
            }
        }

        public IMultiProgress ProgressCtrl
        {
            get { return m_ProgressStatusCtrl; }
            set {
                m_ProgressStatusCtrl = value;
                if (value != null) m_ProgressStatusCtrl.FullRefresh = false; // использовать параметр для расчета прогресса
            }
        }

        public ICNSCommander Commander
        {
            get { return m_Commander; }
        }
        /// <summary>
        /// для кроссплатформенных асинхронных вызовов, default=this
        /// </summary>
        public Control InvokeControl
        {
            get { return m_InvokeControl; }
            set { if (value != null) m_InvokeControl = value; }
        }
        /// <summary>
        /// для обеспечения совместимости на более низком уровне
        /// </summary>
        public ConnectDlgEventArgs Args
        {
            get { return m_args; }
            set { m_args = value; }
        }

        public void GetDependentObjectList()
        {
        }

        /// <summary>
        /// Only issues the command; the script and its conflicts arrive later in OnCmdStop.
        /// </summary>
        public void GetTreeSyncScript()
        {
            Commander.GetTreeSyncScript(m_Direction, LogicalCommandArgs.Empty);
        }

        public void GetTreeSyncScript2()
        {
            Commander.GetTreeSyncScript2( m_Direction, LogicalCommandArgs.Empty );
        }

        /// <summary>
        /// Needs a prior successful sync-script command, because it reads the unload script's text.
        /// When that text is not empty, the unload script runs first in the opposite direction. The
        /// main script's call is packed into Tag as {direction, script, args}, and OnCmdStop
        /// unpacks that three-element array to start the main script once the unload succeeds. With
        /// an empty unload script, only the main script runs.
        /// </summary>
        public void ExecuteScript()
        {
            if (!string.IsNullOrEmpty(m_CNSUnloadScript.Text))
            {
                LogicalCommandArgs additionalArgs = new LogicalCommandArgs { Tag = new object[] { m_Direction, m_CNSScript, LogicalCommandArgs.Empty } };
                Commander.ExecuteScript(!m_Direction, m_CNSUnloadScript, additionalArgs);
            }
            else
                Commander.ExecuteScript(m_Direction, m_CNSScript, LogicalCommandArgs.Empty);
        }

        /// <summary>
        /// With progress enabled, resets the intervals of the compare and script-generation rows,
        /// refreshes both and shows the first page. Clearing the extended error page drops the
        /// conflict list from the previous tree before it is rebuilt.
        /// </summary>
        public void ReassemblePairsTree(bool bUseProgress)
        {
            if (bUseProgress)
            {
                ICommandProgress cmdProgress2 = ProgressCtrl.GetSubProgress(m_ProgressIndexCompare);
                if (cmdProgress2 != null) cmdProgress2.SetIndexInterval(new Interval(0, 20, 0));
                cmdProgress2 = ProgressCtrl.GetSubProgress(m_ProgressIndexScriptGet);
                if (cmdProgress2 != null) cmdProgress2.SetIndexInterval(new Interval(0, 100, 0));

                ProgressCtrl.RefreshSubProgress(m_ProgressIndexScriptGet);
                ProgressCtrl.RefreshSubProgress(m_ProgressIndexCompare);
                ProgressCtrl.RepaintProgress();
                ProgressCtrl.SelectedPage = 0;
            }
            ProgressCtrl.SetExtendedErrorPage(null);
            Commander.ReassemblePairsTree(LogicalCommandArgs.Empty);
        }
        /// <summary>
        /// Starts the comparison process for schemas.
        ///
        /// Prepares the progress display, stores both connections in the options
        /// and saves them, then builds the pair tree. Any exception is passed to
        /// the options' exception handler.
        /// </summary>
        public void DoStartCompare()
        {
            // Differs from the overload in how the tree is filled: every manage mode except
            // MMI_SINGLE calls FillPairTree2, and MMI_SINGLE goes through the protected overload.
            PrepareProgress();
            LinkParameters.Options.ConnectionList[0] = Args.Connect1;
            LinkParameters.Options.ConnectionList[1] = Args.Connect2;

            if (Args.Parameters.UsedBy.ApplicationType == ApplicationInd.ATI_ENTERPRISE)
            {
                LinkParameters.Options.UpdateRegisteredParameters(Args.Connect1);
                LinkParameters.Options.UpdateRegisteredParameters(Args.Connect2);
            }

            LinkParameters.Options.Save();

            try
            {
                // Set before the command is issued; OnCmdStop's finish step or DeInitialize sets
                // it back to false.
                LinkParameters.State.Processing = true;
                if (LinkParameters.UsedBy.ManageMode != ManageModeInd.MMI_SINGLE)
                {
                    // MMI_PRIMARY_SYNC passes true and every other non-single mode passes false;
                    // for example, a non-single mode other than primary sync fills the tree with
                    // false.
                    Commander.FillPairTree2(LinkParameters.UsedBy.ManageMode == ManageModeInd.MMI_PRIMARY_SYNC ? true : false);
                }
                else
                {
                    // The overload prepares the progress rows, stores and saves the connections
                    // again, then calls FillPairTree.
                    DoStartCompare(true);
                }
                LinkParameters.State.IsCheckedAll = false;
            }
            catch (Exception ex)
            {
                LinkParameters.Options.DoRaiseException(this, ex, ExceptionTypes.ET_EXCEPTION, String.Empty);
            }
        }

        /// <summary>
        /// Starts the comparison process for schemas.
        ///
        /// Prepares the progress display, stores both connections in the options
        /// and saves them, then fills the pair tree. Any exception is passed to
        /// the options' exception handler.
        /// </summary>
        protected void DoStartCompare(bool bCreateCmdManager)
        {
            PrepareProgress();
            LinkParameters.Options.ConnectionList[0] = Args.Connect1;
            LinkParameters.Options.ConnectionList[1] = Args.Connect2;

            if (Args.Parameters.UsedBy.ApplicationType == ApplicationInd.ATI_ENTERPRISE)
            {
                LinkParameters.Options.UpdateRegisteredParameters(Args.Connect1);
                LinkParameters.Options.UpdateRegisteredParameters(Args.Connect2);
            }

            LinkParameters.Options.Save();

            try
            {
                LinkParameters.State.Processing = true;
                Commander.FillPairTree(LogicalCommandArgs.Empty);
                LinkParameters.State.IsCheckedAll = false;
            }
            catch (Exception ex)
            {
                LinkParameters.Options.DoRaiseException(this, ex, ExceptionTypes.ET_EXCEPTION, String.Empty);
            }
        }

        /// <summary>
        /// Requests the servers for the source and target.
        /// </summary>
        public void GetServers()
        {
            // The first call passes true and the second false, one request per side.
            Commander.GetServer(true, LogicalCommandArgs.Empty);
            Commander.GetServer(false, LogicalCommandArgs.Empty);
        }

        /// <summary>
        /// Deinitializes the progress control, unhooks the commander and abort handlers and clears
        /// the processing flag, so no later command event updates this run's progress.
        /// </summary>
        public void DeInitialize()
        {
            if (ProgressCtrl != null) ProgressCtrl.Deinit();
            DeattachCommanderFromEvents();
            ProgressCtrl.Abort -= new EventHandlerAdv(OnCallback_Abort);
            LinkParameters.State.Processing = false;
        }

        #endregion

        #region ICNSInstantiated
        public void SetInstance(object oEnvironment)
        {
            m_oEnvironment = oEnvironment;
        }
        public object GetInstance()
        {
            return m_oEnvironment;
        }
        #endregion

        #region Private methods
        /// <summary>
        /// A command manager must exist and the commander must be started before any command method
        /// is called on it.
        /// </summary>
        void NewCmdManager(bool bFirst)
        {
            Commander.CreateCmdManager(bFirst);
            Commander.Start();
        }
        /// <summary>
        /// Rebuilds the progress rows for a new run after clearing the old rows and error text. The
        /// row captions use each connection's full definition built with "." as separator. The
        /// target, compare and comparison-script rows are added only when the target is not an
        /// Excel file and the mode is not MMI_IGNORE_MODEL. Otherwise a single "Generating
        /// Migration Script" row takes the script-generation index. An execution row is added only
        /// when ExecuteMigrationScript is set.
        /// </summary>
        private void PrepareProgress()
        {
            ConnectionOptions opt1 = Args.Connect1.ToStructure();
            ConnectionOptions opt2 = Args.Connect2.ToStructure();
            string defFirst = opt1.GetFullDef(".", false);
            string defSecond = opt2.GetFullDef(".", false);

            ProgressCtrl.ClearErrorText();
            ProgressCtrl.ClearSubProgresses();
            this.m_ProgressIndexSource = ProgressCtrl.AddProgress("Querying " + defFirst, "Waiting to be executed ...", 0, 70);
            if (Args.Connect2.ConnectionType != ConnectionTypeInd.CTI_EXCEL_FILE && Args.Parameters.UsedBy.ManageMode != ManageModeInd.MMI_IGNORE_MODEL)
            {
                this.m_ProgressIndexTarget = ProgressCtrl.AddProgress("Querying " + defSecond, "Waiting to be executed ...", 0, 70);
                this.m_ProgressIndexCompare = ProgressCtrl.AddProgress("Comparing Objects", "Waiting to be executed ...", 70, 90);
                this.m_ProgressIndexScriptGet = ProgressCtrl.AddProgress("Generating Comparison Script", "Waiting to be executed ...", 0, 100);
            }
            else
            {
                this.m_ProgressIndexScriptGet = ProgressCtrl.AddProgress("Generating Migration Script", "Waiting to be executed ...", 0, 100);
            }

            if (ExecuteMigrationScript != false)
            {
                this.m_ProgressIndexScriptExec = ProgressCtrl.AddProgress("Executing Migration Script", "Waiting to be executed ...", 0, 100);
            }
            ProgressCtrl.RepaintProgress();
        }
        /// <summary>
        /// Builds the flat list shown on the extended error page. It first adds the errors passed
        /// in SomeResolve, then, for each pair, the errors from the pair's root manager followed by
        /// each of its sync messages. MessTypeInd is 4 for errors and unknown message types, 0 for
        /// object and property messages, 1 for actions and 2 for conflicts. OnCmdStop counts the
        /// items with value 2.
        /// </summary>
        private ArrayList BindList(IEnumerable<ICNSPair> oList, bool bDirect, ArrayList SomeResolve)
        {
            ArrayList conflictedItems = new ArrayList();
            if (SomeResolve != null && SomeResolve.Count > 0)
            {
                foreach (CNS2RootManager.ErrorMessages error in SomeResolve)
                {
                    ConflictedItem item = new ConflictedItem();
                    item.ObjectTypeInd = (int)error.ObjectType;
                    // Name choice: the quoted object name first, then the object ID; an error with
                    // neither keeps the item's default name.
                    if (error.ObjectName != null)
                    {
                        item.ObjName = error.ObjectName.NameQuoted;
                    }
                    else if (error.ObjectID != null)
                    {
                        if (error.ObjectID.Parent != null)
                        {
                            // Example: Parent S and Name T give "S"."T" with each part in double
                            // quotes; a null Parent gives the bare name.
                            item.ObjName = "\"" + error.ObjectID.Parent + "\".\"" + error.ObjectID.Name + "\"";
                        }
                        else
                        {
                            item.ObjName = error.ObjectID.Name;
                        }
                    }
                    item.ObjState = error.TextMessage;
                    item.MessTypeInd = 4;
                    conflictedItems.Add(item);
                }
            }
            foreach (ICNSPair pair in oList)
            {
                List<ICNSSyncMessage> messages = pair.GetSyncMessages(bDirect);
                // Errors are fetched with MMI_IGNORE_MODEL and true for every pair, whatever mode
                // the run uses.
                ArrayList errs = pair.RootManager.GetErrors(ManageModeInd.MMI_IGNORE_MODEL, true);
                if (errs != null)
                {
                    foreach (CNS2RootManager.ErrorMessages error in errs)
                    {
                        ConflictedItem item = new ConflictedItem();
                        item.ObjectTypeInd = (int)error.ObjectType;
                        if (error.ObjectName != null)
                        {
                            item.ObjName = error.ObjectName.NameQuoted;
                        }
                        else if (error.ObjectID != null)
                        {
                            if (error.ObjectID.Parent != null)
                            {
                                item.ObjName = "\"" + error.ObjectID.Parent + "\".\"" + error.ObjectID.Name + "\"";
                            }
                            else
                            {
                                item.ObjName = error.ObjectID.Name;
                            }
                        }
                        item.ObjState = error.TextMessage;
                        item.MessTypeInd = 4;
                        conflictedItems.Add(item);
                    }
                }
                if (messages != null && messages.Count > 0)
                {
                    for (int i = 0; i < messages.Count; i++)
                    {
                        ICNSSyncMessage msg = (ICNSSyncMessage)messages[i];
                        ConflictedItem item = new ConflictedItem();
                        item.ObjectTypeInd = (int)pair.ItemType;
                        ICNSNode nodeObj = pair.GetSource(m_Direction);
                        if (nodeObj != null && nodeObj.ParentSchema != null)
                        {
                            // The target's schema prefix replaces the source's instead of being
                            // appended. With source schema A and target schema B, the name becomes
                            // "B." plus the friendly name. With neither schema, ObjName starts
                            // null and += leaves just the friendly name.
                            item.ObjName = nodeObj.ParentSchema + ".";
                        }
                        nodeObj = pair.GetTarget(m_Direction);
                        if (nodeObj != null && nodeObj.ParentSchema != null)
                        {
                            item.ObjName = nodeObj.ParentSchema + ".";
                        }
                        item.ObjName += pair.GetFriendlyName();
                        item.ObjState = msg.Message;
                        switch (msg.Type)
                        {
                            case SyncMessageType.SMT_Object:
                            case SyncMessageType.SMT_Property:
                                item.MessTypeInd = 0;
                                break;
                            case SyncMessageType.SMT_Action:
                                item.MessTypeInd = 1;
                                break;
                            case SyncMessageType.SMT_Conflicts:
                                item.MessTypeInd = 2;
                                break;
                            default:
                                item.MessTypeInd = 4;
                                break;
                        }
                        conflictedItems.Add(item);
                    }
                }
            }
            return conflictedItems;
        }
        /// <summary>
        /// Handlers are attached once, in the constructor; the matching removal uses new delegates,
        /// which works because delegates compare equal by target and method.
        /// </summary>
        private void AttachCommanderToEvents()
        {
            this.Commander.CmdStart += new CmdStartEventHandler(this.OnCmdStart);
            this.Commander.CmdExecuting += new CmdExecutingEventHandler(this.OnCmdExecuting);
            this.Commander.CmdStop += new CmdStopEventHandler(this.OnCmdStop);

        }
        private void DeattachCommanderFromEvents()
        {
            this.Commander.CmdStart -= new CmdStartEventHandler(this.OnCmdStart);
            this.Commander.CmdExecuting -= new CmdExecutingEventHandler(this.OnCmdExecuting);
            this.Commander.CmdStop -= new CmdStopEventHandler(this.OnCmdStop);
        }

        /// <summary>
        /// For load and fill-tree commands, including subclasses of the fill command, it hooks the
        /// abort button, enables it and queues CallbackShow on this control to initialize the
        /// progress display. For script execution, it only resets the command's own progress
        /// interval. Other command types are ignored here.
        /// </summary>
        private void OnCmdStart(Type typeCmd, CommandStartEventArgs e, params object[] oParams)
        {
            if (typeCmd == typeof(CNSCmdLoadModel) ||
                typeCmd == typeof(CNSCmdFillPairTree) || typeCmd.IsSubclassOf(typeof(CNSCmdFillPairTree)) )
            {
                if (ProgressCtrl != null)
                {
                    ICommandProgress cmdProgress = e.Progress;
                    ProgressCtrl.Abort += new EventHandlerAdv(this.OnCallback_Abort);
                    ProgressCtrl.AbortEnable = true;

                    EventArgsAdv progressArgs = new EventArgsAdv(cmdProgress);
                    this.BeginInvoke(new EventHandlerAdv(CallbackShow), new object[] { this, progressArgs });
                }
            }
            else if (typeCmd == typeof(CNSCmdExecuteScript) || typeCmd.IsSubclassOf(typeof(CNSCmdExecuteScript)))
            {
                if (ProgressCtrl != null)
                {
                    ICommandProgress cmdProgress = e.Progress;
                    cmdProgress.SetIndexInterval(new Interval(0, 100, 0));
                }
            }

        }
        
        /// <summary>
        /// Runs on the invoke control's thread with a cloned progress snapshot. A snapshot whose
        /// current position still equals its begin is ignored. Otherwise the flag picks the row:
        /// both source flags share the source row. The snapshot is copied into that row, and
        /// ProgressChanged gets the control's overall interval. That interval is read by casting
        /// the multi-progress control to ICommandProgress.
        /// </summary>
        private void DoRefreshProgress(IMultiProgress progstatus, ICommandProgress icmdprogress,
            CommandExecutingEventArgs.CallbackFlagInd indFlag)
        {
            int index = -1;
            if (icmdprogress != null && progstatus != null)
            {

                Interval Int = icmdprogress.GetIndexInterval();
                if (Int.Current == Int.Begin) return;

                switch (indFlag)
                {
                    case CommandExecutingEventArgs.CallbackFlagInd.CFI_SourceLoadModel:
                    case CommandExecutingEventArgs.CallbackFlagInd.CFI_SourceIndentModel:
                        index = m_ProgressIndexSource;
                        break;
                    case CommandExecutingEventArgs.CallbackFlagInd.CFI_TargetLoadModel:
                        index = m_ProgressIndexTarget;
                        break;
                    case CommandExecutingEventArgs.CallbackFlagInd.CFI_ReassemblePairsTree:
                        index = m_ProgressIndexCompare;
                        break;
                    case CommandExecutingEventArgs.CallbackFlagInd.CFI_GetTreeSyncScript:
                     {
                         index = m_ProgressIndexScriptGet;
                         break;
                     }
                    case CommandExecutingEventArgs.CallbackFlagInd.CFI_ExecuteScript:
                        index = m_ProgressIndexScriptExec;
                        break;
                }

                // An unmapped flag or a row that PrepareProgress never added leaves the index at
                // -1, and nothing is refreshed.
                if (index != -1)
                {
                    CommandProgress.Refresh(progstatus.GetSubProgress(index), icmdprogress);
                    progstatus.RefreshSubProgress(index);                    
                    Interval interval = ((ICommandProgress)progstatus).GetIndexInterval();
                    RaizeProgressChanged(interval);
                    progstatus.RepaintProgress();
                }
            }
        }

        /// <summary>
        /// Maps the command type to a progress flag. Load and fill-tree commands pass on their own
        /// flag, because one command reports the source, target and compare phases in turn. The
        /// progress is cloned so the UI thread reads a fixed snapshot while the command keeps
        /// updating the original. Nothing is queued once the progress display is closed or the
        /// invoke control has no handle, because BeginInvoke needs a handle.
        /// </summary>
        private void OnCmdExecuting(Type typeCmd, CommandExecutingEventArgs e, params object[] oParams)
        {
            CommandExecutingEventArgs.CallbackFlagInd indFlag = CommandExecutingEventArgs.CallbackFlagInd.CFI_Unknown;
            if (typeCmd == typeof(CNSCmdGetTreeSyncScript) || typeCmd.IsSubclassOf(typeof(CNSCmdGetTreeSyncScript)))
            {
                indFlag = CommandExecutingEventArgs.CallbackFlagInd.CFI_GetTreeSyncScript;
            }
            else if (typeCmd == typeof(CNSCmdLoadModel) ||
                typeCmd == typeof(CNSCmdFillPairTree) || typeCmd.IsSubclassOf(typeof(CNSCmdFillPairTree)) )
            {
                indFlag = e.CallbackFlag;
            }
            else if (typeCmd == typeof(CNSCmdExecuteScript) || typeCmd.IsSubclassOf(typeof(CNSCmdExecuteScript)))
            {
                indFlag = CommandExecutingEventArgs.CallbackFlagInd.CFI_ExecuteScript;
            }
            else if (typeCmd == typeof(CNSCmdReassemblePairsTree) || typeCmd.IsSubclassOf(typeof(CNSCmdReassemblePairsTree)))
            {
                indFlag = CommandExecutingEventArgs.CallbackFlagInd.CFI_ReassemblePairsTree;
            }

            if ((ProgressCtrl != null && indFlag != CommandExecutingEventArgs.CallbackFlagInd.CFI_Unknown))
            {
                ICommandProgress cmdProg = (ICommandProgress)((ICloneable)e.Progress).Clone();
                if (ProgressCtrl.GetProgressState() != ProgressStateInd.PSI_CLOSE && 
                    m_InvokeControl.IsHandleCreated)
                {
                    m_InvokeControl.BeginInvoke(new RefreshMultiProgressEventHandler(DoRefreshProgress),
                        new object[] { ProgressCtrl, cmdProg, indFlag });
                }
            }
        }

        /// <summary>
        /// A command ended: keeps what it gave (the sync script and its conflicts, the script's
        /// output), runs the main script after the unload script, and reports the end on the
        /// control's thread.
        /// </summary>
        private void OnCmdStop(Type typeCmd, CommandStopEventArgs e, params object[] oParams)
        {
            bool bSuccess = e.ExecutionResult == LogicalCommandResult.Successful;
            if (typeCmd == typeof(CNSCmdGetTreeSyncScript) || typeCmd.IsSubclassOf(typeof(CNSCmdGetTreeSyncScript)))
            {
                if (bSuccess)
                {
                    // For this command, the second event parameter carries the generated script; a
                    // null script gives empty text.
                    m_CNSScript = (ICNSScript)oParams[1];
                    m_Script = m_CNSScript == null ? string.Empty : m_CNSScript.Text;
                    ICNSRootManager rootManager = m_Commander == null ? null : m_Commander.RootManager;
                    m_CNSUnloadScript = rootManager == null ? null : rootManager.UnloadMigrateData(m_Direction, true);
                    if (m_CNSUnloadScript == null)
                        m_CNSUnloadScript = new CNSScript();
                    m_ScriptUnLoadMigrateData = m_CNSUnloadScript.Text;
                    // Passing null skips the extra error list, so only the pairs' own errors and
                    // messages are counted. The conflict page is filled on the UI thread.
                    ArrayList conflicts = rootManager == null ? new ArrayList() : BindList(rootManager.GetFullPairList(), m_Direction, null);
                    m_ConflictsCount = 0;
                    foreach (ConflictedItem item in conflicts)
                        if (item.MessTypeInd == 2)
                            m_ConflictsCount++;
                    if (ProgressCtrl != null)
                        m_InvokeControl.BeginInvoke(new MethodInvoker(() => ProgressCtrl.SetExtendedErrorPage(conflicts)));
                }
            }
            else if (typeCmd == typeof(CNSCmdExecuteScript) || typeCmd.IsSubclassOf(typeof(CNSCmdExecuteScript)))
            {
                // The last event parameter carries the execute call's arguments. A three-element
                // Tag array marks an unload run with the main script queued behind it.
                LogicalCommandArgs args = oParams.Length > 0 ? oParams[oParams.Length - 1] as LogicalCommandArgs : null;
                object[] next = args == null ? null : args.Tag as object[];
                if (bSuccess && next != null && next.Length == 3)
                {
                    // The unload script ran; the main script follows.
                    Commander.ExecuteScript((bool)next[0], (ICNSScript)next[1], (LogicalCommandArgs)next[2]);
                    // Returning here skips the finish step, so ProcessFinished fires once, after
                    // the main script, not after the unload. An unload that fails does not start
                    // the main script and goes on to record its error.
                    return;
                }
                // A success clears any earlier error text; a failure keeps the short text of the
                // exception.
                m_ScriptExecutionError = bSuccess ? null : ErrorSystem.GetShortExceptionText(e.ErrorException);
            }

            // Values are copied into locals so the finish delegate does not read the event
            // arguments after this handler returns.
            Type cmd = typeCmd;
            bool bCanceled = e.CmdCanceled;
            Exception error = e.ErrorException;
            // The finish step clears the processing flag, unhooks abort and sets the final state
            // text. It reports a failure that was not a cancel through the options' exception
            // handler, then raises ProcessFinished.
            MethodInvoker finish = () =>
            {
                LinkParameters.State.Processing = false;
                if (ProgressCtrl != null)
                {
                    ProgressCtrl.Abort -= new EventHandlerAdv(this.OnCallback_Abort);
                    ProgressCtrl.SetProgressState(bSuccess ? "Completed" : (bCanceled ? "Canceled" : "Error"),
                        bSuccess ? ProgressStateInd.Stop : ProgressStateInd.Error);
                }
                if (!bSuccess && !bCanceled && error != null)
                    LinkParameters.Options.DoRaiseException(this, error, ExceptionTypes.ET_EXCEPTION, String.Empty);
                // No RaiseRefreshStates here: the wizard reads a state change as new connections (it connects both
                // sides again and resets the filter's selection); the panels and the wizard refresh their own states.
                RaiseProcessFinished(cmd, bSuccess, bCanceled);
            };
            // Off the UI thread the finish step is queued; on it, it runs at once, so
            // ProcessFinished is raised before this handler returns.
            if (m_InvokeControl.InvokeRequired)
                m_InvokeControl.BeginInvoke(finish);
            else
                finish();
        }

        /// <summary>
        /// Wired to the progress control's abort button while a load or fill command runs; passes
        /// false when canceling the current command.
        /// </summary>
        private void OnCallback_Abort(object sender, EventArgsAdv e)
        {
            if (Commander != null)
                Commander.CancelCurrentCommand(false);
        }
        
        /// <summary>
        /// Queued from OnCmdStart so the progress display is initialized on this control's thread.
        /// </summary>
        private void CallbackShow(object sender, EventArgsAdv e)
        {
            if (ProgressCtrl != null) ProgressCtrl.Init();
        }
        #endregion


    }
}
