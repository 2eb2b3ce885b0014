// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Trl
{
    public partial class SimpleExtraColumn : TrlExtraColumn
    {
        private readonly string _caption;
        private readonly string _id;
        public SimpleExtraColumn(string caption, string id) : this(caption, id, false) { }
        public SimpleExtraColumn(string caption, string id, bool isDefault) { _caption = caption; _id = id; VisibleByDefault = isDefault; }
        public override string Caption { get { return _caption; } }
        public override string Id { get { return _id; } }
        public bool VisibleByDefault { get; private set; }
    }
}
