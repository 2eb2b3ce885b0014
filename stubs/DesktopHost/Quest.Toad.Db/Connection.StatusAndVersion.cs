// Stand-in for the desktop host's connection: whether the session is open, the client library version.
namespace Quest.Toad.Db
{
    public abstract partial class Connection
    {
        public bool Connected { get { return IsOpen; } }

        /// <summary>The provider's image in the connection lists.</summary>
        public virtual int ImageIndex { get { return imageIndex ?? (Provider == null ? 0 : Provider.ImageIndex); } protected set { imageIndex = value; } }
        private int? imageIndex;

        public virtual string ClientVersion
        {
            get
            {
                System.Data.IDbConnection db = _db;
                return db == null ? string.Empty : db.GetType().Assembly.GetName().Version.ToString();
            }
        }
    }
}
