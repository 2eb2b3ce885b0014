using Quest.Toad.DB2.Doe;

namespace Quest.Toad.DB2.Doe.Tablespace
{
    /// <summary>The dialog that changes a tablespace's containers (reduce, extend or resize them).</summary>
    public class TablespaceActionForm : DB2BaseDoeForm
    {
        /// <summary>The ALTER TABLESPACE container action (REDUCE, EXTEND, RESIZE).</summary>
        public enum ActionType
        {
            Reduce,
            Extend,
            Resize
        }
    }
}
