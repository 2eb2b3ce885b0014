/*
 * Builds a flat snapshot column list from a view's selected columns, and checks the global
 * variables that column expressions use. GetSnapShotFactColumns clones each non-grouped column and
 * gives the clone a new friendly name chosen by its data type. It rewrites the clone's expression
 * to point at that name, or to a TruncateDate call for truncated date parts, and clears hierarchy,
 * calculation, lookup and mapping settings. Names already emitted are kept in a running list that
 * feeds the aggregate-suffix check and getNextUniqueName. ValidateExistanceofGlobalVariales uses
 * GetExpressionDataType to compare each expression's evaluated type with its column's type.
 * GetUnboundColumnsFromFactCols wraps view columns as nested-expression unbound columns through
 * the IMDDB.
 */
using Quest.Analytics.Model;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quest.Analytics.StringResources;

namespace Quest.Analytics.Application
{
    public static class AppMirandaListFactColumnExtensions
    {
        /// <summary>
        /// Each emitted clone gets a name built from the source column's names, its date view
        /// option, its aggregate and its parent dataset's friendly name. The source columns are
        /// read from viewSelectedColumns, and their FriendlyName is also rewritten along the way.
        /// dropColumns only supplies the base name for expanded date parts, and
        /// useTruncateExpreToDate switches date parts from renamed columns to TruncateDate
        /// dimensions.
        /// </summary>
        public static MirandaList<FactColumn> GetSnapShotFactColumns(this MirandaList<FactColumn> viewSelectedColumns, DataSheetType sourceView, Workbook ProjectWorkBook, List<DropColumn> dropColumns, bool useTruncateExpreToDate)
        {
            // Output list; its order follows viewSelectedColumns, minus skipped entries.
            MirandaList<FactColumn> lstSelectedCols = new MirandaList<FactColumn>();
            // Names accepted so far, in output order. The Decimal aggregate check and
            // getNextUniqueName read it.
            List<string> lstcolFriendlyWords = new List<string>();
            // Grouped-dimension columns never reach the output.
            var lstToSelect = viewSelectedColumns.FindAll(f => f.CalcType != CalculationTypes.GroupedDimension);
            foreach (var fc in lstToSelect)
            {
                FactColumn fcNew = (FactColumn)fc.Clone();

                var dpCol = dropColumns.FirstOrDefault(f => f.Column.InternalName == fc.InternalName && f.ExpandUpto == fc.DateViewOption);
                // With truncation on, expanded Date/UTCTime columns that are not custom-hierarchy
                // children are skipped entirely and produce no output column.
                if (!((fcNew.DataType == DataType.Date || fcNew.DataType == DataType.UTCTime) && useTruncateExpreToDate && fcNew.IsExpanded && !(fcNew.IsCustomHierarchyChildColumn())))
                {   
                    // A column mapped to a domain column is repointed at its own stored column
                    // name, e.g. "[Region]", and loses the mapping.
                    if (fc.MappedDomainColumn != null)
                    {
                        fcNew.Expression = "["+fc.Properties.ColumnName+"]";
                        fcNew.MappedDomainColumn = null;
                    }

                    if (!string.IsNullOrEmpty(fc.EditableName))
                    {
                        // && binds tighter than ||, so this reads as (Date with any view option
                        // but None) or (UTCTime with any option but Date). Example: EditableName
                        // "Order date" with option Month gives "Order date month".
                        if(fc.DataType == DataType.Date && fc.DateViewOption != DateOptionView.None || fc.DataType == DataType.UTCTime && fc.DateViewOption != DateOptionView.Date)
                        {
                            if (dpCol != null)
                            {
                                // Written onto fc, not fcNew, because every branch below derives
                                // the clone's name from fc.FriendlyName.
                                fc.FriendlyName = dpCol.Column.EditableName + " " + fc.DateViewOption.ToString().ToLower();
                            }
                            else
                            {
                                fc.FriendlyName = fc.EditableName + " " + fc.DateViewOption.ToString().ToLower();
                            }
                        }
                        else
                        {
                            fc.FriendlyName = fc.EditableName;
                        }
                    }

                    if (fc.DataType == DataType.Date || fc.DataType == DataType.UTCTime)
                    {
                        // Aggregated dates are prefixed with the aggregate's enum name, giving
                        // "<Aggregate>_<name>".
                        if (fc.Aggregate != AggregateType.None)
                        {
                            fcNew.FriendlyName = fc.Aggregate.ToString() + "_" + fc.FriendlyName;
                        }
                        else if (fc.DateViewOption != DateOptionView.None && fc.DateViewOption != DateOptionView.UTCTime)
                        {
                            if (useTruncateExpreToDate)
                            {
                                // The count includes fc itself, so more than one means another
                                // view column shares the name, ignoring case. Example: "Order date
                                // month" clashing in dataset "Sales" becomes "Order date_Sales".
                                // If the suffix is absent, the clone keeps its cloned name.
                                if (viewSelectedColumns.FindAll(f => f.FriendlyName.ToUpper() == fc.FriendlyName.ToUpper()).Count() > 1)
                                {
                                    string suffix1 = " " + fc.DateViewOption.ToString().ToLower();
                                    if (fc.FriendlyName.Contains(suffix1))
                                    {
                                        fcNew.FriendlyName = fc.FriendlyName.Remove(fc.FriendlyName.LastIndexOf(suffix1)) + "_" + (ProjectWorkBook.DataSheet.GetDataSetFactByName(fc.ParentFactName)).FriendlyName;
                                    }
                                }
                                else
                                {
                                    // Without a clash only the trailing date-part word is dropped:
                                    // "Order date month" becomes "Order date".
                                    string suffix1 = " " + fc.DateViewOption.ToString().ToLower();
                                    if (fc.FriendlyName.Contains(suffix1))
                                    {
                                        fcNew.FriendlyName = fc.FriendlyName.Remove(fc.FriendlyName.LastIndexOf(" " + fc.DateViewOption.ToString().ToLower()));
                                    }
                                }
                                // Quarter uses the token 'qtr'; every other part uses its
                                // lowercased enum name. Example: TruncateDate([Order
                                // date],'month').
                                if (fcNew.DateViewOption == DateOptionView.Quarter)
                                {
                                    fcNew.Properties.SourceExpression = string.Format("TruncateDate([{0}],'{1}')", fcNew.FriendlyName, "qtr");
                                }
                                else
                                {
                                    fcNew.Properties.SourceExpression = string.Format("TruncateDate([{0}],'{1}')", fcNew.FriendlyName, fcNew.DateViewOption.ToString().ToLower());
                                }
                                // None and UTCTime are already excluded in this branch, so only
                                // Time maps to UTCTime granularity. Other parts keep their own
                                // level.
                                if (fcNew.DateViewOption == DateOptionView.None || fcNew.DateViewOption == DateOptionView.Time || fcNew.DateViewOption == DateOptionView.UTCTime)
                                {
                                    fcNew.Granularity = DateOptionView.UTCTime;
                                }
                                else
                                {
                                    fcNew.Granularity = fcNew.DateViewOption;
                                }
                                // The clone becomes a plain dimension computed by its TruncateDate
                                // expression. Its date view option is cleared so the truncation is
                                // not applied again as a view option.
                                fcNew.GUID = fcNew.GroupRootGuid;
                                fcNew.NoOfPeriods = 0;
                                fcNew.Expression = fcNew.Properties.SourceExpression;
                                fcNew.UseExpression = true;
                                fcNew.Properties.UseExpression = true;
                                fcNew.DateViewOption = DateOptionView.None;
                                fcNew.IsCalcualtionUpdated = false;
                                fcNew.ColumnType = ColumnType.Dimension;
                                fcNew.EditableName = null;
                            }
                            else
                                fcNew.FriendlyName = fc.FriendlyName.Replace(" ", "_");
                        }
                        else
                        {
                            // Plain dates (option None or UTCTime) get "_<dataset name>" only when
                            // another view column shares their name, ignoring case.
                            if (viewSelectedColumns.FindAll(f => f.FriendlyName.ToUpper() == fc.FriendlyName.ToUpper()).Count() > 1)
                            {
                                fcNew.FriendlyName = fc.FriendlyName + "_" + (ProjectWorkBook.DataSheet.GetDataSetFactByName(fc.ParentFactName)).FriendlyName;
                            }
                            else
                            {
                                fcNew.FriendlyName = fc.FriendlyName;
                            }

                            fcNew.Name = fcNew.FriendlyName;
                            fcNew.Properties.SourceExpression = "[" + fcNew.Name + "]";
                            fcNew.Expression = "[" + fcNew.Name + "]";
                        }
                    }
                    else if (fcNew.DataType == DataType.Decimal)
                    {
                      if (fc.FriendlyName == "Count of rows" || fc.InternalName == "count_of_rows") // count rows/record count
                      /// count_of_rows is internal name of column used for storing count of rows while loading data to IMDDB.  For new attach and append mode a calculated column is created 
                      /// so this change is not needed but for backwards compatibility with stats engine.  If an existing dataset is refreshed we could have a issue.
                      {
                        fcNew.FriendlyName = "OriginalCount";
                        }
                        else if (sourceView != DataSheetType.FlatView)
                        {
                            // In non-flat views an aggregated decimal whose name was already
                            // emitted gets the aggregate appended, e.g. a second "Amount" becomes
                            // "Amount_<Aggregate>". This checks the emitted names, not the whole
                            // view, so the first occurrence keeps the plain name.
                            if (fc.Aggregate != AggregateType.None && lstcolFriendlyWords.Where(c => c.ToUpper() == fc.FriendlyName.ToUpper()).Count() >= 1)
                                fcNew.FriendlyName = fc.FriendlyName + "_" + fc.Aggregate.ToString();
                            else
                                fcNew.FriendlyName = fc.FriendlyName;
                        }
                        else
                        {
                            fcNew.FriendlyName = fc.FriendlyName;
                        }
                    }
                    else if (fcNew.DataType == DataType.String)
                    {
                        // Unlike the Decimal branch, only the friendly name is matched here, not
                        // count_of_rows.
                        if (fc.FriendlyName == "Count of rows")
                        {
                            fcNew.FriendlyName = "OriginalCount";
                        }
                        else if (sourceView != DataSheetType.FlatView)
                        {
                            // In non-flat views a clash across the view adds the aggregate (if
                            // any) and the parent dataset name, e.g. "Name_Sales" or
                            // "Name_<Aggregate>_Sales".
                            if (viewSelectedColumns.FindAll(f => f.FriendlyName.ToUpper() == fc.FriendlyName.ToUpper()).Count() > 1)
                            {
                                if (fc.Aggregate != AggregateType.None)
                                {
                                    fcNew.FriendlyName = fc.FriendlyName + "_" + fc.Aggregate.ToString() + "_" + (ProjectWorkBook.DataSheet.GetDataSetFactByName(fc.ParentFactName)).FriendlyName;

                                }
                                else
                                {
                                    fcNew.FriendlyName = fc.FriendlyName + "_" + (ProjectWorkBook.DataSheet.GetDataSetFactByName(fc.ParentFactName)).FriendlyName;
                                }
                            }
                            else
                            {
                                fcNew.FriendlyName = fc.FriendlyName;
                            }
                        }
                        else
                        {                            
                            // Flat views disambiguate clashes with the dataset name only.
                            if (viewSelectedColumns.FindAll(f => f.FriendlyName.ToUpper() == fc.FriendlyName.ToUpper()).Count() > 1)
                            {
                                fcNew.FriendlyName = fc.FriendlyName + "_" + (ProjectWorkBook.DataSheet.GetDataSetFactByName(fc.ParentFactName)).FriendlyName;
                            }
                            else
                            {
                                fcNew.FriendlyName = fc.FriendlyName;
                            }
                        }
                    }
                    // Final pass against every name emitted so far. Name and ColumnName are then
                    // set to the same value, so all three stay equal.
                    fcNew.FriendlyName = lstcolFriendlyWords.getNextUniqueName(fcNew.FriendlyName, fcNew.FriendlyName);
                    fcNew.Name = fcNew.FriendlyName;
                    fcNew.Properties.ColumnName = fcNew.FriendlyName;
                    // Every copy gets a plain "[Name]" expression, except one that was given a
                    // TruncateDate expression above.
                    if(!((fc.DataType == DataType.Date || fc.DataType == DataType.UTCTime) && useTruncateExpreToDate && fc.Aggregate == AggregateType.None && fc.DateViewOption != DateOptionView.None && fc.DateViewOption != DateOptionView.UTCTime))
                    {
                        // Built after the final name is known, so the expression references the
                        // column as it is stored.
                        fcNew.Properties.SourceExpression = "[" + fcNew.Name + "]";
                        fcNew.Expression = "[" + fcNew.Name + "]";
                    }                    
                    // The snapshot column is reduced to a plain stored column. Calculation,
                    // hierarchy links, lookup, rules, mapping and group membership are cleared.
                    fcNew.CalcType = CalculationTypes.None;
                    fcNew.HasHierarchyChieldren = false;
                    fcNew.NextHierarchyColumn = null;
                    fcNew.NextHierarchyColumnName = string.Empty;
                    fcNew.HierarchyParent = null;
                    fcNew.HierarchyParentName = string.Empty;
                    fcNew.IsCalculatedColumn = false;
                    fcNew.IsSingleCell = false;
                    fcNew.LookupTable = null;
                    fcNew.RuleBase = null;
                    fcNew.MappingType = MappingType.None;
                    fcNew.IsGroupMember = false;                    
                    fcNew.EditableName = null;
                    lstSelectedCols.Add(fcNew);
                    lstcolFriendlyWords.Add(fcNew.FriendlyName);
                }
            }
            // Run once over the whole list after every name is fixed.
            lstSelectedCols.ValidateFCNameAgainstKayWords(false);            
            return lstSelectedCols;
        }
        /// <summary>
        /// Checks whether the Global Variables present in expression exist in the GlobalVariables list passed.
        /// </summary>
        /// <param name="fclist"></param>
        /// <param name="gvList"></param>
        /// <param name="dsf"></param>
        public static void ValidateExistanceofGlobalVariales(this MirandaList<FactColumn> fclist, List<GlobalVariable> gvList, DataSetFact dsf)
        {
            // Any exception is rethrown as is to the caller.
            try
            {
                List<string> gvVariablesNotExist = new List<string>();

                // Get all global variables that are being used across dataset.
                foreach (var fc in fclist)
                {
                    // Extracts the global-variable names referenced in each column's source
                    // expression.
                    List<string> gVars = fc.Properties.SourceExpression.GetGlobalVariablesFromExpression();

                    foreach (string GVName in gVars)
                    {
                        // SingleOrDefault throws if two globals share the same m_varName.
                        GlobalVariable globalVariable = gvList.SingleOrDefault(g => g.m_varName == GVName);
                        if (globalVariable == null)
                        {
                            gvVariablesNotExist.Add(GVName);
                        }
                        else
                        {
                            /// Check datatype
                            var exprResDT = fc.Properties.SourceExpression.GetExpressionDataType(dsf);

                            // Compares the evaluated type of the whole expression with the
                            // column's type. The first mismatch throws at once, before missing
                            // variables are reported.
                            if (fc.DataType != exprResDT)
                            {
                                throw new Exception(String.Format("GlobalVariable {0}'s datatype does not match with the datatype of column {1} in which it is used. You have to reconfigure Dataset {2}.", globalVariable.m_varName, fc.FriendlyName, fc.ParentFactName));
                            }
                        }
                    }
                }
                
                // Missing names are gathered across all columns and reported together. A name used
                // in several columns appears once per use.
                if (gvVariablesNotExist.Count > 0)
                {
                    throw new Exception(string.Format("The following required global variables are missing from the workbook.{0}GlobalVariables: {1}", Environment.NewLine, gvVariablesNotExist.joinListValues(",")));
                }
            }
            catch (Exception gve)
            {
                throw gve;
            }
        }        

