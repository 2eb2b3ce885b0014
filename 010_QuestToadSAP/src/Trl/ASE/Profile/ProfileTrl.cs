/*
 * Represents one login profile in the object tree, identified only by the login name given to its
 * constructor. GetTrls builds the profile's child tabs, and GetDropSql passes Name to
 * AseSqlBuilder.DropProfile. Source rebuilds a "create login profile" statement from the first row
 * of the table behind ProfileInfoTab; the columns it reads are the aliases used in
 * ProfileListTrl's ProfileInformation query. RecreateSource returns the same text. Clone copies
 * the connection and name but not the tooltip data.
 */
using System;
using Quest.FastData;
using Quest.Toad.ADO;
using Quest.Toad.Db;
using Quest.Toad.SAP.Dov.ASE.Profile;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.Trl;

namespace Quest.Toad.SAP.Trl.ASE.Profile
{
    /// <summary>
    /// Trl for SAP Profile objects
    /// </summary>
    /// <inheritdoc />
    public sealed class ProfileTrl : ObjectTrl, ICloneable, ITrlDrop, ITrlSource
    {
        /// <summary>
        /// Backs LoginName, Name and Description and is reused by Clone; the Name setter ignores
        /// assigned values, so this never changes after construction.
        /// </summary>
        private readonly string _loginName;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="conn"></param>
        /// <param name="loginName"></param>
        /// <param name="loginData">Shows as tooltip</param>
        public ProfileTrl(IConnection conn, string loginName, object loginData)
            : base(
                TrlStrings.CreateNewStringTrl(typeof(ProfileTrl), loginName, null, null, loginData, conn),
                conn)
        {
            _loginName = loginName;
        }

        public string LoginName => _loginName;

        #region Overrides of ObjectTrl

        /// <summary>
        /// Gets the description
        /// </summary>
        /// <inheritdoc />
        public override string Description => Name;

        /// <summary>
        /// Gets/sets the name
        /// </summary>
        /// <inheritdoc />
        public override string Name { get => LoginName; set { } }

        public override TrlCollection GetTrls()
        {
            // Children are the info tab followed by the script view, each built against this
            // profile and its connection.
            var colTrls = new TrlCollection
            {
                  ProfileInfoTab.CreateTrl(this,Connection)
                 ,ProfileScriptViewControl.CreateTrl(this,Connection)
            };
            return colTrls;
        }

        public override bool InSchema => false;
        public override string ParentDescription => null;
        public override string SubFolder => null;
        public override int ImageIndex => 97;
        public override int SelectedImageIndex => ImageIndex;
        public override int StateImageIndex => -1;

        #endregion

        #region Overrides of Object

        /// <summary>
        /// Passes null for loginData, so the copy loses any tooltip data the original was
        /// constructed with.
        /// </summary>
        public object Clone() => new ProfileTrl(Connection, _loginName, null);

        #endregion

        #region Implementation of ITrlDrop

        /// <inheritdoc />
        public string GetDropSql(object options)
        {
            // Batch is switched off for the drop statement only; Source uses the builder with its
            // default setting.
            var sqlbuilder = new AseSqlBuilder(Connection) { Batch = false };
            sqlbuilder.DropProfile(Name);
            return sqlbuilder.ToString();
        }

        /// <inheritdoc />
        public ITrl[] GetDropExtraTrls(object options) => null;

        #endregion
        #region Implementation of ITrlSource

        /// <summary>
        /// The original source
        /// </summary>
        /// <inheritdoc />
        public string Source
        {
            get
            {
                var sqlbuilder = new AseSqlBuilder(Connection);
                // Each read of Source creates a new info tab trl and reads its FastTable; the cast
                // throws if the tab is not a SybaseShowTrl.
                var listLogins = (SybaseShowTrl)ProfileInfoTab.CreateTrl(this, Connection);
                var table = listLogins.FastTable;
                // With no rows nothing is appended, and the builder's content is returned
                // unchanged.
                if (table.Rows.Count > 0)
                {
                    // Only the first row is used, because the info query filters on a single login
                    // name.
                    var name = table.Rows[0]["name"].ToString();
                    var defaultlanguage =
                        table.Rows[0]["defaultlanguage"].ToString();
                    var defaultdatabase =
                        table.Rows[0]["defaultdatabase"].ToString();
                    sqlbuilder.AppendLine($"create login profile {name} with");
                    // An empty default database or language omits that clause rather than emitting
                    // an empty value.
                    if (!string.IsNullOrEmpty(defaultdatabase))
                    {
                        sqlbuilder.AppendLine($" default database {defaultdatabase} ");
                    }
                    if (!string.IsNullOrEmpty(defaultlanguage))
                    {
                        sqlbuilder.AppendLine($" default language  {defaultlanguage} ");
                    }

                    // The flags are checked in a fixed order and the first one whose text equals
                    // "True" wins. For example, internalauth False and ldapauth True gives LDAP,
                    // and if all four are false the result is ANY.
                    var authorized = "ANY";
                    if (table.Rows[0]["internalauth"].ToString() == "True")
                    {
                        authorized = "ASE";
                    }
                    else
                    if (table.Rows[0]["ldapauth"].ToString() == "True")
                    {
                        authorized = "LDAP";
                    }
                    else
                    if (table.Rows[0]["pamauth"].ToString() == "True")
                    {
                        authorized = "PAM";
                    }
                    else
                    if (table.Rows[0]["kerbosauth"].ToString() == "True")
                    {
                        authorized = "KERBEROS";
                    }
                    // For a profile p1 with default database db1, the output reads "create login
                    // profile p1 with", then " default database db1 ", and then "authenticate with
                    // ASE " on the following lines.
                    sqlbuilder.AppendLine($"authenticate with  {authorized} ");

                }
                return sqlbuilder.ToString();
            }
        }

        public string RecreateSource => Source;

        #endregion
    }
}
