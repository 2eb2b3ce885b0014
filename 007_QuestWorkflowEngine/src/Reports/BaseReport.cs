/*
 * Abstract base for workflow reports. It tracks running and cancel state for one step workflow and
 * registers every new instance with StorageReportNames so report names can be checked for
 * uniqueness. Generating, opening, renaming and deleting from disk are left to subclasses. A
 * subclass sets IsRunning while it works and calls ReportDoneEvent when it finishes, which raises
 * ReportCompleted with the cancel flag. Settings are kept as XML strings: the serialize and
 * deserialize helpers mark the report as saved, and ParseFileFromXmlSettings turns export XML into
 * a file path.
 */
using System;
using System.Linq;
using Quest.WorkflowInterface;
using Quest.Toad.Processing;
using System.Xml.Serialization;
using System.IO;
using System.Xml;

namespace Quest.WorkflowEngine.Reports
{
    public abstract class BaseReport : BaseItem, IReport, IWorkflowElement, IModified
    {
        bool _isRunning;
        /// <summary>
        /// Set by subclasses when a cancel is requested. IsCanceling reads it together with
        /// _isRunning, so a flag left over on an idle report does not count as canceling.
        /// </summary>
        protected bool _cancel;

        #region Properties

        public bool Publish { get; set; }

        /// <summary>
        /// Gives 1 when the step has a selected output and 0 otherwise. The clone methods pass this
        /// value as the included-row argument.
        /// </summary>
        public virtual int IncludedOutputsCount
        {
            get
            {
                if (StepWorkflow.SelectedOutput != null)
                    return 1;
                else
                    return 0;
            }
        }

        public string ReportPath { get; set; }

        public virtual string ReportName { get; set; }
        
        public bool IsRunning
        {
            get
            {
                return _isRunning;
            }
            protected set
            {
                _isRunning = value;   
            }
        }

        public bool IsCanceling
        {
            get
            {
                return _cancel && _isRunning;
            }
        }

        /// <summary>
        /// True for a report that is not running while its step is in any state other than
        /// NotReady.
        /// </summary>
        public bool IsWaiting
        {
            get { return !IsRunning && StepWorkflow.StepState != StepStateEnum.NotReady; }
        }

        public virtual string Setting { get; set; }

        public int? MultipleOutputIndex { get; set; }

        public IStepWorkflow StepWorkflow { get; set; } //workflow this report belongs to

        public virtual bool GenerateOnLoad
        {
            get { return false; }
        }

        public ReportTypeEnum ReportType { get; set; }

        public bool ReportSaved { get; set; }    
     
        #endregion                
        
        #region Events

        /// <summary>
        /// Raised by ReportDoneEvent. CancelEventArgs.Cancel carries whether the run was canceled.
        /// </summary>
        public event System.ComponentModel.CancelEventHandler ReportCompleted;

        #endregion

        #region Constructors

        /// <summary>
        /// The instance is registered with StorageReportNames while it is being built, so
        /// IsNameUnique compares against it and RemoveReport must unregister it.
        /// </summary>
        protected BaseReport(IBackgroundProcessFactory bgProcessFactory, IStepWorkflow step, ReportTypeEnum reportType, Guid guid)
            : base(bgProcessFactory, guid)
        {
            StepWorkflow = step;
            ReportType = reportType;
            StorageReportNames.AddReport(this);
        }

        #endregion

        #region Methods
        
        public bool IsNameUnique(string newName)
        {
            return StorageReportNames.IsUniqueName(this, newName);
        }

        /// <summary>
        /// Does nothing while the report is running or once ReportSaved is set. Otherwise it
        /// unregisters the name, logs an event tagged with the report type and disposes the report.
        /// The file on disk is not touched here; Remove handles that.
        /// </summary>
        public void RemoveReport()
        {
            if (!IsRunning && !ReportSaved)
            {
                StorageReportNames.RemoveReport(this);
                WorkflowLogging.AddEvent("RemoveReport_" + ReportType.ToString());
                Dispose();
            }           
        }
        #region abstract
        public abstract bool ReportExist { get; }

        public abstract bool ShowSettingsDialog();

        public abstract void GenerateReport();

        public abstract void OpenReport();

        /// <summary>
        /// Removes report from disk
        /// </summary>      
        internal abstract bool Remove();

        public abstract void RenameReport(String newName);

        /// <summary>
        /// Creates a new instance of IReport with identical properties, useful for foreach loops
        /// </summary>
        /// <param name="step"></param>
        /// <returns></returns>
        public abstract IReport CloneReport(IStepWorkflow step);
        #endregion

        #region virtual

