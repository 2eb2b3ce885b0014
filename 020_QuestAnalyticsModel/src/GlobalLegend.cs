/*
 * Keeps one legend that several chart views on a dashboard share, and resolves its colour marks,
 * series or shape marks from the dashboard at read time. The dashboard-backed properties all look
 * up the view through the last entry of SharedViewsGuids, so ParentDashboard must be set and that
 * list filled before they return anything but null. GetXml and Load round-trip the stored fields
 * as XML attributes plus one child element per shared view. SharedDBSession groups these legends
 * with container ids for one dashboard database session, and the small Container* classes pair a
 * container id with chart data.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Linq;
using Quest.Analytics.Utils;
using Quest.Analytics.Model.Enums;
using Newtonsoft.Json;

namespace Quest.Analytics.Model
{
    /// <summary>
    /// This class is use to store legend properties for different view containers.
    /// </summary>
    public class GlobalLegend
    {
        public Guid GlobalLegendGuid { get; set; }

        public string SharedDBSessionGuid { get; set; }

        public List<string> SharedViewsGuids { get; set; }

        public List<string> SharedViewsNames { get; set; }

        public List<string> DropColumnName { get; set; }

        public List<string> FCGuid { get; set; }

        public string SeriesName { get; set; }

        public string SeriesGuid { get; set; }

        /// <summary>
        /// Returns the last entry of SharedViewsGuids, not index 0, so the list needs at least one
        /// entry; with guids [A, B] it yields B.
        /// </summary>
        public string GetFirstChartGuid => SharedViewsGuids[SharedViewsGuids.Count - 1];

        /// <summary>
        /// Empty string unless the legend is a colour legend and Marks resolves; Marks is looked up
        /// again on each read.
        /// </summary>
        public string GetFirstChartDropColumnGuid
        {
            get
            {
                string retVal = string.Empty;
                if(this.LegendType == ContentLegendType.ColorLegend &&  this.Marks != null)
                {
                   retVal = this.Marks.Color.DroppedColumnGUID;
                }
                return retVal;
            } 
        }

        public string StyleName { get; set; }

        public ContentLegendType LegendType { get; set; }

        /// <summary>
        /// Colour legends give the mark values, axis legends the series list, and shape legends a
        /// one-item list holding Marks, which may be null; any other legend type yields null.
        /// </summary>
        public List<object> LegendData
        {
            get
            {
                if (this.LegendType == ContentLegendType.ColorLegend)
                {
                    // A null Marks here, for example when the view cannot be resolved, makes this
                    // line throw rather than return null.
                    return this.Marks.Color.MarkValues.ToList<object>();
                }
                else if (this.LegendType == ContentLegendType.AxisLegend)
                {
                    return this.Series.ToList<object>();
                }
                else if (this.LegendType == ContentLegendType.ShapeLegend)
                {
                    return new List<object> { this.Marks };
                }

                return null;
            }
        }

        [JsonIgnore]
        public Dashboard ParentDashboard { get; set; }

        [JsonIgnore]
        public ChartLegend Legend
        {
            get
            {
                // Matches the dashboard key on AttachedViewGuid, whereas Marks and Series match
                // the same value against ContainerGuid.
                string ViewsGuid = this.GetFirstChartGuid;

                if (ParentDashboard != null)
                {
                    // FirstOrDefault on the dictionary gives a default pair when nothing matches,
                    // so .Key is null and null is returned. A view that is not a ChartViewBase
                    // makes the cast fail.
                    return ((ChartViewBase)this.ParentDashboard.ViewContainers.Where(c => c.Key.AttachedViewGuid == ViewsGuid).FirstOrDefault().Key?.AttachedView)?.Legend;
                }

                return null;
            }
        }

        [JsonIgnore]
        public ChartMarks Marks
        {
            get
            {

                // Any failure in the lookup (no matching container, an unparsable guid, a view
                // that is not a ChartViewBase, an empty FCGuid) is caught below and turned into
                // null.
                try
                {
                    string containerGuid = this.GetFirstChartGuid;
                    if (ParentDashboard != null)
                    {
                        var container = ParentDashboard.ViewContainers.Keys.Where(c => c.ContainerGuid.ToString() == containerGuid).FirstOrDefault();
                        var Viewguid = container.AttachedViewGuid;
                        var ix = ParentDashboard.GetViewFromCurrentWorkBook(Guid.Parse(Viewguid));
                        ChartViewBase view = (ChartViewBase)ix;
                        if (view != null)
                        {
                            ChartMarks chartMarks = null;
                            if (view is BarChart)
                            {
                                // For bar charts, picks the first mark set whose colour drop
                                // column has the same FCGUID as the first FCGuid entry; no match
                                // gives null.
                                chartMarks = view.GetChartMarks().Where(d => d.Color.DroppedColumn.FCGUID == this.FCGuid[0]).FirstOrDefault();
                            }
                            else if (view is ScatterPlot)
                            {
                                // Scatter plots expose a single mark set; any other chart type
                                // leaves chartMarks null.
                                chartMarks = view.Marks;
                            }
                            return chartMarks;
                        }
                        else
                        {
                            return null;
                        }
                    }
                    return null;
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }

        [JsonIgnore]
        public List<ChartSeries> Series
        {
            get
            {
                // Same lookup as Marks but with no catch, so a missing container or a failed cast
                // reaches the caller as an exception.
                string containerGuid = this.GetFirstChartGuid;
                if (ParentDashboard != null)
                {
                    var container = ParentDashboard.ViewContainers.Keys.Where(c => c.ContainerGuid.ToString() == containerGuid).FirstOrDefault();
                    var Viewguid = container.AttachedViewGuid;
                    var ix = ParentDashboard.GetViewFromCurrentWorkBook(Guid.Parse(Viewguid));
                    ChartViewBase view = (ChartViewBase)ix;
                    var chartSeries = view == null ? null : view.GetSeriesWithoutMarks();
                    return chartSeries;
                }
                return null;
            }
        }

        /// <summary>
        /// Starts every list empty and the three id strings as empty strings; GlobalLegendGuid
        /// stays Guid.Empty and StyleName stays null until set or loaded.
        /// </summary>
        public GlobalLegend()
        {
            this.SharedViewsGuids = new List<string>();
            this.SharedViewsNames = new List<string>();
            this.FCGuid = new List<string>();
            this.DropColumnName = new List<string>();
            this.SharedDBSessionGuid = string.Empty;
            this.SeriesName = string.Empty;
            this.SeriesGuid = string.Empty;
        }

        public XmlElement GetXml(XmlDocument xDoc)
        {
            var xeGlobalLegend = xDoc.CreateElement("GlobalLegend");

            xeGlobalLegend.SetAttribute("GlobalLegendGuid", this.GlobalLegendGuid.ToString());
            xeGlobalLegend.SetAttribute("SharedDBSessionGuid", this.SharedDBSessionGuid);
            // List values are joined with commas, so an entry that itself contains a comma splits
            // into two on Load; an empty list is written as an empty string.
            xeGlobalLegend.SetAttribute("DropColumnName", string.Join(",", this.DropColumnName));
            xeGlobalLegend.SetAttribute("LegendType", this.LegendType.ToString());
            xeGlobalLegend.SetAttribute("FCGuid", string.Join(",", this.FCGuid));
            // Load does not read this attribute back; after loading, the value is derived from
            // Marks again.
            xeGlobalLegend.SetAttribute("GetFirstChartDropColumnGuid", this.GetFirstChartDropColumnGuid);
            xeGlobalLegend.SetAttribute("StyleName", this.StyleName);
            xeGlobalLegend.SetAttribute("SeriesName", this.SeriesName);
            xeGlobalLegend.SetAttribute("SeriesGuid", this.SeriesGuid);
            //Set children ref table
            for (int i = 0; i < this.SharedViewsGuids.Count; i++)
            {
                XmlElement xeViews = xDoc.CreateElement("SharedViewContainer");
                xeViews.SetAttribute("GlobalLegendAttachedViewGuid", this.SharedViewsGuids[i]);
                xeViews.SetAttribute("GlobalLegendAttachedViewName", this.SharedViewsNames[i]);

                xeGlobalLegend.AppendChild(xeViews);
            }

            return xeGlobalLegend;
        }

        public void Load(XmlNode objXmlEleComponent)
        {
            // GlobalLegendGuid, SharedDBSessionGuid, DropColumnName and StyleName must be present;
            // a missing one gives a null attribute and the read throws.
            this.GlobalLegendGuid = Guid.Parse(objXmlEleComponent.Attributes["GlobalLegendGuid"].Value);
            this.SharedDBSessionGuid = objXmlEleComponent.Attributes["SharedDBSessionGuid"].Value;
            // Splitting an empty attribute gives a one-item list holding an empty string, so an
            // empty DropColumnName list saved by GetXml loads back as [""]; the same holds for
            // FCGuid.
            this.DropColumnName = objXmlEleComponent.Attributes["DropColumnName"].Value.Split(new Char[] { ',' }).ToList();
            // FCGuid, SeriesName and SeriesGuid are optional; when absent they keep their previous
            // values, which are empty after construction.
            if (objXmlEleComponent.Attributes["FCGuid"] != null)
            {
                this.FCGuid = objXmlEleComponent.Attributes["FCGuid"].Value.Split(new Char[] { ',' }).ToList();
            }

            if (objXmlEleComponent.Attributes["LegendType"] != null)
            {
                this.LegendType = (ContentLegendType)Enum.Parse(typeof(ContentLegendType), Convert.ToString(objXmlEleComponent.Attributes["LegendType"].Value));
            }
            else
            {
                // Older XML without a LegendType attribute is treated as a colour legend.
                this.LegendType = ContentLegendType.ColorLegend;
            }

            this.StyleName = objXmlEleComponent.Attributes["StyleName"].Value;

            if (objXmlEleComponent.Attributes["SeriesName"] != null)
            {
                this.SeriesName = objXmlEleComponent.Attributes["SeriesName"].Value;
            }

            if (objXmlEleComponent.Attributes["SeriesGuid"] != null)
            {
                this.SeriesGuid = objXmlEleComponent.Attributes["SeriesGuid"].Value;
            }

            //Load children ref table

            SharedViewsGuids = new List<string>();
            SharedViewsNames = new List<string>();

            // Each child must carry both attributes; document order is kept, so the last child
            // supplies GetFirstChartGuid.
            foreach (XmlElement col in objXmlEleComponent.ChildNodes)
            {
                this.SharedViewsGuids.Add(col.Attributes["GlobalLegendAttachedViewGuid"].Value);
                this.SharedViewsNames.Add(col.Attributes["GlobalLegendAttachedViewName"].Value);
            }
        }
    }

    public class ContainerChartMark
    {
        public string ContainerGuid { get; set; }
        public ChartMarks Chart_Mark { get; set; }
    }

    public class ContainerChartSeries
    {
        public string ContainerGuid { get; set; }
        public List<ChartSeries> Chart_Series { get; set; }
    }

    public class ContainerShapeDropColumn
    {
        public string ContainerGuid { get; set; }
        public DropColumn Chart_ShapeDropColumn { get; set; }
    }

    /// <summary>
    /// Represent a db session for dashboard.
    /// </summary>
    public class SharedDBSession
    {
        public SharedDBSession()
        {
            this.GlobalLegendList = new List<GlobalLegend>();
            this.Containers = new List<string>();
        }

        public string SessionId { get; set; }

        public List<string> Containers { get; set; }

        public string ColorIndicator { get; set; }

        /// <summary>
        /// Random.Next excludes its upper bound, so each channel falls in 0 to 254; the result is a
        /// comma-separated triple such as "12,200,7".
        /// </summary>
        public string GetRandomColor()
        {
            Random rand = new Random();
            var r = rand.Next(0, 255);
            var g = rand.Next(0, 255);
            var b = rand.Next(0, 255);
            string colorString = r.ToString() + "," + g.ToString() + "," + b.ToString();
            return colorString;
        }

        public List<GlobalLegend> GlobalLegendList { get; set; }

        
    }
}
