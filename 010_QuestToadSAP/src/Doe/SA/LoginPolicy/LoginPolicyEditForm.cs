/*
 * Object editor form for a login policy. In create mode the property grid shows options built from
 * the connection alone, with an empty name. In alter mode it shows the existing policy's options,
 * its name (locked) and its comment. GetScript checks the name first, then builds a batch SQL
 * script from the grid object's SQL text and the comment memo. Initialize must run before
 * GetScript or the reset button, because both use whatever object Initialize put in the grid.
 */
using System;
using System.Text;
using System.Windows.Forms;
using Quest.Toad.BrokerFactory;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.SA.LoginPolicy;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Doe.SA.LoginPolicy
{
	public partial class LoginPolicyEditForm : SybaseBaseDoeForm
	{
		/// <summary>
		/// Options built from the connection alone; the grid edits these in create mode.
		/// </summary>
		LoginPolicyProperties rootPolicyOptions;
		LoginPolicyProperties currentPolicyOptions;

		public LoginPolicyEditForm()
		{
			InitializeComponent();
			DatabaseType = Global.GetString("Login Policy");
		}
		protected override void Initialize()
		{
			base.Initialize();

			rootPolicyOptions = new LoginPolicyProperties(Connection);

			if (IsCreate)
			{
				rootPolicyOptions.LoginPolicyName = "";
				this.livePropertyGridLoginPolicyOptions.SelectedObject = rootPolicyOptions;
			}
			if (IsAlter)
			{
				// Options loaded from the existing policy's Trl; the grid edits these in alter
				// mode.
				currentPolicyOptions = new LoginPolicyProperties(Trl as LoginPolicyTrl, Connection);
				this.livePropertyGridLoginPolicyOptions.SelectedObject = currentPolicyOptions;
				this.loginPolicyEdit.Text = Trl.Name;
				// The name is locked here because both the ALTER and the COMMENT statements target
				// this box's text.
				this.loginPolicyEdit.Enabled = false;
				this.teComments.Text = (Trl as LoginPolicyTrl).Comment;
			}
		}

		protected override bool HandleType(ITrl trl)
		{
			return trl is LoginPolicyTrl;
		}

		public override ScriptInfo GetScript()
		{
			ScriptInfo script = new ScriptInfo();
			// When any error is found, the script carries only the error notice text and no SQL.
			CheckForErrors(script);
			NotificationInfo info = null;
			if (IsCreate)
			{
				info = new NotificationInfo(Notification.ObjectActivity.Create, Trl);
			}
			else if (IsAlter)
			{
				info = new NotificationInfo(Notification.ObjectActivity.Alter, Trl);
			}
			if (script.Errors.Count > 0)
			{
				info.Append(Global.GetString("-- Errors encountered generating script"));
				info.Append("\n");
				info.Append(Global.GetString("-- Select items in the error list to the left"));
				script.NotificationInfo.Add(info);
				return script;
			}
			SASqlBuilder builder = new SASqlBuilder(Connection);
			builder.Batch = true;

			// The SQL text comes from whichever options object the grid holds. In alter mode an
			// empty result skips the ALTER statement, so a comment-only change still yields its
			// comment statement.
			string ddl = (livePropertyGridLoginPolicyOptions.SelectedObject as LoginPolicyProperties).ToSQLString();
			if (IsCreate)
			{
				builder.CreateLoginPolicy(loginPolicyEdit.Text, ddl);
			}
			if (IsAlter && !string.IsNullOrEmpty(ddl))
			{
				builder.AlterLoginPolicy(loginPolicyEdit.Text, ddl);
			}

			// In both modes a non-empty memo adds a comment statement; an empty memo adds none.
			if (!string.IsNullOrEmpty(teComments.Text))
			{
				builder.CreateComment("LOGIN POLICY", loginPolicyEdit.Text, teComments.Text);
			}
			info.Append(builder.ToString());
			script.NotificationInfo.Add(info);
			return script;
		}

		private void CheckForErrors(ScriptInfo script)
		{
			// Only null or empty names fail this check; a name of spaces passes.
			if (string.IsNullOrEmpty(this.loginPolicyEdit.Text))
			{
				ScriptError error = new ScriptError(Global.GetString("Missing login policy name"), Global.GetString("login policy name is required and cannot be blank"), doePageControlGeneral, loginPolicyEdit, null);
				script.Errors.Add(error);
			}
		}

		private void btnReset_Click(object sender, EventArgs e)
		{
			(livePropertyGridLoginPolicyOptions.SelectedObject as LoginPolicyProperties).ResetToRootDefault();
			livePropertyGridLoginPolicyOptions.Refresh();
		}
	}
}
