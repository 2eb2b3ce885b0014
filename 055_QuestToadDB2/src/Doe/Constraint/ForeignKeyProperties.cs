using System.Collections.Generic;
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.Constraint
{
    /// <summary>
    /// A foreign key in the constraint editor: its columns, the parent table and columns it
    /// references, the delete and update rules, and (LUW) whether it is enforced and used by the
    /// optimizer.
    /// </summary>
    public sealed class ForeignKeyProperties : ConstraintProperties
    {
        public ForeignKeyProperties()
        {
            Columns = new List<string>();
            ParentColumns = new List<string>();
            OnDelete = OnDeleteOption.NoAction;
            OnUpdate = OnUpdateOption.NoAction;
            Enforce = true;
            EnableQueryOptimization = true;
        }

        [Browsable(false)]
        public List<string> Columns { get; private set; }

        [GlobalizedName("Parent schema"), GlobalizedCategory("Parent"), PropertyOrder(1)]
        public string ParentSchema { get; set; }

        [GlobalizedName("Parent table"), GlobalizedCategory("Parent"), PropertyOrder(2)]
        public string ParentTable { get; set; }

        [Browsable(false)]
        public List<string> ParentColumns { get; private set; }

        [GlobalizedName("On delete"), GlobalizedCategory("Rules"), PropertyOrder(3)]
        public OnDeleteOption OnDelete { get; set; }

        [GlobalizedName("On update"), GlobalizedCategory("Rules"), PropertyOrder(4)]
        public OnUpdateOption OnUpdate { get; set; }

        [GlobalizedName("Enforce"), GlobalizedCategory("Other"), PropertyOrder(5)]
        public bool Enforce { get; set; }

        [GlobalizedName("Enable Query Optimization"), GlobalizedCategory("Other"), PropertyOrder(6)]
        public bool EnableQueryOptimization { get; set; }
    }
}
