/*
 * Lists the temporary tablespaces from the user or DBA tablespace view and turns each name into a
 * TablespaceTrl child. Unlike the permanent list, it registers its own Sql object and does not
 * wrap its rows in a DBObjectLiveCache.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Oracle.Trl.Tablespace;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Tablespace
{
   public sealed class TemporaryTablespaceListTrl : SqlTrl, ITrlImages, ITrlHelpTopic, ITrlType
   {
        /// <summary>
        /// Created with the class, but the query texts are added only by Init.
        /// </summary>
        private static Sql TemporaryTablespaceSql = new Sql(typeof(TemporaryTablespaceListTrl), "TemporaryTablespaceSql", "Get temporary tablespaces.");

        public TemporaryTablespaceListTrl(string location, IConnection conn) : base (location, conn)
        {
            Sql = TemporaryTablespaceSql;
            Name = Description = Global.GetString("Temporary Tablespaces");
        }

        /// <summary>
        /// Both texts select rows with contents = 'TEMPORARY' and sort by name; they differ only in
        /// the user or DBA view.
        /// </summary>
        public static void Init()
        {
            TemporaryTablespaceSql.Add(
                "SELECT tablespace_name FROM user_tablespaces where contents = 'TEMPORARY' ORDER BY 1",
                "Oracle", "7.3", "NONDBA"
            );
            TemporaryTablespaceSql.Add(
                "SELECT tablespace_name FROM dba_tablespaces where contents = 'TEMPORARY' ORDER BY 1",
                "Oracle", "7.3", "DBA"
            );
        }

        /// <summary>
        /// Child locations are built as in the permanent list, so a temporary tablespace gets the
        /// same TablespaceTrl node type.
        /// </summary>
        protected override ITrl CreateTrl(FastRow row)
        {
            return new TablespaceTrl(Location + "/" + TrlParser.Encode(row[0]), Connection);
        }

        #region ITrlImages Members

        public int ImageIndex
        {
            get
            {
                return (int)TrlImages.Tablespace;
            }
        }

        public int SelectedImageIndex
        {
            get
            {
                return ImageIndex;
            }
        }

        public int StateImageIndex
        {
            get
            {
                return (int)StateImages.None;
            }
        }

        #endregion

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get
            {
                return null;
            }
        }

        public string HelpFile
        {
            get
            {
                return null;
            }
        }

        #endregion

        #region ITrlType Members

        /// <summary>
        /// Tablespaces are not placed under a schema, so this reports false like the permanent
        /// list.
        /// </summary>
        public bool InSchema
        {
            get
            {
                return false;
            }
        }

        public string ParentDescription
        {
            get
            {
                return null;
            }
        }

        public string SubFolder
        {
            get
            {
                return null;
            }
        }

        #endregion
    }
}
