/*
 * Represents one view as a tree node, with its child tabs, source DDL, drop and rename SQL,
 * cloning and dependency lookups. Parser.Extra[0] holds the view owner and is used in every
 * owner-scoped query. GetTrlSource reads the stored view text and, as a side effect, fills the
 * cached body and column list that ViewBody and ViewColumns read lazily. For a materialized view
 * it also appends ALTER and COMMENT statements built from ViewData. Init fills the shared
 * permission query that ViewUserPermissions runs.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.Parser;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.SAP.Trl.SA.Column;
using Quest.Toad.SAP.Trl.SA.Dependency;
using Quest.Toad.SAP.Trl.SA.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml.Linq;

namespace Quest.Toad.SAP.Trl.SA.View {
    public sealed class ViewTrl : BaseDatabaseObjectWithSourceTrl, ITrlColumnList, ITrlDrop, ITrlRename, ICloneable, ITrlDependencies, ISupportScheduleJob {
        private string _subFolder;
        /// <summary>
        /// Starts empty; ViewBody reruns GetTrlSource while it is empty, so a view with no stored
        /// text is queried again on each read.
        /// </summary>
        private string _viewBody;
        /// <summary>
        /// Stays null until the text of a materialized view yields a parenthesised column list, so
        /// ViewColumns returns null for other views.
        /// </summary>
        private string _viewColumns;

        public ViewTrl(string database, string viewName, string owner, object viewData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ViewTrl), database, viewName, owner, viewData, conn), conn) {
            // Any other data leaves ViewData null, and the view is then handled as not
            // materialized.
            if (viewData is ViewData) {
                ViewData = (ViewData)viewData;
            }
            _viewBody = string.Empty;
        }

        /// <summary>
        /// The two placeholders take the view name and then the owner, in the order
        /// ViewUserPermissions passes them. Each privilege column maps G to 2, Y to 1 and anything
        /// else to 0, and MAX keeps the strongest value per grantee, so rows with Y and G give 2.
        /// user_group is Y when the grantee has GROUP authority and N otherwise.
        /// </summary>
        public static void Init() {
            var sbSql = new System.Text.StringBuilder();
            sbSql.AppendLine("SELECT  ");
            sbSql.AppendLine("T.table_name as name,user_name(T.creator) as owner,E.user_name,  ");
            sbSql.AppendLine("IFNULL( A.auth, 'N', 'Y' ) AS user_group,  ");
            sbSql.AppendLine("MAX( IF P.selectauth = 'G' THEN 2 ELSE ( IF P.selectauth = 'Y' THEN 1 ELSE 0 ENDIF ) ENDIF ) AS 'select',  ");
            sbSql.AppendLine("MAX( IF P.insertauth = 'G' THEN 2 ELSE ( IF P.insertauth = 'Y' THEN 1 ELSE 0 ENDIF ) ENDIF ) AS 'insert',  ");
            sbSql.AppendLine("MAX( IF P.deleteauth = 'G' THEN 2 ELSE ( IF P.deleteauth = 'Y' THEN 1 ELSE 0 ENDIF ) ENDIF ) AS 'delete',  ");
            sbSql.AppendLine("MAX( IF P.updateauth = 'G' THEN 2 ELSE ( IF P.updateauth = 'Y' THEN 1 ELSE 0 ENDIF ) ENDIF ) AS 'update'  ");
            sbSql.AppendLine("FROM SYS.SYSTABLEPERM P JOIN SYS.SYSUSER E ON E.user_id = P.grantee  ");
            sbSql.AppendLine("LEFT OUTER JOIN SYS.SYSUSERAUTHORITY A ON A.user_id = P.grantee AND A.auth = 'GROUP'  ");
            sbSql.AppendLine("JOIN SYS.SYSTAB T ON T.table_id = P.stable_id JOIN SYS.SYSUSER U ON U.user_id = T.creator  ");
            sbSql.AppendLine("WHERE T.table_name = {{StringQuote(?)}} AND U.user_name = {{StringQuote(?)}}  ");
            sbSql.AppendLine("GROUP BY T.creator,T.table_name,E.user_name, user_group  ");
            sbSql.AppendLine("ORDER BY E.user_name; ");
            SqlViewUserPermission.Add(sbSql.ToString(), "IQ", "15.0.0");
            SqlViewUserPermission.Add(sbSql.ToString(), "SQLAnywhere", "9.0.0");
        }

        #region ITrl Members
        public override TrlCollection GetTrls() {
            // Each tab goes to index 0, so the final order is columns, data, view info, then on
            // Sybase providers dependency before permission, then the base children.
            TrlCollection trlCollection = base.GetTrls();
            if (Connection.Provider is SybaseProvider) {
                trlCollection.Insert(0, PermissionInfoTab.CreateTrl(this, Connection)); //Permission tab...
                trlCollection.Insert(0, DependInfoTab.CreateTrl(this, Connection)); //Depedency tab...
            }
            trlCollection.Insert(0, ViewInfoTab.CreateTrl(this, Connection)); //ViewInfo
            trlCollection.Insert(0, TableDataTab.CreateTrl(Location + "/DATA", Connection));
            trlCollection.Insert(0, new ColumnListTrl(Parser.Schema, Parser.DatabaseObject, Parser.Extra[0], "VIEW", Connection, CommonSql.SqlListViewColumns));
            return trlCollection;
        }

        public override int ImageIndex {
            get { return 115; }
        }

        public ViewData ViewData { get; set; }

        public ITrl ViewPermissions {
            get { return ObjectPermissionsTabTrl.CreateTrl(this, Connection); }
        }

        public SybaseShowTrl ViewUserPermissions {
            get {
                // A new uncached tab is built on each read, so its results are never reused.
                SybaseShowTrl showTrl = new SybaseShowTrlNoCache(Location + "/USERVIEWPERMISSIONS", Connection);
                showTrl.Name = "Properties";
                showTrl.Sql = SqlViewUserPermission;
                showTrl.Parameters = new object[] { Name, Parser.Extra[0] };
                return showTrl;
            }
        }

        public override string Description {
            get { return Global.GetString("View - ") + Parser.DatabaseObject; }
        }

        public bool IsSystemView { get; set; }

        /// <summary>
        /// A system view always reports the System Views folder and ignores any value that was set.
        /// </summary>
        public override string SubFolder {
            get {
                if (IsSystemView) {
                    return Global.GetString("System Views");
                } else {
                    return _subFolder;
                }
            }
            set {
                _subFolder = value;
            }
        }
        public string ViewBody {
            get {
                if (string.IsNullOrEmpty(_viewBody)) {
                    GetTrlSource();
                }
                return _viewBody;
            }
        }
       
        public string ViewColumns {
            get {
                if (_viewColumns == null)
                    GetTrlSource();
                return _viewColumns;
            }
        }

        /// <summary>
        /// Doubles single quotes so the value fits inside a quoted SQL literal: O'Neil becomes
        /// O''Neil, and null stays null.
        /// </summary>
        private static string EscapeLiteral(string value) {
            return value == null ? null : value.Replace("'", "''");
        }

        protected override string GetTrlSource() {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            // Each returned row is appended on its own line, so text split across several rows is
            // joined with line breaks.
            using (IDataReader reader = Connection.Query(string.Format("select viewtext from sys.sysviews where vcreator = '{0}' and viewname = '{1}'", EscapeLiteral(Parser.Extra[0]), EscapeLiteral(Name)))) {
                while (reader.Read()) {
                    string value = reader.GetString(0);
                    sb.AppendLine(value);
                }
            }

            // ViewData may be null here. The constructor leaves it null when it is given something
            // other than a ViewData, and such a view is treated as not materialized.
            if (ViewData != null && ViewData.IsMaterializedView) {
                // Finds the column list and the start of the select in the raw text, using token
                // offsets directly as indices into it.
                string text = sb.ToString();
                var selectStart = -1;
                var columnStart = -1;
                var columnEnd = -1;

                //Get the columns
                var parser = ((SybaseConnection)Connection).Parser;
                // Within a chunk, the last ( and ) seen before the first select win; break leaves
                // only the token loop, so a later chunk can still overwrite all three offsets.
                foreach (var chunk in parser.Chunks(text)) {
                    var parse = chunk.XParseInfo();
                    var items = from item in parse.Descendants("TOKEN")
                                select new { value = item.Attribute("value").Value,  offset = item.Attribute("offset").Value };
                    foreach (var item in items) {
                        if(item.value.Equals("(")) {
                            // int.Parse throws FormatException if an offset attribute is not
                            // numeric.
                            columnStart = int.Parse(item.offset);
                        }
                        if (item.value.Equals(")")) {
                            columnEnd = int.Parse(item.offset);
                        }
                        if (item.value.Equals("select",StringComparison.InvariantCultureIgnoreCase)) {
                            selectStart = int.Parse(item.offset);
                            break;
                        }

                    }
                }
                // For create materialized view v (a, b) as select ..., the substring runs from (
                // up to the ), and trimming leaves a, b; a ( at offset 0, or a ) that comes before
                // it, leaves the column list unset.
                if (columnStart > 0 && columnEnd > columnStart && !string.IsNullOrEmpty(text)) {
                    this._viewColumns = text.Substring(columnStart, columnEnd - columnStart).TrimStart('(').TrimEnd(')').Trim();
                }

                if (selectStart >= 0) {
                    // The body runs from select to the end of the stored text; the ALTER and
                    // COMMENT lines below are appended only to sb, so ViewBody never contains
                    // them.
                    _viewBody = text.Substring(selectStart, text.Length - selectStart);
                }

                var viewOwner = Parser.Extra[0];
                //Disabling of materialized view
                if (!ViewData.Enabled) {
                    sb.AppendLine($"ALTER MATERIALIZED VIEW \"{viewOwner}\".\"{Name}\" DISABLE");
                }

                //Use in optimization
                if (ViewData.IsUseInOptimization) {
                    // Exactly one of the two optimization statements is always appended.
                    sb.AppendLine($"ALTER MATERIALIZED VIEW \"{viewOwner}\".\"{Name}\" ENABLE use in optimization");
                } else if (!ViewData.IsUseInOptimization) {
                    sb.AppendLine($"ALTER MATERIALIZED VIEW \"{viewOwner}\".\"{Name}\" DISABLE use in optimization");
                }

                //Percentage Free
                if (ViewData.PercentageFree != -1) {
                    // A value of -1 adds no PCTFREE line; a value of 10 appends ADD PCTFREE 10.
                    sb.AppendLine($"ALTER MATERIALIZED VIEW \"{viewOwner}\".\"{Name}\" ADD PCTFREE {ViewData.PercentageFree}");
                }

                //Remarks..
                var comment = ViewData.Comment;
                if (!string.IsNullOrEmpty(comment)) {
                    // Quotes in the remark are doubled so the literal stays intact.
                    sb.AppendLine($"COMMENT ON MATERIALIZED VIEW \"{viewOwner}\".\"{Name}\" IS '{EscapeLiteral(comment)}'");
                }
            } else {
                // A plain view's body is the whole trimmed text, and its column cache is left
                // untouched.
                _viewBody = sb.ToString().Trim();
            }

            return sb.ToString().Trim();
        }

        public TrlCollection GetColumnTrls() {
            // Unlike the column tab in GetTrls, this list is built without an explicit query
            // argument.
            var columnList = new ColumnListTrl(Parser.Schema, Parser.DatabaseObject, Parser.Extra[0], "VIEW", Connection);
            return columnList.GetTrls();
        }

        public string GetDropSql(object options) {
            var builder = new AseSqlBuilder(Connection) { Batch = false };
            builder.DropView(this);
            return builder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options) { return null; }

        public string GetRenameSQL(string newName) {
            // The rename runs as a batch, preceded by a Use of the view's database.
            var builder = new AseSqlBuilder(Connection) { Batch = true };
            builder.Use(Parser.Schema).RenameObject(Name, newName);
            return builder.ToString();
        }

        public ITrl GetRenamedTrl(string newName) {
            // Parser.Schema serves as the database argument, and the same ViewData instance
            // carries over to the renamed node.
            return new ViewTrl(Parser.Schema, newName, Parser.Extra[0], ViewData, Connection);
        }

        public bool IsSupportScheduleJob() {
            return true;
        }

        public object Clone() {
            // The clone shares this node's ViewData reference; IsSystemView and the subfolder are
            // not carried over.
            return new ViewTrl(Parser.Schema, Name, Parser.Extra[0], ViewData, Connection);
        }
        public ObjectDependencyTrl DependUsesTrl {
            get { return new ObjectDependencyTrl(this, Connection, ObjDependency.View, DependencyType.DependUses); }
        }

        public ObjectDependencyTrl DependUsedByTrl {
            get { return new ObjectDependencyTrl(this, Connection, ObjDependency.View, DependencyType.DependUsedBy); }
        }

        public TrlCollection GetDependUses() {
            // Each call builds a new dependency node and queries through it.
            return DependUsesTrl.GetDependences();
        }

        public TrlCollection GetDependUsedBy() {
            return DependUsedByTrl.GetDependences();
        }
        #endregion
        /// <summary>
        /// Shared by all instances and filled by Init.
        /// </summary>
        private static readonly Sql SqlViewUserPermission = new Sql(typeof(bool), "SqlViewUserPermission", "List user's permission of current view");
    }
}
