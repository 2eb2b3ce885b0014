/*
 * BarChart is a chart view built on ChartViewBase. It adds its own XML form, a random mapped URL
 * for its container page, and a switch between vertical and horizontal layouts. Each constructor
 * runs Init, then InitDropZone, then AddMappedURL. Load reads the saved state, then calls
 * AddMappedURL and InitDropZone. GetXml and Load use the same element layout: a BarChart element
 * with Datasets, MeasureCoumns and DimCoumns children, plus a nested ChartBase element produced by
 * the base class. SwapAxis exchanges size and orientation, copies swap-enabled element styles, and
 * moves the drop areas of dimension, measure and sort columns to the other axis.
 */
using Quest.Analytics.Model.DataSession;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Xml;

namespace Quest.Analytics.Model
{
    public class BarChart : ChartViewBase
    {

        /// <summary>
        /// Always returns the instance itself, and assignments are ignored.
        /// </summary>
        public override ChartViewBase Chart
        {
            get
            { return this; }
            set
            {

            }
        }


        /// <summary>
        /// Sets both the mark type and the default chart type to the given type. A Gantt chart also
        /// gets the Overlay stack option for its color marks before the drop zones are built.
        /// </summary>
        public BarChart(Workbook ProjectWorkbook, Enums.ChartType type)
            : base(ProjectWorkbook)
        {

            Init();
            Marks.MartType = type;
            DefaultChartType = type;

            if (Marks.MartType == Enums.ChartType.GanttChart)
            {
                Marks.Color.StackOption = Enums.StackOptions.Overlay;
            }

            InitDropZone();
            AddMappedURL();

        }

        public BarChart(Workbook ProjectWorkbook)
            : base(ProjectWorkbook)
        {
            Init();
            InitDropZone();
            AddMappedURL();
        }

        /// <summary>
        /// The display axis is set after Init and before InitDropZone and AddMappedURL run.
        /// </summary>
        public BarChart(Workbook ProjectWorkbook, Enums.ChartDisplayAxis Orientation)
            : base(ProjectWorkbook)
        {
            Init();
            Property.DisplayAxis = Orientation;
            InitDropZone();
            AddMappedURL();
        }

        /// <summary>
        /// Draws a random number between 1111 and 999999 as MappedUrl. It maps that number to the
        /// container page, which loads barchartbasic.xhtml with this chart's GUID. The print URL
        /// points directly at the same page. Every call draws a new number and registers another
        /// mapping.
        /// </summary>
        public override void AddMappedURL()
        {
            MappedUrl = Quest.Analytics.Utils.Randomizer.GetRendomNumber(1111, 999999).ToString();
            Quest.Analytics.Utils.UrlMapping.AddMapping(MappedUrl,
                "ChartContainer.html?basehtml=barchartbasic.xhtml&chartid=" + this.ViewGuid.ToString());

            Property.PrintURL = "barchartbasic.xhtml" + "?id=" + this.ViewGuid.ToString();
        }

        public override List<DropColumn> GetAllDropColumns()
        {
            return base.GetAllDropColumns();
        }


        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Writes GUID, Name and DisplayName as attributes, and one Dataset child per DataSets
        /// entry carrying only its GUID. Measure and dimension columns follow, each with its
        /// Position from the item properties. DataSetGUID is written only when DataSetFact is set,
        /// and the base element is appended last. Load looks for these exact names, including the
        /// MeasureCoumns and DimCoumns spellings, so renaming one side breaks reading saved files.
        /// </summary>
        public override XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement self = xDoc.CreateElement("BarChart");
            self.SetAttribute("GUID", ViewGuid.ToString());
            self.SetAttribute("Name", this.Name);
            self.SetAttribute("DisplayName", DisplayName);
            XmlElement xeleDataset = xDoc.CreateElement("Datasets");
            foreach (var item in DataSets)
            {
                XmlElement xeleSource = xDoc.CreateElement("Dataset");
                xeleSource.SetAttribute("DataSetGUID", item.GUID.ToString());
                xeleDataset.AppendChild(xeleSource);
            }
            self.AppendChild(xeleDataset);

            XmlElement measureCols = xDoc.CreateElement("MeasureCoumns");
            foreach (KeyValuePair<DropColumn, Utils.MirandaItemProperties> pair in MeasureColumns)
            {
                XmlElement cole = pair.Key.GetXml(xDoc);
                cole.SetAttribute("Position", pair.Value.position.ToString());
                measureCols.AppendChild((XmlNode)cole);
            }

