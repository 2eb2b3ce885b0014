// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using DevExpress.XtraBars;

namespace Quest.Toad.Doe.Base
{
    /// <summary>An editor's SQL page: the generated script, and a button that appends it to the SQL editor.</summary>
    public class ScriptPageControl : DoePageControl
    {
        private readonly TextBox scriptBox = new TextBox { Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill, WordWrap = false };

        public ScriptPageControl()
        {
            Controls.Add(scriptBox);
            ScriptAppendEditorButton = new BarButtonItem { Caption = "Append to Editor" };
            ScriptAppendEditorButton.ItemClick += ScriptAppendEditorButton_ItemClick;
        }

        /// <summary>The script shown on the page.</summary>
        public string Script { get { return scriptBox.Text; } set { scriptBox.Text = value; } }

        public BarButtonItem ScriptAppendEditorButton { get; private set; }

        /// <summary>Appends the script to a new SQL editor document.</summary>
        public void ScriptAppendEditorButton_ItemClick(object sender, ItemClickEventArgs e)
        {
            Quest.Toad.Gui.SqlDocument.NewSqlDocument().ReceiveSql(Script);
        }
    }
}
