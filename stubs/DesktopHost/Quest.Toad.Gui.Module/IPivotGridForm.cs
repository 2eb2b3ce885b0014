// Stand-in for the desktop host's pivot grid document, as the workflow engine drives it.
using System;
using Quest.FastData;
using Quest.Toad.Db;

namespace Quest.Toad.Gui.Module
{
    public interface IPivotGridForm : IDocumentForm
    {
        bool PreviewMode { get; }
        object DataSource { get; }
        IConnection Connection { get; set; }
        int ColumnCount { get; }
        int RowCount { get; }
        event EventHandler DataChanged;
        bool UpdatePivotTable(FastTable source);
        void ShowPreview(string htmlPath);
        void HidePreview();
        void PrepareUIForWorkbook();
        void ExportDirect(PivotGridExportEnum format, string fileName);
    }
}
