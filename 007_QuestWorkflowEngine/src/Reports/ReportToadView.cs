/*
 * Saves a step's SQL query as a Toad View XML file named after the report, inside the folder held
 * in folderName under VirtualViewsContents.SaveLocation. The Setting string is that folder name,
 * and assigning it reloads any saved view into toadView. GenerateReport replaces an existing view
 * of the same name. RenameReport rebuilds the view trl and moves the file, and Remove deletes the
 * file. File work and the refreshes of the view manager go through IToadViewWrapper.
 */
using System;
using System.Data;
using System.IO;
using Quest.FastData;
using Quest.Toad;
using Quest.Toad.Db;
using Quest.Toad.DimensionalBrowser;
using Quest.Toad.Exceptions;
using Quest.Toad.Processing;
using Quest.Toad.Publishing;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.VirtualViews;
using Quest.WorkflowInterface;
using VirtualViewsContents = Quest.Toad.VirtualViews.VirtualViewsContents;

namespace Quest.WorkflowEngine.Reports
{
    public class ReportToadView : BaseReport, IReportTrl
    {
        private IModuleWithConnection module;
        private string folderName;
        protected VirtualViewItem toadView;

        /// <summary>
        /// Returns null when no view is loaded or the loaded view has no trl.
        /// </summary>
        public object ReportTrl
        {
            get
            {
                if (toadView != null && toadView.ViewTrl != null)
                {
                    return toadView.ViewTrl;
                }
                else
                {
                    return null;
                }
            }
        }

        public override bool ReportExist
        {
            get { return toadView != null && ReportTrl != null; }
        }

        public override string Setting
        {
            get
            {
                // Both the getter and the setter mark the report as saved.
                ReportSaved = true;
                return folderName;
            }
            set
            {
                folderName = value;
                ReportSaved = true;
                this.FindToadView();
            }
        }

        private readonly IToadViewWrapper toadViewWrapper;

        public ReportToadView(IBackgroundProcessFactory bgProcessFactory, IStepWorkflow step, ReportTypeEnum reportType, string projectName, Guid guid, IToadViewWrapper toadViewWrapper)
            : base(bgProcessFactory, step, reportType, guid)
        {
            // This is a direct cast, so a module that does not implement IModuleWithConnection
            // throws here. A null ModuleWorkflow leaves module null, and GenerateReport then
            // rejects it.
            module = (IModuleWithConnection)step.ModuleWorkflow;
            folderName = projectName;
            this.toadViewWrapper = toadViewWrapper;
        }

        public override IReport CloneReport(IStepWorkflow step)
        {
            // The clone's settings come from CloneSettings(this, IncludedOutputsCount).
            IReport report = new ReportToadView(_bgProcessFactory, step, (ReportType), folderName, Guid.NewGuid(), toadViewWrapper);
            report.CloneSettings(this, IncludedOutputsCount);
            return report;
        }

        public override void GenerateReport()
        {
            // This throws before the try block, so in this case IsRunning is not set and
            // ReportDoneEvent is not raised.
            if (module == null)
            {
                throw new WorkflowException("Toad View error", "You are not able use Toad View with this step item");
            }
            try
            {
                this.IsRunning = true;
                this.InitToadView();

                //refresh Toad Views view
                this.RefreshToadViewManager();

                WorkflowLogging.LogInfo(string.Format("Report '{0}' trl: {1}", this.ReportName, ReportTrl));
            }
            catch (InformationException info)
            {
                // An InformationException is shown with its own message; any other error gets a
                // generic message.
                SendNotification(new WorkflowException(info.Message, "Toad View error", info));
            }
            catch (Exception e)
            {
                SendNotification(new WorkflowException("Error during generating your Toad View", "Toad View error", e));
            }
            finally
            {
                // The run is synchronous, and it always reports done and never as cancelled.
                this.IsRunning = false;
                this.ReportDoneEvent(false);
            }
        }

