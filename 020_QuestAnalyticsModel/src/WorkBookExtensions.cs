/*
 * Extension methods on Workbook that create tabular, dimensional, chart and dashboard views, give
 * each a name unique among the workbook's views and register it in wb.Views with a fresh property
 * object. They also answer questions about the workbook's columns: duplicate names, circular
 * expression dependencies and use of a global variable. The add methods share one path: build the
 * view, default an empty name, pass it through GetNewViewName, then add it to Views only if it is
 * not already a key. getViewDataInstanceByType maps a saved XML element name to a view object.
 */
using System.Collections.Generic;
using System.Linq;
using Quest.Analytics.Common;
using Quest.Analytics.StringResources.Constants;
using Quest.Analytics.Utils;
using Newtonsoft.Json;

using Quest.Analytics.Model.Enums;using System.Xml;
namespace Quest.Analytics.Model
{
    public static class WorkBookExtensions
    {
        /// <summary>
        /// Only TabularBrowser produces a view; any other sheet type returns null and leaves the
        /// workbook unchanged.
        /// </summary>
        public static ViewDataBase AddView(this Workbook wb,DataSheetType type,string ViewName)
        {
            
            if(type==DataSheetType.TabularBrowser)
            {
                return AddTabularView(wb, ViewName);
            }
            return null;
        }
        /// <summary>
        /// Builds an empty tabular view and hands it to the overload below, which names and
        /// registers it.
        /// </summary>
        public static TabularViewData AddTabularView(this Workbook wb,string newViewName)
        {
            var vd = new TabularViewData();
            return wb.AddTabularView(vd, newViewName);

        }
        /// <summary>
        /// A view that already has a name keeps it; only an unnamed view gets a generated unique
        /// name.
        /// </summary>
        public static TabularViewData AddTabularView(this Workbook wb, ViewDataBase vd, string newViewName)
        {
            var tvd = vd as TabularViewData;
            if (string.IsNullOrEmpty(vd.Name))
            {
                // Only the empty string is replaced here; a null name reaches GetNewViewName,
                // which substitutes the same default.
                if (newViewName == "")
                    newViewName = "Tabular View";

                var uniqueViewName = wb.GetNewViewName(DataSheetType.TabularBrowser, newViewName);
                tvd.Name = uniqueViewName;
            }
            tvd.CurrentWorkbook = wb;
            // The ContainsKey guard means a second call with the same view leaves Views as it was,
            // so the view is registered once.
            if (!wb.Views.ContainsKey(tvd))
            {
                wb.Views.Add(tvd, new MirandaItemProperties());
            }
            // Set even when the view was already registered, so every call marks the workbook as
            // changed.
            wb.IsModified = true;
            return tvd;

        }
        public static DimensionalViewData AddDimensionalView(this Workbook wb, string newViewName)
        {
            var vd = new DimensionalViewData();
            return wb.AddDimensionalView(vd, newViewName);

        }
        /// <summary>
        /// Same flow as the tabular overload, with the dimensional default name and sheet type.
        /// </summary>
        public static DimensionalViewData AddDimensionalView(this Workbook wb, ViewDataBase vd, string newViewName)
        {
            var dvd = vd as DimensionalViewData;
            if (string.IsNullOrEmpty(vd.Name))
            {
                if (newViewName == "")
                    newViewName = "Dimensional View";

                var uniqueViewName = wb.GetNewViewName(DataSheetType.DimensionalBrowser, newViewName);
                dvd.Name = uniqueViewName;
            }
            dvd.CurrentWorkbook = wb;
            if (!wb.Views.ContainsKey(dvd))
            {
                wb.Views.Add(dvd, new MirandaItemProperties());
            }
            wb.IsModified = true;
            return dvd;
        }
        /// <summary>
        /// Bar, line and area charts share the BarChart class, which receives the chart type to
        /// tell them apart; cross-tab, scatter, pie and pivot each have their own class.
        /// </summary>
        public static ViewDataBase AddChartView(this Workbook wb, ChartType type,string newViewName, bool AddedToWorkbookViews)
        {
            ViewDataBase vew = null;
            if (type == ChartType.CrossTabChart)
            {
                vew = new CrossTabChart(wb);
            }
            else if ((type == ChartType.BarChart) || (type == ChartType.LineChart) || (type == ChartType.AreaChart))
            {
                vew = new BarChart(wb,type);
            }
            else if ((type == ChartType.ScatterPlotChart))
            {
                vew = new ScatterPlot(wb);
            }
            else if((type==ChartType.Pie))
            {
                vew = new PieChart(wb, type);
            }
            else if (type == ChartType.PivotChart)
            {
                vew = new PivotChart(wb);
            }
            if (newViewName == "")
                newViewName = "Chart View";
            
            // The unique name is computed against the registered views whether or not this chart
            // will itself be registered.
            var uniqueViewName = wb.GetNewViewName(DataSheetType.Chart, newViewName);

            if (vew != null)
            {
                ((ChartViewBase)vew).DefaultChartType = type;
                // Line charts start with marks that are not a solid colour; every other chart type
                // keeps the class default.
                if (type == ChartType.LineChart)
                {
                    ((ChartViewBase)vew).Marks.Color.IsSolidColor = false;
                }
               
            }
            vew.Name = uniqueViewName;
            ((ChartViewBase)vew).SetChartStyle(ElementStyle.Style0);
            // With AddedToWorkbookViews false the chart is built and named but left out of Views;
            // IsModified is not set on either branch.
            if (AddedToWorkbookViews)
            {
                if (!wb.Views.ContainsKey(vew))
                {
                    wb.Views.Add(vew, new MirandaItemProperties());
                }
            }
            return vew;
        }
        /// <summary>
        /// Convenience overload that always registers the new chart in the workbook's views.
        /// </summary>
        public static ViewDataBase AddChartView(this Workbook wb, ChartType type, string newViewName)
        {
            return wb.AddChartView(type, newViewName, true);

        }
        /// <summary>
        /// Substitutes a per-type default for a null or empty name, then asks
        /// getNextUniqueNameForView for a name that does not collide. For example,
        /// GetNewViewName(Chart, "") uses "Chart View" as the base name. Types outside the four
        /// listed get no default.
        /// </summary>
        public static string GetNewViewName(this Workbook wb, DataSheetType type, string ViewName)
        {
            var NewViewName = ViewName;
            if (type == DataSheetType.DimensionalBrowser)
            {
                if (string.IsNullOrEmpty(NewViewName))
                {
                    NewViewName = "Dimensional View";
                    ViewName = NewViewName;
                }

            }
            else if (type == DataSheetType.TabularBrowser)
            {
                if (string.IsNullOrEmpty(NewViewName))
                {
                    NewViewName = "Tabular View";
                    ViewName = NewViewName;
                }

            }
            else if (type == DataSheetType.Chart)
            {
                if (string.IsNullOrEmpty(NewViewName))
                {
                    NewViewName = "Chart View";
                    ViewName = NewViewName;
                }

            }
            else if (type == DataSheetType.Dashboard)
            {
                if (string.IsNullOrEmpty(NewViewName))
                {
                    NewViewName = "Dashboard";
                    ViewName = NewViewName;
                }
            }
            var ViewNameList = new List<string>();
            // Names come from views of every type, not just the requested one, so the candidate is
            // checked against charts, tables and dashboards alike.
            ViewNameList.AddRange(wb.Views.Keys.Select(x => x.Name).ToList());
            return ViewNameList.getNextUniqueNameForView(ViewName, type.ToString());
        }
        public static string GetDatasetNameByFriendlyName(this Workbook wb, string friendlyName)
        {
            return wb.DataSheet.DataSets.Keys.getDatasetNameByFriendlyName(friendlyName);
        }
        public static string GetDatasetFriendlyNameByName(this Workbook wb, string datasetName)
        {
            return wb.DataSheet.DataSets.Keys.getDatasetFriendlyNameByName(datasetName);
        }
        /// <summary>
        /// False when the dataset is missing from IMDDB or no data was pulled. Otherwise &amp;&amp;
        /// binds tighter than ||, so the result is (AllowStaleData and stale) or refreshed.
        /// Example: status StaleDataInIMDB with AllowStaleData false gives false;
        /// RefreshedSuccessfully gives true either way.
        /// </summary>
        public static bool DatasetHasDataInIMDB(this Workbook wb, DataSetFact dsf, bool AllowStaleData)
        {
            if (!(wb.IMDDB.IsDatasetPresent(dsf.Name) && dsf.RefreshStatus != RefreshStatus.NoDataPulled))
                return false;
            else
                return AllowStaleData && dsf.RefreshStatus == RefreshStatus.StaleDataInIMDB || dsf.RefreshStatus == RefreshStatus.RefreshedSuccessfully;
        }
        /// <summary>
        /// The search scope follows the type of the active view. A dimensional view searches every
        /// dimensional view's tables; a tabular view searches every tabular view; a BarChart
        /// searches only itself. Matching is by friendly name and the first match is returned. Any
        /// other active view type yields null.
        /// </summary>
        public static FactColumn CheckIfDuplicateUnboundColumnName(this Workbook wb, string p, string dsName)
        {
            if (wb.ActiveDisplayView is DimensionalViewData)
            {
                // GetType() equality selects views of exactly this type, so derived view classes
                // are excluded.
                var DimensionViews = wb.Views.Where(v => v.Key.GetType() == typeof(DimensionalViewData)).Select(v => v.Key);
                foreach (var dV1 in DimensionViews)
                {

                    // With no dataset name every dimensional view is searched; otherwise only
                    // views that contain a dataset with that friendly name.
                    if (string.IsNullOrEmpty(dsName))
                    {
                        foreach (var table in ((DimensionalViewData)dV1).TableDataDict.Values)
                        {
                            if (table.UnboundColumns.FindByFriendlyName(p) != null)
                                return table.UnboundColumns.FindByFriendlyName(p);
                        }
                    }
                    else
                    {
                        // dsName is compared with dataset friendly names, not internal names.
                        var datasetExistsInview = (dV1.AllDatasets.Find(d => d.FriendlyName == dsName) != null);
                        if (!datasetExistsInview)
                            continue;
                        foreach (var table in ((DimensionalViewData)dV1).TableDataDict.Values)
                        {
                            if (table.UnboundColumns.FindByFriendlyName(p) != null)
                                return table.UnboundColumns.FindByFriendlyName(p);
                        }
                    }
                }
                }
            else if (wb.ActiveDisplayView is TabularViewData)
            {
                var TabularViews = wb.Views.Where(v => v.Key.GetType() == typeof(TabularViewData)).Select(v => v.Key);

                foreach (var tV1 in TabularViews)
                {
                    // Tabular views hold unbound columns directly, so no per-table loop is needed
                    // here.
                    if (string.IsNullOrEmpty(dsName))
                    {
                        if (tV1.UnboundColumns.FindByFriendlyName(p) != null)
                            return tV1.UnboundColumns.FindByFriendlyName(p);
                    }
                    else
                    {
                        var datasetExistsInview = (tV1.AllDatasets.Find(d => d.FriendlyName == dsName) != null);
                        if (!datasetExistsInview)
                            continue;
                        else
                        {
                            if (tV1.UnboundColumns.FindByFriendlyName(p) != null)
                                return tV1.UnboundColumns.FindByFriendlyName(p);
                        }

                    }
                }

            }
            else if (wb.ActiveDisplayView is BarChart)
            {
                // Only the active chart is searched, not other charts in the workbook.
                var Chart = (ChartViewBase)wb.ActiveDisplayView;
                foreach (var fc1 in Chart.UnboundColumnsNew)
                {
                    FactColumn column = fc1.Column;
                    // Value-group columns are skipped, so their names never count as duplicates.
                    if (column.CalcType == CalculationTypes.ValueGroupColumn)
                        continue;
                    if ((fc1.Column.FriendlyName == p))
                        return column;
                   
                }
            }
            return null;
        }
        /// <summary>
        /// Searches only datasets whose friendly name is in the given list. Each dataset is checked
        /// by friendly name before display name, and the first hit wins. An empty list returns
        /// null.
        /// </summary>
        public static FactColumn CheckIfDuplicateColumnordisplayName(this Workbook wb, List<string> datasets, string p)
        {
            foreach (var ds in wb.DataSheet.DataSets)
            {
                if (datasets.Contains(ds.Key.FriendlyName))
                {
                    // Within one dataset a friendly-name match takes precedence over a
                    // display-name match on a different column.
                    if (ds.Key.FactColumns.FindByFriendlyName(p) != null)
                        return ds.Key.FactColumns.FindByFriendlyName(p);
                    if (ds.Key.FactColumns.FindByDisplayName(p)!=null)
                        return ds.Key.FactColumns.FindByDisplayName(p);


                }
            }
            return null;
        }
        /// <summary>
        /// Reports whether pointing fcWhoseExpressionisTobeReplaced at fcToreplacewith would close
        /// a cycle. It walks, depth first, every column whose expression references the column and
        /// then their dependents, and succeeds when one has fcToreplacewith's friendly name.
        /// Example: C references A and B references C; replacing A's expression with B gives
        /// dependents of A = {C}, no match, so it recurses; dependents of C = {B} match and the
        /// result is true.
        /// </summary>
        public static bool CheckCircularDependency(this Workbook CurrentWorkBook, MirandaList<FactColumn> factColumns, FactColumn fcWhoseExpressionisTobeReplaced, FactColumn fcToreplacewith)
        {
            bool isCircular = false;
            // Dependents come from the column's own parent dataset when it can be found, else from
            // the supplied list; each recursive level repeats this lookup for its column.
            var ds = CurrentWorkBook.DataSheet.GetDataSetFactByName(fcWhoseExpressionisTobeReplaced.ParentFactName);
            List<FactColumn> dependents = null;
            if (ds != null)
            {
                dependents = ds.FactColumns.GetFactColumnsWithExpressionsThatReferenceThisColumn(fcWhoseExpressionisTobeReplaced);
            }
            else
                dependents = factColumns.GetFactColumnsWithExpressionsThatReferenceThisColumn(fcWhoseExpressionisTobeReplaced);
            foreach (FactColumn mirandaAnalyticsFactColumn in dependents)
            {
                // Columns are matched by friendly name, not by reference.
                if (fcToreplacewith.FriendlyName == mirandaAnalyticsFactColumn.FriendlyName)
                    return true;
                else
                {
                    isCircular = CheckCircularDependency(CurrentWorkBook, factColumns, mirandaAnalyticsFactColumn, fcToreplacewith);
                    if (isCircular)
                        return isCircular;
                }
            }
            return isCircular;
        }

