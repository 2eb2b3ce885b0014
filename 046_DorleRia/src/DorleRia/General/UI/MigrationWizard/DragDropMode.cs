/*
 * Drag-drop modes; TrlMode aliases TrlCollection (0), and FileMode is 1.
 */
namespace DorleRia.General.UI.MigrationWizard
{
    public enum DragDropMode
    {
        Unknown = -1,
        TrlCollection = 0,
        FileMode,
        TrlMode = TrlCollection
    }
}
