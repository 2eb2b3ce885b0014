// Stand-in for DevExpress XtraEditors (not served): the value a popup editor takes when its popup closes.
using System;

namespace DevExpress.XtraEditors.Controls
{
    public class QueryResultValueEventArgs : EventArgs
    {
        public QueryResultValueEventArgs() { }
        public QueryResultValueEventArgs(object value) { Value = value; }
        public object Value { get; set; }
    }
}
