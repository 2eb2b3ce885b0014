// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Notification
{
    /// <summary>A message for the Output window and where it comes from.</summary>
    public partial class OutputEventArgs : EventArgs
    {
        public OutputEventArgs(OutputCategory category, string message) { Category = category; Message = message; }
        public OutputCategory Category { get; private set; }
        public string Message { get; private set; }

        public class OutputCategory
        {
            public OutputCategory(string name, object source, IDbConnection connection) { Name = name; Source = source; Connection = connection; }
            public OutputCategory(string name) : this(name, null, null) { }
            public string Name { get; private set; }
            public object Source { get; private set; }
            public IDbConnection Connection { get; private set; }
            public override string ToString() { return Name; }
        }
    }
}
