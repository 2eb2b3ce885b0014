// Stand-in for DevExpress Utils (not served): a list of images (over a WinForms ImageList's collection of images).
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    public partial class ImageCollection : Component, ISupportInitialize
    {
        private readonly List<Image> images = new List<Image>();

        public ImageCollection() { }

        public ImageCollection(IContainer container) { if (container != null) container.Add(this); }

        public List<Image> Images { get { return images; } }

        public Size ImageSize { get; set; }

        public void AddImage(Image image) { images.Add(image); }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
