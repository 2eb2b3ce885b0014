namespace Quest.Analytics.Model.Enums
{
    /// <summary>
    /// Values are grouped by caller: 0 to 3 general, 11 and up for snapshots, and 21 and up for the
    /// Excel wizard. New members should go into the matching block.
    /// </summary>
    public enum RefreshType
    {
        Default = 0, // called from 1. Data sheet Refresh menu 2. from DMS DataGetter 3. Dashboard from Editgroup
        GridViewRefresh = 1, // called from 1. GridView open 2. data refresh when a dataset is refreshed 3. refresh called from dimension browser or columnselector
        ColumnSelected = 2, // called from column selector - column seleted
        ExcelWizard = 3, // called from Excel Wizard for Excel hosted scenario
        
        //for dataset snapshot
        TransformStep = 11,
        /// <summary>
        /// Snapshot refresh that both transposes the data and takes a snapshot.
        /// </summary>
        TransposeAndSnapshot = 12,

        //for Excel DataSet Wizard
        ExcelInitLoad = 21,
        /// <summary>
        /// Excel wizard refresh after the data range is chosen.
        /// </summary>
        ExcelRangeSelection = 22,
        ExcelDataSourceFetch = 23,
        ExcelColumnSelection = 24
    }
}
