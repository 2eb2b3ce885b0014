/*
 * Holds the print options for a view: orientation flags, legend and page-number flags, a title,
 * header and footer font settings and a paper size. The defaults are landscape A4 with a bold
 * size-10 header and a regular size-8 footer. PrintFontDetails turns its text size and style flags
 * into a System.Drawing.Font and falls back to regular Tahoma 9 when that fails.
 */
using System.Drawing;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using Quest.Analytics.Model.Enums;
using Quest.Analytics.Model.General;
using Quest.Analytics.Utils;
using System;

namespace Quest.Analytics.Model
{
    public class PrintSettings
    {
        /// <summary>
        /// Orientation is held in two separate flags; the constructor sets them to true and false.
        /// </summary>
        public bool Landscape = true;
        public bool Portrait = false;
        public bool IncludeLeged = true;
        public bool IncludePageNumber = true;
        public string Title = string.Empty;
        public bool PrintHeader = true;
        public PrintFontDetails HeaderFont = new PrintFontDetails();

        public bool PrintFooter = true;
        public PrintFontDetails FooterFont = new PrintFontDetails();

        public PaperKind PaperSize;

        /// <summary>
        /// Repeats the field initializers and adds the header, footer and paper defaults, which are
        /// set only here.
        /// </summary>
        public PrintSettings()
        {
            // Set landscape as default orientation
            this.Landscape = true;
            this.Portrait = false;

            this.IncludeLeged = true;
            this.IncludePageNumber = true;



            this.Title = string.Empty;
            this.HeaderFont.Bold = true;
            this.HeaderFont.Size = "10";

            this.FooterFont.Bold = false;
            this.FooterFont.Size = "8";

            this.PaperSize = PaperKind.A4;
        }
    }


    public class PrintFontDetails
    {
        public string FontFamily = "Tahoma";
        /// <summary>
        /// Size is text and is converted with Convert.ToInt32 when the font is built. A null Size
        /// converts to 0, which the Font constructor rejects, so the fallback font is used.
        /// </summary>
        public string Size;
        public bool Bold;
        public bool Italics;
        public bool Underline;
        /// <summary>
        /// A new Font is built on every read; the caller owns it and should dispose it.
        /// </summary>
        public System.Drawing.Font PrintFont
        {
            get
            {
                System.Drawing.Font tmpFont = null;
                try
                {
                    // Style flags are OR-ed onto Regular, so Bold plus Underline gives Bold |
                    // Underline.
                    FontStyle _font = FontStyle.Regular;
                    if (this.Bold)
                        _font = _font | FontStyle.Bold;

                    if (this.Italics)
                        _font = _font | FontStyle.Italic;

                    if (this.Underline)
                        _font = _font | FontStyle.Underline;

                    tmpFont = new System.Drawing.Font(this.FontFamily, Convert.ToInt32(this.Size), _font);
                }
                catch
                {
                    // Any failure, such as non-numeric or zero Size or an unusable family, yields
                    // regular Tahoma 9, so the getter returns a font instead of throwing.
                    tmpFont = new System.Drawing.Font("Tahoma", 9, FontStyle.Regular);
                }
                return tmpFont;
            }
        }

        public Color ForeColor = Color.Black;
        public Color BackColor = Color.White;

    }
}
