/*
 * A fixed-size form with user ID and password boxes, prefilled from the constructor. The OK and
 * Cancel buttons carry DialogResult values, so clicking one closes a form opened with ShowDialog
 * with that result. Through AcceptButton and CancelButton, Enter and Escape press those buttons.
 */
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Util;

namespace Quest.Toad.DB2
{
	/// <summary>
	/// Asks for the user id and password the DB2 command line processor connects with (filled
	/// with the values given, which the user may change).
	/// </summary>
	public sealed class DB2CLPConnectionDialog : Form
	{
		private readonly TextBox userIdBox;
		private readonly TextBox passwordBox;

		public DB2CLPConnectionDialog(string userId, string password)
		{
			Text = Global.GetString("Connect");
			StartPosition = FormStartPosition.CenterScreen;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MinimizeBox = false;
			MaximizeBox = false;
			ClientSize = new Size(320, 120);

			Label userIdLabel = new Label { Text = Global.GetString("User ID:"), Location = new Point(12, 15), AutoSize = true };
			userIdBox = new TextBox { Text = userId, Location = new Point(100, 12), Width = 208 };
			Label passwordLabel = new Label { Text = Global.GetString("Password:"), Location = new Point(12, 45), AutoSize = true };
			// The password is masked on screen with the system password character, but the box
			// still holds it as plain text.
			passwordBox = new TextBox { Text = password, Location = new Point(100, 42), Width = 208, UseSystemPasswordChar = true };
			Button ok = new Button { Text = Global.GetString("OK"), DialogResult = DialogResult.OK, Location = new Point(152, 84) };
			Button cancel = new Button { Text = Global.GetString("Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(233, 84) };
			AcceptButton = ok;
			CancelButton = cancel;
			Controls.AddRange(new Control[] { userIdLabel, userIdBox, passwordLabel, passwordBox, ok, cancel });
		}

		/// <summary>
		/// Both getters read the boxes live, so read them after ShowDialog returns OK to get what
		/// the user typed.
		/// </summary>
		public string UserID { get { return userIdBox.Text; } }

		public string Password { get { return passwordBox.Text; } }
	}
}
