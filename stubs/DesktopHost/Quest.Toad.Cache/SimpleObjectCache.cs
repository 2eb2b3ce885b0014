// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Trl;
using Quest.Toad.Notification;

namespace Quest.Toad.Cache
{
    /// <summary>Data a node caches, dropped when the object is changed or dropped.</summary>
    public partial class SimpleObjectCache
    {
        public SimpleObjectCache(ITrl trl, object data) { Trl = trl; Data = data; }
        public ITrl Trl { get; private set; }
        public object Data { get; set; }
        public virtual void DropNotification(DBObjectEventArgs args) { Data = null; }
        public virtual void DBObjectDropNotification(DBObjectEventArgs args) { Data = null; }
        public virtual void DBObjectCreateNotification(DBObjectEventArgs args) { }
        public virtual void DBObjectAlterNotification(DBObjectEventArgs args) { }
        public virtual bool InvalidateChilds { get { return false; } }
    }
}
