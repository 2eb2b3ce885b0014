/*
 * Holds a color gradient as an ordered list of stops, each with a hex color, offset and opacity
 * stored as strings.
 */
using System.Collections.Generic;

namespace Quest.Analytics.Model
{
    public class ColorGradient
    {
        public List<GradientStop> GradientStops = new List<GradientStop>();
    }

    public class GradientStop
    {
        public string stopcolorhex { get; set; }
        public string offset { get; set; }
        public string stopopacity { get; set; }
    }
}
