/*
 * Describes datasets supplied as column lists and turns them into configured DataSetFact objects.
 * The base ConfigureUsingTDPDataSet makes the friendly name unique, converts each TDPColumn into a
 * FactColumn, and adds a configured data-source step. The CSV override must call it first, because
 * it then renames Steps[0] and attaches a delimited-file data source named after the file. The
 * fact ends up marked as fully valid but not refreshed.
 */
using System;
using System.Collections.Generic;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;

namespace Quest.Analytics.Model.Web
{
    /// <summary>
    /// DataType must be the exact name of a DataType enum member, because it is parsed with
    /// Enum.Parse; an empty Expression means the column maps straight to its source.
    /// </summary>
    public class TDPColumn
    {
        private String _name;
        private String _dataType;
        private String _expression;

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }

        public string DataType
        {
            get { return _dataType; }
            set { _dataType = value; }
        }

        public string Expression
        {
            get
            {
                return _expression;
            }
            set
            {
                _expression = value;
            }
        }

        public TDPColumn()
        { }

        public TDPColumn(String Name, String dataType, String expression)
        {
            this.Name = Name;
            this.DataType = dataType;
            this.Expression = expression;
        }
    }

    public class TDPCsvDataset : TDPDatasetBase
    {
        private String _filePath;
        private String _password;
        private Char _delimiter;
        private Char _quoteCharacter;
        private Boolean _stripQuotes;
        private Boolean _IsContainsHeading;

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

        public Char Delimiter
        {
            get { return _delimiter; }
            set { _delimiter = value; }
        }

        public Char QuoteCharacter
        {
            get { return _quoteCharacter; }
            set { _quoteCharacter = value; }
        }

        public Boolean StripQuotes
        {
            get { return _stripQuotes; }
            set { _stripQuotes = value; }
        }

        public Boolean IsContainsHeading
        {
            get { return _IsContainsHeading; }

            set { _IsContainsHeading = value; }
        }

        /// <summary>
        /// Defaults describe a comma-separated file with a header row and double quotes that are
        /// stripped; FilePath must be set before configuring, as an empty path makes FileInfo
        /// throw.
        /// </summary>
        public TDPCsvDataset()
        {
            DataSetName = "";
            FilePath = "";
            Password = "";
            IsContainsHeading = true;
            Delimiter = ',';
            QuoteCharacter = '"';
            StripQuotes = true;
            Columns = new List<TDPColumn>();
        }

        public override void ConfigureUsingTDPDataSet(DataSetFact datasetfact)
        {
            base.ConfigureUsingTDPDataSet(datasetfact);

            var _tdpDataset = this;

            System.IO.FileInfo fi = new System.IO.FileInfo(_tdpDataset.FilePath);

            // The object name is the file name without its last extension: "sales.q1.csv" gives
            // "sales.q1", and "data" (no dot) stays "data".
            int extensionIndex = fi.Name.LastIndexOf('.');
            datasetfact.ObjectName = extensionIndex < 0 ? fi.Name : fi.Name.Substring(0, extensionIndex);

            // Relies on Steps holding at least one step, which the base call's AddNewDataSetStep
            // supplies.
            datasetfact.Steps[0].Name = datasetfact.ObjectName;

            DelimitedFileDataSource ds = new DelimitedFileDataSource();
            ds.Name = "Delimited_" + datasetfact.Name;
            ds.Delimiter = this.Delimiter;
            ds.QuoteCharacter = this.QuoteCharacter;
            ds.StripQuotes = this.StripQuotes;
            ds.IsContainsHeading = _tdpDataset.IsContainsHeading;

            datasetfact.DataSource = ds;
            // Marked valid but not refreshed, so the data itself is loaded later.
            datasetfact.ConfiguredStatus = ConfiguredStatus.AllStepsValid;
            datasetfact.RefreshStatus = RefreshStatus.NotRefreshed;
        }
    }

    /// <summary>
    /// Shared base for the dataset kinds: holds the dataset name and column list and does the
    /// configuration steps common to all sources.
    /// </summary>
    public class TDPDatasetBase
    {
        private String _dataSetName;
        private List<TDPColumn> _columns;

        public string DataSetName
        {
            get
            {
                return _dataSetName;
            }
            set
            {
                _dataSetName = value;
            }
        }

        public List<TDPColumn> Columns
        {
            get
            {
                return _columns;
            }
            set
            {
                _columns = value;
            }
        }

        public virtual void ConfigureUsingTDPDataSet(DataSetFact datasetfact)
        {
            // The friendly name is made unique within the parent data sheet, so a repeated
            // DataSetName still yields a distinct name.
            datasetfact.FriendlyName = datasetfact.ParentDataSheet.GetNextUniqueDatasetFriendlyName(DataSetName);
            datasetfact.OriginalFactColumns = GetFactColumnsFromTDPColumns(Columns, datasetfact);
            DataStep step = datasetfact.AddNewDataSetStep(DataSetFactStepType.DataSource);
            ((DataSourceStep)step).FactColumnsSourceConfigured = datasetfact.OriginalFactColumns.CloneCopy();
            step.IsConfigured = true;
            step.IsSelected = true;

        }

        private static MirandaList<FactColumn> GetFactColumnsFromTDPColumns(List<TDPColumn> columns, DataSetFact dsFact)
        {
            MirandaList<FactColumn> factColumnsToReturn = new MirandaList<FactColumn>();
            foreach (TDPColumn col in columns)
            {
                FactColumn factColumn = new FactColumn();
                // Three names are kept: Name from parseForFriendlyName, SourceColumnName as given,
                // and InternalName as made valid by the workbook's catalog.
                factColumn.Name = col.Name.parseForFriendlyName();
                factColumn.SourceColumnName = col.Name;
                factColumn.FriendlyName = factColumn.Name;
                factColumn.InternalName = dsFact.ParentDataSheet.ParentWorkBook.IMDDB.CatalogGetValidName(col.Name);
                factColumn.Aggregate = AggregateType.None;
                factColumn.Expression = col.Expression;
                factColumn.ParentFactName = dsFact.Name;
                factColumn.CalcType = CalculationTypes.FactConfiguredColumn;
                // Enum.Parse is case-sensitive and throws for text that is not a DataType member
                // name, and for null.
                factColumn.DataType = (DataType)Enum.Parse(typeof(DataType), col.DataType);
                if ( factColumn.DataType == DataType.Date )
                {
                    factColumn.DateViewOption = DateOptionView.Date;
                }
                if ( factColumn.DataType == DataType.Time )
                {
                    factColumn.DateViewOption = DateOptionView.Time;
                }
                // An empty expression becomes a plain reference to the column's own parsed name,
                // for example "[Qty]"; SourceExpression keeps the raw, possibly empty text.
                if ( String.IsNullOrEmpty( factColumn.Expression ) )
                {
                    factColumn.Expression = string.Format( "[{0}]" , factColumn.Name );
                }
                factColumn.Properties.SourceExpression = col.Expression;
                // Classification: any expression other than the column's own "[Name]" makes it
                // calculated; otherwise Numeric gives a measure and everything else a dimension.
                // Example: "[Qty]*[Price]" is calculated, an empty expression on a Numeric column
                // is a measure, and on a text column a dimension.
                if ( factColumn.Expression != string.Format( "[{0}]" , factColumn.Name ))
                {
                    factColumn.ColumnType = ColumnType.Calculated;
                    factColumn.IsCalculatedColumn = true;
                }
                else if (factColumn.DataType == DataType.Numeric)
                {
                    factColumn.ColumnType = ColumnType.Measure;
                }
                else
                {
                    factColumn.ColumnType = ColumnType.Dimension;
                }
                factColumnsToReturn.Add(factColumn);
            }
            return factColumnsToReturn;
        }
    }
}
