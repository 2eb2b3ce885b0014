using System;
using System.Data;
using System.Linq;

namespace Quest.Analytics.Utils
{
    public static class DataRowExtensions
    {

        /// <summary>
        /// True only when every item converts to an empty string; null and DBNull count as empty.
        /// The loop stops at the first item with any text.
        /// </summary>
        public static bool IsEmpty(this DataRow dr)
        {
            try
            {
                int totalLength = 0;

                foreach (var item in dr.ItemArray)
                {
                    totalLength += Convert.ToString(item).Length;
                    //Stop it here if total length > 0 then its not empty
                    if (totalLength > 0)
                    {
                        break;
                    }
                }

                return (totalLength == 0);
            }
            catch
            {
                // Any exception during conversion makes the row count as not empty.
                return false;
            }
        }


        /// <summary>
        /// Extends the DataRow objecct to serialize the row and return the string representation
        /// </summary>
        /// <param name="sourceRow"></param>
        /// <returns></returns>
        public static string Serialize(this DataRow sourceRow)
        {
            //Just return an array of string versions of each item and to 
            //a common delimiter.
            string[] colValues = sourceRow.ItemArray.Select(o => Convert.ToString(o)).ToArray<string>();
            // Nulls become empty strings. Example: (1, null, "a") gives "1,,a".
            string strRowVals = string.Join(",", colValues);
            return strRowVals;
        }
    }
}
