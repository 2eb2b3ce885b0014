/*
 * Chart components that also carry a settable ChartMarks, alongside the chart from
 * IMarksComponent.
 */
using Quest.Analytics.Components;

namespace Quest.Analytics.Model.Interfaces
{
    #region [ Inteface ]

    public interface IMarksElement : IMarksComponent
    {
        ChartMarks Marks { get; set; }
    }

    #endregion
}
