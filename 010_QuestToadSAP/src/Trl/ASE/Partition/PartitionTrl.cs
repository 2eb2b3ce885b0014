/*
 * Represents one data partition with a single info tab. Its source text and drop SQL are the
 * output of a new AseSqlBuilder with nothing added to it. Clone makes a new instance with the same
 * schema, name and partition data.
 */
using System;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Trl.Base;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Util;
using Quest.Toad.SAP.SQL;
using Tabs = Quest.Toad.SAP.Trl.ASE.Tabs;

namespace Quest.Toad.SAP.Trl.ASE.Partition
{
    public class PartitionTrl : BaseDatabaseObjectWithSourceTrl, ITrlDrop, ICloneable
    {
        private PartitionData m_data;

        public 
            PartitionTrl(
            string database, 
            string name, 
            object data, 
            IConnection conn)
            : base(
                TrlStrings.CreateNewStringTrl(typeof(PartitionTrl), database, name, null, data, conn), 
                conn)
        {
            // Because of the as cast, data of any type other than PartitionData leaves m_data
            // null, just as null data does.
            if (data != null)
            {
                m_data = data as PartitionData;
            }
        }

        public PartitionData PData
        {
            get { return m_data; }
        }
        public override TrlCollection GetTrls()
        {
            TrlCollection allTrls = new TrlCollection();
            allTrls.Add(Tabs.PartitionInfoTab.CreateTrl(this, Connection));
            return allTrls;
        }

        public override int ImageIndex
        {
            get { return 480; }
        }

        public override string Description
        {
            get { return Global.GetString("Data Partitions"); }
        }

        /// <summary>
        /// Returns the output of an empty builder, since nothing is appended before ToString.
        /// </summary>
        protected override string GetTrlSource()
        {
            AseSqlBuilder sb = new AseSqlBuilder(Connection);
            return sb.ToString();
        }
        
        /// <summary>
        /// Batch is turned off, but no drop statement is added, so the result is the empty
        /// builder's output.
        /// </summary>
        public string GetDropSql(object options)
        {
            AseSqlBuilder builder = new AseSqlBuilder(Connection);
            builder.Batch = false;
            return builder.ToString();
        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }
        /// <summary>
        /// The clone gets the same PartitionData reference rather than a copy, and Parser.Schema
        /// serves as its database.
        /// </summary>
        public object Clone()
        {
            return new PartitionTrl(Parser.Schema, Name, this.PData, Connection);
        }
    }
}
