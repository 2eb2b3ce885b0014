using System;
using System.Collections.Generic;
using System.Text;
using Quest.DataCompare.PL.Enumerators;

namespace Quest.DataCompare.PL
{
    /// <summary>
    /// A compared table or view: its columns, the queries the compare runs on it (row count with a
    /// filter) and the statements of the synchronization script, whose values the back end writes
    /// as its server's literals.
    /// </summary>
    public abstract class ObjectWithColumns : DatabaseEntity
    {
        private DictionaryList columns;

        protected ObjectWithColumns()
        {
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.Table; }
        }

        public DictionaryList Columns
        {
            get { return columns; }
        }

        public override void OnCreated()
        {
            columns = new DictionaryList(SQLObject.Column, true);
        }

        /// <summary>The object's name with its database's, both quoted.</summary>
        public string QualifiedName
        {
            get { return Parent == null ? NameQuoted : Parent.NameQuoted + "." + NameQuoted; }
        }

        protected virtual string StatementDelimiter
        {
            get { return ";"; }
        }

        /// <summary>Checks a user's WHERE text for the object; false with the server's message when it is wrong.</summary>
        public virtual bool CheckCustomFilter(string filterText, out string errorMessage)
        {
            errorMessage = string.Empty;
            return true;
        }

        public virtual string GetQueryForRecordCount(string whereClause)
        {
            string query = "SELECT COUNT(*) FROM " + QualifiedName;
            if (!string.IsNullOrEmpty(whereClause))
                query += " WHERE " + whereClause;
            return query;
        }

        /// <summary>Writes the value as a literal for the column's type.</summary>
        protected abstract void ConvertDataToSQLString(object data, ObjectColumn targetColumn, ScriptKeeper sk);

        /// <summary>The value as a literal of the column's type (as it goes into INSERT and UPDATE statements).</summary>
        public string GetSQLString(object data, ObjectColumn targetColumn)
        {
            var sk = new ScriptKeeper();
            ConvertDataToSQLString(data, targetColumn, sk);
            return sk.ToString();
        }

        public virtual string ScriptBeforeInserts(SyncContext context, DataCompareOptions.SynchOptions syncOptions)
        {
            return string.Empty;
        }

        public virtual string ScriptBeforeUpdates(SyncContext context, DataCompareOptions.SynchOptions syncOptions, List<string> columnList)
        {
            return string.Empty;
        }

        /// <summary>INSERT of one row: the values in the order of the columns given.</summary>
        public string ScriptInsert(SyncContext context, DataCompareOptions.SynchOptions syncOptions, IList<ObjectColumn> targetColumns, object[] values)
        {
            var sk = new ScriptKeeper();
            sk.Write(ScriptBeforeInserts(context, syncOptions));
            sk.Write("INSERT INTO " + QualifiedName + " (");
            for (int i = 0; i < targetColumns.Count; i++)
                sk.Write((i > 0 ? ", " : string.Empty) + targetColumns[i].NameQuoted);
            sk.Write(") VALUES (");
            for (int i = 0; i < targetColumns.Count; i++)
            {
                if (i > 0)
                    sk.Write(", ");
                ConvertDataToSQLString(values[i], targetColumns[i], sk);
            }
            sk.Write(")" + StatementDelimiter);
            return sk.ToString();
        }

        /// <summary>UPDATE of one row: sets the changed columns, finds the row by its key columns.</summary>
        public string ScriptUpdate(SyncContext context, DataCompareOptions.SynchOptions syncOptions,
            IList<ObjectColumn> setColumns, object[] setValues, IList<ObjectColumn> keyColumns, object[] keyValues)
        {
            var names = new List<string>();
            foreach (ObjectColumn c in setColumns)
                names.Add(c.Name);
            var sk = new ScriptKeeper();
            sk.Write(ScriptBeforeUpdates(context, syncOptions, names));
            sk.Write("UPDATE " + QualifiedName + " SET ");
            for (int i = 0; i < setColumns.Count; i++)
            {
                sk.Write((i > 0 ? ", " : string.Empty) + setColumns[i].NameQuoted + " = ");
                ConvertDataToSQLString(setValues[i], setColumns[i], sk);
            }
            sk.Write(" WHERE ");
            for (int i = 0; i < keyColumns.Count; i++)
            {
                sk.Write((i > 0 ? " AND " : string.Empty) + keyColumns[i].NameQuoted + " = ");
                ConvertDataToSQLString(keyValues[i], keyColumns[i], sk);
            }
            sk.Write(StatementDelimiter);
            return sk.ToString();
        }

        public virtual List<string> ScriptDisableForeignKeys() { return new List<string>(); }
        public virtual List<string> ScriptEnableForeignKeys() { return new List<string>(); }
        public virtual List<string> ScriptDropPrimaryKeyIndexes() { return new List<string>(); }
        public virtual List<string> ScriptCreatePrimaryKeyIndexes() { return new List<string>(); }
        public virtual List<string> ScriptDisableTriggers() { return new List<string>(); }
        public virtual List<string> ScriptEnableTriggers() { return new List<string>(); }
    }
}
