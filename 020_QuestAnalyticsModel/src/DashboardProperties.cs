/*
 * Holds the page-level settings of a dashboard: size and paper, orientation, margins, padding,
 * layout, style, colour scheme, and the header, body and footer areas. It keeps the body sized to
 * fit between them. The full constructor sizes the page from a named paper size or from given
 * numbers, builds the three areas, then runs Update on itself to apply defaults. GetXml writes the
 * settings as attributes plus Header, Body and Footer child elements. Load reads them back, falls
 * back to defaults for optional or broken parts, and recalculates the body with
 * CalculateDashboardBody. Compare reports whether another instance differs.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;
using Quest.Analytics.Utils;
using System;
using System.Linq;
using System.Xml;
using System.Drawing.Printing;
using Quest.Analytics.Model.Enums;
using System.Drawing;

namespace Quest.Analytics.Model
{
    public class DashboardProperties : ContainerProperty, IComponentXML
    {
        #region Members....

        /// <summary>
        /// Default size for new containers. The full constructor sets it to 600 by 500 and Load
        /// reads it from XML, but the parameterless constructor leaves it at 0 by 0.
        /// </summary>
        public Size DefaultContainerSize;
        private Style _dashboardStyle;
        private Orientation m_orientation;

        private string m_PrintURL = null;

        #endregion
        #region Properties.....
        public Layout DashboardLayout { get; set; }
        public ColorScheme DashboardColorScheme { get; set; }
        public StyleInfoAttribute DashboardStyleInfo { get; set; }

        public bool IsMarginVisible { get; set; }
        public bool IsFooterVisible { get; set; }
        public DashboardFooter Footer { get; set; }
        public DashboardHeader Header { get; set; }
        public DashboardBody Body { get; set; }
        public PageSizeInfoAttribute DashboardPageSizeInfo { get; set; }
        public string ExternalUrl { get; set; }

        public Style DashboardStyle
        {
            get { return _dashboardStyle; }
            set
            {
                _dashboardStyle = value;
                // Setting the style also recomputes DashboardStyleInfo from it through
                // EnumHelper.GetAttributeOfType, so the two stay in step.
                DashboardStyleInfo = Quest.Analytics.Model.Enums.EnumHelper.GetAttributeOfType<StyleInfoAttribute>(DashboardStyle);
            }
        }

        public FixedLayoutType SelectedFixedLayout { get; set; }

        public string PaperName { get; set; }

        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public PaperSize PageSize
        {
            get
            {
                // Computed on every read: the entry in WebPrintHelper's paper list whose name
                // equals PaperName, or null when none matches.
                return ((System.Collections.Generic.List<PaperSize>)WebPrintHelper.GetPaperSizes()).Where(f => f.PaperName == this.PaperName).FirstOrDefault();
            }
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public Orientation Orientation
        {
            get
            {
                return m_orientation;
            }
            set
            {
                this.m_orientation = value;
            }
        }

        public string PrintURL
        {
            get
            {
                return this.m_PrintURL;
            }
            set
            {
                this.m_PrintURL = value;
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// For any paper name other than "Workspace", the page size comes from the matching paper
        /// size and the width and height arguments are not used for the page. A name with no match
        /// makes PageSize null, and the constructor throws. Header, body and footer widths always
        /// use the width argument.
        /// </summary>
        public DashboardProperties(int width, int height, string layout, string style, string colorscheme, string selectedFixedLayout, bool isLandscape, string pageSize)
        {

            PaperName = pageSize;
            if (PaperName != "Workspace")
            {
                Width = this.PageSize.Width;
                Height = this.PageSize.Height;
            }
            else
            {
                Width = width;
                Height = height;
            }
            // Landscape swaps the paper's dimensions: a paper size of 850 by 1100 gives a page
            // 1100 wide and 850 high. For Workspace the flag is ignored and the orientation stays
            // Portrait.
            if (isLandscape && PaperName != "Workspace")
            {
                Orientation = Orientation.Landscape;
                Width = this.PageSize.Height;
                Height = this.PageSize.Width;
            }
            else
            {
                Orientation = Orientation.Portrait;
            }

            Header = new DashboardHeader();
            Header.Height = 40;
            Header.Width = width;

            Body = new DashboardBody();
            // Body height is the height argument less the 40-high header, so 800 gives 760. The
            // footer starts at 0 here, and Update below raises it.
            Body.Height = height - Header.Height;
            Body.Width = width;

            Footer = new DashboardFooter();
            Footer.Height = 0;
            Footer.Width = width;

            IsFooterVisible = true;

            Margin = new ElementPadding();

            Margin.Left = 0;
            Margin.Right = 0;

            Margin.Top = 0;
            Margin.Bottom = 0;

            Padding = new ElementPadding();
            Padding.Left = 0;
            Padding.Right = 0;

            Padding.Top = 0;
            Padding.Bottom = 0;

            // Layout and colour scheme names are parsed ignoring case; an unknown name throws
            // ArgumentException.
            DashboardLayout = (Layout)Enum.Parse(typeof(Layout), layout, true);
            DashboardStyle = ChartViewBaseExtensions.GetDashboardStyle(style);
            DashboardColorScheme = (ColorScheme)Enum.Parse(typeof(ColorScheme), colorscheme, true);
            DashboardStyleInfo = Quest.Analytics.Model.Enums.EnumHelper.GetAttributeOfType<StyleInfoAttribute>(DashboardStyle);

            DefaultContainerSize = new Size();
            DefaultContainerSize.Width = 600;
            DefaultContainerSize.Height = 500;
            // A null or empty fixed-layout name leaves SelectedFixedLayout at its default value.
            if (!string.IsNullOrEmpty(selectedFixedLayout))
            {
                SelectedFixedLayout = (FixedLayoutType)Enum.Parse(typeof(FixedLayoutType), selectedFixedLayout, true);
            }

            // Update on itself copies every value onto itself, so what it adds is its defaults.
            // With IsFooterVisible true, the 0-high footer becomes 30; with IsMarginVisible false,
            // the zero margins stay 0.
            Update(this);
        }

        /// <summary>
        /// Creates the Margin, Padding and area objects because Load and Update assign to their
        /// members rather than replacing them, and would otherwise throw on null.
        /// </summary>
        public DashboardProperties()
        {
            Margin = new ElementPadding();
            Padding = new ElementPadding();
            Header = new DashboardHeader();
            Body = new DashboardBody();
            Footer = new DashboardFooter();
            Orientation = Quest.Analytics.Model.Enums.Orientation.Portrait;
        }
        #endregion

        #region IComponentXML Members
        public XmlElement GetXml(XmlDocument xDoc)
        {
            try
            {
                // Load reads these same attribute names. Width, Height, the margins, paddings,
                // Layout, ColorScheme and the default container size are required by Load; the
                // others are optional.
                XmlElement pElement = xDoc.CreateElement("DashboardProperties");
                pElement.SetAttribute("Layout", DashboardLayout.ToString());
                pElement.SetAttribute("Style", DashboardStyle.ToString());
                pElement.SetAttribute("ColorScheme", DashboardColorScheme.ToString());
                pElement.SetAttribute("Width", Width.ToString());
                pElement.SetAttribute("Height", Height.ToString());
                pElement.SetAttribute("LeftMargin", Margin.Left.ToString());
                pElement.SetAttribute("RightMargin", Margin.Right.ToString());
                pElement.SetAttribute("TopMargin", Margin.Top.ToString());
                pElement.SetAttribute("BottomMargin", Margin.Bottom.ToString());
                pElement.SetAttribute("LeftPadding", Padding.Left.ToString());
                pElement.SetAttribute("RightPadding", Padding.Right.ToString());
                pElement.SetAttribute("TopPadding", Padding.Top.ToString());
                pElement.SetAttribute("BottomPadding", Padding.Bottom.ToString());
                pElement.SetAttribute("DefaultContainerWidth", DefaultContainerSize.Width.ToString());
                pElement.SetAttribute("DefaultContainerHeight", DefaultContainerSize.Height.ToString());
                pElement.SetAttribute("IsMarginVisible", IsMarginVisible.ToString());
                pElement.SetAttribute("IsFooterVisible", IsFooterVisible.ToString());
                // Header, body and footer go in as child elements, which Load finds again by a
                // descendant search on their element names.
                pElement.AppendChild(Header.GetXml(xDoc));

                pElement.AppendChild(Body.GetXml(xDoc));

                pElement.AppendChild(Footer.GetXml(xDoc));

                pElement.SetAttribute("ForeColorHex", this.ForeColorHex);
                pElement.SetAttribute("BackColorHex", this.BackColorHex);
                pElement.SetAttribute("Font", this.Font);
                pElement.SetAttribute("FontSize", this.FontSize.ToString());
                pElement.SetAttribute("Orientation", Orientation.ToString());
                pElement.SetAttribute("PaperName", this.PaperName);
                pElement.SetAttribute("BorderColor", this.BorderColor);

                return pElement;
            }
            catch (Exception ex) { throw ex; }
        }

        public void Load(XmlElement objXmlEleComponent)
        {
            try
            {
                // Each required attribute read here throws if it is absent, because the missing
                // attribute is null. The outer catch then rethrows, leaving the fields already
                // assigned in place.
                Width = Convert.ToInt32(objXmlEleComponent.Attributes["Width"].Value);
                Height = Convert.ToInt32(objXmlEleComponent.Attributes["Height"].Value);
                Margin.Left = Convert.ToInt32(objXmlEleComponent.Attributes["LeftMargin"].Value);
                Margin.Right = Convert.ToInt32(objXmlEleComponent.Attributes["RightMargin"].Value);
                Margin.Top = Convert.ToInt32(objXmlEleComponent.Attributes["TopMargin"].Value);
                Margin.Bottom = Convert.ToInt32(objXmlEleComponent.Attributes["BottomMargin"].Value);
                Padding.Left = Convert.ToInt32(objXmlEleComponent.Attributes["LeftPadding"].Value);
                Padding.Right = Convert.ToInt32(objXmlEleComponent.Attributes["RightPadding"].Value);
                Padding.Top = Convert.ToInt32(objXmlEleComponent.Attributes["TopPadding"].Value);
                Padding.Bottom = Convert.ToInt32(objXmlEleComponent.Attributes["BottomPadding"].Value);
                DashboardLayout = (Layout)Enum.Parse(typeof(Layout), Convert.ToString(objXmlEleComponent.Attributes["Layout"].Value));
                try
                {
                    // An unknown or missing style falls back to Style.Basic instead of failing the
                    // load.
                    DashboardStyle = (Style)Enum.Parse(typeof(Style), Convert.ToString(objXmlEleComponent.Attributes["Style"].Value));
                }
                catch
                {
                    DashboardStyle = Style.Basic;
                }

                DashboardColorScheme = (ColorScheme)Enum.Parse(typeof(ColorScheme), Convert.ToString(objXmlEleComponent.Attributes["ColorScheme"].Value));
                DashboardStyleInfo = Quest.Analytics.Model.Enums.EnumHelper.GetAttributeOfType<StyleInfoAttribute>(DashboardStyle);
                DefaultContainerSize.Width = Convert.ToInt32(objXmlEleComponent.Attributes["DefaultContainerWidth"].Value);
                DefaultContainerSize.Height = Convert.ToInt32(objXmlEleComponent.Attributes["DefaultContainerHeight"].Value);
                // Missing or unparsable visibility flags default to footer shown and margins
                // hidden.
                try
                {
                    IsFooterVisible = Convert.ToBoolean(objXmlEleComponent.Attributes["IsFooterVisible"].Value);
                }
                catch
                {
                    IsFooterVisible = true;
                }

                try
                {
                    IsMarginVisible = Convert.ToBoolean(objXmlEleComponent.Attributes["IsMarginVisible"].Value);
                }
                catch
                {
                    IsMarginVisible = false;
                }

                try
                {
                    XmlElement eltHeaderNode = (XmlElement)objXmlEleComponent.SelectSingleNode(".//DashboardHeader");
                    Header.Load(eltHeaderNode);
                }
                catch
                {
                    // When the header element is missing or fails to load, a fresh header is made
                    // whose HTML is the DisplayName attribute of this element's parent. If that
                    // attribute is missing too, the exception leaves Load.
                    Header = new DashboardHeader();
                    Header.HeaderHtml = new ElementContainer();
                    Header.HeaderHtml.Html = objXmlEleComponent.ParentNode.Attributes["DisplayName"].Value;
                }
                try
                {
                    XmlElement eltBodyNode = (XmlElement)objXmlEleComponent.SelectSingleNode(".//DashboardBody");

                    Body.Load(eltBodyNode);
                    // Body size is worked out again from page size, header and footer, so the
                    // saved body size is overridden. Footer is still the old object at this point,
                    // so the body is worked out again once the footer is loaded below.
                    CalculateDashboardBody();
                }
                catch
                {
                    // A missing or broken body is replaced by a default one, whose size is then
                    // calculated.
                    Body = new DashboardBody();
                    CalculateDashboardBody();
                }

                try
                {
                    XmlElement eltFooterNode = (XmlElement)objXmlEleComponent.SelectSingleNode(".//DashboardFooter");
                    Footer.Load(eltFooterNode);
                }
                catch
                {
                    // A missing or broken footer is replaced by a new one, and the footer is
                    // forced visible.
                    Footer = new DashboardFooter();
                    IsFooterVisible = true;
                }
                // Recalculates the body now that the final footer is in place, so the height
                // counts the loaded footer.
                CalculateDashboardBody();
                try
                {
                    // Style attributes are optional, and each is applied only if present. A
                    // FontSize that isn't an integer throws, is swallowed here, and stops
                    // BorderColor from being read.
                    if (objXmlEleComponent.Attributes["ForeColorHex"] != null)
                    {
                        ForeColorHex = objXmlEleComponent.Attributes["ForeColorHex"].Value;
                    }
                    if (objXmlEleComponent.Attributes["BackColorHex"] != null)
                    {
                        BackColorHex = objXmlEleComponent.Attributes["BackColorHex"].Value;
                    }
                    if (objXmlEleComponent.Attributes["Font"] != null)
                    {
                        Font = objXmlEleComponent.Attributes["Font"].Value;
                    }
                    if (objXmlEleComponent.Attributes["FontSize"] != null)
                    {
                        FontSize = Convert.ToInt32(objXmlEleComponent.Attributes["FontSize"].Value);
                    }
                    if (objXmlEleComponent.Attributes["BorderColor"] != null)
                    {
                        BorderColor = objXmlEleComponent.Attributes["BorderColor"].Value;
                    }

                }
                catch
                {

                }

                try
                {
                    // An unknown Orientation value throws inside this try, so the paper name is
                    // then not set either.
                    if (objXmlEleComponent.Attributes["Orientation"] != null)
                    {
                        Orientation = (Orientation)Enum.Parse(typeof(Orientation), objXmlEleComponent.Attributes["Orientation"].Value);
                    }
                    if (objXmlEleComponent.Attributes["PaperName"] != null)
                    {
                        // A stored paper name is kept only if WebPrintHelper still lists it.
                        // Otherwise, and when the attribute is absent, the first listed paper size
                        // is used.
                        PaperSize size = ((System.Collections.Generic.List<PaperSize>)WebPrintHelper.GetPaperSizes()).Where(f => f.PaperName == objXmlEleComponent.Attributes["PaperName"].Value).FirstOrDefault();
                        if (size != null)
                        {
                            PaperName = size.PaperName;
                        }
                        else
                        {
                            PaperName = ((System.Collections.Generic.List<PaperSize>)WebPrintHelper.GetPaperSizes())[0].PaperName;
                        }
                    }
                    else
                    {
                        PaperName = ((System.Collections.Generic.List<PaperSize>)WebPrintHelper.GetPaperSizes())[0].PaperName;
                    }
                }
                catch
                {

                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion

        #region Internal functions

        /// <summary>
        /// Copies every setting from updatedObj and applies defaults; it returns true or throws.
        /// Header, Body and Footer are taken by reference, so both objects then share the same area
        /// instances.
        /// </summary>
        public bool Update(DashboardProperties updatedObj)
        {
            try
            {
                Width = updatedObj.Width;
                Height = updatedObj.Height;
                Margin.Top = updatedObj.Margin.Top;
                Margin.Bottom = updatedObj.Margin.Bottom;
                Margin.Left = updatedObj.Margin.Left;
                Margin.Right = updatedObj.Margin.Right;
                Padding.Top = updatedObj.Padding.Top;
                Padding.Bottom = updatedObj.Padding.Bottom;
                Padding.Left = updatedObj.Padding.Left;
                Padding.Right = updatedObj.Padding.Right;
                DashboardLayout = updatedObj.DashboardLayout;
                DashboardStyle = updatedObj.DashboardStyle;
                DashboardColorScheme = updatedObj.DashboardColorScheme;
                DashboardStyleInfo = Quest.Analytics.Model.Enums.EnumHelper.GetAttributeOfType<StyleInfoAttribute>(updatedObj.DashboardStyle);

                IsMarginVisible = updatedObj.IsMarginVisible;
                if (IsMarginVisible)
                {
                    // With margins shown, a zero side margin becomes 30, so margins 0 and 12
                    // become 30 and 12; non-zero margins are kept.
                    Margin.Left = (Margin.Left == 0) ? 30 : Margin.Left;
                    Margin.Right = (Margin.Right == 0) ? 30 : Margin.Right;
                }
                Header = updatedObj.Header;
                Body = (DashboardBody)updatedObj.Body;
                Footer = updatedObj.Footer;

                IsFooterVisible = updatedObj.IsFooterVisible;
                if (IsFooterVisible)
                {
                    // With the footer shown, a 0 height becomes 30. Because Footer is now the same
                    // object as updatedObj.Footer, that object changes too.
                    Footer.Height = (updatedObj.Footer.Height == 0) ? 30 : updatedObj.Footer.Height;

                }

                Orientation = updatedObj.Orientation;
                PaperName = updatedObj.PaperName;

                SetStyle(updatedObj);

                return true;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Sizes the body to fill the page between the other areas. Width: with margins shown,
        /// Width less both margins less 3, so 1000 with margins of 30 gives 937; otherwise the full
        /// Width. Height: with the footer shown, Height less header and footer heights less 9, so
        /// 800 with header 40 and footer 30 gives 721; otherwise Height less header less 3, giving
        /// 757. Nothing keeps these results from going negative on a small page.
        /// </summary>
        public void CalculateDashboardBody()
        {
            if (IsMarginVisible)
            {
                Body.Width = Width - Margin.Left - Margin.Right - 3;
            }
            else
            {
                Body.Width = Width;
            }
            if (IsFooterVisible)
            {
                Body.Height = Height - Header.Height - Footer.Height - 9;
            }
            else
            {
                Body.Height = Height - Header.Height - 3;
            }
        }

        /// <summary>
        /// Makes a copy whose Margin, Header, Body and Footer are separate objects taken from Clone
        /// and CopyClone. Reassigning DashboardStyle through its setter also refreshes
        /// DashboardStyleInfo on the copy.
        /// </summary>
        public override object Clone()
        {
            DashboardProperties objClone = new DashboardProperties();
            objClone = (DashboardProperties)this.MemberwiseClone();
            objClone.DashboardLayout = (Layout)Enum.Parse(typeof(Layout), DashboardLayout.ToString());
            objClone.DashboardStyle = (Style)Enum.Parse(typeof(Style), DashboardStyle.ToString());
            objClone.DashboardColorScheme = (ColorScheme)Enum.Parse(typeof(ColorScheme), DashboardColorScheme.ToString());
            objClone.Margin = new ElementPadding();
            objClone.Margin = (ElementPadding)this.Margin.Clone();
            objClone.Header = new DashboardHeader();
            objClone.Header = this.Header.CopyClone();
            objClone.Body = new DashboardBody();
            objClone.Body = this.Body.CopyClone();
            objClone.Footer = new DashboardFooter();
            objClone.Footer = this.Footer.CopyClone();


            return objClone;
        }
        #endregion

        /// <summary>
        /// Returns true when the two differ. The first difference found in layout, colour scheme,
        /// style, visibility flags, or header, body or footer size or HTML returns true at once; if
        /// none differs, the base comparison decides. cProp must be a DashboardProperties, or the
        /// null cast result throws.
        /// </summary>
        public override bool Compare(ContainerProperty cProp)
        {
            bool result = base.Compare(cProp);
            DashboardProperties properties = (cProp as DashboardProperties);
            if (this.DashboardLayout != properties.DashboardLayout)
            {
                return true;
            }
            if (this.DashboardColorScheme != properties.DashboardColorScheme)
            {
                return true;
            }
            if (this.DashboardStyle != properties.DashboardStyle)
            {
                return true;
            }
            if (this.IsFooterVisible != properties.IsFooterVisible)
            {
                return true;
            }
            if (this.IsMarginVisible != properties.IsMarginVisible)
            {
                return true;
            }
            if (this.Header.Height != properties.Header.Height)
            {
                return true;
            }
            if (this.Header.HeaderHtml.Html != properties.Header.HeaderHtml.Html)
            {
                return true;
            }
            if (this.Header.Width != properties.Header.Width)
            {
                return true;
            }
            if (this.Body.Height != properties.Body.Height)
            {
                return true;
            }
            if (this.Body.Width != properties.Body.Width)
            {
                return true;
            }
            if (this.Footer.Height != properties.Footer.Height)
            {
                return true;
            }
            if (this.Footer.FooterHtml.Html != properties.Footer.FooterHtml.Html)
            {
                return true;
            }
            if (this.Footer.Width != properties.Footer.Width)
            {
                return true;
            }
            return result;
        }

        #region Internal funtions
        /// <summary>
        /// Copies colours, font size, font and border colour from another instance; Update calls
        /// this as its last step.
        /// </summary>
        public void SetStyle(DashboardProperties updatedObj)
        {
            BackColor = updatedObj.BackColor;
            ForeColor = updatedObj.ForeColor;
            BackColorHex = updatedObj.BackColorHex;
            ForeColorHex = updatedObj.ForeColorHex;
            FontSize = updatedObj.FontSize;
            Font = updatedObj.Font;
            BorderColor = updatedObj.BorderColor;
        }
        /*
         * Set Style from Style file.
         */
        public void SetStyle(JObject styleObj)
        {
            // Reads only backcolor and bordercolor from the nested dashboard_style object, leaving
            // foreground colour and font unchanged. Each value's text is parsed as JSON again
            // before use.
            JObject dashboard = (JObject)Newtonsoft.Json.JsonConvert.DeserializeObject(styleObj["dashboard_style"].ToString());
            BackColorHex = Newtonsoft.Json.JsonConvert.DeserializeObject(dashboard["backcolor"].ToString()).ToString();
            BorderColor = Newtonsoft.Json.JsonConvert.DeserializeObject(dashboard["bordercolor"].ToString()).ToString();
        }
        #endregion
    }
}
