/*
 * Small helpers on framework types: a fill value per column type, which CustomMerge uses for
 * fields missing from the merge source, the DescriptionAttribute text of an enum value, and
 * cropping an image to a rectangle clamped to its bounds.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

namespace Quest.Analytics.Utils
{
    public static class PrimitiveTypeExtensions
    {

        /// <summary>
        /// float and double get a boxed int 0, DateTime gets MinValue, and all other types get "".
        /// </summary>
        public static object NullValue(this Type dotNETType)
        {
            if (dotNETType == typeof(string))
                return "";
            else if (dotNETType == typeof(float))
                return 0;
            else if (dotNETType == typeof(double))
                return 0;
            else if (dotNETType == typeof(DateTime))
                return DateTime.MinValue;
            return "";
        }


        public static string description(this System.Enum value)
        {
            if (value == null)
                throw new System.ArgumentNullException("value");

            string description = value.ToString();
            // A flag combination or an undefined number has no matching field, so its ToString
            // text is returned.
            FieldInfo fieldInfo = value.GetType().GetField(description);
            if (fieldInfo == null)
                return description;

            System.ComponentModel.DescriptionAttribute[] attributes = (System.ComponentModel.DescriptionAttribute[])fieldInfo.GetCustomAttributes(typeof(System.ComponentModel.DescriptionAttribute), false);

            if (attributes != null && attributes.Length > 0)
                description = attributes[0].Description;

            return description;
        }

        public static Image cropImage(this Image img, Rectangle cropArea)
        {
            Bitmap bmpImage = null;
            // Work is done on a Bitmap copy, so img is not changed; a 100-wide area at Left 50 on
            // a 120-wide image is cut to 70.
            using (Bitmap bmp = new Bitmap(img))
            {
                if (bmp.Width < cropArea.Width + cropArea.Left)
                    cropArea.Width = bmp.Width - cropArea.Left;
                if (bmp.Height < cropArea.Height + cropArea.Top)
                    cropArea.Height = bmp.Height - cropArea.Top;

                if ((cropArea.Height + cropArea.Y) > bmp.Height)
                    cropArea.Height = (bmp.Height - cropArea.Y);
                if ((cropArea.Width + cropArea.X) > bmp.Width)
                    cropArea.Width = (bmp.Width - cropArea.X);

                bmpImage = bmp.Clone(cropArea, bmp.PixelFormat); 
            }
            return bmpImage;
        }
    }
}
