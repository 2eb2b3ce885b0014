using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Images;
using Quest.Toad.Loading;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Teradata.SQLs;
using Quest.Toad.Teradata.Trl.Utils;

namespace Quest.Toad.Teradata.Trl.Database {
    /// <summary>
    /// Show all Databases for a specific PTO.
    /// </summary>
    [InitStep(InitPriority.BelowNormal)]
    public sealed class DatabaseListTrl : SqlTrl, ITrlImages, ITrlHelpTopic, ITrlType {
        /// <summary>
        /// Initializes a new instance of the <see cref="DatabaseListTrl"/> class.
        /// </summary>
        /// <param name="location">Trl location.</param>
        /// <param name="conn">Database connection.</param>
        public DatabaseListTrl(string location, IConnection conn)
            : base(location, conn) {
            // This uses the shared database list statement, to which Init adds the Teradata query.
            Sql = Db.CommonSql.ListDatabases;
            Name = Description = Global.GetString("Databases");
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        public static void Init() {
            Db.CommonSql.ListDatabases.Add(SelectStatements.ListOfDatabases, "Teradata", "6.0");
        }

        /// <summary>
        /// Gets the trl for each row in the result set.
        /// </summary>
        /// <param name="row">Data row.</param>
        /// <returns>Table trl.</returns>
        protected override ITrl CreateTrl(FastRow row) {
            // The first column of each row is taken as the database name.
            return new DatabaseTrl(Location + "/" + TrlParser.Encode(row[0]), Connection);
        }

        /// <summary>
        /// Gets the image index to use with this trl.
        /// </summary>
        public int ImageIndex {
            get { return (int)CommonSchemaImages.Schema; }
        }

        /// <summary>
        /// Gets the image index to use with this trl.
        /// </summary>
        public int SelectedImageIndex {
            get { return ImageIndex; }
        }

        /// <summary>
        /// Gets StateImageIndex.
        /// </summary>
        public int StateImageIndex {
            // -1 means no state image.
            get { return -1; }
        }

        /// <summary>
        /// Gets get the name of the help topic for the desired item.
        /// </summary>
        public string HelpTopic {
            get { return null; }
        }

        /// <summary>
        /// Gets the help file where the help topic is located.
        /// </summary>
        public string HelpFile {
            get { return null; }
        }

        /// <summary>
        /// Gets a value indicating whether the item is part of a schema.
        /// </summary>
        public bool InSchema {
            // Databases are the schema level, so the list is not itself inside a schema.
            get { return false; }
        }

        /// <summary>
        /// Gets the name of the containing folder as the child act is seeing it.
        /// </summary>
        public string ParentDescription {
            get { return null; }
        }

        /// <summary>
        /// Gets the subfolder that the child object is located in.  This allows for more subfolders for children
        /// of a TRL.
        /// </summary>
        public string SubFolder {
            get { return null; }
        }
    }
}
