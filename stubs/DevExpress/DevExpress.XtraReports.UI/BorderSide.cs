// Stand-in for DevExpress XtraReports (not served): the sides of a cell border.
using System;

namespace DevExpress.XtraReports.UI
{
    [Flags]
    public enum BorderSide
    {
        None = 0,
        Left = 1,
        Top = 2,
        Right = 4,
        Bottom = 8,
        All = 15
    }
}
