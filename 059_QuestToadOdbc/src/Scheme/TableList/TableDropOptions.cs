using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Odbc.Scheme.TableList
{
    /// <summary>
    /// Specify whether cascade_constraints clause is included in the SQL text
    /// or not.
    /// </summary>
    public sealed class TableDropOptions : GlobalizedObject
    {
        /// <summary>
        /// ViewTrl.GetDropSql reads this value too. Any value other than Restrict is appended to
        /// the DROP statement by its enum member name.
        /// </summary>
        private TableDropConstraint constraints;

        /// <summary>/// Whether to keep referential integrity constraints or not. Also specifies whether to break a foreign key reference 
        /// to a parent table.
        /// </summary>
        [GlobalizedCategory("Drop Options")]
        [GlobalizedName("Constraints")]
        [GlobalizedDescription("Constraints")]
        public TableDropConstraint Constraints
        {
            get { return constraints; }
            set { constraints = value; }
        }
    }
}
