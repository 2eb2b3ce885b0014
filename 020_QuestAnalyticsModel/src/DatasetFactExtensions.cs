/*
 * Extension methods on DataSetFact that keep a dataset's column lists, steps, dependencies and
 * references consistent while it is built, edited or linked to other objects. A dataset carries
 * several column lists: OriginalFactColumns, FactColumnsConfigured, FactColumns, and the
 * FactColumnsSourceConfigured list of its first step. Several methods cast that first step to
 * DataSourceStep, and the methods here copy, retype or re-point columns across these lists. Many
 * methods pull bracketed column names out of an expression and resolve them against one of the
 * lists. Domain-column and global-variable edits are pushed through source columns, every step and
 * filter step, and can move a refreshed dataset's RefreshStatus to StaleDataInIMDB.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using MirandaLoggerSpace;
using System;
using Components.StringResources;

namespace Quest.Analytics.Model
{
    public static class DatasetFactExtensions
    {
        /// <summary>
        /// Builds the table from FactColumnsConfigured only, so columns that exist solely in other
        /// lists of the dataset are not part of the result.
        /// </summary>
        public static DataTable GetDataTable(this DataSetFact dsf)
        {
            return dsf.FactColumnsConfigured.GetDataTable();
        }

        /// <summary>
        /// Lazy iterator: the workbook's views are walked only when the result is enumerated. A
        /// view is yielded once when any of its DataSets has this dataset's GUID, however many
        /// matches it holds.
        /// </summary>
        public static IEnumerable<ViewDataBase> ReferencedInViews(this DataSetFact dsf)
        {
            foreach (ViewDataBase view in dsf.ParentDataSheet.ParentWorkBook.Views.Keys)
            {
                if (view.DataSets.Where(x => x.GUID == dsf.GUID).Count() > 0)
                {
                    yield return view;
                }
            }
        }

        /// <summary>
        /// Fills a snapshot dataset from the selected columns. Each column is cloned under a fresh
        /// GUID and retyped so its stored value is a plain String or Numeric. The same prepared
        /// column goes into three lists: a clone into OriginalFactColumns, a clone into
        /// FactColumnsConfigured, and the instance itself into the source step. Steps[0] must be a
        /// DataSourceStep, or the Add at the end dereferences null.
        /// </summary>
        public static void SetSnapshotDatasetProperties(this DataSetFact objDataSet, MirandaList<FactColumn> selectedColumns)
        {
            DataSourceStep dataSourceStep = objDataSet.Steps[0] as DataSourceStep;
            foreach (FactColumn objFactColumn in selectedColumns)
            {
                FactColumn newFactColumn = (FactColumn)objFactColumn.Clone();
                newFactColumn.GUID = Guid.NewGuid();
                newFactColumn.DateComponents = new DateComponentCollection();
                newFactColumn.ParentFactName = objDataSet.Name;
                // The internal name is derived from FriendlyName through the sheet's catalog, not
                // copied from the source column. The clone can therefore get a different
                // InternalName than the column it came from.
                newFactColumn.InternalName = objDataSet.ParentDataSheet.IMDDB.CatalogGetValidName(newFactColumn.FriendlyName);

                // A date column shown through a date view option becomes String for Quarter and
                // Numeric for any other option. Its view option and hierarchy link are then
                // cleared. Example: a Date column viewed by Quarter becomes a String column with
                // DateViewOption None.
                if (newFactColumn.DataType == DataType.Date && newFactColumn.DateViewOption != DateOptionView.None)
                {
                    // The aggregate is captured before retyping and written back afterwards, but
                    // only while the column still has an aggregate other than None.
                    AggregateType bckAgg = newFactColumn.Aggregate;
                    if (newFactColumn.DateViewOption == DateOptionView.Quarter)
                    {
                        newFactColumn.DataType = DataType.String;
                    }
                    else
                    {
                        newFactColumn.DataType = DataType.Numeric;
                    }
                    newFactColumn.Properties.DataType = newFactColumn.DataType.ToString();
                    newFactColumn.DateViewOption = DateOptionView.None;
                    newFactColumn.NextHierarchyColumn = null;
                    newFactColumn.NextHierarchyColumnName = null;
                    if (newFactColumn.Aggregate != AggregateType.None)
                    {
                        newFactColumn.Aggregate = bckAgg;
                    }
                }
                // A Time column not viewed as Time is turned into Numeric, with the same clearing
                // of view option and hierarchy and the same aggregate restore as the date case
                // above.
                if (newFactColumn.DataType == DataType.Time && newFactColumn.DateViewOption != DateOptionView.Time)
                {
                    var bckAgg = newFactColumn.Aggregate;
                    newFactColumn.DataType = DataType.Numeric;
                    newFactColumn.Properties.DataType = newFactColumn.DataType.ToString();
                    newFactColumn.DateViewOption = DateOptionView.None;
                    newFactColumn.NextHierarchyColumn = null;
                    newFactColumn.NextHierarchyColumnName = null;
                    if (newFactColumn.Aggregate != AggregateType.None)
                    {
                        newFactColumn.Aggregate = bckAgg;
                    }
                }

                // Counting aggregates always produce numbers, so a non-numeric column aggregated
                // by Count or CountDistinct is typed Numeric. Trace: Date plus Quarter view plus
                // CountDistinct gives String above, then Numeric here, then Measure below.
                if (newFactColumn.DataType != DataType.Numeric)
                {
                    if (newFactColumn.Aggregate == AggregateType.Count || newFactColumn.Aggregate == AggregateType.CountDistinct)
                    {
                        newFactColumn.DataType = DataType.Numeric;
                    }
                }

                // Column role follows the final data type: String, Date and Time become Dimension,
                // and every other type becomes Measure.
                if (newFactColumn.DataType == DataType.String || newFactColumn.DataType == DataType.Date || newFactColumn.DataType == DataType.Time)
                {
                    newFactColumn.ColumnType = ColumnType.Dimension;
                }
                else
                {
                    newFactColumn.ColumnType = ColumnType.Measure;
                }
                newFactColumn.DataType = newFactColumn.DataType; //this is set just to trigger analysis defintion change and refresh

                objDataSet.OriginalFactColumns.Add((FactColumn)newFactColumn.Clone());
                objDataSet.FactColumnsConfigured.Add((FactColumn)newFactColumn.Clone());

                //Set the DataSource Configured
                dataSourceStep.FactColumnsSourceConfigured.Add(newFactColumn);
            }
        }

        /// <summary>
        /// Walks every step without stopping, so when several Filter steps exist the last one wins.
        /// Returns null when there is none, or when the matching step is not a FilterStep.
        /// </summary>
        public static FilterStep GetFilterStep(this DataSetFact dsf)
        {
            FilterStep objFilterStep = null;
            foreach (DataStep objStep in dsf.Steps)
            {
                if (objStep.Type == DataSetFactStepType.Filter)
                {
                    objFilterStep = objStep as FilterStep;
                }
            }
            return objFilterStep;
        }

        /// <summary>
        /// Rewrites dataset-name references in source expressions in two lists: FactColumns and the
        /// first step's source columns. Steps[0] must be a DataSourceStep.
        /// </summary>
        public static void ChangeDsReferences(this DataSetFact ds, String odlDSName, String newDSName)
        {
            ds.FactColumns.ChangeFactColumnSourceExpressionDataSetReference(odlDSName, newDSName);

            //Update the source step columns
            var dsstep = ds.Steps[0] as DataSourceStep;
            dsstep.FactColumnsSourceConfigured.ChangeFactColumnSourceExpressionDataSetReference(odlDSName, newDSName);
        }

        /// <summary>
        /// Resolves a column name in four forms: the InternalName itself, a date or time column's
        /// DateInternalName, or InternalName_Aggregate_Date and InternalName_Aggregate_Time.
        /// Example: InternalName ORDERDATE with Aggregate Count matches "ORDERDATE_Count_Date".
        /// </summary>
        public static FactColumn findFactColumnByName(this DataSetFact x, string aName)
        {
            FactColumn selectedFactColumn = null;
            var matchingFactColumns = x.FactColumns.Cast<FactColumn>().Where(f => f.InternalName == aName || (f.DataType == DataType.Date && f.DateInternalName == aName)
            || (f.DataType == DataType.Time && f.DateInternalName == aName) || f.InternalName + "_" + f.Aggregate.ToString() + "_" + Quest.Analytics.Model.Enums.DateOptionView.Date.ToString() == aName
            || f.InternalName + "_" + f.Aggregate.ToString() + "_" + Quest.Analytics.Model.Enums.DateOptionView.Time.ToString() == aName);


            // FactColumns is searched first. Only when it yields nothing are the first step's
            // source columns tried with the same rules.
            if (matchingFactColumns.Count() == 0)
            {
                matchingFactColumns = (x.Steps[0] as DataSourceStep).FactColumnsSourceConfigured.Cast<FactColumn>().Where(f => f.InternalName == aName || (f.DataType == DataType.Date && f.DateInternalName == aName)
            || (f.DataType == DataType.Time && f.DateInternalName == aName) || f.InternalName + "_" + f.Aggregate.ToString() + "_" + Quest.Analytics.Model.Enums.DateOptionView.Date.ToString() == aName
            || f.InternalName + "_" + f.Aggregate.ToString() + "_" + Quest.Analytics.Model.Enums.DateOptionView.Time.ToString() == aName);
            }

            // With several matches the first one in list order is returned. With none, the result
            // is null.
            if (matchingFactColumns.Count() > 0)
            {
                selectedFactColumn = matchingFactColumns.First();
            }
            return selectedFactColumn;
        }


        /// <summary>
        /// Returns the original columns that a column's source expression depends on. For a
        /// transpose column, the result is instead the columns listed in its SourceColumnsGuids.
        /// </summary>
        public static MirandaList<FactColumn> GetReferencedOriginalSourceFactColumns(this DataSetFact ds, FactColumn fc)
        {
            MirandaList<FactColumn> Returncolumns = new MirandaList<FactColumn>();
            //Check transpose to return Source columns
            if (fc.CalcType == CalculationTypes.TransposeColumn)
            {
                Returncolumns.AddRange(ds.OriginalFactColumns.GetSourceColumnsOfTransopeColumn((fc as TransposeFactColumn).SourceColumnsGuids));
                return Returncolumns;
            }

            //Get the original formula for this column where all the fc columns are dIfferent
            bool isCalculatedFactColumn = false;

            if (fc.Properties.SourceExpression != "[" + fc.Name + "]")
            {
                isCalculatedFactColumn = false;
            }

            else
            {
                isCalculatedFactColumn = false;
            }

            string str = fc.Properties.SourceExpression;
            // Pattern (\[[^\[]*\]) with a capture group, so Regex.Split keeps the bracketed tokens
            // in the output. Example: "[Sales]*[Qty]" splits into "", "[Sales]", "*", "[Qty]", "".
            // Only the pieces that contain "[" are treated as names.
            string pattern = "(" + Regex.Escape("[") + "[^" + Regex.Escape("[") + @"]*" + Regex.Escape("]") + ")";
            string[] substrings = Regex.Split(str, pattern);
            foreach (string fcName in substrings)
            {
                if (fcName.Contains("["))
                {
                    string referencedFcName = fcName.Replace("[", "").Replace("]", "");
                    FactColumn ofc = null;
                    if (isCalculatedFactColumn)
                    {
                        ofc = ds.OriginalFactColumns.SingleOrDefault(v => v.GUID.Equals(fc.GUID));
                        if (ofc != null)
                        {
                            ofc.Properties.ErrorValue = fc.Properties.ErrorValue;
                        }
                    }
                    else
                    {
                        // Each bracketed name is matched exactly by Name and by the same
                        // ParentFactName. Two original columns with that name and parent make
                        // SingleOrDefault throw, and a name written twice in the expression is
                        // added twice.
                        ofc = ds.OriginalFactColumns.SingleOrDefault(v => v.Name == referencedFcName && v.ParentFactName == fc.ParentFactName);
                    }
                    if (ofc != null)
                    {
                        Returncolumns.Add(ofc);
                    }
                }
            }
            return Returncolumns;
        }

        /// <summary>
        /// Same bracket split as above, but resolved against FactColumns. Names are compared
        /// case-insensitively through ToUpper, the first match wins, and only columns of the same
        /// parent fact are accepted.
        /// </summary>
        public static MirandaList<FactColumn> GetReferencedFactColumnsByExpression(this DataSetFact ds, FactColumn fc)
        {
            MirandaList<FactColumn> ReturnColumns = new MirandaList<FactColumn>();

            //Get the original formula for this column where all the fc columns are dIfferent
            string str = fc.Properties.SourceExpression;

            string pattern = "(" + Regex.Escape("[") + "[^" + Regex.Escape("[") + @"]*" + Regex.Escape("]") + ")";
            string[] substrings = Regex.Split(str, pattern);

            foreach (string fcName in substrings)
            {
                if (fcName.Contains("["))
                {
                    // Both sides are upper-cased, so "[sales]" and a column named "Sales" match.
                    string friendlyName = fcName.Replace("[", "").Replace("]", "").ToUpper();
                    FactColumn ofc = ds.FactColumns.FirstOrDefault(f => f.Name.ToUpper() == friendlyName && f.ParentFactName == fc.ParentFactName);

                    if (ofc != null)
                    {
                        ReturnColumns.Add(ofc);
                    }
                }
            }
            return ReturnColumns;
        }

        /// <summary>
        /// Resolves against FactColumns by Name rather than DisplayName.
        /// </summary>
        public static MirandaList<FactColumn> GetReferencedFactColumnsByExpression(this DataSetFact ds, string expression)
        {
            return ds.FactColumns.GetRefrerencedColumnsFromListByexpression(expression, false);
        }


        /// <summary>
        /// Case-insensitive lookup of each bracketed name in the given list, by DisplayName when
        /// usedisplayname is true and by Name otherwise. Unmatched names are skipped. Two list
        /// entries with the same upper-cased name make SingleOrDefault throw.
        /// </summary>
        public static MirandaList<FactColumn> GetRefrerencedColumnsFromListByexpression(this MirandaList<FactColumn> cols, string expression, bool usedisplayname)
        {
            MirandaList<FactColumn> ReturnColumns = new MirandaList<FactColumn>();
            string str = expression;

            string pattern = "(" + Regex.Escape("[") + "[^" + Regex.Escape("[") + @"]*" + Regex.Escape("]") + ")";
            string[] substrings = Regex.Split(str, pattern);

            foreach (string fcName in substrings)
            {
                if (fcName.Contains("["))
                {
                    string fcname = fcName.Replace("[", "").Replace("]", "").ToUpper();
                    FactColumn fc = cols.SingleOrDefault(f => usedisplayname ? f.DisplayName.ToUpper() == fcname : f.Name.ToUpper() == fcname);
                    if (fc != null)
                    {
                        ReturnColumns.Add(fc);
                    }
                }
            }
            return ReturnColumns;
        }

        /// <summary>
        /// Finds columns that two datasets can join or align on. Every pair of prior-refresh
        /// configured columns is compared, skipping view-calculated and value-group columns on both
        /// sides. A pair must have the same DataType. A ds1 column that matches several ds2 columns
        /// is added once per match. Each result is a clone with ParentFactName "Shared" and
        /// IsGroupMember false.
        /// </summary>
        public static List<FactColumn> GetSharedColumns(this DataSetFact ds1, DataSetFact ds2)
        {
            List<FactColumn> resultColumns = new List<FactColumn>();

            foreach (FactColumn ds1Column in ds1.GetConfiguredFactColumnsPriorRefresh())
            {
                //Remove Calc, Virutal Column
                if (ds1Column.CalcType != CalculationTypes.ViewCalculatedColumn && ds1Column.CalcType != CalculationTypes.ValueGroupColumn)
                {
                    foreach (FactColumn ds2Column in ds2.GetConfiguredFactColumnsPriorRefresh())
                    {
                        //Remove Value Group Columns
                        if (ds2Column.CalcType != CalculationTypes.ValueGroupColumn && ds2Column.CalcType != CalculationTypes.ViewCalculatedColumn)
                        {
                            if (ds1Column.DataType == ds2Column.DataType)
                            {
                                // Four cases depend on which side is mapped to a domain column.
                                // With both unmapped, InternalNames must be equal. With only ds2
                                // mapped, the catalog-valid form of its domain source expression
                                // must equal ds1's InternalName. With only ds1 mapped, ds1's
                                // domain column name is compared to ds2's InternalName. With both
                                // mapped, the domain column GUIDs must be equal.
                                if (ds1Column.MappedDomainColumn == null)
                                {
                                    if (ds2Column.MappedDomainColumn == null)
                                    {
                                        if (ds2Column.InternalName == ds1Column.InternalName)
                                        {
                                            // While ds1 is unmapped the ds1 column is cloned. In
                                            // both branches where ds1 is mapped the ds2 column is
                                            // cloned instead.
                                            FactColumn resultColumn = ds1Column.Clone() as FactColumn;
                                            resultColumn.ClearAllEvents();
                                            resultColumn.IsGroupMember = false;
                                            resultColumn.ParentFactName = "Shared";
                                            resultColumn.SubcribeAllEvents();
                                            resultColumns.Add(resultColumn);
                                        }
                                    }
                                    else
                                    {
                                        if (ds2.ParentDataSheet.ParentWorkBook.IMDDB.CatalogGetValidName(ds2Column.MappedDomainColumn.Properties.SourceExpression) == ds1Column.InternalName)
                                        {
                                            FactColumn resultColumn = ds1Column.Clone() as FactColumn;
                                            resultColumn.ClearAllEvents();
                                            resultColumn.IsGroupMember = false;
                                            resultColumn.ParentFactName = "Shared";
                                            resultColumn.SubcribeAllEvents();
                                            resultColumns.Add(resultColumn);
                                        }
                                    }
                                }
                                else
                                {
                                    if (ds2Column.MappedDomainColumn == null)
                                    {
                                        if (ds2Column.InternalName == ds2.ParentDataSheet.ParentWorkBook.IMDDB.CatalogGetValidName(ds1Column.MappedDomainColumn.Properties.ColumnName))
                                        {
                                            FactColumn resultColumn = ds2Column.Clone() as FactColumn;
                                            resultColumn.SubcribeAllEvents();
                                            resultColumn.IsGroupMember = false;
                                            resultColumn.ParentFactName = "Shared";
                                            resultColumn.SubcribeAllEvents();
                                            resultColumns.Add(resultColumn);
                                        }
                                    }
                                    else
                                    {
                                        if (ds2Column.MappedDomainColumn.GUID == ds1Column.MappedDomainColumn.GUID)
                                        {
                                            FactColumn resultColumn = ds2Column.Clone() as FactColumn;
                                            resultColumn.SubcribeAllEvents();
                                            resultColumn.IsGroupMember = false;
                                            resultColumn.ParentFactName = "Shared";
                                            // When both sides share a domain column, the shared
                                            // column takes the domain column's name as its
                                            // FriendlyName.
                                            resultColumn.FriendlyName = ds2Column.MappedDomainColumn.Properties.ColumnName;
                                            resultColumn.SubcribeAllEvents();
                                            resultColumns.Add(resultColumn);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return resultColumns;
        }

        /// <summary>
        /// Recomputes ColumnType, but only for columns mapped to a domain column. Calculated
        /// columns become Calculated, Numeric columns become Measure, and all others become
        /// Dimension. The assignment happens between ClearAllEvents and SubcribeAllEvents.
        /// </summary>
        public static void UpdateColumnTypeOnDataTypeChange(this DataSetFact ds)
        {
            foreach (FactColumn factColumn in ds.FactColumnsConfigured)
            {
                if (factColumn.MappedDomainColumn != null)
                {
                    factColumn.ClearAllEvents();
                    if (factColumn.IsCalculatedColumn)
                    {
                        factColumn.ColumnType = ColumnType.Calculated;
                    }
                    else
                    {
                        if (factColumn.DataType == DataType.Numeric)
                        {
                            factColumn.ColumnType = ColumnType.Measure;
                        }
                        else
                        {
                            factColumn.ColumnType = ColumnType.Dimension;
                        }
                    }
                    factColumn.SubcribeAllEvents();
                }
            }
        }

        /// <summary>
        /// Finds the value-group column built on a given source column. Returns null when none
        /// exists; with several, the first in FactColumns is returned.
        /// </summary>
        public static ValueGroupFactColumn FindValueGroupColumnBySourceColumnGuid(this DataSetFact ds, Guid sourceColumnGuid)
        {
            ValueGroupFactColumn valueGroupColumn = ds.FactColumns.OfType<ValueGroupFactColumn>().FirstOrDefault(fc => fc.CalcType == CalculationTypes.ValueGroupColumn
                                                                                                                        && fc.SourceColumnGuid.Equals(sourceColumnGuid));
            return valueGroupColumn;
        }

        public static IEnumerable<NumericDateGroup> getNumericDateGroups(this DataSetFact ds, FactColumn sourcefc)
        {
            var column = ds.FindValueGroupColumnBySourceColumnGuid(sourcefc.GUID);
            // Missing value-group column or missing list both give an empty list, so callers can
            // enumerate the result without a null check.
            return column?.ColumnNumericDateGroupsList ?? new List<NumericDateGroup>();
        }

        public static IEnumerable<StringGroup> getStringGroups(this DataSetFact ds, FactColumn sourcefc)
        {
            var column = ds.FindValueGroupColumnBySourceColumnGuid(sourcefc.GUID);
            return column?.ColumnStringGroupsList ?? new List<StringGroup>();
        }

        /// <summary>
        /// False when the source column has no value-group column. Otherwise returns that column's
        /// IsPlacedOtherGroup.
        /// </summary>
        public static bool GetCreateOtherGroupFlag(this DataSetFact ds, FactColumn sourcefc)
        {
            var column = ds.FindValueGroupColumnBySourceColumnGuid(sourcefc.GUID);
            if (column != null)
                return column.IsPlacedOtherGroup;
            else
                return false;
        }

        /// <summary>
        /// Copies the settings of a dataset edited as a working copy (rawDatasetFact) back onto the
        /// live dataset. The dependency list is rebuilt from scratch. The data source is cloned,
        /// sampling, filter and step list are taken over, and the first step is forced to a
        /// configured DataSource step. Its source columns are then regenerated from the raw copy's
        /// configured columns.
        /// </summary>
        public static void ConfigureDatasetfactOnFinish(this DataSetFact rawDatasetFact, DataSetFact originalDataset, DataSetState state)
        {
            originalDataset.ClearDependentDataSets();
            
            foreach (string dependentName in rawDatasetFact.DependsOnDataSets)
            {
                originalDataset.AddToDependentDataSets(dependentName);
            }

            originalDataset.ObjectName = rawDatasetFact.ObjectName;

            originalDataset.DataSource.ObjectOwnerName = rawDatasetFact.DataSource.ObjectOwnerName;
            // The ObjectOwnerName assignment above is followed by replacing DataSource with a
            // clone of the raw copy's data source.
            originalDataset.DataSource = (DataSource)rawDatasetFact.DataSource.Clone();

            // On a regular refresh, a data source whose ObjectName names another dataset in the
            // sheet adds that dataset as a dependency. SingleOrDefault throws if two datasets
            // share that name.
            if (state == DataSetState.RegularRefresh)
            {
                DataSetFact regularDS = originalDataset.ParentDataSheet.ParentWorkBook.DataSheet.DataSets.Keys.SingleOrDefault(v => v.Name == originalDataset.DataSource.ObjectName);
                if (regularDS != null)
                {
                    originalDataset.AddToDependentDataSets(originalDataset.DataSource.ObjectName);
                }
            }

            originalDataset.SamplingTask = rawDatasetFact.SamplingTask;

            originalDataset.objDataSourceFilter = rawDatasetFact.objDataSourceFilter;
            originalDataset.StepList = rawDatasetFact.StepList;
            originalDataset.StepList.ElementAt(0).Key.Type = DataSetFactStepType.DataSource;
            originalDataset.StepList.ElementAt(0).Key.IsConfigured = true;

            DataSourceStep dataSourceStep = originalDataset.Steps[0] as DataSourceStep;
            // The source step's columns are cleared and rebuilt, so nothing left over from the
            // previous configuration survives.
            dataSourceStep.FactColumnsSourceConfigured.Clear();
            foreach (FactColumn fc in rawDatasetFact.FactColumnsConfigured)
            {
                FactColumn col = (FactColumn)fc.Clone();
                // Internal names are recalculated from FriendlyName through the workbook catalog,
                // and each column is re-parented to the live dataset's name.
                col.InternalName = originalDataset.ParentDataSheet.ParentWorkBook.IMDDB.CatalogGetValidName(fc.FriendlyName);
                col.ParentFactName = originalDataset.Name;
                //find the last GUID for ceertain columns based on frinedlyname so that all connectison are retained
                var lastColumnWithSameGuid = rawDatasetFact.LastRefreshedFactColumns?.Find(f => f.FriendlyName == col.FriendlyName);
                if (lastColumnWithSameGuid != null)
                {
                    col.GUID = lastColumnWithSameGuid.GUID;
                    // After a date or time column takes over an earlier GUID, each of its date
                    // components is updated from the column, so the components follow the restored
                    // identity.
                    if (col.DataType == DataType.Date || col.DataType == DataType.Time)
                    {
                        foreach (FactColumn comp in col.DateComponents)
                        {
                            comp.UpdateDateComponentColumn(col);
                        }
                    }
                }
                dataSourceStep.FactColumnsSourceConfigured.Add(col);
            }
        }

        /// <summary>
        /// Deletes the named numeric/date groups from the given column and from the FactColumns
        /// entry with the same GUID, when one exists. groupColumn must be a ValueGroupFactColumn,
        /// because the as-casts are dereferenced directly.
        /// </summary>
        public static void deleteNumericDateGroupList(this DataSetFact ds, FactColumn groupColumn, List<string> groupNames)
        {
            //deleting from original column
            bool _IsPlacedOtherGroup = false;
            foreach (string groupName in groupNames)
            {
                (groupColumn as ValueGroupFactColumn).ColumnNumericDateGroupsList.RemoveAll(g => g.GroupName == groupName);
                // Deleting a group named exactly "Other" also turns off IsPlacedOtherGroup below,
                // on both columns.
                if (groupName == "Other")
                {
                    _IsPlacedOtherGroup = true;
                }
            }

            //deleting from renderer column
            var rendererColumn = ds.FactColumns.SingleOrDefault(f => f.GUID == groupColumn.GUID) as ValueGroupFactColumn;
            if (rendererColumn != null)
            {
                foreach (string groupName in groupNames)
                {
                    rendererColumn.ColumnNumericDateGroupsList.RemoveAll(g => g.GroupName == groupName);
                    if (groupName == "Other")
                    {
                        _IsPlacedOtherGroup = true;
                    }
                }
            }

            if (_IsPlacedOtherGroup)
            {
                (groupColumn as ValueGroupFactColumn).IsPlacedOtherGroup = false;
                if (rendererColumn != null)
                {
                    rendererColumn.IsPlacedOtherGroup = false;
                }
            }
        }

        /// <summary>
        /// Valid needs at least one selected source column in the first step. It also needs every
        /// step to be valid, configured and enabled. Example: one selected column and a step with
        /// IsEnabled false gives false.
        /// </summary>
        public static bool IsValid(this DataSetFact datasetFact)
        {
            //if there is no column selected then return false
            if ((datasetFact.Steps[0] as DataSourceStep).FactColumnsSourceConfigured.Where(f => f.IsSelected).ToList().Count > 0)
            {
                return datasetFact.Steps.Where(x => !x.IsValid || !x.IsConfigured || !x.IsEnabled).Count() == 0;

            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a calculated column from domain-column properties without adding it to the
        /// dataset; the caller must add the returned column. The DomainColumn built here only feeds
        /// setProperties. MappedDomainColumn is set from the parameter instead.
        /// </summary>
        public static FactColumn AddNewColumn(this DataSetFact ds, String name, DomainColumnProperties columnproperties,
                    ValueMappingLookUp valueMappinglookup, ValueMappingRuleBase valueMappingRule,
                    DomainColumn MappedDomainColumn,
                    Quest.Analytics.Model.Enums.MappingType valueMappingType,
                    Quest.Analytics.Model.Enums.CalculationTypes calcType)
        {
            FactColumn newcol = new FactColumn();
            newcol.Name = name;
            newcol.FriendlyName = name;
            // The internal name comes from parseForInternalName on the display name, not from the
            // workbook catalog used elsewhere in this class.
            newcol.InternalName = name.parseForInternalName();

            DomainColumn dc = new DomainColumn(ds.ParentDataSheet.ParentWorkBook.IMDDB);
            dc.Properties = columnproperties;
            dc.RuleBase = valueMappingRule;
            dc.LoopupTable = valueMappinglookup;
            dc.ValueMappingType = valueMappingType;

            newcol.MappedDomainColumn = MappedDomainColumn;

            newcol.setProperties(dc);
            newcol.ColumnType = ColumnType.Calculated;
            newcol.IsCalculatedColumn = true;

            //workaround for inconsitent datatype when value mapping property is removed
            newcol.DataType = (DataType)Enum.Parse(typeof(DataType), columnproperties.DataType); //this is set just to trigger analysis defintion change and refresh
            newcol.CalcType = calcType;
            newcol.ParentFactName = ds.Name;
            return newcol;
        }


        /// <summary>
        /// Iterates over a copy, so RemoveDependencyOfDataSet can change DependsOnDataSets while
        /// the loop runs.
        /// </summary>
        public static void RemoveAllDataSetDependancies(this DataSetFact dsf, bool useLastStepColumns)
        {
            List<string> copyOfDependendDatasets = new List<string>();
            copyOfDependendDatasets.AddRange(dsf.DependsOnDataSets);
            foreach (string dataSetName in copyOfDependendDatasets)
            {
                dsf.RemoveDependencyOfDataSet(dataSetName, useLastStepColumns);
            }
        }

        public static MirandaList<FactColumn> GetAllSourceFactColumnsForAggreagation(this DataSetFact dsf)
        {
            //this method returns list of factcolumns referred in the aggregate columns. Used to contrhlo groupby clause in intermediary sql
            MirandaList<FactColumn> returncolumns = new MirandaList<FactColumn>();
            bool addcolumnstoreturn = false;
            // A column counts as aggregate when its own Expression, or its mapped domain column's
            // source expression, contains aggregate functions.
            foreach (FactColumn fc in dsf.FactColumnsConfigured.Where(x => x.MappedDomainColumn == null ? x.Expression.ContainsAggregateFunctions() : x.MappedDomainColumn.Properties.SourceExpression.ContainsAggregateFunctions()))
            {
                //if any column is an aggregate columns then we need to spilit the dataset
                addcolumnstoreturn = true;
                FactColumn tmpfc = (FactColumn)fc.Clone();
                // For mapped columns, the domain expression is mapped onto this column's source
                // expression before calculated fields are expanded. Only the expanded copy is
                // parsed; the configured column is left unchanged.
                string mappedExpression = tmpfc.MappedDomainColumn == null ? tmpfc.Expression : tmpfc.MappedDomainColumn.Properties.SourceExpression.GetMappedExpression(tmpfc.Properties.SourceExpression);
                tmpfc.Expression = SubtituteCalcualatedFields(dsf, mappedExpression, Quest.Analytics.Model.Enums.CalculationTypes.FactConfiguredColumn);
                tmpfc.Properties.SourceExpression = mappedExpression;

                //followign code does not create a aggregat SQL query but rather returns the column on which the aggregatfunction is applied
                MirandaList<FactColumn> factCols = dsf.GetReferencedOriginalSourceFactColumns(tmpfc);
                foreach (var col in factCols)
                {
                    // Deduplicated by friendly name, so a source column used by several aggregate
                    // columns appears once.
                    if (returncolumns.FindByFriendlyName(col) == null)
                    {
                        returncolumns.Add(col);
                    }
                }
            }
            // When aggregate columns exist but none resolved to a source column, the first
            // configured column is returned, so the caller still gets a non-empty list.
            if (addcolumnstoreturn == true && returncolumns.Count == 0)
            {
                returncolumns.Add(dsf.FactColumnsConfigured[0]);
            }
            return returncolumns;
        }

        /// <summary>
        /// Expands every reference to a calculated column of the given calcType into that column's
        /// own expression, recursively. References to single-cell columns are replaced by their
        /// quoted sample data. Example: with calculated Margin = "[Revenue]-[Cost]",
        /// "[Margin]/[Revenue]" becomes "([Revenue]-[Cost])/[Revenue]" before ConvertIfConstant
        /// runs.
        /// </summary>
        public static string SubtituteCalcualatedFields(this DataSetFact dataSetFact, string expression, CalculationTypes calcType)
        {
            var calculatedFields = dataSetFact.FactColumns.Where(v => v.ColumnType == ColumnType.Calculated && v.CalcType == calcType);
            var singleCell = dataSetFact.FactColumns.Where(v => v.IsSingleCell);
            int position = 0;
            StringBuilder stringBuilder = new StringBuilder();
            bool closedBracketFound = false;
            List<string> fieldsReferenced = new List<string>();
            // Character scan: "[" starts capturing, and the characters after it are appended until
            // "]" closes the name and stores it. The brackets themselves are never stored, because
            // the "]" check runs before appending and the "[" check runs after.
            foreach (var c in expression)
            {
                if (c == ']' && closedBracketFound)
                {
                    closedBracketFound = false;
                    fieldsReferenced.Add(stringBuilder.ToString());
                    stringBuilder.Remove(0, stringBuilder.Length);
                }
                if (closedBracketFound)
                {
                    stringBuilder.Append(c);
                }
                if (c == '[')
                {
                    closedBracketFound = true;
                    expression.Skip(1);
                }
                position++;
            }
            foreach (var field in fieldsReferenced)
            {
                // Lookup is by exact FriendlyName. Two calculated columns with the same name make
                // SingleOrDefault throw.
                var fc = calculatedFields.SingleOrDefault(f => f.FriendlyName == field);


                if (fc != null)
                {
                    string str = SubtituteCalcualatedFields(dataSetFact, fc.Expression, calcType);

                    string pattern = Regex.Escape("[") + Regex.Escape(field) + Regex.Escape("]");
                    // When the reference is already wrapped as "([name])", no extra parentheses
                    // are added. That choice applies to every occurrence of the name, because
                    // Regex.Replace replaces them all.
                    if (expression.Contains("([" + field + "])"))
                    {
                        expression = Regex.Replace(expression, pattern, str);
                    }
                    else
                    {
                        expression = Regex.Replace(expression, pattern, "(" + str + ")");
                    }
                }
                else
                {
                    var fc1 = singleCell.SingleOrDefault(f => f.FriendlyName == field);


                    if (fc1 != null)
                    {
                        string pattern = Regex.Escape("[") + Regex.Escape(field) + Regex.Escape("]");

                        var dt = DataType.Unknown;
                        expression = Regex.Replace(expression, pattern, fc1.SampleData.AddQuotes(true, ref dt).ToString());
                    }
                }
            }

            expression = expression.ConvertIfConstant();
            return expression;
        }

        /// <summary>
        /// Pushes an edited domain column into this dataset. It locates the column mapped to that
        /// domain column and updates its data type and its mapping in every step. Filter steps are
        /// adjusted, the FactColumns entry is re-pointed and renamed, and the stored data is
        /// relinked when the dataset holds data.
        /// </summary>
        public static void UpdateDatasetOnEditDomaiColumn(this DataSetFact dataSetFact,
            Workbook ParentWorkBook, DomainColumnEventArgs e)
        {
            var fc = (dataSetFact.Steps[0] as DataSourceStep).FactColumnsSourceConfigured.Find(dm => dm.MappedDomainColumn != null && dm.MappedDomainColumn.GUID == e.DomainColumn.GUID);
            if (fc == null)
            {
                //the matching mapped column can be in non source configured steps also hence search for that columns also
                foreach (DataStep step in dataSetFact.Steps)
                {
                    if (step is TransformStep)
                    {
                        TransformStep trfstp = step as TransformStep;
                        FactColumn stepFc = trfstp.AddedCols.Find(f => f.MappedDomainColumn != null && f.MappedDomainColumn.GUID == e.DomainColumn.GUID); //added  transformed cols
                        if (stepFc == null)
                        {
                            stepFc = trfstp.Transformedcols.Find(f => f.MappedDomainColumn != null && f.MappedDomainColumn.GUID == e.DomainColumn.GUID);  // transformedcols
                        }
                        if (stepFc != null)
                        {
                            fc = stepFc;
                        }
                    }
                }
            }

            if (fc != null)
            {
                // The clone carries the old domain column, so filters and
                // CreateDomainLinkedFactColumn can see the state before the edit.
                FactColumn oldFc = (FactColumn)fc.Clone();
                oldFc.MappedDomainColumn = e.OldDomainColumn;
                fc.ClearAllEvents();
                if (fc.MappedDomainColumn != null && fc.MappedDomainColumn.GUID == e.DomainColumn.GUID)
                {
                    if (fc.DataType.ToString() != e.DomainColumn.Properties.DataType)
                    {
                        fc.DataType = (DataType)Enum.Parse(typeof(DataType), e.DomainColumn.Properties.DataType);
                        fc.Properties.DataType = e.DomainColumn.Properties.DataType;
                    }
                    // The last step output must contain a column with fc's GUID, because
                    // outputColumn is dereferenced without a check.
                    MirandaList<FactColumn> outputColumns = dataSetFact.GetLastStepOutput();
                    FactColumn outputColumn = outputColumns.FindByGUID(fc);
                    outputColumn.MappedDomainColumn = e.DomainColumn;
                    dataSetFact.Steps.ApplyDomainColumnToAllSteps(fc, e.DomainColumn);
                    foreach (DataStep step in dataSetFact.Steps)
                    {
                        if (step is FilterStep)
                        {
                            var bckfc = (FactColumn)oldFc.Clone();
                            bckfc.InternalName = e.OldDomainColumn.Properties.ColumnName;
                            // When the edit changes the data type, existing column filters are
                            // removed. Otherwise they are re-pointed from a copy named after the
                            // old domain column to the updated column.
                            if (oldFc.MappedDomainColumn.Properties.DataType != e.DomainColumn.Properties.DataType)//if it does not have samee data type then disable current filters
                            {
                                (step as FilterStep).obj_FilterClass.UpdateColumSelectionFiltersOnFactColumnRemove(oldFc);
                            }
                            else
                            {
                                (step as FilterStep).obj_FilterClass.UpdateColumSelectionFiltersOnFactColumnChange(bckfc, fc);
                            }
                        }
                    }
                }
                fc.SubcribeAllEvents();

                var rfc = dataSetFact.FactColumns.Find(dm => dm.MappedDomainColumn != null && dm.MappedDomainColumn.GUID == e.DomainColumn.GUID);
                if (rfc != null)
                {
                    rfc.ClearAllEvents();
                    rfc.MappedDomainColumn = e.DomainColumn;
                    // The renderer column's InternalName is recalculated from the new domain
                    // column name through the workbook catalog.
                    rfc.InternalName = dataSetFact.ParentDataSheet.ParentWorkBook.IMDDB.CatalogGetValidName(e.DomainColumn.Properties.ColumnName);
                    rfc.SubcribeAllEvents();
                }
                // Relinking happens only when the dataset has data, either freshly refreshed or
                // already marked stale.
                if (dataSetFact.RefreshStatus == RefreshStatus.RefreshedSuccessfully ||
                        dataSetFact.RefreshStatus == RefreshStatus.StaleDataInIMDB)
                {
                    ParentWorkBook.IMDDB.CreateDomainLinkedFactColumn(oldFc, fc);
                }
            }
        }


        /// <summary>
        /// Handles removal of a global variable. A refreshed dataset that referenced it is marked
        /// StaleDataInIMDB first, so the next check also matches that state. Columns and the data
        /// source filter are updated only when the dataset has data, while every step is updated in
        /// all cases.
        /// </summary>
        public static void UpdateDatasetONDeleteGlobalVariable(this DataSetFact dataSetFact, GlobalVariable oldGV)
        {
            //set the datasource refrence status
            if (dataSetFact.RefreshStatus == RefreshStatus.RefreshedSuccessfully)//if the dataset is refreshed 
            {
                if (dataSetFact.ContainsGlobalVariableReference(oldGV))
                {
                    dataSetFact.RefreshStatus = RefreshStatus.StaleDataInIMDB;
                }
            }

            //if the refresh is not successfull then dont update
            if (dataSetFact.RefreshStatus == RefreshStatus.RefreshedSuccessfully || dataSetFact.RefreshStatus == RefreshStatus.StaleDataInIMDB)
            {
                //update calculated columns
                dataSetFact.FactColumns.UpdateColumnOnEditGlobalVariable(oldGV);

                //update filterstep
                dataSetFact.objDataSourceFilter.DeleteGlobalVariableInExpression(oldGV.m_varNameInExpression);
            }
            foreach (DataStep objStep in dataSetFact.Steps)
            {
                objStep.UpdateStepOnEditGlobalVarable(oldGV);
            }
        }

        /// <summary>
        /// A value-only change only marks a refreshed, referencing dataset as stale. A rename
        /// rewrites columns, when data exists, and every step. An edit that is neither leaves the
        /// dataset untouched.
        /// </summary>
        public static void UpdateDatasetONEditGlobalVariable(this DataSetFact dataSetFact, GlobalVariable oldGV, GlobalVariable newGV)
        {
            if(newGV.IsOnlyValueChanged(oldGV))
            {

                if (dataSetFact.RefreshStatus == RefreshStatus.RefreshedSuccessfully )//if the dataset is refreshed 
                {
                    if (dataSetFact.ContainsGlobalVariableReference(oldGV))
                    {
                        dataSetFact.RefreshStatus = RefreshStatus.StaleDataInIMDB;
                    }
                }
            }
            else if (newGV.m_varName != oldGV.m_varName)
            {
                //if the refresh is not successfull then dont update
                if (dataSetFact.RefreshStatus == RefreshStatus.RefreshedSuccessfully || dataSetFact.RefreshStatus == RefreshStatus.StaleDataInIMDB)
                {
                    //update calculated columns
                    dataSetFact.FactColumns.UpdateColumnOnEditGlobalVariable(oldGV, newGV);
                }
                foreach (DataStep objStep in dataSetFact.Steps)
                {
                    objStep.UpdateStepOnEditGlobalVarable(oldGV, newGV);
                }
            }
        }

        /// <summary>
        /// Looks for a reference in three places in order: last-step output columns whose
        /// expressions FactColumnsWithInvalidExpressions reports for the variable, the data source
        /// filter, then each step. It stops at the first step that reports one.
        /// </summary>
        public static bool ContainsGlobalVariableReference(this DataSetFact dataSetFact, GlobalVariable gVar)
        {
            bool isglobalvariablerefrenced = false;
            MirandaList<FactColumn> factColumns = dataSetFact.GetLastStepOutput().FactColumnsWithInvalidExpressions(gVar);
            isglobalvariablerefrenced = factColumns.Count > 0 || dataSetFact.objDataSourceFilter.ContainsGlobalVariableRefrence(gVar.m_varName);
            if (isglobalvariablerefrenced == false)
            {
                foreach (DataStep objStep in dataSetFact.Steps)
                {
                    isglobalvariablerefrenced = objStep.ContainsGlobalVariableReference(gVar);
                    if (isglobalvariablerefrenced)
                        break;
                }
            }
            return isglobalvariablerefrenced;
        }

    }
}
