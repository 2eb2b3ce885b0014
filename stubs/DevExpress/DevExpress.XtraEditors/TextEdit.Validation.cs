// Stand-in for DevExpress (not served): only the members the parts call.
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors
{
    public partial class TextEdit
    {
        public ErrorIconAlignment ErrorIconAlignment { get; set; }
        public event InvalidValueExceptionEventHandler InvalidValue;

        /// <summary>Runs the editor's validation (its Validating handlers).</summary>
        public bool DoValidate()
        {
            var e = new System.ComponentModel.CancelEventArgs();
            OnValidating(e);
            if (!e.Cancel) OnValidated(System.EventArgs.Empty);
            return !e.Cancel;
        }
    }
}
