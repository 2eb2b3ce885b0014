/*
 * Contract for one session statistic series. It holds the current, average, minimum and maximum
 * values, each paired with a display string, plus chart color, scale, caption and visibility.
 * UpdateDatasource receives the sample time together with a FastTable.
 */
using System.Collections.Generic;
using System.Drawing;
using Quest.FastData;

namespace Quest.Toad.SAP.SessionBrowser
{
	public interface IStatisticDataCalculator
	{
		Color ChartColor { get; }	
		float CurrentStatisticData { set; get; }
		string CurrentStatisticDataDis { get; }
		float AverageStatisticData { get; }
		string AverageStatisticDataDis { get; }
		float MinimumStatisticData { get; set; }
		string MinimumStatisticDataDis { get; }
		float MaximumStatisticData { get; set; }
		string MaximumStatisticDataDis { get; }
		float Scale { get; set; }

		string Description { get; set; }
		string Caption { get; set; }		
		void UpdateDatasource(System.DateTime now, FastTable table);
		List<string> ParentFolder { get; }
		bool Visible { get; set; }
		FastTable ChartDatasource { get; }

	}

	#region enum StatisticDataCalculatorType
	/// <summary>
	/// Which CPU usage figure a calculator reports: user 0, system 1, process 2.
	/// </summary>
	public enum StatisticDataCalculatorType : int
	{
		CPUUserUsage = 0,
		CPUSysUsage = 1,
		CPUProcessUsage = 2
	}
    #endregion
}
