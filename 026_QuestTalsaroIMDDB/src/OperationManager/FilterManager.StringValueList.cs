/*
 * Turns a string-column filter into the set of row keys that pass it: each dimension value is
 * matched against the selected strings, the matching dimension keys are collected, and the rows
 * whose stored dimension key is among them are returned. Case sensitivity comes from
 * ObjFilterClass.CaseSensitive.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Linq;

using Quest.Analytics.DataStore;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;

namespace Quest.Talsaro.IMDDB.OperationManager
{
    public partial class FilterManager
    {

        public HashSet<uint> ApplyStringFilterValueList(STSDBStringColumn dbCol, string Operator, List<string> selectedValues, ValueSelectionType selectionType)
        {
            HashSet<uint> objHashSet = null;

            if (selectionType == ValueSelectionType.AllValues)
            {
                // Every row key currently in the column passes, whatever the operator or selected
                // values.
                objHashSet = new HashSet<uint>(dbCol.t_existing_fmrbyrow_buffer.Keys);
            }
            else if (selectionType == ValueSelectionType.BlankValues)
            {
                // Blank selection yields an empty set, so no row passes.
                objHashSet = new HashSet<uint>();
            }
            else
            {
                Stopwatch sw = new Stopwatch();
                IEnumerable<long> DimKeyValues;
                // "IN" is accepted in any letter case, while any other operator falls to the
                // exclusion branch.
                if (Operator == "=" || Operator.ToUpper() == "IN")
                {
                    if (ObjFilterClass.CaseSensitive)
                    {
                        DimKeyValues = dbCol.t_dimbykey_buffer.Where(p => selectedValues.Any(s => s.Equals(p.Value))).Select(p => p.Key);
                    }
                    else
                    {
                        DimKeyValues = dbCol.t_dimbykey_buffer.Where(p => selectedValues.Any(s => s.Equals(p.Value, StringComparison.CurrentCultureIgnoreCase))).Select(p => p.Key);
                    }

                }
                else
                {
                    if (ObjFilterClass.CaseSensitive)
                    {
                        // With an empty selectedValues this keeps every dimension key, whereas the
                        // inclusion branch keeps none.
                        DimKeyValues = dbCol.t_dimbykey_buffer.Where(p => selectedValues.All(s => !s.Equals(p.Value))).Select(p => p.Key);
                    }
                    else
                    {
                        DimKeyValues = dbCol.t_dimbykey_buffer.Where(p => selectedValues.All(s => !s.Equals(p.Value, StringComparison.CurrentCultureIgnoreCase))).Select(p => p.Key);
                    }

                }

                // The list is built once so the row scan below does not rerun the dimension query
                // for every row.
                List<long> dimKeys = DimKeyValues.ToList();
                // With dims {1:"a", 2:"b"}, rows {10:1, 11:2} and selected ["a"], "IN" gives keys
                // [1] and rows {10}, while exclusion gives {11}.
                IEnumerable<uint> MRValues = dbCol.t_existing_fmrbyrow_buffer.Where(p => dimKeys.Any(d => d == (long)p.Value)).Select(p => p.Key);
                objHashSet = new HashSet<uint>(MRValues);
                dimKeys.Clear();
            }

            return objHashSet;
        }
    }
}
