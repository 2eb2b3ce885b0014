/*
 * File reports exported through ExportEngine. Setting holds the export options XML; assigning it
 * parses the target path, and ReportName is derived from that path. GenerateReport checks the
 * step's output on the calling thread, fills in default options for a new report, sets IsRunning
 * and runs the export on a worker task. HandledExportToFile lets only one export run at a time
 * across all instances through a static lock and turns errors into notifications. Whatever
 * happens, it then clears IsRunning and raises ReportCompleted. Subclasses choose the outputs and
 * may replace the export step.
 */
using Quest.Toad.Exceptions;
using Quest.Toad.ImportExport;
using Quest.Toad.Processing;
using Quest.WorkflowInterface;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Quest.FastData;

namespace Quest.WorkflowEngine.Reports
{
    public abstract class ReportCommonFile : BaseReport
    {
        /// <summary>
        /// Engine of the current or last export. Cancel forwards to it, and each ExportToFile
        /// replaces it.
        /// </summary>
        private ExportEngine _engine = null;
        /// <summary>
        /// Static, so only one file export runs at a time across all reports of this kind.
        /// </summary>
        protected static object ExportReportLock = new object();
        private string setting;

        public override bool ReportExist
        {
            get { return !string.IsNullOrEmpty(ReportPath) && File.Exists(ReportPath); }
        }
        
        /// <summary>
        /// A non-empty XML string also replaces ReportPath with the path parsed from it; null or
        /// empty leaves the path unchanged.
        /// </summary>
        public override string Setting
        {
            get { return setting; }
            set
            {
                setting = value;
                if (!string.IsNullOrEmpty(setting))
                {
                    //parse algorythm widh Toad AdvancedExportDialog
                    ReportPath = ParseFileFromXmlSettings(setting); //parse
                }                
            }
        }

        /// <summary>
        /// The name is the path's file name without its extension, so it changes whenever
        /// ReportPath changes.
        /// </summary>
        public override string ReportName
        {
            get
            {
                return Path.GetFileNameWithoutExtension(ReportPath);            
            }
            // Blank names are ignored. With no path yet, a path is built in the default export
            // folder with the type's default extension; for example "sales" on a Csv report gives
            // DefaultExportFolder\sales.csv. With an existing path, the folder and extension are
            // kept and only the file name is swapped.
            set
            {
                if (!string.IsNullOrWhiteSpace(value))
                {
                    if(string.IsNullOrWhiteSpace(ReportPath))
                    {
                        ReportPath = Path.Combine(ImportExportSettings.Instance.DefaultExportFolder, value + GetDefaultFileExtension(ReportType));
                    }
                    else if (Path.GetFileName(ReportPath) != value)
                    {
                        var folder = Path.GetDirectoryName(ReportPath);
                        ReportPath = Path.Combine(folder, value + Path.GetExtension(ReportPath));
                    }
                }
            }
        }

        public virtual bool SupportsMultipleOutputs
        {
            get { return false; }
        }

        /// <summary>
        /// By default only the step's selected output is exported, as a one-element array that may
        /// hold null.
        /// </summary>
        protected virtual FastTable[] OutputsForExport
        {
            get { return new[] { StepWorkflow.SelectedOutput }; }
        }
        
        public ReportCommonFile(IBackgroundProcessFactory bgProcessFactory, IStepWorkflow step, ReportTypeEnum reportType, Guid guid)
            : base(bgProcessFactory, step, reportType, guid)
        {
        }
        /// <summary>
        /// Shows the advanced export dialog with the current settings, passing the outputs only
        /// when several are supported. A default file name is filled in only when no settings exist
        /// yet. Returns false if the dialog is not confirmed; otherwise it stores the dialog's XML
        /// and takes the path and name from it.
        /// </summary>
        public override bool ShowSettingsDialog()
        {
            using (var exportDialog = new AdvancedExportDialog(
                SupportsMultipleOutputs ? OutputsForExport.ToList() : null,
                Setting))
            {
                if (Setting == null)
                {
                    InitExportOptionsDialog(exportDialog);
                }

                // The report type limits the formats offered: the Excel kinds turn off CSV, and
                // Csv turns off Excel.
                switch (ReportType)
                {
                    case ReportTypeEnum.Excel:
                    case ReportTypeEnum.ExcelPage:
                    case ReportTypeEnum.ExcelDim:
                        exportDialog.EnableCSVExport = false;
                        break;
                    case ReportTypeEnum.Csv:
                        exportDialog.EnableCSVExport = true;
                        exportDialog.EnableExcelExport = false;                        
                        break;
                    case ReportTypeEnum.Html:
                    case ReportTypeEnum.Pdf:
                        exportDialog.EnableSimpleExport = true;
                        break;
                }
                exportDialog.EnableSimpleExport = false;
                exportDialog.DisableStartExporting = true;

                // Check to see if the save was cancelled
                if (exportDialog.ShowDialog() != DialogResult.OK)
                    return false;

                Setting = exportDialog.ExportOptionsXml;
                ReportPath = ParseFileFromXmlSettings(Setting); //parse
                ReportName = Path.GetFileName(ReportPath); //parse
            }
            return true;
        }

