using System;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.Common.Pl
{
    /// <summary>Thrown when an object asked for by its id is not in the model or the catalog.</summary>
    [Serializable]
    public class UnableToFindSqlObjectException : ApplicationException
    {
        public UnableToFindSqlObjectException(NodeId id)
            : base(string.Format("Unable to find the object {0}.", id))
        {
            Id = id;
        }

        public UnableToFindSqlObjectException(string message)
            : base(message)
        {
        }

        public NodeId Id { get; private set; }
    }
}
