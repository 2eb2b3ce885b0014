/*
 * Printing helpers: a cached list of selectable paper sizes, and routines that scale an image to a
 * PNG file or cut it into page-sized PNG tiles.
 */
using System;

using System.Collections.Generic;

using System.Drawing;

using System.Drawing.Drawing2D;

using System.Drawing.Imaging;

using System.Drawing.Printing;

using System.IO;

using System.Linq;

using System.Text;



namespace Quest.Analytics.Utils

{

    public class WebPrintHelper

    {
        public static List<PaperSize> paperSizes = new List<PaperSize>();
        public static object GetPaperSizes()
        {

            // Filled once: the list stays non-empty afterwards, so later calls return it unchanged
            // even if printers change.
            if (paperSizes.Count == 0)
            {

                PrinterSettings printerSettings = new PrinterSettings();

                // PaperSize dimensions are in hundredths of an inch, so this custom entry is 6 by
                // 6 inches and always comes first.
                paperSizes.Add(new PaperSize("Workspace", 600, 600));

                // Only sizes named A4, A3, Legal or Letter on the default printer are kept; a
                // printer listing a name twice adds it twice.
                foreach (PaperSize ps in printerSettings.PaperSizes)

                    if (ps.PaperName == "A4" || ps.PaperName == "A3" || ps.PaperName == "Legal" || ps.PaperName == "Letter")

                        paperSizes.Add(ps);

            }

            return paperSizes;

        }





        private static void ResizeAndSaveHighQualityImage(Image image, int width, int height, string pathToSave, int quality)

        {

            using (Bitmap resizedImage = new Bitmap(width, height))
            {

                using (Graphics gfx = Graphics.FromImage(resizedImage))
                {

                    gfx.CompositingQuality = CompositingQuality.HighQuality;

                    gfx.InterpolationMode = InterpolationMode.HighQualityBicubic;

                    gfx.SmoothingMode = SmoothingMode.HighQuality;

                    gfx.DrawImage(image, 0, 0, resizedImage.Width, resizedImage.Height);

                }

                // The range check runs after drawing, so a bad quality value still costs the
                // resize before throwing.
                if (quality < 0 || quality > 100)
                {

                    string errorMessage = string.Format("quality must be 0, 100", quality);

                    throw new ArgumentOutOfRangeException(errorMessage);

                }

                EncoderParameter qualityParam = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);



                string lookupKey = "image/png";

                ImageCodecInfo codecInfo = ImageCodecInfo.GetImageEncoders().Where(i => i.MimeType.Equals(lookupKey)).FirstOrDefault();

                EncoderParameters encoderParams = new EncoderParameters(1);

                encoderParams.Param[0] = qualityParam;

                resizedImage.Save(pathToSave, codecInfo, encoderParams);

            }

        }



        public static List<Image> SplitByDimensions(Image img, int pageWidth, int pageHeight)
        {

            List<Image> imageList = new List<Image>();



            //compute number of horizontal pages

            int pagesAcross = img.Width / pageWidth;

            //compute number of vertical pages

            int pagesDown = img.Height / pageHeight;

            // A leftover strip wider than 20 pixels gets its own column or row; narrower strips
            // are dropped. Example: width 1250 with pageWidth 600 gives 2, remainder 50, so 3
            // columns; width 1210 leaves 10 and stays at 2.
            if (img.Width - pagesAcross * pageWidth > 20)

                pagesAcross++;

            if (img.Height - pagesDown * pageHeight > 20)

                pagesDown++;

            // Tiles are added row by row, left to right; edge tiles reaching past the image keep
            // the bitmap's blank background.
            for (int y = 0; y < pagesDown; y++)
            {

                for (int x = 0; x < pagesAcross; x++)
                {

                    Stream stream = new MemoryStream();

                    Bitmap bitmap = new Bitmap(pageWidth, pageHeight);

                    Graphics graphics = Graphics.FromImage(bitmap);

                    graphics.DrawImage(img, new Rectangle(0, 0, pageWidth, pageHeight), new Rectangle(x * pageWidth, y * pageHeight, pageWidth, pageHeight), GraphicsUnit.Pixel);

                    bitmap.Save(stream, ImageFormat.Png);

                    stream.Position = 0;

                    // The PNG round trip ends in a new Bitmap copy, so each returned image no
                    // longer needs the stream disposed below; the caller owns and should dispose
                    // the images.
                    using (Image loaded = Image.FromStream(stream))

                        imageList.Add(new Bitmap(loaded));

                    graphics.Dispose();

                    bitmap.Dispose();

                    stream.Dispose();

                }

            }

            return imageList;

        }

    }

}
