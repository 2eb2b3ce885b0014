/*
 * Holds one chart total as a pair of enum values and round-trips it through an XML element whose
 * two attributes carry the enum names. GetXml always writes both attributes. Load reads back only
 * the attributes that are present and leaves the other field as it was.
 */
using System.Xml;
using Quest.Analytics.Utils;
using System;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;


namespace Quest.Analytics.Model
{
    #region Public Class ChartTotal

    public class ChartTotal
    {

        #region Public Members

        /// <summary>
        /// Newtonsoft writes this field to JSON as the enum member name instead of its number.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public TotalType TotalType;

        [JsonConverter(typeof(StringEnumConverter))]
        public TotalParam TotalParam;


        #endregion

        #region Public Methods

        public void Total()
        { }

        public XmlNode GetXml(XmlDocument xDoc)
        {

            XmlElement xEleTotal = xDoc.CreateElement("ChartTotal");

            xEleTotal.SetAttribute("TotalParam", TotalParam.ToString());
            xEleTotal.SetAttribute("TotalType", TotalType.ToString());

            return xEleTotal;
        }

        public void Load(XmlElement xEleTotal)
        {
            // When the attribute is absent, the field keeps its current value, which is the enum
            // default on a new instance.
            if (xEleTotal.HasAttribute("TotalParam"))
            {

                // Enum.Parse throws on text that names no TotalParam member.
                TotalParam = (TotalParam)Enum.Parse(typeof(TotalParam), xEleTotal.getAttributeValue("TotalParam").ToString());
            }

            if (xEleTotal.HasAttribute("TotalType"))
            {
                TotalType = (TotalType)Enum.Parse(typeof(TotalType), xEleTotal.getAttributeValue("TotalType").ToString());
            }
        }

        #endregion
    }

    #endregion

}
