// Stand-in for the desktop host's export options: the default export folder.
using System;
using System.IO;

namespace Quest.Toad.ImportExport
{
    public partial class ImportExportSettings
    {
        private static readonly ImportExportSettings instance = new ImportExportSettings();

        public static ImportExportSettings Instance { get { return instance; } }

        public string DefaultExportFolder { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "Toad Exports");
    }
}
