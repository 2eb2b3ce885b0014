// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.CodeInsight
{
    /// <summary>Indexes of the images code completion shows by its items.</summary>
    public static class IMG
    {
        public const int Table = 111;
        public const int Global = 150;
        public const int Local = 151;
    }
}
