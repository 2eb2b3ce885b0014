// Stand-in for the desktop host's icon indexes in Global.ImageList, grouped by module.
namespace Quest.Toad.Plugin
{
    public static partial class Icons
    {
        public enum CoreReport
        {
            New,
            Open,
            Save,
            Delete,
            Preview
        }
    }
}
