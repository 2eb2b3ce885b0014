// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Gui.Confirmations
{
    /// <summary>The confirmations a user may turn off ("don't show again").</summary>
    public enum Confirmations
    {
        None, Abort, ConfirmationForm, DATABASE, ExcelConnection, Information, InformationMessage, InformationOk,
        NoShowAgain, OK, OkCancel, TruncateSettings, UnCommittedChanges, Warning,
        DATABASE_NOT_TOAD_CERTIFIED, Information_Dont_Show_This_Again, Information_Excel_No_User_Tables,
        Information_Impala_String_Column_Length, Warning_Dont_Show_This_Again,
        SaveDataConfirm, Ok = OK, ConnectToServer, Help, Aborted, InstantHelpTip, IndexSuccessfullyCreated,
        GenericOracleReconnectMessage,
        Undefined, Toad,
        // Used by the dimensional viewer (004).
        Yes,
        // Oracle part (052):
        AnalyzeOperation, CompileOk, Confirm, DataUpdated, DebuggerPrivilegeWarning, DoYouWantToCompleteTheQuoting, IndexSucceeded, MessageBox, Messages, Msg_64bitIssues, ObjectFlashback, ObjectStatusUpdatesCompleted, OkOnly, OraclePackagedProcedureCompiled, Oracle_Direct_Connect, Password_Expired_Direct_Connect_Change, PlsqlObjectCompiled, Revoke, RowCount, ShowConfirmation, Wrong_Oracle_Version,
        // SQL Server part (022):
        Clipboard,
        // Automation (067):
        ScriptCannotBeOpen, MessageBoxError,
        // SAP ASE/SA part (010):
        DebugConfirm, Halt, HideDialog, IndexValidated, Info, NONCONFIGURABLE_KillProcessOnSession, ReallyKillSession, Success, TRIGGER_DISABLE_ERROR, ToadSAP225,
        // hub client (019):
        AutomationScriptTestRunResult, IntervalMinutesBetweenServerChecksMax, VersionCheck,
        // DorleRia compare UI (046):
        MsgOk, Close,
        // DB2 part (055):
        cfmOk, cfmErrorDisplay, _WarnInvalid, No, ConfirmationsNoAsk, Message, ActionComplete, SQL_Rerun_Rerun, PopupMessages_FeatureDisabled, ObjectAdded, NoChanges, ModificationDecreasingLength, Message_NoRecordsSelectedFromTable, Message_ExecutionSkippedTableDoesNotExist, Error, Empty, DB2DataSharingCouldNotBeDetermined, Confirm_ToadDBErrMsg, YesNo, WarningAlterWillLoseData, Retry, RebindObject, PartitionColumnsChanged, NoZosTemplateSupport, Message_RowsAffectedIs, Message_ObjectInvalid, Message_ObjectDoesNotExist, InvalidPropertyObject, IS_NOT_EXIST, HandledConfirmation, EventMonitorFlushed, ERROR, DropTablespaceWithObjects, DontShowAgain, DocumentContentCopiedToClipboard, DoNotShow_toad_zos_ptTuningLaunch, DoNotShow_toad_luw_ptTuningLaunch, Delete, DB2SQLAnalysisLuwLaunched2, DB2ConfirmationLongUtilStatement, Confirmation, Confirm_NoZOSTemplate, CompileSuccessful, CloseCurrentEditor, ChangingPartitionColumns, BufferPoolSuccessfullyFlushed, BFQuestLaunch, AuxTableCreateSuccess, ApplicationBrowserRequiresExplorer, AddIndexAuxTables, Never, ObjectDoesNotExist
    }
}
