/*
 * Inverts, parses and blends System.Drawing colors: channel inversion, hex code parsing with an
 * optional '#', and linear blending between two colors through the private Lerp helper. Colors
 * built from separate channels get full alpha, because FromArgb(r, g, b) sets alpha to 255.
 */
using System;
using System.Globalization;
using System.Drawing;


namespace Quest.Analytics.Utils
{
 public static   class ColorExtensions
    {
        public static Color InvertColor(this Color ColorToInvert)
        {
            return Color.FromArgb(255 - ColorToInvert.R, 255 - ColorToInvert.G, 255 - ColorToInvert.B);
        }

        public static Color FromHTMLColor(string colorcode)
        {
            string hex = colorcode.Replace("#", "");
            int namedColor = Int32.Parse(hex, NumberStyles.HexNumber);
            if (hex.Length == 6) namedColor |= unchecked((int)0xFF000000);
            // FromArgb(int) takes alpha from the top byte. An eight-digit code supplies alpha in
            // its first two digits; a six-digit code is given full alpha.
            Color ret = Color.FromArgb(namedColor);
            return ret;
           
        }


        /// <summary>
        /// Each channel moves from colour toward to by amount; red 100 toward 200 at 0.5 gives 150,
        /// and the byte cast truncates any fraction.
        /// </summary>
        public static Color lighterColor(this Color colour, Color to, float amount)
        {
          
            
            float r = colour.R;
            float g = colour.G;
            float b = colour.B;
            float tr = to.R;
            float tg = to.G;
            float tb = to.B;

            byte nR = (byte)r.Lerp(tr, amount);
            byte nG = (byte)g.Lerp(tg, amount);
            byte nB = (byte)b.Lerp(tb, amount);

            return Color.FromArgb( nR, nG, nB);
        }

        static float Lerp(this float start, float end, float amount)
        {
            
            float difference = end - start;
            float adjusted = difference * amount;
            return start + adjusted;
        }
    }
}
