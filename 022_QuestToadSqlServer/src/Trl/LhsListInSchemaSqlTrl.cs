using System.Collections.Generic;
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
