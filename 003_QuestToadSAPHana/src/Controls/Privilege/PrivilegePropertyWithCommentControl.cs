/*
 * Places a PrivilegePropertyControl under a panel that shows a comment label. The binding
 * constructor sets the label text and binds the inner control the same way that control's own
 * binding constructor does.
 */
using System.Windows.Forms;
using Quest.Toad.Controls;

namespace Quest.Toad.SAPHana.Controls.Privilege
{
    public partial class PrivilegePropertyWithCommentControl : BaseUserControl
    {
        public PrivilegePropertyWithCommentControl()
        {
            InitializeComponent();
        }

        public PrivilegePropertyWithCommentControl(BasePrivilegeProperties obj, string bindName, string comment)
            : this()
        {
            this.Label.Text = comment;
            // The inner control is created by its parameterless constructor, so its bindings have
            // to be added here.
            PrivilegePropertyControl.GranteControl.DataBindings.Add("Checked", obj, bindName, true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
            PrivilegePropertyControl.YesControl.DataBindings.Add("Checked", obj, bindName + "_GRANTABLE", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged);
        }

        public Label Label { get { return lbComment; } }

        /// <summary>
        /// This property is write-only; it hides or shows the whole comment panel.
        /// </summary>
        public bool ShowComment { set { plComment.Visible = value;} }

        public PrivilegePropertyControl PrivilegePropertyControl { get { return privilegePropertyControl1; } }
    }
}
