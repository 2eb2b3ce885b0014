/*
 * Adds z/OS index partition storage settings to the partition base type: storage type and
 * location, primary and secondary quantities, erase rule, free space, free page interval and group
 * buffer pool caching.
 */
using System;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.DB2.DBModel;
using DorleRia.Schema.Common.PlInterfaces;
using Quest.Toad.DB2.Trl.PartitionTableSpace;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.Partition;

namespace Quest.Toad.DB2.DB
{
    sealed class DBIndexPartition_ZOS : DBPartition_ZOS
    {
        public String StorageType { get; set; }
        public String StorageLocation { get; set; }
        public Int32 PrimaryQty { get; set; }
        public Int16 SecondaryQty { get; set; }
        public Boolean EraseRule { get; set; }
        public Int16 FreeSpace { get; set; }
        public Int16 FreePageInterval { get; set; }
        public GBPCache BPCache { get; set; }
    }
}
