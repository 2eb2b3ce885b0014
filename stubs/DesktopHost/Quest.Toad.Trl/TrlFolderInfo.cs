// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    /// <summary>A folder of a list: its display path, the path's parts, and the node listing its content.</summary>
    public class TrlFolderInfo
    {
        public TrlFolderInfo(string path, string[] pathParts, ITrl folderTrl)
        {
            Path = path;
            PathParts = pathParts;
            FolderTrl = folderTrl;
        }

        public string Path { get; private set; }
        public string[] PathParts { get; private set; }
        public ITrl FolderTrl { get; private set; }
        /// <summary>The browser opens the folder when it shows it.</summary>
        public bool AutoExpand { get; set; }
    }
}
