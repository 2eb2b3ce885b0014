/*
 * Extension returning the current workbook's global variables; it throws NullReferenceException if
 * the wizard or its CurrentWorkBook is null.
 */
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model
{
    public static class IStepWizardExtensions
    {
        public static MirandaList<GlobalVariable> getWorkbookGlobalVariableList(this IStepWizard x)
        {
            return x.CurrentWorkBook.GlobalVariables;
        }
    }
}
