/*
 * Holds two option settings, whether overflow is allowed and a percent-free integer. A property
 * grid shows them with localized names, in fixed order, under the " Options" category, and XML
 * serialization skips both.
 */
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;


namespace Quest.Toad.DB2.Doe.Table
{
    public sealed class RCTProperties : GlobalizedObject
    {
        [Browsable(false)]
        public RCTProperties()
        {

        }
        [GlobalizedCategoryAttribute(" Options")]
        [GlobalizedNameAttribute("Overflow")]
        [PropertyOrder(1)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool AllowOverflow { get; set; }

        [GlobalizedCategoryAttribute(" Options")]
        [GlobalizedNameAttribute("Percent free")]
        [PropertyOrder(2)]
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public int PercentFree { get; set; }
    }

}
