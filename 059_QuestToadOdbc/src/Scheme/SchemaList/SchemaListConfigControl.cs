/*
 * Adds a name-column picker above the base data configuration page and keeps it in step with an
 * ObjectListDefinition. UpdateAvailableColumns refreshes the columns the picker offers, the
 * Definition getter copies the page into the definition, and the setter loads a definition into
 * the page.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Odbc.Scheme.ObjectList;
using Quest.Toad.Util;

namespace Quest.Toad.Odbc.Scheme.SchemaList
{
	/// <summary>The scheme editor's page of an object list: its data and which column holds the object names.</summary>
	public partial class SchemaListConfigControl : BaseDataConfigControl
	{
		protected ComboBoxEdit nameColumnEdit;
		protected Panel settingsPanel;

		public SchemaListConfigControl()
		{
			settingsPanel = new Panel { Dock = DockStyle.Top, Height = 60, Name = "settingsPanel" };
			settingsPanel.Controls.Add(new LabelControl { Text = Global.GetString("Name column"), Left = 4, Top = 8 });
			nameColumnEdit = new ComboBoxEdit { Left = 120, Top = 4, Width = 200, Name = "nameColumnEdit" };
			settingsPanel.Controls.Add(nameColumnEdit);
			Controls.Add(settingsPanel);
		}

		protected override void UpdateAvailableColumns(List<string> columns)
		{
			base.UpdateAvailableColumns(columns);
			// Cleared first so that columns from an earlier data definition do not remain
			// selectable.
			nameColumnEdit.Properties.Items.Clear();
			nameColumnEdit.Properties.Items.AddRange(columns);
		}

		public override BaseTrlDefinition Definition
		{
			get
			{
				ObjectListDefinition definition = base.Definition as ObjectListDefinition;
				if (definition != null)
				{
					definition.Definition = DataDefinitionControl.DataDefinition;
					// An empty box is stored as null, meaning no name column is chosen.
					definition.NameColumn = string.IsNullOrEmpty(nameColumnEdit.Text) ? null : nameColumnEdit.Text;
				}
				return base.Definition;
			}
			set
			{
				// Definitions of any other type leave the picker and data controls untouched and
				// go straight to the base.
				ObjectListDefinition definition = value as ObjectListDefinition;
				if (definition != null)
				{
					DataDefinitionControl.DataDefinition = definition.Definition;
					// A null NameColumn shows as an empty box, which the getter turns back into
					// null.
					nameColumnEdit.Text = definition.NameColumn;
				}
				base.Definition = value;
			}
		}
	}
}
