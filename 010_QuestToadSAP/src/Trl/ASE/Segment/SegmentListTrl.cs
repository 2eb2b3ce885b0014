/*
 * Lists the segments of one database as SegmentTrl children and registers the SQL used for segment
 * details. The constructor points the list at ListSegments, whose single column holds the segment
 * name. CreateTrl reads that name and builds a SegmentTrl with the stored database and connection.
 * Init must run first, since it adds the statement text to ListSegments and to three public Sql
 * objects for size, device and table or index details, each filled through {{StringQuote(?)}}
 * placeholders. The device statement has two forms, keyed to ASE 11.0.0 and 15.0.0.
 */
namespace Quest.Toad.SAP.Trl.ASE.Segment
{
	using System.Text;
	using Quest.FastData;
	using Quest.Toad.Db;
	using Quest.Toad.Trl;
	using Quest.Toad.SAP.Trl.Base;
	using Quest.Toad.Cache;
	using Quest.Toad.Util;

	#region ASE Segment object information
	public sealed class SegmentSizeData
	{
		public string Name { get; set; }

		public string HasAction { get; set; }

		public string SizeInMB { get; set; }

		public string UsedSizeInMB { get; set; }

		public string FreeSizeInMB { get; set; }

	}

	public sealed class SegmentDeviceData
	{
		public string Name { get; set; }

		public string DeviceSize { get; set; }

		public string FreePages { get; set; }

	}

	public sealed class SegmentTableIndexData
	{
		public string Name { get; set; }

		public string Object_Type { get; set; }

	}
	#endregion

	/// <summary>
	/// Trl returns list of segments.
	/// </summary>
	public sealed class SegmentListTrl : BaseSybaseSqlTrl, ITrlImages, ITrlType
	{
		/// <summary>
		/// Database name handed to each SegmentTrl; the ListSegments statement has no placeholder
		/// for it.
		/// </summary>
		private readonly string _database;
		private static readonly Sql ListSegments = new Sql(
				typeof(SegmentListTrl),
				"Segments",
				"List of database segments");
		
		public static readonly Sql SegmentSizeInformation = new Sql(
				typeof(SegmentListTrl),
				"Segment size information",
				"Segment size information"
			);
		
		public static readonly Sql SegmentDeviceInformation = new Sql(
				typeof(SegmentListTrl),
				"Segment device information",
				"Segment device list information"
			);

		public static readonly Sql SegmentTableIndexInformation = new Sql(
				typeof(SegmentListTrl),
				"Segment Table and Index information",
				"Segment Table and Index list information"
			);

		/// <summary>
		/// Constructs a new instance of SegmentListTrl
		/// </summary>
		/// <param name="database">Database Name</param>
		/// <param name="conn">database connection</param>
		public SegmentListTrl(string database, IConnection conn)
			: base(TrlStrings.CreateNewStringTrl(typeof(SegmentListTrl), database, null, null, null, conn), conn)
		{
			_database = database;
			Sql = ListSegments;
		}

		/// <summary>
		/// Create a string from one row of the resultset
		/// </summary>
		/// <param name="row">the row from the resultset</param>
		/// <returns></returns>
		protected override ITrl CreateTrl(FastRow row)
		{
			string name = string.Empty;

			// Only the first column is read; a null cell leaves the name empty.
			if (row[0] != null)
				name = row[0].ToString();

			// The name goes into the function slot of the child's constructor, and no segment data
			// is passed.
			return new SegmentTrl(_database, name, null, Connection);
		}

