/*
 * Defines a data set of seven all-string tables for an applications snapshot. Clients lists the
 * applications, and the other tables hold figures in rows that repeat an application's AGENT_ID.
 * The constructor builds every table through AddTable, and the properties look the tables up by
 * name. No keys or relations are declared, so the tables share only the AGENT_ID column value.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;

namespace Quest.Toad.DB2.Dov
{
    /// <summary>
    /// The client applications snapshot: one row per application in Clients, and per application
    /// (by AGENT_ID) its general, lock, statement, unit of work and SQL figures. Values are kept
    /// as the snapshot text gives them.
    /// </summary>
    [DesignerCategory("code")]
    public class DataSet3 : DataSet
    {
        public DataSet3()
        {
            DataSetName = "DataSet3";
            // Every column is a string column, counts and times included, so the figures sort and
            // compare as text.
            AddTable("Clients", "AGENT_ID", "Application Name", "Application ID", "Agent State", "Event Type", "Event Object",
                "Event State", "Database User", "Client User ID", "Client Process ID", "Client Product/Version", "Client Host Name",
                "Last Request Type", "Database Alias", "Status", "Client User");
            AddTable("General", "AGENT_ID", "Comm Address", "Log Space", "Rows Read", "Rows Written", "Direct Reads", "Direct Writes",
                "Sorts", "Sort Time");
            AddTable("Locks", "AGENT_ID", "Lock Waits", "Lock Wait Time", "Lock Escals", "X Lock Escals", "Deadlocks");
            AddTable("Stmts", "AGENT_ID", "Commit Stmts", "Rollback Stmts", "Dynamic Stmts", "Static Stmts", "Failed Stmts",
                "Select Stmts", "DDL Stmts", "UID Stmts", "Operation", "Statement");
            AddTable("UOW", "AGENT_ID", "UOW Com Status", "UOW Start", "UOW Stop", "Previous UOW Stop", "UOW Lock Wait",
                "UOW Elaps Time", "Execute Time");
            AddTable("SQL", "AGENT_ID", "Operation", "Statement", "Start Time", "Stop Time", "Elapsed Time", "Rows Read", "Rows Written");
            AddTable("Details", "AGENT_ID", "Name", "Value");
        }

        /// <summary>
        /// The cast holds because AddTable builds every table as a RowsTable; the other properties
        /// expose theirs as plain DataTable.
        /// </summary>
        public RowsTable Clients { get { return (RowsTable)Tables["Clients"]; } }
        public DataTable General { get { return Tables["General"]; } }
        public DataTable Locks { get { return Tables["Locks"]; } }
        public DataTable Stmts { get { return Tables["Stmts"]; } }
        public DataTable UOW { get { return Tables["UOW"]; } }
        public DataTable SQL { get { return Tables["SQL"]; } }
        public DataTable Details { get { return Tables["Details"]; } }

        /// <summary>
        /// The table joins the set before its columns are added. Column names need only be unique
        /// within one table, so "Operation" can appear in both Stmts and SQL.
        /// </summary>
        private void AddTable(string name, params string[] columns)
        {
            RowsTable table = new RowsTable(name);
            Tables.Add(table);
            foreach (string column in columns)
                table.Columns.Add(column, typeof(string));
        }
    
        /// <summary>A table of the set whose rows can be walked with foreach, like a typed data set's.</summary>
        public class RowsTable : DataTable, IEnumerable<DataRow>
        {
            public RowsTable(string name) : base(name) { }

            /// <summary>
            /// Yields the rows in Rows order, so foreach and LINQ see DataRow directly without a
            /// Cast.
            /// </summary>
            public IEnumerator<DataRow> GetEnumerator()
            {
                foreach (DataRow row in Rows)
                    yield return row;
            }

            IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
        }
    }
}
