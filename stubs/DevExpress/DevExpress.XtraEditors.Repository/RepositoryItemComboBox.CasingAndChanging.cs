// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemComboBox
    {
        public event DevExpress.XtraEditors.Controls.ChangingEventHandler EditValueChanging;

        /// <summary>Asks whether the editor (the sender) may take the new value (false when a handler cancels it).</summary>
        internal bool RaiseComboEditValueChanging(object editor, object oldValue, object newValue)
        {
            var e = new DevExpress.XtraEditors.Controls.ChangingEventArgs(oldValue, newValue);
            EditValueChanging?.Invoke(editor, e);
            return !e.Cancel;
        }
        public CharacterCasing CharacterCasing { get; set; }
    }
}
