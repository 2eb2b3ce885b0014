/*
 * Holds the box and text styling of an element: padding and margin, colours, CSS class, font,
 * position, size, stacking order, alignment and layout. GetXml writes these as attributes of a
 * Property element with Padding and Margin child elements, and Load reads that same shape back, so
 * the two must change together. Each colour has a Color form for code and a hex-string form, which
 * is the only one JSON and XmlSerializer see. Clone and UpdateValues copy Padding and Margin
 * rather than share them. BuildPropertyMap turns the text styles into a style-map string, and
 * Compare reports whether any of a fixed set of fields differs.
 */
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Quest.Analytics.Model.Enums;
using Newtonsoft.Json;
using System.Drawing;

namespace Quest.Analytics.Model
{
    public partial class ContainerProperty : IComponentXML, ICloneable
    {
        #region Member Variables

        /// <summary>
        /// Load, Clone and UpdateValues replace this object rather than edit it, so each of those
        /// paths leaves the instance with its own ElementPadding.
        /// </summary>
        private ElementPadding _padding = new ElementPadding();

        private ElementPadding _margin = new ElementPadding();

        private System.Drawing.Color _foreColor = System.Drawing.Color.Black;

        private System.Drawing.Color _backColor = System.Drawing.Color.White;

        private string _cssClass = string.Empty;

        private String _font = "Arial";

        private Int32 _fontSize = 11;

        /// <summary>
        /// No initializer, so Left starts at 0 like Top.
        /// </summary>
        private Int32 _left;

        private Int32 _top = 0;

        private Int32 _width = 50;

        private Int32 _height = 65;

        private Int32 _zIndex = 1;

        private String _textAlign = "left";

        private Layout _dashboardLayout;
        #endregion


        #region Properties

        /// <summary>
        /// Property Padding
        /// </summary>
        public ElementPadding Padding
        {
            get { return _padding; }
            set { _padding = value; }
        }

        /// <summary>
        /// Property Margin
        /// </summary>
        public ElementPadding Margin
        {
            get { return _margin; }
            set { _margin = value; }
        }

