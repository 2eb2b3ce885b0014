/*
 * Lists aliases, pairing each login with the database user it maps to, and builds one AliasTrl per
 * row. Three constructors choose the query. The database-scoped one uses the static
 * ListAliasesCurrent that Init fills, one runs InitSql.GrabAliasesList with an owner parameter,
 * and one accepts any Sql. Only the first records a database, and CreateTrl uses that to pick
 * which AliasTrl constructor to call. Rows go into an UncachedCache rather than the live cache the
 * sibling lists use.
 */
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.ASE.Alias
{
    using System;

    using Quest.Toad.SAP.SQL;

    /// <summary>
    /// Holds the row values handed to each AliasTrl: Name is the login and AliasUser the database
    /// user it maps to.
    /// </summary>
    public sealed class AliasData
    {
        public string Name
        {
            get;
            set;
        }
        public string AliasUser
        {
            get;
            set;
        }
    }

    public sealed class AliasListTrl : BaseSybaseSqlTrl
        , ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        static readonly Sql ListAliasesCurrent = new Sql(typeof(AliasListTrl), "AliasList Current", "Gets a list of aliases for current database");

        /// <summary>
        /// Set only by the first constructor and null otherwise, which CreateTrl checks.
        /// </summary>
        readonly string m_database;

        public AliasListTrl(string database, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(AliasListTrl), database, null, null, null, conn), conn)
        {
            m_database = database;
            Sql = ListAliasesCurrent;
        }

        public AliasListTrl(IConnection conn, string owner)
            : base(TrlStrings.CreateNewStringTrl(typeof(AliasListTrl), null, null, null, null, conn), conn)
        {
            Sql = Quest.Toad.SAP.SQL.InitSql.GrabAliasesList;
            // The owner is passed as the single positional parameter of GrabAliasesList.
            this.Parameters = new object[]{owner};
        }

        /// <summary>
        /// For callers with their own statement. CreateTrl reads by position, so the statement must
        /// return the login in column 0 and the user in column 1.
        /// </summary>
        public AliasListTrl(IConnection conn, Sql sql)
            : base(TrlStrings.CreateNewStringTrl(typeof(AliasListTrl), null, null, null, null, conn), conn)
        {
            Sql = sql;            
        }

        /// <summary>
        /// Null cells become empty strings. When m_database is set, the child is tied to that
        /// database; otherwise it is created with no database.
        /// </summary>
        protected override ITrl CreateTrl(FastData.FastRow row)
        {
            string aliasName = string.Empty;
            string aliasUserName = string.Empty;
            if(row[0] != null) aliasName = row[0].ToString();
            if(row[1] != null) aliasUserName = row[1].ToString();
            AliasData aliasData = new AliasData();
            aliasData.Name = aliasName;
            aliasData.AliasUser = aliasUserName;

            if(!String.IsNullOrEmpty(m_database))
                return new AliasTrl(m_database, aliasName, aliasData, Connection);

            return new AliasTrl(aliasName, aliasData, Connection);
        }

        public override string Description
        {
            get { return global::Quest.Toad.Util.Global.GetString("List of Aliases"); }
        }

        public override string Name
        {
            get { return global::Quest.Toad.Util.Global.GetString("Aliases"); }
        }

        protected override object EncapsulateData(object data)
        {
            return new global::Quest.Toad.Cache.UncachedCache(this, data);
        }

        public static void Init()
        {
            // Joins sysalternates to sysusers on altsuid, so each row shows a login and the user
            // it is aliased to, sorted by login.
            ListAliasesCurrent.Add(@"select 
                              suser_name(sa.suid) as login, su.name as databaseuser 
                              from sysalternates sa
                              inner join sysusers su on sa.altsuid = su.suid order by suser_name(sa.suid) asc", "ASE", "11.0.0");
        }

        #region ITrlParent Members

        public bool InSchema
        {
            get { return true; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        #endregion

        #region BackgroundObject Members

        public string SubFolder
        {
            get { return null; }
        }

        #endregion

        #region ITrlImages Members

        /// <summary>
        /// These are explicit implementations, so the values are reached only through ITrlImages.
        /// Index 626 matches AliasTrl's icon.
        /// </summary>
        int ITrlImages.ImageIndex
        {
            get { return 626; }
        }

        int ITrlImages.SelectedImageIndex
        {
            get { return 626; }
        }

        int ITrlImages.StateImageIndex
        {
            get { return -1; }
        }
        #endregion

        #region Implementation of ITrlExtraColumnsAvailable (ex. User column )

        public System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // Key "1" is the position of databaseuser, which is the same column CreateTrl
                // reads as the alias user.
                System.Collections.Generic.List<TrlExtraColumn> list = new System.Collections.Generic.List<TrlExtraColumn>
                {
                    (new SimpleExtraColumn(Quest.Toad.Util.Global.GetString("User"), "1", true))
                };
                return list;
            }
        }
        #endregion
    }
}
