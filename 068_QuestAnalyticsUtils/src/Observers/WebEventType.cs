/*
 * Lists the kinds of change a view can report and the commands they translate to, and
 * WebEventCommandMapping pairs the two. Neither enum sets explicit values, so members are numbered
 * from zero in declaration order. Inserting or reordering members shifts the numbers of every
 * later one, which changes the numeric values WebEventArgs.GetJSON writes under Newtonsoft's
 * default settings.
 */
namespace Quest.Analytics.Utils.Observers
{
    public enum WebEventType
    {
        /// <summary>
        /// This is the zero member, so a freshly constructed WebEventArgs reports it.
        /// </summary>
        None,
        DimColumnAdded,
        DimColumnRemoved,
        MeasureColumnAdded,
        ColorColumnAdded,
        ColorColumnRemoved,
        MeasureColumnRemoved,
        FilterApplied,
        EditAxis,
        EditStyle,
        EditChartElement,
        EditMark,
        Resize,
        ViewDelete,
        ViewAdded,
        BindDatasetToView,
        DateChanged,
        CreateWorkBook,
        OpenWorkbook,
        CloseWorkBook,
        ContainerAdded,
        ContainerRemoved,
        SaveWorkbook,
        ServerStop,
        ViewAttachedToContainer,
        ViewDetachedFromContainer,
        LegendChanged,
        ShowPaneLine,
        ShowContinuousLine,
        ChangeViewContainerProperties,
        ChangeDashboardProperties,
        SplitContainer,
        AddDatasetFact,
        RefreshDatasetCompleted,
        ApplySort,
        ApplyStyle,
        UpdateRefLine,
        SetHierarchyposition,
        Updatemarks,
        SwapColumn,
        ReOrderAxis,
        AddFilter,
        DimColumnsChanged,
        DualAxisSync,
        MarkColorColumnChanged,
        MeasureColumnsChanged,
        MesaureColumnAdded,
        ReOrderAxisColumn,
        RemoveAxis,
        RemoveWeb,
        SeriesAdded,
        SwapDimensions,
        ToggleLegendChanged,
        UpdatePlotX,
        UpdatePlotY
    }

    public enum WebEventCommand{
        /// <summary>
        /// This is the zero member and therefore default(WebEventCommand), which GetCommand returns
        /// for any event type absent from the mapping.
        /// </summary>
        schemaupdate,
        measuredata,
        error,
        info,
        none,
        createworkbook,
        openworkbook,
        closeworkbook,
        adddatasetfact,
        refreshdatasetcompleted,
        editaxis,
        editmark,
        resize,
        saveworkbook,
        serverstop,
        editstyle,
        editchartelement,
        showlegend,
        changeviewcontainerproperties,
        changedashboardproperties,
        viewattachedtocontainer,
        viewdetachedfromcontainer,
        containeradded,
        containerremoved,
        showpanelines,
        splitcontainer,
        updatestyle,
        binddatasettoview
    }
}
