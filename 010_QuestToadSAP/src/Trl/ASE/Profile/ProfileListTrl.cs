using System.Text;
using Quest.FastData;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Trl.ASE.Profile
{
    /// <summary>
    /// Trl class for listing SAP login profiles for current server
    /// </summary>
    /// <inheritdoc />
    public sealed class ProfileListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Sql for listing Database Profiles
        /// </summary> 
        private static readonly Sql ListProfiles = new Sql(typeof(ProfileListTrl),
            "Profiles",
            @"List of server Profiles");

        /// <summary>
        /// Sql for getting Profile information
        /// </summary>
        public static readonly Sql ProfileInformation = new Sql(typeof(ProfileListTrl),
           "Login information",
           "Information about a given login");

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn"></param>
        public ProfileListTrl(IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(ProfileListTrl), null, null, null, null, conn), conn)
        {
            // The list query is tagged only from ASE 15.7.0, so the versioned lookup finds no list
            // query for older servers.
            Sql = ListProfiles;
        }

        /// <summary>
        /// Constructor for modified SQL
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="sql">Explicit Sql for this Profile type Trl</param>
        public ProfileListTrl(IConnection conn, Sql sql)
            : base(TrlStrings.CreateNewStringTrl(typeof(ProfileListTrl), null, null, null, null, conn), conn)
        {
            // Lets a caller supply its own query. CreateTrl still reads the profile name from
            // column 0.
            Sql = sql;
        }

        /// <summary>
        /// Creates a trl object from fast row
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        protected override ITrl CreateTrl(FastRow row)
        {
            // A NULL name in column 0 gives a node with an empty name.
            var profileName = string.Empty;
            if (row[0] != null)
            {
                profileName = row[0].ToString();
            }
            return new ProfileTrl(Connection, profileName, null);
        }

        /// <summary>
        /// Profiles are the syslogins rows with status bit 512 set. The details query reads the
        /// same table, filtered by name.
        /// </summary>
        public static void Init()
        {
            // SQL used to obtain the list of profiles
            ListProfiles.Add(@"select name,crdate from master.dbo.syslogins where status&512 = 512 order by name asc ", "ASE", "15.7.0");

            // SQL to get the Profile general information
            var builder = new StringBuilder();
            builder.Append("select ");
            builder.Append("name, ");
            builder.Append("language as defaultlanguage, ");
            builder.Append("dbname as defaultdatabase, ");
            builder.Append("crdate as createdate, ");
            // Each authentication flag masks one status bit and converts it to bit, so it is 1
            // when that bit is set. For example, a status of 96 sets both internalauth and
            // ldapauth.
            builder.Append("convert(bit, isnull(status, 0) & 32) as internalauth, ");
            builder.Append("convert(bit, isnull(status, 0) & 64) as ldapauth, ");
            builder.Append("convert(bit, isnull(status, 0) & 128) as pamauth, ");
            builder.Append("convert(bit, isnull(status, 0) & 256) as kerbosauth ");
            builder.Append("from master.dbo.syslogins ");
            // The name is quoted through StringQuote before it is substituted into the query.
            builder.Append("where name = {{StringQuote(?)}}");
            ProfileInformation.Add(builder.ToString(), @"ASE", @"15.7.0");
        }

        #region Implementation of ITrlType

        /// <inheritdoc />
        public bool InSchema => false;

        /// <inheritdoc />
        public string ParentDescription => Global.GetString(@"Server Security");


        /// <inheritdoc />
        public string SubFolder => null;

        #endregion

        #region Implementation of ITrlImages

        /// <summary>
        /// The list of all available images for this trl
        /// </summary>
        /// <inheritdoc />
        public int ImageIndex => 97;

        /// <summary>
        /// The image list to be used
        /// </summary>
        /// <inheritdoc />
        public int SelectedImageIndex => ImageIndex;

        /// <summary>
        /// The state image
        /// </summary>
        /// <inheritdoc />
        public int StateImageIndex => -1;

        #endregion

        #region Overrides of ITrl

        /// <summary>
        /// Gets the description
        /// </summary>
        /// <inheritdoc />
        public override string Description => Global.GetString(@"List of Profiles");

        /// <summary>
        /// Gets the name
        /// </summary>
        /// <inheritdoc />
        public override string Name => Global.GetString(@"Profiles");

        #endregion

        /// <summary>
        /// Rows are wrapped in a live cache bound to this list node.
        /// </summary>
        protected override object EncapsulateData(object data) => new DBObjectLiveCache(this, data);

        #region Implementation of ITrlExtraColumnsAvailable

        /// <summary>
        /// Extra columns are implemented
        /// </summary>
        /// <inheritdoc />
        public System.Collections.Generic.List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // CreationDate is filled from crdate in the list query.
                var extraColumns = new System.Collections.Generic.List<TrlExtraColumn>
                {
                    new SimpleExtraColumn(Global.GetString(@"CreationDate"),"1", false)
                };

                return extraColumns;
            }
        }

        #endregion
    }
}
