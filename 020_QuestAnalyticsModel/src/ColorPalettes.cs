/*
 * Parses a stylesheet file into named colour palettes and keeps the result in static state. Each
 * rule whose selector looks like .Palette_Colour becomes one entry. The palette name keys the
 * static PaletteList, and the colour name keys both the palette's PaletteColor (the rule's first
 * hex colour) and Gradients (one stop per gradientstop_ declaration). GetColorPalette and
 * GetAllColorPalette rebuild that list only when the path changes, and when the file is missing
 * they build a single "General" palette of four fixed colours. The indexer reads colours by
 * position and makes up random ones past the end.
 */
using Quest.Analytics.Utils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Quest.Analytics.Model
{
    public class ColorPalettes
    {
        #region Variables

        /// <summary>
        /// The object last built by the parsing constructor; together with _filepath it decides
        /// whether a lookup must parse again. The parsing constructor declares a local of the same
        /// name, so only GetColorPalette and GetAllColorPalette assign this field.
        /// </summary>
        static ColorPalettes m_p;
        static string _filepath;

        /// <summary>
        /// Used for each individual palette: it starts with empty colour maps, Gradients comes from
        /// its field initializer, and Name stays null until the caller sets it.
        /// </summary>
        private ColorPalettes()
        {
            PaletteColor = new Dictionary<string, Color>();
            PaletteColorNames = new Dictionary<Color, string>();
        }
        /// <summary>
        /// Assigns the static PaletteList a new dictionary, so building one of these replaces every
        /// palette that earlier lookups could reach through the list.
        /// </summary>
        private ColorPalettes(bool CreateColors, String filepath)
        {
            Name = string.Empty;
            if (filepath != null && File.Exists(filepath) == true)
            {
                PaletteList = new Dictionary<string, ColorPalettes>();
                PaletteColor = new Dictionary<string, Color>();
                PaletteColorNames = new Dictionary<Color, string>();
                Gradients = new Dictionary<string, ColorGradient>();

                var fileContent = File.ReadAllText(filepath);
                ColorPalettes m_p = new ColorPalettes();
                string checkclass = string.Empty;
                // Lazy match from a dot followed by a letter up to the first closing brace, so
                // ".Ocean_Primary{color:#0085c3;}" is taken as one rule.
                Regex classrgx = new Regex("(\\.[A-Za-z].*?\\})", RegexOptions.Multiline);
                Regex rgx2 = new Regex(@"#([\da-f])\1([\da-f])\2([\da-f])\3\b", RegexOptions.Multiline);
                // Each match runs from gradientstop_ and a digit to the next semicolon, one
                // declaration per stop.
                Regex loopgrdstops = new Regex(@"gradientstop_[\d].*?;");
                // Newlines are removed first so that a rule written over several lines is matched
                // as one string.
                checkclass = fileContent.Replace("\r", "").Replace("\n", "");
                MatchCollection classmatches = classrgx.Matches(checkclass);
                foreach (Match classmatchupi in classmatches)
                {
                    string tempcoloritem = classmatchupi.Groups[0].Value;
                    // Splitting on '{' leaves the selector in element 0 and the declarations in
                    // element 1; for ".Ocean_Primary{...}" the underscore split gives "Ocean" and
                    // "Primary", and a selector with no underscore is skipped.
                    var temparray = tempcoloritem.Split(new char[] { '{' });
                    var temparray1 = temparray[0].Split(new char[] { '_' });
                    if (temparray1.Length < 2)
                        continue;
                    Match match = rgx2.Match(temparray[1]);
                    string loopcolor = match.Groups[1].Value;
                    // Takes the first '#' and the six characters after it, so each rule needs a
                    // six-digit hex colour. A rule without '#' gets no hex value and falls back to gray.
                    string loopcolorhex = temparray[1].IndexOf('#') >= 0 ? temparray[1].Substring(temparray[1].IndexOf('#'), 7) : null;
                    var tempactual = loopcolor.Split(new char[] { ',' });
                    string cname = temparray1[0].TrimStart(new char[] { '.' });
                    // Rules that share a palette name add to the same palette; a repeated colour
                    // name overwrites the earlier entry.
                    if (PaletteList.ContainsKey(cname))
                    {
                        m_p = PaletteList[cname];
                    }
                    else
                    {
                        m_p = new ColorPalettes();
                        m_p.Name = cname;
                        PaletteList[cname] = m_p;

                    }
                    Color loopcolor1;
                    ColorGradient tempgradient = new ColorGradient();
                    try
                    {
                        loopcolor1 = loopcolorhex == null ? Color.Gray : ColorTranslator.FromHtml(loopcolorhex);
                        MatchCollection stopmatches = loopgrdstops.Matches(temparray[1]);
                        int tempoffset = 0;
                        foreach (Match stopinnermatchupi in stopmatches)
                        {
                            // Offsets are k/n for the k-th of n stops, so the first stop is never
                            // at 0: with two stops they are "0.5" and "1", with three roughly
                            // "0.333", "0.667" and "1". Invariant culture keeps the dot as
                            // separator.
                            tempoffset++;
                            string innertempcoloritem = stopinnermatchupi.Groups[0].Value;
                            // A stop with no '#' or fewer than six characters after it throws
                            // here; the catch below then turns the main colour gray, and the stops
                            // already added stay in the gradient.
                            string innerloopcolorhex = innertempcoloritem.Substring(innertempcoloritem.IndexOf('#'), 7);

                            tempgradient.GradientStops.Add(new GradientStop
                            {
                                stopcolorhex = innerloopcolorhex,
                                offset = (1.0 / stopmatches.Count * tempoffset).ToString(System.Globalization.CultureInfo.InvariantCulture)
                            });

                        }

                    }
                    catch
                    {
                        // Also reached when FromHtml rejects the main colour; no stops have been
                        // read at that point, so this entry's gradient stays empty.
                        loopcolor1 = Color.Gray;
                    }

                    // Only the second underscore-separated part is used, so ".A_B_C" stores colour
                    // "B"; spaces before the brace remain part of the name.
                    string colorname = temparray1[1].TrimEnd(new char[] { '\r', '\n' });
                    m_p.PaletteColor[colorname] = loopcolor1;
                    m_p.Gradients[colorname] = tempgradient;
                }

            }
            else
            {
                // Without a readable file, the list holds only a "General" palette of four fixed
                // RGB colours, which GetColorPalette then returns for any name.
                PaletteColor = new Dictionary<string, Color>();
                PaletteList = new Dictionary<string, ColorPalettes>();
                ColorPalettes general = new ColorPalettes();
                general.PaletteColor.Add("Torritix Blue", Color.FromArgb(0, 133, 195)); //Torritix Blue
                general.PaletteColor.Add("Torritix Gray", Color.FromArgb(170, 170, 170)); //Torritix Gray
                general.PaletteColor.Add("Torritix Green", Color.FromArgb(122, 184, 0));//Torritix Green
                general.PaletteColor.Add("Torritix Yellow", Color.FromArgb(242, 175, 0));//Torritix Yellow


                general.Name = "General";
                PaletteList[general.Name] = general;
            }
        }
        #endregion
        #region Default Color

        /// <summary>
        /// Shared by the indexer for colours requested past the end of a palette.
        /// </summary>
        private static readonly Random random = new Random();
        static Dictionary<string, ColorPalettes> PaletteList = new Dictionary<string, ColorPalettes>();
        /// <summary>
        /// The stylesheet is parsed again only when the path differs from the cached one. Unknown
        /// palette names fall back to "General", or to the first palette when it is not in PaletteList.
        /// </summary>
        public static ColorPalettes GetColorPalette(String PaletteName, String filepath)
        {
            if (m_p == null || _filepath != filepath)
            {
                m_p = new ColorPalettes(true, filepath);
                _filepath = filepath;
            }
             
            // With an empty PaletteList the last branch returns m_p, whose PaletteColor is empty,
            // so every indexer read on it gives a random colour.
            if (PaletteList.ContainsKey(PaletteName))
                return PaletteList[PaletteName];
            else if (PaletteList.ContainsKey("General"))
                return PaletteList["General"];
            else
                return PaletteList.Values.FirstOrDefault() ?? m_p;
        }

        /// <summary>
        /// Same caching rule as GetColorPalette; the dictionary returned is the live static list,
        /// which the next parse of a different path replaces rather than changes.
        /// </summary>
        public static Dictionary<string, ColorPalettes> GetAllColorPalette(String filepath)
        {
            if (m_p == null || _filepath != filepath)
            {
                m_p = new ColorPalettes(true, filepath);
                _filepath = filepath;
            }
            return PaletteList;
        }

        public Dictionary<string, Color> PaletteColor
        {
            get;
            set;

        }

        public Dictionary<Color, string> PaletteColorNames = new Dictionary<Color, string>();


        public string Name { get; set; }

        /// <summary>
        /// Index order is PaletteColor's enumeration order. Past the end, palettes named
        /// "GrayScale" or "Quiet" give a random gray with each channel 0–253, and others give a
        /// random colour with each channel 10–249, so repeated reads of one index can differ. A
        /// negative index passes the count test and ElementAt throws.
        /// </summary>
        public Color this[int index]
        {
            get
            {
                if (PaletteColor.Count > index)
                {
                    return PaletteColor.ElementAt(index).Value;
                }
                else if (Name == "GrayScale" || Name == "Quiet")
                {
                    int i = random.Next(0, 254);
                    return Color.FromArgb(i, i, i);
                }
                else
                {
                    return Color.FromArgb(random.Next(10, 250), random.Next(10, 250), random.Next(10, 250));
                }

            }
        }

        /// <summary>
        /// The parser stores one gradient per rule it finishes, under the same colour name as
        /// PaletteColor, empty when the rule has no stops.
        /// </summary>
        public Dictionary<string, ColorGradient> Gradients = new Dictionary<string, ColorGradient>();

        #endregion
        public override string ToString()
        {
            return this.Name;
        }

    }
}
