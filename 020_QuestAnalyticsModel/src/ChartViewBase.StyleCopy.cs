/*
 * Copies one chart's visual style onto another chart and reads the version of the chart's named
 * style. CopyOriginalChartStyle treats this chart as the source and writes into destinationChart
 * in a fixed order: element styles and palette, chart-level marks, per-series marks, trendline
 * unbound columns, layout containers, legend position, and the style name last. The destination's
 * StyleName is tested before it is overwritten at the end, and its header, subheader and footer
 * text are saved before its containers are replaced. getChartStyleVersion looks up a version for
 * the current StyleName in the styles file and falls back to "1".
 */
using Newtonsoft.Json.Linq;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.Interfaces;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quest.Analytics.Model
{
    public abstract partial class ChartViewBase : ViewDataBase, IMarksElement, IMarksComponent, IComponentXML
    {
        #region CopyChartStyleConverter

        public virtual void CopyOriginalChartStyle(ChartViewBase destinationChart)
        {
            // A new list built from clones replaces the destination's list, so the two charts do
            // not share the source list object.
            List<ChartElementStyle> elementStyleList = new List<ChartElementStyle>();
            foreach (ChartElementStyle chartElementStyle in ElementStyles)
            {
                elementStyleList.Add((ChartElementStyle)chartElementStyle.Clone());
            }
            destinationChart.ElementStyles = elementStyleList;

            destinationChart.SelectedColorPalette = SelectedColorPalette;

            // StyleName here is still the destination's previous style, because it is only
            // overwritten at the end of the method.
            if(destinationChart.StyleName == "No Style" && destinationChart is BarChart)
            {
                // Series are paired by index up to the shorter list, e.g. a source with 5 series
                // and a destination with 3 copies flags for indexes 0 to 2 only.
                for (int i = 0; i < destinationChart.Series.Count && i < this.Series.Count; i++)
                {
                    destinationChart.Series[i].IS_SHOW_LABEL = this.Series[i].IS_SHOW_LABEL;
                    destinationChart.Series[i].Marks.Label.IsShowLabel = this.Series[i].Marks.Label.IsShowLabel;
                    destinationChart.Series[i].Marks.Color.IsSolidColor = this.Series[i].Marks.Color.IsSolidColor;
                }
            }
            else if (destinationChart.StyleName == "No Style" && destinationChart is ScatterPlot)
            {
                destinationChart.Marks.FillColor.FillOpacity = this.Marks.FillColor.FillOpacity;
            }

            // The source's chart-level marks are cloned in only when both charts colour by the
            // same column (same GUID); a destination coloured by a different column keeps its own
            // marks.
            if (destinationChart.Marks.Color.DroppedColumn != null
                && this.Marks.Color.DroppedColumn != null
                && destinationChart.Marks.Color.DroppedColumn.GUID == this.Marks.Color.DroppedColumn.GUID)
            {
                destinationChart.Marks = (ChartMarks)this.Marks.Clone();
            }
            else if(destinationChart.Marks.Color.DroppedColumn == null)
            {
                // With no colour column on the destination, the source's colour column and its
                // per-value mark colours are cleared after cloning, so no column-specific
                // colouring is carried over.
                destinationChart.Marks = (ChartMarks)this.Marks.Clone();
                destinationChart.Marks.Color.DroppedColumn = null;
                List<SeriesMarkValue> clearedSeriesMarksValues = new List<SeriesMarkValue>();
                destinationChart.Marks.Color.MarkValues = clearedSeriesMarksValues;
            }

            foreach (ChartSeries _ChartSeries in this.Series)
            {
                // Series are matched by GUID rather than position, and source series with no match
                // are skipped.
                ChartSeries temp = destinationChart.Series.Find(p => p.GUID == _ChartSeries.GUID);

                if (temp != null)
                {
                    if (temp.Marks.Color.DroppedColumn != null
                        && _ChartSeries.Marks.Color.DroppedColumn != null
                        && temp.Marks.Color.DroppedColumn.GUID == _ChartSeries.Marks.Color.DroppedColumn.GUID)
                    {
                        // The destination's mark values are kept so that its values and trend-line
                        // flags survive the colour clone.
                        List<SeriesMarkValue> prevMarkValues = temp.Marks.Color.MarkValues;
                        temp.Marks.Color = (MarksColor)_ChartSeries.Marks.Color.Clone();
                        // With equal counts the merge is by index: e.g. 4 and 4 entries take their
                        // colours from the source but Value and both trend-line flags from the
                        // destination; with 4 against 3, the destination's whole old list is put
                        // back.
                        if (temp.Marks.Color.MarkValues.Count == prevMarkValues.Count)
                        {
                            for (int i = 0; i < temp.Marks.Color.MarkValues.Count; i++)
                            {
                                temp.Marks.Color.MarkValues[i].Value = prevMarkValues[i].Value;
                                temp.Marks.Color.MarkValues[i].TrendLineVisible = prevMarkValues[i].TrendLineVisible;
                                temp.Marks.Color.MarkValues[i].TrendLineVisible_Original = prevMarkValues[i].TrendLineVisible_Original;
                            }
                        }
                        else
                        {
                            temp.Marks.Color.MarkValues = prevMarkValues;
                        }
                    }
                    else if (temp.Marks.Color.DroppedColumn == null)
                    {
                        temp.Marks.Color = (MarksColor)_ChartSeries.Marks.Color.Clone();
                        temp.Marks.Color.DroppedColumn = null;
                        List<SeriesMarkValue> clearedSeriesMarksValues = new List<SeriesMarkValue>();
                        temp.Marks.Color.MarkValues = clearedSeriesMarksValues;
                    }

                    // These properties are copied whichever colour branch ran above, including
                    // when neither did.
                    temp.Marks.ContinuousLine = _ChartSeries.Marks.ContinuousLine;
                    temp.Marks.FillColor = (MarksColor)_ChartSeries.Marks.FillColor.Clone();
                    temp.Marks.IsDynamicMarkSeries = _ChartSeries.Marks.IsDynamicMarkSeries;
                    temp.Marks.MARKTYPE = _ChartSeries.Marks.MARKTYPE;
                    temp.Marks.MartType = _ChartSeries.Marks.MartType;
                    temp.Marks.Padding = _ChartSeries.Marks.Padding;
                    temp.Marks.Point = (ChartMarks)_ChartSeries.Marks.Point.Clone();
                    temp.Marks.Shape = _ChartSeries.Marks.Shape;
                    temp.Marks.SHAPE = _ChartSeries.Marks.SHAPE;
                    temp.Marks.ShapeColumn = _ChartSeries.Marks.ShapeColumn;
                    temp.Marks.Size = _ChartSeries.Marks.Size;
                    temp.Marks.SmoothLine = _ChartSeries.Marks.SmoothLine;
                    temp.Marks.StrokeColor = _ChartSeries.Marks.StrokeColor;
                    temp.Marks.StrokeStyle = _ChartSeries.Marks.StrokeStyle;
                    temp.Marks.UseDefaultWidth = _ChartSeries.Marks.UseDefaultWidth;
                }
            }

            foreach (UnboundColumn ubcol in this.UnboundColumnsNew)
            {
                UnboundColumn ubcolNew = (UnboundColumn)ubcol.Clone();
                // Only trendline columns are carried over to the destination.
                if (ubcol.CalcType == UnboundCalculationType.TrendLine)
                {
                    ChartSeries tempSeriesOrg = this.Series.Find(s => s.TrendLines.Find(tl => tl.GUID == ubcol.TrendlineInfo.GUID) != null);
                    ChartSeries tempSeriesNew = destinationChart.Series.Find(s => s.TrendLines.Find(tl => tl.GUID == ubcol.TrendlineInfo.GUID) != null);

                    // The trendline must exist in some series of both charts; otherwise the
                    // destination's columns are left as they are.
                    if (tempSeriesOrg != null && tempSeriesNew != null)
                    {
                        // Trendline details come from the source series' trendline, cloned.
                        ubcolNew.TrendlineInfo = (TrendLine)tempSeriesOrg.TrendLines.Find(tl => tl.GUID == ubcol.TrendlineInfo.GUID).Clone();

                        // Any destination column for the same trendline GUID is removed and the
                        // new one appended at the end; if none is found, Remove receives null and
                        // nothing is removed.
                        UnboundColumn indexUC = destinationChart.UnboundColumnsNew.Find(ti => ti.TrendlineInfo != null && ti.TrendlineInfo.GUID == ubcol.TrendlineInfo.GUID);
                        destinationChart.UnboundColumnsNew.Remove(indexUC);
                        destinationChart.UnboundColumnsNew.Add(ubcolNew);
                    }
                }
            }

            // Header, subheader and footer visibility and HTML are read from the destination
            // before the container loop replaces those containers.
            bool _isVisible_header = false;
            bool _isVisible_subheader = false;
            bool _isVisible_footer = false;
            string _html_Header = destinationChart.Containers["Header"].Html;
            string _html_SubHeader = destinationChart.Containers["SubHeader"].Html;
            string _html_Footer = destinationChart.Containers["Footer"].Html;
            switch (destinationChart.Style)
            {
                // Bulma layouts force all three sections hidden whatever the destination showed.
                case ElementStyle.Bulma:
                case ElementStyle.BulmaSidebar:
                    _isVisible_header = false;
                    _isVisible_subheader = false;
                    _isVisible_footer = false;
                    break;
                default:
                    _isVisible_header = destinationChart.Containers["Header"].IsVisible;
                    _isVisible_subheader = destinationChart.Containers["SubHeader"].IsVisible;
                    _isVisible_footer = destinationChart.Containers["Footer"].IsVisible;
                    break;
            }

            // Each source container except the left and right margins replaces the destination's
            // container of the same name with a clone; the margins stay as the destination had
            // them.
            foreach (string containerName in Containers.Keys)
            {
                if (containerName != "LeftMargin" && containerName != "RightMargin")
                {
                    destinationChart.Containers.Remove(containerName);
                    ElementContainer temp_Container = (ElementContainer)(Containers[containerName]).Clone();
                    destinationChart.Containers.Add(containerName, temp_Container);
                }
            }

            // Restoring the saved values keeps the destination's own section text, and its
            // visibility except under Bulma styles.
            destinationChart.Containers["Header"].IsVisible = _isVisible_header;
            destinationChart.Containers["Header"].Html = _html_Header;
            destinationChart.Containers["SubHeader"].IsVisible = _isVisible_subheader;
            destinationChart.Containers["SubHeader"].Html = _html_SubHeader;
            destinationChart.Containers["Footer"].IsVisible = _isVisible_footer;
            destinationChart.Containers["Footer"].Html = _html_Footer;

            // A Quiet source style always puts the legend on the right instead of copying the
            // source position.
            if(this.StyleName == Enums.Style.Quiet.ToString())
            {
                destinationChart.Legend.Position = ChartLegendPosition.Right;
            }
            else
            {
                destinationChart.Legend.Position = this.Legend.Position;
            }
            // Setting the style last keeps the StyleName checks above working on the destination's
            // old style.
            destinationChart.STYLE = STYLE;
            destinationChart.StyleName = StyleName;
        }
        #endregion

        #region ChartStyleVersion
        /// <summary>
        /// The version is the "version" field of the entry for StyleName in the styles read from
        /// StylesFilePath; any exception during the lookup, such as no entry for the name, returns
        /// "1" instead.
        /// </summary>
        public string getChartStyleVersion()
        {
            string version = "";
            try
            {
                string styleName = this.StyleName;
                Dictionary<string, JObject> chartStyles = ChartStyles.GetChartStyles(StylesFilePath);
                JObject chartStyle = chartStyles[styleName];
                version = chartStyle["version"].ToString();
            }
            catch
            {
                version = "1";
            }
            return version;
        }
        #endregion
    }
}
