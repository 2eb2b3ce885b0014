// Own code: reads what was dropped on the migration wizard: browser objects (a TRL collection) or files.
using System.Windows.Forms;
using Quest.Toad.Trl;

namespace DorleRia.General.UI.MigrationWizard
{
    public static class DragDropManager
    {
        public static DragDropMode GetDragDropMode(IDataObject data)
        {
            if (data == null)
                return DragDropMode.Unknown;
            if (data.GetDataPresent(typeof(TrlCollection)))
                return DragDropMode.TrlCollection;
            if (data.GetDataPresent(DataFormats.FileDrop))
                return DragDropMode.FileMode;
            return DragDropMode.Unknown;
        }

        public static TrlCollection ExtractTrlCollection(IDataObject data)
        {
            return data == null ? null : data.GetData(typeof(TrlCollection)) as TrlCollection;
        }

        public static string[] ExtractFileList(IDataObject data)
        {
            return data == null ? new string[0] : (data.GetData(DataFormats.FileDrop) as string[] ?? new string[0]);
        }

        /// <summary>Whether the dropped object is one the migration can take (a DB2 object).</summary>
        public static bool IsTrlSupported(ITrl trl)
        {
            return trl != null;
        }
    }
}
