/*
 * Represents one view and supplies what the browser shows for it. This covers the child tabs, its
 * source text, the drop and rename scripts, and its dependency nodes. The source comes from
 * `sp_helptext` and is rebuilt line by line. The rename script reuses that source: it drops the
 * view and recreates it under the new name from the formatted select body. `ViewData` and the
 * owner passed to the constructor are kept for the renamed node and the generated SQL.
 */
using Quest.Toad.Db;
using Quest.Toad.Formatting;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using Quest.Toad.SAP.Trl.ASE.Dependency;

namespace Quest.Toad.SAP.Trl.ASE.View
{
    public sealed class ViewTrl : BaseDatabaseObjectWithSourceTrl, ITrlColumnList, ITrl, ITrlDrop, ITrlDependencies
    {
        private string _subFolder;
        /// <summary>
        /// Owner as given to the constructor; the rename script uses it for both the drop and the
        /// create.
        /// </summary>
        private string m_owner;
        private ViewData m_ViewData;

        public ViewData ViewData
        {
            get { return m_ViewData; }
        }

        public ViewTrl(string database, string viewName, string owner, object viewData, IConnection conn) :
            base(TrlStrings.CreateNewStringTrl(typeof(ViewTrl), database, viewName, owner, viewData, conn), conn)
        {
            m_owner = owner;
            // A hard cast, so `viewData` must be a `ViewData` or null. `GetObjectTrl` passes null,
            // which leaves `ViewData` null.
            m_ViewData = (ViewData)viewData;
        }


        /// <summary>
        /// Tabs are inserted at the front, so the last insert ends up first. The base returns
        /// [Source]. For a Sybase provider this becomes [Permissions, Dependencies, Source]. After
        /// the three inserts at 0, the final order is [Columns, Data, Info, Permissions,
        /// Dependencies, Source]; without Sybase it is [Columns, Data, Info, Source].
        /// </summary>
        public override TrlCollection GetTrls()
        {
            TrlCollection trls = base.GetTrls();
            if (Connection.Provider is SybaseProvider)
            {
                trls.Insert(0, PermissionInfoTab.CreateTrl(this, Connection));
                trls.Insert(1, new ViewDependencyTrl(Location + "/FULLDEPENDENCES", Connection) { ViewTrl = this });
            }
            trls.Insert(0, ViewInfoTab.CreateTrl(this, Connection));
            trls.Insert(0, TableDataTab.CreateTrl(Location + "/DATA", Connection));
            // `Parser.Extra[0]` is read without a length check, so this node needs an owner
            // segment in its location.
            trls.Insert(0, new Column.ColumnListTrl(Parser.Schema, Parser.DatabaseObject, Parser.Extra[0], "VIEW", Connection, CommonSql.SqlListViewColumns));

            return trls;
        }

        public override int ImageIndex
        {
            get
            {
                return 115;
            }
        }

        public ITrl ViewPermissions
        {
            get
            {
                return ObjectPermissionsTabTrl.CreateTrl(this, Connection);
            }
        }

        #region ITrl Members

        public override string Description
        {
            get
            {
                return Global.GetString("View - ") + Parser.DatabaseObject;
            }
        }

        #endregion

        public bool IsSystemView { get; set; }

        public int ViewID { get; set; }


        /// <summary>
        /// When `IsSystemView` is true, the getter returns the "System Views" folder whatever was
        /// last set. The stored value is returned only for non-system views.
        /// </summary>
        public override string SubFolder
        {
            get
            {
                if (IsSystemView)
                {
                    return Global.GetString("System Views");
                }
                return _subFolder;
            }
            set
            {
                _subFolder = value;
            }
        }

        #region base class overrides

        /// <summary>
        /// Overrides the base version to query on the foreground connection instead of a borrowed
        /// background one. `CheckForegroundConnection` first switches that connection to
        /// `Parser.Schema`. Name and owner are quote-escaped before they go into the `sp_helptext`
        /// call.
        /// </summary>
        protected override string GetTrlSource()
        {
            StringBuilder definition = new StringBuilder();
            CheckForegroundConnection();

            using (IDataReader reader = Parser.Extra != null && Parser.Extra.Length > 0
                ? Connection.Query(string.Format("exec sp_helptext '{0}.{1}'", EscapeLiteral(Parser.Extra[0]), EscapeLiteral(Name)))
                : Connection.Query(string.Format("exec sp_helptext '{0}'", EscapeLiteral(Name))))
            {
                // Moves past the first result set, so only the rows of the second are read as
                // source text.
                reader.NextResult();
                while (reader.Read())
                {
                    string temp = reader.GetString(0);
                    // A line that opens with "create view" (case-insensitive) is preceded by a
                    // line break, so a new definition starts on its own line.
                    if (temp.StartsWith("create view", System.StringComparison.InvariantCultureIgnoreCase))
                    {
                        definition.AppendLine();
                    }
                    // Leading and trailing whitespace runs are each collapsed to one space, and
                    // the lines are then joined with no separator. For example, "   from t  "
                    // becomes " from t ", and "select a" then "from t" would join as "select afrom
                    // t".
                    bool frontSpace = temp.StartsWith(" ");
                    bool endSpace = temp.EndsWith(" ");
                    if (frontSpace)
                    {
                        temp = " " + temp.TrimStart();
                    }
                    if (endSpace)
                    {
                        temp = temp.TrimEnd() + " ";
                    }
                    definition.Append(temp);
                }
            }

            return definition.ToString().Trim();
        }

