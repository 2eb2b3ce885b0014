using Quest.Toad.Dov;

namespace Quest.Toad.DB2.Dov
{
	/// <summary>The statistics viewer of a table space or index part: the catalog statistics rows in a grid.</summary>
	public class StatisticsControl : BaseGridViewControl
	{
	}
}
