using System.IO;

namespace Quest.Toad.SqlServer.Doe.CopyMoveDBWizard.Objects
{
    /// <summary>A file of a database on the source server.</summary>
    public sealed class DatabaseFile
    {
        public DatabaseFile(string fileName, FileType type)
        {
            FileName = fileName;
            Type = type;
        }

        /// <summary>The physical path on the server.</summary>
        public string FileName { get; private set; }

        public FileType Type { get; private set; }

        public string ShortName
        {
            get { return FileName == null ? null : Path.GetFileName(FileName.Replace('\\', '/')); }
        }
    }
}
