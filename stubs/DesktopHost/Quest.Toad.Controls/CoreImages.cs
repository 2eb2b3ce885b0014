// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Controls
{
    /// <summary>
    /// Indexes of the application's own images in the global image list (the numbers the parts use
    /// for these images: 111 a table, 57 a column, 112 a DB2 tablespace).
    /// </summary>
    public static class CoreImages
    {
        public const int Table = 111;
        public const int LobColumn = 57;
        public const int DB2Tablespace = 112;
    }
}