        /// <summary>
        /// Gets a type by evaluating the expression over the dataset's data table in DomainColumn
        /// context. It then classifies the string form of the first result value with
        /// ValueTypeInfo.
        /// </summary>
        public static DataType GetExpressionDataType(this string expression, DataSetFact dsf)
        {
            DataType exprResDT = DataType.Unknown;

            System.Data.DataTable dtable = dsf.GetDataTable();
            Quest.Talsaro.IMDDB.Expressions.ExpressionEvaluator verifyCalculation = new Quest.Talsaro.IMDDB.Expressions.ExpressionEvaluator(Model.Enums.ExpressionContext.DomainColumn);
            object[] data = verifyCalculation.GetCalculatedData(dsf, expression, dtable, dsf.ParentDataSheet.ParentWorkBook.IMDDB);
            // An empty result leaves the type as Unknown.
            var datacol = data.Count() > 0 ? Convert.ToString(data[0]) : null;
            // Only the first value is inspected; later rows do not affect the type.
            if (data.Count() > 0)
                exprResDT = Model.ValueType.ValueTypeInfo(Convert.ToString(data[0]));
            return exprResDT;
        }

        #region Unbound Columns  Code moved from ExecutionEngine

        /// <summary>
        /// Produces one nested-expression UnboundColumn per view column, in the same order. The
        /// IMDDB sets each nested expression given all view columns and the selected columns.
        /// </summary>
        public static MirandaList<UnboundColumn> GetUnboundColumnsFromFactCols(this MirandaList<FactColumn> viewColumns, IIMDBInterface IMDDB, MirandaList<FactColumn> selectedCols)
        {
            MirandaList<UnboundColumn> lstUnboundCols = new MirandaList<UnboundColumn>();
            foreach (var fc in viewColumns)
            {
                UnboundColumn ubc = new UnboundColumn(UnboundCalculationType.NestedExpression, fc);
                IMDDB.SetNestedExpressionForUnboundColumn(ubc, viewColumns, selectedCols);
                // Every unbound column is given the same selectedCols list reference.
                ubc.SelectedColumns = selectedCols; ;                
                lstUnboundCols.Add(ubc);
            }
            return lstUnboundCols;
        }

        #endregion
    }
}
