/*
 * Base types for resource statistics. A module runs one SQL query into a FastTable, and each of
 * its series turns that table into one float reading. A module needs a connection and builds its
 * series list in its constructor. ReloadDataSource must run before any series reads a point,
 * because DataSource is null until then. The two concrete series read the first row's
 * BytesReceived or BytesSent column.
 */
using System;
using System.Collections.Generic;
using Quest.Toad.Db;
using Quest.FastData;

namespace Quest.Toad.SAP.Dov.ASE.Dashboard.MDA.ResourceStats
{
	public abstract class BaseMDAModule
	{
		Quest.Toad.Db.Connection connection = null;

		FastTable datasource = null;
	
		/// <summary>
		/// Called from the base constructor, before the derived constructor body has run, so an
		/// override cannot rely on fields that the derived constructor sets.
		/// </summary>
		protected abstract List<BaseMDASeries> GetMDASeries ();

		public abstract string Description
		{
			get;
		}

		public abstract string Name
		{
			get;
		}


		protected abstract string GetDatasourceSQL();


		public Quest.Toad.Db.Connection Connection
		{
			get
			{
				return connection;
			}
		}

		List<BaseMDASeries> series = new List< BaseMDASeries>();

		public BaseMDAModule(Quest.Toad.Db.Connection connection)
		{
			if (connection == null)
			{
				// A null connection stops construction before the series list is built.
				throw new NullReferenceException();
			}
			this.connection = connection;
			this.series = this.GetMDASeries();
		}

		public List< BaseMDASeries> MDASeries
		{
			get
			{
				return series;
			}
		}


		

		/// <summary>
		/// Runs the subclass query and swaps in a new table. Series read DataSource on each call,
		/// so they see the latest fill.
		/// </summary>
		public void ReloadDataSource()
		{
			string sql = this.GetDatasourceSQL();
			FastTable table = new FastTable();
            connection.Adapter(sql).Fill(table);
			this.datasource = table;
		}

		public FastTable DataSource
		{
			get
			{
				return this.datasource;
			}
		}
	}

	public abstract class BaseMDASeries
	{
		BaseMDAModule module = null;

		public abstract string Name
		{
			get;
		}

		public abstract string Description
		{
			get;
		}

		protected abstract float GetMDASeriesVal(FastTable table);
		

		public BaseMDASeries(BaseMDAModule module)
		{
			this.module = module;
		}

		/// <summary>
		/// Defaults to Name. For BytesReceivedMDASeries that is "Bytes Received".
		/// </summary>
		public virtual string ID
		{
			get
			{
				return Name;
			}
		}

		public virtual string Caption
		{
			get
			{
				return Description;
			}
		}

		/// <summary>
		/// Stamps the point with local time when the call is made and reads the module's current
		/// table. The argument is not used.
		/// </summary>
		public virtual MDASeriesPoint  GetCurrentMDASeriesPoint (object obj)
		{
			DateTime time = DateTime.Now;
			FastTable table = this.module.DataSource;
			float val = this.GetMDASeriesVal(table);
			MDASeriesPoint  msp = new MDASeriesPoint();
			msp.DateTime = time;
			msp.Value = val;

			return msp;
		}


		/// <summary>
		/// DisplayPrefix and DisplaySuffix both return null and are not virtual, so the result is
		/// just the value's text. A reading of 1024 gives "1024".
		/// </summary>
		public string DisplayString
		{
			get
			{
				string dis = "";
				var prefix = this.DisplayPrefix;
				if (!string.IsNullOrEmpty(prefix))
				{
					dis += dis; 
				}
				var point = this.GetCurrentMDASeriesPoint(null);
				var val = point.Value;
				dis += val.ToString();
				var suffix = this.DisplaySuffix;
				if (!string.IsNullOrEmpty(suffix))
				{
					dis += suffix;
				}

				return dis;
			}
		}

		public string DisplayPrefix
		{
			get
			{
				return null;
			}
		}

		public string DisplaySuffix
		{
			get
			{
				return null;
			}
		}

		public class MDASeriesPoint
		{
			DateTime  time;
			float val;

			public DateTime DateTime
			{
				get
				{
					return time;
				}

				set
				{
					time = value;
				}
			}

			public float Value
			{
				get
				{
					return val;
				}

				set
				{
					val = value;
				}
			}
		}

	}


    public class BytesReceivedMDASeries : BaseMDASeries
    {
        public BytesReceivedMDASeries(BaseMDAModule module)
            : base(module)
        {
        }

        public override string Name
        {
            get
            {
                return "Bytes Received";
            }
        }

        protected override float GetMDASeriesVal(FastTable table)
        {
            float val = 0;
            // Reads only row 0. Text that does not parse leaves val at 0, so "n/a" shows as 0.
            float.TryParse(table.Rows[0]["BytesReceived"].ToString(), out val);

            return val;
        }

        public override string Description
        {
            get
            {
                return "Total Bytes Received (Bytes)";
            }
        }
    }

    public class BytesSentMDASeries : BaseMDASeries
    {
        public BytesSentMDASeries(BaseMDAModule module)
            : base(module)
        {
        }

        public override string Name
        {
            get
            {
                return "Bytes Sent";
            }
        }

        protected override float GetMDASeriesVal(FastTable table)
        {
            float val = 0;
            // Same as BytesReceivedMDASeries, but for the BytesSent column of row 0.
            float.TryParse(table.Rows[0]["BytesSent"].ToString(), out val);
            return val;
        }
        public override string Description
        {
            get
            {
                return "Total Bytes Sent (Bytes)";
            }
        }
    }
}
