/*
 * Hosts the expression editor form as a borderless child that fills the panel, so the editor can
 * sit inside another dialog. StartEdit loads the column's current expression into the editor and
 * shows it. The OK and cancel buttons both end in OnEditDone, which writes the expression into the
 * column only when it is applied and then raises exp_edit_done with the outcome. The form is built
 * once and reused for every later edit.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using Quest.Analytics.Model;

namespace Quest.Toad.DimensionalBrowser
{
    public delegate void ExpressionEditDoneHandler(string expression, bool isApplied);

    /// <summary>
    /// Holds the expression editor form inside the calculated-column dialog and reports when the user applies or
    /// cancels an edit of the unbound column's expression.
    /// </summary>
    public class UnboundExpressionPanel : PanelControl
    {
        private UnboundExpressionForm _form;

        public event ExpressionEditDoneHandler exp_edit_done;

        public GridColumn UnboundColumn { get; set; }

        public List<GlobalVariable> GlobalVariables { get; set; }

        /// <summary>
        /// Creates the editor on first read, for whatever UnboundColumn holds at that moment, which
        /// may be null.
        /// </summary>
        public MyUnboundColumnExpressionEditorForm Form
        {
            get
            {
                if (_form == null)
                {
                    CreateForm(UnboundColumn);
                }
                return _form;
            }
        }

        /// <summary>
        /// Shows the editor for the column, starting from its current expression.
        /// </summary>
        public void StartEdit(GridColumn column)
        {
            UnboundColumn = column;
            // The form is built for the first column only; later calls reuse it and pass the new
            // column only through UnboundColumn and the memo text.
            if (_form == null)
            {
                CreateForm(column);
            }
            _form.ResetMemoText(column == null ? string.Empty : column.UnboundExpression);
            _form.Show();
        }

        private void CreateForm(GridColumn column)
        {
            // TopLevel must be false for a form to be added to Controls as a child; the border is
            // removed and Dock makes it fill the panel.
            _form = new UnboundExpressionForm(column)
            {
                TopLevel = false,
                FormBorderStyle = FormBorderStyle.None,
                Dock = DockStyle.Fill
            };
            // With no dialog result, an OK click only runs the handler below and sets no dialog
            // result on the form.
            _form.buttonOK.DialogResult = DialogResult.None;
            _form.buttonOK.Click += (sender, e) => OnEditDone(_form.GetExpression(), true);
            var cancel = _form.CancelButton as Control;
            if (cancel != null)
            {
                ((Button)cancel).DialogResult = DialogResult.None;
                // Cancel reports a null expression, which OnEditDone never writes into the column.
                cancel.Click += (sender, e) => OnEditDone(null, false);
            }
            Controls.Add(_form);
        }

        private void OnEditDone(string expression, bool isApplied)
        {
            if (isApplied && UnboundColumn != null)
            {
                UnboundColumn.UnboundExpression = expression;
            }
            exp_edit_done?.Invoke(expression, isApplied);
        }
    }
}
