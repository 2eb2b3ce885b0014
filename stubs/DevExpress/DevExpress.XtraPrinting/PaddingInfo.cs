// Stand-in for DevExpress XtraPrinting (not served): the padding of a report element (left, right, top, bottom at a DPI).
namespace DevExpress.XtraPrinting
{
    public partial struct PaddingInfo
    {
        public PaddingInfo(int left, int right, int top, int bottom, float dpi) : this()
        {
            Left = left;
            Right = right;
            Top = top;
            Bottom = bottom;
            Dpi = dpi;
        }

        public PaddingInfo(int left, int right, int top, int bottom) : this(left, right, top, bottom, 100f) { }

        public int Left { get; set; }
        public int Right { get; set; }
        public int Top { get; set; }
        public int Bottom { get; set; }
        public float Dpi { get; set; }
    }
}
