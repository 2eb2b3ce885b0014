// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using System.Data;

namespace Quest.FastData
{
    /// <summary>The rows of a FastTable that meet an expression, in table order.</summary>
    public partial class FastView
    {
        private readonly FastRowCollection rows = new FastRowCollection();

        public FastView(FastTable table) : this(table, null) { }

        public FastView(FastTable table, FastViewExpression expression)
        {
            Table = table;
            Expression = expression;
            Refresh();
        }

        public FastTable Table { get; }

        public FastViewExpression Expression { get; set; }

        public FastRowCollection Rows => rows;

        public int Count => rows.Count;

        /// <summary>Works the matching rows out again (after the table or the expression changed).</summary>
        public void Refresh()
        {
            rows.Clear();
            if (Table == null)
                return;
            if (Expression == null || string.IsNullOrEmpty(Expression.Expression))
            {
                rows.AddRange(Table.Rows);
                return;
            }
            DataTable data = Table.ToDataTable();
            data.Columns.Add("__row", typeof(int));
            for (int i = 0; i < data.Rows.Count; i++)
                data.Rows[i]["__row"] = i;
            foreach (DataRow match in data.Select(Expression.Expression))
                rows.Add(Table.Rows[(int)match["__row"]]);
        }
    }
}
