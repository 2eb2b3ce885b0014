using DevExpress.XtraEditors;

namespace Quest.Toad.DimensionalBrowser
{
    /// <summary>
    /// The expression editor form as the calculated-column dialog embeds it: its OK button applies the expression.
    /// </summary>
    public class UnboundExpressionForm : MyUnboundColumnExpressionEditorForm
    {
        public SimpleButton buttonOK;

        public UnboundExpressionForm(object contextInstance)
            : base(contextInstance, null)
        {
            buttonOK = (SimpleButton)AcceptButton;
        }
    }
}
