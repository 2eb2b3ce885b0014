/*
 * Represents one data statistics object and builds its CREATE, REFRESH and DROP text. The
 * constructor keeps extraData only when it is a StatisticData; any other object leaves ExtraData
 * null. Statistics whose name starts with _SYS_STATISTICS are addressed through their data source
 * column, and all others by their own quoted name.
 */
using System;
using System.Text;
using Quest.Toad.Db;
using Quest.Toad.SAPHana.SQL;
using Quest.Toad.SAPHana.Trl.Base;
using Quest.Toad.SAPHana.Trl.SAPHana.Tabs;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Statistic
{
    public sealed class StatisticTrl : BaseSchemaObjectWithSourceTrl, ITrlDrop, ICloneable
    {
        StatisticData extraData;
        public StatisticTrl(string schema, string name, object extraData, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(StatisticTrl), schema, name, null, extraData, conn), conn)
        {
            if (extraData != null)
            {
                if (extraData is StatisticData)
                {
                    this.extraData = (StatisticData)extraData;                   
                }
            }
        }

        public StatisticData ExtraData
        {
            get { return extraData; }
        }

        public override string Description { get { return Global.GetString("Statistic - ") + Parser.DatabaseObject; } }

        public string GetRefreshSql()
        {
            return GetRefreshDropSql(true);
        }
        protected override string GetTrlSource()
        {
            SAPHanaSqlBuilder builder = new SAPHanaSqlBuilder(this.Connection);
            // For a name starting with _SYS_STATISTICS the builder receives null instead of the
            // name.
            builder.CreateStatistics(
                Name.StartsWith("_SYS_STATISTICS") ? null : Name,
                ExtraData,
                null);
            return builder.ToString();
        }

        #region ITrlDrop Members

        public string GetDropSql(object options)
        {
            return GetRefreshDropSql(false);

        }

        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }
        #endregion

        #region  ICloneable Members

        public object Clone()
        {
            // The clone shares the same StatisticData instance rather than a copy.
            return new StatisticTrl(Parser.Schema, Name, ExtraData, Connection);
        }

        #endregion


        #region TRL Overrides

        public override int ImageIndex { get { return 446; } }

        public override TrlCollection GetTrls()
        {
            TrlCollection tc = (TrlCollection)base.GetTrls();
            tc.Insert(0, StatisticInfoTab.CreateTrl(this, this.Connection));
            return tc;
        }
        #endregion

        #region Service
        /// <summary>
        /// Shared by GetRefreshSql and GetDropSql, which differ only in the leading keyword. For
        /// example, name _SYS_STATISTICS_X with source S.T and column C gives REFRESH STATISTICS ON
        /// S.T(C), with each part quoted by the scheme, while a name N gives DROP STATISTICS N. A
        /// _SYS_STATISTICS name with null ExtraData falls back to the name form.
        /// </summary>
        private string GetRefreshDropSql(bool isRefresh)
        {
            var action = isRefresh ? "REFRESH" : "DROP";
            // The cast requires the connection's scheme to be a SAPHanaScheme; any other type
            // throws InvalidCastException.
            var scheme = (SAPHanaScheme)Connection.Scheme;
            System.Text.StringBuilder builder = new StringBuilder();
            if (Name.StartsWith("_SYS_STATISTICS") && ExtraData != null)
            {
                builder.AppendFormat("{0} STATISTICS ON {1}.{2}({3})",
                   action,
                   scheme.GetQuotedObjectName(Connection, ExtraData.DataSourceObjectSchema),
                   scheme.GetQuotedObjectName(Connection, ExtraData.DataSourceObjectName),
                   scheme.GetQuotedObjectName(Connection, ExtraData.DataSourceColumnName));
            }
            else {
                builder.AppendFormat("{0} STATISTICS {1}",
                   action,
                   scheme.GetQuotedObjectName(Connection, Name));
            }
            return builder.ToString();
        }
        #endregion
    }

}