		public static void Init()
		{
			// static sql statements
			ListSegments.Add(
				"select name from syssegments order by name asc",
				"ASE", "11.0.0");

			StringBuilder segmentSizeInformationSql = new StringBuilder();
			// hasaction is 1 when any threshold on the segment has status bit 1 set, and 0 through
			// isnull when the segment has no thresholds.
			segmentSizeInformationSql.Append("SELECT s.name, convert(bit, isnull((SELECT max (convert (int, t.status & 1)) FROM systhresholds t WHERE s.segment = t.segment), 0)) hasaction,");
			// Sizes are pages times page size in kilobytes: 1000 pages at an @@maxpagesize of 2048
			// give 1000 * 2 = 2000. used subtracts unreserved pages before the same scaling, and
			// free is a constant 0.000.
			segmentSizeInformationSql.Append(" (sum (u.size) * (@@maxpagesize / 1024))*1.000 size,");
			segmentSizeInformationSql.Append(" (sum (u.size - curunreservedpgs (u.dbid, u.lstart, u.unreservedpgs)) * (@@maxpagesize / 1024))* 1.000 used,");
			segmentSizeInformationSql.Append(" 0.000 free");
			segmentSizeInformationSql.Append(" FROM syssegments s, master.dbo.sysusages u");
			// The split division tests bit s.segment of segmap while keeping power() at most 2^30.
			// For segment 3 it computes segmap / 2 / 4, which tests bit 3; for segment 31 it
			// computes segmap / 2 / 2^30. Parameters come in the order database, then segment
			// name.
			segmentSizeInformationSql.Append(" WHERE ((u.segmap / ((s.segment & 1) + 1)) / power (2, (s.segment & 30))) & 1 = 1 AND u.dbid = db_id ({{StringQuote(?)}}) AND s.name = {{StringQuote(?)}}");
			segmentSizeInformationSql.Append(" GROUP BY s.name");
			segmentSizeInformationSql.Append(" ORDER BY s.name asc");

			SegmentSizeInformation.Add(
			segmentSizeInformationSql.ToString(),
				"ASE", "11.0.0");

			StringBuilder sbSql = new StringBuilder();
			// Device size is the summed pages times a factor read from spt_values, rounded and
			// suffixed with ' MB'; FreePages sums unreserved pages. A usage matches a device when
			// its vstart lies in the device's low..high range. Parameters here come segment name
			// first, then database, the reverse of the size statement.
			sbSql.Append(@"SELECT d.name DeviceName,
                         convert(VARCHAR (20),round((sum (u.size)
                                               * (SELECT convert (float, v.low) / 1048576.0
                                                     FROM master.dbo.spt_values v
                                                    WHERE v.number = 1 AND v.type = 'E')),
                                             0))
                            + ' MB' DeviceSize,
                         sum(curunreservedpgs (u.dbid, u.lstart, u.unreservedpgs)) FreePages
                   FROM master.dbo.sysusages u,
                   master.dbo.sysdevices d,syssegments s 
                   WHERE s.name = {{StringQuote(?)}}
                         AND ((u.segmap / ((s.segment & 1) + 1)) / power (2, (s.segment & 30))) & 1 = 1 
                         AND u.dbid = db_id ({{StringQuote(?)}})
                        AND d.status & 2 = 2
                         AND u.vstart BETWEEN d.low AND d.high 
                  GROUP BY d.name
                  ORDER BY d.name asc");
			SegmentDeviceInformation.Add(
				sbSql.ToString(),
				"ASE", "11.0.0"
				);

			StringBuilder sbSql15 = new StringBuilder();
			// Gives the same result shape as the 11.0.0 form, but joins devices on vdevno and
			// gives each segment a segbit. segbit is 2 to the power of the segment below 31,
			// otherwise a value from spt_values, so the test becomes segmap & segbit = segbit. In
			// the verbatim string, "" yields one double quote in the SQL.
			sbSql15.Append(@"SELECT d.name DeviceName,
                       convert(VARCHAR (20),round((sum (u.size)
                                              * (SELECT convert (float, v.low) / 1048576.0
                                                   FROM master.dbo.spt_values v
                                                  WHERE v.number = 1 AND v.type = ""E"")),
                                            0))
                          + "" MB"" DeviceSize,
                       sum(curunreservedpgs (u.dbid, u.lstart, u.unreservedpgs)) FreePages
                  FROM master.dbo.sysusages u,
                  master.dbo.sysdevices d, 
                  (SELECT s.*,
                        CASE WHEN s.segment < 31
                        THEN  power(2, s.segment)
                        ELSE
                        segmentlowbit.low        
                      END AS segbit
                    FROM syssegments s ,
                        (SELECT v.low
      		                    FROM master.dbo.spt_values v
      			                  WHERE v.type = ""E""
      				                AND v.number = 2) segmentlowbit
                    ) s
                 WHERE s.name = {{StringQuote(?)}}
                       AND d.vdevno = u.vdevno 
                       AND u.segmap & s.segbit =s.segbit 
                       AND u.dbid = db_id ({{StringQuote(?)}})
                       AND d.status & 2 = 2
                       AND u.vstart BETWEEN d.low AND d.high 
                 GROUP BY d.name
                 ORDER BY d.name asc");
			SegmentDeviceInformation.Add(
				sbSql15.ToString(),
				"ASE", "15.0.0"
				);

			StringBuilder tableIndexSQL = new StringBuilder();
			// Rows with indid 0 are labelled table with an empty index name, all others index, and
			// indid 255 is left out. The second branch adds a table row for each object with an
			// indid 1 entry, and UNION removes duplicates. Both placeholders take the segment
			// name.
			tableIndexSQL.Append(@"select * from (
SELECT object_name (i.id) as table_name,
case i.indid when 0 then '' else i.name end as index_name,
case i.indid when 0 then 'table' else 'index' end as Type
FROM sysindexes i, syssegments s
WHERE s.name = {{StringQuote(?)}} AND s.segment = i.segment
and i.indid<>255
union
SELECT object_name (i.id) as table_name,
'' as index_name,
'table' as Type
FROM sysindexes i, syssegments s
WHERE s.name = {{StringQuote(?)}} AND s.segment = i.segment
and i.indid=1) A
ORDER BY Type,table_name,index_name asc");

			SegmentTableIndexInformation.Add(
				tableIndexSQL.ToString(),
				"ASE", "11.0.0"
				);
		}

		#region ITrlImages Members

		/// <summary>
		/// Same image constant as SegmentTrl, so list and segment nodes match.
		/// </summary>
		public int ImageIndex { get { return 480; } }
		public int SelectedImageIndex { get { return ImageIndex; } }
		public int StateImageIndex { get { return -1; } }

		#endregion



		#region BaseTrl overrides

		public override string Description { get { return Global.GetString("List of Segments"); } }
		public override string Name { get { return Global.GetString("Segments"); } }


		#endregion

		#region ITrlParent Members

		public bool InSchema { get { return true; } }
		public string ParentDescription { get { return null; } }
		public string SubFolder { get { return null; } }
		#endregion

		/// <summary>
		/// Overridden. Encapsulated cache to update the datasource when value is changed
		/// </summary>
		/// <param name="data">encapsulated object for custom update</param>
		/// <returns>An encapsulation of a DataSource</returns>
		protected override object EncapsulateData(object data)
		{
			return new DBObjectLiveCache(this, data);
		}
	}
}
