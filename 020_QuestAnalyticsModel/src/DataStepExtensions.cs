/*
 * Extension methods over data steps. They build a short text summary of a filter step, copy a
 * domain-column mapping onto every step that holds a given fact column, drop the dataset
 * dependency a merge step creates, and check that a merge step's mapped columns still exist in its
 * secondary dataset. Steps are told apart by their Type value and then cast to the matching step
 * class. Fact columns are matched by GUID when a mapping is applied, and by friendly name plus
 * data type when a merge is validated.
 */
namespace Quest.Analytics.Model
{
    using Quest.Analytics.Model.Enums;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Quest.Analytics.Utils;

    public static class DataStepExtensions
    {
        #region Data Step Summary Strings
        public static string FilterSummaryDesc(this FilterStep filterStep, int maxsize)
        {
            string summary = "[No filter conditions..]";

            if (filterStep.obj_FilterClass.FilterValue.Count > 0)
            {
                summary = "";
                FactColumn factColumn = null;
                foreach (KeyValuePair<string, string[]> kpair in filterStep.obj_FilterClass.FilterValue)
                {
                    // Each filter key is looked up first among the parent dataset's columns, then
                    // among the filter's own FilteringFactColumns. Keys found in neither are left
                    // out of the summary.
                    factColumn = filterStep.ParentDataSet.FactColumns.findColumnByName(kpair.Key);
                    if (factColumn == null)
                    {
                        factColumn = filterStep.obj_FilterClass.FilteringFactColumns.findColumnByName(kpair.Key);
                    }
                    if (factColumn != null)
                    {
                        // A mapped domain column's name is shown in place of the fact column's
                        // friendly name.
                        if (factColumn.MappedDomainColumn != null)
                        {
                            summary += "[" + factColumn.MappedDomainColumn.Properties.ColumnName + "] AND";
                        }
                        else
                        {
                            summary += "[" + factColumn.FriendlyName + "] AND ";
                        }
                    }
                }
                if (summary != "")
                {
                    // Cuts the text at the trailing AND. Example: two friendly-name columns Region
                    // and Year give [Region] AND [Year] AND , which becomes Filtered by [Region]
                    // AND [Year] with a trailing space. If no key resolved, the summary stays
                    // empty.
                    int index = summary.LastIndexOf("AND");
                    summary = "Filtered by " + summary.Substring(0, index);
                }
                // Truncation happens after the prefix is added, so maxsize counts Filtered by, and
                // the result can run to maxsize plus three characters.
                summary = (summary.Length > maxsize) ? summary.Substring(0, maxsize) + "..." : summary;
            }
            return summary;
        }
        #endregion

        #region Apply Domain Column on DataSet Passsthru
        public static void ApplyDomainColumnToAllSteps(this List<DataStep> steps, FactColumn fcMapping, DomainColumn dColumn)
        {

            foreach (DataStep ds in steps)
            {

                // A fresh list for each step, used only for merge steps, whose columns sit in
                // key/value lists rather than in a column list.
                MirandaList<FactColumn> fcList = new MirandaList<FactColumn>();
                switch (ds.Type)
                {
                    case DataSetFactStepType.DataSource:
                        ApplyDomainToFactColumn((ds as DataSourceStep).FactColumnsSourceConfigured, fcMapping, dColumn);
                        break;

                    case DataSetFactStepType.MergeJoin:
                        (ds as MergeJoinStep).MergeColumnList.ForEach(f => { fcList.Add(f.Key); });
                        ApplyDomainToFactColumn(fcList, fcMapping, dColumn);
                        // Reset so the join keys are handled apart from the merge columns already
                        // processed.
                        fcList = new MirandaList<FactColumn>();
                        (ds as MergeJoinStep).JoinKeyColumnList.ForEach(f => { fcList.Add(f.Key); });
                        ApplyDomainToFactColumn(fcList, fcMapping, dColumn);
                        break;


                    case DataSetFactStepType.MergeUnion:
                        (ds as MergeUnionStep).MergeColumnList.ForEach(f => { fcList.Add(f.Key); });
                        ApplyDomainToFactColumn(fcList, fcMapping, dColumn);
                        break;

                    case DataSetFactStepType.Transform:
                        ApplyDomainToFactColumn((ds as TransformStep).Transformedcols, fcMapping, dColumn);
                        ApplyDomainToFactColumn((ds as TransformStep).OutputCols, fcMapping, dColumn);
                        break;

                    case DataSetFactStepType.Validate:
                        ApplyDomainToFactColumn((ds as ValidateStep).ValidateStepFactColumns, fcMapping, dColumn);
                        break;

                    case DataSetFactStepType.Filter:
                        ApplyDomainToFactColumn((ds as FilterStep).StepFactColumnList, fcMapping, dColumn);
                        break;
                    // Other step types hold no column list here and are left unchanged.
                    default:
                        break;

                }

            }

        }

