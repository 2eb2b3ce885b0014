/*
 * Feeds a transform step's rows into a data load by reading the dataset's current data back out of
 * the workbook's IMDDB instead of from an external source. Prepare builds the column lists:
 * columns the step deletes are dropped, and transformed and added columns become temporary
 * view-calculated columns carrying a name suffix. Referenced source columns are pulled in,
 * existing row ids are recorded, and the data fact's column lists are replaced. DataRows reads the
 * temporary columns in preference to the plain ones, and RemoveViewCalculatedCols unregisters them
 * afterwards, so Prepare must run before both.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;

using Quest.Analytics.Utils;
using Quest.Analytics.Model;
using Quest.FastData;
using Enums = Quest.Analytics.Model.Enums;

namespace Quest.Analytics.Application.Tasks
{
    public class TransformStepReader : DataReader
    {
        public TransformStep TStep { get; set; }
        public DataSetFact ActiveDataSet { get; set; }
        private string m_readOnlyDataTableName = string.Empty;
         
        /// <summary>
        /// Column transformations read every row; any other transform type reads only the filtered
        /// result rows.
        /// </summary>
        private Enums.ResultType resType;
        /// <summary>
        /// Starts empty so DataRows still works when Prepare created no temporary columns.
        /// </summary>
        private MirandaList<FactColumn> viewCalColsForCalculation = new MirandaList<FactColumn>();

        /// <summary>
        /// Appended to a column's friendly name to form its temporary view-calculated twin, e.g.
        /// "Price" becomes "Price_TempViewCalcCol"; DataRows relies on this exact suffix to find
        /// the twin.
        /// </summary>
        private readonly string tempColSuffix = "_TempViewCalcCol";
        public TransformStepReader(DataSetFact dfact)
            : base(dfact)
        {
        }

        /// <summary>
        /// There is no external connection: rows come from the IMDDB already held by the workbook,
        /// so opening and closing do nothing and the reader always reports connected.
        /// </summary>
        public override void OpenConnection()
        {
        }

        public override void CloseConnection()
        {
        }

        public override bool isConnected
        {
            get { return true; }
        }

        public override void Prepare()
        {
            IsDataSourceStepReader = false;
            DataStepType = Enums.DataSetFactStepType.Transformcols;
            mDataFact.DataSource.RefreshMode = Enums.RefreshMode.Refresh;

            // TStep must be in Steps and must not be the first step, otherwise the index before it
            // is out of range. This prepared list stays in place while the column lists and
            // temporary columns below are built.
            mDataFact.OriginalFactColumns = ActiveDataSet.Steps[ActiveDataSet.Steps.IndexOf(TStep) - 1].GetNewColumnList().PrepareFactColumnsForTransformStep(false);

            ReadRowFactColumns = new MirandaList<FactColumn>();
            // GetDataColumns returns the pre-transform columns plus their referenced source
            // columns; these define what is read and the shape of the row template.
            ReadRowFactColumns.AddRange(GetDataColumns());

            m_readOnlyDataTableName = "TransformStep_SourceDataTable_" + ActiveDataSet.Name;
            if (TStep.TransFormType == TransformType.ColumnTransformation)
            {
                resType = Enums.ResultType.AllRows;
            }
            else
            {
                resType = Enums.ResultType.ResultRowsFiltered;
            }
            if (ReadRowFactColumns.Count > 0)
            {
                viewCalColsForCalculation = AddViewCalcColsForCalculation();
            }
        
            // Uses the configured list before it is replaced further down. The first value of each
            // row returned for its last column is stored as a row id.
            var rows = ActiveDataSet.ParentDataSheet.ParentWorkBook.IMDDB.GetDataRows(new MirandaList<FactColumn> { mDataFact.FactColumnsConfigured.LastOrDefault() }, Enums.ResultType.AllRows, "");
            foreach(var row in rows)
            {
                RowIds.Add(Convert.ToUInt32(row[0]));
            }
            
            // Has a side effect: for a column transformation, columns deleted by the step are
            // unregistered from the IMDDB here.
            mDataFact.LastRefreshedFactColumns = GetColumnsToUnRegister();
            // Replaces the prepared list from above with the previous step's plain column list.
            // When nStep is the step's 1-based position, this is the same step as IndexOf(TStep) -
            // 1.
            mDataFact.OriginalFactColumns = ActiveDataSet.Steps[TStep.nStep - 2].GetNewColumnList();
    
            // The configured columns become the post-transform set: transformed and added columns,
            // typed as measure, attribute or configurable.
            mDataFact.FactColumnsConfigured = GetColumnsToLoadIntoIMDDB(false);
            mDataFact.objDataSourceFilter = new Filter();
            FactColumnRow = DBRow.FromFactColumns(ReadRowFactColumns);
        }

        /// <summary>
        /// Changes the column definitions in place: columns aggregated by average or count are
        /// switched to Float, and the same list is returned.
        /// </summary>
        private MirandaList<FactColumn> GetColumnsForDBRow()
        {
            foreach (FactColumn fc in ReadRowFactColumns)
            {
                if (fc.Aggregate == Enums.AggregateType.avg || fc.Aggregate == Enums.AggregateType.count)
                {
                    fc.DataType = Enums.DataType.Float;
                }
            }
            return ReadRowFactColumns;
        }

        public override MirandaList<FactColumn> GetDataColumns()
        {
            return GetColumnsToLoadIntoIMDDB(true);
        }

        /// <summary>
        /// Yields nothing when there are no columns to read. Temporary columns are listed first,
        /// and plain columns sharing a GUID with one of them are left out, so each column is read
        /// once.
        /// </summary>
        public override IEnumerable<DBRow> DataRows()
        {
            List<string> dateFormats = Quest.Analytics.Model.ValueType.GetDateTimePatterns();
            MirandaList<FactColumn> colsToRead = new MirandaList<FactColumn>();

            colsToRead.AddRange(viewCalColsForCalculation);
            colsToRead.AddRange(ReadRowFactColumns.Where(fc => !viewCalColsForCalculation.Any(f => f.GUID == fc.GUID)));

            if (colsToRead.Count == 0)
            {
                yield break;
            }
            long totalDataLength = imdb.GetMaxDataLength(colsToRead[0]);
            // The data length of the first column picks the reader: over 1,000,000 uses the
            // large-data path, otherwise the normal one, both honouring resType.
            var dataRows = totalDataLength > 1000000 ? imdb.GetDataRowsForLargeData(colsToRead, resType, string.Empty) : imdb.GetDataRows(colsToRead, resType, string.Empty);
            StringBuilder stb = new StringBuilder();
            foreach (FastRow row in dataRows)
            { 
                // Each output row starts as a copy of the template built in Prepare.
                DBRow dbRowLoad = FactColumnRow.Duplicate();
                foreach (var col in dbRowLoad.columns)
                {
                    stb.Clear();
                    stb.Append(col.FriendlyColumnName).Append(tempColSuffix);
                    // Looks for the temporary twin, e.g. column "Sales" matches a read column
                    // named "Sales_TempViewCalcCol". SingleOrDefault throws if two read columns
                    // share that name.
                    FactColumn fc = colsToRead.SingleOrDefault(f => f.FriendlyName == stb.ToString());
                    if (fc != null)
                    {
                        // The twin's value is read through its DbAlias and converted to the target
                        // type, with ValueOnTypeConversionError used when conversion fails.
                        dbRowLoad.data[col.IMDBColumnName] = row[fc.DbAlias].ValidateData(col.ColumnDataType, col.ValueOnTypeConversionError, dateFormats);
                    }
                    else
                    {
                        // No twin: the value is read directly under the column's friendly name.
                        dbRowLoad.data[col.IMDBColumnName] = row[col.FriendlyColumnName].ValidateData(col.ColumnDataType, col.ValueOnTypeConversionError, dateFormats);
                    }
                }
                yield return dbRowLoad;
            }
        }

        /// <summary>
        /// Builds the column list for one side of the transform. With takeOriginalCol true it
        /// returns the pre-transform columns plus referenced ones; with false it returns the
        /// post-transform columns and sets their column type. Columns the step deletes, matched by
        /// Name or FriendlyName, are skipped in both cases.
        /// </summary>
        private MirandaList<FactColumn> GetColumnsToLoadIntoIMDDB(bool takeOriginalCol)
        {
            MirandaList<FactColumn> colList = new MirandaList<FactColumn>();

            foreach (FactColumn fc in ActiveDataSet.FactColumnsConfigured)
            {
                if (TStep.DeletedCols.Find(v => v.Name == fc.Name || v.FriendlyName == fc.FriendlyName) == null)
                {
                    if (TStep.Transformedcols.Find(v => v.GUID == fc.GUID) != null)
                    {
                        if (!takeOriginalCol)
                        {

                            // Uses the step's transformed definition, turned into a plain column
                            // that reads its own stored values through "[Name]".
                            FactColumn modifiedCol = TStep.Transformedcols.Find(v => v.GUID == fc.GUID);

                            FactColumn newCol = (FactColumn)modifiedCol.Clone();

                            newCol.IsCalculatedColumn = false;
                            newCol.Expression = newCol.Properties.SourceExpression = "[" + newCol.Name + "]";
                            newCol.UseExpression = false;

                            //Keep the rename applied on the transformed column
                            if(newCol.MappedDomainColumn != null)
                            {
                               newCol.InternalName = ActiveDataSet.ParentDataSheet.ParentWorkBook.IMDDB.CatalogGetValidName(newCol.MappedDomainColumn.Properties.ColumnName);
                            }

                            colList.Add(newCol);
                        }
                        else
                        {
                            // Original side: the unmodified column, stripped of any domain
                            // mapping.
                            FactColumn newCol = (FactColumn)fc.Clone();

                            newCol.Expression = newCol.Properties.SourceExpression = "[" + newCol.Name + "]";
                            newCol.MappingType = Enums.MappingType.None;
                            newCol.MappedDomainColumn = null;

                            colList.Add(newCol);
                        }
                    }                    
                    //If the transformtype is row transform then we have to add all the other columns as well to retain the excel data.
                    else if ( TStep.TransFormType == TransformType.RowTransformation)
                    {
                        // Row transformations keep every untouched column as a plain column named
                        // by its friendly name. Column transformations omit such columns.
                        FactColumn newCol = (FactColumn)fc.Clone();
                        newCol.CalcType = Enums.CalculationTypes.None;
                        newCol.MappedDomainColumn = null;
                        newCol.IsCalculatedColumn = false;
                        newCol.Name = fc.FriendlyName;

                        newCol.Expression = newCol.Properties.SourceExpression = "[" + newCol.Name + "]";
                        newCol.MappingType = Enums.MappingType.None;

                        colList.Add(newCol);
                        // newCol is the same object already in colList, so setting the flag after
                        // Add still takes effect.
                        newCol.dontapplyBusinessCol = true;
                    }
                }
            }

            //Get Added Columns
            List<FactColumn> tempList = new List<FactColumn>();
            tempList.AddRange(colList);

            // Clones of every added column are appended after the existing ones, in AddedCols
            // order.
            foreach (FactColumn newFactCol in TStep.AddedCols.CloneCopy())
            {
                FactColumn cloneCol = (FactColumn)newFactCol.Clone();
                tempList = TStep.AddedCols.Where((f => f.Expression.Contains("[" + cloneCol.FriendlyName + "]"))).ToList<FactColumn>();
                colList.Add(cloneCol);
            }


            if (!takeOriginalCol)
            {
                foreach (FactColumn fc in colList)
                {
                    // Only added columns can still be calculated at this point, because every
                    // branch above clears IsCalculatedColumn except for transformed columns taken
                    // with takeOriginalCol true.
                    if (fc.IsCalculatedColumn)
                    {
                        fc.ColumnType = Enums.ColumnType.ConfigurableColumn;
                    }
                    else if (fc.DataType == Enums.DataType.Float)
                    {
                        fc.ColumnType = Enums.ColumnType.Measure;
                    }
                    else
                    {
                        fc.ColumnType = Enums.ColumnType.Attribute;
                    }
                }
            }

            //Keep pulling the referenced columns also, else IMDDB becomes inconsistent and no rows are seen.
            if (takeOriginalCol)
            {
                colList.AddRange(GetRefreencedCols(colList));
            }
            return colList;
        }

        /// <summary>
        /// Collects clones of the original source columns that the given columns reference and that
        /// are not already in the list, with no duplicates by GUID. When deletedcols is given, only
        /// referenced columns that appear in it are kept. Each new column is inserted at the front,
        /// so references found as A then B end up as [B, A].
        /// </summary>
        private MirandaList<FactColumn> GetRefreencedCols(MirandaList<FactColumn> collist, MirandaList<FactColumn> deletedcols = null)
        {
            MirandaList<FactColumn> additionalCols = new MirandaList<FactColumn>();
            foreach (FactColumn fc in collist)
            {
                foreach (FactColumn rfc in mDataFact.GetReferencedOriginalSourceFactColumns(fc))
                {
                    if (!collist.Any(fCol => fCol.GUID == rfc.GUID) && !additionalCols.Any(fCol => fCol.GUID == rfc.GUID))
                    {
                        if (deletedcols == null || deletedcols.Any(fl => fl.GUID == rfc.GUID))
                        {
                            additionalCols.Insert(0, (FactColumn)rfc.Clone());
                        }
                    }
                }
            }
            return additionalCols;
        }

        /// <summary>
        /// Produces the columns recorded as last refreshed. For a column transformation these are
        /// the transformed columns, and columns deleted by Name are unregistered as a side effect.
        /// For a row transformation the list is a copy of every configured column. Referenced
        /// columns are added only if the step deletes them.
        /// </summary>
        private MirandaList<FactColumn> GetColumnsToUnRegister()
        {
            MirandaList<FactColumn> colList = new MirandaList<FactColumn>();
            if (TStep.TransFormType == TransformType.ColumnTransformation)
            {
                foreach (FactColumn fc in ActiveDataSet.FactColumnsConfigured)
                {
                    if (TStep.DeletedCols.Find(v => v.Name == fc.Name) != null)
                    {
                        imdb.UnregisterFactColumn(fc);
                    }
                    if (TStep.Transformedcols.Find(v => v.GUID == fc.GUID) != null)
                    {
                        colList.Add(fc);
                    }
                }
            }
            else
            {
                colList.AddRange(ActiveDataSet.FactColumnsConfigured.CloneCopy());
            }

            colList.AddRange(GetRefreencedCols(colList, TStep.DeletedCols));
            return colList;
        }

        /// <summary>
        /// Creates the temporary view-calculated columns DataRows reads. Transformed columns keep
        /// the original friendly name, so the suffix matches the lookup in DataRows.
        /// Row-transformation columns reuse stored values without recalculation.
        /// </summary>
        private MirandaList<FactColumn> AddViewCalcColsForCalculation()
        {
            MirandaList<FactColumn> resColList = new MirandaList<FactColumn>();

            MirandaList<FactColumn> addedColList = TStep.AddedCols.CloneCopy();
            foreach (FactColumn fc in ActiveDataSet.FactColumnsConfigured)
            {
                if (TStep.DeletedCols.Find(v => v.Name == fc.Name) == null)
                {
                    FactColumn transFormedCol = TStep.Transformedcols.Find(v => v.GUID == fc.GUID);
                    if (transFormedCol != null)
                    {
                        FactColumn newCol = (FactColumn)transFormedCol.Clone();
                        newCol.FriendlyName = fc.FriendlyName;
                        CreateViewCalculatedColumn(newCol, true);
                        resColList.Add(newCol);
                    }
                    else if (TStep.TransFormType == TransformType.RowTransformation)
                    {
                        FactColumn newCol = (FactColumn)fc.Clone();
                        newCol.Expression = newCol.Properties.SourceExpression = "[" + newCol.FriendlyName + "]";
                        CreateViewCalculatedColumn(newCol, false);
                        resColList.Add(newCol,true);
                    }
                }
            }

            //Get Added Columns
            foreach (FactColumn col in addedColList)
            {
                //Create ViewCalculatedColumn
                CreateViewCalculatedColumn(col, true);
                // After an added column is renamed, references to its old name in all added
                // expressions are rewritten, e.g. "[Margin]" becomes "[Margin_TempViewCalcCol]".
                // Only columns still to be calculated benefit, so an added column can refer to
                // those before it in the list.
                addedColList.ForEach(f => f.Expression = f.Expression.Replace("[" + col.FriendlyName.Replace(tempColSuffix, "") + "]", "[" + col.FriendlyName + "]"));
                //Add created Column to List
                resColList.Add(col);
                var factConfigColumns = ActiveDataSet.FactColumnsConfigured;
                // Each added column sits in the dataset's configured list while later added
                // columns are calculated.
                factConfigColumns.Add(col);

                ActiveDataSet.FactColumnsConfigured = factConfigColumns;
            }

            foreach (FactColumn col in addedColList)
            {
                // The added columns are taken out again, matched by GUID, so the configured list
                // ends as it began.
                ActiveDataSet.FactColumnsConfigured.Remove(ActiveDataSet.FactColumnsConfigured.SingleOrDefault(f => f.GUID == col.GUID));
            }

            //Get Referenced Columns
            foreach (FactColumn fc in GetRefreencedCols(resColList))
            {
                // Referenced source columns also get temporary twins, because the transformed
                // expressions read them.
                CreateViewCalculatedColumn(fc, true);
                resColList.Add(fc);
            }

            return resColList;
        }

        /// <summary>
        /// Changes fc in place and must run once per column, since a second call would append the
        /// suffix twice. The default "[Name]" expression is set before the rename, so it still
        /// points to the source column. needToReCalculate false marks the calculation as already up
        /// to date.
        /// </summary>
        private void CreateViewCalculatedColumn(FactColumn fc, bool needToReCalculate)
        {
            if (string.IsNullOrEmpty(fc.Expression) && !fc.IsCalculatedColumn)
            {
                fc.Expression = "[" + fc.Name + "]";
            }
            fc.FriendlyName += tempColSuffix;
            fc.Name = fc.FriendlyName;
            fc.InternalName = ActiveDataSet.ParentDataSheet.ParentWorkBook.IMDDB.CatalogGetValidName(fc.FriendlyName);
            fc.IsCalculatedColumn = false;
            fc.ColumnType = Enums.ColumnType.ConfigurableColumn;
            fc.CalcType = Enums.CalculationTypes.ViewCalc;
            fc.IsCalcualtionUpdated = !needToReCalculate;
            fc.MappedDomainColumn = null;
            ActiveDataSet.ParentDataSheet.ParentWorkBook.IMDDB.CalcualateColumn(fc, "");
            ActiveDataSet.ParentDataSheet.ParentWorkBook.IMDDB.FlushAllCachedBuffers(ActiveDataSet);

        }
        /// <summary>
        /// Unregisters every temporary column that Prepare created, from the workbook's IMDDB.
        /// </summary>
        public void RemoveViewCalculatedCols()
        {
            foreach (FactColumn fc in viewCalColsForCalculation)
            {
                ActiveDataSet.ParentDataSheet.ParentWorkBook.IMDDB.UnregisterFactColumn(fc);
            }
        }

    }
}
