/*
 * Holds one row of the index copy report, filled by ZOSRTSAnalysis, along with a list type that
 * also gives a product label. Every value except the flag is preformatted text, with "-" for
 * missing data.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;

namespace Quest.Toad.DB2.RTS
{
	public class ZOSRTSIxCopyReportItem
	{
		/// <summary>
		/// DisplayName gives the column captions that the report shows.
		/// </summary>
		[DisplayName("Last Copy treshold exceeded")]
		public bool LastCopyTresholdExc { get; set; }

		[DisplayName("Database")]
		public string Database { get; set; }

		[DisplayName("Space Name")]
		public string SpaceName { get; set; }

		[DisplayName("Partition")]
		public string Partition { get; set; }

		[DisplayName("Last Copy Timestamp")]
		public string LastCopyTimestamp { get; set; }

		[DisplayName("Pct Changed")]
		public string PctChanged { get; set; }

		[DisplayName("Pct Updated")]
		public string PctUpdated { get; set; }
	}

	public class ZOSRTSIxCopyReportSource : List<ZOSRTSIxCopyReportItem>
	{
		public string ProductName
		{
			get
			{
				return string.Format("{0} {1}", Assembly.GetEntryAssembly().GetName().Name, Assembly.GetEntryAssembly().GetName().Version.ToString());
			}
		}
	}
}
