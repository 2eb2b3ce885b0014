// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using Quest.Toad.Db;

namespace Quest.Toad.Dashboard
{
    /// <summary>One tile of a monitoring document: a caption over what the tile shows for its connection.</summary>
    public class BaseTileInfoControl : UserControl
    {
        private readonly Label _caption = new Label { Dock = DockStyle.Top, Height = 18 };
        protected Quest.Toad.Gui.HelpTopicProvider helpTopicProvider = new Quest.Toad.Gui.HelpTopicProvider();
        protected Quest.Toad.Controls.GlobalImageListManager globalImageListManager1 = new Quest.Toad.Controls.GlobalImageListManager();
        private bool _initialized;

        public BaseTileInfoControl()
        {
            Controls.Add(_caption);
        }

        public string TileCaption { get { return _caption.Text; } set { _caption.Text = value; } }
        public Connection Connection { get; set; }

        /// <summary>Sets the tile up once, before its first refresh.</summary>
        protected virtual void Initialize() { }

        /// <summary>Reads the tile's figures again.</summary>
        public virtual void RefreshData() { }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            if (!_initialized) { _initialized = true; Initialize(); }
        }
    }
}
