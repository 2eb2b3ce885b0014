// Own code: the compare tool's images, read from the resources embedded in its assemblies by full name
// (null when an image is not embedded).
using System;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace DorleRia.General.Sys
{
    public static class BitmapGetter
    {
        public static Image GetImage(string resourceName)
        {
            foreach (Assembly assembly in new[] { Assembly.GetExecutingAssembly(), Assembly.GetCallingAssembly(), Assembly.GetEntryAssembly() })
            {
                if (assembly == null)
                    continue;
                Stream stream = assembly.GetManifestResourceStream(resourceName);
                if (stream != null)
                    return Image.FromStream(stream);
            }
            return null;
        }
    }
}
