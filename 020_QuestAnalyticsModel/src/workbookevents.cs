/*
 * Delegate signatures for workbook-level notifications: saved events for dimensional, chart and
 * tabular views, bool-carrying callbacks for dataset configuration edits, advanced settings and
 * new tasks, a refresh callback taking the workbook and its dataset facts, filter application on a
 * view, sender-and-args events for dataset facts, columns and dimensional view data, a view toggle
 * with three flags, and undo.
 */
using System;

namespace Quest.Analytics.Model
{
    #region OKT-208

    public delegate void DimensionalViewSavedEvent();
    public delegate void ChartViewSavedEvent();
    public delegate void TabularViewSavedEvent();
    public delegate void EV_EditDataSetFactConfig(bool arg);
    public delegate void EV_DataSetFactWizardAdvancedSetting(bool arg);
    public delegate void EVOnNewTaskStart(bool isdatasourcestep);
    public delegate void EV_RefreshExecuteRefresh(Workbook wb, Quest.Analytics.Utils.MirandaList<DataSetFact> dsfs);

    public delegate void EV_FilterApplyOnView(Filter filterObject, FactColumn appliedFactColumn);

    public delegate void DataSetFactColumnEvent(object sender, DataSetFactColumnEventArgs e);
    public delegate void DataSetFactEvent(object sender, DataSetFactEventArgs e);
    public delegate void DimesionalViewDataDataSetEvent(object sender, DimesionalViewDataDataSetEventArgs e);
    public delegate void DimesionalViewDataEvent(object sender, DimesionalViewDataEventArgs e);
    public delegate void DimesionalViewDimTableEvent();
    public delegate void ToggleViewState(bool state, bool updatedata, bool forcecurrentview);
    public delegate void UndoActionEventHandler(object sernder, EventArgs e);
    #endregion
}
