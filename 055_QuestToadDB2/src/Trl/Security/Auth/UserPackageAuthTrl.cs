/*
 * Shows the package privileges held by one grantee, for DB2 LUW and DB2 z/OS. Init builds one
 * static Sql with a SYSCAT query and a SYSIBM query, each tagged with a platform type, and the
 * constructor attaches it, so Init must run before any instance is built. When loading finishes,
 * Done reshapes the FastTable through ProcessDone and then calls base.Done. Show binds the grid to
 * this object, or for a copy to a detached table: an empty one with the platform's columns when
 * IsNew, otherwise a copy of the loaded data.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.DB2.Common;
using Quest.Toad.Util;
using Quest.Toad.DB2.DB;
using Quest.Toad.Dov;
using Quest.Toad.Trl;
using Quest.Toad.Trl.ToolBar;

namespace Quest.Toad.DB2.Trl.Security.Auth
{
    /// <summary>
    /// User Auth Trl
    /// </summary>
    public sealed class UserPackageAuthTrl : BaseAuthTrl, ITrlShowCopy
    {
        #region Private Constants

        /// <summary>
        /// The two placeholders are grantee type, then grantee. The inner join with SYSCAT.PACKAGES
        /// drops authorization rows that have no matching package by schema and name.
        /// </summary>
        const string StrPackageAuth = @"
SELECT
    a.PKGSCHEMA as Schema, a.PKGNAME as Name, a.GRANTOR,
    BINDAUTH, EXECUTEAUTH, CONTROLAUTH
FROM SYSCAT.PACKAGEAUTH as a, SYSCAT.PACKAGES as p
WHERE a.PKGNAME = p.PKGNAME AND a.PKGSCHEMA = p.PKGSCHEMA
AND GRANTEETYPE = ? AND GRANTEE = ?
ORDER BY a.PKGSCHEMA, a.PKGNAME, a.GRANTOR
FOR FETCH ONLY with UR";

        /// <summary>
        /// Same names and order as the LUW query's result columns. It is used only to build the
        /// empty table for a copy, so ProcessDone finds the columns a loaded result would have.
        /// </summary>
        static readonly FastColumn[] PackageAuthColumns = {
            new FastColumn("SCHEMA", typeof(string)),
            new FastColumn("NAME", typeof(string)),
            new FastColumn("GRANTOR", typeof(string)),
            new FastColumn("BINDAUTH", typeof(string)),
            new FastColumn("EXECUTEAUTH", typeof(string)),
            new FastColumn("CONTROLAUTH", typeof(string))
        };

        /// <summary>
        /// In the z/OS variant, the collection ID takes the place of the schema and COPYAUTH takes
        /// the place of CONTROLAUTH. GRANTEE is returned but later hidden by ProcessDone, and RTRIM
        /// strips trailing blanks from the names.
        /// </summary>
        const string StrPackageAuthZos = @"SELECT   
					SYSIBM.RTRIM(A.COLLID) as COLLID,
          SYSIBM.RTRIM(A.NAME) as NAME,  
          SYSIBM.RTRIM(A.GRANTOR) as GRANTOR,
					SYSIBM.RTRIM(A.GRANTEE) as GRANTEE,
					BINDAUTH,
          EXECUTEAUTH,
          COPYAUTH  
				FROM SYSIBM.SYSPACKAUTH AS A, SYSIBM.SYSPACKAGE AS P  
				WHERE A.NAME = P.NAME 
					AND A.COLLID = P.COLLID
					AND GRANTEETYPE = ? AND GRANTEE = ?
        ORDER BY A.COLLID, A.NAME, A.GRANTOR
				FOR FETCH ONLY WITH UR";

        /// <summary>
        /// Mirrors the z/OS query, GRANTEE included, for the empty copy table on DB2ZOS
        /// connections.
        /// </summary>
        static readonly FastColumn[] PackageAuthColumnsZos = {
            new FastColumn("COLLID", typeof(string)),
            new FastColumn("NAME", typeof(string)),
            new FastColumn("GRANTOR", typeof(string)),
            new FastColumn("GRANTEE", typeof(string)),
            new FastColumn("BINDAUTH", typeof(string)),
            new FastColumn("EXECUTEAUTH", typeof(string)),
            new FastColumn("COPYAUTH", typeof(string))
        };
        #endregion

        static Sql _sqlPackageAuth;
        public static void Init()
        {
            // One Sql object carries both texts, each tagged with a platform type and the version
            // string 8.1; the z/OS text is added under DB2ZOS.
            _sqlPackageAuth = new Sql(typeof(UserPackageAuthTrl), "ShowPrivilegesOnPackage", "Show Privileges", StrPackageAuth, "DB2", "8.1");
            _sqlPackageAuth.Add(StrPackageAuthZos, "DB2ZOS", "8.1");
        }


        #region Constructor

        public UserPackageAuthTrl(string trl, IConnection conn)
            :
            base(trl, conn)
        {
            Sql = _sqlPackageAuth;
            Name = GlobalString.Packages;
        }

        #endregion

        #region Override Members

        protected override void Done(object sender, EventArgs args)
        {
            ProcessDone(FastTable);
            base.Done(sender, args);
        }

        private void ProcessDone(FastTable table)
        {
            // Only the z/OS result carries GRANTEE, so condensing, freezing the row state and
            // hiding are all skipped for LUW tables.
            if (Connection.Type == "DB2ZOS")
            {
                DBUtil.CondenseGrants(table, true, true, "NAME");
                table.AcceptChanges(); //need this so row state is unchanged and the user can't apply data from the gird
                TrlUtil.HideColumn(table, "GRANTEE"); //we only need this for link up as datatable with stored proc
            }

            // The keys cover both layouts, and each platform's table holds only some of them:
            // SCHEMA and CONTROLAUTH on LUW, COLLID and COPYAUTH on z/OS.
            var colTitle = new Dictionary<string, string>
            {
                {"GRANTOR", DB2Captions.Grantor},
                {"NAME", DB2Captions.Name},
                {"BINDAUTH", DB2Captions.Bind},
                {"EXECUTEAUTH", DB2Captions.Execute},
                {"SCHEMA", DB2Captions.Schema},
                {"CONTROLAUTH", DB2Captions.Control},
                {"COLLID", DB2Captions.Collection},
                {"COPYAUTH", DB2Captions.Copy}
            };
            SetColumnCaptions(colTitle);

            // Grant columns of both layouts together: a LUW table has BINDAUTH, EXECUTEAUTH and
            // CONTROLAUTH, and a z/OS table has BINDAUTH, EXECUTEAUTH and COPYAUTH.
            string[] Colname ={"BINDAUTH","EXECUTEAUTH","CONTROLAUTH", "COPYAUTH" };

            DBUtil.ReplaceGrant(table,Colname);
        }

        public override Control Show(Control previous)
        {
            return Show(previous, false);
        }
        
        public Control Show(Control previous, bool copy)
        {
            // Reuses the previous control when it is a grid view, otherwise creates one; the grid
            // options below are set on every call.
            BaseGridViewControl bgv = previous as BaseGridViewControl;
            if (bgv == null)
                bgv = new BaseGridViewControl();
            bgv.Grid.AllowOpenInReportDesigner = false;
            bgv.Grid.AllowOpenInTableBrowser = false;
            bgv.Grid.ShowNavigatorPanel = Grid.SettingOverride.False;
            bgv.Grid.ColumnAutoWidth = false;

            if (!copy)
            {
                // In the live view the grid is bound to this object, and no DataSource is set
                // here.
                bgv.Trl = this;
            }
            else
            {
                // IsNew yields an empty table with the platform's columns, run through ProcessDone
                // so its headers match a loaded result. Otherwise a copy of the loaded FastTable
                // is shown instead of the live one.
                if (IsNew)
                {
                    FastTable newTable = new FastTable();
                    if (this.Connection.Type == "DB2ZOS")
                    {
                        newTable.Columns.AddRange(PackageAuthColumnsZos);
                    }
                    else
                    {
                        newTable.Columns.AddRange(PackageAuthColumns);
                    }
                    ProcessDone(newTable);
                    bgv.Grid.DataSource = newTable;
                }
                else
                {
                    bgv.Grid.DataSource = FastTable.Copy();
                }
            }
            return bgv;
        }

        Control ITrlShow.Show()
        {
            return Show(null);
        }

        #endregion

        #region IAddin Members

        public string HelpTopic
        {
            get { return "1003"; }
        }

        #endregion

        #region IHelp Members

        public string HelpFile
        {
            get { return "Toad.chm"; }
        }

        #endregion
    }

}
