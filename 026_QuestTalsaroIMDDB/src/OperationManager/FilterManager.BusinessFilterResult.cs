/*
 * Selects the row keys of a date column whose stored date falls in a period chosen by a business
 * filter. It reads the clock once and derives the current and previous year, quarter and month,
 * all measured from startOfYear. A switch on the filter type then picks one LINQ query over the
 * column's row buffer. Each query keeps only entries that hold a value and compares date parts
 * taken from the stored key, while one case instead calls GetRows for each year-and-quarter entry
 * in the filter. The matching keys are gathered into a set and returned.
 */
using Quest.Analytics.DataStore;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using Quest.Talsaro.IMDDB.QueryManager;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Talsaro.IMDDB.OperationManager
{
    public partial class FilterManager
    {
        /// <summary>
        /// Returns a set of row keys from dbCol.t_existing_fmrbyrow_buffer; startOfYear is passed
        /// to every date helper so year, quarter and month numbers all share one starting month.
        /// </summary>
        private HashSet<uint> GetBizFilterResult(BusinessFilter businessFilter, STSDBDateColumn dbCol, int startOfYear)
        {
            // A set is used so that a key added more than once, as can happen when several GetRows
            // results overlap, appears only once in the result.
            HashSet<uint> result = new HashSet<uint>();
            IEnumerable<uint> indexlist = null;
            // The clock is read once so every this-period and last-period value below derives from
            // the same instant, even if the call runs across a period boundary.
            var now = DateTime.Now;
            // thisYear, thisQuarter and thisMonth are all computed with startOfYear, so the
            // comparisons below use one consistent numbering.
            int thisYear = DateTimeExtensions.GetYear(now.Year, now.Month, startOfYear);
            string thisQuarter = now.GetQuarter(startOfYear);
            int thisMonth = now.Month.GetVirtualMonth(startOfYear);

            // The previous year is one less than the year GetYear returns for now, with no other
            // adjustment.
            int lastYear = DateTimeExtensions.GetYear(now.Year, now.Month, startOfYear) - 1;
            // The previous quarter comes back as a number and is prefixed with "Q" so it can be
            // compared as a string with the quarter part of each stored date, as thisQuarter is.
            string lastQuarter = "Q" + now.GetLastQuarterInNum(startOfYear).ToString();
            // Subtracting one gives 0 when the shifted month is the first month. The check below
            // wraps that to 12, so a virtual month of 1 yields 12 while a virtual month of 5
            // yields 4.
            int lastMonth = now.Month.GetVirtualMonth(startOfYear) - 1;
            if (lastMonth == 0)
            {
                lastMonth = 12;
            }

            // Each case assigns a deferred LINQ query, or in one case a filled list, to indexlist.
            // No rows are read until the loop after the switch enumerates it.
            switch (businessFilter.BizFilterType)
            {
                case BizFilterExpType.ThisYear:
                    // HasValue skips entries whose date is null before any date part is taken; the
                    // year part of the stored key is converted to int and compared with thisYear.
                    indexlist = (from p in dbCol.t_existing_fmrbyrow_buffer
                                 where p.Value.HasValue &&
                                 Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Year)) == thisYear
                                 select p.Key);
                    break;
                case BizFilterExpType.LastYear:
                    indexlist = (from p in dbCol.t_existing_fmrbyrow_buffer
                                 where p.Value.HasValue &&
                                 Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Year)) == lastYear
                                 select p.Key);
                    break;
                // Range cases match against lists carried on the filter instead of clock values:
                // here any year contained in YearFirstNList qualifies, and an empty list matches
                // no rows.
                case BizFilterExpType.N_YearRanges:
                    indexlist = (from p in dbCol.t_existing_fmrbyrow_buffer
                                 where p.Value.HasValue &&
                                 (businessFilter.YearFirstNList.Contains(Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Year))))
                                 select p.Key);

                    break;
                // Quarter cases join a year test with a string comparison of the quarter part, so
                // a row must match both; the same quarter in another year is excluded.
                case BizFilterExpType.ThisQuarter:
                    indexlist = (from p in dbCol.t_existing_fmrbyrow_buffer
                                 where p.Value.HasValue &&
                                 Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Year)) == thisYear &&
                                 Convert.ToString(p.Value.Value.getDatePartfromKey(DateOptionView.Quarter)) == thisQuarter
                                 select p.Key);
                    break;
                case BizFilterExpType.LastQuarter:
                    indexlist = (from p in dbCol.t_existing_fmrbyrow_buffer
                                 where p.Value.HasValue &&
                                 Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Year)) == lastYear &&
                                 Convert.ToString(p.Value.Value.getDatePartfromKey(DateOptionView.Quarter)) == thisQuarter
                                 select p.Key);
                    break;
                case BizFilterExpType.N_QuarterRanges:
                    indexlist = (from p in dbCol.t_existing_fmrbyrow_buffer
                                 where p.Value.HasValue &&
                                 Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Year)) == thisYear &&
                                 Convert.ToString(p.Value.Value.getDatePartfromKey(DateOptionView.Quarter)) == lastQuarter
                                 select p.Key);
                    break;
                // This case fixes no single year: the quarter must equal thisQuarter and the year
                // must appear in YearSecondNList.
                case BizFilterExpType.N_QuarterYearRanges:
                    indexlist = (from p in dbCol.t_existing_fmrbyrow_buffer
                                 where p.Value.HasValue && Convert.ToString(p.Value.Value.getDatePartfromKey(DateOptionView.Quarter)) == thisQuarter &&
                                  businessFilter.YearSecondNList.Contains(Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Year)))
                                 select p.Key);
                    break;
                case BizFilterExpType.LastQuarter_LastYear:
                    indexlist = (from p in dbCol.t_existing_fmrbyrow_buffer
                                 where p.Value.HasValue &&
                                 Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Year)) == lastYear &&
                                 Convert.ToString(p.Value.Value.getDatePartfromKey(DateOptionView.Quarter)) == lastQuarter
                                 select p.Key);
                    break;
                case BizFilterExpType.N_QuarterYearanges_LastYear:
                    indexlist = (from p in dbCol.t_existing_fmrbyrow_buffer
                                 where p.Value.HasValue &&
                                 Convert.ToString(p.Value.Value.getDatePartfromKey(DateOptionView.Quarter)) == lastQuarter &&
                                 businessFilter.YearSecondNList.Contains(Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Year)))
                                 select p.Key);
                    break;
                case BizFilterExpType.ThisQuarter_N_QuarterRanges:
                    // For this case the filter carries a map from a year number to a list of
                    // quarter strings, and the rows for each pair come from GetRows rather than
                    // from a query written here.
                    List<uint> quarterRange = new List<uint>();
                    foreach (KeyValuePair<int, List<string>> keyValue in businessFilter.QuarterNList)
                    {
                        // ToList forces each GetRows result at once and appends it, so
                        // quarterRange is complete before the switch ends; any overlap between
                        // pairs is removed later by the set.
                        quarterRange.AddRange(GetRows(keyValue.Key, keyValue.Value, dbCol).ToList());
                    }
                    indexlist = quarterRange;
                    break;
                // Month cases compare the month part as an int with thisMonth or lastMonth, both
                // derived through GetVirtualMonth with startOfYear.
                case BizFilterExpType.ThisMonth:
                    indexlist = (from p in dbCol.t_existing_fmrbyrow_buffer
                                 where p.Value.HasValue &&
                                 Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Year)) == thisYear &&
                                 Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Month)) == thisMonth
                                 select p.Key);
                    break;
                case BizFilterExpType.LastMonth:
                    indexlist = (from p in dbCol.t_existing_fmrbyrow_buffer
                                 where p.Value.HasValue &&
                                 Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Year)) == lastYear &&
                                 Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Month)) == thisMonth 
                                 select p.Key);
                    break;
                case BizFilterExpType.N_MonthRanges:
                    indexlist = (from p in dbCol.t_existing_fmrbyrow_buffer
                                 where p.Value.HasValue &&
                                 businessFilter.YearSecondNList.Contains(Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Year))) &&
                                 Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Month)) == thisMonth 
                                 select p.Key);
                    break;
                case BizFilterExpType.ThisMonth_LastYear:
                    indexlist = (from p in dbCol.t_existing_fmrbyrow_buffer
                                 where p.Value.HasValue &&
                                 Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Year)) == thisYear &&
                                 Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Month)) == lastMonth 
                                 select p.Key);
                    break;
                case BizFilterExpType.LastMonth_LastYear:
                    indexlist = (from p in dbCol.t_existing_fmrbyrow_buffer
                                 where p.Value.HasValue &&
                                 Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Year)) == lastYear &&
                                 Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Month)) == lastMonth 
                                 select p.Key);
                    break;
                case BizFilterExpType.LastMonth_N_MonthRanges:
                    indexlist = (from p in dbCol.t_existing_fmrbyrow_buffer
                                 where p.Value.HasValue &&
                                 businessFilter.YearSecondNList.Contains(Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Year))) &&
                                 Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Month)) == lastMonth 
                                 select p.Key);
                    break;
                // MonthFirstNList supplies the accepted months, while the year is fixed to
                // thisYear here and to lastYear in the next case.
                case BizFilterExpType.N_MonthRanges_ThisYear:
                    indexlist = (from p in dbCol.t_existing_fmrbyrow_buffer
                                 where p.Value.HasValue &&
                                 businessFilter.MonthFirstNList.Contains(Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Month))) &&
                                 Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Year)) == thisYear
                                 select p.Key);
                    break;
                case BizFilterExpType.N_MonthRanges_LastYear:
                    indexlist = (from p in dbCol.t_existing_fmrbyrow_buffer
                                 where p.Value.HasValue &&
                                 businessFilter.MonthFirstNList.Contains(Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Month))) &&
                                 Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Year)) == lastYear
                                 select p.Key);
                    break;
                // Both parts come from filter lists: a row matches when its month is in
                // MonthFirstNList and its year is in YearSecondNList, so every listed month of
                // every listed year is accepted.
                case BizFilterExpType.N_MonthRanges_N_MonthYearRanges:
                    indexlist = (from p in dbCol.t_existing_fmrbyrow_buffer
                                 where p.Value.HasValue &&
                                 businessFilter.MonthFirstNList.Contains(Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Month))) &&
                                 businessFilter.YearSecondNList.Contains(Convert.ToInt32(p.Value.Value.getDatePartfromKey(DateOptionView.Year)))
                                 select p.Key);
                    break;
            }

            // Enumerating indexlist runs the chosen query over the buffer at this point, and each
            // matching key is added to the set.
            foreach (uint rowIndex in indexlist)
            {
                result.Add(rowIndex);
            }
            // The returned set holds distinct row keys and is empty when no stored date matched
            // the chosen period.
            return result;
        }
    }
}