            self.AppendChild(measureCols);

            XmlElement dimCols = xDoc.CreateElement("DimCoumns");
            foreach (KeyValuePair<DropColumn, Utils.MirandaItemProperties> pair in this.DimColumns)
            {
                XmlElement cole = pair.Key.GetXml(xDoc);
                cole.SetAttribute("Position", pair.Value.position.ToString());
                dimCols.AppendChild((XmlNode)cole);
            }
            self.AppendChild(dimCols);

            if (this.DataSetFact != null)
                self.SetAttribute("DataSetGUID", this.DataSetFact.GUID.ToString());
            XmlElement baseEle = base.GetXml(xDoc);
            self.AppendChild(baseEle);

            return self;
        }
        /// <summary>
        /// Restores what GetXml wrote. The GUID and Name attributes must be present. DisplayName
        /// falls back to Name when it is missing or empty.
        /// </summary>
        public override void Load(XmlElement objXmlEleComponent)
        {
            this.ViewGuid = new System.Guid(objXmlEleComponent.Attributes["GUID"].Value);
            this.Name = objXmlEleComponent.Attributes["Name"].Value;
            // When the DisplayName attribute is missing, reading .Value throws, and the catch also
            // falls back to Name.
            try { this.DisplayName = string.IsNullOrEmpty(System.Convert.ToString(objXmlEleComponent.Attributes["DisplayName"].Value)) ? Name : System.Convert.ToString(objXmlEleComponent.Attributes["DisplayName"].Value); }
            catch { this.DisplayName = Name; }
            if (objXmlEleComponent.Attributes["DataSetGUID"] != null)
            {
                // A dataset from the default session takes precedence over the saved GUID. If the
                // lookup finds nothing, DataSetFact stays null and its name is not read.
                if (this.DefaultDBSession.Datasets.Count == 0)
                {
                    this.DataSetFact = this.CurrentWorkbook.DataSheet.DataSets.Keys.FirstOrDefault(f => f.GUID.ToString() == objXmlEleComponent.Attributes["DataSetGUID"].Value);
                }
                else
                {
                    m_DataSetFact = this.DefaultDBSession.Datasets[0];
                }
                if (this.DataSetFact != null)
                {
                    DataSetFactName = this.DataSetFact.Name;
                }
            }
            if (objXmlEleComponent["Datasets"] != null)
            {
                foreach (var nNode in objXmlEleComponent["Datasets"].ChildNodes)
                {
                    // Each saved GUID is looked up among the workbook's data sheet datasets. A
                    // GUID with no match adds null to DataSets.
                    this.DataSets.Add(this.CurrentWorkbook.DataSheet.DataSets.Keys.FirstOrDefault(f => f.GUID.ToString() == ((System.Xml.XmlNode)nNode).Attributes["DataSetGUID"].Value));
                }
            }

            // This requires a ChartBase child element to exist. Saved sessions replace the current
            // ones only when at least one session is present, so an empty DBSessions element keeps
            // the existing list. Each session is loaded against the keys of the workbook's
            // datasets.
            if (objXmlEleComponent["ChartBase"]["DBSessions"] != null)
            {
                if (objXmlEleComponent["ChartBase"]["DBSessions"].ChildNodes.Count > 0)
                {
                    this.DBSessions.Clear();
                }
                foreach (System.Xml.XmlNode nodeSessions in objXmlEleComponent["ChartBase"]["DBSessions"])
                {
                    DBSession s = new DBSession(this.CurrentWorkbook.IMDDB);
                    s.Load((System.Xml.XmlElement)nodeSessions,
                    CurrentWorkbook.DataSheet.DataSets.Select(d => d.Key).ToList());
                    this.DBSessions.Add(s);

                }
            }

            // Each column is loaded with this chart as its owner. A column whose Column is still
            // null after Load is skipped. Without a Position attribute the position keeps its
            // default. When present, it is parsed as a short, so non-numeric or out-of-range text
            // throws.
            foreach (System.Xml.XmlNode nodeMeasCol in objXmlEleComponent["MeasureCoumns"])
            {
                DropColumn dropCol = new DropColumn(this);
                dropCol.Chart = this;
                dropCol.Load((System.Xml.XmlElement)nodeMeasCol);
                if (dropCol.Column != null)
                {
                    Utils.MirandaItemProperties itemProperty = new Utils.MirandaItemProperties();
                    if (nodeMeasCol.Attributes["Position"] != null)
                    {
                        itemProperty.position = short.Parse(nodeMeasCol.Attributes["Position"].Value);
                    }
                    this.MeasureColumns.Add(dropCol, itemProperty, false);
                }
            }

            foreach (System.Xml.XmlNode nodeDimCol in objXmlEleComponent["DimCoumns"])
            {
                DropColumn dropCol = new DropColumn(this);
                dropCol.Chart = this;
                dropCol.Load((System.Xml.XmlElement)nodeDimCol);
                if (dropCol.Column != null)
                {
                    Utils.MirandaItemProperties itemProperty = new Utils.MirandaItemProperties();
                    if (nodeDimCol.Attributes["Position"] != null)
                    {
                        itemProperty.position = short.Parse(nodeDimCol.Attributes["Position"].Value);
                    }
                    this.DimColumns.Add(dropCol, itemProperty, false);
                }
            }

            // The base state is loaded after the columns. AddMappedURL then draws a new MappedUrl
            // for the loaded GUID, replacing the one the constructor registered.
            base.Load(objXmlEleComponent["ChartBase"]);
            AddMappedURL();
            InitDropZone();
        }
        

