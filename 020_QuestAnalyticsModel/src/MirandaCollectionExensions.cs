/*
 * Extension helpers over Miranda collections: find a fact by GUID, compare two step collections,
 * copy item properties, and clone a fact-column dictionary. The dictionary clone relies on the
 * string-list clone in MirandaListChartExtensions.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;

namespace Quest.Analytics.Model
{
    using Quest.Analytics.Utils;

    public static class MirandaCollectionExensions
    {
        /// <summary>
        /// Find DataSetFact from MirandaCollection by Guid
        /// </summary>
        public static DataSetFact FindByGuid(this MirandaCollection<DataSetFact, MirandaItemProperties> list, Guid g)
        {
            // Returns null when no key has that GUID.
            return list.Keys.Where(x => x.GUID == g).FirstOrDefault();
        }

        public static bool Compare(this MirandaCollection<DataStep, MirandaItemProperties> StepList, MirandaCollection<DataStep, MirandaItemProperties> l2)
        {
            bool blnreturn = true;
            // Collections of different sizes are never equal, while two empty collections compare
            // as equal.
            if (StepList.Count == l2.Count)
            {
                var keyList1 = StepList.Keys.ToList();
                var keyList2 = l2.Keys.ToList();
                // Steps are compared pairwise in key order, and any one mismatch makes the result
                // false.
                for (int i = 0; i < keyList1.Count; i++)
                {
                    if (!keyList1[i].Compare(keyList2[i],true))
                    {
                        blnreturn = false;
                    }
                }
            }
            else
            {
                blnreturn = false;
            }
            return blnreturn;
        }

        public static void CopyMirandaItemProperties(this MirandaItemProperties mitemProperties, MirandaItemProperties newProperties)
        {
            // Values are copied from newProperties into the receiver, and only these four members
            // are copied.
            mitemProperties.selected = newProperties.selected;
            mitemProperties.processed = newProperties.processed;
            mitemProperties.position = newProperties.position;
            mitemProperties.Tag = newProperties.Tag;
        }

        public static MirandaDictionary<FactColumn, MirandaList<string>> Clone(this MirandaDictionary<FactColumn, MirandaList<String>> x)
        {
            MirandaDictionary<FactColumn, MirandaList<string>> newDyctionary = new MirandaDictionary<FactColumn, MirandaList<string>>();

            foreach (KeyValuePair<FactColumn, MirandaList<string>> Item in x)
            {
                // The same key instances are reused and only each value list is rebuilt, so adding
                // or removing strings in the copy leaves the source lists unchanged.
                newDyctionary.Add(Item.Key, Item.Value.clone());
            }

            return newDyctionary;
        }
    }
}
