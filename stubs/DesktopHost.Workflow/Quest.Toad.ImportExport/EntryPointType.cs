// Stand-in for the desktop host's export: which part of the application started an export.
namespace Quest.Toad.ImportExport
{
    public enum EntryPointType
    {
        Application,
        Automation,
        Workflow
    }
}
