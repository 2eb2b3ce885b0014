// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraBars
{
    /// <summary>Keeps a form's toolbars, menus and their commands.</summary>
    public partial class BarManager : Component, ISupportInitialize
    {
        public BarManager() { }
        public BarManager(IContainer container) { container.Add(this); }
        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarItem> Items { get; } = new List<BarItem>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public List<RepositoryItem> RepositoryItems { get; } = new List<RepositoryItem>();
        public BarManagerCategoryCollection Categories { get; } = new BarManagerCategoryCollection();
        public Control Form { get { return form; } set { form = value; if (value != null) WatchBars(); } }
        public object Images { get; set; }
        public int MaxItemId { get; set; }
        public bool AllowShowToolbarsPopup { get; set; }
        public bool AllowQuickCustomization { get; set; }
        public bool AllowCustomization { get; set; }
        public event QueryShowPopupMenuEventHandler QueryShowPopupMenu;
        public event ItemClickEventHandler ItemClick;
        public void BeginInit() { }
        public void EndInit() { }
        /// <summary>
        /// BeginUpdate and EndUpdate do nothing in this stub, while DevExpress holds back redrawing
        /// of the bars between them.
        /// </summary>
        public void BeginUpdate() { }
        public void EndUpdate() { }
    }
}
