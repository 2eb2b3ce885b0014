// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public enum ViewType { Bar, StackedBar, FullStackedBar, Line, StepLine, Spline, Area, StackedArea, Pie, Doughnut, Point, SwiftPlot }
}
