/*
 * Declares the enums the workflow interfaces share: report, module and step kinds, states,
 * notification types and severities, mail security and setup, and save options. Many members are
 * aliases set equal to an earlier member, so several names map to one value.
 */
namespace Quest.WorkflowInterface
{
    // Values as the workflow engine, its plug-in and the workbook editor name them.
    public enum ReportTypeEnum
    {
        /// <summary>
        /// Implicit values follow the last member: None = 0, Excel = 1, ExcelDim and DimExcel = 2,
        /// PivotExcel = 3, ExcelPivotTable = 4. Because aliases share a value, ToString of such a
        /// value returns only one of its names, and inserting a member shifts every later number.
        /// </summary>
        None, Excel, ExcelDim, DimExcel = ExcelDim, PivotExcel, ExcelPivot = PivotExcel, ExcelPivotTable, ExcelDimensions, ExcelChart, ExcelFormated, ExcelPage,
        Csv, CSV = Csv, Pdf, PDF = Pdf, Html, HTML = Html, Xml, Word, LocalStorage, ReportLocalStorage, PublishLSTable, Publish, ToadView, ReportToadView,
        Pivot, DimensionalView, Output, Save, MailToRecipient, ReportHtmlTable, RallerexKnowledge,
        TeamcopePipeline, TeamcopeSQLReport, TeamcopeWord, TeamcoperFileReport
    }

    public enum ProjectTypeEnum
    {
        None,
        // One module type can go by several names; the engine's StepFactory uses the first of each line.
        Query, QueryBuilder = Query, QB = Query,
        Process, SQLEditor = Process, SQL = Process, Editor = Process, SqlQuery = Process,
        PivotTable, PivotGrid = PivotTable, Pivot = PivotTable,
        DimensionViewer, Dimension = DimensionViewer, Dimensional = DimensionViewer, Dim = DimensionViewer, DimViewer = DimensionViewer,
        ETL, TransformationNCleanse = ETL, DataCleansing = ETL, DataCleanse = ETL,
        StorageQuery, InputFile, InputQuery, Source, Intergration, TSA, EST, GOF, SIM, VPC
    }

    public enum ModuleEnum
    {
        /// <summary>
        /// QueryEditor and SqlEditor are 0, QueryBuilder is 1, Pivot and VisualProfiler are 2,
        /// DataCleansing is 3 and DimensionViewer is 4. A switch over this enum therefore cannot
        /// have separate cases for two names of one value.
        /// </summary>
        QueryEditor, SqlEditor = QueryEditor, QueryBuilder, Pivot, DataCleansing, TransfomeCleanse = DataCleansing,
        // The engine asks for the pivot grid as Pivot, the plug-in's factory makes it for VisualProfiler: one module, two names.
        DimensionViewer, DimensionalBrowser = DimensionViewer, VisualProfiler = Pivot
    }

    public enum StepStateEnum
    {
        New, Initial, NotReady, Waiting, WaitingForDependency, Running, Fetching
    }

    public enum NotificationTypeEnum
    {
        Information, Notify, Notify_NotSaveDataCard, Warning, Error, Exception, ExceptionWithCancel, Success, Process,
        OK, OK_CANCEL, YesNo, Cancel, Connect, ConnectionIssue, MakeReconnect, Overwrite, AddStep, RemoveStep, DeleteNode,
        RunStep, EditTask, SaveReport, SaveToLocalStore, SendEmail, ResetSequence, RefreshStepsQuestion, WorkbookScheduler
    }

    public enum NotificationSeverityEnum
    {
        /// <summary>
        /// Info is 0 and Information is 1; Infomation is an alias of Information, not of Info.
        /// </summary>
        Info, Information, Infomation = Information, Medium, Question, Warning, Alert, Error
    }

    public enum ServerSecureEnum
    {
        None, NoSecure = None, SSL, SslTls = SSL, StartTLS
    }

    public enum EmailSetupEnum
    {
        None, Success, Error, Both, NotificationsAlways, NotificationsOnSuccess, NotificationsOnError
    }

    public enum ReportStartModeEnum
    {
        Default, New, ShowSettings, ShowOutputOptions
    }

    public enum SaveWithDataOption
    {
        Ask, AlwaysWithData, AlwaysWithoutData, AllData, AlwaysWithDataPerLimitOrAsk, YesWithDataPerLimitOrAsk
    }
}
