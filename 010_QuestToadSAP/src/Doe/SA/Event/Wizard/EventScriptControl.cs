/*
 * Wizard page that shows a script in a read-only editor and passes the script text and the
 * connection through to that editor.
 */
using System.Windows.Forms;
using Quest.Toad.Db;

namespace Quest.Toad.SAP.Doe.SA.Event.Wizard
{
    public partial class EventScriptControl : Doe.Base.Controls.BaseWizardPageInnerControl
    {
        public EventScriptControl()
        {
            InitializeComponent();
        }

        public string Script
        {
            get { return editorControl.SendSql(); }
            // The editor text is emptied first, so ReceiveSql always starts from a blank editor.
            set 
            {
                editorControl.Editor.Text = "";
                editorControl.ReceiveSql(value);
            }
        }

        public override IConnection Connection
        {
            set
            {
                base.Connection = value;
                editorControl.Connection = value;
            }
        }
    }
}
