/*
 * Removes chart series when their dropped column goes away and tidies the axes left behind,
 * applies preset header, footer and chart-area styles, and reorders dimension columns and axes
 * while keeping SortColumns in step with the new column order. It also brings mark colour values
 * into line with a freshly loaded set of distinct values, and keeps undo and redo histories as XML
 * snapshots of the view. The column swaps, axis reorder and DualAxisSync finish by calling
 * updateSchemaState and firing an ObserverWeb event for the view's GUID so web clients can
 * refresh. Undo and Redo each first snapshot the current state onto the opposite log and then
 * reload the stored XML into this object. Both logs are capped at five entries.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;
using Quest.Analytics.Model.Chart;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.Interfaces;
using Quest.Analytics.StringResources;
using Quest.Analytics.Utils;
using Quest.Analytics.Utils.Observers;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// Base class for all chartviews.
    /// </summary>
    public abstract partial class ChartViewBase : ViewDataBase, IMarksElement
    {
        #region swap methods

        /// <summary>
        /// Remove Rows,Columns, Legend Charts
        /// </summary>
        /// <param name="DroppedColumn"></param>
        /// <returns></returns>
        private bool RemoveSeries(DropColumn DroppedColumn)
        {
            // Matching series are gathered first and removed in a second loop, because removing
            // from Series while the Where query is enumerating it would break the enumeration.
            // Every series whose DropColumn has the dropped column's GUID is removed.
            List<ChartSeries> listSeriesToRemove = new List<ChartSeries>();
            listSeriesToRemove.AddRange(this.Series.Where(f => (f.DropColumn.GUID == DroppedColumn.GUID)).Select(f => f).ToList());
            
            foreach (ChartSeries ser in listSeriesToRemove)
            {
                this.Series.Remove(ser);
            }

            // If exactly one series is left on a Style7 bar chart, its mark colour is switched off
            // solid colour.
            if (this.Series.Count == 1 && Style == ElementStyle.Style7 && ChartViewBaseExtensions.GetChartType(Chart) == ChartType.BarChart)

            {
                this.Series[0].Marks.Color.IsSolidColor = false;
            }

            //Remove Dual Axis
            List<ChartAxis> lst = new List<ChartAxis>();
            // Every axis has MinVal and MaxVal zeroed. The internal limits are zeroed only when
            // the axis has no custom min/max, so a user-set range survives.
            foreach (ChartAxis ax in this.Axis)
            {
                ax.MinVal = 0;
                ax.MaxVal = 0;
                if (!ax.CustomMinMax)
                {
                    ax.Internal_MaxVal = 0;
                    ax.Internal_MinVal = 0;
                }

                // An axis with no series on it or on its dual axis is queued for removal only
                // while at least one axis would still remain. For example, with two empty axes the
                // first is queued (2 - 0 > 1) and the second is not (2 - 1 = 1).
                if (this.Series.Where(f => (f.OnAxis == ax) || (f.OnAxis == ax.DUAL_AXIS)).Count() == 0 && this.Axis.Count - lst.Count > 1)
                {
                    lst.Add(ax);
                }

                // If exactly one series sits on the dual axis and that axis still has the "Series
                // Value" placeholder title, the title becomes that series' dropped-column friendly
                // name.
                if (this.Series.Where(f => (f.OnAxis == ax.DUAL_AXIS)).Count() == 1)
                {
                    if (ax.DUAL_AXIS.TITLE == "Series Value")
                    {
                        ax.DUAL_AXIS.TITLE = this.Series.Where(f => (f.OnAxis == ax.DUAL_AXIS)).FirstOrDefault().DropColumn.FCFriendlyName;
                    }

                }

                // The primary axis gets the same placeholder replacement, using the single series'
                // SeriesName. An axis with no series left is reset through ResetAxis with this
                // view.
                if (this.Series.Where(f => (f.OnAxis == ax)).Count() == 1)
                {
                    if (ax.TITLE == "Series Value")
                    {
                        ax.TITLE = this.Series.Where(f => (f.OnAxis == ax)).FirstOrDefault().SeriesName;
                    }
                }
                else if (this.Series.Where(f => (f.OnAxis == ax)).Count() == 0)
                {
                    ax.ResetAxis(this);

                }
            }

            // The axes are removed only after the loop, because Axis was being enumerated above.
            foreach (ChartAxis ax in lst)
            {
                this.Axis.Remove(ax);
            }


            // Always returns true, whether or not anything was removed.
            return true;
        }
        #endregion

        /// <summary>
        /// Stores the sync flag on the given axis, marks the workbook as modified, refreshes the
        /// schema state and notifies web clients. Always returns true.
        /// </summary>
        public bool DualAxisSync(ChartAxis SyncAxis, bool Sync)
        {
            SyncAxis.SyncDualAxis = Sync;
            CurrentWorkbook.IsModified = true;
            this.updateSchemaState();
            ObserverWeb.OnFireWebEvent(this, new WebEventArgs(ViewGuid.ToString(), WebEventType.DualAxisSync));
            return true;
        }

        #region NoLongerNeeded

        private void DimColumns_ItemRemoved(object sender, MirandaListEventsArgs e)
        {
          
        }

        private void MeasureColumns_ItemRemoved(object sender, MirandaListEventsArgs e)
        {
           
        }

        private void MeasureColumns_ItemAdded(object sender, MirandaListEventsArgs e)
        {
           
        }

        private void DimColumns_ItemAdded(object sender, MirandaListEventsArgs e)
        {
           
        }
        #endregion NoLongerNeeded
        #region ChartStyle
        public string GetStyleElements(ElementStyle style)
        {
            // The style's numeric enum value is used directly as an index into ChartStylesList, so
            // every style value needs a matching entry at that index.
            return ChartStyles.ChartStylesList[(int)style];
        }
        /// <summary>
        /// Set Chart Style
        /// </summary>
        /// <param name="style"></param>
        public virtual void SetChartStyle(ElementStyle style)
        {
            // Style and StyleName are set first. Styles other than Style0, Style1 and Style2
            // change only these two properties and leave the containers as they are.
            Style = style;
            StyleName = GetStyleElements(style);
            switch (this.Style)
            {
                // Style0 gives a black header with white 24pt text and a grey 14pt sub-header.
                // Each container's CssClass is rebuilt from its property map after the properties
                // change, so it reflects the new values. Header and sub-header text is filled in
                // only when empty, so user text is kept. The Header, SubHeader, Footer and
                // ChartArea keys are indexed directly; only ExtraFooterLeft is checked for first.
                case ElementStyle.Style0:
                    Containers["Header"].Property.BackColor = Color.Black;
                    Containers["Header"].Property.ForeColor = Color.White;
                    Containers["Header"].Property.FontSize = 24;
                    Containers["SubHeader"].Property.FontSize = 14;
                    Containers["SubHeader"].Property.ForeColor = Color.Gray;
                    Containers["Header"].Property.CssClass = Containers["Header"].Property.BuildPropertyMap();
                    Containers["SubHeader"].Property.CssClass = Containers["SubHeader"].Property.BuildPropertyMap();
                    if (string.IsNullOrEmpty(Containers["Header"].Html))
                        Containers["Header"].Html = Name;
                    if (string.IsNullOrEmpty(Containers["SubHeader"].Html))
                        Containers["SubHeader"].Html = "sub-heading";
                    Containers["Footer"].Property.TextAlign = "left";
                    Containers["Footer"].Property.ForeColor = Color.Gray;
                    Containers["Footer"].Property.CssClass = Containers["Footer"].Property.BuildPropertyMap();
                    if (Containers.ContainsKey("ExtraFooterLeft"))
                    {
                        Containers["ExtraFooterLeft"].Property.TextAlign = "left";
                        Containers["ExtraFooterLeft"].Property.ForeColor = Color.Gray;
                        Containers["ExtraFooterLeft"].Property.CssClass = Containers["Footer"].Property.BuildPropertyMap();
                        // An empty ExtraFooterLeft is filled with the current date and time as a
                        // display string.
                        if (string.IsNullOrEmpty(Containers["ExtraFooterLeft"].Html))
                            Containers["ExtraFooterLeft"].Html = DateTime.Now.toDisplayString(true);
                    }
                    Containers["ChartArea"].Property.BackColor = Color.Transparent;
                    break;
                // Style1 makes the header, sub-header and footer visible and gives a white header
                // with grey text. An empty footer gets the current date and time, and the chart
                // area becomes transparent.
                case ElementStyle.Style1:
                    Containers["Header"].IsVisible = true;
                    Containers["Header"].Property.BackColor = Color.White;
                    Containers["Header"].Property.ForeColor = Color.Gray;
                    Containers["Header"].Property.CssClass = Containers["Header"].Property.BuildPropertyMap();
                    if (string.IsNullOrEmpty(Containers["Header"].Html))
                        Containers["Header"].Html = Name;
                    if (string.IsNullOrEmpty(Containers["SubHeader"].Html))
                        Containers["SubHeader"].Html = "sub-heading";
                    Containers["SubHeader"].IsVisible = true;
                    Containers["SubHeader"].Property.ForeColor = Color.LightGray;
                    Containers["SubHeader"].Property.CssClass = Containers["SubHeader"].Property.BuildPropertyMap();
                    if (string.IsNullOrEmpty(Containers["Footer"].Html))
                        Containers["Footer"].Html = DateTime.Now.toDisplayString(true);
                    Containers["Footer"].IsVisible = true;
                    Containers["ChartArea"].Property.BackColor = Color.Transparent;
                    break;
                // Style2 only shows the containers, defaults the header text and greys the chart
                // area. No CssClass is rebuilt here, so the existing classes stay.
                case ElementStyle.Style2:
                    Containers["Header"].IsVisible = true;
                    if (string.IsNullOrEmpty(Containers["Header"].Html))
                        Containers["Header"].Html = Name;
                    Containers["SubHeader"].IsVisible = true;
                    Containers["Footer"].IsVisible = true;
                    Containers["ChartArea"].Property.BackColor = Color.LightGray;
                    break;
            }
        }
        #endregion ChartStyle

        #region Unbound columns
        public override MirandaList<FactColumn> GetUnBoundSelectedFactColumns()
        {
            MirandaList<FactColumn> factCols = new MirandaList<FactColumn>();
            // Only unbound columns whose CalcType is Expression add their Column to the result. A
            // new list is built on every call.
            factCols.AddRange(UnboundColumnsNew.FindAll(ubc => ubc.CalcType == UnboundCalculationType.Expression).Select(ub => ub.Column).ToList());
            return factCols;
        }

        #endregion Unbound columns

        public void InvokeUI(object sender, WebUIArgs e)
        {
            // Passes the sender and arguments unchanged to the RequestUIUpdate handlers.
            RequestUIUpdate.Invoke(sender, e);
        }

        public void RecalculateColumns()
        {
            // When DataSetFact is null, nothing is flagged, not even the selected columns.
            if (this.DataSetFact != null)
            {
                foreach (var col in this.DataSetFact.FactColumns)
                {
                    // Only view-calculated columns of type Calculated whose expression contains
                    // aggregate functions have IsCalcualtionUpdated cleared. The same test is
                    // applied to the data set's fact columns and to SelectedColumns.
                    if ((col.CalcType == CalculationTypes.ViewCalculatedColumn && col.ColumnType == ColumnType.Calculated) && (col.Expression).ContainsAggregateFunctions())
                    {
                        col.IsCalcualtionUpdated = false;
                    }
                }

                foreach (var col in this.SelectedColumns)
                {
                    if ((col.CalcType == CalculationTypes.ViewCalculatedColumn && col.ColumnType == ColumnType.Calculated) && (col.Expression).ContainsAggregateFunctions())
                    {
                        col.IsCalcualtionUpdated = false;
                    }
                }
            }
        }
        #region Column Swap
        /// <summary>
        /// Move a column to the first or last position
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="OnTop"></param>
        /// <returns></returns>
        public bool SwapColumn(Guid Source, int OnTop)
        {
            // Source must name an existing dimension column, because source.Value is read without
            // a check.
            var source = this.DimColumns.FirstOrDefault(f => f.Key.GUID == Source);
            bool isMoved = false;

            // A negative OnTop moves the column to one below the current minimum position; zero or
            // a positive value moves it to one beyond the maximum. For example, with positions 0
            // to 3, moving to the top gives -1 and moving to the bottom gives 4. Positions are not
            // renumbered, so they can go negative or leave gaps.
            if (OnTop < 0)
            {
                if (source.Value.position != this.DimColumns.minPosition())
                {
                    source.Value.position = this.DimColumns.minPosition() - 1;
                    isMoved = true;
                }
            }
            else if (source.Value.position != this.DimColumns.maxPosition())
            {
                source.Value.position = this.DimColumns.maxPosition() + 1;
                isMoved = true;
            }

            // Returns false and leaves everything untouched when the column is already at the
            // requested end. Only an actual move realigns the sort order, fires the event and
            // refreshes the schema.
            if (isMoved)
            {
                SwapSortColumn(source.Key);
                ObserverWeb.OnFireWebEvent(this, new WebEventArgs(ViewGuid.ToString(), WebEventType.SwapDimensions));
                this.updateSchemaState();
            }
            return isMoved;
        }

        /// <summary>
        /// Swap both
        /// </summary>
        /// <param name="Source"></param>
        /// <param name="Destination"></param>
        /// <returns></returns>
        public bool SwapColumn(Guid Source, Guid Destination)
        {
            // Moves the source column into the destination's position by shifting the others. With
            // A0 B1 C2, moving C onto A gives currentPos 0 and newPos 2, so every position at or
            // above 0 is incremented (A1 B2 C3) and then C is set to 0, giving C A B. Moving A
            // onto C gives currentPos 2, so every position at or below 2 is decremented (A-1 B0
            // C1) and then A is set to 2, giving B C A.
            var source = this.DimColumns.FirstOrDefault(f => f.Key.GUID == Source);
            var destination = this.DimColumns.FirstOrDefault(f => f.Key.GUID == Destination);

            if (source.Key != null && destination.Key != null)
            {
                int currentPos = destination.Value.position;
                int newPos = source.Value.position;
                var chartColumns = this.DimColumns.Select(v => v);

                // OrderBy buffers the whole sequence before it yields anything, so changing
                // positions inside the loop does not disturb the iteration.
                foreach (KeyValuePair<DropColumn, MirandaItemProperties> chartItem in chartColumns.OrderBy(C => C.Value.position))
                {
                    if (currentPos < newPos)
                    {
                        if (chartItem.Value.position >= currentPos) chartItem.Value.position++;
                    }
                    else
                    {
                        if (chartItem.Value.position <= currentPos) chartItem.Value.position--;
                    }
                }

                source.Value.position = currentPos;
                // The two columns' sort entries trade places in SortColumns; they are not shifted
                // the way the positions are.
                SwapSortColumn(source.Key, destination.Key);
                this.updateSchemaState();
                ObserverWeb.OnFireWebEvent(this, new WebEventArgs(ViewGuid.ToString(), WebEventType.SwapDimensions));
                return true;
            }
            // Returns false with nothing changed when either GUID does not match a dimension
            // column.
            return false;
        }

        /// <summary>
        /// Exchange the sort columns of two columns
        /// </summary>
        /// <param name="dcSource"></param>
        /// <param name="dcDestination"></param>
        /// <returns></returns>
        private bool SwapSortColumn(DropColumn dcSource, DropColumn dcDestination)
        {
            try
            {
                // Exchanges the list slots of the two sort entries found by GUID. If either column
                // has no sort entry, nothing changes and the method still returns true. Any
                // exception gives false.
                var sortSource = SortColumns.Find(s => s.GUID == dcSource.GUID);
                var sortDestination = SortColumns.Find(s => s.GUID == dcDestination.GUID);

                if (sortSource != null && sortDestination != null)
                {
                    var sourceIndex = SortColumns.IndexOf(sortSource);
                    var destinationIndex = SortColumns.IndexOf(sortDestination);
                    SortColumns[sourceIndex] = sortDestination;
                    SortColumns[destinationIndex] = sortSource;
                }
            }
            catch
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Move the sort column to follow the column's new position
        /// </summary>
        /// <param name="dcSource"></param>
        /// <returns></returns>
        private bool SwapSortColumn(DropColumn dcSource)
        {
            try
            {
                // Looks up the source's index among the dimension columns ordered by position,
                // then reinserts its sort entry just after the sort entry of the column now before
                // it, or at the front when it is first. For example, if S moves to the bottom of
                // [X, Y, S], currentpos is 2 and S's entry goes right after Y's.
                var sortedDropColumns = this.DimColumns.getSortedList();
                var currentpos = sortedDropColumns.IndexOf(sortedDropColumns.Find(d => d.GUID == dcSource.GUID));

                if (!dcSource.Column.IsCustomHierarchyChildColumn())
                {
                    var sortSource = SortColumns.Find(s => s.GUID == dcSource.GUID);
                    // A column that is not sorted needs no reordering, so the method reports
                    // success.
                    if (sortSource == null)
                        return true;
                    SortColumns.Remove(sortSource);

                    if (currentpos == 0)
                    {
                        SortColumns.Insert(0, sortSource);
                    }
                    else
                    {
                        var previous = SortColumns.Find(s => s.GUID == sortedDropColumns[currentpos - 1].GUID);
                        SortColumns.Insert(SortColumns.IndexOf(previous) + 1, sortSource);
                    }
                }
                else
                {
                    // For a custom-hierarchy child, the sort entries of every hierarchy component
                    // are pulled out in component order. Components without a sort entry add
                    // nulls, which are dropped before the block is reinserted at the same anchor
                    // as a single column would be.
                    var hierarchyColumns = dcSource.GetCustomHierarchyComponent();
                    List<SortColumn> movedSortColumns = new List<SortColumn>();
                    foreach (FactColumn fc in hierarchyColumns)
                    {
                        movedSortColumns.Add(SortColumns.Find(s => s.GUID == fc.GUID));
                        SortColumns.Remove(SortColumns.Find(s => s.GUID == fc.GUID));
                    }
                    movedSortColumns.RemoveAll(s => s == null);

                    if (currentpos == 0)
                    {
                        SortColumns.InsertRange(0, movedSortColumns);
                    }
                    else
                    {
                        var previous = SortColumns.Find(s => s.GUID == sortedDropColumns[currentpos - 1].GUID);
                        SortColumns.InsertRange(SortColumns.IndexOf(previous) + 1, movedSortColumns);
                    }
                }
            }
            catch
            {
                return false;
            }

            return true;
        }
        #endregion
        #region Axis Swap
        public bool ReOrderAxis(Guid gidSource, Guid gidDestination)
        {
            // Returns false when either axis GUID is not found.
            var source = this.Axis.FirstOrDefault(f => f.GUID == gidSource);
            var destination = this.Axis.FirstOrDefault(f => f.GUID == gidDestination);

            if (source!= null && destination!=null)
            {
                var index = this.Axis.IndexOf(source);
                var dindex = this.Axis.IndexOf(destination);
                // The source is removed before being inserted at the destination's original index,
                // so where it lands depends on direction. With [A,B,C], moving A onto C gives
                // [B,C,A]; moving C onto A gives [C,A,B].
                this.Axis.Remove(source);
                this.Axis.Insert(dindex, source);

                this.updateSchemaState();
                ObserverWeb.OnFireWebEvent(this, new WebEventArgs(ViewGuid.ToString(), WebEventType.ReOrderAxisColumn));
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion Axis Swap
        public virtual void UpdateTrendLineclors()
        {
            
        }

        public Color getDefaultTLColor()
        {
            // Colours are compared by ARGB value rather than with Color equality, because Color
            // equality also compares naming, and a black built from ARGB would not equal
            // Color.Black.
            if (Containers["ChartArea"].Property.BackColor.ToArgb() == Color.Black.ToArgb())
            {
                return Color.WhiteSmoke;
            }
            return Color.Black;
        }

        public void UpdateMarkValuesAfterReload(ChartSeries series, List<string> distinctValues)
        {
            // Stale mark values are collected during the loop and removed after the add loop, so
            // the list is never changed while it is being enumerated.
            List<SeriesMarkValue> listRemoveValues = new List<SeriesMarkValue>();
            if (series != null)
            {
                foreach (SeriesMarkValue mv in series.Marks.Color.MarkValues)
                {
                    if (!distinctValues.Contains(mv.Value))
                    {
                        listRemoveValues.Add(mv);
                    }
                }
                foreach (string val in distinctValues)
                {
                    // Each distinct value without a mark gets the next available colour from the
                    // series' selected palette.
                    if (series.Marks.Color.MarkValues.Find(m => m.Value == val) == null)
                    {
                        SeriesMarkValue m;
                        m = new SeriesMarkValue(val, this.getNextAvailableColor(series.SelectedColorPalette, series));
                        m.ColorClassName = series.SelectedColorPalette;
                        // ColorID takes the palette key whose colour equals the assigned colour.
                        // If several keys share that colour, the last match wins; if none match,
                        // ColorID is not set here.
                        foreach (var colorEntry in ColorPalettes.GetAllColorPalette(ColorPaletteFilePath)[series.SelectedColorPalette].PaletteColor)
                        {
                            if (colorEntry.Value == m.Color)
                            {
                                m.ColorID = colorEntry.Key;
                            }
                        }
                        series.Marks.Color.MarkValues.Add(m);
                    }
                }
                foreach (SeriesMarkValue val in listRemoveValues)
                {
                    series.Marks.Color.MarkValues.Remove(val);
                }
                // Marks are reordered by their value string using the default string comparer, so
                // "10" sorts before "9".
                series.Marks.Color.MarkValues = series.Marks.Color.MarkValues.OrderBy(s => s.Value).ToList();
            }
            else
            {
                // A null series means the view-level Marks are reconciled. Adding a new value then
                // casts this to ScatterPlot, so that path needs a ScatterPlot instance.
                foreach (SeriesMarkValue mv in Marks.Color.MarkValues)
                {
                    if (!distinctValues.Contains(mv.Value))
                    {
                        listRemoveValues.Add(mv);
                    }
                }
                foreach (string val in distinctValues)
                {
                    if (Marks.Color.MarkValues.Find(m => m.Value == val) == null)
                    {
                        SeriesMarkValue m;
                        m = new SeriesMarkValue(val, ((ScatterPlot)this).getNextAvailableColor());
                        m.ColorClassName = SelectedColorPalette;
                        foreach (var colorEntry in ColorPalettes.GetAllColorPalette(ColorPaletteFilePath)[SelectedColorPalette].PaletteColor)
                        {
                            if (colorEntry.Value == m.Color)
                            {
                                m.ColorID = colorEntry.Key;
                            }
                        }
                        this.Chart.Marks.Color.MarkValues.Add(m);
                    }
                }

                foreach (SeriesMarkValue val in listRemoveValues)
                {
                    Marks.Color.MarkValues.Remove(val);
                }
                Marks.Color.MarkValues = Marks.Color.MarkValues.OrderBy(s => s.Value).ToList();
            }
        }

        /// <summary>
        /// Returns the first other series, in Series order, that is coloured by the same column but
        /// sits on a different axis that is not its dual.
        /// </summary>
        public ChartSeries GeSeriesWithSimilarColors(ChartSeries series)
        {
            ChartSeries seriesSwap = null;
            if(series.Marks.Color.DroppedColumn!=null)
            {
                seriesSwap = Series.Find(s =>
                {
                    if(s!=series && s.Marks.Color.DroppedColumn!=null && s.Marks.Color.DroppedColumn.Column.GUID == series.Marks.Color.DroppedColumn.Column.GUID && s.OnAxisGUID != series.OnAxisGUID)
                    {
                        if(s.OnAxis.DUAL_AXIS == null || s.OnAxis.DUAL_AXIS.GUID != series.OnAxis.GUID)
                        {
                            if(series.OnAxis.DUAL_AXIS == null || s.OnAxis.GUID != series.OnAxis.DUAL_AXIS.GUID)
                            {
                                return true;
                            }
                        }
                    }
                    return false;
                });
                // If any other series coloured by the same column shares this series' axis or
                // dual-axis pairing, the method returns null instead of the candidate. It also
                // returns null when the series is not coloured by a column.
                var SeriesWithSimilarColor = Series.Find(s =>
                {
                    if (s != series && s.Marks.Color.DroppedColumn != null && s.Marks.Color.DroppedColumn.Column.GUID == series.Marks.Color.DroppedColumn.Column.GUID)
                    {
                        if (s.OnAxisGUID == series.OnAxisGUID || (s.OnAxis.DUAL_AXIS != null && s.OnAxis.DUAL_AXIS.GUID == series.OnAxis.GUID) || (series.OnAxis.DUAL_AXIS != null && s.OnAxis.GUID == series.OnAxis.DUAL_AXIS.GUID)) 
                        {
                            return true;
                        }
                        return false;
                    }
                    return false;
                });
                if(SeriesWithSimilarColor!=null)
                {
                    seriesSwap = null;
                }
            }
            return seriesSwap;
        }

        #region WorkspaceLogging

        /// <summary>
        /// Add to Undo Action Log
        /// </summary>
        /// <param name="IsFromRedo"></param>
        public override void AddToUndoLog(bool IsFromRedo = false)
        {
            // Marks the view as undoable. When five snapshots are already stored, the oldest is
            // dropped before the new one is added, so the log never holds more than five.
            IsActionUndoable = true;
            if (5 <= ViewUndoLogs.Count)
            {
                this.ViewUndoLogs.Remove(ViewUndoLogs.FirstOrDefault());
            }

            // A fresh user action clears the redo history. Redo passes true so that the redo
            // entries still waiting are kept.
            if (!IsFromRedo)
                this.ViewRedoLogs.Clear();

            // The snapshot pairs the current SchemaState with the view's XML built against the
            // workbook document.
            var xmlWorkBook = GetXml(CurrentWorkbook.XmlWorkbookDoc);
            this.ViewUndoLogs.Add(new ViewHistory(this.SchemaState, xmlWorkBook));
        }
        /// <summary>
        /// Perform Undo Action
        /// </summary>
        public override void Undo()
        {
            // An empty undo log makes Undo do nothing.
            if (this.ViewUndoLogs.Count != 0)
            {
                ViewHistory prviousState = this.ViewUndoLogs.LastOrDefault();
                // The current state goes onto the redo log before anything is reloaded, so Redo
                // can return to it. ClenupObject runs before Load so the snapshot loads into a
                // cleared object.
                this.AddToRedoLog();
                ClenupObject();

                //reload the current view from history 
                bool nameChanged = isTabNameChanged;
                string name = Name;
                SchemaState = prviousState.SchemaState;
                Load((XmlElement)prviousState.ViewObject);
                isTabNameChanged = nameChanged;
                Name = name;

                //remove from the undo list
                this.ViewUndoLogs.Remove(prviousState);
                DefaultDBSession.UpdateDBwithFilterobjects();
                this.updateSchemaState();
                EV_UndoRedo?.Invoke(this, new EventArgs());
            }
        }
        /// <summary>
        /// Add to Redo Action Log
        /// </summary>
        public override void AddToRedoLog()
        {
            // The redo log has the same five-entry cap, with the oldest entry dropped first.
            if (5 <= this.ViewRedoLogs.Count)
            {
                this.ViewRedoLogs.Remove(ViewRedoLogs.FirstOrDefault());
            }

            var xmlWorkbook = GetXml(CurrentWorkbook.XmlWorkbookDoc);
            this.ViewRedoLogs.Add(new ViewHistory(this.SchemaState, xmlWorkbook));
        }
        /// <summary>
        /// Perform Redo Action
        /// </summary>
        public override void Redo()
        {
            // Mirrors Undo: the current state is pushed onto the undo log with IsFromRedo true so
            // the remaining redo entries survive, then the newest redo snapshot is loaded and
            // removed.
            if (this.ViewRedoLogs.Count != 0)
            {
                ViewHistory prviousState = this.ViewRedoLogs.LastOrDefault();
                this.AddToUndoLog(true);
                ClenupObject();

                //reload the current view from history 
                SchemaState = prviousState.SchemaState;
                Load((XmlElement)prviousState.ViewObject);

                //remove from the redo list
                this.ViewRedoLogs.Remove(prviousState);
                DefaultDBSession.UpdateDBwithFilterobjects();
                this.updateSchemaState();
                EV_UndoRedo?.Invoke(this, new EventArgs());
            }
        }
        #endregion WorkspaceLogging
    }
}
