// Stand-in for DevExpress XtraReports (not served): which style properties a style applies.
namespace DevExpress.XtraReports.UI
{
    public partial class StyleFlagsBase
    {
        public bool UseBackColor { get; set; }
        public bool UseBorders { get; set; }
    }
}
