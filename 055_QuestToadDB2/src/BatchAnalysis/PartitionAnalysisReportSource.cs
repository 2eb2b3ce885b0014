using System;
using System.Collections.Generic;
using System.Reflection;

namespace Quest.Toad.DB2.BatchAnalysis
{
	///<summary>
	///This is data source holder for PartitionsAnalysisTableInfo.
	///</summary>
	public class PartitionAnalysisReportSource : List<PartitionsAnalysisTableInfo>
	{
		///<summary>
		///This is product name used in header of partition analysis report.
		///</summary>
		public string ProductName { get { return String.Format("{0} {1}", Assembly.GetEntryAssembly().GetName().Name, Assembly.GetEntryAssembly().GetName().Version.ToString()); } }
		
	}
}