        /// <summary>
        /// Ignored by Json.NET and XmlSerializer; those serializers carry the colour through
        /// ForeColorHex instead.
        /// </summary>
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public System.Drawing.Color ForeColor
        {
            get { return _foreColor; }
            set { _foreColor = value; }
        }
        /// <summary>
        /// The setter parses with ColorTranslator.FromHtml, so it takes "#rrggbb" strings and HTML
        /// colour names.
        /// </summary>
        public String ForeColorHex
        {
            get
            {
                return ColorCodeConverter.ColorToHexString(_foreColor);
            }
            set { _foreColor = ColorTranslator.FromHtml(value); }
        }
        /// <summary>
        /// As with ForeColor, serializers see only the hex form, BackColorHex.
        /// </summary>
        [JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public System.Drawing.Color BackColor
        {
            get { return _backColor; }
            set { _backColor = value; }
        }
        public String BackColorHex
        {
            get { return ColorCodeConverter.ColorToHexString(_backColor); }
            set { _backColor = ColorTranslator.FromHtml(value); }
        }

        /// <summary>
        /// Property CssClass
        /// </summary>
        public String CssClass
        {
            get { return _cssClass; }
            set { _cssClass = value; }
        }

        /// <summary>
        /// Plain strings, unlike the fore and back colours; GetXml omits BorderColor when it is
        /// empty, and Load fills either one with a default when its attribute is missing.
        /// </summary>
        public String BorderColor { get; set; }
        public String SelectionColor { get; set; }

        /// <summary>
        /// Property Font
        /// </summary>
        public String Font
        {
            get { return _font; }
            set { _font = value; }
        }

        /// <summary>
        /// Property FontSize
        /// </summary>
        public Int32 FontSize
        {
            get { return _fontSize; }
            set { _fontSize = value; }
        }

        /// <summary>
        /// Property Left
        /// </summary>
        public Int32 Left
        {
            get { return _left; }
            set { _left = value; }
        }

        /// <summary>
        /// Property Top
        /// </summary>
        public Int32 Top
        {
            get { return _top; }
            set { _top = value; }
        }

        /// <summary>
        /// Property Width
        /// </summary>
        public Int32 Width
        {
            get { return _width; }
            set { _width = value; }
        }

        /// <summary>
        /// Property Height
        /// </summary>
        public Int32 Height
        {
            get { return _height; }
            set { _height = value; }
        }

        /// <summary>
        /// Property ZIndex
        /// </summary>
        public Int32 ZIndex
        {
            get { return _zIndex; }
            set { _zIndex = value; }
        }
        /// <summary>
        /// Property TextAlign
        /// </summary>
        public String TextAlign
        {
            get { return _textAlign; }
            set { _textAlign = value; }
        }

        public Layout DashboardLayout { get => _dashboardLayout; set => _dashboardLayout = value; }
        #endregion

        /// <summary>
        /// Colours are written as signed ARGB integers; for example, opaque white is -1.
        /// </summary>
        public virtual XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement objXmlEleRootComponent = xDoc.CreateElement("Property");
            XmlElement objXmlElePadding = xDoc.CreateElement("Padding");
            objXmlElePadding.AppendChild(this.Padding.GetXml(xDoc));
            objXmlEleRootComponent.AppendChild(objXmlElePadding);
            XmlElement objXmlEleMargin = xDoc.CreateElement("Margin");
            objXmlEleMargin.AppendChild(this.Margin.GetXml(xDoc));
            objXmlEleRootComponent.AppendChild(objXmlEleMargin);
            // ToArgb packs alpha, red, green and blue into one int, so opaque black is written as
            // -16777216; Load rebuilds the colour with Color.FromArgb(int), alpha included.
            objXmlEleRootComponent.SetAttribute("ForeColor", this.ForeColor.ToArgb().ToString());
            objXmlEleRootComponent.SetAttribute("BackColor", this.BackColor.ToArgb().ToString());
            objXmlEleRootComponent.SetAttribute("CssClass", this.CssClass);
            objXmlEleRootComponent.SetAttribute("Font", this.Font);
            objXmlEleRootComponent.SetAttribute("FontSize", this.FontSize.ToString());
            objXmlEleRootComponent.SetAttribute("Height", this.Height.ToString());
            objXmlEleRootComponent.SetAttribute("Width", this.Width.ToString());
            objXmlEleRootComponent.SetAttribute("ZIndex", this.ZIndex.ToString());
            objXmlEleRootComponent.SetAttribute("DashboardLayout", this.DashboardLayout.ToString());
            objXmlEleRootComponent.SetAttribute("Left", this.Left.ToString());
            objXmlEleRootComponent.SetAttribute("Top", this.Top.ToString());
            objXmlEleRootComponent.SetAttribute("TextAlign", this.TextAlign);
            // An empty BorderColor is left out, so Load will later set it to "#ffffff".
            if (!string.IsNullOrEmpty(this.BorderColor))
            {
                objXmlEleRootComponent.SetAttribute("BorderColor", this.BorderColor);
            }

            // An empty SelectionColor is written as "#ffffff", whereas an element without the
            // attribute loads as "#F7B003"; an empty value therefore comes back as white.
            if (!string.IsNullOrEmpty(this.SelectionColor))
            {
                objXmlEleRootComponent.SetAttribute("SelectionColor", this.SelectionColor);
            }
            else
                objXmlEleRootComponent.SetAttribute("SelectionColor", "#ffffff");
            return objXmlEleRootComponent;
        }



        /// <summary>
        /// Every attribute except Top, BorderColor and SelectionColor must be present. A missing one
        /// throws NullReferenceException, and a non-numeric value throws FormatException.
        /// </summary>
        public virtual void Load(XmlElement objXmlEleComponent)
        {

            this.ForeColor = Color.FromArgb(Int32.Parse(objXmlEleComponent.Attributes["ForeColor"].Value));
            this.BackColor = Color.FromArgb(Int32.Parse(objXmlEleComponent.Attributes["BackColor"].Value));
            this.CssClass = objXmlEleComponent.Attributes["CssClass"].Value;
            this.Font = objXmlEleComponent.Attributes["Font"].Value;
            // FontSize, Height, Width, ZIndex and Left use Int32.Parse, which also throws
            // OverflowException for values outside the int range.
            this.FontSize = Int32.Parse(objXmlEleComponent.Attributes["FontSize"].Value);
            this.Height = Int32.Parse(objXmlEleComponent.Attributes["Height"].Value);
            this.Width = Int32.Parse(objXmlEleComponent.Attributes["Width"].Value);
            this.ZIndex = Int32.Parse(objXmlEleComponent.Attributes["ZIndex"].Value);

            if (objXmlEleComponent.Attributes["BorderColor"] != null)
                this.BorderColor = objXmlEleComponent.Attributes["BorderColor"].Value;
            else
                this.BorderColor = "#ffffff";

            if (objXmlEleComponent.Attributes["SelectionColor"] != null)
                this.SelectionColor = objXmlEleComponent.Attributes["SelectionColor"].Value;
            else
                this.SelectionColor = "#F7B003";

            Layout ardLayout;
            // Enum.TryParse returns false for a name it cannot read, and DashboardLayout then
            // keeps its current value instead of failing the load.
            if (Enum.TryParse(objXmlEleComponent.Attributes["DashboardLayout"].Value, out ardLayout))
            {
                this.DashboardLayout = ardLayout;
            }
            this.Left = Int32.Parse(objXmlEleComponent.Attributes["Left"].Value);
            // Top is the only optional numeric attribute; without it Top keeps its current value,
            // which is 0 for a new instance.
            if (objXmlEleComponent.Attributes["Top"] != null)
                this.Top = Int32.Parse(objXmlEleComponent.Attributes["Top"].Value);
            this.TextAlign = (objXmlEleComponent.Attributes["TextAlign"].Value).ToString();
            // Fresh ElementPadding objects are loaded, so any other holder of the previous Padding
            // or Margin is untouched. The first child of each wrapper element must be an element,
            // or the cast throws.
            this.Padding = new ElementPadding();
            this.Padding.Load((XmlElement)objXmlEleComponent["Padding"].ChildNodes[0]);
            this.Margin = new ElementPadding();
            this.Margin.Load((XmlElement)objXmlEleComponent["Margin"].ChildNodes[0]);
        }

