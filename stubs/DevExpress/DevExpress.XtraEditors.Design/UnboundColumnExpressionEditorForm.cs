// Stand-in for DevExpress (not served): the expression editor dialog of an unbound column, only the members the parts call.
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Design
{
    /// <summary>
    /// The dialog that edits a column's expression. Its controls keep the order of the original dialog, which
    /// derived forms address by index: 0 the expression, 1 Clear, 2 Validate, 3 categories, 4 items, 5 function groups,
    /// 6 description, 7-17 operator buttons, 18-23 the type row, 24 the result type, 25 the OK/Cancel panel.
    /// </summary>
    public class UnboundColumnExpressionEditorForm : XtraForm
    {
        private static readonly string[] Operators = { "+", "-", "*", "/", "%", "=", "<>", ">", "<", "And", "Or" };

        public UnboundColumnExpressionEditorForm(object contextInstance, IDesignerHost designerHost)
        {
            ContextInstance = contextInstance;
            Text = "Expression Editor";
            ClientSize = new Size(620, 420);

            var categories = new ListBoxControl { Left = 10, Top = 200, Width = 140, Height = 170 };
            categories.Items.AddRange(new object[] { "Functions", "Operators", "Fields", "Constants" });
            var items = new ListBoxControl { Left = 160, Top = 224, Width = 200, Height = 146 };
            var groups = new ComboBoxEdit { Left = 160, Top = 200, Width = 200 };
            groups.Properties.Items.AddRange(new object[] { "(All)", "Date-time", "Logical", "Math", "String" });
            var description = new LabelControl { Left = 370, Top = 200, Width = 240, Height = 170 };
            ExpressionMemoEdit = new MemoEdit { Left = 10, Top = 40, Width = 600, Height = 120 };

            Controls.Add(ExpressionMemoEdit);
            Controls.Add(new SimpleButton { Text = "Clear", Left = 193, Top = 170, Width = 38 });
            Controls.Add(new SimpleButton { Text = "Validate", Left = 178, Top = 170, Width = 14 });
            Controls.Add(categories);
            Controls.Add(items);
            Controls.Add(groups);
            Controls.Add(description);
            for (int i = 0; i < Operators.Length; i++)
            {
                var op = Operators[i];
                var button = new SimpleButton { Text = op, Left = 240 + i * 32, Top = 170, Width = 30 };
                button.Click += (s, e) => ExpressionMemoEdit.SelectedText = " " + op + " ";
                Controls.Add(button);
            }
            Controls.Add(new ComboBoxEdit { Left = 233, Top = 8, Width = 100 });
            Controls.Add(new TextEdit { Left = 140, Top = 8, Width = 36 });
            Controls.Add(new CheckEdit { Left = 106, Top = 8, Width = 30 });
            Controls.Add(new LabelControl { Left = 74, Top = 10, Width = 30 });
            Controls.Add(new LabelControl { Left = 42, Top = 10, Width = 30 });
            Controls.Add(new LabelControl { Left = 10, Top = 10, Width = 30 });
            Controls.Add(new LabelControl { Left = 370, Top = 170, Width = 240 });

            var buttons = new Panel { Dock = DockStyle.Bottom, Height = 36 };
            var ok = new SimpleButton { Text = "OK", DialogResult = DialogResult.OK, Left = 440, Top = 6 };
            var cancel = new SimpleButton { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 530, Top = 6 };
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The object whose expression is edited (a grid column).</summary>
        public object ContextInstance { get; private set; }

        protected MemoEdit ExpressionMemoEdit { get; private set; }
    }
}