        private void InitExportOptionsDialog(AdvancedExportDialog exportDialog)
        {
            exportDialog.FileName = GetReportFileName();
            exportDialog.Suffix = string.Empty;
        }

        /// <summary>
        /// Appends the type's default extension when ReportName has none, so "sales" on an Excel
        /// report gives "sales.xlsx". Types with no default keep the bare name, and an empty name
        /// gives null.
        /// </summary>
        protected String GetReportFileName()
        {
            if (!string.IsNullOrEmpty(ReportName))
            {
                if (string.IsNullOrEmpty(Path.GetExtension(ReportName)))
                {
                    var defaultExtension = GetDefaultFileExtension(ReportType);
                    if (string.IsNullOrEmpty(defaultExtension))
                        return ReportName;
                    else
                        return ReportName + defaultExtension;
                }
                return ReportName;
            }
            return null;
        }

        /// <summary>
        /// The three Excel kinds map to .xlsx, and Csv, Html and Pdf map to their own extensions.
        /// Other types return null, which callers treat as no extension.
        /// </summary>
        private string GetDefaultFileExtension(ReportTypeEnum reportType)
        {
            switch (reportType)
            {
                case ReportTypeEnum.Excel:
                case ReportTypeEnum.ExcelDim:
                case ReportTypeEnum.ExcelPage:
                    return ".xlsx";
                case ReportTypeEnum.Csv:
                    return ".csv";
                case ReportTypeEnum.Html:
                    return ".html";
                case ReportTypeEnum.Pdf:
                    return ".pdf";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns at once while an export runs. It asks the step for its output before checking
        /// it; a missing output ends with a notification and IsRunning stays false. IsRunning is
        /// set before the task starts, so a second call made in between is ignored.
        /// </summary>
        public override void GenerateReport()
        {
            //multiple generation issues
            if (IsRunning)
                return;

            StepWorkflow.NotifyOutputNeeded(); //notify that report is starting to generate

            if (!StepWorkflow.IsOutputPrepared)
            {
                SendNotification(new WorkflowException("Missing required table output", "Generate report error", null), null);
                return;
            }

            // A new report has no settings yet, so default options are read from a dialog that is
            // never shown.
            if (string.IsNullOrEmpty(Setting))
            {
                UpdateExportOptions(); //used on new report
            }

            IsRunning = true;

            Task.Run(() => 
            {
                HandledExportToFile();
            });
        }

        /// <summary>
        /// Creates the dialog only to read its default export XML for the current file name; the
        /// dialog is never shown. Assigning Setting then re-parses ReportPath.
        /// </summary>
        protected virtual void UpdateExportOptions()
        {
            using (var exportDialog = new AdvancedExportDialog(
                SupportsMultipleOutputs ? OutputsForExport.ToList() : null,
                Setting))
            {
                InitExportOptionsDialog(exportDialog);

                Setting = exportDialog.ExportOptionsXml;
            }
        }

        /// <summary>
        /// Runs on the worker task. The cancel flag is cleared when the export starts and again
        /// after the completion event, so the event sees only cancels made during this run.
        /// Exceptions become WorkflowException notifications and do not escape the task.
        /// </summary>
        private void HandledExportToFile()
        {
            lock (ExportReportLock)
            {
                try
                {
                    _cancel = false; //reset cancel flag
                    WorkflowLogging.LogInfo(string.Format("Report '{0}' path: {1}", ReportName, ReportPath));

                    ExportToFile();
                }
                catch (Exception ex)
                {
                    var msg = !string.IsNullOrEmpty(ex.Message) ? ex.Message : "An error occurred in during exporting data to file report.";
                    SendNotification(new WorkflowException(msg, "Export to file error", ex), null);
                }
                finally
                {
                    IsRunning = false;
                    // IsRunning is cleared before the event fires, so handlers see the report as
                    // idle.
                    ReportDoneEvent(_cancel); //notify that report is done generating
                    _cancel = false; //reset cancel flag
                }
            }
        }

        /// <summary>
        /// Runs an ExportEngine on the current thread. With several outputs the engine syncs table
        /// objects with the settings; with a single output, that shared table's TableName is
        /// cleared first. Engine errors are rethrown as BaseException. If the engine lists exported
        /// items, each must be ExportObjectData with a table, and the first item's final file name
        /// becomes ReportPath. The engine log is deleted whether the export succeeds or fails.
        /// </summary>
        protected virtual void ExportToFile()
        {
            try
            {
                _engine = new ExportEngine(Setting, OutputsForExport);
                if (OutputsForExport != null)
                {
                    if (OutputsForExport.Length > 1)
                    {
                        _engine.SyncTableObjectsWithSetting = true;
                    }
                    else if (OutputsForExport.Length == 1 && OutputsForExport[0] != null)
                    {
                        OutputsForExport[0].TableName = string.Empty;
                    }
                }
                _engine.OuterExportedList = new List<StatusObject>();
                _engine.UseCurrentConnection = false;
                _engine.BeginExportNotInThread(EntryPointType.Workflow);

                if (_engine.HadError && _engine.ExportException != null)
                {
                    throw new BaseException(_engine.ExportException.Message);
                }

                var path = ReportPath;
                if (_engine.OuterExportedList != null && _engine.OuterExportedList.Count > 0)
                {
                    foreach (var row in _engine.OuterExportedList)
                    {
                        var exportData = row as ExportObjectData; 
                        if (exportData == null || exportData.Table == null)
                        {
                            throw new BaseException("Unexpected export results.");
                        }
                    }
                    path = (_engine.OuterExportedList[0] as ExportObjectData).FinalFileName;
                }
                ReportPath = path;
            }
            finally
            {
                if (_engine != null)
                {
                    _engine.DeleteLog(_engine.LogFileName);
                }
            }
        }

        /// <summary>
        /// Opens the file with its default handler through Process.Start; a missing file is
        /// ignored.
        /// </summary>
        public override void OpenReport()
        {
            if (File.Exists(ReportPath))
            {
                Process.Start(new ProcessStartInfo(ReportPath));
            }
        }

        /// <summary>
        /// Acts only when the current file exists. The new path keeps the folder and extension. A
        /// different file already at the target is deleted first, and a failed delete is logged and
        /// wrapped in BaseException. A target that is the same file ignoring case is not deleted,
        /// yet it is still moved because the ordinal comparison sees the paths as different.
        /// Afterwards the path, name and export XML are updated for the new name.
        /// </summary>
        public override void RenameReport(string newName)
        {
            if (File.Exists(ReportPath))
            {
                var newfile = Path.GetDirectoryName(ReportPath) + "\\" + newName + Path.GetExtension(ReportPath);
                try
                {
                    if (File.Exists(newfile) && !string.Equals(Path.GetFullPath(newfile), Path.GetFullPath(ReportPath), StringComparison.OrdinalIgnoreCase))
                    {
                        File.Delete(newfile);
                    }
                }
                catch (Exception ex)
                {
                    WorkflowLogging.LogError(ex);
                    throw new BaseException("Unable to rename report", ex);
                }

                if (!string.Equals(newfile, ReportPath, StringComparison.Ordinal))
                    File.Move(ReportPath, newfile);
                ReportPath = newfile;
                ReportName = newName;
                UpdateExportOptions();
            }
        }

        /// <summary>
        /// An absent file or empty path still counts as success; a failed delete is logged and
        /// returns false.
        /// </summary>
        internal override bool Remove()
        {	
            try
            {
                if (!string.IsNullOrEmpty(ReportPath) && File.Exists(ReportPath))
                {
                    File.Delete(ReportPath);
                }
                return true;
            }
            catch (Exception ex)
            {
                WorkflowLogging.LogError(ex);
                return false;
            }            
        }

        public override void CloneSettings(IReport reportItem)
        {
            CloneSettings(reportItem, includedReportRow: 0);
        }

        /// <summary>
        /// Setting is assigned last, so non-empty source XML re-parses ReportPath over the copied
        /// path.
        /// </summary>
        public override void CloneSettings(IReport reportItem, int includedReportRow)
        {
            ReportName = reportItem.ReportName;
            ReportPath = reportItem.ReportPath;
            Setting = reportItem.Setting;
        }

        public override bool CanCancel
        {
            get { return true; }
        }

        /// <summary>
        /// Sets the flag read by IsCanceling and by the completion event, and cancels the engine if
        /// one was created.
        /// </summary>
        public override void Cancel()
        {
            _cancel = true;
            if(_engine != null)
            {
                _engine.Cancel();
            }
        }
    }
}
