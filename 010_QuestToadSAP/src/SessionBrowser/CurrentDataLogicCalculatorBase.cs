/*
 * Turns rows of a FastTable into one float statistic: each mapping entry names a row, by an
 * identifier column and value, and the column to read, and the parsed values are summed.
 * UpdateDataSource must supply the table before CurrentStatisticVal is called. Between calls,
 * CurrentStatisticVal keeps the previous sum, time and result, and reports either the sum itself
 * or its change per second. AverageStatisticData exposes a two-point running average of those
 * results.
 */
using Quest.FastData;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Toad.SAP.SessionBrowser {
    [Serializable]
    public class CurrentDataLogicCalculatorBase : ICurrentDataLogicCalculator {

        [NonSerialized]
        FastTable table;
        [NonSerialized]
        DateTime originaDateTime = DateTime.MinValue;
        [NonSerialized]
        DateTime preDateTime = DateTime.MinValue;
        [NonSerialized]
        float orginalEntryValue = -1;
        [NonSerialized]
        float prevEntryValue = -1;
        [NonSerialized]
        float avgResult = -1;
        [NonSerialized]
        float prevResult;
        /// <summary>
        /// Mapping entries in the order they were added; an entry added twice is counted twice in
        /// the sum.
        /// </summary>
        DatasourceMappingEntry[] datasourceMappingFields = new DatasourceMappingEntry[0];
        /// <summary>
        /// Only an empty expression makes CurrentStatisticVal sum the mapped values; otherwise the
        /// total stays 0.
        /// </summary>
        string fieldsLogicRelationExpression = "";

        public float CurrentStatisticVal(DateTime now) {
            float tempVal = 0;
            if (string.IsNullOrEmpty(fieldsLogicRelationExpression)) {
                foreach (DatasourceMappingEntry dm in datasourceMappingFields) {
                    float val = 0;
                    val = FindValFromDatasource(dm.RowIdentifierValue, dm.RowIdentifierColumn, dm.RowValueColumn);
                    tempVal += val;
                }
            }
            // DateTime.MaxValue selects raw mode: the sum itself is returned and averaged with the
            // last sum, so sums of 10 then 20 give an average of 15, while the first call just
            // takes the sum as the average.
            if (now == DateTime.MaxValue) {
                if (avgResult == -1) {
                    avgResult = tempVal;
                } else {
                    avgResult = (tempVal + prevResult) / 2;
                }
                prevResult = tempVal;
                return tempVal;

            }
            if (originaDateTime == DateTime.MinValue) {
                originaDateTime = now;
            }
            // The first timed call only records the starting value and returns prevResult, which
            // is 0 before any rate exists.
            if (orginalEntryValue == -1) {
                orginalEntryValue = tempVal;
            } else {
                int seconds = TimePeriodInSeconds(preDateTime, now);
                // Calls less than a whole second apart return the last rate and keep the earlier
                // baseline, so the change builds up until a second has passed.
                if (seconds == 0) {
                    return prevResult;
                }
                // Rate per second: a sum of 100 followed 30 seconds later by 160 gives (160 - 100)
                // / 30 = 2, and the average becomes (2 + previous rate) / 2.
                float result = (tempVal - prevEntryValue) / seconds;
                avgResult = (result + prevResult) / 2;
                prevResult = result;
            }
            prevEntryValue = tempVal;
            preDateTime = now;
            return prevResult;
        }

        public float AverageStatisticData {
            get {
                return avgResult;
            }
        }

        /// <summary>
        /// Whole seconds from startTime to endTime, truncated toward zero; the result is negative
        /// if endTime is earlier.
        /// </summary>
        int TimePeriodInSeconds(DateTime startTime, DateTime endTime) {
            TimeSpan newT = new TimeSpan(endTime.Ticks);
            TimeSpan oldT = new TimeSpan(startTime.Ticks);
            int second = (int)newT.Subtract(oldT).TotalSeconds;
            return second;
        }

        public void AddMappingEntry(string rowIdenVal, string rowIdenCol, string rowValCol) {
            DatasourceMappingEntry[] newEntries = new DatasourceMappingEntry[datasourceMappingFields.Length + 1];
            datasourceMappingFields.CopyTo(newEntries, 0);
            DatasourceMappingEntry entry = new DatasourceMappingEntry(rowIdenVal, rowIdenCol, rowValCol);
            newEntries[newEntries.Length - 1] = entry;
            datasourceMappingFields = newEntries;
        }

        /// <summary>
        /// Must be called before CurrentStatisticVal, because lookups read this table; a null or
        /// row-less table is rejected and the previous table is kept.
        /// </summary>
        public void UpdateDataSource(FastTable table) {
            if (table == null) {
                throw new ArgumentNullException();
            }
            if (table.Rows.Count <= 0) {
                throw new ArgumentException("Datasource is empty without rowset.");
            }
            this.table = table;
        }

        protected virtual float ParseValueString(string valueString) {
            float val = 0f;
            // A string that fails to parse, including the empty string returned for a missing row,
            // yields 0; parsing follows the current culture's number format.
            float.TryParse(valueString, out val);
            return val;
        }

        float FindValFromDatasource(string rowIdenVal, string rowIdenCol, string rowValCol) {
            string valString = FindValueStringFromDatasource(rowIdenVal, rowIdenCol, rowValCol);

            return ParseValueString(valString);
        }

        /// <summary>
        /// Returns the value column of the first row whose identifier column matches rowIdenVal
        /// ignoring case, or an empty string when no row matches.
        /// </summary>
        string FindValueStringFromDatasource(string rowIdenVal, string rowIdenCol, string rowValCol) {
            string val = string.Empty;
            string rowVal = string.Empty;
            foreach (FastRow r in table.Rows) {
                val = r[rowIdenCol].ToString();
                if (rowIdenVal.Equals(val, StringComparison.InvariantCultureIgnoreCase)) {
                    return r[rowValCol].ToString();
                }
            }
            return string.Empty;
        }
    }
}
