/*
 * Members a data-step wizard exposes: working and configured dataset facts, current step and
 * workbook, plus settable edit state and a column-selector refresh flag.
 */
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.Model
{
	public interface IStepWizard
	{
        DataSetFact WorkingDataSetFact { get; }
        DataSetFact ConfiguredDataSetFact { get; }

        DataSetState EditState { get; set; }
        DataStep CurrentDataStep { get; }

        bool refreshColumnSelector { get; set; }

        Workbook CurrentWorkBook { get; }
    }
}
