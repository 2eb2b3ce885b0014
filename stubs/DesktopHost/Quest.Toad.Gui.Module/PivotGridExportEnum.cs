// Stand-in for the desktop host's pivot export formats.
namespace Quest.Toad.Gui.Module
{
    public enum PivotGridExportEnum
    {
        Excel,
        Html,
        Pdf,
        Csv
    }
}
