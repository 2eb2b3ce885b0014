/*
 * Holds the legend of a pie chart: a list of slice entries, lists of item names to include,
 * exclude and select, and palette and total/percent flags. GetSortedItemList orders the entries by
 * value, or by text when the values sum to zero, and Items filters that ordered list for display.
 * GetXml and Load write and read the whole legend as a PieLegend element whose Items child holds
 * one Item element per entry, each produced by PieLegendItem's own GetXml and Load. Clone gives a
 * copy whose lists and entries are separate from the original's, and Reset empties the lists and
 * the name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using Quest.Analytics.Utils;
using System.Xml;

namespace Quest.Analytics.Model
{
    public class PieLegend : IComponentXML, ICloneable
    {
        public PieLegend()
        {
            this.SelectedValue = new List<string>();
        }

        /// <summary>
        /// A new GUID is made for each instance; Load replaces it only when the element has a GUID
        /// attribute, and Clone keeps the same value.
        /// </summary>
        public Guid GUID { get; set; } = Guid.NewGuid();

        public string Name { get; set; }
        /// <summary>
        /// The working list of entries in insertion order; GetXml writes this list as it stands,
        /// while the JSON and XmlSerializer serializers skip it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        [System.Xml.Serialization.XmlIgnore]
        public List<PieLegendItem> LegendItems { get; set; } = new List<PieLegendItem>();
        /// <summary>
        /// Builds a new list on every read, so changes to it do not reach LegendItems; entries
        /// flagged IsFilterData are dropped, e.g. sorted A(5), B(3, filter), C(1) gives A, C.
        /// </summary>
        public List<PieLegendItem> Items
        {
            get
            {
                List<PieLegendItem> item = new List<PieLegendItem>();
                item.AddRange(this.GetSortedItemList().Where(f => f.IsFilterData == false).Select(f => f));
                return item;
            }
        }

        public List<PieLegendItem> GetSortedItemList()
        {
            List<PieLegendItem> sortedList = new List<PieLegendItem>();
            // Other-group entries are left out of this check and absolute values are used, so
            // values 2 and -2 give 4 and still sort by value; the text order applies only when
            // every remaining value is zero, or there are none.
            var sum = LegendItems.Where(f => f.IsOtherGroup == false).Sum(f => Math.Abs(f.Value));
            if (sum != 0)
            {
                // Largest value first, e.g. 7, 3, -1; OrderByDescending is stable, so equal values
                // keep their list order, and other-group entries are sorted along with the rest.
                sortedList.AddRange(this.LegendItems.OrderByDescending(f => f.Value).Select(f => f));
            }
            else
            {
                // Falls back to Text with the default string comparer, so slices whose values are
                // all zero still get a fixed order.
                sortedList.AddRange(this.LegendItems.OrderBy(f => f.Text));
            }
            return sortedList;
        }

        /// <summary>
        /// Returns a detached PieLegend element with attributes and four child lists; the caller
        /// appends it to the document.
        /// </summary>
        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement PieLegendElement = xDoc.CreateElement("PieLegend");
            PieLegendElement.SetAttribute("Name", this.Name);
            PieLegendElement.SetAttribute("GUID", this.GUID.ToString());
            PieLegendElement.SetAttribute("ColorPalette", this.ColorPalette);
            // bool.ToString gives True or False, which bool.Parse in Load reads back.
            PieLegendElement.SetAttribute("ShowTotal", this.ShowTotal.ToString());
            PieLegendElement.SetAttribute("ShowPercent", this.ShowPercent.ToString());


            XmlElement MyElement = xDoc.CreateElement("Items");
            // Entries are written in LegendItems order, not sorted, and each carries its own
            // filter and other-group flags.
            foreach (PieLegendItem item in LegendItems)
            {
                MyElement.AppendChild(item.GetXml(xDoc));
            }
            PieLegendElement.AppendChild(MyElement);

            //When user unchecks Include Other, we should keep the exclude items and restore it for future.
            XmlElement ExcludeInPie = xDoc.CreateElement("ExcludeInPie");
            foreach (string item in this.ExcludeInPie)
            {
                XmlElement excludeItem = xDoc.CreateElement("ExcludeItem");
                excludeItem.InnerText = item;
                ExcludeInPie.AppendChild(excludeItem);
            }
            PieLegendElement.AppendChild(ExcludeInPie);

            XmlElement IncludeInPie = xDoc.CreateElement("IncludeInPie");
            foreach (string item in this.IncludeInPie)
            {
                XmlElement includeItem = xDoc.CreateElement("IncludeItem");
                includeItem.InnerText = item;
                IncludeInPie.AppendChild(includeItem);
            }
            PieLegendElement.AppendChild(IncludeInPie);


            //Filtered items list.
            XmlElement SelectedItems = xDoc.CreateElement("SelectedItems");
            // Each selected value goes into an element named Items inside SelectedItems; Load
            // reads every child of SelectedItems by its text, so the element name plays no part
            // when reading back.
            foreach (string item in this.SelectedValue)
            {
                XmlElement excludeItem = xDoc.CreateElement("Items");
                excludeItem.InnerText = item;
                SelectedItems.AppendChild(excludeItem);
            }
            PieLegendElement.AppendChild(SelectedItems);
            return PieLegendElement;
        }
        public List<string> SelectedValue { get; set; }
        /// <summary>
        /// The Name attribute and the Items child must exist, and every child of Items must be an
        /// element, otherwise the lookup or the cast throws. Missing attributes leave the current
        /// ColorPalette, ShowTotal, ShowPercent and GUID untouched.
        /// </summary>
        public void Load(XmlElement objXmlEleComponent)
        {
            this.Name = objXmlEleComponent.Attributes["Name"].Value;
            if (objXmlEleComponent.Attributes["GUID"] != null)
            {
                this.GUID = Guid.Parse(objXmlEleComponent.Attributes["GUID"].Value);
            }
            // Entries are always replaced, unlike the three string lists below, which keep their
            // current contents when the saved list is missing or has no children.
            this.LegendItems.Clear();
            if (objXmlEleComponent.Attributes["ColorPalette"] != null)
            {
                this.ColorPalette = objXmlEleComponent.Attributes["ColorPalette"].Value;
            }

            if (objXmlEleComponent.Attributes["ShowTotal"] != null)
            {
                this.ShowTotal = bool.Parse(objXmlEleComponent.Attributes["ShowTotal"].Value);
            }
            if (objXmlEleComponent.Attributes["ShowPercent"] != null)
            {
                this.ShowPercent = bool.Parse(objXmlEleComponent.Attributes["ShowPercent"].Value);
            }

            // A loaded entry gets Text, TextValue, colour and flags but no Value, because
            // PieLegendItem.GetXml does not write it; with every value at 0, GetSortedItemList
            // then orders loaded entries by text.
            foreach (XmlNode LegendItemNode in objXmlEleComponent["Items"])
            {
                PieLegendItem MyPieLegendItem = new PieLegendItem();
                MyPieLegendItem.Load((XmlElement)LegendItemNode);
                this.LegendItems.Add(MyPieLegendItem);
            }

            //Exclude items list
            if (objXmlEleComponent["ExcludeInPie"] != null && objXmlEleComponent["ExcludeInPie"].ChildNodes.Count != 0)
            {
                ExcludeInPie.Clear();
                foreach (XmlNode item in objXmlEleComponent["ExcludeInPie"].ChildNodes)
                {
                    this.ExcludeInPie.Add(item.InnerText);
                }
            }
            if (objXmlEleComponent["IncludeInPie"] != null && objXmlEleComponent["IncludeInPie"].ChildNodes.Count != 0)
            {
                IncludeInPie.Clear();
                foreach (XmlNode item in objXmlEleComponent["IncludeInPie"].ChildNodes)
                {
                    this.IncludeInPie.Add(item.InnerText);
                }
            }


            //Filtered items list
            if (objXmlEleComponent["SelectedItems"] != null && objXmlEleComponent["SelectedItems"].ChildNodes.Count != 0)
            {
                SelectedValue.Clear();
                foreach (XmlNode item in objXmlEleComponent["SelectedItems"].ChildNodes)
                {
                    this.SelectedValue.Add(item.InnerText);
                }
            }

        }

        public object GetComponentType()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// MemberwiseClone would share the four lists with the original, so each is rebuilt;
        /// strings are immutable, so copying their references is enough, while legend entries are
        /// cloned one by one.
        /// </summary>
        public object Clone()
        {
            PieLegend o = (PieLegend)MemberwiseClone();
            //explicitly deep copy legend items
            o.LegendItems = new List<PieLegendItem>();
            foreach (var pieLItem in LegendItems)
            {
                o.LegendItems.Add((PieLegendItem)pieLItem.Clone());
            }

            o.SelectedValue = new List<string>();
            foreach (var selectedItem in this.SelectedValue)
            {
                o.SelectedValue.Add(selectedItem);
            }
            o.IncludeInPie = new List<string>();
            foreach (var selectedItem in this.IncludeInPie)
            {
                o.IncludeInPie.Add(selectedItem);
            }
            o.ExcludeInPie = new List<string>();
            foreach (var selectedItem in this.ExcludeInPie)
            {
                o.ExcludeInPie.Add(selectedItem);
            }
            return o;
        }
        /// <summary>
        /// Call this method to reset legend state
        /// </summary>
        public void Reset()
        {
            // Only the lists and the name are cleared; ColorPalette, ShowTotal, ShowPercent and
            // GUID keep their values.
            LegendItems.Clear();
            IncludeInPie.Clear();
            ExcludeInPie.Clear();
            this.Name = "";
            SelectedValue.Clear();
        }


        /// <summary>
        /// Names of items to include or exclude in the pie; this class stores, serializes and
        /// copies them but does not apply them.
        /// </summary>
        public List<string> IncludeInPie { get; set; } = new List<string>();
        public List<string> ExcludeInPie { get; set; } = new List<string>();
        public string ColorPalette { get; set; }
        public bool ShowPercent { get; set; }
        public bool ShowTotal { get; set; }
    }
    /// <summary>
    /// One legend entry; its colour round-trips through GetXml and Load as an ARGB integer and
    /// through HexColor as text.
    /// </summary>
    public class PieLegendItem : IComponentXML, ICloneable
    {
        public string Text { get; set; }
        public string TextValue { get; set; }

        [System.Xml.Serialization.XmlIgnore]
        public Color Color { get; set; }
        /// <summary>
        /// Gives serializers the colour as text, since XmlSerializer skips Color; the setter
        /// accepts whatever ColorTranslator.FromHtml parses, such as #FF0000 or a named colour.
        /// </summary>
        public string HexColor { 
            get
            {
                return ColorCodeConverter.ColorToHexString(this.Color);
            }
            set
            {
                this.Color = System.Drawing.ColorTranslator.FromHtml(value);
            }
        }
        public double Value { get; set; }
        public string ValueText { get; set; }
        
        public bool IsOtherGroup { get; set; }
        public bool IsFilterData { get; set; }
        public bool IsOtherMember { get; set; }

        public XmlElement GetXml(XmlDocument xDoc)
        {
            XmlElement element = xDoc.CreateElement("Item");
            element.SetAttribute("Text", this.Text);
            element.SetAttribute("TextValue", this.TextValue);
            // ToArgb packs alpha, red, green and blue into a signed int, e.g. opaque red is
            // -65536, and Color.FromArgb(int) in Load reverses it.
            element.SetAttribute("Color", this.Color.ToArgb().ToString());
            element.SetAttribute("IsOtherGroup", this.IsOtherGroup.ToString());
            // IsFilterData is stored under the attribute name IsVisible, and Load reads it from
            // that same name; Value, ValueText and HexColor are not written.
            element.SetAttribute("IsVisible", this.IsFilterData.ToString());
            element.SetAttribute("IsOtherMember", this.IsOtherMember.ToString());
            return element;
        }
        public void Load(XmlElement objXmlEleComponent)
        {
            // Text, TextValue and Color are required; the three flags are optional and keep their
            // current values when absent.
            this.Text = objXmlEleComponent.Attributes["Text"].Value;
            this.TextValue = objXmlEleComponent.Attributes["TextValue"].Value;
            this.Color = Color.FromArgb(int.Parse(objXmlEleComponent.Attributes["Color"].Value));
            if (objXmlEleComponent.Attributes["IsOtherGroup"] != null)
            {
                this.IsOtherGroup = bool.Parse(objXmlEleComponent.Attributes["IsOtherGroup"].Value);
            }
            if (objXmlEleComponent.Attributes["IsVisible"] != null)
            {
                this.IsFilterData = bool.Parse(objXmlEleComponent.Attributes["IsVisible"].Value);
            }
            if (objXmlEleComponent.Attributes["IsOtherMember"] != null)
            {
                this.IsOtherMember = bool.Parse(objXmlEleComponent.Attributes["IsOtherMember"].Value);
            }
        }

        public object GetComponentType()
        {
            throw new NotImplementedException();
        }
        public object Clone()
        {
            // A memberwise copy is complete here, since every property is a string, a number, a
            // bool or the Color value type.
            PieLegendItem item = (PieLegendItem)this.MemberwiseClone();
            return item;
        }

    }
}
