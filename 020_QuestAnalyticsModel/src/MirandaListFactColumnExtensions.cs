/*
 * Static extension helpers over MirandaList<FactColumn>, plus a few over List and key/value pair
 * lists, that search, compare, clone, reorder and revalidate the columns of datasets and views.
 * Most lookups are linear scans that return the first match in list order, or null when nothing
 * matches. The larger routines (BindToColumnList, RepositionDisplayColumn, RemoveDisplayColumn,
 * AdjustReferencePointers) are built from these lookups. Display routines keep hierarchy members
 * next to their parent through DefragmentHierarhy and then renumber VisibleIndex through
 * ResetDisplayColumnVisibleIndex. Column event handlers are detached with ClearAllEvents and
 * reattached with SubcribeAllEvents around bulk property writes. Other routines rewrite
 * expressions after a dataset or global variable is renamed, or mark columns and datasets as
 * needing recalculation or refresh.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using MappingType = Quest.Analytics.Model.Enums.MappingType;
using Quest.Analytics.Utils;
using Quest.FastData;

namespace Quest.Analytics.Model
{
    public static class MirandaListFactColumnExtensions
    {
        /// <summary>
        /// This method will change the fact column formula with the changed dataset references
        /// </summary>
        public static void ChangeFactColumnSourceExpressionDataSetReference(this MirandaList<FactColumn> fcols, string oldref, string newref)
        {
            foreach (FactColumn fc in fcols)
            {
                // The formula that is searched is SourceExpression when it is set, and Expression
                // otherwise, so a column with only Expression filled in is still updated.
                string previousFormula = string.IsNullOrEmpty(fc.Properties.SourceExpression) ? fc.Expression : fc.Properties.SourceExpression;
                // The match is ordinal, case-sensitive and needs the square brackets. With oldref
                // "Sales" and newref "Orders", "[Sales] * 2" becomes "[Orders] * 2", while "Sales
                // * 2" and "[sales] * 2" are left unchanged.
                if (!string.IsNullOrEmpty(previousFormula) && previousFormula.Contains("[" + oldref + "]"))
                {
                    // Replace changes every occurrence of the bracketed oldref reference. The result is
                    // written to both the source expression and Expression, so the two stay equal.
                    fc.Properties.SourceExpression = fc.Expression = previousFormula.Replace("[" + oldref + "]", "[" + newref + "]");
                }
            }
        }

        /// <summary>
        /// Returns true when at least one column needs the value-rule grid column. That is a
        /// RuleMapped column with a non-empty rule list, or a ValueMapped column whose lookup table
        /// names a mapping dataset. A RuleMapped column with zero rules, or a ValueMapped column
        /// with an empty MappingDataSet, does not count.
        /// </summary>
        public static bool EnableValueRuleGridColumn(this MirandaList<FactColumn> factColumns)
        {
            if (factColumns.Any(v => v.RuleBase != null && v.RuleBase.Rules != null && v.RuleBase.Rules.Count != 0 && v.MappingType == MappingType.RuleMapped))
                return true;
            if (factColumns.Any(v => v.LookupTable != null && !(string.IsNullOrEmpty(v.LookupTable.MappingDataSet)) && v.MappingType == MappingType.ValueMapped))
                return true;
            return false;
        }

        /// <summary>
        /// Checks each selected column against the columns already registered in the workbook's
        /// in-memory database under other datasets. At the first data type clash it records the
        /// column in fcModifiedList and throws with a user-facing message. Returning normally means
        /// no clash was found.
        /// </summary>
        public static void ValidateFactColumnsAgainstIMDDB(this MirandaList<FactColumn> factColumns, string activeDatasetName, Workbook wb, ref MirandaList<FactColumn> fcModifiedList)
        {
            // The message is built only when a clash is found, because the method throws right
            // after building it.
            string exceptionMsg = string.Empty;

            foreach (FactColumn fc in factColumns.Where(f => f.IsSelected))
            {
                // Columns already in fcModifiedList, matched by InternalName, are skipped, so a
                // column reported by an earlier call is not reported again.
                if (fcModifiedList.Where(f => f.InternalName == fc.InternalName).Count() == 0)
                {
                    foreach (DataSetFact dataset in wb.DataSheet.DataSets.Keys)
                    {
                        // The dataset being edited is not compared with itself.
                        if (activeDatasetName == dataset.Name)
                            continue;

                        // Only datasets whose data is present in the database are compared: those
                        // that refreshed successfully, or that hold stale data there. Datasets
                        // that failed or were never refreshed are skipped.
                        if (dataset.RefreshStatus != RefreshStatus.RefreshedSuccessfully && dataset.RefreshStatus != RefreshStatus.StaleDataInIMDB)
                            continue;

                        // The lookup is by the column's database name within that dataset, so a
                        // clash needs the same IMDBColumnName in another dataset.
                        IMDBObject existingColumn = wb.IMDDB.GetRegisteredDBColumn(fc.IMDBColumnName, dataset.Name);

                        // Columns linked to a domain column are exempt. A clash also needs an
                        // existing registration with a different DataType.
                        if (fc.MappedDomainColumn == null && existingColumn != null && fc.DataType != existingColumn.DataType)
                        {
                            exceptionMsg = fc.FriendlyName + "\'s datatype conflicts with " + wb.GetDatasetFriendlyNameByName(existingColumn.DataSetName) + "." + fc.FriendlyName + "(" + existingColumn.DataType + "). Click No and rename the column or link it to a different domain";

                            if (fcModifiedList.Where(f => f.InternalName == fc.InternalName).Count() == 0)
                            {
                                // The column is added before the throw so that a caller catching
                                // the exception finds it in the list passed by reference. The
                                // throw stops the scan, so at most one column is added per call.
                                fcModifiedList.Add(fc);
                            }
                            throw new Exception(exceptionMsg);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For every step of every dataset in the workbook, finds the step's columns whose
        /// InternalName matches a column in fcList. It drops their registrations in the database,
        /// copies the new data type onto the step's column, and marks the dataset as failed and
        /// queued for refresh.
        /// </summary>
        public static void updateAllDatasetFactOnDatatypeChange(this MirandaList<FactColumn> fcList, Workbook CurrentWorkBook)
        {
            MirandaList<FactColumn> fcModified = new MirandaList<FactColumn>();

            foreach (DataSetFact ds in CurrentWorkBook.DataSheet.DataSets.Keys)
            {
                foreach (DataStep dataStep in ds.Steps)
                {
                    // Each step yields its own column list, and the columns are compared with
                    // fcList step by step.
                    fcModified = dataStep.GetFactColumnsBySteps();

                    foreach (FactColumn currentFC in fcList)
                    {
                        foreach (FactColumn modifiedFC in fcModified)
                        {
                            if (currentFC.InternalName == modifiedFC.InternalName)
                            {
                                // The old registration has to be dropped because it still carries
                                // the previous data type. It is looked up by the edited column's
                                // database name in this dataset.
                                IMDBObject existingColumn = CurrentWorkBook.IMDDB.GetRegisteredDBColumn(currentFC.IMDBColumnName, ds.Name);

                                if (existingColumn != null)
                                {
                                    existingColumn.Unregister();
                                }

                                // Merge steps also register a column named from the secondary
                                // dataset and the friendly name, normalised by
                                // CatalogGetValidName. That registration is dropped too.
                                if (dataStep is MergeStep)
                                {
                                    string internalName = CurrentWorkBook.IMDDB.CatalogGetValidName(dataStep.SecondaryDatasetName + ":" + currentFC.FriendlyName);
                                    existingColumn = CurrentWorkBook.IMDDB.GetRegisteredDBColumn(internalName, ds.Name);
                                    if (existingColumn != null)
                                    {
                                        existingColumn.Unregister();
                                    }
                                }

                                // The type is written both to the typed property and, as text, to
                                // Properties, so the two stay equal.
                                modifiedFC.DataType = currentFC.DataType;
                                modifiedFC.Properties.DataType = currentFC.DataType.ToString();
                                // The dataset is marked as failed, with this error text, and the
                                // step as not refreshed, so the new type is applied on the next
                                // refresh.
                                ds.RefreshStatus = RefreshStatus.FailedToRefresh;
                                ds.RefreshError = "Data type Changed";
                                dataStep.IsRefreshed = false;
                                // The dataset is queued only once. Queued datasets are matched by
                                // Name, not by reference.
                                if (!CurrentWorkBook.dataSetToRefresh.Any(f => f.Name == ds.Name))
                                {
                                    CurrentWorkBook.dataSetToRefresh.Add(ds);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Renames every column whose friendly name clashes with a keyword, a date component name
        /// or a "G-" name, as decided by IsColumnNameValid. The name is made unique among the names
        /// already in the list, and the dependent names and the source expression are updated to
        /// match.
        /// </summary>
        public static void ValidateFCNameAgainstKayWords(this MirandaList<FactColumn> factColumns, bool changeInternalName)
        {
            // Snapshots of the current names. New names are appended as columns are renamed, so a
            // later rename also avoids names given earlier in the same pass.
            List<string> ColumnNames = factColumns.Select(fcCol => fcCol.FriendlyName).ToList<string>();
            List<string> ColumnInternalName = factColumns.Select(fcCol => fcCol.InternalName).ToList<string>();
            //Get All FC Name and Internal Name

            foreach (FactColumn fci in factColumns)
            {
                // IsColumnNameValid returns true when the name clashes, so this branch runs only
                // for names that need changing.
                if (IsColumnNameValid(factColumns, fci.FriendlyName, fci.DataType) == true)
                {
                    // The replacement comes from getNextUniqueName over every name seen so far,
                    // with "Column" passed as its second argument.
                    fci.FriendlyName = ColumnNames.getNextUniqueName(fci.FriendlyName, "Column");
                    ColumnNames.Add(fci.FriendlyName);
                    fci.Name = fci.FriendlyName;

                    // The internal name is regenerated only when the caller asks for it. The
                    // internal name, new or kept, is still added to the list so later columns
                    // avoid it.
                    if (changeInternalName)
                    {
                        fci.InternalName = ColumnInternalName.getValidColumnName(fci.FriendlyName);
                    }
                    ColumnInternalName.Add(fci.InternalName);
                    // ColumnName and SourceExpression are reset to refer to the new name. Any
                    // formula previously held in SourceExpression is replaced by the plain
                    // reference "[NewName]".
                    fci.Properties.ColumnName = fci.Name;
                    fci.Properties.SourceExpression = "[" + fci.Name + "]";

                }
            }
        }

        /// <summary>
        /// Returns true when the given friendly name clashes, and false when it can be used. The
        /// checks are, in order: a keyword, a date component name derived from a column, a "G-"
        /// prefixed column name, and, for Date or Time candidates, a name whose date components
        /// would collide with an existing column. All comparisons ignore case.
        /// </summary>
        public static bool IsColumnNameValid(this MirandaList<FactColumn> factColumns, string strColumnFriendlyName, DataType dt)
        {

            List<string> strKeyWords = Constants.KeyWords;
            //Check for keywords
            foreach (string strKeyWord in strKeyWords)
            {
                // The keyword check ignores case but does not trim, unlike the later checks.
                if (strColumnFriendlyName.ToUpper() == strKeyWord.ToUpper())
                {
                    return true;
                }
            }

            //Check for Date Components
            foreach (FactColumn fc in factColumns)
            {
                // This check applies to every Date column, and to every column when the
                // candidate's type is Time. With a date component "X", a Date column "Order" makes
                // the candidate "Order X" clash.
                if (fc.DataType == DataType.Date || dt == DataType.Time)
                {
                    foreach (string strDateComponent in Constants.DateComponents)
                    {
                        if (((fc.FriendlyName + " " + strDateComponent).Trim().ToUpper()) == strColumnFriendlyName.Trim().ToUpper())
                        {
                            return true;
                        }
                    }
                }
            }

            foreach (FactColumn fc in factColumns)
            {
                // A column named "Region" makes the candidate "g-region" clash, because both sides
                // are trimmed and upper-cased.
                if (("G-" + fc.FriendlyName).Trim().ToUpper() == strColumnFriendlyName.Trim().ToUpper())
                {
                    return true;
                }
            }

            // This is the reverse direction. A Date or Time candidate "Order" clashes when some
            // column is already named "Order X" for a date component "X", because the candidate's
            // own component names would repeat it.
            if (dt == DataType.Date || dt == DataType.Time)
            {
                foreach (FactColumn fc in factColumns)
                {
                    foreach (string strDateComponent in Constants.DateComponents)
                    {
                        if (((strColumnFriendlyName + " " + strDateComponent).Trim().ToUpper()) == fc.FriendlyName.Trim().ToUpper())
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public static bool EnableDomainGridColumn(this MirandaList<FactColumn> factColumns)
        {
            // True when any column is linked to a domain column. An empty list gives false.
            return factColumns.Any(v => v.MappedDomainColumn != null);
        }

        public static bool EnableExpressionGridColumn(this MirandaList<FactColumn> factColumns)
        {
            // Counts calculated columns, and columns that use an expression other than their own
            // plain reference. A column "Qty" whose expression is "[Qty]" does not count, but one
            // with "[Qty] * 2" does.
            return factColumns.Any(v => (v.IsCalculatedColumn == true || ((v.Properties.UseExpression) && v.Expression != "[" + v.Name + "]")));
        }

        /// <summary>
        /// Builds a new list, in the same order, that holds each column's Clone(). The input list
        /// is not changed.
        /// </summary>
        public static MirandaList<FactColumn> CloneCopy(this MirandaList<FactColumn> l)
        {
            MirandaList<FactColumn> rt = new MirandaList<FactColumn>();

            foreach (FactColumn fc in l)
            {
                rt.Add(fc.Clone() as Analytics.Model.FactColumn);
            }
            return rt;
        }

        /// <summary>
        /// Replaces the contents of original with clones of source. original and source must be
        /// different lists. With the same list passed twice, Clear empties it before the loop reads
        /// it, and the result is empty.
        /// </summary>
        public static void Copy(this MirandaList<FactColumn> original, MirandaList<FactColumn> source)
        {
            original.Clear();

            foreach (FactColumn fc in source)
            {
                original.Add(fc.Clone() as Analytics.Model.FactColumn);
            }
        }

        /// <summary>
        /// Detaches every column's event handlers. It is paired with SubscribeColumnEvents around
        /// bulk changes.
        /// </summary>
        public static void ClearColumnEvents(this MirandaList<FactColumn> list)
        {
            foreach (FactColumn fc in list)
            {
                fc.ClearAllEvents();
            }
        }

        public static void SubscribeColumnEvents(this MirandaList<FactColumn> list)
        {
            foreach (FactColumn fc in list)
            {
                fc.SubcribeAllEvents();
            }
        }

        /// <summary>
        /// Returns the first column whose GUID equals guidToSearch, or null. When several entries
        /// share a GUID, only the first is ever returned.
        /// </summary>
        public static FactColumn FindByGUID(this MirandaList<FactColumn> fcList, Guid guidToSearch)
        {
            FactColumn fctemp = fcList.FirstOrDefault(fc => fc.GUID.Equals(guidToSearch));

            return fctemp;
        }

        /// <summary>
        /// A null column gives null instead of failing on its GUID.
        /// </summary>
        public static FactColumn FindByGUID(this MirandaList<FactColumn> fcList, FactColumn fcToSearch)
        {
            if (fcToSearch != null)
            {
                return FindByGUID(fcList, fcToSearch.GUID);
            }
            return null;
        }

        /// <summary>
        /// Returns true only when the two lists hold the same columns by GUID and none is modified.
        /// It checks additions, modifications and deletions in that order and stops at the first
        /// one found. The clone lists built by the helpers are only counted.
        /// </summary>
        public static bool Compare(this MirandaList<FactColumn> l, MirandaList<FactColumn> l2)
        {
            if (CompareDetectAddedForViewUpdate(l, l2))
                return false;

            if (CompareDetectModifiedForViewUpdate(l, l2))
                return false;

            if (CompareGetDeletedForViewUpdate(l, l2).Count > 0)
                return false;
            return true;
        }

        public static bool CompareDetectAddedForViewUpdate(this MirandaList<FactColumn> l, MirandaList<FactColumn> l2)
        {
            return CompareGetAddedForViewUpdate(l, l2).Count > 0;
        }

        public static bool CompareDetectModifiedForViewUpdate(this MirandaList<FactColumn> l, MirandaList<FactColumn> l2)
        {
            return CompareGetModifiedForViewUpdate(l, l2).Count > 0;
        }

        /// <summary>
        /// Added columns are those in l2 whose GUID is not found in l. They are returned as clones,
        /// in l2 order.
        /// </summary>
        public static MirandaList<FactColumn> CompareGetAddedForViewUpdate(this MirandaList<FactColumn> l, MirandaList<FactColumn> l2)
        {
            MirandaList<FactColumn> rt = new MirandaList<FactColumn>();


            foreach (FactColumn fc in l2)
            {
                FactColumn fcfound = l.FindByGUID(fc);
                if (fcfound == null)
                {
                    // this is an added column 
                    rt.Add(fc.Clone() as Analytics.Model.FactColumn);
                }
            }
            return rt;
        }

        /// <summary>
        /// Deleted columns are those in l whose GUID is not found in l2. Only columns with CalcType
        /// None or TransposeColumn are considered, so other calculated columns missing from l2 are
        /// not reported.
        /// </summary>
        public static MirandaList<FactColumn> CompareGetDeletedForViewUpdate(this MirandaList<FactColumn> l, MirandaList<FactColumn> l2)
        {
            MirandaList<FactColumn> rt = new MirandaList<FactColumn>();

            foreach (FactColumn fc in l)
            {
                if (fc.CalcType == CalculationTypes.None || fc.CalcType == CalculationTypes.TransposeColumn || fc.CalcType == CalculationTypes.None)
                {
                    FactColumn fcfound = l2.FindByGUID(fc);
                    if (fcfound == null)
                    {
                        // this is an deleted column 
                        rt.Add(fc.Clone() as Analytics.Model.FactColumn);
                    }
                }
            }
            return rt;
        }

        /// <summary>
        /// A column counts as modified when its GUID is in both lists and CompareIsModified reports
        /// a difference. The clone returned is of the l2 version, the new state.
        /// </summary>
        public static MirandaList<FactColumn> CompareGetModifiedForViewUpdate(this MirandaList<FactColumn> l, MirandaList<FactColumn> l2)
        {
            MirandaList<FactColumn> rt = new MirandaList<FactColumn>();


            foreach (FactColumn fc in l)
            {
                FactColumn fcfound = l2.FindByGUID(fc);
                if (fcfound != null)
                {
                    if (fc.CompareIsModified(fcfound))
                        rt.Add(fcfound.Clone() as Analytics.Model.FactColumn);
                }
            }
            return rt;
        }

        /// <summary>
        /// This method matches if passed fc is present in the list and return by priority :
        /// 1. If checkAggregate is true, matching GUID, Aggregate and ParentFactName, otherwise matching GUID
        /// 2. If not MDV, a column with the same FriendlyName from another dataset
        /// 3. If not MDV, a column with the same InternalName where exactly one of the two belongs to the shared dataset
        /// </summary>
        public static FactColumn FindSelectedFactColumnForViews(this MirandaList<FactColumn> selectedColumnsList, FactColumn fc, bool checkAggregate, bool IsMDV)
        {
            // The first step uses an exact match on GUID, Aggregate and ParentFactName when
            // aggregates matter, and on GUID alone otherwise. For an MDV this is the only step.
            FactColumn fcSearch = null;
            if (checkAggregate)
            {
                fcSearch = selectedColumnsList.FindByGUIDANDAggType(fc);
            }
            else
            {
                fcSearch = selectedColumnsList.FindByGUID(fc.GUID);
            }

            if (!IsMDV)
            {
                if (fcSearch == null)
                {
                    // The friendly-name fallback compares with Equals, so it is case-sensitive. It
                    // also requires a different parent dataset, so a column never matches another
                    // column of its own dataset here.
                    fcSearch = selectedColumnsList.Find
                    (
                        (FactColumn fcSearch2) =>
                        {
                            return fc.FriendlyName.Equals(fcSearch2.FriendlyName) && fc.ParentFactName != fcSearch2.ParentFactName;
                        }
                    );
                }

                if (fcSearch == null)
                {
                    fcSearch = selectedColumnsList.Find
                   (
                       (FactColumn fcSearch2) =>
                       { return fc.InternalName.Equals(fcSearch2.InternalName) && ((fc.ParentFactName == "Shared") ^ (fcSearch2.ParentFactName == "Shared")); }
                   );
                }
            }

            return fcSearch;
        }

        /// <summary>
        /// Delegates to the string overload, which matches friendly names regardless of case.
        /// </summary>
        public static FactColumn FindByFriendlyName(this MirandaList<FactColumn> fcList, FactColumn fcToSearch)
        {
            return FindByFriendlyName(fcList, fcToSearch.FriendlyName);
        }

        public static FactColumn FindByFriendlyNameWithParentFactName(this MirandaList<FactColumn> fcList, FactColumn fcToSearch)
        {
            // Both FriendlyName and ParentFactName must match, regardless of case. Entries with a
            // null FriendlyName are skipped, but ParentFactName is upper-cased on every entry that
            // reaches that test, and on the searched column.
            FactColumn fctemp = fcList.FirstOrDefault(fc => (fc.FriendlyName != null && fc.FriendlyName.ToUpper() == fcToSearch.FriendlyName.ToUpper() && fc.ParentFactName.ToUpper() == fcToSearch.ParentFactName.ToUpper()));
            return fctemp;
        }

        public static FactColumn FindByFriendlyName(this MirandaList<FactColumn> fcList, string FriendlyNameToSearch)
        {
            // Entries with a null FriendlyName are skipped. Both sides are upper-cased, so "sales"
            // finds "Sales".
            FactColumn fctemp = fcList.FirstOrDefault(fc => (fc.FriendlyName != null && fc.FriendlyName.ToUpper() == FriendlyNameToSearch.ToUpper()));

            return fctemp;
        }

        public static FactColumn FindByFriendlyNameCaseInsensitive(this MirandaList<FactColumn> fcList, string FriendlyNameToSearch)
        {
            // Uses plain == string equality, so "sales" does not find "Sales", unlike
            // FindByFriendlyName.
            FactColumn fctemp = fcList.FirstOrDefault(fc => (fc.FriendlyName == FriendlyNameToSearch));

            return fctemp;
        }

        /// <summary>
        /// Matches the trimmed, upper-cased name against the DateInternalName of Date and Time
        /// columns, against InternalName or FriendlyName, or against the composite
        /// "INTERNAL_AGGREGATE_DATE". For example, internal name "amt" with an aggregate named A
        /// matches "AMT_A_DATE". A null name throws on Trim.
        /// </summary>
        public static FactColumn findColumnByName(this MirandaList<FactColumn> x, string aName)
        {
            aName = aName.Trim().ToUpper();
            FactColumn fc = null;
            var q = from FactColumn f in x
                    where ((f.DataType == DataType.Date || f.DataType == DataType.Time) && f.DateInternalName.ToUpper() == aName) ||
                    (f.InternalName.ToUpper() == aName ||
                    f.FriendlyName.ToUpper() == aName ||
                    f.InternalName.ToUpper() + "_" + f.Aggregate.ToString().ToUpper() + "_" + DateOptionView.Date.ToString().ToUpper() == aName)
                    select f;

            // The first match in list order is returned, and null when nothing matches.
            if (q.Count() > 0)
            {
                fc = q.First() as FactColumn;
            }

            return fc;
        }
        /// <summary>
        /// To FindByDisplayName
        /// </summary>
        /// <param name="fcList">List to search</param>
        /// <param name="fcToSearch">FactColumn to search</param>
        /// <returns>FactColumn</returns>
        public static FactColumn FindByDisplayName(this MirandaList<FactColumn> fcList, FactColumn fcToSearch)
        {
            return FindByDisplayName(fcList, fcToSearch.DisplayName);
        }

        /// <summary>
        /// To find First FactColumn by DisplayName or FriendlyName
        /// </summary>
        /// <param name="fcList">List to search</param>
        /// <param name="DisplayNameToSearch">DisplayName to search</param>
        /// <param name="FriendlyNameToSearch">FriendlyName to search</param>
        /// <returns>FactColumn</returns>
        public static FactColumn FindByDisplayNameORFriendlyName(this MirandaList<FactColumn> fcList, string DisplayNameToSearch, string FriendlyNameToSearch)
        {
            // A column matches when either its display name or its friendly name matches,
            // regardless of case. Both names must be non-null on every entry checked.
            FactColumn fctemp = fcList.FirstOrDefault(fc => (fc.DisplayName.ToUpper() == DisplayNameToSearch.ToUpper() || fc.FriendlyName.ToUpper() == FriendlyNameToSearch.ToUpper()));

            return fctemp;
        }

        /// <summary>
        /// To find First FactColumn by DisplayName or FriendlyName, ParentFactName and Aggregate
        /// </summary>
        /// <param name="fcList">List to search</param>
        /// <param name="fcToSearh">FactColumn object</param>
        /// <returns>FactColumn</returns>
        public static FactColumn FindByDisplayNameORFriendlyNameANDParentFactName(this MirandaList<FactColumn> fcList, FactColumn fcToSearh)
        {
            // One of the two names must match, regardless of case, and the parent dataset and
            // aggregate must match as well. This is the broadest lookup that still keeps dataset
            // and aggregate apart.
            FactColumn fctemp = fcList.FirstOrDefault(fc => ((fc.DisplayName.ToUpper() == fcToSearh.DisplayName.ToUpper() || fc.FriendlyName.ToUpper() == fcToSearh.FriendlyName.ToUpper()) && fc.ParentFactName.ToUpper() == fcToSearh.ParentFactName.ToUpper() && fc.Aggregate == fcToSearh.Aggregate));

            return fctemp;
        }

        /// <summary>
        /// To find First FactColumn by DislayName
        /// </summary>
        /// <param name="fcList">List to search</param>
        /// <param name="DisplayNameToSearch">DislayName to search</param>
        /// <returns>FactColumn</returns>
        public static FactColumn FindByDisplayName(this MirandaList<FactColumn> fcList, string DisplayNameToSearch)
        {
            // Compares display names regardless of case. Entries are expected to have a non-null
            // DisplayName.
            FactColumn fctemp = fcList.FirstOrDefault(fc => (fc.DisplayName.ToUpper() == DisplayNameToSearch.ToUpper()));
            return fctemp;
        }

        public static FactColumn FindByGUIDANDAggType(this MirandaList<FactColumn> fcList, FactColumn fcToSearch)
        {
            // GUID, Aggregate and ParentFactName must all match exactly. Together they identify
            // one displayed column, because the same source column can appear once per aggregate
            // and per dataset.
            FactColumn fctemp = fcList.FirstOrDefault(fc => (fc.GUID.Equals(fcToSearch.GUID) && fc.Aggregate == fcToSearch.Aggregate && fc.ParentFactName == fcToSearch.ParentFactName));

            return fctemp;
        }

        public static FactColumn FindByGUIDANDDateViewOption(this MirandaList<FactColumn> fcList, FactColumn fcToSearch)
        {
            // Distinguishes the date views of the same column, which share a GUID.
            FactColumn fctemp = fcList.FirstOrDefault(fc => (fc.GUID.Equals(fcToSearch.GUID) && fc.DateViewOption == fcToSearch.DateViewOption));

            return fctemp;
        }

        public static FactColumn FindByGUIDANDParentFactName(this MirandaList<FactColumn> fcList, FactColumn fcToSearch)
        {
            // Matches by GUID within one parent dataset. The dataset name is compared regardless
            // of case.
            FactColumn fctemp = fcList.FirstOrDefault(fc => (fc.GUID.Equals(fcToSearch.GUID) && fc.ParentFactName.ToUpper() == fcToSearch.ParentFactName.ToUpper()));

            return fctemp;
        }

        public static FactColumn FindByName(this MirandaList<FactColumn> fcList, FactColumn fcToSearch)
        {
            // Compares Name regardless of case. Every entry's Name and the searched column's Name
            // must be non-null.
            FactColumn fctemp = fcList.FirstOrDefault(fc => fc.Name.ToUpper() == fcToSearch.Name.ToUpper());

            return fctemp;
        }

        public static FactColumn FindByDomainName(this MirandaList<FactColumn> fcList, string domainName)
        {
            FactColumn fctemp = null;

            foreach (FactColumn fc in fcList)
            {
                // Compares the linked domain column's ColumnName exactly. Columns without a domain
                // link are skipped.
                if (fc.MappedDomainColumn != null && fc.MappedDomainColumn.Properties.ColumnName == domainName)
                {
                    return fc;
                }
            }
            return fctemp;
        }

        public static FactColumn FindByDomainGuid(this MirandaList<FactColumn> fcList, Guid domainColumnGuid)
        {
            FactColumn fctemp = null;

            foreach (FactColumn fc in fcList)
            {
                // Only columns linked to a domain column can match. The first one linked to the
                // given domain column GUID is returned.
                if (fc.MappedDomainColumn != null)
                {
                    if (fc.MappedDomainColumn.GUID.Equals(domainColumnGuid))
                    {
                        return fc;
                    }
                }
            }
            return fctemp;
        }

        public static FactColumn FindByNameORInternalName(this MirandaList<FactColumn> fcList, string fcName, string fcInternalName)
        {
            // Either Name or InternalName may match, regardless of case. Both arguments must be
            // non-null.
            FactColumn fctemp = fcList.FirstOrDefault(fc => (fc.Name.ToUpper() == fcName.ToUpper() || fc.InternalName.ToUpper() == fcInternalName.ToUpper()));

            return fctemp;
        }

        public static FactColumn FindByIMDBColumnName(this MirandaList<FactColumn> fcList, string imdbColumnName)
        {
            // Exact, case-sensitive match on the database column name.
            FactColumn fctemp = fcList.FirstOrDefault(fc => (fc.IMDBColumnName == imdbColumnName));

            return fctemp;
        }

        public static FactColumn FindByInternalNameANDANDParentFactName(this MirandaList<FactColumn> fcList, FactColumn fcToSearch)
        {
            FactColumn fctemp = null;


            if (fcToSearch != null)
            {
                // Besides InternalName and ParentFactName, which are compared regardless of case,
                // CalcType must match exactly. A null search column gives null.
                fctemp = fcList.FirstOrDefault(fc => (
                    fc.InternalName.ToUpper() == fcToSearch.InternalName.ToUpper() &&
                    fc.CalcType == fcToSearch.CalcType &&
                    fc.ParentFactName.ToUpper() == fcToSearch.ParentFactName.ToUpper()));

            }
            return fctemp;
        }

        public static FactColumn FindByInternalNameANDDateViewOptionANDParentFactName(this MirandaList<FactColumn> fcList, FactColumn fcToSearch)
        {
            FactColumn fctemp = null;


            if (fcToSearch != null)
            {
                // Adds DateViewOption to the keys of the previous lookup, so that date views of
                // one hierarchy can be told apart.
                fctemp = fcList.FirstOrDefault(fc => (
                    fc.InternalName.ToUpper() == fcToSearch.InternalName.ToUpper() &&
                    fc.DateViewOption == fcToSearch.DateViewOption &&
                    fc.CalcType == fcToSearch.CalcType &&
                    fc.ParentFactName.ToUpper() == fcToSearch.ParentFactName.ToUpper()));

            }
            return fctemp;
        }

        public static FactColumn FindByInternalNameANDDateViewOption(this MirandaList<FactColumn> fcList, string fcInternalName, DateOptionView DateViewOption, CalculationTypes CalcType)
        {
            // Same keys as the previous lookup, passed as separate values, without the parent
            // dataset.
            FactColumn fctemp = fcList.FirstOrDefault(fc => (fc.InternalName.ToUpper() == fcInternalName.ToUpper() && fc.DateViewOption == DateViewOption && fc.CalcType == CalcType));

            return fctemp;
        }

        public static FactColumn FindByFriendlyNameANDGUID(this MirandaList<FactColumn> fcList, string fcFriendlyName, FactColumn fcToSearch)
        {
            foreach (FactColumn fc in fcList)
            {
                // Matches on the GUID and FriendlyName of fcToSearch, exactly. A null fcToSearch
                // never matches, so the result is null.
                if (fcToSearch != null && fc.GUID == fcToSearch.GUID && fc.FriendlyName == fcToSearch.FriendlyName)
                {
                    return fc;
                }
            }
            return null;
        }

        public static FactColumn FindByFriendlyNameANDAggTypeANDGUID(this MirandaList<FactColumn> fcList, string fcFriendlyName, FactColumn fcToSearch)
        {
            foreach (FactColumn fc in fcList)
            {
                // Adds Aggregate to the previous match. RemoveDisplayColumnForCalculated uses it
                // to find one displayed calculated column.
                if (fcToSearch != null && fc.GUID == fcToSearch.GUID && fc.Aggregate == fcToSearch.Aggregate && fc.FriendlyName == fcToSearch.FriendlyName)
                {
                    return fc;
                }
            }
            return null;
        }

        public static List<FactColumn> GetMatchingColumnsByGuidAndGroupRootGuid(this MirandaList<FactColumn> fcList, FactColumn fcToSearch)
        {
            // Returns the column itself and every column whose GroupRootGuid is its GUID, which is
            // the whole group rooted at it, in list order.
            List<FactColumn> fctemp = fcList.Where(f => ((f.GUID.Equals(fcToSearch.GUID) || f.GroupRootGuid.Equals(fcToSearch.GUID)))).ToList<FactColumn>();

            return fctemp;
        }

        /// <summary>
        /// Flattens the list so each Date or Time column is followed directly by its
        /// DateComponents. For example, [A (date, parts A1 and A2), B] gives [A, A1, A2, B]. The
        /// input list is not changed.
        /// </summary>
        public static MirandaList<FactColumn> GetFactColumnsIncludingDateComponents(this MirandaList<FactColumn> fcInputList)
        {
            MirandaList<FactColumn> fctemp = new MirandaList<Analytics.Model.FactColumn>();

            foreach (FactColumn fc in fcInputList)
            {
                if (fc.DataType == DataType.Date || fc.DataType == DataType.Time)
                {
                    fctemp.Add(fc);
                    foreach (FactColumn dateFC in fc.DateComponents)
                    {
                        fctemp.Add(dateFC);
                    }
                }
                else
                {
                    fctemp.Add(fc);
                }
            }
            return fctemp;
        }

        public static List<TransposeFactColumn> GetPairTranseposeColumns(this MirandaList<FactColumn> factColumns, Guid guid)
        {
            // Of the transpose columns, returns those whose TransposePairGuid equals the given
            // guid.
            return factColumns.GetAllTranseposeColumns().FindAll(v => v.TransposePairGuid.Equals(guid));
        }

        public static MirandaList<FactColumn> GetSourceColumnsOfTransopeColumn(this MirandaList<FactColumn> factColumns, List<Guid> sourceGuids)
        {
            var findedColumns = new MirandaList<FactColumn>();

            // Results follow the order of sourceGuids. GUIDs with no column are skipped, and a
            // GUID given twice yields the column twice.
            foreach (Guid guid in sourceGuids)
            {
                if (factColumns.Any(v => v.GUID.Equals(guid)))
                    findedColumns.Add(factColumns.findColumnByGuid(guid));
            }
            return findedColumns;
        }

        public static List<TransposeFactColumn> GetAllTranseposeColumns(this MirandaList<FactColumn> factColumns)
        {
            // Selects columns by CalcType TransposeColumn and casts each one with as.
            return factColumns.Where(f => f.CalcType == CalculationTypes.TransposeColumn).Select(f => f as TransposeFactColumn).ToList();
        }

        public static FactColumn findColumnByNameForDate(this List<FactColumn> x, string factColumnName)
        {
            // Date and Time columns match on Name, and every column matches on InternalName. Both
            // comparisons ignore case after the argument is trimmed.
            factColumnName = factColumnName.Trim().ToUpper();
            FactColumn fc = null;
            var q = from FactColumn f in x
                    where ((f.DataType == DataType.Date || f.DataType == DataType.Time) && f.Name.ToUpper() == factColumnName) || (f.InternalName.ToUpper() == factColumnName)
                    select f;

            if (q.Count() > 0)
            {
                fc = q.First() as FactColumn;
            }

            return fc;
        }

        public static FactColumn findColumnByGuid(this List<FactColumn> x, Guid fcGuid)
        {
            // Returns the first column with the given GUID, or null.
            FactColumn fc = null;
            var q = from FactColumn f in x
                    where f.GUID == fcGuid
                    select f;

            if (q.Count() > 0)
            {
                fc = q.First() as FactColumn;
            }

            return fc;
        }

        public static MirandaList<FactColumn> getDateComponents(this MirandaList<FactColumn> dateComponentsColumns)
        {
            // Visits only even indexes (0, 2, 4, …) and never touches the last element. With 5
            // entries it changes indexes 0 and 2, and index 4 is skipped because it is last. A
            // visited column with an aggregate is replaced in the passed list by a clone with
            // Aggregate None, and that same list is returned.
            for (int i = 0; i < dateComponentsColumns.Count; i++, i++)
            {
                FactColumn fc = dateComponentsColumns[i];

                if (fc.Aggregate != AggregateType.None && i + 1 != dateComponentsColumns.Count)
                {
                    var cloneFC = (FactColumn)fc.Clone();
                    cloneFC.Aggregate = AggregateType.None;
                    dateComponentsColumns[i] = cloneFC;
                }
            }

            return dateComponentsColumns;
        }

        public static string GetDSNameForCountOfRows(this MirandaList<FactColumn> fcColumns)
        {
            string datasetName = string.Empty;

            // An empty list gives an empty name. Otherwise the first column's dataset is the
            // candidate.
            if (fcColumns != null && fcColumns.Count > 0)
            {
                datasetName = fcColumns[0].ParentFactName;
            }

            foreach (FactColumn fc in fcColumns)
            {
                if (fc.ParentFactName != datasetName)
                {
                    // Any column from a different dataset makes the result "Shared". For example,
                    // columns from "A", "A" and "B" give "Shared".
                    datasetName = "Shared";
                    break;
                }
            }

            return datasetName;
        }

        public static ValueGroupFactColumn FindGroupValueColumn(this MirandaList<FactColumn> fcList, Guid sourceColumnGuid)
        {
            // OfType skips columns that are not ValueGroupFactColumn, so the cast inside the
            // predicate is safe to read.
            ValueGroupFactColumn fctemp = fcList.OfType<ValueGroupFactColumn>().FirstOrDefault
            (
                fc =>
                {
                    return (fc.CalcType == CalculationTypes.ValueGroupColumn && fc.SourceColumnGuid.Equals(sourceColumnGuid));
                }
            );

            return fctemp;
        }

        public static FactColumn FindDateComponentByGroupRootGUID(this MirandaList<FactColumn> fcList, Guid sourceColumnGuid)
        {
            // Finds the first Date or Time member of the group rooted at the given GUID.
            FactColumn fctemp = fcList.FirstOrDefault
                (
                    f => f.GroupRootGuid == sourceColumnGuid && (f.DataType == DataType.Date || f.DataType == DataType.Time)
                );

            return fctemp;
        }

        public static FactColumn findColumnByName(this List<FactColumn> x, string factColumnName)
        {
            // Same matching as findColumnByNameForDate, except that Date and Time columns are
            // matched on DateInternalName instead of Name.
            factColumnName = factColumnName.Trim().ToUpper();
            FactColumn fc = null;
            var q = from FactColumn f in x
                    where ((f.DataType == DataType.Date || f.DataType == DataType.Time) && f.DateInternalName.ToUpper() == factColumnName) || (f.InternalName.ToUpper() == factColumnName)
                    select f;

            if (q.Any())
            {
                fc = q.First() as FactColumn;
            }

            return fc;
        }

        public static bool hasInvalidColumn(this MirandaList<FactColumn> x)
        {
            // True when at least one column has IsValid false. An empty list gives false.
            var q = from FactColumn fc in x
                    where fc.IsValid == false
                    select fc;
            return q.Any();
        }

        /// <summary>
        /// Clones every column into a new list. Clones may still point at the source list's objects
        /// through their hierarchy links. Passing true relinks them to the clones in the new list.
        /// </summary>
        public static MirandaList<FactColumn> Clone(this MirandaList<FactColumn> list, bool adjustHierarchyReferences)
        {
            MirandaList<FactColumn> l = new MirandaList<FactColumn>();
            foreach (FactColumn fc in list)
            {
                l.Add((FactColumn)fc.Clone());
            }

            if (adjustHierarchyReferences)
            {
                AdjustReferencePointers(l);
            }
            return l;
        }

        public static void DefragmentHierarhy(this MirandaList<FactColumn> list)
        {
            MirandaList<FactColumn> tempList = new MirandaList<FactColumn>();
            // The loop works on a snapshot because list is reordered inside it. The snapshot keeps
            // the original order and count.
            tempList.AddRange(list.ToArray());

            for (int i = 0; i < tempList.Count; i++)
            {
                if (tempList[i].IsGroupMember == true)
                {
                    // A member whose parent is in the list is moved to sit directly after that
                    // parent.
                    FactColumn parentFactColumn = list.FindByGUID(tempList[i].HierarchyParent);

                    if (parentFactColumn != null)
                    {
                        int parentNdx = list.IndexOf(parentFactColumn);
                        int fcNdx = list.IndexOf(tempList[i]);

                        if (fcNdx != parentNdx + 1)
                        {
                            list.Remove(tempList[i]);
                            // The parent's index is read again after the removal, because removing
                            // an entry in front of it shifts it down by one. For example, [P, X,
                            // C] with C's parent P becomes [P, C, X].
                            parentNdx = list.IndexOf(parentFactColumn);
                            list.Insert(parentNdx + 1, tempList[i]);
                        }
                    }
                    else
                    {
                        // When the parent is not in the list, this member is treated as the top,
                        // and its next hierarchy column is pulled to sit directly after it.
                        FactColumn childFactColumn = list.FindByGUID(tempList[i].NextHierarchyColumn);
                        if (childFactColumn != null)
                        {
                            int childNdx = list.IndexOf(childFactColumn);
                            int fcNdx = list.IndexOf(tempList[i]);
                            if (fcNdx != childNdx - 1)
                            {
                                list.Remove(childFactColumn);
                                fcNdx = list.IndexOf(tempList[i]);
                                list.Insert(fcNdx + 1, childFactColumn);

                            }
                        }
                    }
                }
            }
        }

        public static void AdjustReferencePointers(this MirandaList<FactColumn> list)
        {
            // Handlers are detached so that the property writes below fire no events. The finally
            // block reattaches them even if a lookup throws.
            list.ClearColumnEvents();

            try
            {
                var hierarchyFC = from FactColumn fact in list.Cast<FactColumn>()
                                  where fact.IsGroupMember == true
                                  select fact;

                foreach (FactColumn fc in hierarchyFC)
                {
                    // Each link is replaced by the column with the same GUID in this list. After
                    // cloning, the links then point at the clones instead of at the originals.
                    // Links with no match are left as they were.
                    FactColumn FCParent = list.FindByGUID(fc.HierarchyParent);
                    if (FCParent != null)
                    {
                        fc.HierarchyParent = FCParent;
                    }

                    FactColumn FCChild = list.FindByGUID(fc.NextHierarchyColumn);
                    if (FCChild != null)
                    {
                        fc.NextHierarchyColumn = FCChild;
                    }
                }

            }
            finally
            {
                list.SubscribeColumnEvents();
            }
        }

        public static void ResetDisplayColumnVisibleIndex(this MirandaList<FactColumn> list)
        {
            // Visible columns get 0, 1, 2, … in list order, and hidden ones get -1. For example,
            // [visible, hidden, visible] gives 0, -1, 1.
            Int16 index = 0;

            for (int i = 0; i < list.Count; i++)
            {
                FactColumn fci = list[i];
                // Handlers are detached per column so that setting VisibleIndex fires no events.
                // They are reattached in the finally block.
                fci.ClearAllEvents();
                try
                {
                    if (fci.IsVisible == true)
                    {
                        fci.VisibleIndex = Convert.ToInt16(index);
                        index += 1;
                    }
                    else
                    {
                        fci.VisibleIndex = -1;
                    }
                }
                finally
                {
                    fci.SubcribeAllEvents();
                }

            }
        }

        /// <summary>
        /// Collects the columns that use the edited global variable and sets IsCalcualtionUpdated
        /// to false on each. The variable can be used in the source expression, in a value rule, or
        /// in the linked domain column. The list is returned in input order.
        /// </summary>
        public static MirandaList<FactColumn> FactColumnsWithInvalidExpressions(this MirandaList<FactColumn> fclist, GlobalVariable editedGV)
        {
            MirandaList<FactColumn> result = new MirandaList<FactColumn>();
            foreach (FactColumn fc in fclist)
            {
                // Names are compared with m_varName as parsed from the source expression. This
                // check does not look at whether the column is already in the result.
                foreach (string s in fc.Properties.SourceExpression.GetGlobalVariablesFromExpression())
                {
                    if (editedGV.m_varName == s)
                    {
                        fc.IsCalcualtionUpdated = false;
                        result.Add(fc);
                    }
                }


                if (fc.RuleBase != null)
                {
                    bool FCvarExists = fc.RuleBase.Rules.Any(r => r.ContainsGlobalVariable(editedGV));
                    // The Contains checks stop a column found by the expression check from being
                    // added twice.
                    if (FCvarExists && !result.Contains(fc))
                    {
                        fc.IsCalcualtionUpdated = false;
                        result.Add(fc);
                    }
                }
                if (fc.MappedDomainColumn != null)
                {
                    bool DSvarExists = fc.MappedDomainColumn.ContainsGlobalVariableReference(editedGV);
                    if (DSvarExists && !result.Contains(fc))
                    {
                        fc.IsCalcualtionUpdated = false;
                        result.Add(fc);
                    }
                }
            }
            return result;
        }

        public static IEnumerable<FactColumn> VisibleDisplayedColumns(this MirandaList<FactColumn> list)
        {
            // The query is deferred, so it reflects the list at the time it is enumerated, not
            // when this method is called.
            return from FactColumn fc in list.Cast<FactColumn>() where fc.IsVisible == true select fc;
        }

        public static void RemoveInvisibleDisplayColumns(this MirandaList<FactColumn> list)
        {
            // Hidden columns are collected first and removed afterwards, so the list is not
            // changed while it is being enumerated.
            List<FactColumn> listToRemove = new List<FactColumn>();
            listToRemove.AddRange(from FactColumn fc in list.Cast<FactColumn>() where fc.IsVisible == false select fc);
            foreach (FactColumn fc in listToRemove)
            {
                list.Remove(fc);
            }
        }

        public static void RepositionDisplayColumn(this MirandaList<FactColumn> list, FactColumn fromCol, FactColumn toCol)
        {
            // Nothing happens when a column is dropped on itself, or when it is an unbound grid
            // column. A null target, or a target not in the list, gives index -1, which means the
            // end of the list.
            if (fromCol != toCol && fromCol.CalcType != CalculationTypes.UnboundGridColumn)
            {
                int ndx = -1;
                if (toCol != null)
                {
                    ndx = list.IndexOf(toCol);
                }
                list.RepositionDisplayColumn(fromCol, ndx);
            }
        }

        /// <summary>
        /// Ndx must be -1 or a valid index, and any index at or past Count is treated as -1,
        /// meaning the column goes to the end. For an index in range, fromCol is placed just before
        /// the column that was there. For example, [A, B, C, D] with A moved to 2 (C) gives [B, A,
        /// C, D], and D moved to 1 (B) gives [A, D, B, C].
        /// </summary>
        public static void RepositionDisplayColumn(this MirandaList<FactColumn> list, FactColumn fromCol, int Ndx)
        {
            int ndx = Ndx;

            if (Ndx >= list.Count)
            {
                ndx = -1;
            }

            if (ndx != -1)
            {
                FactColumn fc = list[Ndx];
                if (fc != fromCol)
                {
                    list.Remove(fromCol);
                    // The target's index is looked up again after removing fromCol, because the
                    // removal shifts later entries down.
                    int toColNdx = list.IndexOf(fc);
                    list.Insert(toColNdx, fromCol);
                }
            }
            else
            {
                list.Remove(fromCol);
                list.Add(fromCol);
            }

            // Moving a hierarchy member can separate it from its parent, so the hierarchy is
            // pulled back together before the indexes are renumbered.
            if (fromCol.IsGroupMember == true)
            {
                list.DefragmentHierarhy();
            }
            list.ResetDisplayColumnVisibleIndex();
        }

        public static void RemoveDisplayColumn(this MirandaList<FactColumn> list, FactColumn fc)
        {
            FactColumn fctemp;


            // Date views with an aggregate, and Time columns not shown as Time, are found by GUID
            // alone. Every other column is found by GUID, Aggregate and parent dataset, so other
            // aggregates of the same column stay in the list.
            if ((fc.DataType == DataType.Date && fc.DateViewOption != DateOptionView.None && fc.Aggregate != AggregateType.None)
                || (fc.DataType == DataType.Time && fc.DateViewOption != DateOptionView.Time))
            {
                fctemp = list.FindByGUID(fc);
            }
            else
            {
                fctemp = list.FindByGUIDANDAggType(fc);
            }

            if (fctemp != null)
            {
                // The list's own instance is marked hidden and collapsed with its events detached.
                // It is then removed, and the remaining columns are renumbered.
                fctemp.ClearAllEvents();

                fctemp.IsVisible = false;
                fctemp.IsExpanded = false;

                fctemp.SubcribeAllEvents();

                list.Remove(fctemp);
                list.ResetDisplayColumnVisibleIndex();
            }

        }

        public static void RemoveDisplayColumnForCalculated(this MirandaList<FactColumn> list, FactColumn fc)
        {
            FactColumn fctemp;

            // Calculated columns are found by GUID, Aggregate and FriendlyName together. The
            // friendly-name argument is the column's own name.
            fctemp = list.FindByFriendlyNameANDAggTypeANDGUID(fc.FriendlyName, fc);

            if (fctemp != null)
            {
                fctemp.ClearAllEvents();

                fctemp.IsVisible = false;
                fctemp.IsExpanded = false;

                fctemp.SubcribeAllEvents();

                list.Remove(fctemp);
                list.ResetDisplayColumnVisibleIndex();
            }

        }

        public static bool AllowDragDisplayColumn(this MirandaList<FactColumn> list, FactColumn fc)
        {
            bool rt = true;

            // Only hierarchy members that show a date part need a check: a Date column with a view
            // option, or a Time column not shown as Time. Such a column may be dragged only when
            // it is the top of its displayed hierarchy. Every other column may be dragged.
            if (fc.IsGroupMember == true)
            {
                if ((fc.DataType == DataType.Date && fc.DateViewOption != DateOptionView.None) || (fc.DataType == DataType.Time && fc.DateViewOption != DateOptionView.Time))
                {
                    rt = list.IsRootOfDisplayedHierarchy(fc);
                }
                else
                {
                    rt = true;
                }
            }
            else
            {
                rt = true;
            }

            return rt;
        }

        public static bool IsRootOfDisplayedHierarchy(this MirandaList<FactColumn> list, FactColumn fc)
        {
            bool rt = true;

            // A null column and a column outside any hierarchy count as roots. A member counts as
            // a root when its parent is not in the list.
            if (fc != null)
            {
                if (fc.IsGroupMember == true)
                {
                    FactColumn fcParent = list.FindByGUID(fc.HierarchyParent);
                    rt = (fcParent == null);
                }
            }

            return rt;
        }

        /// <summary>
        /// Of the columns in l that also appear in HierarchyList by GUID, picks the one with the
        /// highest index in HierarchyList and returns l's own instance of it. For example, with
        /// HierarchyList [Year, Quarter, Month] and l holding Quarter and Month, the result is
        /// Month. With no overlap the result is null.
        /// </summary>
        public static FactColumn GetDisplayedHierarchyRoot(this MirandaList<FactColumn> l, MirandaList<FactColumn> HierarchyList)
        {
            FactColumn rt = null;
            int level = -1;
            // find the highest level and then use it to 
            // find the values list value in the 
            // source list for return result

            foreach (FactColumn fc in l)
            {
                FactColumn fcFound = HierarchyList.FindByGUID(fc);

                if (fcFound != null)
                {
                    int i = HierarchyList.IndexOf(fcFound);
                    if (i > level)
                    {
                        level = i;
                        rt = fcFound;

                    }

                }
            }
            if (level != -1)
            {
                rt = FindByGUID(l, rt);
            }

            return rt;

        }

        public static bool HasAnyMemberOfHierarchy(this MirandaList<FactColumn> list, FactColumn fc)
        {
            // Compares GroupRootGuid only, so fc itself counts when it is in the list.
            return list.Where(c => c.GroupRootGuid == fc.GroupRootGuid).Count() > 0;
        }

        public static FactColumn GetRootOfDisplayedHierarchy(this MirandaList<FactColumn> list, FactColumn fc)
        {
            FactColumn rt = null;

            if (fc != null)
            {
                // The group members are copied and the copy is ordered, so the caller's list keeps
                // its order. After DefragmentHierarhy the first entry is taken as the root.
                MirandaList<FactColumn> tempList = new MirandaList<Analytics.Model.FactColumn>();

                tempList.AddRange(list.Where(c => c.GroupRootGuid == fc.GroupRootGuid).ToArray());

                if (tempList.Count > 0)
                {
                    tempList.DefragmentHierarhy();
                    rt = tempList[0];
                }
            }
            return rt;
        }

        public static FactColumn GetRootOfDisplayedColumn(this MirandaList<FactColumn> list, FactColumn fc)
        {
            // Walks up HierarchyParent while the parent is in the list. A column outside any
            // hierarchy, or one whose parent is absent, is its own root.
            FactColumn rt = fc;

            if (fc != null && fc.IsGroupMember == true)
            {
                FactColumn fcparent = list.FindByGUID(fc.HierarchyParent);

                if (fcparent != null)
                {
                    rt = list.GetRootOfDisplayedColumn(fcparent);
                }
            }

            return rt;
        }

        public static MirandaList<FactColumn> GetFactColumnsWithExpressionsThatReferenceThisColumn(this MirandaList<FactColumn> l, FactColumn fc)
        {
            // Looks for references by the column's friendly name within its own dataset.
            return l.GetFactColumnsWithExpressionsThatReferenceThisColumn(fc.FriendlyName, fc.ParentFactName);
        }

        /// <summary>
        /// Sets the flag on every column in the list, not only on calculated ones, with events
        /// detached during the writes.
        /// </summary>
        public static void SetAllCalculatedFieldsToCurrent(this MirandaList<FactColumn> l, bool isCalculationUpdated)
        {
            l.ClearColumnEvents();
            try
            {
                foreach (FactColumn fc in l)
                {
                    fc.IsCalcualtionUpdated = isCalculationUpdated;
                }
            }
            finally
            {
                l.SubscribeColumnEvents();
            }
        }

        public static void UpdateColumnParentIsExpanded(this MirandaList<FactColumn> l, FactColumn fc)
        {
            // The parent is found by InternalName, DateViewOption, CalcType and dataset instead of
            // by GUID, and it is expanded with its events detached. When no parent is found,
            // nothing changes.
            FactColumn temp = l.FindByInternalNameANDDateViewOptionANDParentFactName(fc.HierarchyParent);
            if (temp != null)
            {
                temp.ClearAllEvents();
                temp.IsExpanded = true;
                temp.SubcribeAllEvents();
            }
        }

        public static void UpdateColumnIsExpanded(this MirandaList<FactColumn> l, FactColumn fc)
        {
            fc.ClearAllEvents();

            try
            {

                // A column counts as expanded only when its next hierarchy column is in the list
                // and visible. The column is found by GUID first, then by internal name, date
                // option, type and dataset. Without a next column, IsExpanded stays false.
                fc.IsExpanded = false;
                FactColumn temp = null;
                temp = l.FindByGUID(fc.NextHierarchyColumn);

                if (temp == null)
                {
                    temp = l.FindByInternalNameANDDateViewOptionANDParentFactName(fc.NextHierarchyColumn);
                }

                if (temp != null)
                {
                    fc.IsExpanded = temp.IsVisible;
                }
            }
            finally
            {
                fc.SubcribeAllEvents();
            }
        }

        public static void UpdateColumnIsPartialHierarchy(this MirandaList<FactColumn> l, FactColumn c)
        {
            c.ClearAllEvents();

            try
            {
                if (c.IsGroupMember)
                {
                    // A member whose hierarchy root is not in the list is always partial.
                    // Otherwise it is partial only when it is shown and the root is hidden.
                    // Columns outside any hierarchy are never partial.
                    FactColumn root = l.FindByGUID(c.HierarchyRoot());

                    if (root == null)
                    {
                        c.IsPartialHierarchyColumn = true;
                    }
                    else
                    {
                        c.IsPartialHierarchyColumn = !root.IsVisible && c.IsVisible;
                    }
                }
                else
                {
                    c.IsPartialHierarchyColumn = false;
                }
            }
            finally
            {
                c.SubcribeAllEvents();
            }
        }

        /// <summary>
        /// Updates every column that uses oldGV. When newGV is given with the same DataType,
        /// references are rewritten to the new variable. Otherwise, whether the variable was
        /// removed or its type changed, the rules that use it are dropped and the column is marked
        /// invalid.
        /// </summary>
        public static void UpdateColumnOnEditGlobalVariable(this MirandaList<FactColumn> l, GlobalVariable oldGV, GlobalVariable newGV = null)
        {
            // This call also sets IsCalcualtionUpdated to false on every returned column, so each
            // one is recalculated.
            List<FactColumn> result = l.FactColumnsWithInvalidExpressions(oldGV);

            foreach (FactColumn fc in result)
            {
                if (newGV != null && oldGV.DataType == newGV.DataType)
                {
                    // Only the bracketed reference "[name]" is swapped, so a name inside a longer
                    // name or other text is kept.
                    fc.Properties.SourceExpression = fc.Properties.SourceExpression.Replace(oldGV.m_varNameInExpression, newGV.m_varNameInExpression);
                    fc.Expression = fc.Properties.SourceExpression;
                    // Expression is set equal to the rewritten source expression. The rules, the
                    // lookup table and the domain link are then updated in turn.
                    if (fc.RuleBase != null)
                    {
                        foreach (ValueRule valuerule in fc.RuleBase.Rules)
                        {
                            valuerule.UpdateRuleForGlobleVariable(oldGV, newGV);
                        }
                    }

                    if (fc.LookupTable != null)
                    {
                        fc.LookupTable.SourceExpresssion = fc.LookupTable.SourceExpresssion.Replace(oldGV.m_varNameInExpression, newGV.m_varNameInExpression);
                    }

                    DomainColumn mappedDC = fc.MappedDomainColumn;
                    // A column without a domain link has nothing left to update, and continue
                    // moves on to the next column.
                    if (mappedDC == null)
                    {
                        // Nothing to do
                        continue;
                    }
                    mappedDC.UpdateDomainColumnForGlobleVariable(oldGV, newGV);
                }
                else
                {
                    if (fc.RuleBase != null)
                    {
                        // After RemoveAt the index is stepped back so the rule that moved into
                        // slot i is checked. For example, with [r0, r1, r2] where r1 uses the
                        // variable, r1 is removed and i returns to 1, now holding r2.
                        for (int i = 0; i < fc.RuleBase.Rules.Count; i++)
                        {
                            if (fc.RuleBase.Rules[i].ContainsGlobalVariable(oldGV))
                            {
                                fc.RuleBase.Rules.RemoveAt(i);
                                i -= 1;
                            }
                        }

                    }
                    // Both validity flags are cleared, whether or not any rule was removed.
                    fc.IsValid = false;
                    fc.hasValidExpression = false;
                }
            }

        }

        /// <summary>
        /// Will bind the list (l) to the object in the parameter alllist
        /// </summary>
        /// <param name="l"></param>
        /// <param name="alllist"></param>
        public static void BindToColumnList(this MirandaList<FactColumn> l, MirandaList<FactColumn> alllist)
        {
            // this to keep the enumerator 
            MirandaList<FactColumn> l2 = new MirandaList<FactColumn>();
            // A snapshot is enumerated because RemoveDisplayColumn removes entries from l inside
            // the loop.
            l2.AddRange(l.ToArray());

            foreach (FactColumn fc in l2)
            {
                FactColumn fcSide = null;

                // The "Count of rows" column is not matched or removed here, and it keeps its
                // current state.
                if (!fc.FriendlyName.Equals("Count of rows"))
                {
                    // Domain-linked columns are matched by friendly name and dataset first, then
                    // by GUID and dataset, because domain columns of different datasets can share
                    // names or GUIDs.
                    if (fc.MappedDomainColumn != null)
                    {
                        fcSide = alllist.FindByFriendlyNameWithParentFactName(fc);

                        if (fcSide == null)
                        {
                            fcSide = alllist.FindByGUIDANDParentFactName(fc);
                        }
                    }

                    if (fcSide == null)
                    {
                        // The lookups grow looser step by step: GUID alone, then display or
                        // friendly name with dataset and aggregate, then friendly name alone, then
                        // internal name. A later step runs only when all earlier ones found
                        // nothing.
                        fcSide = alllist.FindByGUID(fc);
                    }

                    if (fcSide == null)
                    {
                        if (fc.ParentFactName != null && fc.ParentFactName != "")
                        {
                            fcSide = alllist.FindByDisplayNameORFriendlyNameANDParentFactName(fc);
                        }
                    }

                    if (fcSide == null)
                    {
                        if (fc.FriendlyName != null && fc.FriendlyName != "")
                        {
                            fcSide = alllist.FindByFriendlyName(fc);
                        }
                    }

                    if (fcSide == null)
                    {
                        if (fc.InternalName != null && fc.InternalName != "")
                        {
                            // The name argument is empty, so apart from entries with an empty
                            // Name, this step matches on InternalName only, regardless of case.
                            fcSide = alllist.FindByNameORInternalName("", fc.InternalName);
                        }
                    }

                    if (fcSide == null)
                    {
                        // A column with no counterpart in alllist is removed from l, hidden and
                        // collapsed.
                        l.RemoveDisplayColumn(fc);
                    }
                    else
                    {
                        // CopyReferences is called on the matched alllist column, with the
                        // displayed column as its argument.
                        fcSide.CopyReferences(fc);
                    }
                }
            }
            // After binding, hierarchy links are pointed at the entries of l and the visible
            // indexes are renumbered.
            l.AdjustReferencePointers();
            l.ResetDisplayColumnVisibleIndex();
        }

        public static int DisplayColumnIndex(this MirandaList<FactColumn> list, FactColumn fc)
        {
            // The column is found by GUID, Aggregate and dataset, and its VisibleIndex is
            // returned. The result is -1 when the column is absent. A hidden column holds -1 after
            // ResetDisplayColumnVisibleIndex.
            FactColumn temp = list.FindByGUIDANDAggType(fc);

            if (temp != null)
            {
                return temp.VisibleIndex;
            }

            return -1;
        }

        public static FactColumn DisplayColumnAtVisibleIndex(this MirandaList<FactColumn> list, int Index)
        {
            FactColumn rt = null;

            // Index counts visible columns only, in list order. For example, in [visible A, hidden
            // B, visible C], index 1 is C. An index out of range gives null.
            if (Index >= 0 && Index < list.VisibleDisplayedColumns().Count())
            {
                rt = list.VisibleDisplayedColumns().ToList()[Index];
            }

            return rt;
        }

        /// <summary>
        /// Decides whether oDrag may be dropped on oDrop. The rules run in order and later ones
        /// overwrite earlier ones, so the last rule that applies wins.
        /// </summary>
        public static bool AllowDragDropOperation(this MirandaList<FactColumn> list, FactColumn oDrag, FactColumn oDrop, bool DragColumnisInGroupPanel)
        {
            bool rt = false;

            #region Accept Date+Month+Quarter+Day+Year+None

            if (oDrag != null)
            {

                if (oDrag.IsGroupMember)
                {
                    // For a hierarchy member, dropping it on itself in the group panel is allowed,
                    // and so is a hierarchy top dropped onto a different hierarchy.
                    if (oDrag == oDrop && DragColumnisInGroupPanel == true)
                    {
                        rt = true;
                    }
                    else if (list.IsRootOfDisplayedHierarchy(oDrag))
                    {
                        FactColumn temp1 = list.GetRootOfDisplayedColumn(oDrag);
                        FactColumn temp2 = list.GetRootOfDisplayedColumn(oDrop);

                        if (temp1 != temp2)
                        {
                            rt = true;
                        }

                    }

                    // Non-date members, and date-part members that are the top of their displayed
                    // hierarchy, are allowed here whatever the earlier result.
                    if (list.AllowDragDisplayColumn(oDrag))
                    {
                        rt = true;
                    }

                    // The drop target has the final word for members. A member target with view
                    // option None or zero allows the drop, and a member target with any other
                    // option forbids it.
                    if (oDrop != null && oDrop.IsGroupMember == true && (oDrop.DateViewOption == DateOptionView.None || oDrop.DateViewOption == 0))
                    {
                        rt = true;
                    }
                    else if (oDrop != null && oDrop.IsGroupMember == true)
                    {
                        rt = false;
                    }
                }
                else
                {
                    // For a column outside any hierarchy, the drop is allowed on itself in the
                    // group panel, on empty space, on a hierarchy top or non-member, or on a
                    // target whose view option is None or zero. So it is refused only on a non-top
                    // member that shows a date part.
                    if (oDrag == oDrop && DragColumnisInGroupPanel == true)
                    {
                        rt = true;
                    }
                    else if (oDrop == null)
                    {
                        rt = true;
                    }
                    else if (list.IsRootOfDisplayedHierarchy(oDrop))
                    {
                        rt = true;
                    }

                    if (oDrop != null && (oDrop.DateViewOption == 0 || oDrop.DateViewOption == DateOptionView.None))
                    {
                        rt = true;
                    }
                    // "Count of rows" can never be dropped on a custom hierarchy child, whatever
                    // the earlier rules decided.
                    if (oDrag.FriendlyName.Equals("Count of rows") && oDrop != null && oDrop.IsCustomHierarchyChildColumn())
                    {
                        rt = false;
                    }
                }
            }

            #endregion
            return rt;
        }

        public static MirandaList<FactColumn> GetValueGroupForFactColumns(this MirandaList<FactColumn> l, FactColumn fcRoot)
        {
            MirandaList<FactColumn> rt = new MirandaList<FactColumn>();
            foreach (FactColumn fc in l)
            {
                // Returns the value group columns built from fcRoot, matched by SourceColumnGuid
                // against its GUID.
                if (fc.CalcType == CalculationTypes.ValueGroupColumn && (fc as ValueGroupFactColumn).SourceColumnGuid == fcRoot.GUID)
                {
                    rt.Add(fc);
                }
            }
            return rt;
        }

        public static MirandaList<FactColumn> GetFactColumnsWithExpressionsThatReferenceThisColumn(this MirandaList<FactColumn> l, string _friendlyName, string datasetName)
        {
            MirandaList<FactColumn> rt = new MirandaList<FactColumn>();

            // An empty or null name returns an empty list without scanning.
            if (String.IsNullOrEmpty(_friendlyName))
            {
                return rt;
            }

            foreach (FactColumn fc in l)
            {
                // Only calculated columns, those with CalcType other than None, can reference
                // another column, and a column with the same friendly name is excluded.
                // HasExpressionReferences decides whether the expression refers to the name within
                // that dataset.
                if (fc.CalcType != CalculationTypes.None && fc.FriendlyName != _friendlyName && fc.HasExpressionReferences(_friendlyName, datasetName))
                {
                    rt.Add(fc);
                }
            }
            return rt;
        }

        public static void Update_IsCalculationUpdated_ForReferences(this MirandaList<FactColumn> l, string friendlyName, string datasetName, bool isCalculationUpdatedValue, bool onlyType2)
        {
            MirandaList<FactColumn> calculatedFCs = GetFactColumnsWithExpressionsThatReferenceThisColumn(l, friendlyName, datasetName);

            foreach (FactColumn fc in calculatedFCs)
            {
                // When onlyType2 is true, only ViewCalculatedColumn entries get the new flag, and
                // the other referencing columns keep theirs.
                if (onlyType2)
                {
                    if (fc.CalcType == CalculationTypes.ViewCalculatedColumn)
                    {
                        fc.IsCalcualtionUpdated = isCalculationUpdatedValue;
                    }
                }
                else
                {
                    fc.IsCalcualtionUpdated = isCalculationUpdatedValue;
                }
            }
        }

        public static void Update_IsCalculationUpdated_ForReferences(this MirandaList<FactColumn> l, FactColumn c, bool isCalculationUpdatedValue, bool onlyType2)
        {
            Update_IsCalculationUpdated_ForReferences(l, c.FriendlyName, c.ParentFactName, isCalculationUpdatedValue, onlyType2);
        }


        /// <summary>
        /// Replaces the contents of mergeColumnList with clones of each key and value of
        /// newMergeColumnList, in the same order.
        /// </summary>
        public static void CloneMergeFactColumnsList(this List<KeyValuePair<FactColumn, FactColumn>> mergeColumnList, List<KeyValuePair<FactColumn, FactColumn>> newMergeColumnList)
        {
            mergeColumnList.Clear();

            foreach (KeyValuePair<FactColumn, FactColumn> item in newMergeColumnList)
            {
                mergeColumnList.Add(
                    new KeyValuePair<FactColumn, FactColumn>((FactColumn)item.Key.Clone(),
                    (FactColumn)item.Value.Clone())
                    );
            }
        }

        public static void CloneMergeGlobalVarFCList(this List<KeyValuePair<GlobalVariable, FactColumn>> mergeColumnList, List<KeyValuePair<GlobalVariable, FactColumn>> newMergeColumnList)
        {
            mergeColumnList.Clear();

            foreach (KeyValuePair<GlobalVariable, FactColumn> item in newMergeColumnList)
            {
                mergeColumnList.Add(
                    new KeyValuePair<GlobalVariable, FactColumn>((GlobalVariable)item.Key.Clone(),
                    (FactColumn)item.Value.Clone())
                    );
            }
        }

        /// <summary>
        /// Unlike the MirandaList Compare, this returns true when the lists differ. Pairs are
        /// compared by position, using the key's and value's friendly names. The same pairs in a
        /// different order count as modified, and two null values at one position count as equal.
        /// </summary>
        public static bool Compare(this List<KeyValuePair<FactColumn, FactColumn>> mergeColumnList, List<KeyValuePair<FactColumn, FactColumn>> newMergeColumnList)
        {
            bool isMergeListModified = mergeColumnList.Count != newMergeColumnList.Count ? true : false;

            if (!isMergeListModified)
            {
                for (int i = 0; i < mergeColumnList.Count; i++)
                {
                    KeyValuePair<FactColumn, FactColumn> currentMergeColumns = mergeColumnList[i];
                    KeyValuePair<FactColumn, FactColumn> newMergeColumns = newMergeColumnList[i];

                    if (currentMergeColumns.Key.FriendlyName != newMergeColumns.Key.FriendlyName)
                    {
                        isMergeListModified = true;
                        break;
                    }
                    else if ((currentMergeColumns.Value == null && newMergeColumns.Value != null) ||
                              (currentMergeColumns.Value != null && newMergeColumns.Value == null))
                    {
                        isMergeListModified = true;
                        break;
                    }
                    else
                    {
                        // At this point both values are null or both are set. Two null values are
                        // equal, so the loop moves on.
                        if (currentMergeColumns.Value == null) continue;
                        if (newMergeColumns.Value == null) continue;

                        if (currentMergeColumns.Value.FriendlyName != newMergeColumns.Value.FriendlyName)
                        {
                            isMergeListModified = true;
                            break;
                        }
                    }
                }
            }

            return isMergeListModified;
        }

        /// <summary>
        /// Same positional comparison as the previous overload, with the key compared by the
        /// variable's m_varName.
        /// </summary>
        public static bool Compare(this List<KeyValuePair<GlobalVariable, FactColumn>> mergeColumnList, List<KeyValuePair<GlobalVariable, FactColumn>> newMergeColumnList)
        {
            bool isMergeListModified = mergeColumnList.Count != newMergeColumnList.Count ? true : false;

            if (!isMergeListModified)
            {
                for (int i = 0; i < mergeColumnList.Count; i++)
                {
                    KeyValuePair<GlobalVariable, FactColumn> currentMergeColumns = mergeColumnList[i];
                    KeyValuePair<GlobalVariable, FactColumn> newMergeColumns = newMergeColumnList[i];

                    if (currentMergeColumns.Key.m_varName != newMergeColumns.Key.m_varName)
                    {
                        isMergeListModified = true;
                        break;
                    }
                    else if ((currentMergeColumns.Value == null && newMergeColumns.Value != null) ||
                              (currentMergeColumns.Value != null && newMergeColumns.Value == null))
                    {
                        isMergeListModified = true;
                        break;
                    }
                    else
                    {
                        if (currentMergeColumns.Value == null) continue;
                        if (newMergeColumns.Value == null) continue;

                        if (currentMergeColumns.Value.FriendlyName != newMergeColumns.Value.FriendlyName)
                        {
                            isMergeListModified = true;
                            break;
                        }
                    }
                }
            }

            return isMergeListModified;
        }

        /// <summary>
        /// Returns a clone of each column. When the transform step has not been configured yet,
        /// each clone is reset to a plain pass-through column: named by its friendly name, with
        /// expression "[FriendlyName]", no mapping, an empty lookup and rule base, CalcType
        /// FactConfiguredColumn and expressions switched off.
        /// </summary>
        public static MirandaList<FactColumn> PrepareFactColumnsForTransformStep(this MirandaList<FactColumn> FcColumnList, bool isTSConfigured)
        {
            MirandaList<FactColumn> tempList = new MirandaList<FactColumn>();

            foreach (FactColumn fc in FcColumnList)
            {
                var TSfc = fc.Clone() as FactColumn;

                if (!isTSConfigured)
                {
                    TSfc.Name = fc.FriendlyName;
                    TSfc.Properties.SourceExpression = TSfc.Expression = "[" + fc.FriendlyName + "]";
                    TSfc.MappingType = MappingType.None;
                    TSfc.LookupTable = new ValueMappingLookUp();
                    TSfc.RuleBase = new ValueMappingRuleBase();
                    TSfc.CalcType = CalculationTypes.FactConfiguredColumn;
                    TSfc.UseExpression = false;
                    TSfc.Properties.UseExpression = false;
                }
                tempList.Add(TSfc);
            }

            return tempList;
        }

        /// <summary>
        /// For rule-mapped columns, removes every rule that refers to the deleted column and marks
        /// the column invalid when one is removed. Other mapping types are not changed.
        /// </summary>
        public static void MarkInvalidRuleBasedAndLookUpColumns(this MirandaList<FactColumn> FcColumnList, FactColumn deletedFC)
        {
            foreach (FactColumn fc in FcColumnList)
            {
                if (fc.MappingType == MappingType.RuleMapped && fc.RuleBase != null)
                {
                    for (int i = 0; i < fc.RuleBase.Rules.Count; i++)
                    {
                        if (fc.RuleBase.Rules[i].ContainsFactColumnReference(deletedFC))
                        {
                            fc.RuleBase.Rules.RemoveAt(i);
                            // The index is stepped back after RemoveAt so the rule that moves into
                            // slot i is checked too.
                            i--;
                            fc.IsValid = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// For each view column, finds its column in the data table and stores the first non-empty
        /// value as SampleData. It then moves the view column to the same position as its table
        /// column, so the view order follows the table.
        /// </summary>
        public static void UpdateSampleData(this MirandaList<FactColumn> viewColumns, System.Data.DataTable viewDataTable, DataSetFact dataset, bool IsMDV)
        {
            MirandaList<FactColumn> fcList = new MirandaList<FactColumn>();
            // Loops over a copy because viewColumns is reordered inside the loop.
            fcList.AddRange(viewColumns);

            int viewDataTableColumnIndex = -1;

            foreach (FactColumn fc in fcList)
            {
                viewDataTableColumnIndex = -1;
                // The table column is found by display name first, then by
                // "DisplayName.DatasetFriendlyName", the form used when the same name comes from
                // more than one dataset.
                viewDataTableColumnIndex = viewDataTable.Columns.IndexOf(fc.DisplayName);

                string tempName = string.Empty;

                if (viewDataTableColumnIndex == -1)
                {
                    tempName = fc.DisplayName + "." + dataset.ParentDataSheet.getDatasetFriendlyNameByName(fc.ParentFactName);
                    viewDataTableColumnIndex = viewDataTable.Columns.IndexOf(tempName);
                }

                if (viewDataTableColumnIndex != -1)
                {
                    for (int count = 0; count < viewDataTable.Rows.Count; count++)
                    {
                        // Rows are scanned in order, and the first cell with non-empty text wins.
                        // DBNull converts to an empty string, so null cells are skipped. A column
                        // with no non-empty cell keeps its previous SampleData.
                        string sampleData = System.Convert.ToString(viewDataTable.Rows[count][viewDataTableColumnIndex]);
                        if (string.IsNullOrEmpty(sampleData) == false)
                        {
                            fc.SampleData = viewDataTable.Rows[count][viewDataTableColumnIndex].ToString();
                            break;
                        }
                    }
                }

                // The column is moved to the table column's index. For example, view [A, B] over
                // table columns [B, A] moves A to index 1, giving [B, A], and B is then already at
                // 0.
                if (viewDataTableColumnIndex != -1 && viewDataTableColumnIndex != viewColumns.IndexOf(fc))
                {
                    viewColumns.Remove(fc);
                    viewColumns.Insert(viewDataTableColumnIndex, fc);
                }
            }
        }


        /// <summary>
        /// Same steps as the DataTable overload, carried out against FastTable's Columns.IndexOf
        /// and Rows.
        /// </summary>
        public static void UpdateSampleData(this MirandaList<FactColumn> viewColumns, Quest.FastData.FastTable viewDataTable, DataSetFact dataset, bool IsMDV)
        {
            MirandaList<FactColumn> fcList = new MirandaList<FactColumn>();
            fcList.AddRange(viewColumns);

            int viewDataTableColumnIndex = -1;

            foreach (FactColumn fc in fcList)
            {
                viewDataTableColumnIndex = -1;
                viewDataTableColumnIndex = viewDataTable.Columns.IndexOf(fc.DisplayName);

                string tempName = string.Empty;

                if (viewDataTableColumnIndex == -1)
                {
                    tempName = fc.DisplayName + "." + dataset.ParentDataSheet.getDatasetFriendlyNameByName(fc.ParentFactName);
                    viewDataTableColumnIndex = viewDataTable.Columns.IndexOf(tempName);
                }

                if (viewDataTableColumnIndex != -1)
                {
                    for (int count = 0; count < viewDataTable.Rows.Count; count++)
                    {
                        string sampleData = System.Convert.ToString(viewDataTable.Rows[count][viewDataTableColumnIndex]);
                        if (string.IsNullOrEmpty(sampleData) == false)
                        {
                            fc.SampleData = viewDataTable.Rows[count][viewDataTableColumnIndex].ToString();
                            break;
                        }
                    }
                }

                if (viewDataTableColumnIndex != -1 && viewDataTableColumnIndex != viewColumns.IndexOf(fc))
                {
                    viewColumns.Remove(fc);
                    viewColumns.Insert(viewDataTableColumnIndex, fc);
                }
            }
        }

    }
}
