/*
 * Lookup and status helpers over collections of DataSetFact: finding a dataset by name or friendly
 * name, converting between the two, finding a fact column by GUID across datasets and their date
 * components, and setting IgnoreEvents on every dataset. The lookups match in different ways.
 * FindBy and getDatasetBy compare upper-cased text and return null when nothing matches. The name
 * conversions compare exactly and return an empty string when there is not exactly one match.
 */
namespace Quest.Analytics.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quest.Analytics.Model.Enums;

    public static class DatasetFactListExtensions
    {
        /// <summary>
        /// An empty list is valid. Only NotAllValid fails the check, so a list of NoStepsConfigured
        /// datasets still counts as valid.
        /// </summary>
        public static bool AreDataSetsValid(this List<DataSetFact> dsList)
        {
            bool validDS = true;
            foreach (var dsentry in dsList)
            {
                if (dsentry.ConfiguredStatus == ConfiguredStatus.NotAllValid)
                {
                    validDS = false;
                    break;
                }
            }
            return validDS;
        }

        public static DataSetFact FindByName(this List<DataSetFact> dsList, string dsName)
        {
            // Both sides are upper-cased, so the match ignores case. The first match wins, and
            // null is returned when none matches.
            dsName = dsName.ToUpper();
            var result = dsList.FirstOrDefault(ds => ds.Name.ToUpper() == dsName);
            return result;
        }
        public static DataSetFact FindByFriendlyName(this List<DataSetFact> dsList, string dsFriendlyName)
        {
            dsFriendlyName = dsFriendlyName.ToUpper();
            var result = dsList.FirstOrDefault(ds => ds.FriendlyName.ToUpper() == dsFriendlyName);
            return result;
        }

     
        /// <summary>
        /// Get the dataset friendly name from the dataset name
        /// </summary>
        /// <param name="allDataSets">list of DataSetFact objects</param>
        /// <param name="dsName">Dataset Name</param>
        /// <returns>Dataset friendly name</returns>
        public static string getDatasetFriendlyNameByName(this IEnumerable<DataSetFact> allDataSets, string dsName)
        {
            string friendlyName = null;
            // Shared is answered at once without searching, even if no dataset has that name.
            if (dsName == "Shared") { return "Shared"; }
            try
            {
                // Single throws when no dataset or more than one has the name, and the catch turns
                // that, or any other exception, into an empty string.
                var dsFact = allDataSets.Single(d => d.Name == dsName);
                friendlyName = dsFact.FriendlyName;
            }
            catch
            {
                friendlyName = "";
            }

            return friendlyName;
        }

        /// <summary>
        /// Get the dataset name from the dataset friendly name
        /// </summary>
        /// <param name="allDataSets">list of DataSetFact objects</param>
        /// <param name="dsFriendlyName">Dataset friendly name</param>
        /// <returns>Dataset name</returns>
        public static string getDatasetNameByFriendlyName(this IEnumerable<DataSetFact> allDataSets, string dsFriendlyName)
        {
            string dsName = null;
            try
            {
                // As in getDatasetFriendlyNameByName, zero matches or several matches yield an
                // empty string rather than null.
                var dsFact = allDataSets.Single(d => d.FriendlyName == dsFriendlyName);
                dsName = dsFact.Name;
            }
            catch
            {
                dsName = "";
            }

            return dsName;
        }
        public static DataSetFact getDatasetByName(this IEnumerable<DataSetFact> l, string dsName)
        {
            // Only the search text is trimmed, not the stored names. Example: " dataset2 " finds
            // Dataset2, but a stored name Dataset2 with a trailing space would not match Dataset2.
            dsName = dsName.Trim().ToUpper();
            DataSetFact d = l.FirstOrDefault(a1 => a1.Name.ToUpper() == dsName);
            return d;
        }
       public static FactColumn getFactColumnFromGuid(this IEnumerable<DataSetFact> l, Guid FCGuid)
        {
            FactColumn fc = null;
            foreach (var ds in l)
            {
                // Each dataset is searched completely, its own columns first and then the date
                // components of its Date and Time columns, before the next dataset is tried. The
                // first hit is returned, or null.
                fc = ds.FactColumns.FirstOrDefault(f => f.GUID == FCGuid);
                if (fc != null) { break; }
                var dateComps = from f in ds.FactColumns
                                where f.DataType == DataType.Date || f.DataType == DataType.Time
                                select f;

                foreach (FactColumn f in dateComps.Select(f => f))
                {
                    fc = f.DateComponents.FirstOrDefault(f1 => f1.GUID == FCGuid);
                    if (fc != null) { break; }
                }
                if (fc != null) { break; }
               
            }

            return fc;
        }
        public static DataSetFact getDatasetByFriendlyName(this IEnumerable<DataSetFact> l, string dsFriendlyName)
        {
            dsFriendlyName = dsFriendlyName.Trim().ToUpper();
            DataSetFact d = l.FirstOrDefault(a1 => a1.FriendlyName.ToUpper() == dsFriendlyName);
            return d;
        }
    
        public static void setDatasetIgnoreEventStatus(this IEnumerable<DataSetFact> l, bool ignoreEvents)
        {
            foreach (var d in l)
            {
                // Sets the flag on every dataset and keeps no record of the earlier values, so
                // callers must restore them themselves.
                d.IgnoreEvents = ignoreEvents;
            }
        }
    }
}
