/*
 * Loads chart style definitions from a script-style file into a static dictionary keyed by style
 * name. The result is cached by path, so the file is parsed again only when a different path is
 * requested. ChartStylesList decides which entries are kept.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;

namespace Quest.Analytics.Model
{
    public class ChartStyles
    {
        private static string _filepath;
        static Dictionary<string, JObject> Styles = new Dictionary<string, JObject>();
        public static string[] ChartStylesList = { "Basic", "Classic Vibrant", "Classic Dark", "Classic Pastel", "Earth Sketch", "No Style", "Corporate", "Industrial", "Quiet" };
        /// <summary>
        /// Reads the chart style file when its path changes.
        /// </summary>
        /// <param name="filepath">The filepath.</param>
        public static Dictionary<string, JObject> GetChartStyles(string filepath)
        {

            // When the file at a new path does not exist, the previous Styles and _filepath stay
            // as they were, so a later call with that path tries again.
            if (_filepath == null || _filepath != filepath)
            {
                if (File.Exists(filepath))
                {
                    Styles = new Dictionary<string, JObject>();
                    _filepath = filepath;
                    var inputString = File.ReadAllText(filepath);
                    inputString = inputString.Replace("TDP.ChartStyles =", "");
                    // Removing the assignment prefix, the line breaks and every semicolon leaves
                    // text that JsonConvert parses as one object.
                    inputString = inputString.Replace("\n", "").Replace("\r", "").Replace(";", "");
                    JObject jObject = (JObject)JsonConvert.DeserializeObject(inputString);
                    for (int i = 0; i < ChartStylesList.Length; i++)
                    {
                        // A listed style name missing from the file is stored with a null value
                        // rather than skipped.
                        Styles[ChartStylesList[i]] = (JObject)jObject[ChartStylesList[i]];
                    }
                }
            }

            return Styles;
        }
    }
}
