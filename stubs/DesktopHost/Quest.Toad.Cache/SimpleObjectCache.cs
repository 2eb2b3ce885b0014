// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Trl;
using Quest.Toad.Notification;
using System.Collections.Specialized;

namespace Quest.Toad.Cache
{
    /// <summary>Data a node caches, dropped when the object is changed or dropped (the browser tells it through the notifications).</summary>
    public partial class SimpleObjectCache
    {
        public SimpleObjectCache(ITrl trl, object data) { Trl = trl; Data = data; }
        public ITrl Trl { get; private set; }
        public object Data { get; set; }
        public bool Valid { get { return Data != null; } }

        public virtual void InvalidateCache(bool update) { Data = null; }
        public virtual void DropNotification(DBObjectEventArgs args) { Data = null; }
        public virtual void DBObjectDropNotification(object sender, DBObjectEventArgs args) { Data = null; }
        public virtual void DBObjectCreateNotification(object sender, DBObjectEventArgs args) { }
        public virtual void DBObjectAlterNotification(object sender, DBObjectEventArgs args) { }
        public virtual bool InvalidateChilds { get { return false; } }

        /// <summary>A relation (foreign key) between two objects, with the columns on each side.</summary>
        public class RelationEntry
        {
            public string Name { get; set; }
            public string ReferedFrom { get; set; }
            public string ReferedTo { get; set; }
            public StringCollection ReferedFromItems { get; } = new StringCollection();
            public StringCollection ReferedToItems { get; } = new StringCollection();
        }
    }
}
