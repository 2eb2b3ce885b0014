/*
 * Moves FastTable data to and from Base64 text through an in-memory stream, and builds a filtered
 * copy of a table from allowed values per column. Serialization and deserialization each catch
 * every exception and return null, so a null result is their only failure signal. The whole table
 * is held in memory as bytes and as Base64 text during either conversion.
 */
using Quest.Analytics.Utils;
using Quest.FastData;
using System;

using System.IO;


namespace Quest.Analytics.Model
{
    public static class QuestFastTableExtensions
    {
        public static string SerializeToBase64String(this FastTable t)
        {
            string encodeddataString;
            try
            {

                using (MemoryStream ms = new MemoryStream())
                {
                   
                    t.SaveToStream(ms);
                    ms.Seek(0, System.IO.SeekOrigin.Begin);

                    encodeddataString = Convert.ToBase64String(ms.ToArray());
                }
            }
            catch
            {
                encodeddataString = null;
            }
            return encodeddataString;
        }

        /// <summary>
        /// Builds a new table from the decoded bytes. Null or invalid Base64, or bytes the
        /// FastTable constructor rejects, all return null.
        /// </summary>
        public static FastTable DeserializeFromBase64String(this FastTable ft, string base64Data)
        {
            FastTable dataTable = null;
            try
            {
                byte[] data = Convert.FromBase64String(base64Data);

                using (MemoryStream stream = new MemoryStream(data))
                {
                    dataTable = new FastTable(stream);
                }
            }
            catch
            {
                dataTable = null;

            }
            return dataTable;

        }

        public static FastTable GetForecastData(this FastTable sourceDT, DataSetFact dataset)
        {            
            return sourceDT;
        }

        /// <summary>
        /// filterValues maps a column index to its allowed texts. A row is kept only when every
        /// listed column's value, read with Convert.ToString, is in its list, compared
        /// case-sensitively; null cells read as empty text. An empty dictionary keeps all rows,
        /// because 0 matches equals a count of 0.
        /// </summary>
        public static FastTable GetFilterDataForSelectedValues(this FastTable sourceDT, System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<string>> filterValues)
        {
            FastTable filteredDT = sourceDT.Clone();
            foreach (var factRow in sourceDT.AsEnumerable())
            {
                int currentMatchCount = 0;
                foreach (var opColumnFilter in filterValues)
                {
                    if (opColumnFilter.Value.Contains(Convert.ToString((object)factRow[opColumnFilter.Key])))
                        currentMatchCount++;
                }
                if (currentMatchCount == filterValues.Count)
                {
                    var newrow = filteredDT.AddRowEmpty();
                    for (int kk = 0; kk < sourceDT.Columns.Count; kk++)
                    {
                        // Values are copied by index into the cloned schema, with null cells
                        // stored as DBNull.Value.
                        newrow[kk] = (object)factRow[kk] == null ? DBNull.Value : (object)factRow[kk];
                    }
                }
            }            
            return filteredDT;
        }
    }
}
