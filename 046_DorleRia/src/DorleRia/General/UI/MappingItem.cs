// Own code: one row of the migration wizard's name mapping grid: a source object (or pattern) of a type, its
// target, and the owners it applies under.
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.General.UI
{
    [System.Serializable]
    public class MappingItem
    {
        public MappingItem()
        {
            Owners = new List<NodeId>();
            ObjType = SQLObject._All;
            OwnerType = SQLObject._All;
        }

        public MappingItem(ICNSMapperItem item) : this()
        {
            Source = item.SourceID;
            Target = item.TargetID;
            ObjType = item.ObjType;
            TargetValid = item.TargetValid;
            if (item.OwnerId != null)
            {
                Owners.Add(item.OwnerId);
                OwnerType = item.OwnerId.Type;
            }
        }

        public NodeId Source { get; set; }
        public NodeId Target { get; set; }
        public SQLObject ObjType { get; set; }
        public SQLObject OwnerType { get; set; }
        public List<NodeId> Owners { get; private set; }
        /// <summary>0: one object; 1: a wildcard pattern; 2: a regular expression.</summary>
        public byte Direction { get; set; }
        public bool TargetValid { get; set; }
        /// <summary>Whether the row's owners are listed (null: the row has none to list).</summary>
        public bool? Expanded { get; set; }

        public string OwnersDisplayString
        {
            get { return string.Join(", ", Owners.Where(o => o != null).Select(o => o.Name)); }
        }
    }
}
