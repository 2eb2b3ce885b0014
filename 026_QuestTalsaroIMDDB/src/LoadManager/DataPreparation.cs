/*
 * Turns one source DataRow into a row for loading, with one value for each configured fact column.
 * PrepareDataForLoad has to run first, because it rebuilds the ColumnMapping list from
 * DataSetFact.FactColumnsConfigured. ProcessRowForLoad then walks that list in order, so the
 * result table's columns must be in the same order as the mappings. Calculated mappings are
 * evaluated as expressions against the input row, and the others copy the input column's value. A
 * value that fails conversion falls back to the column's ErrorValue, or to the null value of its
 * type.
 */
using Quest.Analytics.Model;
using System;
using System.Collections.Generic;
using Quest.Talsaro.IMDDB.Expressions;
using Quest.Talsaro.IMDDB.Utils;
using Quest.Analytics.Model.Enums;
using System.Data;
namespace Quest.Talsaro.IMDDB.LoadManager
{
    public class DataPreparation
    {
        private DataTable _resultTable;
        /// <summary>
        /// Starts true in the constructor. PrepareDataForLoad sets it to false when it meets a
        /// calculated column and never sets it back to true.
        /// </summary>
        public bool ZeroCalculatedColumns;

        /// <summary>
        /// Built by PrepareDataForLoad with one entry per configured fact column, in configuration
        /// order. An entry's position is also its column index in the result row.
        /// </summary>
        private List<ColumnMapping> columnMappings;
        private DataSetFact _dataset;
        public DataSetFact DataSetFact { get { return _dataset; } set { _dataset = value; } }
        public DataTable SourceData { get; set; }
        public IIMDBInterface IMDDB { get; set; }
        public Workbook CurrentWorkbook { get; set; }
        /// <summary>
        /// Defaults to Incremental, in which ProcessRowForLoad skips aggregated calculated columns.
        /// </summary>
        public DataSetFactStepType StepType = DataSetFactStepType.Incremental;
        public DataPreparation()
        {
            ZeroCalculatedColumns = true;
            _resultTable = new DataTable();
            columnMappings = new List<ColumnMapping>();
        }

        /// <summary>
        /// Returns true only when no configured column is Calculated. For example, three columns
        /// with one Calculated give false.
        /// </summary>
        public bool PrepareDataForLoad()
        {
            columnMappings.Clear();
            foreach (FactColumn column in DataSetFact.FactColumnsConfigured)
            {
                if (column.ColumnType == Analytics.Model.Enums.ColumnType.Calculated)
                    ZeroCalculatedColumns = false;
                columnMappings.Add(new ColumnMapping(this, column, column.Name));
            }
            return ZeroCalculatedColumns;
        }


        /// <summary>
        /// Fills objarray slot by slot, with iCount as both the mapping index and the result-column
        /// index, then writes the whole array to resultRow at once. dateFormats is used only for
        /// calculated values that are not dates.
        /// </summary>
        public DataRow ProcessRowForLoad(DataRow inputRow, DataRow resultRow, List<string> dateFormats)
        {
            object[] objarray = new object[columnMappings.Count];
            int iCount = 0;

            foreach (var c in columnMappings)
            {
                if (c.NeedsCalculation)
                {
                    //In Incremental Load we are already having CC so only SCC needs to be calculated
                    if (c.IsAggregatedCalculatedColumn && StepType == DataSetFactStepType.Incremental)
                    {
                        // The continue skips the increment at the end of the loop, so the
                        // increment is done here to keep the slots aligned. The skipped slot stays
                        // null.
                        iCount++;
                        continue;
                    }
                    DataRowView sreDataRowView = null;

                    // The evaluator takes a DataRowView, so the row's position in Rows is used as
                    // the index into the table's default view.
                    sreDataRowView = inputRow.Table.DefaultView[inputRow.Table.Rows.IndexOf(inputRow)];

                    try
                    {
                        object objVal = c.Evaluator.EvaluateExpressionRow(c.expression, sreDataRowView);

                        if (c.Column.DataType == Analytics.Model.Enums.DataType.Date || c.Column.DataType == Analytics.Model.Enums.DataType.Date)
                        {
                            DateTime dtValue = DateTime.MinValue;
                            // A date result that cannot be converted gets the column's ErrorValue
                            // parsed as a date. If ErrorValue is empty, it gets the type's null
                            // value instead.
                            if (Analytics.Model.ValueType.ConvertToDateFormat(objVal.ToString(), out dtValue))
                            {
                                objarray[iCount] = dtValue;
                            }
                            else
                            {
                                if (string.IsNullOrEmpty(c.Column.Properties.ErrorValue))
                                    objVal = c.Column.DataType.NullValue();
                                else
                                    objVal = DateTime.Parse(c.Column.Properties.ErrorValue);

                                objarray[iCount] = objVal;
                            }

                        }
                        else
                        {
                            objVal = objVal.ValidateData(c.Column.DataType, c.Column.Properties.ErrorValue, dateFormats);
                            objarray[iCount] = objVal;
                        }

                        //For Filter data evalution in evaluation
                        resultRow.ItemArray = objarray;
                        // The partly filled array was written to resultRow just above so that the
                        // handler can read this column back by its friendly name. The handler's
                        // return value replaces the computed value.
                        objarray[iCount] = c.GetColumnValueHandler(resultRow, c.Column.FriendlyName);

                    }
                    catch
                    {
                        // Any failure in evaluation, conversion or ErrorValue parsing leaves the
                        // type's null value in this slot.
                        objarray[iCount] = c.Column.DataType.NullValue();
                    }

                }
                else
                {
                    try
                    {
                        object objVal = c.GetColumnValueHandler(inputRow, c.Column.Name);
                        // A double going into a string column is formatted with "####", which
                        // rounds to a whole number without separators. For example, 1234.6 becomes
                        // "1235" and 0 becomes an empty string.
                        if (objVal.GetType() == typeof(double) && resultRow.Table.Columns[iCount].DataType == typeof(string))
                            objarray[iCount] = string.Format("{0:####}", objVal);
                        else
                            objarray[iCount] = objVal;
                    }
                    // catching Value cast exceptions
                    catch
                    {
                        // The fallback depends on the .NET type of the matching result column.
                        // ErrorValue is parsed as a double or a DateTime, or used as plain text,
                        // and an empty ErrorValue gives the type's null value. A parse failure
                        // inside this catch propagates to the caller.
                        bool blnErrorV = string.IsNullOrEmpty(c.Column.Properties.ErrorValue);
                        if (resultRow.Table.Columns[iCount].DataType == typeof(double))
                        {
                            if (blnErrorV)
                                objarray[iCount] = c.Column.DataType.NullValue();
                            else
                                objarray[iCount] = double.Parse(c.Column.Properties.ErrorValue);
                        }
                        else if (resultRow.Table.Columns[iCount].DataType == typeof(DateTime))
                        {
                            if (blnErrorV)
                                objarray[iCount] = c.Column.DataType.NullValue();
                            else
                                objarray[iCount] = DateTime.Parse(c.Column.Properties.ErrorValue);
                        }
                        else
                        {
                            if (blnErrorV)
                                objarray[iCount] = c.Column.DataType.NullValue();
                            else
                                objarray[iCount] = c.Column.Properties.ErrorValue;
                        }
                    }
                }

                iCount++;
            }

            resultRow.ItemArray = objarray;
            return resultRow;

        }
    }
}
