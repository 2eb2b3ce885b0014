/*
 * Describes one index chosen for CHECK INDEX, together with its database, table space, table and
 * partitions. It can be built from a schema and name, or from a catalog row whose columns match
 * those returned by the index list query. Setting PartitionsCount rebuilds the partition list, and
 * SelectedPartitions then yields only the partitions still ticked.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.FastData;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Common;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Utilities.CheckIndex
{
    public class CheckIndexZOSObjProp : DB2BaseUtilObject
    {
        private int _partitionsCount;

        public CheckIndexZOSObjProp() { }

        public CheckIndexZOSObjProp(string schema, string name) : this()
        {
            Schema = schema;
            Name = name;
        }

        /// <summary>
        /// PARTITIONS holds the highest partition number found for the index, and assigning it here
        /// fills Partitions.
        /// </summary>
        public CheckIndexZOSObjProp(IFastRow row):this(row["CREATOR"].ToString(),row["NAME"].ToString())
        {
            Database = row["DBNAME"].ToString();
            TableSpace = row["TSNAME"].ToString();
            TableName = row["TBNAME"].ToString();
            PartitionsCount = Convert.ToInt32(row["PARTITIONS"]);
        }

        public string TableSpace { get; set; }
        public string TableName { get; set; }

        public int PartitionsCount
        {
            get 
            {
                return _partitionsCount;
            }
            set 
            {
                _partitionsCount = value;
                // Any earlier selection is thrown away. For example, a count of 3 gives parts 1, 2
                // and 3, all selected; 0 gives an empty list. A negative count makes
                // Enumerable.Range throw.
                Partitions = (from i in Enumerable.Range(1, _partitionsCount) select new UtilityTSParts(i) {Selected = true}).ToList();
            }
        }

        /// <summary>
        /// Partitions stays null until PartitionsCount has been set, so this needs that assignment
        /// first.
        /// </summary>
        internal IEnumerable<UtilityTSParts> SelectedPartitions
        {
            get { return Partitions.Where((p) => p.Selected); }
        }

        internal List<UtilityTSParts> Partitions { get; private set; }

        public bool LoadedEntireTablespace { get; set; }
    }
}
