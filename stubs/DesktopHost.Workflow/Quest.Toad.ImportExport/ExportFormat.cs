// Stand-in for the desktop host's export: the file formats written.
namespace Quest.Toad.ImportExport
{
    public enum ExportFormat
    {
        Csv,
        Excel
    }
}
