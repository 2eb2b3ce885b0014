// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.SqlParser
{
    public partial class NavigatorNode
    {
        /// <summary>A statement or declaration found in a script: its name and kind.</summary>
        public string Name { get; set; }
        public bool IsCompleteStatement { get; set; }
        public Quest.QP5.ChunkTypes ChunkType { get; set; }
    }
}
