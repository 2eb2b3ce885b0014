/*
 * Wizard page that collects a free-text comment for the event; Comment returns the memo editor's
 * current text as typed.
 */
using System.Windows.Forms;
using Quest.Toad.SAP.Doe.Base.Controls;

namespace Quest.Toad.SAP.Doe.SA.Event.Wizard {
    public partial class SpecifyCommentControl : BaseWizardPageInnerControl {
        public SpecifyCommentControl() {
            InitializeComponent();
        }

        public string Comment {
            get {
                return meComment.Text;
            }
        }
    }
}
