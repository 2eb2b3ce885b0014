/*
 * Gives bodies to members that the partial model classes declare for their component, step and
 * view interfaces. Most components report their runtime type as their component type. The
 * one-argument Load overloads forward to the two-argument forms with a default second argument.
 * ChartViewBase.ConvertToView builds a new chart of another kind from the workbook, copies this
 * chart's content and filters onto it, and returns it. Charts and tabular views reject the
 * Guid-taking selected-column calls, because those calls are meant for dimensional views.
 */
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System;
using System.Xml;

namespace Quest.Analytics.Model
{
    // The IComponentXML, IStep and ViewDataBase members these classes declare and had no body for.

    public partial class BusinessFilter { public object GetComponentType() { return GetType(); } }
    public partial class ChartMarks { public object GetComponentType() { return GetType(); } }
    public partial class ChartSeries { public object GetComponentType() { return GetType(); } }
    public partial class ChartSize { public object GetComponentType() { return GetType(); } }
    public partial class ChartSortingOrder { public object GetComponentType() { return GetType(); } }
    public partial class ColumnValidation { public object GetComponentType() { return GetType(); } }
    public partial class ContainerProperty { public object GetComponentType() { return GetType(); } }
    public partial class DataSheet { public object GetComponentType() { return GetType(); } }
    public partial class DataSource { public object GetComponentType() { return GetType(); } }
    public partial class DropColumn { public object GetComponentType() { return GetType(); } }
    public partial class FactColumnDisplayProperties { public object GetComponentType() { return GetType(); } }
    public partial class GlobalVariable { public object GetComponentType() { return GetType(); } }
    public partial class NamedFilter { public object GetComponentType() { return GetType(); } }
    public partial class TrendLine { public object GetComponentType() { return GetType(); } }
    public partial class DimensionalViewData { public object GetComponentType() { return GetType(); } }

    public partial class FactColumn
    {
        /// <summary>
        /// Virtual, so derived fact column types can report a component type of their own.
        /// </summary>
        public virtual object GetComponentType() { return GetType(); }
    }

    public partial class DataStep
    {
        public object GetComponentType() { return GetType(); }

        /// <summary>
        /// The step type is given as the text of the Type property.
        /// </summary>
        public string GetStepType() { return Type.ToString(); }
    }

    public partial class DataSetFact
    {
        public object GetComponentType() { return GetType(); }

        /// <summary>Loads the dataset with no saved data sources to share.</summary>
        public void Load(XmlElement objXmlEleComponent)
        {
            // Passing null means the dataset has no saved data sources to share while it loads.
            Load(objXmlEleComponent, null);
        }

        public partial class CountOfRowsSetValue { public object GetComponentType() { return GetType(); } }
    }

    public partial class NumericDateGroup
    {
        public object GetComponentType() { return GetType(); }

        /// <summary>Loads the group for the value-group column it already belongs to.</summary>
        public void Load(XmlElement objXmlEleComponent)
        {
            // If GroupFactColumn is not a ValueGroupFactColumn, the cast yields null and that null
            // is what gets passed.
            Load(objXmlEleComponent, GroupFactColumn as ValueGroupFactColumn);
        }
    }

    public abstract partial class ChartViewBase
    {
        /// <summary>
        /// Virtual here, unlike most components, so chart subclasses can override it.
        /// </summary>
        public virtual object GetComponentType() { return GetType(); }

        /// <summary>Charts without axes to swap keep them as they are.</summary>
        public virtual void SwapAxis(bool isfromdroppedcolumn)
        {
        }

        /// <summary>
        /// By default a chart reports that its axes cannot be swapped; charts that can swap
        /// override this along with SwapAxis.
        /// </summary>
        public virtual bool ValidateSwapAxis()
        {
            return false;
        }

        /// <summary>
        /// Callers must not ask a chart for selected columns of one table; these two overloads
        /// always throw.
        /// </summary>
        public override MirandaList<FactColumn> GetSelectedFactColumns(Guid tableGuid)
        {
            throw new InvalidOperationException("Get selected columns by Guid is for DimViewData and not for charts.");
        }

        public override MirandaList<FactColumn> GetUnBoundSelectedFactColumns(Guid tableGuid)
        {
            throw new InvalidOperationException("Get unbound selected columns by Guid is for DimViewData and not for charts.");
        }

