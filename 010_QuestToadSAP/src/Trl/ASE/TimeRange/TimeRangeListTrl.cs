/*
 * Lists the server's time ranges from master..systimeranges and makes a TimeRangeTrl for each row.
 * Init must run before the Sql objects are used, because it registers the ASE query text for both
 * the list and the per-range lookup. The default constructor binds ListTimeRange, and CreateTrl
 * turns each returned row into a child trl named by its first column.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.SAP.Trl.Base;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.SAP.Trl.ASE.TimeRange
{
	public sealed class TimeRangeListTrl : BaseSybaseSqlTrl, ITrlType,ITrlImages, ITrlExtraColumnsAvailable
	{
		private static readonly Sql ListTimeRange = new Sql(typeof(TimeRangeListTrl), "TimeRanges", "List of Time Ranges");

		public static readonly Sql TimeRangeInformation = new Sql(typeof(TimeRangeListTrl), "Time Range information", "Information about a given Time Range");

		public TimeRangeListTrl(IConnection conn) : base(TrlStrings.CreateNewStringTrl(typeof(TimeRangeListTrl), null, null, null, null, conn), conn)
        {
            this.Sql = TimeRangeListTrl.ListTimeRange;
		}

        /// <summary>
        /// Lets a caller bind another Sql in place of ListTimeRange. CreateTrl still reads the
        /// range name from column 0, so such a query must return the name first.
        /// </summary>
        public TimeRangeListTrl(IConnection conn, Sql sql) : base(TrlStrings.CreateNewStringTrl(typeof(TimeRangeListTrl), null, null, null, null, conn), conn)
        {
            this.Sql = sql;
        }

		protected override ITrl CreateTrl(FastRow row)
		{
			string timeRangeName = string.Empty;
			// A null first column gives an empty range name instead of failing.
			if (row[0] != null)
			{
				timeRangeName = row[0].ToString();
			}

			return new TimeRangeTrl(this.Connection, timeRangeName, null);
		}

        public static void Init()
        {
            TimeRangeListTrl.ListTimeRange.Add("select * from master..systimeranges", "ASE", "11.0.0");

            System.Text.StringBuilder sqlBuilder = new System.Text.StringBuilder();
            // The single parameter, the range name, goes through StringQuote in the query
            // template.
            sqlBuilder.Append("select * from master..systimeranges where name={{StringQuote(?)}} ");
            TimeRangeListTrl.TimeRangeInformation.Add(sqlBuilder.ToString(), "ASE", "11.0.0");
        }

		public bool InSchema
		{
			get { return false; }
		}

		public string ParentDescription
		{
			get { return Global.GetString("Server Objects"); }
		}

		public string SubFolder
		{
			get { return null; }
		}

		public int ImageIndex
		{
			get { return 759; }
		}

		public int SelectedImageIndex
		{
			get { return ImageIndex; }
		}

		public int StateImageIndex
		{
			get { return -1; }
		}

		public override string Description
		{
			get { return Global.GetString("List of Time Range"); }
		}

		public override string Name
		{
			get { return Global.GetString("Time Range"); }
		}

		/// <summary>
		/// The list data is wrapped in an UncachedCache tied to this trl, unlike the trigger list,
		/// which uses a DBObjectLiveCache.
		/// </summary>
		protected override object EncapsulateData(object data)
		{
			return new UncachedCache(this, data);
		}

        #region ITrlExtraColumnsAvailable Members
        public List<TrlExtraColumn> ExtraColumnsAvailable
        {
            get
            {
                // Offers one optional column. The "1" gives the position of its value in each
                // result row, in the same way the trigger list's "2" and "3" match its create_date
                // and table_name columns.
                List<TrlExtraColumn> retVal = new List<TrlExtraColumn>
                                                  {
                                                      new SimpleExtraColumn(Global.GetString("CreationDate"), "1", Convert.ToBoolean("False")),
                                                      
                                                  };
                return retVal;
            }
        }
        #endregion

    }
}
