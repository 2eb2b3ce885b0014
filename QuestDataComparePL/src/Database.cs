using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Text;
using Quest.DataCompare.PL.Enumerators;
using Quest.DataCompare.PL.Progress;

namespace Quest.DataCompare.PL
{
    /// <summary>
    /// A compared database: the back end reads its tables and views (FillSchema); reading can be
    /// limited to picked objects, whose names then filter the loader's queries.
    /// </summary>
    public abstract class Database : DatabaseEntity
    {
        protected DictionaryList m_itreecollTables;
        protected DictionaryList m_itreecollViews;

        protected Database()
        {
            ServerVersion = new ServerVersion();
            m_itreecollTables = new DictionaryList(SQLObject.Table, true);
            m_itreecollViews = new DictionaryList(SQLObject.View, true);
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.Database; }
        }

        public DictionaryList Tables
        {
            get { return m_itreecollTables; }
        }

        public DictionaryList Views
        {
            get { return m_itreecollViews; }
        }

        public ServerVersion ServerVersion { get; private set; }

        /// <summary>The command the loader is running (so it can be cancelled).</summary>
        public DbCommand CurrentCommand { get; set; }

        /// <summary>The filter of the current read: "{0}" stands for the name column.</summary>
        private string filterTemplate;

        /// <summary>Reads the database's objects (all, or only those picked).</summary>
        public void Load(ICommandProgress progress, List<DatabaseObject> objectList)
        {
            filterTemplate = GetFilterTemplate(objectList);
            FillSchema(progress, objectList);
        }

        /// <summary>Reads the objects of the database; a kind of database with nothing to read leaves it empty.</summary>
        protected virtual void FillSchema(ICommandProgress plProgress, List<DatabaseObject> objectList)
        {
        }

        /// <summary>Names an entity of this database and lets it create its lists.</summary>
        protected void InitEntity(DatabaseEntity entity, string name)
        {
            entity.Name = name;
            entity.OnCreated();
        }

        /// <summary>
        /// "{0} IN ('a', 'b')" for the picked objects (their names as SQL literals), or an empty
        /// string when every object is read.
        /// </summary>
        protected string GetFilterTemplate(List<DatabaseObject> objectList)
        {
            if (objectList == null || objectList.Count == 0)
                return string.Empty;
            var names = new StringBuilder();
            foreach (DatabaseObject o in objectList)
            {
                if (names.Length > 0)
                    names.Append(", ");
                names.Append('\'').Append(o.Name.Replace("'", "''")).Append('\'');
            }
            return "{0} IN (" + names.Replace("{", "{{").Replace("}", "}}") + ")";
        }

        /// <summary>
        /// Adds the picked-objects filter on the given name columns to a loader query, before its
        /// ORDER BY when it has one.
        /// </summary>
        protected string CombineQuery(string query, object[] nameColumns, bool hasOrderBy)
        {
            if (string.IsNullOrEmpty(filterTemplate) || nameColumns == null || nameColumns.Length == 0)
                return query;
            var condition = new StringBuilder();
            foreach (object column in nameColumns)
            {
                if (condition.Length > 0)
                    condition.Append(" and ");
                condition.Append(string.Format(filterTemplate, column));
            }
            int orderBy = hasOrderBy ? query.LastIndexOf("order by", StringComparison.OrdinalIgnoreCase) : -1;
            if (orderBy < 0)
                return query + " and " + condition;
            return query.Substring(0, orderBy) + " and " + condition + " " + query.Substring(orderBy);
        }
    }
}
