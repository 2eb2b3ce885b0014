/*
 * Builds the script that adds a user to a database. Initialize fills the three combos: the
 * database is fixed to the parsed schema and disabled, groups come from that database with
 * "public" preselected, and logins come from a list named for logins without users. GetScript
 * checks the input first and returns only an error notice if it fails; otherwise it emits a USE
 * followed by CREATE USER. The guest box and login combo adjust the other fields as the user
 * edits.
 */
using System.Windows.Forms;
using DevExpress.XtraBars;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.Gui;
using Quest.Toad.Notification;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Group;
using Quest.Toad.SAP.Trl.ASE.Login;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.ASE.User
{
    public sealed partial class UserEditForm : SybaseBaseDoeForm
    {
        public UserEditForm()
        {
            InitializeComponent();
            DatabaseType = Global.GetString("User");
        }

        private void CheckForErrors(ScriptInfo script)
        {
            // A blank name is allowed only when guest is checked, because GetScript then uses
            // "guest" instead.
            if (string.IsNullOrEmpty(teName.Text) && !ceGuest.Checked)
            {
                ScriptError error = new ScriptError(Global.GetString("Missing user name"), Global.GetString("User name is required and cannot be blank"), doeGeneral, teName, null);
                script.Errors.Add(error);
            }           
        }

        protected override void Initialize()
        {
            DatabaseListTrl dbListTrl = new DatabaseListTrl(Connection);

            dbCombo.Trl = dbListTrl;
            dbCombo.SelectItemByName(Trl.Parser.Schema);
            dbCombo.Enabled = false;


            // The group list is built from this selected database, so it must come after the
            // selection above.
            DatabaseTrl d = (DatabaseTrl) dbCombo.EditValue;

            GroupListTrl gListTrl = new GroupListTrl(d.Name, d.Connection);
            
            cbGroup.Trl = gListTrl;
            cbGroup.SelectItemByName("public");
            LoginListTrl loginListTrl = new LoginListTrl(Connection, LoginListTrl.LoginsWithoutUsers);
            // The schema fills four query parameters; the cache is cleared so the list reloads
            // with them.
            loginListTrl.Parameters = new object[] { Trl.Parser.Schema, Trl.Parser.Schema, Trl.Parser.Schema, Trl.Parser.Schema };
            loginListTrl.InvalidateCache();
            loginCombo.Trl = loginListTrl;
        }

        public override ScriptInfo GetScript()
        {
            ScriptInfo script = new ScriptInfo();

            CheckForErrors(script);

            NotificationInfo notification = new NotificationInfo(ObjectActivity.Created, Trl);
            // With errors, the script holds only this hint text and no SQL.
            if (script.Errors.Count > 0)
            {
                notification.Append(Global.GetString("-- Errors encountered generating script"));
                notification.Append("\n");
                notification.Append(Global.GetString("-- Select items in the error list to the left"));
                script.NotificationInfo.Add(notification);
                return script;
            }

            string user = "guest";

            if (!ceGuest.Checked)
            {
                user = teName.Text;
            }

            AseSqlBuilder builder = new AseSqlBuilder(Connection);
            builder.Batch = true;
            // USE comes first so the new user is created in the chosen database.
            builder.Use(dbCombo.Text)
                   .CreateUser(user, loginCombo.Text, cbGroup.Text);

            notification.Append(builder.ToString());                


            script.NotificationInfo.Add(notification);
            return script;
        }

        private void ceGuest_CheckedChanged(object sender, System.EventArgs e)
        {
            // Guest mode disables name, login and group together.
            teName.Enabled = loginCombo.Enabled = cbGroup.Enabled = !ceGuest.Checked;
        }

        private void loginCombo_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Choosing a login suggests it as the user name, which can still be edited.
            teName.Text = loginCombo.Text;
        }



    }
}
