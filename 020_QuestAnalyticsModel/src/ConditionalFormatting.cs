/*
 * Holds one conditional-format setting: three colour maps keyed by ColorParent for the less-than,
 * greater-than and equal-to cases, the LesserValue and GreaterValue thresholds, which of cell,
 * text and indicator are coloured, and the indicator type and position. GetXml writes the flags
 * and thresholds as attributes and each map as a child element of Key/Value entries. Load reads
 * that shape back onto an existing instance, so values missing from the XML keep what the
 * constructor set. CrossTabMarks stores one of these per series.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Xml;

namespace Quest.Analytics.Model
{
    public class ConditionalFormatting
    {
        /// <summary>
        /// Keyed by Cell, Text and Indicator; the values are colour strings written and read
        /// exactly as given.
        /// </summary>
        public Dictionary<ColorParent, String> LessThan;
        public Dictionary<ColorParent, String> GreaterThan;
        public Dictionary<ColorParent, String> EqualTo;
        public Boolean IsApplied;
        /// <summary>
        /// StringEnumConverter makes Json.NET write the member name instead of its number, and read
        /// names back.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public IndicatorType Indicator;
        [JsonConverter(typeof(StringEnumConverter))]
        public IndicatorPosition IndicatorPosition;
        public Boolean IsCell;
        public Boolean IsText;
        public Boolean IsIndicator;
        public Boolean ApplyGradient;

        public double GreaterValue;
        public double LesserValue;

        /// <summary>
        /// GetXml and Load skip these two, so after an XML round trip onto a new instance they are
        /// 0.
        /// </summary>
        public int maxScale;
        public int minScale;
        /// <summary>
        /// Each colour map starts with all three keys set to the same marker string, so a lookup by
        /// any of those keys finds an entry and Load only overwrites the keys present in the XML.
        /// IndicatorPosition is left at its enum default.
        /// </summary>
        public ConditionalFormatting()
        {
            this.ApplyGradient = false;
            this.IsApplied = false;
            this.LessThan = new Dictionary<ColorParent, string>();
            this.GreaterThan = new Dictionary<ColorParent, string>();
            this.EqualTo = new Dictionary<ColorParent, string>();
            this.Indicator = IndicatorType.None;
            this.LesserValue = 0;
            this.IsCell = false;
            this.IsIndicator = false;
            this.IsText = false;
            this.LessThan.Add(ColorParent.Cell, "#not-a-color");
            this.LessThan.Add(ColorParent.Text, "#not-a-color");
            this.LessThan.Add(ColorParent.Indicator, "#not-a-color");

            this.GreaterThan.Add(ColorParent.Cell, "#not-a-color");
            this.GreaterThan.Add(ColorParent.Text, "#not-a-color");
            this.GreaterThan.Add(ColorParent.Indicator, "#not-a-color");

            this.EqualTo.Add(ColorParent.Cell, "#not-a-color");
            this.EqualTo.Add(ColorParent.Text, "#not-a-color");
            this.EqualTo.Add(ColorParent.Indicator, "#not-a-color");
            this.GreaterValue = 0;

        }

        public XmlElement GetXml(XmlDocument xDoc)
        {
            // Booleans and enums are written with ToString, giving "True"/"False" and member names
            // that bool.Parse and Enum.Parse in Load accept.
            var objXmlEleRootComponent = xDoc.CreateElement("ConditionalFormat");
            objXmlEleRootComponent.SetAttribute("IsApplied", this.IsApplied.ToString());
            objXmlEleRootComponent.SetAttribute("ApplyGradient", this.ApplyGradient.ToString());
            objXmlEleRootComponent.SetAttribute("Indicator", this.Indicator.ToString());
            objXmlEleRootComponent.SetAttribute("IndicatorPosition", this.IndicatorPosition.ToString());
            // The thresholds use the current culture, so 1.5 is written as "1,5" under a
            // comma-decimal culture and reads back correctly only under a culture with the same
            // separator.
            objXmlEleRootComponent.SetAttribute("GreaterValue", this.GreaterValue.ToString());
            objXmlEleRootComponent.SetAttribute("LesserValue", this.LesserValue.ToString());
            objXmlEleRootComponent.SetAttribute("IsCell", this.IsCell.ToString());
            objXmlEleRootComponent.SetAttribute("IsText", this.IsText.ToString());
            objXmlEleRootComponent.SetAttribute("IsIndicator", this.IsIndicator.ToString());


            // Each map becomes a container element with one child per entry; Load does not check
            // the child's own name, only its Key and Value attributes.
            XmlElement objXmlEleLessThan = xDoc.CreateElement("LessThan");
            foreach (var lessThan in this.LessThan)
            {
                XmlElement objXmlEle = xDoc.CreateElement("lessthan");
                objXmlEle.SetAttribute("Key", lessThan.Key.ToString());
                objXmlEle.SetAttribute("Value", lessThan.Value);
                objXmlEleLessThan.AppendChild(objXmlEle);
            }
            XmlElement objXmlEleGreaterThan = xDoc.CreateElement("GreaterThan");
            foreach (var greaterthan in this.GreaterThan)
            {
                XmlElement objXmlEle = xDoc.CreateElement("greaterThan");
                objXmlEle.SetAttribute("Key", greaterthan.Key.ToString());
                objXmlEle.SetAttribute("Value", greaterthan.Value);
                objXmlEleGreaterThan.AppendChild(objXmlEle);
            }
            XmlElement objXmlEleEqualTo = xDoc.CreateElement("EqualTo");
            foreach (var equalTo in this.EqualTo)
            {
                XmlElement objXmlEle = xDoc.CreateElement("equalTo");
                objXmlEle.SetAttribute("Key", equalTo.Key.ToString());
                objXmlEle.SetAttribute("Value", equalTo.Value);
                objXmlEleEqualTo.AppendChild(objXmlEle);
            }
            objXmlEleRootComponent.AppendChild(objXmlEleLessThan);
            objXmlEleRootComponent.AppendChild(objXmlEleGreaterThan);
            objXmlEleRootComponent.AppendChild(objXmlEleEqualTo);
            return objXmlEleRootComponent;
        }
        /// <summary>
        /// Every attribute is optional, but the LessThan, GreaterThan and EqualTo child elements
        /// must exist: a missing one makes its foreach throw NullReferenceException. Each entry
        /// needs Key and Value attributes.
        /// </summary>
        public void Load(XmlElement marksComponent)
        {
            if (marksComponent.HasAttribute("GreaterValue"))
            {
                GreaterValue = double.Parse(marksComponent.getAttributeValue("GreaterValue").ToString());
            }
            if (marksComponent.HasAttribute("LesserValue"))
            {
                LesserValue = double.Parse(marksComponent.getAttributeValue("LesserValue").ToString());
            }
            if (marksComponent.HasAttribute("IsApplied"))
            {
                IsApplied = bool.Parse(marksComponent.getAttributeValue("IsApplied").ToString());

            }
            if (marksComponent.HasAttribute("ApplyGradient"))
            {
                ApplyGradient = bool.Parse(marksComponent.getAttributeValue("ApplyGradient").ToString());

            }
            if (marksComponent.HasAttribute("IsCell"))
            {
                IsCell = bool.Parse(marksComponent.getAttributeValue("IsCell").ToString());

            }
            if (marksComponent.HasAttribute("IsText"))
            {
                IsText = bool.Parse(marksComponent.getAttributeValue("IsText").ToString());

            }
            if (marksComponent.HasAttribute("IsIndicator"))
            {
                IsIndicator = bool.Parse(marksComponent.getAttributeValue("IsIndicator").ToString());

            }
            if (marksComponent.HasAttribute("Indicator"))
            {
                // Enum.Parse throws on a name that is not an IndicatorType member, and likewise
                // for IndicatorPosition below.
                Indicator = (IndicatorType)Enum.Parse(typeof(IndicatorType), marksComponent.getAttributeValue("Indicator").ToString());
            }
            if (marksComponent.HasAttribute("IndicatorPosition"))
            {
                IndicatorPosition = (IndicatorPosition)Enum.Parse(typeof(IndicatorPosition), marksComponent.getAttributeValue("IndicatorPosition").ToString());
            }

            // Entries overwrite by key, so keys absent from the XML keep their constructor values,
            // a repeated key keeps its last value, and a Key that is not a ColorParent name makes
            // Enum.Parse throw.
            foreach (XmlNode child_node in marksComponent["LessThan"])
            {
                this.LessThan[(ColorParent)Enum.Parse(typeof(ColorParent), child_node.Attributes["Key"].Value)] = child_node.Attributes["Value"].Value;
            }

            foreach (XmlNode greaterThan in marksComponent["GreaterThan"])
            {
                this.GreaterThan[(ColorParent)Enum.Parse(typeof(ColorParent), greaterThan.Attributes["Key"].Value)] = greaterThan.Attributes["Value"].Value;
            }


            foreach (XmlNode equalto in marksComponent["EqualTo"])
            {
                this.EqualTo[(ColorParent)Enum.Parse(typeof(ColorParent), equalto.Attributes["Key"].Value)] = equalto.Attributes["Value"].Value;
            }
        }
    }

}
