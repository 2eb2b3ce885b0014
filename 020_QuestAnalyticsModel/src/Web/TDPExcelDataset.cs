/*
 * Configures a dataset read from an Excel worksheet. After the base configuration builds the
 * columns and data-source step, it names the step and object after the sheet. It then attaches a
 * data source carrying the range, header flag, all-rows flag and start row, and marks the fact
 * valid but not refreshed.
 */
using System;
using System.Collections.Generic;
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.Model.Web
{
    public class TDPExcelDataset : TDPDatasetBase
    {
        private String _filePath;
        private String _password;
        private String _excelSheet;
        private String _range;
        private Boolean _IsContainsHeading;
        private Boolean _allRows;
        private Int32 _startRow;

        public string FilePath
        {
            get { return _filePath; }
            set { _filePath = value; }
        }

        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        public string ExcelSheet
        {
            get { return _excelSheet; }
            set { _excelSheet = value; }
        }

        public String Range
        {
            get { return _range; }
            set { _range = value; }
        }

        public Boolean IsContainsHeading
        {
            get { return _IsContainsHeading; }

            set { _IsContainsHeading = value; }
        }

        public Boolean AllRows
        {
            get { return _allRows; }

            set { _allRows = value; }
        }

        public Int32 StartRow
        {
            get { return _startRow; }
            set { _startRow = value; }
        }

        /// <summary>
        /// Defaults read all rows from row 1 of a sheet with a header row; sheet, range and path
        /// start empty and must be filled in before configuring.
        /// </summary>
        public TDPExcelDataset()
        {
            AllRows = true;
            DataSetName = "";
            ExcelSheet = "";
            FilePath = "";
            Password = "";
            Range = "";
            IsContainsHeading = true;
            StartRow = 1;
            Columns = new List<TDPColumn>();
        }

        public override void ConfigureUsingTDPDataSet(DataSetFact datasetfact)
        {
            base.ConfigureUsingTDPDataSet(datasetfact);

            var _tdpDataset = this;

            // Relies on the step added by the base call being reachable as Steps[0].
            datasetfact.Steps[0].Name = _tdpDataset.ExcelSheet;

            DataSource ds = new DataSource();
            ds.Name = "Excel_" + datasetfact.Name;
            ds.Range = _tdpDataset.Range;
            ds.ObjectName = _tdpDataset.ExcelSheet;
            datasetfact.ObjectName = _tdpDataset.ExcelSheet;
            datasetfact.DataSource = ds;
            // These settings go through datasetfact.DataSource, which is the same ds object
            // assigned just above.
            datasetfact.DataSource.IsContainsHeading = _tdpDataset.IsContainsHeading;
            datasetfact.DataSource.AllRows = _tdpDataset.AllRows;
            datasetfact.DataSource.StartRow = _tdpDataset.StartRow;

            datasetfact.ConfiguredStatus = ConfiguredStatus.AllStepsValid;
            datasetfact.RefreshStatus = RefreshStatus.NotRefreshed;
        }
    }

}
