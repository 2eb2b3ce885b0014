using System;
using System.Linq;
using System.Windows.Media;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;

namespace ToadBIInstaller
{
    /// <summary>
    /// This class is used to process embedded image in assembly
    /// </summary>
    class ImageLoader
    {
        /// <summary>
        /// Get Image Source from embeded resource of nominated image
        /// </summary>
        /// <param name="pic">image resource path in the assembly</param>
        public ImageSource GetImageSource(string pic)
        {
            // GetManifestResourceStream returns null for an unknown name, so a mistyped resource
            // path fails here rather than returning a blank image.
            Image img = System.Drawing.Image.FromStream(this.GetType().Assembly.GetManifestResourceStream(pic));
            return ConvertDrawingImageToWPFImage(img);
        }

        /// <summary>
        /// transform the image object to a WPF image source
        /// </summary>
        /// <param name="gdiImg">Image resource</param>
        private ImageSource ConvertDrawingImageToWPFImage(Image gdiImg)
        {
            Bitmap bmp = new Bitmap(gdiImg);
            // GetHbitmap allocates a GDI bitmap handle that the garbage collector does not free,
            // so it must be released with DeleteObject.
            IntPtr hBitamp = bmp.GetHbitmap();
            ImageSource wpfBitmap = Imaging.CreateBitmapSourceFromHBitmap(
                 hBitamp, IntPtr.Zero, Int32Rect.Empty,
                 BitmapSizeOptions.FromEmptyOptions());
            // The handle is deleted only after CreateBitmapSourceFromHBitmap has read from it;
            // deleting earlier would leave nothing to copy.
            if (!DeleteObject(hBitamp))
            {
                // Win32Exception with no arguments takes the last Win32 error, which SetLastError
                // on the import preserves.
                throw new Win32Exception();
            }
            return wpfBitmap;
        }

        /// <summary>
        /// DeleteObject() method imported from win 32 c++ dll
        /// </summary>
        /// <param name="hObject">The object to be deleted</param>
        [DllImport("gdi32.dll", EntryPoint = "DeleteObject", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool DeleteObject(IntPtr hObject);
    }
}
