using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// Reads the rows of one dataset step for loading into the in-memory database. A reader is
    /// made for a dataset (or a bare data source), prepared, and then its rows are read through
    /// DataRows; each row holds the columns of ReadRowFactColumns.
    /// </summary>
    public abstract class DataReader
    {
        protected DataSetFact mDataFact;
        protected DataSource mDataSource;

        /// <summary>Row ids the rows are loaded under, when the step works on rows already stored.</summary>
        public List<uint> RowIds = new List<uint>();
        public ValidateStep validationStep;
        /// <summary>Replaces global variables in a query before it runs.</summary>
        public Func<string, string> OnSubstituteGlobalVariables;
        /// <summary>Raised for each progress or log entry of the reading.</summary>
        public event EVOnProgress Progress;

        protected DataReader(DataSetFact dfact)
        {
            mDataFact = dfact;
            mDataSource = dfact.DataSource;
            IsDataSourceStepReader = true;
            DataStepType = DataSetFactStepType.DataSource;
        }

        protected DataReader(DataSource ds)
        {
            mDataSource = ds;
            IsDataSourceStepReader = true;
            DataStepType = DataSetFactStepType.DataSource;
        }

        public DataSetFact ConnectionFact
        {
            get { return mDataFact; }
        }

        public IIMDBInterface imdb
        {
            get { return mDataFact == null || mDataFact.ParentDataSheet == null ? null : mDataFact.ParentDataSheet.IMDDB; }
        }

        public MirandaList<FactColumn> ReadRowFactColumns { get; set; }
        public DBRow FactColumnRow { get; set; }
        public bool IsDataSourceStepReader { get; set; }
        public DataSetFactStepType DataStepType { get; set; }

        public abstract bool isConnected { get; }
        public abstract void OpenConnection();
        public abstract void CloseConnection();
        public abstract MirandaList<FactColumn> GetDataColumns();
        public abstract IEnumerable<DBRow> DataRows();

        /// <summary>
        /// Substitutes global variables in the source query, then sets the columns a row is read
        /// into: the reader's own data columns.
        /// </summary>
        public virtual void Prepare()
        {
            if (mDataSource != null && OnSubstituteGlobalVariables != null && !string.IsNullOrEmpty(mDataSource.QueryString))
                mDataSource.QueryString = OnSubstituteGlobalVariables(mDataSource.QueryString);
            ReadRowFactColumns = new MirandaList<FactColumn>();
            ReadRowFactColumns.AddRange(GetDataColumns());
            FactColumnRow = DBRow.FromFactColumns(ReadRowFactColumns);
        }

        public void LogProgress(DataStepLogType logType, string ecode, string msg)
        {
            if (Progress != null)
                Progress(logType, ecode, msg);
        }

        /// <summary>Reports progress of the store while it takes the rows.</summary>
        public virtual void OnProgress(DataStepLogType logType, string ecode, string msg)
        {
            LogProgress(logType, ecode, msg);
        }

        /// <summary>
        /// The rows one source row gives: the row itself, or, when it holds transpose columns, one
        /// row per source column of each pair with the key set to that column's name and the
        /// value to its value.
        /// </summary>
        protected IEnumerable<DBRow> GetRows(DBRow row)
        {
            var transpose = row.columns.OfType<DBTransposeColumn>().ToList();
            if (transpose.Count == 0)
            {
                yield return row;
                yield break;
            }
            int count = transpose.Max(t => t.SourceColumnsGuids.Count);
            for (int i = 0; i < count; i++)
            {
                DBRow newRow = row.DuplicateForTranspose();
                foreach (DBTransposeColumn t in transpose)
                {
                    if (i >= t.SourceColumnsGuids.Count)
                        continue;
                    DBColumn source = row.columns.FirstOrDefault(c => c.GUID == t.SourceColumnsGuids[i]);
                    if (source == null)
                        continue;
                    object value = t.TransposeType == TransposeColumnType.KeyColumn
                        ? source.FriendlyColumnName
                        : row.data[source.IMDBColumnName];
                    newRow.data[t.IMDBColumnName] = value.ValidateData(t.ColumnDataType, t.ValueOnTypeConversionError);
                }
                yield return newRow;
            }
        }
    }
}