        /// <summary>
        /// The instance built first is replaced by the memberwise clone. Its mapping is removed
        /// beforehand so the constructor's registration does not stay behind. The copy keeps this
        /// chart's MappedUrl and gets the new GUID before CopyCloneBase runs.
        /// </summary>
        public override ViewDataBase CopyClone(System.Guid newGuid)
        {
            BarChart cpy = new BarChart(this.CurrentWorkbook);
            Utils.UrlMapping.RemoveMappedUrl(cpy.MappedUrl);

            cpy = (BarChart)this.MemberwiseClone();
            cpy.ViewGuid = newGuid;
            this.CopyCloneBase(cpy);

            // Each filter in the copy is replaced by a CreateCopy bound to the copy's GUID and the
            // same key.
            foreach (KeyValuePair<string, Filter> kvp in objFilterClass)
            {
                cpy.objFilterClass[kvp.Key] = kvp.Value.CreateCopy(this.IMDDB, cpy.ViewGuid, kvp.Key);
            }
            return cpy;
        }

        /// <summary>
        /// Resets the axis, then removes the series plotted on it by removing their drop columns.
        /// With isDeleteSection, the axis is removed if it is in the list and is not the only one,
        /// and series on its dual axis are removed too. Otherwise the axis is removed only when it
        /// has no dual axis and is not the only one, and only series directly on it go.
        /// </summary>
        public void DeleteAxis(ChartAxis ax, bool isDeleteSection)
        {
            ax.ResetAxis(this);
            if (isDeleteSection)
            {
                if (this.Axis.Count > 1 && this.Axis.Contains(ax))
                    this.Axis.Remove(ax);

                // The series are collected first so that the Where query over Series is finished
                // before RemoveColumn runs.
                List<ChartSeries> serlist = new List<ChartSeries>();
                foreach (ChartSeries s in this.Series.Where(f => f.OnAxis == ax || (ax.DUAL_AXIS != null && f.OnAxis == ax.DUAL_AXIS)))
                    serlist.Add(s);

                foreach (ChartSeries s in serlist)
                    RemoveColumn(s.DropColumn);
            }
            else
            {
                if (this.Axis.Count > 1 && ax.DUAL_AXIS == null)
                    this.Axis.Remove(ax);

                // Same collect-then-remove order as above, matching only series that sit on this
                // axis.
                List<ChartSeries> serlist = new List<ChartSeries>();
                foreach (ChartSeries s in this.Series.Where(f => f.OnAxis == ax))
                    serlist.Add(s);

                foreach (ChartSeries s in serlist)
                    RemoveColumn(s.DropColumn);
            }
        }

