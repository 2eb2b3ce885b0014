/*
 * Builds a comma-separated list of the distinct values of one column and stores it, wrapped in
 * doubled single quotes, in concatResult. With one argument the column comes from the primary
 * dataset's FastTable or AllData and must exist there. With two arguments, [dataset] and [column]
 * are resolved through the dataset's FactColumns. The values are then read from a table built from
 * the column when IMDDB is null, read locally for the primary dataset, or fetched through an IMDDB
 * query otherwise. String and date values, and values with empty text, are quoted individually;
 * other values are written as they are.
 */
using Quest.Analytics.Model;
using Quest.Analytics.Model.Impl;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace Quest.Talsaro.IMDDB.Expressions
{
    public class Values : AggregateFunction
    {
        public override Accumulator Evaluate(params object[] args)
        {
            string sourceCol = args[0].ToString();
            sourceCol = sourceCol.Replace("[", "").Replace("]", "");
            Accumulator accumlator = new Accumulator();
            accumlator.Function = "Values";
            List<string> list = new List<string>();
            IEnumerable<object> DataSourceColumnValues = null;
            bool isStringOrDateType = false;
            // With one argument a missing column raises a 'not found' error that names the primary
            // dataset's friendly name.
            if (args.Length == 1)
            {
                if (!useFastTable)
                {
                    DataSourceColumnValues = AllData.AsEnumerable().Select(s => s[sourceCol]);
                    if (AllData.Columns.Contains(sourceCol))
                        isStringOrDateType = AllData.Columns[sourceCol].DataType == typeof(string) || AllData.Columns[sourceCol].DataType == typeof(DateTime);
                    else
                        throw new Exception(string.Format("Field {0} is not found in dataset {1}", sourceCol, _primaryDS.FriendlyName));

                }
                else
                {
                    DataSourceColumnValues = FastTable.GetRowsAsEnumerable().Select(s => (object)s[sourceCol]);
                    if (FastTable.Columns.Contains(sourceCol))
                        isStringOrDateType = FastTable.Columns[sourceCol].DataType == typeof(string) || FastTable.Columns[sourceCol].DataType == typeof(DateTime);
                    else
                        throw new Exception(string.Format("Field {0} is not found in dataset {1}", sourceCol, _primaryDS.FriendlyName));
                }
            }
            else
            {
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
                    fc = ds.FactColumns.FindByFriendlyName(sourceCol);
                }

                // A column unknown to the named dataset stops here, before any data is read.
                if (fc == null)
                {
                    throw new Exception(string.Format("Field {0} is not found in dataset {1}", sourceCol, dsName));
                }
                else
                {
                    // Without IMDDB the values come from a table built by GetDataTable from a
                    // clone of the column.
                    if (this.IMDDB == null)
                    {
                        var dt = (new MirandaList<FactColumn>()
                        {
                            (FactColumn)fc.Clone()
                        }).GetDataTable();
                        DataSourceColumnValues = dt.AsEnumerable().Select(s => s[sourceCol]);
                        isStringOrDateType = dt.Columns[sourceCol].DataType == typeof(string) || dt.Columns[sourceCol].DataType == typeof(DateTime);
                    }
                    else
                    {
                        if (dsName == _primaryDS.FriendlyName)
                        {
                            if (!useFastTable)
                            {
                                DataSourceColumnValues = AllData.AsEnumerable().Select(s => s[sourceCol]);
                                // On this path a column absent from the local table leaves
                                // isStringOrDateType false instead of raising an error.
                                if (AllData.Columns.Contains(sourceCol))
                                    isStringOrDateType = AllData.Columns[sourceCol].DataType == typeof(string) || AllData.Columns[sourceCol].DataType == typeof(DateTime);
                            }
                            else
                            {
                                DataSourceColumnValues = FastTable.GetRowsAsEnumerable().Select(s => (object)s[sourceCol]);
                                if (FastTable.Columns.Contains(sourceCol))
                                    isStringOrDateType = FastTable.Columns[sourceCol].DataType == typeof(string) || FastTable.Columns[sourceCol].DataType == typeof(DateTime);
                            }
                        }
                        else
                        {
                            var dt = this.IMDDB.GetData(new MirandaList<FactColumn>() { (FactColumn)fc.Clone() }, Quest.Analytics.Model.Enums.ResultType.ColumnDataWithHeader, string.Empty);
                            // GetData returns the column under its DisplayName, so it is renamed
                            // to FriendlyName before the sourceCol lookups.
                            if (dt.Columns.Contains(fc.DisplayName))
                            {
                                dt.Columns[fc.DisplayName].ColumnName = fc.FriendlyName;
                            }
                            isStringOrDateType = dt.Columns[sourceCol].DataType == typeof(string) || dt.Columns[sourceCol].DataType == typeof(DateTime);
                            DataSourceColumnValues = dt.AsEnumerable().Select(s => s[sourceCol]);
                        }
                    }
                }
            }
            foreach (var value in DataSourceColumnValues)
            {
                // Each string or date value, and any value whose text is empty, is wrapped in ''
                // pairs: text values A and B become ''A'' and ''B'', while numbers 1 and 2 stay 1
                // and 2.
                if (isStringOrDateType || string.IsNullOrEmpty(value.ToString()))
                {
                    list.Add("''" + value + "''");
                }
                else
                {
                    list.Add(value.ToString());
                }
            }
            // Distinct removes repeats after formatting and keeps first-seen order, and the joined
            // list is wrapped once more. Numbers 1, 2, 1 give ''1,2''; text values A, B give
            // ''''A'',''B''''.
            accumlator.concatResult = "''" + String.Join(",", list.Distinct().ToArray()) + "''";
            return accumlator;
        }
    }
}
