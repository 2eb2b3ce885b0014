/*
 * Builds the tabs shown under a user node: an information tab, a SAML provider tab and a role tab.
 * Each factory creates a SAPHanaShowTrl whose location appends its own suffix to the user's
 * location. Each also binds the user name as the single query parameter and passes CreateControl
 * as the callback that supplies the display control. Only the information tab subscribes to
 * QueryDone, where trl_QueryDone replaces raw column names with readable captions.
 */
using Quest.FastData;
using Quest.Toad.Dov;
using Quest.Toad.SAPHana.Common;
using Quest.Toad.SAPHana.Trl.SAPHana.SamlProvider;
using Quest.Toad.SAPHana.Trl.SAPHana.User;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Text;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Tabs
{
    public static class UserInfoTab
    {
        /// <summary>
        /// Create the control.
        /// </summary>
        /// <param name="trl">The trl.</param>
        /// <param name="oldControl">The old control.</param>
        /// <returns></returns>
        public static System.Windows.Forms.Control CreateControl(ShowTrl trl, System.Windows.Forms.Control oldControl)
        {
            // CheckControl receives the trl and the previous control and returns the control to
            // show. Trl is then assigned so the control displays this node's data.
            BasePropertyViewControl infoControl = BasePropertyViewControl.CheckControl(trl, oldControl);
            infoControl.Trl = trl;
            return infoControl;
        }

        public static ITrl CreateTrl(UserTrl userTrl, Db.IConnection conn)
        {
            // The "/USERINFO" suffix gives this tab a location distinct from the user's other
            // tabs. The user name fills the query's parameter.
            SAPHanaShowTrl trl = new SAPHanaShowTrl(userTrl.Location + "/USERINFO", conn, new ShowTrlCallback(CreateControl))
            {
                Name = Global.GetString("Properties"),
                Sql = InitSql.UserInformationSql,
                Parameters = new object[] { userTrl.Name }
            };
            // The handler runs once the query completes, when FastTable holds the result columns
            // to rename.
            trl.QueryDone += trl_QueryDone;
            return trl;
        }

        private static void trl_QueryDone(object sender, EventArgs e)
        {
            // The cast holds because this handler is attached only to the SAPHanaShowTrl created
            // in CreateTrl.
            SAPHanaShowTrl showTrl = (SAPHanaShowTrl)sender;
            // Each call maps one result column name to a caption from Global.GetString. The
            // IS_*_ENABLED columns are phrased as "Enabled ...".
            FastUtil.RenameCaption(showTrl.FastTable, "USER_NAME", Global.GetString("User Name"));
            FastUtil.RenameCaption(showTrl.FastTable, "USER_ID", Global.GetString("User ID"));
            FastUtil.RenameCaption(showTrl.FastTable, "USER_MODE", Global.GetString("User Mode"));
            FastUtil.RenameCaption(showTrl.FastTable, "EXTERNAL_IDENTITY", Global.GetString("External Identity"));
            FastUtil.RenameCaption(showTrl.FastTable, "CREATOR", Global.GetString("Creator"));
            FastUtil.RenameCaption(showTrl.FastTable, "CREATE_TIME", Global.GetString("Create Time"));
            FastUtil.RenameCaption(showTrl.FastTable, "VALID_FROM", Global.GetString("Valid From"));
            FastUtil.RenameCaption(showTrl.FastTable, "VALID_UNTIL", Global.GetString("Valid Until"));
            FastUtil.RenameCaption(showTrl.FastTable, "LAST_SUCCESSFUL_CONNECT", Global.GetString("Last Successful Connect"));
            FastUtil.RenameCaption(showTrl.FastTable, "LAST_INVALID_CONNECT_ATTEMPT", Global.GetString("Last Invalid Connect Attempt"));
            FastUtil.RenameCaption(showTrl.FastTable, "INVALID_CONNECT_ATTEMPTS", Global.GetString("Invalid Connect Attempts"));
            FastUtil.RenameCaption(showTrl.FastTable, "ADMIN_GIVEN_PASSWORD", Global.GetString("Admin Given Password"));
            FastUtil.RenameCaption(showTrl.FastTable, "PASSWORD_CHANGE_TIME", Global.GetString("Password Change Time"));
            FastUtil.RenameCaption(showTrl.FastTable, "PASSWORD_CHANGE_NEEDED", Global.GetString("Password Change Needed"));
            FastUtil.RenameCaption(showTrl.FastTable, "USER_DEACTIVATED", Global.GetString("User Deactivated"));
            FastUtil.RenameCaption(showTrl.FastTable, "DEACTIVATION_TIME", Global.GetString("Deactivation Time"));
            FastUtil.RenameCaption(showTrl.FastTable, "IS_PASSWORD_ENABLED", Global.GetString("Enabled Password"));
            FastUtil.RenameCaption(showTrl.FastTable, "IS_KERBEROS_ENABLED", Global.GetString("Enabled Kerberos"));
            FastUtil.RenameCaption(showTrl.FastTable, "IS_SAML_ENABLED", Global.GetString("Enabled Saml"));
            FastUtil.RenameCaption(showTrl.FastTable, "IS_X509_ENABLED", Global.GetString("Enabled X509"));
        }

        /// <summary>
        /// Create SAPHANA trl tab
        /// </summary>
        /// <param name="userTrl">The user trl.</param>
        /// <param name="conn">The conn.</param>
        /// <returns></returns>
        public static ITrl CreateSamlProvider(UserTrl userTrl, Db.IConnection conn)
        {
            // No QueryDone handler is attached here, so this tab shows the query's column names as
            // returned.
            SAPHanaShowTrl trl = new SAPHanaShowTrl(userTrl.Location + "/SAMLPROVIDERS", conn, new ShowTrlCallback(CreateControl))
            {
                Name = Global.GetString("SamlProviders"),
                Sql = SamlProviderListTrl.ListSamlProvidersForUser,
                Parameters = new object[] { userTrl.Name }
            };
            return trl;
        }

        /// <summary>
        /// Create SAPHANA trl tab
        /// </summary>
        /// <param name="userTrl">The user trl.</param>
        /// <param name="conn">The conn.</param>
        /// <returns></returns>
        public static ITrl CreateRoleTrl(UserTrl userTrl, Db.IConnection conn)
        {
            // Queries InitSql.ListRoleForUser with the user name. Like the SAML tab, it keeps the
            // raw column captions.
            SAPHanaShowTrl trl = new SAPHanaShowTrl(userTrl.Location + "/ROLES", conn, new ShowTrlCallback(CreateControl))
            {
                Name = Global.GetString("Roles"),
                Sql = InitSql.ListRoleForUser,
                Parameters = new object[] { userTrl.Name }
            };
            return trl;
        }
    }
}
