// The hub client's own code, missing from the sources; written from its callers.
using System.Windows.Forms;
using Quest.Toad.Publishing;

namespace Quest.Toad.CloudDB.Publishing
{
    /// <summary>The Windows account an automation script runs as on the hub, and its longest run time (minutes).</summary>
    public partial class PublishingCredentialControl : UserControl
    {
        private readonly TextBox user = new TextBox();
        private readonly TextBox password = new TextBox { UseSystemPasswordChar = true };
        private readonly TextBox domain = new TextBox();
        private readonly NumericUpDown maxTime = new NumericUpDown { Maximum = 100000 };

        public PublishingCredentialControl()
        {
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2 };
            layout.Controls.Add(new Label { Text = "User", AutoSize = true }); layout.Controls.Add(user);
            layout.Controls.Add(new Label { Text = "Password", AutoSize = true }); layout.Controls.Add(password);
            layout.Controls.Add(new Label { Text = "Domain", AutoSize = true }); layout.Controls.Add(domain);
            layout.Controls.Add(new Label { Text = "Max. execution time (min)", AutoSize = true }); layout.Controls.Add(maxTime);
            Controls.Add(layout);
        }

        public PublishingAction PublishingAction { get; set; }
        public string Username { get { return user.Text; } set { user.Text = value; } }
        public string Password { get { return password.Text; } set { password.Text = value; } }
        public string Domain { get { return domain.Text; } set { domain.Text = value; } }
        public int MaxExecutionTime { get { return (int)maxTime.Value; } set { maxTime.Value = value; } }
        /// <summary>The credentials were checked and are good (set by ValidateCredentials).</summary>
        public bool CredentialsValid { get; private set; } = true;

        /// <summary>Fills in the current Windows user.</summary>
        public void RetrieveAndDisplayCurrentUserCredentials()
        {
            Username = System.Environment.UserName;
            Domain = System.Environment.UserDomainName;
        }

        /// <summary>A user is given when a password is.</summary>
        public bool ValidateForm() { return string.IsNullOrEmpty(Password) || !string.IsNullOrEmpty(Username); }

        /// <summary>The credentials are complete enough to run a script with.</summary>
        public bool ValidateCredentials()
        {
            CredentialsValid = ValidateForm();
            return CredentialsValid;
        }

        public string GetSummary()
        {
            return (string.IsNullOrEmpty(Username) ? "Hub service account" : (string.IsNullOrEmpty(Domain) ? Username : Domain + "\\" + Username))
                + (MaxExecutionTime > 0 ? ", at most " + MaxExecutionTime + " min" : string.Empty);
        }
    }
}
