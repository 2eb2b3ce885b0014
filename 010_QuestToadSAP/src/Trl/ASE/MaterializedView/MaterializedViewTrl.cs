/*
 * Represents one materialized view: its child tabs, its source text, and the SQL to drop or rename
 * it. The source is read with sp_helptext and put after a fixed block of session settings. Rename
 * first drops the view and then rebuilds it from its own CREATE statement with the name replaced.
 * When no such statement is found, it falls back to creating a view from the text after the first
 * "select". Parser.Extra[0] is used as the owner in several places, and Parser.Schema as the
 * database.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quest.Toad.SAP.Trl.Base;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Tabs = Quest.Toad.SAP.Trl.ASE.Tabs;
using Dependency = Quest.Toad.SAP.Trl.ASE.Dependency;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Formatting;

namespace Quest.Toad.SAP.Trl.ASE.MaterializedView
{
    public sealed class MaterializedViewTrl : BaseDatabaseObjectWithSourceTrl, ITrlColumnList, ITrlDrop, ITrlDependencies
    {
        /// <summary>
        /// Owner passed to the constructor, used to qualify the new name in GetRenameSQL.
        /// </summary>
        private string m_owner;
        private MaterializedViewData m_MaterializedViewData;

        public MaterializedViewTrl(string database, string viewName, string owner, object materializedViewData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(MaterializedViewTrl), database, viewName, owner, materializedViewData, conn), conn)
        {
            m_owner = owner;
            // A null argument leaves the field null, and an object of another type makes this cast
            // throw InvalidCastException.
            m_MaterializedViewData = (MaterializedViewData)materializedViewData;
        }

        #region Utils

        public override TrlCollection GetTrls()
        {
            TrlCollection allTrls = new TrlCollection();
            allTrls.Add(Tabs.MaterializedViewInfoTab.CreateTrl(this, Connection));
            // The data tab is addressed by this view's Location with "/MVDATA" appended.
            allTrls.Add(Tabs.TableDataTab.CreateTrl(Location + "/MVDATA", Connection));
            allTrls.Add(Tabs.SourceTab.CreateTrl(this, Connection));
            return allTrls;
        }

        public override int ImageIndex
        {
            get { return 277; }
        }

        public ITrl ViewPermissions
        {
            get { return Tabs.ObjectPermissionsTabTrl.CreateTrl(this, Connection); }
        }

        public override string Description
        {
            get { return Global.GetString("Materialized View - ") + Parser.DatabaseObject; }
        }

        public bool IsSystemView
        {
            get;
            set;
        }

        public int ViewID
        {
            get;
            set;
        }

        /// <summary>
        /// Doubles single quotes so a name can sit inside a quoted literal, for example a'b becomes
        /// a''b. Null is returned unchanged.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }
        #endregion

        #region TrlSource

        /// <summary>
        /// The result always starts with four set statements, each followed by the connection's
        /// batch terminator. With a terminator of "go" it starts "Set ansinull on\r\ngo\r\nset
        /// arithabort on\r\ngo\r\n". When no row holds the CREATE text, only this prefix is
        /// returned.
        /// </summary>
        protected override string GetTrlSource()
        {
            CheckForegroundConnection();

            string str = string.Empty;
            str = string.Format("Set ansinull on\r\n{0}\r\nset arithabort on\r\n{0}\r\nset arithignore off\r\n{0}\r\nset string_rtruncation on\r\n{0}\r\n", Connection.BatchTerminator);

            List<FastTable> tables = new List<FastTable>();
            CommandResult comResult = new CommandResult(Connection);
            // When Parser.Extra holds an owner, sp_helptext gets owner.name, otherwise just the
            // name. Both parts are quote-escaped first.
            if (Parser.Extra != null && Parser.Extra.Length > 0)
            {
                tables = ((ToadDataAdapter)Connection.Adapter(string.Format(@"exec sp_helptext '{0}.{1}'", EscapeLiteral(Parser.Extra[0]), EscapeLiteral(Name)))).Fill(comResult);
            }
            else
            {
                tables = ((ToadDataAdapter)Connection.Adapter(string.Format(@"exec sp_helptext '{0}'", EscapeLiteral(Name)))).Fill(comResult);
            }

            bool bSourceFound = false;
            // The search runs table by table, then column by column, then row by row. The first
            // cell containing "create materialized view" in any case starts the source, and every
            // later row of that same column is appended. The three checks of bSourceFound stop all
            // the loops after the first match.
            for (int i = 0; i < tables.Count; ++i)
            {
                for (int j = 0; j < tables[i].Columns.Count; ++j)
                {
                    for (int k = 0; k < tables[i].Rows.Count; ++k)
                    {
                        if (tables[i].Rows[k][j].ToString().ToLower().IndexOf("create materialized view") > -1)
                        {
                            str += tables[i].Rows[k][j].ToString();
                            for (int l = k + 1; l < tables[i].Rows.Count; ++l)
                            {
                                str += tables[i].Rows[l][j].ToString();
                            }
                            bSourceFound = true;
                            break;
                        }
                    }
                    if (bSourceFound)
                        break;
                }
                if (bSourceFound)
                    break;
            }
            
            return str;
        }

        #endregion
        /// <summary>
        /// Lists the columns with Parser.Extra[0] as owner and the "VIEW" object kind.
        /// </summary>
        public TrlCollection GetColumnTrls()
        {
            return new Column.ColumnListTrl(Parser.Schema, Parser.DatabaseObject, Parser.Extra[0], "VIEW", Connection).GetTrls();
        }

        /// <summary>
        /// Batch is off, so the builder output is a single drop script.
        /// </summary>
        public string GetDropSql(object options)
        {
            AseSqlBuilder builder = new AseSqlBuilder(Connection);
            builder.Batch = false;
            builder.DropMaterializedView(this);
            return builder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }

        /// <summary>
        /// Builds a batch that switches to the database, runs setuser for the owner when the
        /// current user is someone else, drops the view and then recreates it under newName. The
        /// source comes from the ITrlSource.Source of this object.
        /// </summary>
        public string GetRenameSQL(string newName)
        {
            AseSqlBuilder builder = new AseSqlBuilder(Connection);
            builder.Batch = true;
            builder.Use(Parser.Schema);

            // The current user name is taken from the first entry of CurrentUserTrl and compared
            // case-sensitively with the owner in Parser.Extra[0].
            User.CurrentUserTrl sysUserTrl = new User.CurrentUserTrl(Parser.Schema, Connection);
            string sysUsername = sysUserTrl.GetTrls()[0].Name;
            if (!sysUsername.Equals(Parser.Extra[0]))
            {
                builder.AppendLine(string.Format("setuser '{0}'", EscapeLiteral(Parser.Extra[0]))).AppendLine(Connection.BatchTerminator);
            }

            builder.DropMaterializedView(this);
            string source = ((ITrlSource)this).Source;
            // The materialized view is recreated from its own CREATE statement with the old name
            // replaced by the new one, so its materialization options are kept.
            int createIndex = source.IndexOf("create materialized view", StringComparison.InvariantCultureIgnoreCase);
            if (createIndex >= 0)
            {
                // Worked example: for "create materialized view dbo.mv1 as select ..." the trimmed
                // rest is "dbo.mv1 as select ...". The first space ends the old name, so rest
                // becomes " as select ...". With newName mv2 and owner dbo, the line is "create
                // materialized view dbo.mv2 as select ...". If no delimiter follows the name, rest
                // is empty.
                string rest = source.Substring(createIndex + "create materialized view".Length).TrimStart();
                int nameEnd = rest.IndexOfAny(new char[] { ' ', '\t', '\r', '\n', '(' });
                rest = nameEnd >= 0 ? rest.Substring(nameEnd) : string.Empty;
                ITrlScheme scheme = Connection.Scheme;
                string quotedName = scheme.NeedsQuoteInSql(Connection, newName) ? scheme.Quote(Connection, newName, true) : newName;
                // Owner and name are each quoted only when the scheme says they need it. An empty
                // owner leaves the bare name.
                string qualifiedName = string.IsNullOrEmpty(m_owner) ? quotedName : (scheme.NeedsQuoteInSql(Connection, m_owner) ? scheme.Quote(Connection, m_owner, true) : m_owner) + "." + quotedName;
                builder.AppendLine("create materialized view " + qualifiedName + rest).AppendLine(Connection.BatchTerminator);
                return builder.ToString();
            }
            // Fallback when no CREATE statement is found: the text from the first "select" on is
            // formatted and passed to CreateView. If there is no "select", the whole source is
            // used.
            int index = source.IndexOf("select", StringComparison.InvariantCultureIgnoreCase);
            if (index >= 0)
            {
                source = source.Substring(index, source.Length - index);
            }
            string sql = SqlFormatter.FormatText(((Db.Connection)Connection).Parser, source).Trim();
            builder.CreateView(m_owner, newName, sql, false);
            return builder.ToString();
        }

        public ITrl GetRenamedTrl(string newName)
        { 
            // Parser.Schema goes in as the database and Parser.Extra[0] as the owner. The new
            // object is given the same MaterializedViewData reference as this one.
            return new MaterializedViewTrl(this.Parser.Schema, newName, this.Parser.Extra[0], this.MaterializedViewData, this.Connection);
        }



        #region Dependency
        /// <summary>
        /// Both dependency properties create a new ObjectDependencyTrl on each read, differing only
        /// in DependUses against DependUsedBy.
        /// </summary>
        public Dependency.ObjectDependencyTrl DependUsesTrl
        {
            get { return new Dependency.ObjectDependencyTrl(this, Connection, Quest.Toad.SAP.Trl.ASE.Dependency.ObjDependency.MaterializedView, Quest.Toad.SAP.Trl.ASE.Dependency.DependencyType.DependUses); }
        }
        public Dependency.ObjectDependencyTrl DependUsedByTrl
        {
            get { return new Dependency.ObjectDependencyTrl(this, Connection, Quest.Toad.SAP.Trl.ASE.Dependency.ObjDependency.MaterializedView, Quest.Toad.SAP.Trl.ASE.Dependency.DependencyType.DependUsedBy); }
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

        public MaterializedViewData MaterializedViewData
        {
            get
            {
                return this.m_MaterializedViewData;
            }
        }
    }
}
