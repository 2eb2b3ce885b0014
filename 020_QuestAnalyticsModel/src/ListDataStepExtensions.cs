/*
 * Helpers for sequences of data steps: filter them by step type, or walk two step collections
 * position by position, copying each matching step and its per-item properties.
 */
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Analytics.Model
{
    public static class ListDataStepExtensions
    {
        public static IEnumerable<DataStep> getStepsOfType(this IEnumerable<DataStep> x, DataSetFactStepType sType)
        {
            // The filter is deferred and runs only when the result is enumerated.
            return x.Cast<DataStep>().Where(s => s.Type == sType);
        }

        public static void Copy(this MirandaCollection<DataStep, MirandaItemProperties> stepList, MirandaCollection<DataStep, MirandaItemProperties> newStepList)
        {
            // Entries are paired by index, so newStepList needs at least as many entries as
            // stepList; positions where the two step types differ are left untouched.
            for (int i = 0; i < stepList.Count; i++)
            {
                if (stepList.Keys.ElementAt(i).GetType() == newStepList.Keys.ElementAt(i).GetType())
                {
                    stepList.Keys.ElementAt(i).Copy(newStepList.Keys.ElementAt(i), true);
                    // Properties flow from the entry in newStepList into the entry in stepList.
                    stepList.Values.ElementAt(i).CopyMirandaItemProperties(newStepList.Values.ElementAt(i));
                }
            }
        }
    }
}
