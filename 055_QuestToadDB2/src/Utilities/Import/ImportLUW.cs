using System.IO;
using Quest.Toad.DB2.Utilities.Base;

namespace Quest.Toad.DB2.Utilities.Import
{
    /// <summary>The LUW IMPORT utility dialog.</summary>
    public class ImportLUW : BaseUtilForm
    {
        /// <summary>The source file chosen in the dialog.</summary>
        public string SourceFile { get; set; }

        /// <summary>Gives the source file the extension of the chosen file type (DEL, ASC, IXF...).</summary>
        public void UpdateFileExtension(ImportObjPropLUW.ImpFileTypeEnum fileType)
        {
            if (string.IsNullOrEmpty(SourceFile))
                return;
            SourceFile = Path.ChangeExtension(SourceFile, fileType.ToString().ToLowerInvariant());
        }

        /// <summary>The LOGFILE (message file) written by the import, named after the source file and the mode.</summary>
        public string LogFile { get; set; }

        /// <summary>Names the LOGFILE after the source file and the chosen import mode (e.g. data_insert.log).</summary>
        public void UpdateImportMode(ImportObjPropLUW.ImpModeEnum importMode)
        {
            if (string.IsNullOrEmpty(SourceFile))
                return;
            LogFile = Path.Combine(Path.GetDirectoryName(SourceFile) ?? string.Empty,
                Path.GetFileNameWithoutExtension(SourceFile) + "_" + importMode.ToString().ToLowerInvariant() + ".log");
        }
    }
}
