/*
 * Data holder for a partition group: node numbers, partitions, an all-nodes flag, usage and a
 * comment, on top of DBObject.
 */
using System.Xml.Serialization;
using Quest.Toad.Db;


namespace Quest.Toad.DB2.DB
{
	public sealed class DBPartitionGroup : DBObject
	{
		public int[] NodeNums { get; set; }

        public string[] Partitions { get; set; }

		public bool AllNodes { get; set; }

        public string[] InUse { get; set; }

        public string Comment { get; set; }
	}
}
