/*
 * Contract for parts tied to a chart, exposing a settable ChartViewBase.
 */
using Quest.Analytics.Components;

namespace Quest.Analytics.Model.Interfaces
{
    #region [ Inteface ]

    public interface IMarksComponent
    {
        ChartViewBase Chart { get; set; }
    }

    #endregion
}
