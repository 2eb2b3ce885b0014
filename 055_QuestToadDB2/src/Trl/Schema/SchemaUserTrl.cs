/*
 * Lists user privileges on one schema in a grid. Static Init registers the query text for each
 * platform and version in one shared Sql object. Each constructor attaches that Sql and binds the
 * schema name as the only parameter. Init must run before any instance is built, or Sql is set to
 * null. Show reuses a previous BaseGridViewControl or creates one, and binds it to this node.
 */
using System;
using System.Windows.Forms;
using Quest.Toad.Db;
using Quest.Toad.DB2.Trl.Schema;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.Toad.Dov;

namespace Quest.Toad.DB2.Trl.Schema
{
    public sealed class SchemaUserTrl : SchemaAuthBaseTrl, ITrlShowExtended, ITrlShow
    {
        private static Sql sqlUsers;
        /// <summary>
        /// GRANTEETYPE 'U' limits rows to user grantees; the single ? is bound to the schema name
        /// from Parameters.
        /// </summary>
        private static string sqlStatementUser = "select GRANTEE, CREATEINAUTH, DROPINAUTH, ALTERINAUTH " +
            " from SYSCAT.SCHEMAAuth " +
            " where GRANTEETYPE = 'U' AND " +
            " SCHEMANAME =  ? " +
            " for FETCH ONLY with UR";

        /// <summary>
        /// Same filter as the base query, with the extra schema authority columns used for DB2
        /// 11.0.
        /// </summary>
        private static string sqlStatementUser_LUW11 = @"select GRANTEE,
     CREATEINAUTH,
     DROPINAUTH, 
     ALTERINAUTH,
    SELECTINAUTH,
    INSERTINAUTH,
    UPDATEINAUTH,
    DELETEINAUTH,
    EXECUTEINAUTH,
    SCHEMAADMAUTH,
    ACCESSCTRLAUTH,
    DATAACCESSAUTH,
    LOADAUTH  
     from SYSCAT.SCHEMAAuth 
     where GRANTEETYPE = 'U' AND  SCHEMANAME =  ? 
     for FETCH ONLY with UR";

        public SchemaUserTrl(string trl, Connection conn)
            : base(trl, conn)
        {
            var parser = new TrlParser(trl);

            Sql = sqlUsers;

            Description = Global.GetString("Privileges (Users)");
            Name = Description;
            // One element, matching the single ? placeholder in every registered query variant.
            Parameters = new object[] { parser.DatabaseObject };
        }

        public static void Init()
        {
            // Registers three variants keyed by platform name and version string; the z/OS one
            // reads sysibm.sysschemaauth and also returns grantor and schema name, trimmed with
            // rtrim.
            sqlUsers = new Sql(typeof(SchemaUserTrl), "ShowUserPrivileges", "Show Privileges (Users)",
                sqlStatementUser, "DB2", "8.1");
            sqlUsers.Add(sqlStatementUser_LUW11, "DB2", "11.0");
            // Zos specific
            sqlUsers.Add(@"SELECT sysibm.rtrim(grantor), sysibm.rtrim(grantee), sysibm.rtrim(schemaname),
                                                    createinauth, alterinauth, dropinauth FROM sysibm.sysschemaauth
                                                    WHERE SCHEMANAME = ?
                                                    FOR FETCH ONLY WITH UR", "DB2ZOS", "8.1");
        }


        #region TrlObject Members

        protected override void Done(object sender, EventArgs args)
        {
            // Localize runs before base.Done, so the base handling sees the localized state.
            Localize();
            base.Done(sender, args);
        }

        public override Control Show(Control previous)
        {
            // A previous control is reused only when it is already a BaseGridViewControl; anything
            // else, including null, gets a new grid.
            BaseGridViewControl grid = previous is BaseGridViewControl ? (BaseGridViewControl)previous : new BaseGridViewControl();
            grid.Trl = this;
            return grid;
        }

        #endregion

        #region ITrlShow Members

        Control ITrlShow.Show()
        {
            return Show(null);
        }
        #endregion
    }
}
