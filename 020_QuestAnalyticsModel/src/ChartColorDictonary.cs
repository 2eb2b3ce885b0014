/*
 * Holds one shared, process-wide map from string keys to colour palettes.
 */
namespace Quest.Analytics.Model
{
    using System.Collections.Generic;

    public static class ChartColorDictonary
    {
        public static Dictionary<string, ColorPalettes> colorDictionary = new Dictionary<string, ColorPalettes>();
    }
}
