using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.SpaceAdmin
{
    /// <summary>
    /// Base of the objects the space usage pages show (tablespaces, tables, indexes, containers):
    /// name, pages, and whether the object exists in the database, is new or is marked removed.
    /// </summary>
    public class SpaceAdminObject : GlobalizedObject
    {
        [Browsable(false)]
        public virtual string Schema { get; set; }

        [Browsable(false)]
        public virtual string Name { get; set; }

        [Browsable(false)]
        public ObjectStatusEnum Status { get; set; }

        /// <summary>Whether an object that exists in the database was changed by the user.</summary>
        [Browsable(false)]
        public bool Altered { get; set; }

        /// <summary>Whether the object exists in the database (false for one added by the user).</summary>
        [Browsable(false)]
        public bool DatabaseObject { get; set; } = true;

        /// <summary>The node the object was read from.</summary>
        [Browsable(false)]
        public ITrl Trl { get; set; }

        [Browsable(false)]
        public long TotalPages { get; set; }

        [Browsable(false)]
        public long UsedPages { get; set; }
    }
}
