/*
 * Lists the data statistics of one schema and turns each row into a StatisticTrl carrying a filled
 * StatisticData. The schema is bound as the only query parameter of InitSql.ListStatistics, and
 * Init adds no query text. CreateTrl reads the required columns when their values are non-null. It
 * checks that each optional column exists before reading it, so rows from a narrower result still
 * load with defaults.
 */
using Quest.Toad.SAPHana.SQL;
using System;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using System.Collections.Generic;
using Quest.FastData;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Statistic
{
    public sealed class StatisticListTrl : BaseSAPHanaSqlTrl, ITrlImages, ITrlType, ITrlExtraColumnsAvailable
    {
        public StatisticListTrl(string schema, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(StatisticListTrl), schema, null, null, null, conn), conn)
        {
            Sql = InitSql.ListStatistics;
            this.Parameters = new object[] { schema };
        }

        public static void Init()
        {
           
        }

        protected override ITrl CreateTrl(Quest.FastData.FastRow row)
        {
            var statData = new StatisticData();

            var name = string.Empty;
            var ownerName = string.Empty;

            if (row["DATA_STATISTICS_NAME"] != null)
            {
                name = row["DATA_STATISTICS_NAME"].ToString();
            }

            if (row["DATA_SOURCE_SCHEMA_NAME"] != null)
            {
                // The data source schema also becomes the statistic's schema for StatisticTrl. The
                // child's schema therefore comes from the row, not from the schema this list was
                // built with.
                statData.DataSourceObjectSchema =ownerName = row["DATA_SOURCE_SCHEMA_NAME"].ToString();
            }

            if (row["DATA_STATISTICS_TYPE"] != null)
            {
                statData.Type = row["DATA_STATISTICS_TYPE"].ToString();
            }
            if (row["DATA_SOURCE_OBJECT_TYPE"] != null)
            {
                statData.DataSourceObjectType = row["DATA_SOURCE_OBJECT_TYPE"].ToString();
            }

            if (row["DATA_SOURCE_OBJECT_NAME"] != null)
            {
                statData.DataSourceObjectName = row["DATA_SOURCE_OBJECT_NAME"].ToString();
            }

            // The column name is read by position, as the sixth column of the row, not by name.
            if (row[5] != null)
            {
                statData.DataSourceColumnName = row[5].ToString();
            }

            // Columns.Contains lets the optional columns be absent, and each absent column keeps
            // its default.
            if (row.Table.Columns.Contains("CONSTRAINT")
             && row["CONSTRAINT"] != null)
            {
                statData.Constraint = row["CONSTRAINT"].ToString();
            }

            // These defaults apply when a column is absent or null: 0 for every number and true
            // for IsPersistent.
            uint buckets = 0;
            decimal qError = 0;
            uint qTheta = 0;
            int memoryPercent = 0;
            int memory = 0;
            bool isPersistent = true;

            // TryParse writes 0 to its out value when parsing fails, so text such as -5 for the
            // unsigned bucket count yields 0 rather than an error.
            if (row.Table.Columns.Contains("CREATE_BUCKETS")
                && row["CREATE_BUCKETS"] != null) { uint.TryParse(row["CREATE_BUCKETS"].ToString(), out buckets); }

            if (row.Table.Columns.Contains("CREATE_QERROR")
                && row["CREATE_QERROR"] != null) { decimal.TryParse(row["CREATE_QERROR"].ToString(), out qError); }

            if (row.Table.Columns.Contains("CREATE_QTHETA")
                && row["CREATE_QTHETA"] != null) { uint.TryParse(row["CREATE_QTHETA"].ToString(), out qTheta); }

            if (row.Table.Columns.Contains("CREATE_MEMORY_PERCENT")
                && row["CREATE_MEMORY_PERCENT"] != null) { int.TryParse(row["CREATE_MEMORY_PERCENT"].ToString(), out memoryPercent);}

            if (row.Table.Columns.Contains("CREATE_MEMORY")
                && row["CREATE_MEMORY"] != null) { int.TryParse(row["CREATE_MEMORY"].ToString(), out memory); }

            // bool.TryParse ignores case, so TRUE and false both parse. Any other text, such as
            // YES, sets isPersistent to false even though the default was true.
            if (row.Table.Columns.Contains("IS_PERSISTENT")
                && row["IS_PERSISTENT"] != null) { bool.TryParse(row["IS_PERSISTENT"].ToString(), out isPersistent); }

            statData.Buckets = buckets;
            statData.QError = qError;
            statData.QTheta = qTheta;
            statData.MemoryPercent = memoryPercent;
            statData.Memory = memory;
            statData.IsPersistent = isPersistent;

            return new StatisticTrl(ownerName, name, statData, Connection);
        }

        public override string Description { get { return "List of Statistics"; } }

        public override string Name { get { return "Statistics"; } }

        #region  ITrlSource

        public bool InSchema
        {
            get { return true; }
        }

        public string ParentDescription
        {
            get { return null; }
        }

        public string SubFolder
        {
            get { return null; }
        }

        #endregion

        #region ITrlImages Members

        public int ImageIndex { get { return 446; } }

        public int SelectedImageIndex { get { return 446; } }

        public int StateImageIndex { get { return -1; } }

        #endregion

        #region ITrlListSource Members

        public bool Sources { get { return true; } }

        public string Caption { get { return Name; } }

        public string DeeperTrlLocation { get { return null; } }

        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                List<TrlExtraColumn> l = new List<TrlExtraColumn>();
                return l;
            }
        }

        #endregion
    }
}
