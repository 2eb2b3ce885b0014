/*
 * Edits a user-defined data type in an ASE database. Initialize fills the database, owner and
 * base-type combos from Trl lists. After that, a new database choice reloads the owners, and a new
 * type choice shows either the size editor or the precision and scale editors. GetScript runs
 * CheckForErrors first. It returns only error notes if any error was found; otherwise it returns a
 * USE plus create-type batch built from the current field values.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using Quest.Common.Util.Extensions;
using Quest.Toad.Controls;
using Quest.Toad.Doe;
using Quest.Toad.Doe.Base;
using Quest.Toad.SAP.Doe.Base.Controls;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.Database;
using Quest.Toad.SAP.Trl.ASE.Datatype;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.SAP.Doe.ASE.UDDT
{
	public sealed partial class UddtEditForm : SybaseBaseDoeForm
	{
		#region Constructors
		public UddtEditForm()
		{
			InitializeComponent();

			this.DatabaseType = Global.GetString("User defined data type");
		}
		#endregion

		#region Private Procedures

		#region CheckForErrors
		/// <summary>
		/// Adds at most one error: an empty name returns at once, so the identity check runs only
		/// when a name is present. For example, identity with varchar adds an error pointing at
		/// typeCombo, while identity with INT passes because case is ignored.
		/// </summary>
		private void CheckForErrors(ScriptInfo script)
		{
			string nullable = (string)rgNullable.EditValue;
			if (String.IsNullOrEmpty(teName.Text))
			{
				var err = new ScriptError(Global.GetString("Missing data type name"), Global.GetString("You need to enter a type name"), doeGeneral, teName, null);
				script.Errors.Add(err);
				return;
			}

			if (nullable.Equals("identity", StringComparison.InvariantCultureIgnoreCase) 
				&& !typeCombo.Text.Equals("int", StringComparison.InvariantCultureIgnoreCase)
				&& !typeCombo.Text.Equals("numeric", StringComparison.InvariantCultureIgnoreCase)
			)
			{
				var err = new ScriptError(Global.GetString("Identity error"), Global.GetString("When using identity base type must be either int or numeric"), doeGeneral, typeCombo, null);
				script.Errors.Add(err);
			}
		}
		#endregion

		#region PopulateOwnerComboBox
		/// <summary>
		/// Reloads the owner list for whichever database dbCombo holds. It preselects the first
		/// user returned by CurrentUserTrl and leaves the selection alone when that list is empty.
		/// </summary>
		private void PopulateOwnerComboBox()
		{
			DatabaseTrl db = (DatabaseTrl)dbCombo.EditValue;
			ownerCombo.Trl = new UserListTrl(db.Name, db.Connection);
			CurrentUserTrl current = new CurrentUserTrl(db.Name, Connection);
			if (current.GetTrlCount() > 0)
			{
				UserTrl currentOwner = (UserTrl)current.GetTrls()[0];
				ownerCombo.SelectItemByName(currentOwner.Name);
			}
		}
		#endregion

		#region Initialize
		protected override void Initialize()
		{
			// removes the SelectedIndexChanged handler, otherwise we get two PopulateOwners, which seems to break something
			dbCombo.SelectedIndexChanged -= dbCombo_SelectedIndexChanged;
			dbCombo.Trl = new DatabaseListTrl(Connection);
			// Selects the database named by the schema of the object being edited.
			dbCombo.SelectItemByName(this.Trl.Parser.Schema);

			// Called directly because the change handler is detached, so the owner list is filled
			// exactly once here.
			PopulateOwnerComboBox();

			// Base types are listed for the database name just selected.
			typeCombo.Trl = new BaseDataTypeListTrl(dbCombo.Text, Connection);
			TrlCollection trl = typeCombo.Trl.GetTrls();
			
			ITrl ts = trl.Find(param => param.Name == "timestamp");
			// Removes timestamp from the choices by its position in the Trl collection, so this
			// relies on the combo items being in the same order as that collection.
			typeCombo.Properties.Items.Remove(typeCombo.Properties.Items[trl.IndexOf(ts)]);
			typeCombo.Refresh();
			typeCombo.SelectItemByName("int");

			// Reattached so later user changes of database reload the owners.
			dbCombo.SelectedIndexChanged += dbCombo_SelectedIndexChanged;
		}
		#endregion

		#region GetScript
		/// <summary>
		/// This procedure compiles a SQL script with any changes made on the form.
		/// </summary>
		public override ScriptInfo GetScript()
		{
			ScriptInfo scr = new ScriptInfo();
			this.CheckForErrors(scr);

			NotificationInfo info = new NotificationInfo(Notification.ObjectActivity.Modify, Trl);
			// With errors, the notification holds only comment lines and no SQL.
			if (scr.Errors.Count > 0)
			{
				info.Append(Global.GetString("-- Errors encountered generating script"));
				info.Append("\n");
				info.Append(Global.GetString("-- Select items in the error list to the left"));
				scr.NotificationInfo.Add(info);

				return scr;
			}

			AseSqlBuilder builder = new AseSqlBuilder(Connection) { Batch = true };
			// Size, precision and scale are passed for every type, including when their editors
			// are hidden.
			builder.Use(dbCombo.Text)
			       .CreateUDDT(true,
					teName.Text,
					(UserTrl)ownerCombo.SelectedTrl,
					Trl.Connection.ConnectOptions.UserName,
					typeCombo.Text,
					(string)rgNullable.EditValue,
					seSize.Value,
					sePrecision.Value,
					seScale.Value
					);

			info.Append(builder.ToString());
			scr.NotificationInfo.Add(info);

			return scr;
		}
		#endregion

		#region Event Handlers

		private void dbCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.PopulateOwnerComboBox();
		}

		private void typeCombo_SelectedIndexChanged(object sender, EventArgs e)
		{
			// Sized types, float among them, show only the size editor; decimal and numeric show
			// precision and scale; any other type, such as int, shows none of the three.
			if (typeCombo.Text.In(new[] { "binary", "char", "float", "nchar", "nvarchar", "univarchar", "unichar", "varbinary", "varchar" }, StringComparison.InvariantCultureIgnoreCase))
			{
				lSize.Visible = seSize.Visible = true;
				lPrecision.Visible = sePrecision.Visible = lScale.Visible = seScale.Visible = false;
			}
			else if (typeCombo.Text.In(new[] { "decimal", "numeric" }, StringComparison.InvariantCultureIgnoreCase))
			{
				lSize.Visible = seSize.Visible = false;
				lPrecision.Visible = sePrecision.Visible = lScale.Visible = seScale.Visible = true;
			}
			else
			{
				lSize.Visible = seSize.Visible = false;
				lPrecision.Visible = sePrecision.Visible = lScale.Visible = seScale.Visible = false;
			}
		}
		#endregion

		#endregion
	}
}
