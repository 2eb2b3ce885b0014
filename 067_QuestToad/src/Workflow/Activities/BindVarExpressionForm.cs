/*
 * A dialog for building an expression. A text box holds the expression above a list of the
 * automation variables visible to the activity. Double-clicking a name inserts it wrapped in #
 * marks. Execute creates the form, shows it through the editor service when one is given, and
 * returns the edited text only when the dialog ends with OK.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Workflow.ComponentModel;
using Quest.Toad.Util;

namespace Quest.Toad.Workflow.Activities
{
	/// <summary>
	/// Builds an expression from text and the automation variables (#Name#) the activity sees,
	/// for example a file-name suffix.
	/// </summary>
	public class BindVarExpressionForm : Form
	{
		private readonly TextBox expressionBox = new TextBox();
		private readonly ListBox variableList = new ListBox();

		public BindVarExpressionForm(Activity activity, string expression)
		{
			Text = Global.GetString("Build expression");
			Width = 420;
			Height = 300;
			expressionBox.Dock = DockStyle.Top;
			// A null expression is shown as an empty box.
			expressionBox.Text = expression ?? string.Empty;
			variableList.Dock = DockStyle.Fill;
			foreach (VariableDescription variable in BindVariableCheck.GetVisibleAutomationVars(activity, null, -1))
			{
				// Only the variable names are kept, in the order they are returned.
				variableList.Items.Add(variable.Variable_Name);
			}
			variableList.DoubleClick += (s, e) =>
			{
				if (variableList.SelectedItem != null)
				{
					// Replaces the current selection, or inserts at the caret when nothing is
					// selected. Picking RUN_DATE inserts "#RUN_DATE#".
					expressionBox.SelectedText = "#" + variableList.SelectedItem + "#";
				}
			};
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
			Controls.Add(variableList);
			Controls.Add(expressionBox);
			Controls.Add(ok);
			// Enter closes the dialog with OK. Closing the window any other way gives a result
			// that is not OK.
			AcceptButton = ok;
		}

		public string Expression
		{
			get { return expressionBox.Text; }
		}

		/// <summary>Shows the form; the expression built, or the one given when cancelled.</summary>
		public static string Execute(Activity activity, string expression, IWindowsFormsEditorService service)
		{
			using (BindVarExpressionForm form = new BindVarExpressionForm(activity, expression))
			{
				// Uses the property grid's editor service when one is given; otherwise the form
				// shows itself modally.
				DialogResult result = service != null ? service.ShowDialog(form) : form.ShowDialog();
				// On any result other than OK, the expression passed in is returned unchanged.
				return result == DialogResult.OK ? form.Expression : expression;
			}
		}
	}
}
