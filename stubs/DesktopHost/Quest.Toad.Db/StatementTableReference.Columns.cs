// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.Trl;

namespace Quest.Toad.Db
{
    public partial class StatementTableReference
    {
        /// <summary>The columns the statement names for this table.</summary>
        public List<string> ColumnIdentifiers { get; } = new List<string>();
        /// <summary>The statement selects all columns of the table (*).</summary>
        public bool Wildcard { get; set; }

        public bool ContainsColumn(ITrl columnTrl)
        {
            return Wildcard || ColumnIdentifiers.Any(c => string.Equals(c, columnTrl.Name, StringComparison.OrdinalIgnoreCase));
        }

        public bool SpecifiedColumn(string name, CrossQueryMapping mapping)
        {
            return ColumnIdentifiers.Any(c => string.Equals(c, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>The local name of a column (its name; categories are not part of it).</summary>
        public string GetColumnName(string name, string[] categories, CrossQueryMapping mapping) { return name; }

        /// <summary>The name as it is used locally.</summary>
        public string ModifyName(string name, bool column) { return name; }

        /// <summary>The column nodes of the referenced object.</summary>
        public virtual TrlCollection GetColumnTrls(CrossQueryMapping mapping, object context)
        {
            var result = new TrlCollection();
            ITrl objectTrl = GetObjectTrl(mapping, context);
            if (objectTrl != null) foreach (ITrl column in objectTrl.GetColumnTrls()) result.Add(column);
            return result;
        }
    }
}
