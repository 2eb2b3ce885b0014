// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.FTP
{
    /// <summary>The FTP browser choosing a file: SelectedFile is its full path.</summary>
    public class FTPFileBrowserDialog : FTPFolderBrowserDialog
    {
        public FTPFileBrowserDialog(ToadFTPConnection ftp, string directory, bool isWindows)
            : base(ftp, directory, isWindows, true)
        {
        }
    }
}
