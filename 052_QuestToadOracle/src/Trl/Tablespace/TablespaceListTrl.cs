/*
 * Lists the permanent tablespaces from the user or DBA tablespace view and turns each name into a
 * TablespaceTrl child. Fetched rows are wrapped in a DBObjectLiveCache. The interface members give
 * the tablespace image and report that the list belongs to no schema and has no help, parent
 * description or subfolder.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Oracle.Trl.Tablespace;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.Oracle.Trl.Tablespace
{
    public sealed class TablespaceListTrl : SqlTrl, ITrlImages, ITrlHelpTopic, ITrlType
    {
        public TablespaceListTrl(string location, IConnection conn) : base (location, conn)
        {
            Sql = CommonSql.ListTablespaces;
            Name = Description = Global.GetString("Tablespaces");
        }

        /// <summary>
        /// The fetched rows are kept inside a live cache tied to this list.
        /// </summary>
        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }

        /// <summary>
        /// Both texts filter on contents = 'PERMANENT' and sort by name; they differ only in the
        /// user or DBA view they read.
        /// </summary>
        public static void Init()
        {
            CommonSql.ListTablespaces.Add(
                "SELECT tablespace_name FROM user_tablespaces where contents = 'PERMANENT' ORDER BY 1",
                "Oracle", "7.3", "NONDBA"
            );
            CommonSql.ListTablespaces.Add(
                "SELECT tablespace_name FROM dba_tablespaces where contents = 'PERMANENT' ORDER BY 1",
                "Oracle", "7.3", "DBA"
            );
        }

        /// <summary>
        /// The encoded tablespace name is appended as the next location segment, which
        /// TablespaceTrl reads back as the Schema part.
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
        /// Tablespaces are database-wide, so the list reports that it is not inside a schema.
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
