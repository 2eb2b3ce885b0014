/*
 * Supplies a validation step's input rows from data already loaded in the data sheet's IMDDB.
 * Prepare snapshots all rows of the dataset's configured columns into a fast table, then replaces
 * the data fact's column lists with plain copies. DataRows converts each snapshot row to the
 * target types and disposes the table once enumeration finishes. For row-level validation, only
 * the columns the rule updates are used for delta-refresh comparison.
 */
using Enums = Quest.Analytics.Model.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Windows.Forms;
using Quest.Analytics.Utils;
using Quest.Analytics.Model;
using Quest.Analytics.StringResources;
using Quest.FastData;

namespace Quest.Analytics.Application.Tasks
{
    public class ValidationStepReader : DataReader
    {
        public ValidateStep m_validateStep;
        /// <summary>
        /// Set the step through this property rather than the field, so the base reader's
        /// validationStep stays in step with it.
        /// </summary>
        public ValidateStep valStep
        {
            get { 
                return m_validateStep; 
            }
            set {
                m_validateStep = value;
                validationStep = m_validateStep; 
            }
        }
        public DataSetFact ActiveDataSet { get; set; }
        private string m_readOnlyDataTableName = string.Empty;
        private FastTable fastTable;


        public ValidationStepReader(DataSetFact dfact)
            : base(dfact)
        {
        }

        public override void OpenConnection()
        {
        }

        public override void CloseConnection()
        {
        }

        public override bool isConnected
        {
            get { return true; }
        }

        public override void Prepare()
        {
            IsDataSourceStepReader = false;
            mDataFact.DataSource.RefreshMode = Enums.RefreshMode.Refresh;

            ReadRowFactColumns = new MirandaList<FactColumn>();
            ReadRowFactColumns.AddRange(GetDataColumns());

            m_readOnlyDataTableName = "ValidateStep_SourceDataTable_" + ActiveDataSet.Name;
            // The snapshot is read before FactColumnsConfigured is replaced below, so it holds the
            // data as currently configured.
            fastTable = ActiveDataSet.ParentDataSheet.IMDDB.GetFastTable(ReadRowFactColumns, Enums.ResultType.AllRows, m_readOnlyDataTableName);

            // Each assignment gets its own fresh clone list, so changes to one do not reach the
            // others.
            mDataFact.LastRefreshedFactColumns = GetDataColumns();
            mDataFact.OriginalFactColumns = GetDataColumns();
            mDataFact.FactColumnsConfigured = GetColumnsToLoadIntoIMDDB();
            FactColumnRow = DBRow.FromFactColumns(ReadRowFactColumns);
        }

        public override MirandaList<FactColumn> GetDataColumns()
        {
            return ActiveDataSet.FactColumnsConfigured.CloneCopy();
        }

        public override IEnumerable<DBRow> DataRows()
        {
            List<string> dateFormats = Quest.Analytics.Model.ValueType.GetDateTimePatterns();
            
            // The snapshot is cleared and disposed only after the last row is yielded. Rows can
            // therefore be enumerated once per Prepare, and a consumer that stops early leaves the
            // table undisposed.
            foreach (FastRow row in fastTable.Rows)
            {
                DBRow dbRowLoad = FactColumnRow.Duplicate();
                foreach (var col in dbRowLoad.columns)
                {
                    dbRowLoad.data[col.IMDBColumnName] = row[col.FriendlyColumnName].ValidateData(col.ColumnDataType, col.ValueOnTypeConversionError, dateFormats);
                }

                yield return dbRowLoad;
            }

            fastTable.Clear();
            fastTable.Dispose();
        }

        private MirandaList<FactColumn> GetColumnsToLoadIntoIMDDB()
        {
            MirandaList<FactColumn> colList = new MirandaList<FactColumn>();

            foreach (FactColumn fc in ActiveDataSet.FactColumnsConfigured)
            {
                FactColumn newCol = (FactColumn)fc.Clone();
                newCol.Name = newCol.FriendlyName;
                newCol.Expression = newCol.Properties.SourceExpression = "[" + newCol.Name + "]";
                newCol.MappingType = Enums.MappingType.None;
                newCol.IsCalculatedColumn = false;
                colList.Add(newCol);
            }

            // For row-level validation, only columns whose friendly name is in ColumnsToUpdate are
            // compared on delta refresh. For example, with ["Status"] only the Status column is
            // compared; every other level leaves the cloned flag unchanged.
            if (valStep.LevelOperation == Enums.Validatelevel.Rows)
            {
                foreach (FactColumn fc in colList)
                {
                    fc.UseForDeltaRefreshCompare = valStep.RowValidationRule.ColumnsToUpdate.Contains(fc.FriendlyName);
                }
            }
            
            return colList;
        }
    }
}
