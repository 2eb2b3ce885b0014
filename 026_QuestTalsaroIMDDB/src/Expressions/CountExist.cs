/*
 * Builds the accumulator for the CountExist aggregate. It resolves a source dataset and a second,
 * shared dataset from the arguments, checks each join column against the primary dataset and the
 * shared dataset, and then asks IMDDB for the numeric result dictionary. With two arguments the
 * primary dataset is the source; with three the source is named first. When IMDDB is null nothing
 * is counted: a single entry of 0, keyed by the first row's join-column values, is returned
 * instead. Square brackets around dataset and column names are stripped before any lookup.
 */
using Quest.Analytics.Model;
using Quest.Analytics.Utils;
using System;
using System.Linq;

namespace Quest.Talsaro.IMDDB.Expressions
{
    public class CountExist : AggregateFunction
    {
        public override Accumulator Evaluate(params object[] args)
        {
            Accumulator accumulator = new Accumulator();
            accumulator.Function = this.FunctionName;
            string dsName = string.Empty;
            string shrdDsName = string.Empty;
            string[] joinCols = null;
            // Two arguments are [shared dataset] and a semicolon-separated column list; three
            // arguments put the source [dataset] first. For example "[Sales]" and
            // "[Region];[Year]" give shrdDsName Sales and joinCols "[Region]" and "[Year]".
            if (args.Count() == 2)
            {
                // join on primary dataset
                dsName = _primaryDS.FriendlyName;
                shrdDsName = args[0].ToString().TrimStart('[').TrimEnd(']');
                joinCols = args[1].ToString().Split(';');
            }
            else if (args.Count() == 3)
            {
                dsName = args[0].ToString().TrimStart('[').TrimEnd(']');
                joinCols = args[2].ToString().Split(';');
                shrdDsName = args[1].ToString().TrimStart('[').TrimEnd(']');
            }

            if (joinCols.Count() == 0)
            {
                throw new Exception("Arguements Missing");
            }
            // If the primary dataset was given as the shared one, the names are swapped so that
            // the primary dataset is the source in dsName.
            if (shrdDsName == _primaryDS.FriendlyName)
            {
                shrdDsName = dsName;
                dsName = _primaryDS.FriendlyName;
            }
            // Friendly names are replaced by the datasets' internal Name values; a dataset that is
            // not found keeps the friendly name it was given.
            var ds = AllDatasetsInDataSheet.getDatasetByFriendlyName(shrdDsName);
            var firstDs = AllDatasetsInDataSheet.getDatasetByFriendlyName(dsName);
            if (firstDs != null) //If null - imp columns
                dsName = firstDs.Name;
            if (ds != null) //If null - imp columns
                shrdDsName = ds.Name;
            MirandaList<FactColumn> JoinColumns = new MirandaList<FactColumn>();
            int i = 0;
            string[] jc = new string[joinCols.Count()];
            foreach (var fc in joinCols)
            {
                jc[i] = fc.TrimStart('[').TrimEnd(']');
                try
                {
                    // First throws when the column is not on the primary dataset. The check below
                    // rejects Exclusive columns and, only when the shared dataset was found,
                    // columns missing from its configured columns. The catch reports either
                    // failure as the generic Invalid Arguements exception.
                    var j1 = this._primaryDS.FactColumns.Where(v => v.FriendlyName == jc[i]).First();
                    if ((ds != null && ds.GetConfiguredFactColumnsPriorRefresh().SingleOrDefault<FactColumn>(f => f.FriendlyName == j1.FriendlyName) == null) ||
                        j1.ColumnType == Quest.Analytics.Model.Enums.ColumnType.Exclusive)
                    {
                        throw new Exception("Only shared columns can be used in CountExist/Exist function.");
                    }
                    JoinColumns.Add(j1);
                }
                catch
                {
                    throw new Exception("Invalid Arguements");
                }
                i++;
            }
            // Without IMDDB the key is the concatenated join values of row 0, so Region "North"
            // and Year 2020 give the key "North2020".
            if (IMDDB == null)
            {
                var id = string.Empty;
                if (useFastTable)
                {
                    var fr = FastTable.Rows[0];
                    foreach (string col in jc)
                    {
                        id += fr[col]?.ToString();
                    }
                }
                else
                {
                    var dr = AllData.Rows[0];
                    foreach (string col in jc)
                    {
                        id += dr[col]?.ToString();
                    }
                }
                accumulator.valueDictNumeric.Add(id, 0);
            }
            else
            {
                accumulator.valueDictNumeric = IMDDB.CountExist(dsName, shrdDsName, JoinColumns);
            }
            return accumulator;
        }
    }
}