        /// <summary>
        /// Sends the chart to a new chart of the given kind with the same columns and filters; a
        /// cross-tab gets a copy of this chart.
        /// </summary>
        public override ViewDataBase ConvertToView(SendToOption viewType)
        {
            // Each chart kind gets a fresh view from CurrentWorkbook.AddChartView, with an empty
            // name and false as its third argument.
            ViewDataBase view;
            switch (viewType)
            {
                case SendToOption.BarChart: view = CurrentWorkbook.AddChartView(ChartType.BarChart, "", false); break;
                case SendToOption.AreaChart: view = CurrentWorkbook.AddChartView(ChartType.AreaChart, "", false); break;
                case SendToOption.LineChart: view = CurrentWorkbook.AddChartView(ChartType.LineChart, "", false); break;
                case SendToOption.PointChart: view = CurrentWorkbook.AddChartView(ChartType.PointChart, "", false); break;
                case SendToOption.ScatterPlotChart: view = CurrentWorkbook.AddChartView(ChartType.ScatterPlotChart, "", false); break;
                // A cross-tab does not go through the copying steps below; it returns a clone of
                // this chart under a new Guid.
                case SendToOption.CrossTabChart: return CopyClone(Guid.NewGuid());
                // Any other target, such as a table view, throws.
                default: throw new NotImplementedException();
            }
            // The new view's mapped URL is passed to UrlMapping.RemoveMappedUrl before this
            // chart's content is copied onto it.
            UrlMapping.RemoveMappedUrl(view.MappedUrl);
            // Copies this chart's columns and settings onto a view of a different chart type.
            CopyToDiffTypedView(view);
            // Each filter is copied under its same key but is tied to the new view's Guid, so the
            // two views can then change their filters separately.
            foreach (var filter in objFilterClass)
            {
                view.objFilterClass[filter.Key] = filter.Value.CreateCopy(IMDDB, view.ViewGuid, filter.Key);
            }
            return view;
        }
    }

    public partial class TabularViewData
    {
        public object GetComponentType() { return GetType(); }

        public override ViewDataBase ConvertToView(SendToOption viewType)
        {
            throw new NotImplementedException();
        }

        public override MirandaList<FactColumn> GetSelectedFactColumns(Guid tableGuid)
        {
            throw new InvalidOperationException("Get selected columns by Guid is for DimViewData and not for TabularViewData.");
        }

        public override MirandaList<FactColumn> GetUnBoundSelectedFactColumns(Guid tableGuid)
        {
            throw new InvalidOperationException("Get unbound selected columns by Guid is for DimViewData and not for TabularViewData.");
        }
    }

    public partial class DimensionalViewData
    {
        public override ViewDataBase ConvertToView(SendToOption viewType)
        {
            throw new NotImplementedException();
        }
    }

    public abstract partial class Dashboard
    {
        public override ViewDataBase ConvertToView(SendToOption viewType)
        {
            throw new NotImplementedException();
        }

        public override MirandaList<FactColumn> GetUnBoundSelectedFactColumns()
        {
            throw new NotImplementedException();
        }
    }

    public partial class CustomDashboard
    {
        public override bool Update(int width, int height)
        {
            throw new NotImplementedException();
        }

        public override MirandaList<FactColumn> GetSelectedFactColumns()
        {
            throw new NotImplementedException();
        }

        public override MirandaList<FactColumn> GetSelectedFactColumns(Guid tableGuid)
        {
            throw new NotImplementedException();
        }

        public override MirandaList<FactColumn> GetUnBoundSelectedFactColumns(Guid tableGuid)
        {
            throw new NotImplementedException();
        }

        public override void ReplaceDsUpdateColumnReferences(DataSetFact OldDs, DataSetFact newDs, DatasetJoinPair joinPair)
        {
            throw new NotImplementedException();
        }
    }
}

namespace Quest.Analytics.Model
{
    public abstract partial class Dashboard
    {
        /// <summary>Adds the container under no name of its own.</summary>
        public ViewContainer AddContainer(ViewContainer container)
        {
            // An empty string is used as the container name.
            return AddContainer(container, string.Empty);
        }
    }
}
