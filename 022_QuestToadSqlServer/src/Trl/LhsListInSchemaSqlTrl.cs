using System.Collections.Generic;
using System.Data.SqlClient;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.SqlServer.Trl
{
    /// <summary>
    /// A folder node listing the objects of one kind in a database (the Schema part of the TRL).
    /// </summary>
    public abstract class LhsListInSchemaSqlTrl : SSFilteredSqlTrl, ITrlImages, ITrlExtraColumnsAvailable
    {
        protected LhsListInSchemaSqlTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        /// <summary>Lists the database's sys.objects of the given types (a quoted list, e.g. <c>''P'', ''PC''</c>).</summary>
        protected void ListSysObjects(string types)
        {
            Statement = @"DECLARE @sql nvarchar(max)
SET @sql = N'SELECT o.name AS Name, s.name AS Owner, o.is_ms_shipped AS IsSystemObject, o.create_date, o.modify_date
FROM ' + QUOTENAME(@DatabaseName) + N'.sys.objects o
JOIN ' + QUOTENAME(@DatabaseName) + N'.sys.schemas s ON s.schema_id = o.schema_id
WHERE o.type IN (" + types + @"){{SysFilter}}{{Filter}}
ORDER BY s.name, o.name'
EXEC sp_executesql @sql";
            Parameters = new object[] { new SqlParameter("@DatabaseName", Parser.Schema) };
        }

        public virtual int ImageIndex
        {
            get { return -1; }
        }

        public virtual int SelectedImageIndex
        {
            get { return ImageIndex; }
        }

        public virtual int StateImageIndex
        {
            get { return -1; }
        }

        /// <summary>The extra columns every object list offers: none; lists add their own.</summary>
        public virtual List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get { return new List<TrlExtraColumn>(); }
        }
    }
}
