/*
 * Base for the storage space grids, whose Description mirrors Name and cannot be set.
 */
using System;
using Quest.Toad.Trl;
using Quest.Toad.Db;

namespace Quest.Toad.DB2.Trl.StorageGroup.Stospace
{
    public abstract class BaseStospaceTrl : DB2BaseGridViewTrl
    {
        protected BaseStospaceTrl(string trl, Quest.Toad.Db.IConnection conn) : base(trl, conn)
        {
        }

        public override string Description
        {
            get { return Name; }
            // Any assignment to Description throws NotSupportedException, so subclasses set Name
            // instead.
            set { throw new NotSupportedException(); }
        }

        
    }
}
