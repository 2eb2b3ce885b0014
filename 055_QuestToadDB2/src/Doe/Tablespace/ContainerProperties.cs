using System;
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.DB2.Doe.Tablespace
{
    /// <summary>
    /// One container of a DMS tablespace in the editor: path or device, size, stripe set and the
    /// database partitions it is on (with the partitions it had when loaded, for ALTER). A change
    /// of name, type or size raises PropertiesUpdated.
    /// </summary>
    public sealed class ContainerProperties : GlobalizedObject
    {
        private string name;
        private string size;
        private TSContainerType type;

        public ContainerProperties(TablespaceProperties tablespace)
        {
            Tablespace = tablespace;
            Partitions = new ContainerPartitions();
        }

        [Browsable(false)]
        public TablespaceProperties Tablespace { get; private set; }

        [GlobalizedName("Container"), PropertyOrder(1)]
        public string Name
        {
            get { return name; }
            set { name = value; OnPropertiesUpdated(this, EventArgs.Empty); }
        }

        [GlobalizedName("Type"), PropertyOrder(2)]
        public TSContainerType Type
        {
            get { return type; }
            set { type = value; OnPropertiesUpdated(this, EventArgs.Empty); }
        }

        [GlobalizedName("Size"), PropertyOrder(3)]
        public string Size
        {
            get { return size; }
            set { size = value; OnPropertiesUpdated(this, EventArgs.Empty); }
        }

        [Browsable(false)]
        public string StripeSet { get; set; }

        /// <summary>Whether the container is added by this edit (not yet in the database).</summary>
        [Browsable(false)]
        public bool IsNew { get; set; }

        [Browsable(false)]
        public ContainerPartitions Partitions { get; set; }

        /// <summary>The editor's tree node of the container.</summary>
        [Browsable(false)]
        public object Tag { get; set; }
    }

    /// <summary>The database partitions a container is on, as partition nodes named by their numbers.</summary>
    public sealed class ContainerPartitions
    {
        public ContainerPartitions()
        {
            PartitionList = new TrlCollection();
            OrigPartitionList = new TrlCollection();
        }

        public TrlCollection PartitionList { get; private set; }

        /// <summary>The partitions the container was on when loaded.</summary>
        public TrlCollection OrigPartitionList { get; private set; }

        public void Add(string partition)
        {
            PartitionList.Add(new BaseTrl(partition) { Name = partition });
        }

        public void AddOrig(string partition)
        {
            OrigPartitionList.Add(new BaseTrl(partition) { Name = partition });
        }

        /// <summary>The partition numbers joined by commas, e.g. "0, 1, 2".</summary>
        public override string ToString()
        {
            string result = string.Empty;
            foreach (ITrl trl in PartitionList)
                result += (result.Length == 0 ? string.Empty : ", ") + trl.Name;
            return result;
        }
    }
}
