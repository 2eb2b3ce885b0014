// Stand-in for the desktop host's pivot export: writes the grid's rows to the file the export options name.
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraPivotGrid;
using Quest.FastData;
using Quest.Toad.Gui.Module;
using Quest.Toad.ImportExport;
using Quest.Toad.PivotGrid.Setting;

namespace Quest.Toad.PivotGrid
{
    public class PivotGridExport
    {
        private readonly PivotGridControl pivotGrid;

        public PivotGridExport(PivotGridControl pivotGrid, GrandTotalSettings settings, bool showWaiting = false)
        {
            this.pivotGrid = pivotGrid;
            Settings = settings;
            ErrorMessages = new List<string>();
        }

        public GrandTotalSettings Settings { get; private set; }
        public string ExportOptionsXml { get; set; }
        public bool SuccessfulyExported { get; private set; }
        public List<string> ErrorMessages { get; private set; }

        /// <summary>The path of the last file written.</summary>
        public object ExportResult { get; private set; }

        public void Export(PivotGridExportEnum format)
        {
            DataTable data = pivotGrid.DataSource as DataTable;
            if (data == null && pivotGrid.DataSource is DataView)
                data = ((DataView)pivotGrid.DataSource).ToTable();
            if (data == null)
            {
                ErrorMessages.Add("The pivot grid has no data.");
                return;
            }
            ExportEngine engine = new ExportEngine(ExportOptionsXml, new[] { FastTable.FromDataTable(data) });
            engine.OuterExportedList = new List<StatusObject>();
            engine.BeginExportNotInThread(EntryPointType.Application);
            if (engine.HadError)
                ErrorMessages.Add(engine.ExportException.Message);
            else if (engine.OuterExportedList.Count > 0)
                ExportResult = ((ExportObjectData)engine.OuterExportedList[engine.OuterExportedList.Count - 1]).FinalFileName;
            SuccessfulyExported = !engine.HadError;
        }
    }
}
