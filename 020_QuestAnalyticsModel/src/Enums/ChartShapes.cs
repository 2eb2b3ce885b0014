/*
 * Marker and series shapes. The Newtonsoft string converter writes them to JSON by name, with the
 * same casing as declared.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Quest.Analytics.Model.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ChartShapes
    {
        circle,
        triangle,
        diamond,
        square,
        cross,
        dot,
        plus,
        Bar,
        Line,
        area
    }
}
