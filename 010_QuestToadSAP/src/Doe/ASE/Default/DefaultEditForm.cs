/*
 * Edits a Sybase ASE default, either as a new object or as an existing one being altered.
 * Initialize loads the database list and, for an existing object, the current values, then picks
 * the matching database and owner. GetScript checks the required fields through CheckForErrors. If
 * a field is missing it returns only error notes; otherwise it returns the SQL that AseSqlBuilder
 * produces. The owner list depends on the chosen database, so dbCombo_SelectedIndexChanged
 * rebuilds it each time the database changes.
 */
using System;
using System.Text;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Doe.ASE.Default
{
    public sealed partial class DefaultEditForm:SybaseBaseDoeForm
    {
		/// <summary>
		/// Holds the expression loaded in alter mode, so GetScript can skip building SQL when the
		/// user left it unchanged.
		/// </summary>
		private string originalConstantExpression;
        #region Constructors

        public DefaultEditForm()
        {
            InitializeComponent();
            DatabaseType = Quest.Toad.Util.Global.GetString("Default");
        }

        #endregion

        #region IDoe implementation

        protected override bool HandleType(Quest.Toad.Trl.ITrl trl)
        {
            return trl is Quest.Toad.SAP.Trl.ASE.Default.DefaultTrl;
        }

        #endregion IDoe implementation

        #region BaseDoeForm's abstract methods to implement

        /// <summary>
        /// Adds one ScriptError for each required field that is null or empty, so both errors can
        /// be reported at once; each error names the page and the control to jump to.
        /// </summary>
        private void CheckForErrors(Quest.Toad.Doe.ScriptInfo script)
        {
            //
            // Check if the required default name field has been filled in
            //
            if (string.IsNullOrEmpty(teName.Text))
            {
                Quest.Toad.Doe.ScriptError c = new Quest.Toad.Doe.ScriptError(
                    Quest.Toad.Util.Global.GetString("Missing default name"),
                    Quest.Toad.Util.Global.GetString("You need to enter a default name"),
                    doeGeneral,
                    teName);

                script.Errors.Add(c);
            }
            //
            // Check if the required default expression field has been filled in
            //
            if (string.IsNullOrEmpty(defaultEditControl.Editor.Text))
            {
                Quest.Toad.Doe.ScriptError c1 = new Quest.Toad.Doe.ScriptError(
                    Quest.Toad.Util.Global.GetString("Missing default expression"),
                    Quest.Toad.Util.Global.GetString("You need to enter a default expression"),
                    doeGeneral,
                    defaultEditControl);

                script.Errors.Add(c1);
            }
        }

        protected override void Initialize()
        {
            // Detached so the programmatic selections below do not fire it; the handler is called
            // directly after each database selection instead, and reattached at the end.
            dbCombo.SelectedIndexChanged -= new EventHandler(dbCombo_SelectedIndexChanged);

            dbCombo.Trl = new Quest.Toad.SAP.Trl.ASE.Database.DatabaseListTrl(Connection);
            defaultEditControl.Connection = Trl.Connection;

            if (IsCreate)
            {
                // The database is selected first because the owner list is built from it; only
                // then can an owner be picked.
                dbCombo.SelectItemByName(Trl.Parser.Schema);
                dbCombo_SelectedIndexChanged(null, null);

                Trl.ASE.User.CurrentUserTrl userTrl = new Trl.ASE.User.CurrentUserTrl(Trl.Parser.Schema, Trl.Connection);
                // Only the first entry returned for the current user is used; when none exists,
                // the owner stays unselected.
                if (userTrl.GetTrlCount() > 0)
                {
                    Trl.ASE.User.UserTrl trl = (Trl.ASE.User.UserTrl)userTrl.GetTrls()[0];
                    ownerCombo.SelectItemByName(trl.Name);
                }
            }

            if (IsAlter && Trl != null && Trl is Quest.Toad.SAP.Trl.ASE.Default.DefaultTrl)
            {
                Trl.ASE.Default.DefaultTrl defaultTrl = Trl as Trl.ASE.Default.DefaultTrl;
                dbCombo.SelectItemByName(defaultTrl.Parser.Schema);
                dbCombo_SelectedIndexChanged(null, null);
                ownerCombo.SelectItemByName(defaultTrl.DefaultData.Owner);
                teName.Text = defaultTrl.Name;
                defaultEditControl.Editor.Text = originalConstantExpression = defaultTrl.GetConstantExpression();
                // In alter mode the name, database and owner are locked, so only the expression
                // can be edited.
                dbCombo.Enabled = ownerCombo.Enabled = teName.Enabled = false;
            }

            dbCombo.SelectedIndexChanged += new EventHandler(dbCombo_SelectedIndexChanged);
        }

        public override Quest.Toad.Doe.ScriptInfo GetScript()
        {
            Quest.Toad.Doe.ScriptInfo script = new Quest.Toad.Doe.ScriptInfo();

            CheckForErrors(script);

            Quest.Toad.Doe.NotificationInfo notificationInfo = new Quest.Toad.Doe.NotificationInfo(Quest.Toad.Notification.ObjectActivity.Create, Trl);

            // With any errors, the notification carries only comment lines and no SQL is built.
            if (script.Errors.Count > 0)
            {
                notificationInfo.Append(Quest.Toad.Util.Global.GetString("-- Errors encountered generating script"));
                notificationInfo.Append("\n");
                notificationInfo.Append(Quest.Toad.Util.Global.GetString("-- Select items in the error list to the left"));

                script.NotificationInfo.Add(notificationInfo);

                return script;
            }

            SQL.AseSqlBuilder sqlBuilder = new SQL.AseSqlBuilder(Connection);
            sqlBuilder.Batch = true;

            if (IsCreate)
            {
                sqlBuilder.Use(dbCombo.Text).CreateDefault(teName.Text, ownerCombo.Text, defaultEditControl.Editor.Text, false);

            }

            // For alter, a statement is added only if the expression text differs from the loaded
            // one; an unchanged expression adds nothing to the builder.
            if (IsAlter && defaultEditControl.Editor.Text != originalConstantExpression)
            {
                sqlBuilder.Use(dbCombo.Text).CreateDefault(teName.Text, ownerCombo.Text, defaultEditControl.Editor.Text, true);

            }

            notificationInfo.Append(sqlBuilder.ToString());
            script.NotificationInfo.Add(notificationInfo);

            return script;
        }
		#endregion

		private void dbCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Replaces the owner list with the users of the selected database, so the owner
            // choices always follow the database choice.
            Trl.ASE.Database.DatabaseTrl databaseTrl = (Trl.ASE.Database.DatabaseTrl)dbCombo.EditValue;
            ownerCombo.Trl = new Trl.ASE.User.UserListTrl(databaseTrl.Name, databaseTrl.Connection);
        }
    }
}
