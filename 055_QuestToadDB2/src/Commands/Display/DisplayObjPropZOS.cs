/*
 * Describes one object for a display command, along with its partitions. Each partition is a
 * separate property object that carries its parent's schema and name, and its own name, limit key
 * and selection flag. AddPartition creates partitions that are already selected. The two read-only
 * flags summarise the selection across the current partition list.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Quest.Toad.DB2.Utilities.Base;

namespace Quest.Toad.DB2.Commands.Display
{
    public sealed class DisplayObjPropZOS : DB2BaseUtilObject
    {
        public Quest.Toad.Trl.ObjectTrl objectTrl;
        public List<DisplayPartitionPropZOS> partitions;
        public bool? IsPartitioned;

        public DisplayObjPropZOS()
        {
            partitions = new List<DisplayPartitionPropZOS>();
        }

        public DisplayObjPropZOS(string schema, string name)
            : this()
        {
            Schema = schema;
            Name = name;
        }

        [Browsable(false)]
        public bool AllPartitionsSelected
        {
            get
            {
                // An empty list returns true, because no partition fails the check.
                bool selected = true;
                foreach (DisplayPartitionPropZOS part in partitions)
                {
                    if (!part.Selected)
                    {
                        selected = false;
                        break;
                    }
                }
                return selected;
            }
        }

        [Browsable(false)]
        public bool NoPartitionsSelected
        {
            get
            {
                // An empty list also returns true, so with no partitions both this flag and
                // AllPartitionsSelected are true.
                bool selected = true;
                foreach (DisplayPartitionPropZOS part in partitions)
                {
                    if (part.Selected)
                    {
                        selected = false;
                        break;
                    }
                }
                return selected;
            }
        }

        [Browsable(false)]
        public List<DisplayPartitionPropZOS> Partitions
        {
            get { return partitions; }
            // Assigning replaces the list the constructor created, and both selection flags then
            // read the new list.
            set { partitions = value; }
        }

        public void AddPartition(string partition,string limitkey)
        {
            // Copies the parent's current Schema and Name, so these must be set before partitions
            // are added, as the two-argument constructor does.
            DisplayPartitionPropZOS prt = new DisplayPartitionPropZOS(Schema, Name);
            prt.PartName = partition;
            prt.LimitKey = limitkey;
            Partitions.Add(prt);
            // Selection is set after the partition is added, so the new entry always starts
            // selected.
            prt.Selected = true;
        }
    }

    public sealed class DisplayPartitionPropZOS : DB2BaseUtilObject
    {
        [Browsable(false)]
        public DisplayPartitionPropZOS(string objSchema, string objName)
            : base(objSchema, objName)
        {

        }

        [Browsable(false)]
        public string PartName { get; set; }

        [Browsable(false)]
        public string LimitKey { get; set; }
    }
}
