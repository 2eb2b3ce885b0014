/*
 * Single shared palette that hands chart captions stable colours. The first request for a caption
 * claims the first free entry, and later requests for it return the same colour. Once all fifteen
 * entries are claimed, new captions get DEFAULT_COLOR and are not remembered. Reload frees every
 * entry, so assignment starts over from the first colour.
 */
using System;

// Toad namespaces

namespace Quest.Toad.SAP.SessionBrowser.StatisticDataCalculator
{
    public class ChartColorManager
    {
        /// <summary>
        /// Returned for any caption that arrives after the palette is full.
        /// </summary>
        public static readonly System.Drawing.Color DEFAULT_COLOR = System.Drawing.Color.Tomato;
        private static ChartColorManager instance = new ChartColorManager();
        /// <summary>
        /// The order of this array sets the assignment order: the first new caption gets Red, the
        /// second Yellow, and so on.
        /// </summary>
        private ChartColorManager.ColorEntry[] entries = new ColorEntry[] {
            new ColorEntry() { Color = System.Drawing.Color.Red },
            new ColorEntry() { Color = System.Drawing.Color.Yellow },
            new ColorEntry() { Color = System.Drawing.Color.Green },
            new ColorEntry() { Color = System.Drawing.Color.Pink },
            new ColorEntry() { Color = System.Drawing.Color.Aqua },
            new ColorEntry() { Color = System.Drawing.Color.Aquamarine },
            new ColorEntry() { Color = System.Drawing.Color.Bisque },
            new ColorEntry() { Color = System.Drawing.Color.BlueViolet },
            new ColorEntry() { Color = System.Drawing.Color.Chartreuse },
            new ColorEntry() { Color = System.Drawing.Color.Brown },
            new ColorEntry() { Color = System.Drawing.Color.CornflowerBlue },
            new ColorEntry() { Color = System.Drawing.Color.DarkCyan },
            new ColorEntry() { Color = System.Drawing.Color.DeepPink },
            new ColorEntry() { Color = System.Drawing.Color.SpringGreen },
            new ColorEntry() { Color = System.Drawing.Color.Orange } };

        private ChartColorManager() { }

        public static ChartColorManager Instance
        {
            get
            {
                return instance;
            }
        }

        /// <summary>
        /// After this call, captions seen before may get a different colour than they had.
        /// </summary>
        public void Reload()
        {
            foreach (ColorEntry entry in entries)
                entry.Caption = string.Empty;
        }

        public System.Drawing.Color GetColor(string caption)
        {
            // The caption must not be null, because Equals is called on it. An empty caption
            // matches the first free entry and gets its colour without claiming it.
            foreach (ColorEntry entry in entries)
                if (caption.Equals(entry.Caption)) return entry.Color;

            System.Drawing.Color result = DEFAULT_COLOR;

            foreach (ColorEntry entry in entries)
                if (string.IsNullOrEmpty(entry.Caption))
                {
                    // Claims the entry so later calls with this caption find it in the first loop.
                    entry.Caption = caption;
                    result = entry.Color;
                    return result;
                }

            return DEFAULT_COLOR;
        }

        /// <summary>
        /// An entry whose Caption is empty counts as free.
        /// </summary>
        private class ColorEntry
        {
            public System.Drawing.Color Color;
            public string Caption = string.Empty;
        }
    }
}
