/*
 * Builds the database-browser tree nodes for Oracle directory objects. A filtered list node
 * queries all_directories or dba_directories and creates one DirectoryTrl per row, each addressed
 * by the list location plus "/SYS/" and the encoded directory name. Each directory node expands
 * into fixed children for properties, external tables, grants and the DDL script, each located at
 * its own path plus a suffix. The properties and external-table nodes parse that suffixed URI back
 * to the directory name and bind it as :f1. The static Init methods fill the shared Sql objects
 * with their DBA and NONDBA text variants, and the directory node builds its DROP statement from
 * the parsed name.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Filter;
using Quest.Toad.Oracle.Filter;
using Quest.Toad.Oracle.Trl.DDLScript;
using Quest.Toad.Oracle.Trl.Privileges;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Trl.Directories
{
    #region Directory tree full of nodes and a list panel.

    #region DirectoryListTrl - Folder in Database tree holding list of items.

    /// <summary>
    /// A tree to display a list of Directories in the database
    /// </summary>
    public sealed class DirectoryListTrl : FilteredSqlTrl, ITrlType, ITrlImages, ITrlHelpTopic
    {
        public override Type FilterInfoType
        {
            get { return typeof(Quest.Toad.Oracle.Filter.DirectoryFilterInfo); }
        }


        public DirectoryListTrl(string location, IConnection conn)
            : base(location, conn)
        {
            // Points at the shared static query object, whose text variants are added by Init
            // rather than here.
            this.Sql = ListDirectories;
            this.Name = Global.GetString("Directories");
        }

        /// <summary>
        /// Listed for DBA's or Non-DBA's.  URI's are Db path + /SCHEMA/Schema/XXX
        /// </summary>
        private static Sql ListDirectories = new Sql(typeof(DirectoryListTrl),
                "ListDirectories", "List directories for this instance");

        /// <summary>
        /// Initialization - must be called on startup.
        /// </summary>
        public static void Init()
        {
            // Both variants carry the same Oracle 8.1 tag and differ only in the view:
            // all_directories lists directories the current user can access, and dba_directories
            // lists every directory in the database.
            ListDirectories.Add(
                  @"SELECT {{Count(Start)}} DIRECTORY_NAME, OWNER, DIRECTORY_PATH {{Count(End)}} from sys.all_directories WHERE 1=1 {{Filter}} {{Count(Start)}} order by DIRECTORY_NAME {{Count(End)}}"
                , "Oracle", "8.1"
                , "NONDBA"
            );

            ListDirectories.Add(
                  @"SELECT {{Count(Start)}} DIRECTORY_NAME, OWNER, DIRECTORY_PATH {{Count(End)}} from sys.dba_directories WHERE 1=1 {{Filter}} {{Count(Start)}} order by DIRECTORY_NAME {{Count(End)}}"
                , "Oracle", "8.1"
                , "DBA"
            );
        }

        /// <summary>
        /// Create the child node, and set u hte URI.
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        protected override ITrl CreateTrl(FastRow row)
        {
            // Column 0 is DIRECTORY_NAME, the first item in the select list. Every child URI gets
            // a "/SYS/" segment whatever the OWNER column holds, so a list at location L and
            // directory DATA_DIR give L + "/SYS/" + the encoded form of DATA_DIR.
            return new DirectoryTrl(Location + "/SYS/" + TrlParser.Encode(row[0]), this.Connection);
        }

        protected override object EncapsulateData(object data)
        {
            // Wraps the fetched query data in a DBObjectLiveCache bound to this list node.
            return new DBObjectLiveCache(this, data);
        }


        #region ITrl Members

        /// <summary>
        /// Reports directories as outside any schema, even though child URIs carry a /SYS/ segment.
        /// </summary>
        public bool InSchema
        {
            get { return false; }
        }

        #region ITrlType Members

        public string ParentDescription
        {
            get { return null; }
        }
        #endregion

        #region ITrlSubFolder Members

        /// <summary>
        /// When this trl is expanded it has zero Subfolders
        /// </summary>
        public string SubFolder
        {
            get { return null; }
        }
        #endregion

        #region ITrlImages Members

        public int ImageIndex
        {
            // Must stay equal to DirectoryTrl.ImageIndex so that list and item nodes show the same
            // icon.
            get { return 86; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            // -1 requests no state image.
            get { return -1; }
        }

        #endregion

        #region ITrlHelpTopic Members

        public string HelpTopic
        {
            get { return null; }
        }

        public string HelpFile
        {
            get { return null; }
        }

        #endregion
        #endregion
    }

    #endregion

    #region DirectoryTrl - Folder in Database window holding subfolders and a panel.

    /// <summary>
    /// The subfolder of a directory.  Used to determine which set of tabs
    /// to use when a directory is selected.
    /// </summary>
    sealed class DirectoryTrl : ObjectTrl, ITrlDrop, ITrlSource
    {
        #region Constructors ////////////////////////////////////////////////////////////////

        /// <summary>
        /// The location is the one built by DirectoryListTrl.CreateTrl, and the child nodes derive
        /// their own paths from it.
        /// </summary>
        public DirectoryTrl(string location, IConnection conn)
            : base(location, conn)
        {
        }

        #region ITrl Members

        public override TrlCollection GetTrls()
        {
            // Builds a new collection on every call. Each child's location is this node's location
            // plus a fixed suffix, and DirectoryInfoTrl and DirectoryExternalTablesTrl parse that
            // suffixed path to get the directory name they bind.
            return new TrlCollection(
                //Directory Info

                new DirectoryInfoTrl(Location + "/DIRECTORYINFO", Connection),

                new DirectoryExternalTablesTrl(Location + "/EXTERNALTABLES", Connection),

                // Grants
                new GrantsListTrl(Location + "/GRANTS", Connection),
                // Create Script
                new DDLScriptTrl(Location + "/SCRIPT", Connection)
            );
        }
        #endregion

        public override bool InSchema
        {
            get
            {
                return false;
            }
        }

        public override int ImageIndex
        {
            get { return 86; }
        }

        #endregion

        #region ITrlSource Members

        /// <summary>
        /// Gets the source of the current Directory.  Used on the DDLScript tab.
        /// </summary>
        public string Source
        {
            get
            {
                // Uses the same "/SCRIPT" path as the Script child in GetTrls, so this text
                // matches that tab. A new node is constructed on every read of Source.
                DDLScriptTrl trl = new DDLScriptTrl(Location + "/SCRIPT", Connection);
                return trl.DDLScript;
            }
        }

        /// <summary>
        /// Gets the source of the current Directory.  Used on the DDLScript tab.
        /// </summary>
        public string RecreateSource
        {
            get
            {
                // Recreate and plain source return the same DDL, because this getter only forwards
                // to Source.
                return Source;
            }
        } 
        #endregion

        #region ITrlDrop Members
        /// <summary>
        /// Builds the drop Directory statement.
        /// </summary>
        /// <returns>A statement that will drop the current Directory.</returns>
        public string GetDropSql(object options)
        {


            // Parses this node's own location to recover the directory name as DatabaseObject.
            TrlParser parser = new TrlParser(this);



            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            


            // The name is wrapped in double quotes, so Oracle matches it exactly as stored:
            // DATA_DIR yields DROP DIRECTORY "DATA_DIR". No terminator is appended, and options is
            // ignored.
            builder.Append("DROP DIRECTORY \"");
            builder.Append(parser.DatabaseObject);
            builder.Append("\"");
            

            return builder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            // Null means that dropping a directory involves no further objects.
            return null;
        }
        #endregion
    }
    #endregion

    #region DirectoryExternalTables

    /// <summary>
    /// Tree subfolder for a Directory.  Holds information and a panel.
    /// </summary>
    sealed class DirectoryExternalTablesTrl : SqlTrl, ITrlShowExtended, ITrlShow
    {
        #region Constructors ///////////////////////////////////////////////////////////////

        public DirectoryExternalTablesTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            this.Sql = DirectoryExternalTables;
            // The URI ends in "/EXTERNALTABLES", and the parser yields the directory name from it.
            // That one value is the only parameter, although :f1 appears in both UNION arms.
            TrlParser t = new TrlParser(uri);
            this.Parameters = new object[] { t.DatabaseObject };
            this.Name = Global.GetString("External Tables");
        }

        #endregion

        #region Running SQL ///////////////////////////////////////////////////////////////
        private static Sql DirectoryExternalTables =
                     new Sql(typeof(DirectoryExternalTablesTrl),
                             "DirectoryExternalTables",
                             "Get external tables for a Directory");


        /// <summary>
        /// The first arm lists tables whose default directory is this one. The second arm lists one
        /// row per location file stored in it, tagged 'File: ' plus the file name. Because UNION
        /// drops duplicate rows, a table with default directory D and file a.csv in D gives exactly
        /// two rows.
        /// </summary>
        private static string GetDirectoryExternalTablesNoDba =
@"select owner ""Table Owner"", table_name ""Table Name"", 'Default Directory for Table' ""Parameter""
  from ALL_EXTERNAL_TABLES
  where default_directory_name = :f1
  union
  select owner ""Table Owner"", table_name ""Table Name"", 'File: ' || location ""Parameter""
  from ALL_EXTERNAL_LOCATIONS
  where directory_name = :f1
";

        /// <summary>
        /// Same shape as the non-DBA query, but it reads the DBA_ views so that it covers every
        /// owner.
        /// </summary>
        private static string GetDirectoryExternalTablesDba =
    @"select owner ""Table Owner"", table_name ""Table Name"", 'Default Directory for Table' ""Parameter""
  from DBA_EXTERNAL_TABLES
  where default_directory_name = :f1
  union
  select owner ""Table Owner"", table_name ""Table Name"", 'File: ' || location ""Parameter""
  from DBA_EXTERNAL_LOCATIONS
  where directory_name = :f1
";

        /// <summary>
        /// Initializer.
        /// </summary>
        public static void Init()
        {
            DirectoryExternalTables.Add(GetDirectoryExternalTablesNoDba
                , "Oracle", "8.1", "NONDBA");

            DirectoryExternalTables.Add(GetDirectoryExternalTablesDba
                , "Oracle", "8.1", "DBA");
        }

        protected override object EncapsulateData(object data)
        {
            return new DBObjectLiveCache(this, data);
        }
        #endregion

        #region ITrlShow Members


        public Control Show(Control previous)
        {
            // Reuses the previous panel only when it is already a grid view; any other control, or
            // null, causes a new grid. Either way the grid is rebound to this node.
            BaseGridViewControl gridViewControl = previous as BaseGridViewControl;

            if (gridViewControl == null)
            {
                gridViewControl = new BaseGridViewControl();
            }

            gridViewControl.Trl = this;

            return gridViewControl;
        }

        Control ITrlShow.Show()
        {
            // Passing null means the explicit interface call always gets a fresh grid.
            return Show(null);
        }

        #endregion
    }
    #endregion

    #region DirectoryInfo
    /// <summary>
    /// Tree subfolder for a Directory.  Holds information and a panel.
    /// </summary>
    public sealed class DirectoryInfoTrl : SqlTrl, ITrlShowExtended, ITrlShow
    {

        #region Constructors ///////////////////////////////////////////////////////////////

        public DirectoryInfoTrl(string uri, IConnection conn)
            : base(uri, conn)
        {
            this.Sql = DirectoryInfo;
            TrlParser t = new TrlParser(uri);
            // The node's URI ends in "/DIRECTORYINFO", and the parsed directory name becomes the
            // :f1 value.
            this.Parameters = new object[] { t.DatabaseObject };
            this.Name = Global.GetString("Properties");
        }

        #endregion

        #region Running SQL ///////////////////////////////////////////////////////////////
        private static Sql DirectoryInfo =
                     new Sql(typeof(DirectoryInfoTrl),
                             "DirectoryInfo",
                             "Get information for a Directory");

        /// <summary>
        /// {0} is filled with ALL or DBA by Init through string.Format, for example
        /// sys.ALL_DIRECTORIES and sys.ALL_OBJECTS. The join on owner, name and object_type
        /// 'DIRECTORY' picks up the created and last-DDL times. The text must stay free of other
        /// braces or Format would fail.
        /// </summary>
        private static string GetDirecctoryInfo =
@"Select d.directory_name ""Directory Name"", d.directory_path ""Directory Path"", 
        o.created ""Date Created"" , o.last_ddl_time ""Last Altered"" 
 from   sys.{0}_DIRECTORIES d,  sys.{0}_OBJECTS o 
 where  o.OWNER = d.OWNER 
 and    o.OBJECT_NAME = d.directory_name 
 and    o.object_type = 'DIRECTORY'
 and    d.directory_name = :f1";
        /// <summary>
        /// Initializer.
        /// </summary>
        public static void Init()
        {
            DirectoryInfo.Add(
                string.Format(GetDirecctoryInfo, "ALL")
                , "Oracle", "8.1", "NONDBA");

            DirectoryInfo.Add(
                string.Format(GetDirecctoryInfo, "DBA")
                , "Oracle", "8.1", "DBA");
        }
        #endregion

        #region ITrlShow Members

        public Control Show(Control previous)
        {
            // CheckControl decides whether the previous panel can be reused, and the result is
            // then rebound to this node.
            BasePropertyViewControl pvc = BasePropertyViewControl.CheckControl(this
                , previous);

            pvc.Trl = this;

            return pvc;
        }

        Control ITrlShow.Show()
        {
            return Show(null);
        }

        #endregion
    }
    #endregion
    #endregion
}
