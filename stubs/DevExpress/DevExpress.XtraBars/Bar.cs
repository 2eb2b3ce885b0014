// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;

namespace DevExpress.XtraBars
{
    /// <summary>A toolbar.</summary>
    public partial class Bar
    {
        public Bar() { ItemLinks = new BarItemLinkCollection(); }
        public Bar(BarManager manager, string name) : this() { Manager = manager; BarName = name; if (manager != null) manager.Bars.Add(this); }
        public string BarName { get; set; }
        public string Text { get; set; }
        public bool Visible { get; set; } = true;
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public BarManager Manager { get; set; }
        public BarItemLinkCollection ItemLinks { get; private set; }
        public BarOptions OptionsBar { get; } = new BarOptions();
        public void LinksPersistInfo_AddRange(LinkPersistInfo[] links) { foreach (var l in links) ItemLinks.Add(l.Item); }
        public LinksPersistInfoCollection LinksPersistInfo { get { return new LinksPersistInfoCollection(this); } }
        public void AddItem(BarItem item) { ItemLinks.Add(item); }
    }
}
