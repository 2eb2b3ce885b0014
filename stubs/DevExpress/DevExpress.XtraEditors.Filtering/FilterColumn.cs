// Stand-in for DevExpress XtraEditors (not served): a field a filter editor offers.
using System;
using System.Drawing;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Filtering
{
    public abstract partial class FilterColumn
    {
        public abstract FilterColumnClauseClass ClauseClass { get; }
        public abstract string ColumnCaption { get; }
        public abstract RepositoryItem ColumnEditor { get; }
        public abstract Type ColumnType { get; }
        public abstract string FieldName { get; }
        public abstract Image Image { get; }
    }
}