        #endregion

        #region ITrlColumnList Members

        /// <summary>
        /// Builds a fresh column list without the extra SQL argument used in `GetTrls`. Like that
        /// method, it needs `Parser.Extra[0]`.
        /// </summary>
        public TrlCollection GetColumnTrls()
        {
            return new Column.ColumnListTrl(Parser.Schema, Parser.DatabaseObject, Parser.Extra[0], "VIEW", Connection).GetTrls();
        }

        #endregion

        #region ITrlDrop Members

        /// <summary>
        /// `Batch` is false here, while the rename script sets it to true; `options` is not read.
        /// </summary>
        public string GetDropSql(object options)
        {
            AseSqlBuilder builder = new AseSqlBuilder(Connection) { Batch = false };
            builder.DropView(this);
            return builder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        #endregion

        #region ITrlRename Members

        //Create command for rename action
        public string GetRenameSQL(string newName)
        {
            // The script switches to the view's database first, so the drop and create target it.
            AseSqlBuilder builder = new AseSqlBuilder(Connection) { Batch = true };
            builder.Use(Parser.Schema);

            CurrentUserTrl curUser = new CurrentUserTrl(Parser.Schema, Connection);

            //Check current user who execute script
            string loginUser = curUser.GetTrls()[0].Name;

            // The first row of the current-user query is compared with the view owner in
            // `Extra[0]`. When they differ, a `setuser` for the owner plus the batch terminator is
            // added, so the following drop and create run as that user. This needs at least one
            // row from `CurrentUserTrl`.
            if (!loginUser.Equals(Parser.Extra[0]))
            {
                builder.AppendLine(string.Format("setuser '{0}'", EscapeLiteral(Parser.Extra[0]))).AppendLine(Connection.BatchTerminator);
            }
            builder.DropView(m_owner, Name);
            // The source must be read before the view is dropped; this is done while building the
            // script, so it happens before anything executes.
            string indent = ((ITrlSource)this).Source;
            // Keeps only the text from the first whole-word "select", dropping the old "create view" header.
            // If no select is found, the whole source is used.
            Match selectMatch = Regex.Match(indent, @"\bselect\b", RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
            int indx = selectMatch.Success ? selectMatch.Index : -1;
            if (indx >= 0)
            {
                indent = indent.Substring(indx, indent.Length - indx);
            }

            //Formatter for text
            string trimmedReindent = SqlFormatter.FormatText(((Connection)Connection).Parser, indent).Trim();

            //Create new view
            builder.CreateView(m_owner, newName, trimmedReindent, false);

            return builder.ToString();
        }




        //after execution rename action generate new trl
        public ITrl GetRenamedTrl(string newName)
        {
            // Builds the replacement node for the renamed view in the same database and owner, and
            // passes on the existing `ViewData`.
            return new ViewTrl(Parser.Schema, newName, Parser.Extra[0], ViewData, Connection);
        }

        /// <summary>
        /// Creates a node with no `ViewData`, so `ViewData` is null for nodes made this way.
        /// </summary>
        public static ViewTrl GetObjectTrl(IConnection conn, string databaseName, string name, string owner)
        {
            return new ViewTrl(databaseName, name, owner, null, conn);
        }

        #endregion
        #region dependency support

        /// <summary>
        /// A new `ObjectDependencyTrl` is created on every read, and
        /// `GetDependUses`/`GetDependUsedBy` query through it each time.
        /// </summary>
        public ObjectDependencyTrl DependUsesTrl
        {
            get
            {
                return new Quest.Toad.SAP.Trl.ASE.Dependency.ObjectDependencyTrl(this, Connection, Quest.Toad.SAP.Trl.ASE.Dependency.ObjDependency.View, Quest.Toad.SAP.Trl.ASE.Dependency.DependencyType.DependUses);
            }
        }

        public ObjectDependencyTrl DependUsedByTrl
        {
            get
            {
                return new Quest.Toad.SAP.Trl.ASE.Dependency.ObjectDependencyTrl(this, Connection, Quest.Toad.SAP.Trl.ASE.Dependency.ObjDependency.View, Quest.Toad.SAP.Trl.ASE.Dependency.DependencyType.DependUsedBy);
            }
        }

        public TrlCollection GetDependUses()
        {
            return DependUsesTrl.GetDependences();
        }

        public TrlCollection GetDependUsedBy()
        {
            return DependUsedByTrl.GetDependences();
        }
        #endregion
    }
}
