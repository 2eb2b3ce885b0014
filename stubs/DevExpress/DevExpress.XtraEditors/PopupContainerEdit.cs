// Stand-in for DevExpress XtraEditors (not served): a text box whose drop-down button shows a PopupContainerControl; closing it asks for the result value.
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
    public partial class PopupContainerEdit : ButtonEdit
    {
        private ToolStripDropDown dropDown;

        public PopupContainerEdit()
        {
            ButtonClick += (s, e) => ShowPopup();
        }

        protected override RepositoryItemTextEdit CreateProperties() { return new RepositoryItemPopupContainerEdit(); }

        public new RepositoryItemPopupContainerEdit Properties { get { return (RepositoryItemPopupContainerEdit)base.Properties; } }

        public event System.ComponentModel.CancelEventHandler QueryPopUp;

        public event QueryResultValueEventHandler QueryResultValue;

        public bool IsPopupOpen { get { return dropDown != null && dropDown.Visible; } }

        public void ShowPopup()
        {
            PopupContainerControl popup = Properties.PopupControl;
            if (popup == null)
                return;
            CancelEventArgs cancel = new CancelEventArgs();
            if (QueryPopUp != null)
                QueryPopUp(this, cancel);
            if (cancel.Cancel)
                return;
            popup.OwnerEdit = this;
            dropDown = new ToolStripDropDown();
            dropDown.Items.Add(new ToolStripControlHost(popup) { AutoSize = false, Size = popup.Size });
            dropDown.Show(this, 0, Height);
        }

        /// <summary>Closes the drop-down and takes the value the QueryResultValue and CloseUp handlers give as the text.</summary>
        public void ClosePopup()
        {
            QueryResultValueEventArgs e = new QueryResultValueEventArgs(Text);
            if (QueryResultValue != null)
                QueryResultValue(this, e);
            CloseUpEventArgs closeUp = new CloseUpEventArgs(e.Value) { CloseMode = PopupCloseMode.Normal };
            OnCloseUp(closeUp);
            Text = closeUp.Value == null ? string.Empty : closeUp.Value.ToString();
            if (dropDown != null)
            {
                dropDown.Close();
                dropDown.Items.Clear();
                // not disposed here: ClosePopup runs from a click inside the drop-down, whose window the message loop still reads
                dropDown = null;
            }
        }
    }
}
