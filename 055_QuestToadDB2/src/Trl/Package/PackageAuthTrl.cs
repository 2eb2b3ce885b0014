/*
 * Shows the grants on one package from SYSCAT.PACKAGEAUTH, with the schema and package name taken
 * from the trl. Init must run before construction, because the constructor copies the static
 * statement into Sql. When the fetch completes, Done renames the column captions and rewrites the
 * authority and grantee-type codes before calling the base Done. Show puts the rows in a grid
 * control, reusing the previous one when it is already a grid.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.DB;
using Quest.Toad.FileHandling;
using Quest.Toad.Trl;
using Quest.Toad.Cache;

namespace Quest.Toad.DB2.Trl.Package
{
    /// <summary>
    /// Retrieves the privileges on a package
    /// </summary>
    public sealed class PackageAuthTrl : DB2BaseSqlTrl, ITrlShowExtended, ITrlShow, ITrlHelpTopic
    {

        /// <summary>
        /// Initialize static members
        /// </summary>
		public static void Init()
		{
			// Registered for the plain DB2 connection type, not z/OS, with the version string
			// "8.1".
			sqlAuth = new Sql(typeof(PackageAuthTrl), "ShowPrivilegesOnPackage", "Show Privileges on Packages", strAuth, DB2.DB.Common.DB2, "8.1");
		}

        /// <summary>
        /// Builds a trl
        /// </summary>
		public PackageAuthTrl(string trl, IConnection conn)
			: base(trl, conn)
		{
            TrlParser parser = new TrlParser(trl);
            Name = DB2Captions.Grants;
            Sql = sqlAuth;
			// The order matches the placeholders: schema for PKGSCHEMA, then package name for
			// PKGNAME.
			Parameters = new object[] {parser.Schema, parser.DatabaseObject };
		}

        /// <summary>
        /// Sets the column captions and translates the grant values
        /// </summary>
		protected override void Done(object sender, EventArgs args)
		{
			// Captions are renamed first. The three authority columns then have their values
			// replaced by DBUtil.ReplaceGrant, and GRANTEETYPE by ReplaceUGtoUserGroup. Base Done
			// is called only after the table has been altered.
			var ft = FastTable;
			FastData.FastUtil.RenameCaption(ft, "GRANTEE", DB2Captions.Grantee);
			FastData.FastUtil.RenameCaption(ft, DB.Common.Columns.Granteetype, DB2Captions.GranteeType);
			FastData.FastUtil.RenameCaption(ft, DB.Common.Columns.Grantor, DB2Captions.Grantor);
			FastData.FastUtil.RenameCaption(ft, DB.Common.Columns.Controlauth, DB2Captions.Control);
			FastData.FastUtil.RenameCaption(ft, DB.Common.Columns.Bindauth, DB2Captions.Bind);
			FastData.FastUtil.RenameCaption(ft, DB.Common.Columns.Executeauth, DB2Captions.Execute);

			string[] colList = new string[] { DB.Common.Columns.Controlauth, DB.Common.Columns.Bindauth, DB.Common.Columns.Executeauth};
			DBUtil.ReplaceGrant(ft, colList);
			DBUtil.ReplaceUGtoUserGroup(ft, new string[] { DB.Common.Columns.Granteetype });
			base.Done(sender, args);
		}

        /// <summary>
        /// Returns the grid view that shows the data
        /// </summary>
		public override Control Show(Control previous)
		{
			Quest.Toad.Dov.BaseGridViewControl dov;
			// A previous grid is reused and rebound; any other control, or null, leads to a new
			// grid.
			if (previous is Quest.Toad.Dov.BaseGridViewControl)
				dov = (Quest.Toad.Dov.BaseGridViewControl)previous;
			else
				dov = new Quest.Toad.Dov.BaseGridViewControl();

			dov.Trl = this;

			return dov;
		}

		Control ITrlShow.Show()
		{
			// Passing null always yields a new grid.
			return Show(null);
		}

        #region Data members

        /// <summary>
        /// Rows come back grouped by grantee type, then by grantee name, as a read-only cursor at
        /// uncommitted read isolation.
        /// </summary>
        private static string strAuth = "select GRANTEE, GRANTEETYPE, GRANTOR, BINDAUTH, EXECUTEAUTH, CONTROLAUTH from SYSCAT.PACKAGEAUTH where PKGSCHEMA = ? and PKGNAME = ? order by GRANTEETYPE, GRANTEE for fetch only with UR";
		private static Sql sqlAuth;
        #endregion Data members

        #region ITrlHelpTopic Members

		public string HelpTopic
		{
			get { return "1003"; }
		}

		public string HelpFile
		{
			get { return "Toad.chm"; }
		}
		#endregion
	}
}
