// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;

namespace DevExpress.XtraBars
{
    public partial class LinksPersistInfoCollection
    {
        private readonly Bar _bar;
        public LinksPersistInfoCollection(Bar bar) { _bar = bar; }
        public void AddRange(LinkPersistInfo[] links) { if (_bar != null) _bar.LinksPersistInfo_AddRange(links); else foreach (var l in links) _links.Add(l.Item); }
    }
}
