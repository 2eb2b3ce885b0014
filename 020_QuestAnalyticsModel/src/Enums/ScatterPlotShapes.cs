/*
 * Scatter plot marker shapes, written to JSON by name through the Newtonsoft string enum
 * converter.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Quest.Analytics.Model.Enums
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ScatterPlotShapes
    {
        circle,
        triangle,
        diamond,
        square,
        cross,
        dot,
        plus
    }
}
