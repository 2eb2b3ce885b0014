/*
 * Shows one grid that fills the whole control and hands that grid and its view to callers, who
 * fill them with data. The control also keeps a connection reference, which callers set and read
 * through the Connection property.
 */
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTreeList;

using Quest.Toad.Db;

namespace Quest.Toad.SAP.SessionBrowser
{
    public partial class LocksBrowserControl : Quest.Toad.Controls.BaseUserControl
    {
        public LocksBrowserControl()
        {
            InitializeComponent();
        }

        private IConnection _connection = null;
        private IContainer components;

        public IConnection Connection
        {
            get
            {
                return _connection;
            }
            set
            {
                // Null is ignored, so a set connection cannot be cleared through this property;
                // before the first non-null set, the getter returns null.
                if (value == null)
                    return;

                _connection = value;
            }
        }

        public DevExpress.XtraGrid.GridControl MainGrid
        {
            get
            {
                return gridControl;
            }
        }

        public DevExpress.XtraGrid.Views.Grid.GridView MainView
        {
            get
            {
                // The cast holds because the designer sets gridView1 as the grid's main view.
                return (DevExpress.XtraGrid.Views.Grid.GridView)gridControl.MainView;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
