// Stand-in for the desktop host's core images: the indexes of its shared icons in Global.ImageList.
namespace Quest.Toad.Conn
{
    public static class Statics
    {
        public enum Icons
        {
            Add,
            Delete,
            Edit,
            Refresh,
            TreeRelations
        }
    }
}
