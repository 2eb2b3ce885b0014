/*
 * Extends ITask with a run sequence, a step id, and the dataset fact, IIMDBInterface and workbook
 * it works on.
 */
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.Model
{
	public interface IDatasetTask : ITask
	{
		int runSequence { get; set; }
		int stepId {get; set; }
        DataSetFact DatasetFact { get; set; }
        IIMDBInterface IMDDB { get; set; }
        Workbook CurrentWorkbook{get; set;}
	}
}
