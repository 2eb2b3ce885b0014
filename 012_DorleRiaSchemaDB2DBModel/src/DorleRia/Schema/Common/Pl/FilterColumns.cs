/*
 * Defines the columns an object filter offers: each column carries a field name, a fixed caption
 * and a value type, and some also carry a callback that produces the values to pick from. The base
 * class keeps that callback with the object kind it is asked about and calls it each time
 * ColumnItems is read, so the list is never cached. Subclasses only fix the caption, type and
 * kind, except FilterColumnSQLObject, which returns an array given at construction.
 */
using System;
using System.Collections;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.Common.Pl
{
    /// <summary>
    /// A column of the object filter: the field it filters on, its caption and type, and the
    /// values offered for it (read when asked for).
    /// </summary>
    public abstract class FilterColumnBase : IFilterColumn
    {
        /// <summary>
        /// Callback for the offered values; it receives this column and m_itemsType, and is null
        /// for columns without a value list.
        /// </summary>
        private readonly Func<object, SQLObject, string[]> m_items;
        private readonly SQLObject m_itemsType;

        /// <summary>
        /// Columns without a value list: no callback, and the kind left as SQLObject.Unknown.
        /// </summary>
        protected FilterColumnBase(string fieldName, string caption, Type type)
            : this(fieldName, caption, type, null, SQLObject.Unknown)
        {
        }

        protected FilterColumnBase(string fieldName, string caption, Type type, Func<object, SQLObject, string[]> items, SQLObject itemsType)
        {
            FieldName = fieldName;
            ColumnCaption = caption;
            ColumnType = type;
            m_items = items;
            m_itemsType = itemsType;
        }

        public string FieldName { get; private set; }
        public string ColumnCaption { get; private set; }
        public Type ColumnType { get; private set; }
        public object ClauseClass { get { return null; } }
        public object Image { get { return null; } }

        public virtual IList ColumnItems
        {
            // Both a missing callback and a callback that returns null give an empty array, so
            // callers never get null here.
            get { return m_items == null ? new string[0] : (IList)(m_items(this, m_itemsType) ?? new string[0]); }
        }
    }

    public class FilterColumnSchema : FilterColumnBase
    {
        public FilterColumnSchema(string fieldName, Func<object, SQLObject, string[]> items) : base(fieldName, "Schema", typeof(string), items, SQLObject.Schema) { }
    }

    public class FilterColumnCrDate : FilterColumnBase
    {
        public FilterColumnCrDate(string fieldName) : base(fieldName, "Created", typeof(DateTime)) { }
    }

    public class FilterColumnObjName : FilterColumnBase
    {
        public FilterColumnObjName(string fieldName) : base(fieldName, "Name", typeof(string)) { }
    }

    public class FilterColumnSQLObject : FilterColumnBase
    {
        private readonly string[] m_types;
        /// <summary>
        /// A null types array becomes an empty one, so ColumnItems never returns null; the same
        /// array reference is handed out on every read.
        /// </summary>
        public FilterColumnSQLObject(string fieldName, string[] types) : base(fieldName, "Type", typeof(string)) { m_types = types ?? new string[0]; }
        public override IList ColumnItems { get { return m_types; } }
    }

    public class FilterColumnTablespace : FilterColumnBase
    {
        public FilterColumnTablespace(string fieldName, Func<object, SQLObject, string[]> items) : base(fieldName, "Tablespace", typeof(string), items, SQLObject.Tablespace) { }
    }

    public class FilterColumnStGroup : FilterColumnBase
    {
        public FilterColumnStGroup(string fieldName, Func<object, SQLObject, string[]> items) : base(fieldName, "Storage group", typeof(string), items, SQLObject.StorageGroup) { }
    }

    public class FilterColumnDbSet : FilterColumnBase
    {
        public FilterColumnDbSet(string fieldName, Func<object, SQLObject, string[]> items) : base(fieldName, "Database", typeof(string), items, SQLObject.Database) { }
    }

    public class FilterColumnTSFromDbSet : FilterColumnBase
    {
        /// <summary>
        /// Uses the same SQLObject.Tablespace kind as FilterColumnTablespace; only the caption
        /// differs, so a shared callback can tell the two apart only by the column object passed to
        /// it.
        /// </summary>
        public FilterColumnTSFromDbSet(string fieldName, Func<object, SQLObject, string[]> items) : base(fieldName, "Tablespace in database", typeof(string), items, SQLObject.Tablespace) { }
    }
}
