/*
 * Holds the settings of one data statistics object: its type, the schema, object, type and column
 * it is built on, an optional constraint, and its creation options.
 */
using System;
using Quest.Toad.SAPHana.Trl.Base;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Statistic
{
    public class StatisticData : TrlEntityData
    {
        /// <summary>
        /// The numeric options are set to 0 explicitly. IsPersistent is left false, unlike
        /// StatisticListTrl, which defaults it to true.
        /// </summary>
        public StatisticData()
        {
            Buckets = 0;
            QError = 0;
            QTheta = 0;
            MemoryPercent = 0;
            Memory = 0;
        }
        #region Properties
        public string Type { set; get; }
        public string DataSourceObjectName { set; get; }
        public string DataSourceObjectSchema { set; get; }
        public string DataSourceObjectType { set; get; }
        public string DataSourceColumnName { set; get; }
        public string Constraint { set; get; }

        public uint Buckets { set; get; }
        public decimal QError { set; get; }
        public uint QTheta { set; get; }
        public int MemoryPercent { set; get; }
        public int Memory { set; get; }
        public bool IsPersistent { set; get; }
        #endregion
    }
}
