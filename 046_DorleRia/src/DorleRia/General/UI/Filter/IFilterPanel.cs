/*
 * Contract for a filter panel fed by an untyped ArrayList: it applies or compares its selections
 * against a FilterObjects set, reports a FilterFilledState, and raises events for source-list,
 * check-state and button changes.
 */
using System.Collections;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.General.SysInterfaces;

namespace DorleRia.General.UI.Filter
{
    public enum FilterFilledState
    {
        NoChecks,
        AllChecked,
        PartlyChecked,
        Empty,
        /// <summary>
        /// These aliases share values with the names above (Checked is 1), so a switch cannot list
        /// both, and ToString may print either name.
        /// </summary>
        Checked = AllChecked,
        Mixed = PartlyChecked,
        Unchecked = NoChecks
    }

    public interface IFilterPanel
    {
        ArrayList DataSource
        {
            get;
            set;
        }
        void UpdateControl();
        void ApplyChanges( DorleRia.General.UI.SchemaCompareBase.FilterObjects fItems );

        bool IsFilterChanged( DorleRia.General.UI.SchemaCompareBase.FilterObjects fItems );

        event EventHandlerAdv ChangeSourceList;

        /// <summary>
        /// Indicates if any filter has been applied to the filter panel
        /// </summary>
        FilterFilledState GetFilterState();

        event EventHandlerAdv ChangeCheckState;
        event EventHandlerAdv OnButtonClick;

        DBInd FilledForDB
        {
            get;
            set;
        }
    }
}
