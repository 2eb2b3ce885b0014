/*
 * Builds the general settings page of the scheme editor: a two-column grid of captioned editors
 * above a definition control that fills the rest. The editors are only created and exposed here;
 * no values are loaded or saved in this class.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Controls;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.Editor
{
	/// <summary>
	/// The "General Settings" page of the scheme editor: what the browser definition is for (database
	/// type and versions, author, locale), the SQL syntax of the source, and the named SQL texts.
	/// </summary>
	public sealed class SchemeDataControl : BaseUserControl
	{
		private readonly TableLayoutPanel layout;

		public SchemeDataControl()
		{
			// Two columns with AutoSize and top docking let the grid grow to fit its rows, while
			// the definition control takes the space below.
			layout = new TableLayoutPanel { Dock = DockStyle.Top, ColumnCount = 2, AutoSize = true, Name = "layout" };
			TypeEdit = AddText("Database type", "typeEdit");
			// The database type can be seen on this page but not edited.
			TypeEdit.Properties.ReadOnly = true;
			VersionEdit = AddText("Definition version", "versionEdit");
			MinimumVersionEdit = AddText("Minimum server version", "minimumVersionEdit");
			MaximumVersionEdit = AddText("Maximum server version", "maximumVersionEdit");
			AuthorEdit = AddText("Author", "authorEdit");
			LocaleEdit = AddText("Locale", "localeEdit");
			UserTypeEdit = new ComboBoxEdit { Name = "userTypeEdit", Width = 200 };
			// The entries are translated texts, in the order Developer, DBA, Both.
			UserTypeEdit.Properties.Items.AddRange(new object[] { Global.GetString("Developer"), Global.GetString("DBA"), Global.GetString("Both") });
			AddRow("User type", UserTypeEdit);
			StartQuoteEdit = AddText("Start quote", "startQuoteEdit");
			EndQuoteEdit = AddText("End quote", "endQuoteEdit");
			ParameterMarkerEdit = AddText("Parameter marker", "parameterMarkerEdit");
			StatementTerminatorEdit = AddText("Statement terminator", "statementTerminatorEdit");
			BatchTerminatorEdit = AddText("Batch terminator", "batchTerminatorEdit");
			UsesOwnerEdit = new CheckEdit { Name = "usesOwnerEdit" };
			UsesOwnerEdit.Properties.Caption = Global.GetString("Objects have owners");
			// The check box shows its own caption, so the label cell beside it gets an empty
			// caption.
			AddRow(string.Empty, UsesOwnerEdit);
			DefinitionControl = new DataDefinitionControl { Name = "definitionControl", Dock = DockStyle.Fill };
			// Added last, the grid is docked first and takes the top; the definition control then
			// fills the remaining area.
			Controls.Add(DefinitionControl);
			Controls.Add(layout);
		}

		/// <summary>
		/// Each call adds a new grid row, so the order of the calls sets the order of the rows on
		/// the page.
		/// </summary>
		private TextEdit AddText(string caption, string name)
		{
			TextEdit edit = new TextEdit { Name = name, Width = 200 };
			AddRow(caption, edit);
			return edit;
		}

		private void AddRow(string caption, Control control)
		{
			// Controls fill the grid left to right, so each label lands in the first column with
			// its editor beside it. The caption is translated first.
			layout.Controls.Add(new Label { Text = Global.GetString(caption), AutoSize = true, Anchor = AnchorStyles.Left });
			layout.Controls.Add(control);
		}

		public TextEdit TypeEdit { get; private set; }
		public TextEdit VersionEdit { get; private set; }
		public TextEdit MinimumVersionEdit { get; private set; }
		public TextEdit MaximumVersionEdit { get; private set; }
		public TextEdit AuthorEdit { get; private set; }
		public TextEdit LocaleEdit { get; private set; }
		public ComboBoxEdit UserTypeEdit { get; private set; }
		public TextEdit StartQuoteEdit { get; private set; }
		public TextEdit EndQuoteEdit { get; private set; }
		public TextEdit ParameterMarkerEdit { get; private set; }
		public TextEdit StatementTerminatorEdit { get; private set; }
		public TextEdit BatchTerminatorEdit { get; private set; }
		public CheckEdit UsesOwnerEdit { get; private set; }
		public DataDefinitionControl DefinitionControl { get; private set; }
	}
}