        public static ViewDataBase AddDashboardView(this Workbook wb, DashboardProperties properties, string newViewName)
        {
            // The factory builds the dashboard from the given properties; the workbook link, name
            // and registration are added here.
            var view = new DashboardFactory().CreateDashboard(properties, wb);
            view.CurrentWorkbook = wb;
            if (newViewName == string.Empty)
                newViewName = "Dashboard";
            var uniqueViewName = wb.GetNewViewName(DataSheetType.Dashboard, newViewName);
            view.Name = uniqueViewName;
            ((Dashboard)view).Properties.Header.HeaderHtml.Html = view.DisplayName;
            if (!wb.Views.ContainsKey(view))
            {
                wb.Views.Add(view, new MirandaItemProperties());
            }
            ((Dashboard)view).IsCreating = true;
            return view;
        }

        /// <summary>
        /// Same depth-first walk as CheckCircularDependency, but dependents always come from the
        /// given list, with no dataset lookup.
        /// </summary>
        public static bool CheckCircularDependencyForUnboundColumns(this MirandaList<FactColumn> factColumns, FactColumn fcWhoseExpressionisTobeReplaced, FactColumn fcToreplacewith)
        {
            bool isCircular = false;
            List<FactColumn> dependents = factColumns.GetFactColumnsWithExpressionsThatReferenceThisColumn(fcWhoseExpressionisTobeReplaced);
            foreach (FactColumn mirandaAnalyticsFactColumn in dependents)
            {
                if (fcToreplacewith.FriendlyName == mirandaAnalyticsFactColumn.FriendlyName)
                    return true;
                else
                {
                    isCircular = factColumns.CheckCircularDependencyForUnboundColumns(mirandaAnalyticsFactColumn, fcToreplacewith);
                    if (isCircular)
                        return isCircular;
                }
            }
            return isCircular;

        }
        /// <summary>
        /// Checks three places in order and stops at the first use: datasets, then non-dashboard
        /// views, then domain columns.
        /// </summary>
        public static bool IsGlobalVariableUsedInWorkBook(this Workbook wb, GlobalVariable gVar)
        {
            bool isUsed = false;
            foreach (var dataset in wb.DataSheet.DataSets.Keys)
            {
                // A direct reference in the dataset counts first. Only datasets that were
                // refreshed successfully or hold stale data are also checked through their
                // configured fact columns; any other status is judged on the direct reference
                // alone.
                isUsed = dataset.ContainsGlobalVariableReference(gVar);
                if (!isUsed)
                {
                    if (dataset.RefreshStatus == RefreshStatus.RefreshedSuccessfully)
                    {
                        isUsed = dataset.FactColumnsViewConfigured.FactColumnsWithInvalidExpressions(gVar).Count > 0;

                    }
                    else if (dataset.RefreshStatus == RefreshStatus.StaleDataInIMDB)
                    {
                        isUsed = dataset.FactColumnsViewConfigured.FactColumnsWithInvalidExpressions(gVar).Count > 0;
                    }
                }
                if (isUsed)
                    break;

            }
            if(!isUsed)
            {


                foreach (var view in wb.Views.Keys)
                {
                    // Dashboards are skipped; every other view is checked through its unbound
                    // selected columns and its own references to the variable.
                    if (view is Dashboard)
                        continue;
                    MirandaList<FactColumn> columns = view.GetUnBoundSelectedFactColumns().FactColumnsWithInvalidExpressions(gVar);

                    if (columns.Count > 0 || view.ContainsGVRefrences(gVar))
                    {
                        isUsed = true;
                        break;

                    }




                }
            }
            if (!isUsed)
            {
                // Domain columns are consulted only when no dataset or view uses the variable.
                isUsed = wb.DataSheet.DomainColumns.Any(dc => dc.ContainsGlobalVariableReference(gVar));
            }
            return isUsed;

        }
        /// <summary>
        /// Maps the element name of a saved view to a new view object. Only the dashboard case
        /// reads the node, through the factory; every other case returns an empty instance. An
        /// unrecognised name returns null.
        /// </summary>
        public static ViewDataBase getViewDataInstanceByType(this Workbook wb, XmlNode nodeView)
        {
            ViewDataBase viewCopy = null;
            if (nodeView.Name == "BarChart")
            {
                // BarChart and PieChart are built here with the workbook alone, without a chart
                // type.
                viewCopy = new BarChart(wb);
            }
            else if (nodeView.Name == "CrossTab")
            {
                viewCopy = new CrossTabChart(wb);
            }
            else if (nodeView.Name == "PieChart")
            {
                viewCopy = new PieChart(wb);
            }
            else if (nodeView.Name == "DimensionalView")
            {
                viewCopy = new DimensionalViewData();
            }

            else if (nodeView.Name == "TabularView")
            {
                viewCopy = new TabularViewData();
            }
            else if (nodeView.Name == "Dashbaord")
            {
                viewCopy = new DashboardFactory().LoadDashboardView((XmlElement)nodeView,wb);
            }
            else if (nodeView.Name == "ScatterPlot")
            {
                viewCopy = new ScatterPlot(wb);
            }
            else if (nodeView.Name == "Pivot")
            {
                viewCopy = new PivotChart(wb);
            }
            return viewCopy;
        }
    }
}