        private static void ApplyDomainToFactColumn(MirandaList<FactColumn> fcList, FactColumn fcMapping, DomainColumn dColumn)
        {
            // Does nothing when no column in the list has the mapping column's GUID.
            if (fcList.findColumnByGuid(fcMapping.GUID) != null)
            {
                fcList.findColumnByGuid(fcMapping.GUID).MappedDomainColumn = dColumn;

            }

        }
        #endregion
        #region Remove/ mapping Step Dependancies
        public static void RemoveStepDependancies(this DataStep step)
        {
            // Only merge steps create a dependency on another dataset, so other step types are
            // ignored.
            if ((step.Type == DataSetFactStepType.MergeJoin) ||
                     (step.Type == DataSetFactStepType.MergeUnion))
            {
                step.ParentDataSet.RemoveDependencyOfDataSet((step as MergeStep).SecondaryDatasetFact, true);

            }
        }
        public static void ValidateSecDatasetMappedColumns(this MergeStep mStep, DataSetFact secDSF)
        {
            var missingFCs = new List<string>();
            foreach (KeyValuePair<FactColumn, FactColumn> keyPair in mStep.MergeColumnList)
            {
                // Entries whose secondary column is one of these two placeholder internal names
                // are not checked. Other entries need a column in secDSF with the same friendly
                // name and data type.
                if (keyPair.Value.InternalName != "UnselectedMergeColumn" && keyPair.Value.InternalName != "GlobalVariable")
                {
                    if (!secDSF.FactColumns.Any(f => (f.FriendlyName == keyPair.Value.FriendlyName && f.DataType == keyPair.Value.DataType)))
                    {
                        missingFCs.Add(keyPair.Value.FriendlyName);
                    }

                }
            }
            // Join keys are checked only for MergeJoin, and are added only if not already listed;
            // join keys are checked even when they carry the placeholder names.
            if (mStep.Type == DataSetFactStepType.MergeJoin)
            {
                foreach (KeyValuePair<FactColumn, FactColumn> keyPair in mStep.JoinKeyColumnList)
                {
                    if ((!secDSF.FactColumns.Any(f => (f.FriendlyName == keyPair.Value.FriendlyName && f.DataType == keyPair.Value.DataType))) && (!missingFCs.Contains(keyPair.Value.FriendlyName)))
                    {
                        missingFCs.Add(keyPair.Value.FriendlyName);
                    }
                }
            }
            if (missingFCs.Count > 0)
            {
                // Names are joined through joinListValues with a comma-and-newline separator. A
                // plain Exception is thrown, so callers must catch Exception to handle it.
                string errorMessage = $"The following required columns are missing from the secondary dataset {secDSF.FriendlyName} which are used for Merging. Please reconfigure this merge step.{Environment.NewLine}Columns:{missingFCs.joinListValues(",\n")}";
                throw new Exception(errorMessage);
            }
        }
        #endregion
    }
}
