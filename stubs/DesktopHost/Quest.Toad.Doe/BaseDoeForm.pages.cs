// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Windows.Forms;
using Quest.Toad.Doe.Base;
using Quest.Toad.Trl;

namespace Quest.Toad.Doe
{
    public partial class BaseDoeForm
    {
        private EventHandler activePageChanged;
        private bool tabsHooked;
        private TrlCollection trls;

        /// <summary>When true, a derived editor runs its script through the base form's algorithm.</summary>
        protected bool useBaseDoeFormExecuteAlgorythm;

        /// <summary>The index of the page shown.</summary>
        public int PageIndex
        {
            get { return _tabs.SelectedIndex; }
            set { if (value >= 0 && value < _tabs.TabPages.Count) _tabs.SelectedIndex = value; }
        }

        /// <summary>The page shown.</summary>
        public DoePageControl ActivePage
        {
            get { return _tabs.SelectedTab == null ? null : _tabs.SelectedTab.Tag as DoePageControl; }
            set { foreach (TabPage tp in _tabs.TabPages) if (tp.Tag == value) { _tabs.SelectedTab = tp; break; } }
        }

        /// <summary>Raised when another page is shown.</summary>
        public event EventHandler ActivePageChanged
        {
            add
            {
                if (!tabsHooked) { _tabs.SelectedIndexChanged += (s, e) => activePageChanged?.Invoke(this, e); tabsHooked = true; }
                activePageChanged += value;
            }
            remove { activePageChanged -= value; }
        }

        /// <summary>The nodes the editor works on (the one it was opened on, unless several were given).</summary>
        public TrlCollection Trls
        {
            get
            {
                if (trls != null) return trls;
                if (Trl != null) return new TrlCollection(new[] { Trl });
                return trls = new TrlCollection();
            }
            set { trls = value; }
        }
    }
}
