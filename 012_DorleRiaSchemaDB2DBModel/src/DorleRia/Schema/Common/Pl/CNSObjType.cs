using System;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.Common.Pl
{
    /// <summary>
    /// Describes an object type of a DBMS model: its kind, edition and the node classes of the
    /// single and pair trees.
    /// </summary>
    public abstract class CNSObjType : ICNSObjType
    {
        public abstract SQLObject TypeCode { get; }
        public abstract Type SingleNodeType { get; }
        public abstract Type PairNodeType { get; }
        public abstract DBInd DBType { get; }
    }
}
