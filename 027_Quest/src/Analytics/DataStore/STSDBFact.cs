/*
 * Decides whether an incoming row already exists in the in-memory fact store, judged only by the
 * columns flagged for delta-refresh comparison. RowExistInIMDB first checks that each compared
 * value is known to its column's dimension buffers. It then takes candidate row IDs from the first
 * compared column's per-row key buffer and confirms that every other compared column holds the
 * same key for one of those rows. InitialiseExisting_fmrbyrow_bufferInNull must run first so that
 * every per-row key buffer it reads is non-null.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;

namespace Quest.Analytics.DataStore
{
    public class STSDBFact : IMDBFact
    {
        public override bool RowExistInIMDB(DBRow dbRow)
        {
            // Runs before any lookup so that the ContainsKey and Where calls on
            // t_existing_fmrbyrow_buffer below never hit a null dictionary.
            InitialiseExisting_fmrbyrow_bufferInNull();
            bool AllRowDimFoundAndKeyMatches = true;

            IEnumerable<DBColumn> cols = dbRow.columns.Where(d => d.UseForDeltaRefreshCompare == true);

            // With no compare columns there is nothing to match on, so the row is reported as not
            // existing.
            if (cols.Count() == 0)
            {
                return false;
            }
            // First pass: a value missing from its column's dimension buffer means no stored row
            // can hold it, so the costlier per-row search is skipped.
            foreach (DBColumn dbCol in cols)
            {
                //Column
                IMDBObject matchingDBCol = DBSourceColumns.FirstOrDefault(d => d.IMDBColumnName == dbCol.IMDBColumnName && d.IsAggregatedCalcualtedColumn == false);
                // When no source column matches, the flag keeps its value from the previous column
                // and this column is skipped.
                if (matchingDBCol != null)
                {
                    if (matchingDBCol.DataType == DataType.Numeric)
                    {
                        double val = Convert.ToDouble(dbRow.data[dbCol.IMDBColumnName]);
                        AllRowDimFoundAndKeyMatches = ((STSDBNumericColumn)matchingDBCol).t_dimbykey_buffer.Contains(val);
                    }
                    else if (matchingDBCol.DataType == DataType.String)
                    {
                        string val = Convert.ToString(dbRow.data[dbCol.IMDBColumnName]);
                        AllRowDimFoundAndKeyMatches = ((STSDBStringColumn)matchingDBCol).t_dimbyvalue_buffer.ContainsKey(val);
                    }
                    else if (matchingDBCol.DataType == DataType.Date)
                    {
                        DateTime? val = ((STSDBDateColumn)matchingDBCol).GetValue(dbRow.data[dbCol.IMDBColumnName]);
                        AllRowDimFoundAndKeyMatches = ((STSDBDateColumn)matchingDBCol).t_dimbykey_buffer.Contains(val);
                    }
                    else if (matchingDBCol.DataType == DataType.Time)
                    {
                        DateTime? val = ((STSDBTimeColumn)matchingDBCol).GetTimeSmartKey(dbRow.data[dbCol.IMDBColumnName]);
                        AllRowDimFoundAndKeyMatches = ((STSDBTimeColumn)matchingDBCol).t_dimbykey_buffer.Contains(val);
                    }

                }
                // One missing dimension value settles the answer, so the remaining columns are not
                // checked.
                if (!AllRowDimFoundAndKeyMatches)//Some Column dimension not found itself, Hence no match found, break the loop
                {
                    break;
                }
            }

            if (!AllRowDimFoundAndKeyMatches)
            {
                return false;
            }


            bool res = false;

            // The first compare column narrows the search to rows already holding its key; the
            // other columns are then checked only against those candidates.
            DBColumn firstDBCol = cols.ElementAt(0);
            IMDBObject firstRowColumn = DBSourceColumns.FirstOrDefault(d => d.IMDBColumnName == firstDBCol.IMDBColumnName);
            if (firstRowColumn == null)
            {
                return false;
            }

            // The result is a deferred LINQ query, so it is evaluated during the foreach below.
            IEnumerable<uint> matchingRowIDs = GetAllMatchingRowIDsByDimValue(firstRowColumn, dbRow.data[firstDBCol.IMDBColumnName]);

            //As we have got all matching IDs, Now we need to get all common FactTableRow ID for all dimension's
            //following logic will  provide common row id (by dim key on all columns)
            //if some column doesnt have the row's matching DimKey, row it self must not present, so it will break

            foreach (uint MatchingRwId in matchingRowIDs)
            {
                res = true;
                foreach (DBColumn dbCol in cols)
                {
                    //Column
                    STSDBColumn matchingDBCol = (STSDBColumn)DBSourceColumns.FirstOrDefault(d => d.IMDBColumnName == dbCol.IMDBColumnName && d.IsAggregatedCalcualtedColumn == false);
                    if (matchingDBCol != null)
                    {
                        double? data_GivenRow_key = matchingDBCol.getKeyByDimValue(dbRow.data[matchingDBCol.IMDBColumnName]);
                        // A candidate with no stored key for this column fails at once, because
                        // the dictionary indexer on the next line would throw.
                        res = matchingDBCol.t_existing_fmrbyrow_buffer.ContainsKey(MatchingRwId);
                        if (res)
                        {
                            double? data_existing_key = matchingDBCol.t_existing_fmrbyrow_buffer[MatchingRwId];

                            // Lifted nullable equality: two null keys compare equal, while a null
                            // and a non-null key do not.
                            res = data_existing_key == data_GivenRow_key;
                        }
                        if (!res)
                        {
                            break;
                        }
                    }
                }
                if (res == true)
                {
                    return true;
                }
            }
            return false;

        }


        /// <summary>
        /// Casts every source column to STSDBColumn and gives each a fresh empty per-row key buffer
        /// only where none exists, leaving buffers that already exist untouched.
        /// </summary>
        private void InitialiseExisting_fmrbyrow_bufferInNull()
        {
            foreach (IMDBObject col in DBSourceColumns)
            {
                STSDBColumn matchingDBCol = ((STSDBColumn)col);
                if (matchingDBCol.t_existing_fmrbyrow_buffer == null)
                {
                    matchingDBCol.t_existing_fmrbyrow_buffer = new Dictionary<uint, double?>();
                }
            }
        }


        /// <summary>
        /// Turns a raw column value into the dimension key used by the column's type, then returns
        /// the row IDs whose stored key equals it. Numeric values serve as their own key, strings
        /// are looked up in t_dimbyvalue_buffer, and dates and times go through GetDoubleSmartKey.
        /// </summary>
        private IEnumerable<uint> GetAllMatchingRowIDsByDimValue(IMDBObject dbCol, object colValue)
        {

            double key = -1;
            if (dbCol.DataType == DataType.Numeric)
            {
                STSDBNumericColumn matchingDBCol = (STSDBNumericColumn)dbCol;
                key = Convert.ToDouble(colValue);
                return matchingDBCol.t_existing_fmrbyrow_buffer.Where(kv => kv.Value == key).Select(kv => kv.Key);
            }
            else if (dbCol.DataType == DataType.String)
            {
                STSDBStringColumn matchingDBCol = (STSDBStringColumn)dbCol;
                string val = Convert.ToString(colValue);
                key = matchingDBCol.t_dimbyvalue_buffer[val];
                return matchingDBCol.t_existing_fmrbyrow_buffer.Where(kv => kv.Value == key).Select(kv => kv.Key);
            }
            else if (dbCol.DataType == DataType.Date)
            {
                STSDBDateColumn matchingDBCol = (STSDBDateColumn)dbCol;
                key = (double)matchingDBCol.GetDoubleSmartKey(colValue);
                return matchingDBCol.t_existing_fmrbyrow_buffer.Where(kv => kv.Value == key).Select(kv => kv.Key);
            }
            else if (dbCol.DataType == DataType.Time)
            {
                STSDBTimeColumn matchingDBCol = (STSDBTimeColumn)dbCol;
                key = (double)matchingDBCol.GetDoubleSmartKey(colValue);
                return matchingDBCol.t_existing_fmrbyrow_buffer.Where(kv => kv.Value == key).Select(kv => kv.Key);
            }
            // Any other data type yields no candidates, which makes RowExistInIMDB return false.
            return new List<uint>();
        }
    }
}
