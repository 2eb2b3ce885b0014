/*
 * Folder kinds with explicit values: Normal 0, Workbook 1.
 */
namespace RALLEREXService.Entity.Folder
{
    public enum FolderAttribute
    {
        Normal = 0,
        Workbook = 1
    }
}