        /// <summary>
        /// Copies only spacing and size (Padding, Margin, Height and Width), leaving position,
        /// colours, font and the rest as they were. The spacing objects are cloned so that later
        /// edits to cp do not change this instance.
        /// </summary>
        public void UpdateValues(ContainerProperty cp)
        {
            this.Padding = (ElementPadding)cp.Padding.Clone();
            this.Margin = (ElementPadding)cp.Margin.Clone();
            this.Height = cp.Height;
            this.Width = cp.Width;
        }

        #region clone
        /// <summary>
        /// MemberwiseClone yields an object of the same runtime type, so through this virtual a
        /// subclass gets an instance of its own type. Padding and Margin are then cloned so edits
        /// to the copy's spacing do not reach the original; the other fields here are value types
        /// or strings.
        /// </summary>
        public virtual object Clone()
        {
            ContainerProperty cp = new ContainerProperty();
            cp = (ContainerProperty)this.MemberwiseClone();
            cp.Padding = (ElementPadding)this.Padding.Clone();
            cp.Margin = (ElementPadding)this.Margin.Clone();
            return cp;
        }
        #endregion

        /// <summary>
        /// Builds a single-quoted map of five CSS properties. With the defaults it gives
        /// {'background-color' : '…','color' : '…','font-size' : '11','text-align' :
        /// 'left','font-family' : 'Arial'}, where font-size carries no unit and the colours come
        /// from the Hex properties.
        /// </summary>
        public string BuildPropertyMap()
        {
            List<String> lstProperties = new List<String>();
            lstProperties.Add("'background-color' : '" + this.BackColorHex + "'");
            lstProperties.Add("'color' : '" + this.ForeColorHex + "'");
            lstProperties.Add("'font-size' : '" + this.FontSize.ToString() + "'");
            lstProperties.Add("'text-align' : '" + this.TextAlign + "'");
            lstProperties.Add("'font-family' : '" + this.Font + "'");
            return "{" + String.Join(",", lstProperties.ToArray()) + "}";
        }
        /// <summary>
        /// Returns true when a difference is found, checking in a fixed order and stopping at the
        /// first one; a true result from Padding.Compare or Margin.Compare counts as a difference.
        /// Height, BorderColor, SelectionColor and DashboardLayout are not checked, so two
        /// properties that differ only in those give false. Colours are compared through their hex
        /// strings.
        /// </summary>
        public virtual bool Compare(ContainerProperty cProp)
        {
            Boolean _isModified = false;

            if (this.Padding.Compare(cProp.Padding))
            {
                _isModified = true;
            }
            else if (this.Margin.Compare(cProp.Margin))
            {
                _isModified = true;
            }
            else if (this.Top != cProp.Top)
            {
                _isModified = true;
            }
            else if (this.Left != cProp.Left)
            {
                _isModified = true;
            }
            else if (this.Width != cProp.Width)
            {
                _isModified = true;
            }
            else if (this.ZIndex != cProp.ZIndex)
            {
                _isModified = true;
            }
            else if (this.TextAlign != cProp.TextAlign)
            {
                _isModified = true;
            }
            else if (this.Font != cProp.Font)
            {
                _isModified = true;
            }
            else if (this.FontSize != cProp.FontSize)
            {
                _isModified = true;
            }
            else if (this.ForeColorHex != cProp.ForeColorHex)
            {
                _isModified = true;
            }
            else if (this.BackColorHex != cProp.BackColorHex)
            {
                _isModified = true;
            }
            else if (this.CssClass != cProp.CssClass)
            {
                _isModified = true;
            }

            return _isModified;
        }
    }
}