        private void FindToadView()
        {
            // For example, folder "Proj" and report "Sales" give SaveLocation\Proj\Sales.xml. When
            // no file loads, toadView becomes null and ReportPath is left unchanged.
            var viewName = this.folderName + "\\" + this.ReportName;
            var filename = Path.Combine(VirtualViewsContents.SaveLocation, viewName + ".xml");

            toadView = toadViewWrapper.LoadFromXml(filename);
            if (toadView != null)
            {
                this.ReportPath = toadView.ViewTrl.Location;
            }
        }

        private void InitToadView()
        {
            var viewName = this.folderName + "\\" + this.ReportName;
            var filename = Path.Combine(VirtualViewsContents.SaveLocation, viewName + ".xml");
            // Views are looked up by a dotted name; where '\' is the directory separator,
            // "Proj\Sales" becomes "Proj.Sales". Removing the old view first lets the new one take
            // its place.
            var oldToadView = VirtualViewsContents.FindToadView(viewName.Replace(Path.DirectorySeparatorChar,
                '.'));
            if (oldToadView != null)
            {
                VirtualViewsContents.RemoveToadView(oldToadView.Name);
            }
            toadView = VirtualViewsContents.CreateNewToadView(filename, module.Query.Trim(), module.SelectedDatabase,
                module.Connection.Name, module.Connection,false);
            if (toadView != null)
            {
                this.ReportPath = toadView.ViewTrl.Location;
            }
        }

        public bool IsReportDataConflict()
        {
            return false;
        }

        public override void RenameReport(string newName)
        {
            // Nothing happens when no view exists, when the view already carries ReportName, or,
            // in the next check, when the target path matches the current file without regard to
            // case.
            if (toadView == null || ReportName == toadView.Name)
            {
                return;
            }
            var fileName = Path.Combine(VirtualViewsContents.SaveLocation, this.folderName + "\\" + newName + ".xml");
            if (string.Compare(fileName, toadView.FileName, true) == 0)
            {
                return;
            }
            // An existing file is never overwritten; the user is notified instead.
            if (File.Exists(fileName))
            {
                this.SendNotification(new WorkflowException(Global.GetString("A file named '{0}' already exists", newName),
                    Global.GetString("Toad View Rename error")));
                return;
            }

            var viewTrl = toadView.ViewTrl;
            string name = Path.GetFileNameWithoutExtension(fileName);
            if (viewTrl != null)
            {
                //generated new trl if rename view
                string location = viewTrl.Location;
                // The new location swaps the encoded old view name for the encoded new one and
                // keeps the statement, schema and connection of the old trl.
                location = location.Replace(TrlParser.Encode(toadView.Name), TrlParser.Encode(name));
                var newTrl = new Toad.VirtualViews.ToadView.ToadViewTrl(location, viewTrl.Statement, viewTrl.DefaultSchema,
                    viewTrl.OriginalConnectionName,
                    viewTrl.Connection);

                toadView.ViewTrl = newTrl;
                toadView.Name = Path.GetFileNameWithoutExtension(fileName);
                // The XML is saved before the move, and FileName is updated only after the move.
                toadViewWrapper.SaveXml(toadView);
                toadViewWrapper.MoveFile(toadView.FileName, fileName);
                toadView.FileName = fileName;
                this.RefreshToadViewManager();
            }
        }

        public override void OpenReport()
        {
            if (toadView == null)
            {
                return;
            }
            //set connection
            if (toadView.ViewTrl.Connection != null && toadView.ViewTrl.Connection != Global.CurrentConnection)
            {
                Global.CurrentConnection = (Connection) toadView.ViewTrl.Connection;
            }
            toadViewWrapper.OpenAndSendToEditor(toadView);
        }

        internal override bool Remove()
        {
            if (toadView != null)
            {
                toadViewWrapper.DeleteFile(toadView.FileName);
                this.RefreshToadViewManager();
            }
            // Reports success even when no view was loaded.
            return true;
        }

        private void RefreshToadViewManager()
        {
            toadViewWrapper.VirtViewsContentsRefresh();
            toadViewWrapper.VirtViewsContentsRefreshToadView();
        }

        public override bool ShowSettingsDialog()
        {
            return false;
        }

        public override bool HasAdvancedSettings
        {
            get
            {
                return false;
            }
        }
    }
}
