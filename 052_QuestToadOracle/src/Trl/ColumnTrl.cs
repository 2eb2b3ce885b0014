using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Trl
{
    /// <summary>
    /// A column of an Oracle table, view or index, with its data type and comment. The comment
    /// marks entries that are not table columns (an index function expression).
    /// </summary>
    public partial class ColumnTrl : BaseTrl, ITrlColumn
    {
        private string comment;

        /// <summary>A column read from the data dictionary: its comment, type, nullability and default.</summary>
        public ColumnTrl(string location, string comment, string datatype, bool nullable, IConnection conn, string description, object defaultValue)
            : base(location, conn)
        {
            // The name is the part the location adds below the object: after the list's kind (COLUMNS/name,
            // PARAMS/name, with an optional type after it), or alone.
            if (Parser.Extra != null)
                Name = Parser.Extra[Parser.Extra.Length > 1 ? 1 : 0];
            unfixedName = Name;
            this.comment = comment;
            Datatype = datatype;
            AllowNulls = nullable;
            DefaultValue = defaultValue;
            if (description != null)
                Description = description;
        }

        /// <summary>The column name as read, before any quoting fix.</summary>
        protected string unfixedName;

        /// <summary>The column's default value, if any.</summary>
        public object DefaultValue { get; set; }

        public ColumnTrl(string location, string comment, string datatype, bool nullable, IConnection conn)
            : this(location, comment, datatype, nullable, conn, null, null)
        {
        }

        public ColumnTrl(string location, string comment, string datatype, bool nullable, IConnection conn, string description)
            : this(location, comment, datatype, nullable, conn, description, null)
        {
        }

        public string Datatype { get; set; }

        /// <summary>Whether the column accepts NULL.</summary>
        public bool AllowNulls { get; set; }

        /// <summary>Whether the column is part of the primary key.</summary>
        public bool PrimaryKey { get; set; }

        /// <summary>Whether the name must be quoted in SQL.</summary>
        public bool QuoteInSql { get; set; }

        /// <summary>For a procedure argument: IN, OUT or IN OUT.</summary>
        public System.Data.ParameterDirection Direction { get; set; }

        /// <summary>Whether the column is in its index in descending order.</summary>
        public bool DescendingInIndex { get; set; }

        public override string Comment
        {
            get { return comment; }
            set { comment = value; }
        }
    }
}
