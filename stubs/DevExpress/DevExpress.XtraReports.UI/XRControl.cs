// Stand-in for DevExpress XtraReports (not served): a control placed on a band.
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.XtraReports.UI
{
    public partial class XRControl : Component
    {
        public XRControl()
        {
            DataBindings = new XRBindingCollection();
        }

        public string Name { get; set; }
        public virtual string Text { get; set; }
        /// <summary>
        /// Stored separately from Size here; in DevExpress both read one bounds.
        /// </summary>
        public int Width { get; set; }
        public int Height { get; set; }
        public Color BackColor { get; set; }
        public BorderSide Borders { get; set; }
        public string StyleName { get; set; }
        public string EvenStyleName { get; set; }
        public string OddStyleName { get; set; }
        public XRBindingCollection DataBindings { get; private set; }
    }
}
