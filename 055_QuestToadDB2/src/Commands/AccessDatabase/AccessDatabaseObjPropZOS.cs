/*
 * Describes one database object by schema and name, together with a list of its partitions, each
 * of which can be selected or not. AddPartition builds each partition entry from this object's
 * current Schema and Name and marks it selected. The two selection properties scan that list to
 * report whether every partition or no partition is selected.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Commands.AccessDatabase
{
    public sealed class AccessDatabaseObjPropZOS : DB2BaseUtilObject
    {
        public ObjectTrl objectTrl;

        public bool? IsPartitioned;

        /// <summary>
        /// Starts with an empty list so AddPartition and the selection scans do not hit null,
        /// unless Partitions is later set to null.
        /// </summary>
        public AccessDatabaseObjPropZOS()
        {
            Partitions = new List<AccessDatabasePartitionPropZOS>();
        }

        /// <summary>
        /// Chaining to this() creates the partition list before Schema and Name are stored.
        /// </summary>
        public AccessDatabaseObjPropZOS(string schema, string name) : this()
        {
            Schema = schema;
            Name = name;
        }

        [Browsable(false)]
        public bool AllPartitionsSelected
        {
            // Stops at the first unselected partition; with an empty list it returns true, so this
            // and NoPartitionsSelected are then both true.
            get
            {
                var bRtn = true;
                foreach (var part in Partitions)
                {
                    if (part.Selected == false)
                    {
                        bRtn = false;
                        break;
                    }
                }
                return bRtn;
            }
        }

        [Browsable(false)]
        public bool NoPartitionsSelected
        {
            // Stops at the first selected partition; it is the mirror of AllPartitionsSelected.
            get
            {
                var bRtn = true;
                foreach (var part in Partitions)
                {
                    if (part.Selected)
                    {
                        bRtn = false;
                        break;
                    }
                }
                return bRtn;
            }
        }

        [Browsable(false)]
        public List<AccessDatabasePartitionPropZOS> Partitions { get; set; }

        /// <summary>
        /// The new entry copies Schema and Name as they are now, so set them first; repeated
        /// partition names are added again without any check.
        /// </summary>
        public void AddPartition(string partition, string limitkey)
        {
            var partProp = new AccessDatabasePartitionPropZOS(Schema, Name);
            partProp.PartName = partition;
            partProp.LimitKey = limitkey;
            Partitions.Add(partProp);
            partProp.Selected = true;
        }
    }
}
