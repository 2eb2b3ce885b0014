// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.Toad.Trl;
using Quest.Toad.Notification;
using System.Text;

namespace Quest.Toad.Doe
{
    /// <summary>One statement an editor generates for an object, with what it does to the object.</summary>
    public partial class NotificationInfo
    {
        private readonly StringBuilder _sql = new StringBuilder();

        public NotificationInfo(ObjectActivity activity, ITrl trl) { Activity = activity; Trl = trl; }
        public ObjectActivity Activity { get; set; }
        public ITrl Trl { get; set; }
        public object Data { get; set; }
        /// <summary>Other objects the statement changes too.</summary>
        public List<ITrl> ExtraTrls { get; } = new List<ITrl>();
        public int ExtraTrlCount { get { return ExtraTrls.Count; } }
        /// <summary>The statement text being built.</summary>
        public StringBuilder Statement { get { return _sql; } }
        public NotificationInfo Append(string text) { _sql.Append(text); return this; }
        public NotificationInfo AppendLine(string text) { _sql.AppendLine(text); return this; }
        public string Sql { get { return _sql.ToString(); } }
        /// <summary>The statement when it creates the object, else null.</summary>
        public string CreateStatement { get { return Activity == ObjectActivity.Create || Activity == ObjectActivity.Created ? Sql : null; } }
        /// <summary>The statement when it changes the object, else null.</summary>
        public string AlterStatement { get { return Activity == ObjectActivity.Modify || Activity == ObjectActivity.Modified ? Sql : null; } }
        public override string ToString() { return Sql; }
    }
}