        /// <summary>
        /// Swaps width and height, flips the orientation, and copies styles to the new orientation.
        /// It then rebuilds the drop zones and moves the column drop areas. Every axis then gets a
        /// fixed size: height 600 and width 65 when vertical, height 300 and width 75 when
        /// horizontal.
        /// </summary>
        public override void SwapAxis(bool isfromdroppedcolumn)
        {
            var oldorientation = this.Property.DisplayAxis;
            int width = this.Property.Size.Width;
            this.Property.Size.Width = this.Property.Size.Height;
            this.Property.Size.Height = width;
            this.Property.DisplayAxis = (this.Property.DisplayAxis == Enums.ChartDisplayAxis.Vertical ? Enums.ChartDisplayAxis.Horizontal : Enums.ChartDisplayAxis.Vertical);
            
            SyncElementStyleOnSwapAxis(oldorientation, this.Property.DisplayAxis);
            
            InitDropZone();
            UpadteColumnDropZone();
            
            foreach (ChartAxis ax in this.Axis)
            {
                if (this.Property.DisplayAxis == Enums.ChartDisplayAxis.Vertical)
                {
                    ax.Height = 600;
                    ax.Width = 65;

                }
                else
                {
                    ax.Height = 300;
                    ax.Width = 75;
                }
            }

            // A swap by the user exchanges FitHeight and FitWidth and leaves any other option as
            // it is. A swap triggered by a dropped column always ends on FitHeight.
            if (!isfromdroppedcolumn)
            {
                if (this.Property.Size.Option == Enums.ChartSizeOptions.FitHeight)
                {
                    this.Property.Size.Option = Enums.ChartSizeOptions.FitWidth;
                }
                else if (this.Property.Size.Option == Enums.ChartSizeOptions.FitWidth)
                {
                    this.Property.Size.Option = Enums.ChartSizeOptions.FitHeight;
                }
            }
            else
            {
                this.Property.Size.Option = Enums.ChartSizeOptions.FitHeight;
            }
        }

        public override bool ValidateSwapAxis()
        {
            return true;
        }

