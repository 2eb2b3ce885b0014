/*
 * Lists the server's logins as child nodes and registers the version-dependent queries used for
 * logins. Init adds one or more query texts under each static Sql, tagged ASE and paired with a
 * version string. The first constructor binds the plain login list, while the second lets a caller
 * bind any other Sql, such as ListLoginsForAlias. Each result row becomes a LoginTrl named from
 * its first column, and the list offers a creation date as an extra column.
 */
using System.Text;
using System.Windows.Forms;
using Sybase.Data.AseClient;

using Quest.Toad.Cache;
using Quest.Toad.SAP.SQL;
using Quest.Toad.Util;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Trl.TrlControls;

using Quest.FastData;

using System.Collections.Generic;
using Quest.Toad.SAP.Trl.Base;

namespace Quest.Toad.SAP.Trl.ASE.Login
{
    public sealed class LoginListTrl : BaseSybaseSqlTrl, ITrlType, ITrlImages, ITrlExtraColumnsAvailable
    {
        /// <summary>
        /// Binds ListLogins, whose query texts are added only in Init.
        /// </summary>
        public LoginListTrl(IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(LoginListTrl), null, null, null, null, conn), conn)
        {
            Sql = ListLogins;
        }

        /// <summary>
        /// Accepts any Sql, but rows are still turned into LoginTrl from column 0, so the query has
        /// to return the login name first, as ListLoginsForAlias does.
        /// </summary>
        public LoginListTrl(IConnection conn, Sql sql) : base(TrlStrings.CreateNewStringTrl(typeof(LoginListTrl), null, null, null, null, conn), conn)
        {
            Sql = sql;
        }

        protected override ITrl CreateTrl(FastRow row)
        {
            // A null first column yields a LoginTrl with an empty name rather than a null one; no
            // login data is passed, so each LoginTrl starts with null data.
            string loginName = string.Empty;
            if (row[0] != null)
            {
                loginName = row[0].ToString();
            }

            return new LoginTrl(Connection, loginName, null);
        }


