// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.Trl
{
    /// <summary>A foreign key between two tables, as the browser shows it.</summary>
    public partial class TrlRelation
    {
        public TrlRelation(string name, ITrl from, ITrl[] fromColumns, ITrl to, ITrl[] toColumns)
        {
            Name = name; From = from; FromColumns = fromColumns; To = to; ToColumns = toColumns;
        }
        public string Name { get; private set; }
        public ITrl From { get; private set; }
        public ITrl[] FromColumns { get; private set; }
        public ITrl To { get; private set; }
        public ITrl[] ToColumns { get; private set; }
    }
}