        /// <summary>
        /// For each style of the old orientation with ApplySwapAxis set, finds the style with the
        /// same selector and selector type for the new orientation. If none exists, it clones one
        /// and sets its width to 80 for vertical or its height to 20 for horizontal. The CSS is
        /// then copied over. The matches are gathered into a list first because new styles are
        /// added to ElementStyles inside the loop.
        /// </summary>
        private void SyncElementStyleOnSwapAxis(Enums.ChartDisplayAxis Source, Enums.ChartDisplayAxis Target)
        {
            List<ChartElementStyle> Styles = new List<ChartElementStyle>();
            Styles.AddRange(ElementStyles.Where(f => f.DisplayAxis == Source.ToString() && f.ApplySwapAxis == true).Select(f => f).ToList());
            foreach (ChartElementStyle Style in Styles)
            {
                ChartElementStyle StyleFound = ElementStyles.FirstOrDefault(f => f.Selector == Style.Selector && f.SELECTOR_TYPE == Style.SELECTOR_TYPE && f.DisplayAxis == Target.ToString());
                if (StyleFound == null)
                {
                    StyleFound = (ChartElementStyle)Style.Clone();
                    StyleFound.DisplayAxis =Target.ToString();
                    ElementStyles.Add(StyleFound);
                    if(Target == Enums.ChartDisplayAxis.Vertical)
                    { StyleFound.Width = 80; }
                    else
                    { StyleFound.Height = 20; }
                }
                StyleFound.CSS = Style.CSS;

            }


        }
        /// <summary>
        /// Moves drop areas to match the orientation now set. In vertical, dimensions go Y to X and
        /// AddX to AddY, and horizontal reverses this. Measures go X to Y, DualX to DualY and AddX
        /// to AddY in vertical, and back in horizontal. Sort columns follow the dimension mapping
        /// and bring their date sorting columns along.
        /// </summary>
        private void UpadteColumnDropZone()
        {
            foreach (DropColumn col in DimColumns.Keys)
            {
                if (this.Property.DisplayAxis == Enums.ChartDisplayAxis.Vertical)
                {
                    if (col.DropArea == Enums.ChartDropArea.Y)
                    {
                        col.DropArea = Enums.ChartDropArea.X;
                    }
                    else if (col.DropArea == Enums.ChartDropArea.AddX)
                    {
                        col.DropArea = Enums.ChartDropArea.AddY;
                    }
                }
                else
                {
                    if (col.DropArea == Enums.ChartDropArea.X)
                    {
                        col.DropArea = Enums.ChartDropArea.Y;
                    }
                    else if (col.DropArea == Enums.ChartDropArea.AddY)
                    {
                        col.DropArea = Enums.ChartDropArea.AddX;
                    }
                }
            }

            foreach (DropColumn col in MeasureColumns.Keys)
            {
                if (this.Property.DisplayAxis == Enums.ChartDisplayAxis.Vertical)
                {
                    if (col.DropArea == Enums.ChartDropArea.X)
                    {
                        col.DropArea = Enums.ChartDropArea.Y;
                    }
                    else if (col.DropArea == Enums.ChartDropArea.DualX)
                    {
                        col.DropArea = Enums.ChartDropArea.DualY;
                    }
                    else if (col.DropArea == Enums.ChartDropArea.AddX)
                    {
                        col.DropArea = Enums.ChartDropArea.AddY;
                    }
                }
                else
                {
                    if (col.DropArea == Enums.ChartDropArea.Y)
                    {
                        col.DropArea = Enums.ChartDropArea.X;
                    }
                    else if (col.DropArea == Enums.ChartDropArea.DualY)
                    {
                        col.DropArea = Enums.ChartDropArea.DualX;
                    }
                    else if (col.DropArea == Enums.ChartDropArea.AddY)
                    {
                        col.DropArea = Enums.ChartDropArea.AddX;
                    }
                }
            }

            foreach (SortColumn col in SortColumns)
            {
                if (this.Property.DisplayAxis == Enums.ChartDisplayAxis.Vertical)
                {
                    if (col.DropArea == Enums.ChartDropArea.Y)
                    {
                        col.DropArea = Enums.ChartDropArea.X;
                        foreach (SortColumn colDate in col.DateSotringColumnInfo)
                        {
                            colDate.DropArea = Enums.ChartDropArea.X;
                        }
                    }
                    else if (col.DropArea == Enums.ChartDropArea.AddX)
                    {
                        col.DropArea = Enums.ChartDropArea.AddY;
                        foreach (SortColumn colDate in col.DateSotringColumnInfo)
                        {
                            colDate.DropArea = Enums.ChartDropArea.AddY;
                        }
                    }
                }
                else
                {

                    if (col.DropArea == Enums.ChartDropArea.X)
                    {
                        foreach (SortColumn colDate in col.DateSotringColumnInfo)
                        {
                            colDate.DropArea = Enums.ChartDropArea.Y;
                        }
                        col.DropArea = Enums.ChartDropArea.Y;
                    }
                    else if (col.DropArea == Enums.ChartDropArea.AddY)
                    {
                        col.DropArea = Enums.ChartDropArea.AddX;
                        foreach (SortColumn colDate in col.DateSotringColumnInfo)
                        {
                            colDate.DropArea = Enums.ChartDropArea.AddX;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Base trend lines that are black or WhiteSmoke get the default trend line color. Other
        /// trend lines without OverrrideColor take the color of the series color mark whose Value
        /// equals their MarkValue. They keep their current color when no mark matches.
        /// </summary>
        public override void UpdateTrendLineclors()
        {
            foreach (ChartSeries sr in this.Series)
            {
                foreach (TrendLine tl in sr.TrendLines)
                {
                    if (tl.IsBaseTrendline == true)
                    {
                        if (tl.LineColor.ToArgb() == System.Drawing.Color.Black.ToArgb() || tl.LineColor.ToArgb() == Color.WhiteSmoke.ToArgb())
                        {
                            tl.LineColor = getDefaultTLColor();
                        }
                    }
                    else if (!tl.OverrrideColor)
                    {
                        SeriesMarkValue markv = sr.Marks.Color.MarkValues.Find(m => m.Value == tl.MarkValue);
                        if (markv != null)
                        {
                            tl.LineColor = markv.Color;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts only on a chart with no drop columns. It swaps the axes with FitHeight and returns
        /// true unless the drop condition for the column's kind holds for this area.
        /// MeasureDropCondition is used for measures and DimDropCondition for dimensions. Charts
        /// that already have columns return false and stay unchanged.
        /// </summary>
        public bool ApplySwapAxis(FactColumn fc, Enums.ChartDropArea DropArea)
        {
            if (GetAllDropColumns().Count == 0)
            {
                if ((IsMesureColumn(fc) && MeasureDropCondition(fc, DropArea)) || (!IsMesureColumn(fc) && DimDropCondition(fc, DropArea)))
                {
                    return false;
                }
                else
                {
                    SwapAxis(true);
                    return true;
                }
            }
            return false;
        }
    }
}