        /// <summary>
        /// Private, so within this class only the first constructor binds it; the other Sql fields
        /// are public.
        /// </summary>
        private static readonly Sql ListLogins = new Sql(typeof(LoginListTrl), "Logins", "List of server logins");
        public static readonly Sql ListLoginsForAlias = new Sql(typeof(LoginListTrl), "ListLoginsForAlias", "List logins for alias");
        public static readonly Sql LoginInformation = new Sql(typeof(LoginListTrl), "Login information", "Information about a given login");
        public static readonly Sql LoginsWithoutUsers = new Sql(typeof(LoginListTrl), "LoginsWithoutUsers", "List of server logins");
        public static readonly Sql SqlListRelativeUsers = new Sql(typeof(LoginListTrl), "SqlListRelativeUsers", "List relative users");
        /// <summary>
        /// Format template: {0} is a database name, used both to qualify sysusers and as a literal
        /// column value, and {1} is the login name. It returns users whose gid differs from their
        /// uid, joined to the group row whose uid equals that gid. For example, {0}=pubs2 reads
        /// pubs2.dbo.sysusers twice and labels every row with databasename 'pubs2'.
        /// </summary>
        public static readonly string SqlListRelativeUsersTemplate = @"SELECT u.name as username,'{0}' as databasename,grp.name as groupName
                                                                    FROM 
                                                                    {0}.dbo.sysusers u, master.dbo.syslogins l,{0}.dbo.sysusers grp
                                                                    WHERE u.gid != u.uid AND l.name = '{1}' AND l.suid = u.suid
                                                                    AND grp.uid = u.gid";
        public static void Init()
        {
            // Every Add pairs a query text with the ASE tag and a version string; each Sql here
            // gets its first text at 11.0.0 and later ones at higher versions.
            string versionAppC = "11.0.0";
            string tag = "ASE";

            // This variant reads accdate but aliases it as crdate, so both ListLogins texts expose
            // the same columns: name first, then crdate.
            ListLogins.Add(@"select name,accdate as crdate from master.dbo.syslogins order by name asc ", tag, versionAppC);

            // The 15.0.3 text reads the real crdate column and leaves out rows whose status has
            // bit 512 set; for example, 514 & 512 = 512 is excluded, while 2 & 512 = 0 is kept.
            ListLogins.Add(@"select name,crdate from master.dbo.syslogins where status&512 != 512 order by name asc ", tag, "15.0.3");

            StringBuilder sqlNorm = new StringBuilder();
            // Keeps only logins whose suid appears in neither sysusers nor sysalternates; those
            // two tables are unqualified, so they resolve in whichever database the query runs
            // against.
            sqlNorm.AppendLine(@"SELECT sl.name, sl.accdate as crdate
                        FROM master.dbo.syslogins sl
                       WHERE     sl.suid NOT IN (SELECT sysusers.suid FROM sysusers)
                             AND sl.suid NOT IN (SELECT sysalternates.suid FROM sysalternates)
                      ORDER BY sl.name asc");
            ListLoginsForAlias.Add(sqlNorm.ToString(), tag, versionAppC);

            StringBuilder sqlExp = new StringBuilder();
            // Same filter as the 11.0.0 text, but crdate is read directly instead of aliasing
            // accdate.
            sqlExp.AppendLine(@"SELECT sl.name, sl.crdate
                        FROM master.dbo.syslogins sl
                       WHERE     sl.suid NOT IN (SELECT sysusers.suid FROM sysusers)
                             AND sl.suid NOT IN (SELECT sysalternates.suid FROM sysalternates)
                      ORDER BY sl.name asc");
            ListLoginsForAlias.Add(sqlExp.ToString(), tag, "15.0.3");

            # region LoginInformation 11.x

            StringBuilder sqlLI_11 = new StringBuilder();

            sqlLI_11.Append("select ");
            sqlLI_11.Append("name, ");
            sqlLI_11.Append("fullname, ");
            sqlLI_11.Append("language as defaultlanguage, ");
            sqlLI_11.Append("dbname as defaultdatabase, ");
            sqlLI_11.Append("totcpu as totalcpu, ");
            sqlLI_11.Append("totio as totalio, ");
            sqlLI_11.Append("pwdate as passwordlastchanged, ");
            sqlLI_11.Append("logincount as failedlogins, ");
            // The three dates are selected as null so this variant returns the same column names
            // as the 15.0.3 and 15.7.0 texts.
            sqlLI_11.Append("null as lastlogindate, ");
            sqlLI_11.Append("null as createdate, ");
            sqlLI_11.Append("null as lockdate, ");
            // Each flag masks one bit of status and converts the result to bit, so any nonzero
            // value becomes 1, and isnull turns a null status into all zeros. For status 6: & 2
            // gives 2, so 1; & 4 gives 4, so 1; & 8 gives 0, so 0.
            sqlLI_11.Append("convert(bit, isnull(status, 0) & 2) as accountlocked, ");
            sqlLI_11.Append("convert(bit, isnull(status, 0) & 4) as passwordexpired, ");
            sqlLI_11.Append("convert(bit, isnull(status, 0) & 8) as repsrvauth, ");
            sqlLI_11.Append("convert(bit, isnull(status, 0) & 16) as autoconnectmode, ");
            sqlLI_11.Append("convert(bit, isnull(status, 0) & 32) as internalauth, ");
            sqlLI_11.Append("convert(bit, isnull(status, 0) & 64) as ldapauth, ");
            sqlLI_11.Append("convert(bit, isnull(status, 0) & 128) as pamauth, ");
            sqlLI_11.Append("convert(bit, isnull(status, 0) & 256) as kerbosauth ");
            sqlLI_11.Append("from master.dbo.syslogins ");
            // Restricts the result to the login whose name is supplied through the StringQuote
            // placeholder.
            sqlLI_11.Append("where name = {{StringQuote(?)}}");

            LoginInformation.Add(sqlLI_11.ToString(), tag, versionAppC);

            #endregion

            #region LoginInformation 15.x

            StringBuilder sqlLI_15_3 = new StringBuilder();

            sqlLI_15_3.Append("select ");
            sqlLI_15_3.Append("name, ");
            sqlLI_15_3.Append("fullname, ");
            sqlLI_15_3.Append("language as defaultlanguage, ");
            sqlLI_15_3.Append("dbname as defaultdatabase, ");
            sqlLI_15_3.Append("totcpu as totalcpu, ");
            sqlLI_15_3.Append("totio as totalio, ");
            sqlLI_15_3.Append("pwdate as passwordlastchanged, ");
            sqlLI_15_3.Append("logincount as failedlogins, ");
            // From 15.0.3 onward, the three dates come from real columns instead of nulls.
            sqlLI_15_3.Append("lastlogindate, ");
            sqlLI_15_3.Append("crdate as createdate, ");
            sqlLI_15_3.Append("lockdate, ");
            sqlLI_15_3.Append("convert(bit, isnull(status, 0) & 2) as accountlocked, ");
            sqlLI_15_3.Append("convert(bit, isnull(status, 0) & 4) as passwordexpired, ");
            sqlLI_15_3.Append("convert(bit, isnull(status, 0) & 8) as repsrvauth, ");
            sqlLI_15_3.Append("convert(bit, isnull(status, 0) & 16) as autoconnectmode, ");
            sqlLI_15_3.Append("convert(bit, isnull(status, 0) & 32) as internalauth, ");
            sqlLI_15_3.Append("convert(bit, isnull(status, 0) & 64) as ldapauth, ");
            sqlLI_15_3.Append("convert(bit, isnull(status, 0) & 128) as pamauth, ");
            sqlLI_15_3.Append("convert(bit, isnull(status, 0) & 256) as kerbosauth ");
            sqlLI_15_3.Append("from master.dbo.syslogins ");
            sqlLI_15_3.Append("where name = {{StringQuote(?)}}");

            LoginInformation.Add(sqlLI_15_3.ToString(), tag, "15.0.3");

            #endregion

            #region LoginInformation 15.7

            StringBuilder sqlLI_15_7 = new StringBuilder();


            // The 15.7.0 text aliases syslogins as s because the subquery below reads the same
            // table a second time as sl.
            sqlLI_15_7.Append("select ");
            sqlLI_15_7.Append("s.name, ");
            sqlLI_15_7.Append("s.fullname, ");
            sqlLI_15_7.Append("s.language as defaultlanguage, ");
            sqlLI_15_7.Append("s.dbname as defaultdatabase, ");
            sqlLI_15_7.Append("s.totcpu as totalcpu, ");
            sqlLI_15_7.Append("s.totio as totalio, ");
            sqlLI_15_7.Append("s.pwdate as passwordlastchanged, ");
            sqlLI_15_7.Append("s.logincount as failedlogins, ");
            sqlLI_15_7.Append("s.lastlogindate, ");
            sqlLI_15_7.Append("s.crdate as createdate, ");
            sqlLI_15_7.Append("s.lockdate, ");
            sqlLI_15_7.Append("convert(bit, isnull(s.status, 0) & 2) as accountlocked, ");
            sqlLI_15_7.Append("convert(bit, isnull(s.status, 0) & 4) as passwordexpired, ");
            sqlLI_15_7.Append("convert(bit, isnull(s.status, 0) & 8) as repsrvauth, ");
            sqlLI_15_7.Append("convert(bit, isnull(s.status, 0) & 16) as autoconnectmode, ");
            sqlLI_15_7.Append("convert(bit, isnull(s.status, 0) & 32) as internalauth, ");
            sqlLI_15_7.Append("convert(bit, isnull(s.status, 0) & 64) as ldapauth, ");
            sqlLI_15_7.Append("convert(bit, isnull(s.status, 0) & 128) as pamauth, ");
            sqlLI_15_7.Append("convert(bit, isnull(s.status, 0) & 256) as kerbosauth, ");
            // A correlated subquery maps s.lpid to the name of the login whose suid equals it and
            // returns that name in the lpid column; when no login matches, the value is null.
            sqlLI_15_7.Append("(select sl.name from master.dbo.syslogins as sl where sl.suid = s.lpid) as lpid ");
            sqlLI_15_7.Append("from master.dbo.syslogins as s ");
            sqlLI_15_7.Append("where s.name = {{StringQuote(?)}}");

            LoginInformation.Add(sqlLI_15_7.ToString(), tag, "15.7.0");

            #endregion
        }

        public bool InSchema
        {
            // Reports that logins are not schema objects; the parent description is the localized
            // Server Security text.
            get { return false; }
        }

        public string ParentDescription
        {
            get { return Global.GetString("Server Security"); }
        }

        public string SubFolder
        {
            get { return null; }
        }

        public int ImageIndex
        {
            get { return (int)MainIcons.Interface; }
        }

        public int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public int StateImageIndex
        {
            get { return -1; }
        }

        public override string Description
        {
            get { return Global.GetString("List of Logins"); }
        }

        public override string Name
        {
            get { return Global.GetString("Logins"); }
        }

        protected override object EncapsulateData(object data)
        {
            // Results are wrapped in a DBObjectLiveCache tied to this list.
            return new DBObjectLiveCache(this, data);
        }

        #region ITrlExtraColumnsAvailable Members

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // Each get builds a new one-item list, so a caller that changes the returned list
                // does not affect later results.
                List<TrlExtraColumn> returnList = new List<TrlExtraColumn>
                {
                    new SimpleExtraColumn(Global.GetString("CreationDate"), "1", false)
                };
                return returnList;
            }
        }

        #endregion
    }
}
