/*
 * Shared base for nodes that stand for one named database object. `Name` comes from the parsed
 * location's object part. Defaults are supplied for icons, child nodes and folder placement. Two
 * helpers are provided for subclasses: one quotes string literals, and one points the foreground
 * connection at the object's database before a query runs on it.
 */
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.Base
{
    public abstract class BaseDatabaseObjectTrl : ObjectTrl
    {
        protected BaseDatabaseObjectTrl(string trl, IConnection conn) : base(trl, conn)
        {
        }

        public override string Name
        {
            get
            {
                return Parser.DatabaseObject;
            }
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal. For example,
        /// a'b becomes a''b, and null stays null.
        /// </summary>
        protected static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Only acts for a Sybase provider. It borrows the connection from `Connection.Db()` and
        /// switches its database to `Parser.Schema` when that is non-empty and different. The
        /// `finally` returns the connection through `Release` even if `ChangeDatabase` throws.
        /// </summary>
        protected void CheckForegroundConnection()
        {
            if (Connection.Provider is SybaseProvider)
            {
                var fgConnection = Connection.Db();
                try
                {
                    if (!string.IsNullOrEmpty(Parser.Schema) && !Parser.Schema.Equals(fgConnection.Database))
                    {
                        fgConnection.ChangeDatabase(Parser.Schema);
                    }
                }
                finally
                {
                    Connection.Release(fgConnection);
                }
            }
        }

        public override int ImageIndex
        {
            get { return 477; }
        }

        /// <summary>
        /// Follows `ImageIndex`, so subclasses that override only `ImageIndex` get the same
        /// selected icon.
        /// </summary>
        public override int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public override int StateImageIndex
        {
            get { return -1; }
        }

        /// <summary>
        /// An empty collection: these objects have no child nodes unless a subclass adds them.
        /// </summary>
        public override TrlCollection GetTrls()
        {
            return new TrlCollection();
        }

        public override bool InSchema
        {
            get { return true; }
        }

        public override string ParentDescription
        {
            get { return null; }
        }

        public override string SubFolder
        {
            get { return null; }
        }
    }
}
