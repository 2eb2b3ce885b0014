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
    }
}
