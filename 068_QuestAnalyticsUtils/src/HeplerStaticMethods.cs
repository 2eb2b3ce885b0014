/*
 * Static helpers for month names, tab renaming and JObject key lookup. The two month methods
 * convert between an English month name and a number through DateTimeExtensions, passing the
 * start-of-year value along. Both turn any failure into a fixed fallback string instead of
 * throwing.
 */
using System;

using System.Collections;

using System.Collections.Generic;

using System.Linq;

using Newtonsoft.Json.Linq;

namespace Quest.Analytics.Utils

{

    public static class HeplerStaticMethods

    {

        public static string GetMonthString(int monthIndex, int startOfYear)
        {

            try

            {

                monthIndex = DateTimeExtensions.GetRealMonth(monthIndex, startOfYear);

                string[] monthArray = new string[] { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };

                // Month numbers are 1-based here; a converted value outside 1 to 12 throws
                // IndexOutOfRangeException, which is caught below and returned as the text "NULL".
                return monthArray[monthIndex - 1];

            }

            catch

            {

                return "NULL";

            }

        }



        public static string GetMonthIndex(string MonthName, int startOfYear)

        {

            try

            {

                string[] monthArray = new string[] { "January", "February", "March", "April", "May", "June", "July", "August", "September", "October", "November", "December" };

                ArrayList arrlist = new ArrayList();

                arrlist.AddRange(monthArray);

                string monthIndex = string.Empty;

                // IndexOf is case-sensitive and gives -1 for an unknown name, so index becomes 0
                // before conversion.
                int index = arrlist.IndexOf(MonthName) + 1;

                index = DateTimeExtensions.GetVirtualMonth(index, startOfYear);

                monthIndex = index.ToString();

                // Single digits are padded, so 3 becomes "03"; a zero result is then overwritten
                // with an empty string.
                if (index < 10)

                    monthIndex = "0" + index.ToString();

                if (index == 0)

                    monthIndex = string.Empty;

                return monthIndex;

            }

            catch

            {

                return string.Empty;

            }

        }



        public static string GetNewTabName(string oldTabName, string oldDatasetName, string newDatasetName)

        {

            string tabName = oldTabName;

            string tabPrefix = "";

            // Example: tab "Sales-Q1", old "Sales", new "Revenue" gives prefix "Sales", a match,
            // and "Revenue-Q1". A tab with no dash, or a dataset name containing one, has every
            // occurrence replaced anywhere in the name.
            if (oldTabName.IndexOf('-') != -1 && !oldDatasetName.Contains('-'))
            {

                tabPrefix = oldTabName.Substring(0, oldTabName.IndexOf('-'));

                if (tabPrefix == oldDatasetName)

                    tabName = oldTabName.Replace(oldDatasetName, newDatasetName);

            }
            else

                tabName = oldTabName.Replace(oldDatasetName, newDatasetName);

            return tabName;

        }



        /// <summary>
        /// Linear scan with exact, case-sensitive key comparison.
        /// </summary>
        public static bool ContainsKey(this JObject jobj, string key)
        {

            foreach (KeyValuePair<string, JToken> d in jobj)
            {

                if (d.Key == key)
                {

                    return true;

                }

            }

            return false;

        }

    }

}
