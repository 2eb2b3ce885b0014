// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel;

namespace DevExpress.XtraEditors.Repository
{
    /// <summary>A shared set of repository items.</summary>
    public partial class PersistentRepository : Component
    {
        private readonly List<RepositoryItem> _items = new List<RepositoryItem>();
        public PersistentRepository() { }
        public PersistentRepository(IContainer container) { container.Add(this); }
        public List<RepositoryItem> Items { get { return _items; } }
    }
}
