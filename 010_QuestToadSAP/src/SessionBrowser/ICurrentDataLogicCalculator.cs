/*
 * Contract for computing a current and an average statistic from a FastTable supplied through
 * UpdateDataSource.
 */
using System;
using Quest.FastData;

namespace Quest.Toad.SAP.SessionBrowser
{
	public interface ICurrentDataLogicCalculator
	{
		void UpdateDataSource(FastTable table);
		void AddMappingEntry(String rowIdenVal, String rowIdenCol, String rowValCol);
		float CurrentStatisticVal(DateTime now);
		float AverageStatisticData { get;}

	}
}
