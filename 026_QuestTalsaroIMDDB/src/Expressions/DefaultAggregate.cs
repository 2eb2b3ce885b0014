/*
 * Computes one scalar aggregate over a single column, chosen by FunctionName: SUM, COUNT, AVG,
 * MAX, MIN, MEDIAN, COUNTDISTINCT, MEAN or STANDARDDEVIATION. First it gathers the column's
 * values. For the primary dataset they come from FastTable or AllData. When IMDDB is null they
 * come from a table built from the column itself. For any other dataset they come from an IMDDB
 * query. Next it copies the values into a numeric, string or date list according to the column
 * type. It then applies the function and stores the result in AggValue. Failures are rethrown as a
 * generic 'not supported for type' message, except 'not found' and constant-argument errors.
 */
using Quest.Analytics.Model;
using Enums = Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System;

using System.Data;
using System.Linq;
using Quest.Analytics.Model.Impl;
using System.Collections.Generic;
using Quest.Talsaro.IMDDB.Extensions;

namespace Quest.Talsaro.IMDDB.Expressions
{
    public class DefaultAggregate : AggregateFunction
    {
        public override Accumulator Evaluate(params object[] args)
        {
            // dataType stays String unless a numeric conversion fails below, and it is used only
            // in the final 'not supported' message.
            Enums.DataType dataType = Enums.DataType.String;
            try
            {
                string sourceCol = args[0].ToString();
                // A single argument that IsConstant accepts has no column to aggregate over, so it
                // is rejected before any data is read.
                if (args.Length == 1 && sourceCol.IsConstant())
                {
                    throw new Exception("Aggregate expressions are not allowed on constant values.");
                }

                Accumulator accumlator = new Accumulator();
                accumlator.Function = this.FunctionName;
                // Brackets are removed so that "[Amount]" becomes "Amount", the column name used
                // in the tables.
                sourceCol = sourceCol.Replace("[", "").Replace("]", "");
                List<double> lstDoubleData = new List<double>();
                List<string> lstStringData = new List<string>();
                List<DateTime?> lstDateData = new List<DateTime?>();
                bool isStringType = false;
                bool columnExists = false;
                IEnumerable<object> DataSourceColumnValues = null;
                bool isnumber = false;
                bool isDateType = false;
                // One argument names a column of the primary dataset, read from FastTable when
                // useFastTable is set and from AllData otherwise; isnumber is true only for
                // columns typed as double.
                if (args.Length == 1)
                {
                    if (useFastTable)
                    {
                        DataSourceColumnValues = FastTable.GetRowsAsEnumerable().Select(s => (object)s[sourceCol]);
                        isnumber = FastTable.Columns[sourceCol].DataType == typeof(double);
                        columnExists = FastTable.Columns.Contains(sourceCol);
                    }
                    else
                    {
                        DataSourceColumnValues = AllData.AsEnumerable().Select(s => s[sourceCol]);
                        isnumber = AllData.Columns[sourceCol].DataType == typeof(double);
                        columnExists = AllData.Columns.Contains(sourceCol);
                    }
                }
                else
                {
                    // Two arguments are [dataset] and [column]; the column must be found in that
                    // dataset's configuration before any data is read, otherwise a 'not found'
                    // error is raised.
                    sourceCol = args[1].ToString().CustomTrimBothEnds('[', ']');
                    string dsName = args[0].ToString().CustomTrimBothEnds('[', ']');
                    FactColumn fc = null;
                    if (dsName == _primaryDS.FriendlyName)
                    {
                        fc = _primaryDS.FactColumns.FindByFriendlyName(sourceCol);
                    }
                    else
                    {
                        DataSetFact ds = AllDatasetsInDataSheet.getDatasetByFriendlyName(dsName);
                        if (ds == null)
                            throw new Exception(string.Format("Dataset {0} not found", dsName));
                        fc = ds.GetConfiguredFactColumnsPriorRefresh().FindByFriendlyName(sourceCol);
                    }

                    if (fc == null)
                    {
                        throw new Exception(string.Format("Field {0} is not found in dataset {1}", sourceCol, dsName));
                    }
                    else
                    {
                        // Without IMDDB the values come from a table built by GetDataTable from a
                        // clone of the column. With IMDDB, the primary dataset is read locally and
                        // any other dataset is queried.
                        if (this.IMDDB == null)
                        {
                            var dt = (new MirandaList<FactColumn>() { (FactColumn)fc.Clone() }).GetDataTable();
                            DataSourceColumnValues = dt.AsEnumerable().Select(s => s[sourceCol]);
                            isnumber = dt.Columns[sourceCol].DataType == typeof(double);
                            columnExists = dt.Columns.Contains(sourceCol);
                        }
                        else
                        {
                            if (dsName == _primaryDS.FriendlyName)
                            {
                                if (useFastTable)
                                {
                                    DataSourceColumnValues = FastTable.GetRowsAsEnumerable().Select(s => (object)s[sourceCol]);
                                    isnumber = FastTable.Columns[sourceCol].DataType == typeof(double);
                                    columnExists = FastTable.Columns.Contains(sourceCol);
                                }
                                else
                                {
                                    DataSourceColumnValues = AllData.AsEnumerable().Select(s => s[sourceCol]);
                                    isnumber = AllData.Columns[sourceCol].DataType == typeof(double);
                                    columnExists = AllData.Columns.Contains(sourceCol);
                                }
                            }
                            else
                            {
                                // GetData returns the column under its DisplayName, so it is
                                // renamed to FriendlyName for the sourceCol lookups that follow.
                                var dt = this.IMDDB.GetData(new MirandaList<FactColumn>() { (FactColumn)fc.Clone() }, Analytics.Model.Enums.ResultType.ColumnDataWithHeader, string.Empty);
                                if (dt.Columns.Contains(fc.DisplayName))
                                {
                                    dt.Columns[fc.DisplayName].ColumnName = fc.FriendlyName;
                                }
                                DataSourceColumnValues = dt.AsEnumerable().Select(s => s[sourceCol]);
                                isnumber = dt.Columns[sourceCol].DataType == typeof(double);
                                columnExists = dt.Columns.Contains(sourceCol);
                            }
                        }
                    }
                }
                bool error = false;
                // Every function except COUNT copies the raw values into typed lists; COUNT only
                // needs the column name to be present and the column to exist.
                if (this.FunctionName.ToUpper() != "COUNT")
                {
                    if (isnumber)
                    {
                        foreach (var value in DataSourceColumnValues)
                        {
                            try
                            {
                                // A value that does not convert to double is left out of the list.
                                // The type of the first such value is recorded in dataType for the
                                // error message.
                                lstDoubleData.Add(System.Convert.ToDouble(value));
                            }
                            catch
                            {
                                if (!error)
                                {
                                    error = true;
                                    dataType = Analytics.Model.ValueType.ValueTypeInfo(value.ToString(), false);
                                }
                            }
                        }
                    }
                    else
                    {
                        // A non-double column is classified by its FactColumn's configured
                        // DataType, found again from the arguments as above. String and Date
                        // values whose text is empty are skipped, and any other type adds nothing
                        // to the lists.
                        FactColumn fc = null;
                        if (args.Length == 1)
                        {
                            fc = _primaryDS.FactColumns.FindByFriendlyName(sourceCol);
                        }
                        else
                        {
                            string dsName = args[0].ToString().CustomTrimBothEnds('[', ']');
                            if (dsName == _primaryDS.FriendlyName)
                            {
                                fc = _primaryDS.FactColumns.FindByFriendlyName(sourceCol);
                            }
                            else
                            {
                                DataSetFact ds = AllDatasetsInDataSheet.getDatasetByFriendlyName(dsName);
                                fc = ds.GetConfiguredFactColumnsPriorRefresh().FindByFriendlyName(sourceCol);
                            }
                        }
                        if (fc.DataType == Enums.DataType.String)
                        {
                            isStringType = true;
                            foreach (var value in DataSourceColumnValues)
                            {
                                if (!string.IsNullOrEmpty(value.ToString()))
                                {
                                    lstStringData.Add(value.ToString());
                                }
                            }
                        }
                        else if (fc.DataType == Enums.DataType.Date || fc.DataType == Enums.DataType.Date)
                        {
                            isDateType = true;
                            foreach (var value in DataSourceColumnValues)
                            {
                                if (!string.IsNullOrEmpty(value.ToString()))
                                {
                                    // ToDateTime parses the value's text into the nullable
                                    // DateTime list used by MAX and MIN.
                                    lstDateData.Add(value.ToString().ToDateTime());
                                }
                            }
                        }
                    }

                }
                else
                {
                    // COUNT rejects an empty column name or a column absent from the table it was
                    // read from.
                    if (string.IsNullOrEmpty(sourceCol))
                    {
                        throw new Exception("Field is not found in dataset");
                    }
                    else if (!columnExists)
                    {
                        throw new Exception(sourceCol + " is not found in dataset");
                    }
                }
                object retVal = null;
                // A FunctionName not listed here leaves retVal null in AggValue.
                switch (this.FunctionName.ToUpper())
                {
                    case "SUM":
                        // The sum of an empty list is 0. AVG and MEDIAN get no empty-list guard
                        // here, and AVG throws on an empty list, which the catch turns into the
                        // 'not supported' message.
                        retVal = lstDoubleData.Sum();
                        break;
                    case "COUNT":
                        // COUNT and COUNTDISTINCT use the raw values, nulls included: cells 5, 5
                        // and a null give COUNT 3 and COUNTDISTINCT 2.
                        retVal = DataSourceColumnValues.Count();
                        break;
                    case "AVG":
                        retVal = lstDoubleData.Average();
                        break;
                    case "MAX":
                        // MAX and MIN check the string list first, then the date list, then the
                        // double list, and return an empty string when that list has no items.
                        // Strings use List.Sort's default ordering, so the maximum is the last
                        // sorted item and the minimum the first.
                        if (isStringType)
                        {
                            lstStringData.Sort();
                            if (lstStringData.Count == 0)
                            {
                                retVal = "";
                            }
                            else
                            {
                                retVal = lstStringData.Last();
                            }
                        }
                        else if (isDateType)
                        {
                            if (lstDateData.Count == 0)
                            {
                                retVal = "";
                            }
                            else
                            {
                                retVal = lstDateData.Max();
                            }
                        }
                        else
                        {
                            if (lstDoubleData.Count == 0)
                            {
                                retVal = "";
                            }
                            else
                            {
                                retVal = lstDoubleData.Max();
                            }
                        }
                        break;
                    case "MIN":
                        if (isStringType)
                        {
                            lstStringData.Sort();
                            if (lstStringData.Count == 0)
                            {
                                retVal = "";
                            }
                            else
                            {
                                retVal = lstStringData[0];
                            }
                        }
                        else if (isDateType)
                        {
                            if (lstDateData.Count == 0)
                            {
                                retVal = "";
                            }
                            else
                            {
                                retVal = lstDateData.Min();
                            }
                        }
                        else
                        {
                            if (lstDoubleData.Count == 0)
                            {
                                retVal = "";
                            }
                            else
                            {
                                retVal = lstDoubleData.Min();
                            }
                        }
                        break;

                    case "MEDIAN":
                        retVal = lstDoubleData.Median();
                        break;
                    case "COUNTDISTINCT":
                        retVal = DataSourceColumnValues.Distinct().Count();
                        break;
                    case "MEAN":
                        // MEAN and STANDARDDEVIATION need a double column. For any other column
                        // the bare exception here becomes 'Function MEAN is not supported for type
                        // String', because dataType was never changed.
                        if (isnumber)
                        {
                            if (lstDoubleData.Count == 0)
                            {
                                retVal = "";
                            }
                            else
                            {
                                retVal = lstDoubleData.Average();
                            }
                        }
                        else
                        {
                            throw new Exception();
                        }

                        break;
                    case "STANDARDDEVIATION":

                        if (isnumber)
                        {
                            if (lstDoubleData.Count == 0)
                            {
                                retVal = "";
                            }
                            else
                            {
                                retVal = lstDoubleData.StdDeviation();
                            }
                        }
                        else
                        {
                            throw new Exception();
                        }
                        break;
                }
                accumlator.AggValue = retVal;
                return accumlator;
            }
            catch (Exception e)
            {
                // Only messages containing 'not found' or 'Aggregate expressions' pass through
                // unchanged. Anything else, such as a conversion or lookup failure, is reported as
                // unsupported for dataType.
                if (e.Message.Contains("not found") || e.Message.Contains("Aggregate expressions"))
                    throw e;
                throw new Exception(string.Format("Function {0} is not supported for type {1}", FunctionName, dataType.ToString()));
            }
        }
    }
}
