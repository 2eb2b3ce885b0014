/*
 * Month the year starts on, valued 1 to 12 like calendar months, so no member is 0. Each
 * Description gives display text, such as Apr-1, and the TypeConverter attribute assigns
 * AttrEnumConverter to the type for conversions.
 */
using System.ComponentModel;

namespace Quest.Analytics.Model.Enums
{
    [TypeConverter(typeof(AttrEnumConverter))]
    public enum StartOfYear
    {
        [Description("Jan-1")]
        Jan = 1,
        [Description("Feb-1")]
        Feb = 2,
        [Description("Mar-1")]
        Mar = 3,
        [Description("Apr-1")]
        Apr = 4,
        [Description("May-1")]
        May = 5,
        [Description("Jun-1")]
        Jun = 6,
        [Description("Jul-1")]
        Jul = 7,
        [Description("Aug-1")]
        Aug = 8,
        [Description("Sep-1")]
        Sep = 9,
        [Description("Oct-1")]
        Oct = 10,
        [Description("Nov-1")]
        Nov = 11,
        [Description("Dec-1")]
        Dec = 12
    }
}
