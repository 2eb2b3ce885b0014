// Stand-in for DevExpress XtraReports (not served): the layout and text settings of a report element.
using System.Drawing;
using DevExpress.XtraPrinting;

namespace DevExpress.XtraReports.UI
{
    public partial class XRControl
    {
        private XRControlCollection m_controls;
        private readonly StylePriority m_stylePriority = new StylePriority();
        private readonly XRControlStyles m_styles = new XRControlStyles();

        public XRControlCollection Controls { get { return m_controls ?? (m_controls = new XRControlCollection()); } }
        public StylePriority StylePriority { get { return m_stylePriority; } }
        public XRControlStyles Styles { get { return m_styles; } }
        public PaddingInfo Padding { get; set; }
        // Unset, an element writes in the report's default font (as DevExpress's own controls do).
        private static readonly Font s_defaultFont = new Font("Times New Roman", 9.75f);
        private Font m_font;
        public Font Font { get { return m_font ?? s_defaultFont; } set { m_font = value; } }
        public Color ForeColor { get; set; }
        public Color BorderColor { get; set; }
        public float BorderWidth { get; set; }
        /// <summary>
        /// Size, Location, Top and Left are stored separately here, so setting one leaves the
        /// others unchanged; in DevExpress they all read and write one bounds.
        /// </summary>
        public SizeF Size { get; set; }
        public PointF Location { get; set; }
        public int Top { get; set; }
        public int Left { get; set; }
        public TextAlignment TextAlignment { get; set; }
        public bool KeepTogether { get; set; }
        public bool Visible { get; set; } = true;
        public bool CanGrow { get; set; } = true;
        public bool CanShrink { get; set; }
        public bool WordWrap { get; set; } = true;
        public bool Multiline { get; set; }
        public string Bookmark { get; set; }
        public string NavigateUrl { get; set; }
        public string Target { get; set; }
        public double Weight { get; set; } = 1d;
    }
}