        public virtual bool HasAdvancedSettings { get { return true; } }

        /// <summary>
        /// Builds a path from the FileDirectory, FileName and FileExtension attributes of the
        /// ExportEngine FileConfiguration node. Example: directory "C:\out\", name "sales" and
        /// extension "csv" give "C:\out\sales.csv". A missing attribute drops its part. Invalid XML
        /// is logged and returns an empty string, but null or empty input throws.
        /// </summary>
        protected string ParseFileFromXmlSettings(string exportOptionsXml)
        {
            if (string.IsNullOrEmpty(exportOptionsXml))
            {
                throw new ArgumentNullException("exportOptionsXml");
            }

            try
            {
                //parse algorythm widh Toad AdvancedExportDialog
                string re = string.Empty;

                var xml = new System.Xml.XmlDocument();
                xml.LoadXml(exportOptionsXml);

                var exportFileDir = xml.DocumentElement.SelectSingleNode(@"/ExportList/Quest.Toad.ImportExport.ExportEngine/FileConfiguration/@FileDirectory");
                if (exportFileDir != null)
                {
                    re = exportFileDir.Value;
                }

                var exportFileName = xml.DocumentElement.SelectSingleNode(@"/ExportList/Quest.Toad.ImportExport.ExportEngine/FileConfiguration/@FileName");
                if (exportFileName != null)
                {
                    // Trailing backslashes are trimmed so a directory given with or without one
                    // ends up with a single separator.
                    re = (re ?? string.Empty).TrimEnd('\\');
                    re = re + "\\" + exportFileName.Value;
                }    

                var exportFileExtension = xml.DocumentElement.SelectSingleNode(@"/ExportList/Quest.Toad.ImportExport.ExportEngine/FileConfiguration/@FileExtension");
                if (exportFileExtension != null)
                {
                    re = re + "." + exportFileExtension.Value;
                }

                return re;
            }
            catch (Exception ex)
            {
                WorkflowLogging.LogError(ex);
                return string.Empty;
            }
        }

        public virtual void CloneSettings(IReport reportItem)
        {
        }

        public virtual void CloneSettings(IReport reportItem, int includedReportRow)
        {
        }

        /// <summary>
        /// A row counts as included when it is a valid index into AvailableOutputs. With three
        /// outputs, row 2 is included and row 3 is not.
        /// </summary>
        public virtual bool IsOutputIncluded(int outputRow)
        {
        	return StepWorkflow.AvailableOutputs != null && StepWorkflow.AvailableOutputs.Count > outputRow;
        }

        #endregion

        /// <summary>
        /// Raises ReportCompleted on the calling thread. For file reports that is the background
        /// export task.
        /// </summary>
        internal void ReportDoneEvent(bool cancel)
        {
            if (ReportCompleted != null)
                ReportCompleted(this, new System.ComponentModel.CancelEventArgs(cancel));
        }

        /// <summary>
        /// A null setting returns an empty string. Otherwise it serializes with XmlSerializer and
        /// sets ReportSaved, which makes RemoveReport do nothing from then on.
        /// </summary>
        protected string SerializeSettings<T>(T setting)
        {
            if (setting == null)
                return string.Empty;

            var ser = new XmlSerializer(typeof(T));
            var xml = string.Empty;

            using (StringWriter sww = new StringWriter())
            {
                using (XmlWriter writer = XmlWriter.Create(sww))
                {
                    ser.Serialize(writer, setting);
                    xml = sww.ToString();
                }
            }

            ReportSaved = true;

            return xml;
        }

        /// <summary>
        /// Null or empty input returns null without touching ReportSaved. Any other input that
        /// deserializes sets ReportSaved, even when the as cast yields null.
        /// </summary>
        protected T DeserializeSettings<T>(string xmlSettings)
            where T : class
        {
            if (string.IsNullOrEmpty(xmlSettings))
                return null;

            var ser = new XmlSerializer(typeof(T));
            T setting = null;

            using (StringReader sww = new StringReader(xmlSettings))
            {
                using (XmlReader reader = XmlReader.Create(sww))
                {
                    setting = ser.Deserialize(reader) as T;
                }
            }

            ReportSaved = true;

            return setting;
        }

        #endregion

        /// <summary>
        /// The prefix is "Generating report:" for file reports and "Saving output:" for all others,
        /// followed by ReportName.
        /// </summary>
        public override string Description
        {
            get { return string.Format("{0} {1}",(this is ReportCommonFile ? "Generating report:" : "Saving output:"), ReportName); }
        }

        public override bool Visible
        {
            get { return IsRunning; }
        }
    }
}
