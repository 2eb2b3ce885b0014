// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts
{
    public enum ViewType { Bar, StackedBar, FullStackedBar, Line, StepLine, Spline, Area, StackedArea, Pie, Doughnut, Point, SwiftPlot, StepLine3D, StackedSplineArea3D, StackedSplineArea, StackedBar3D, StackedArea3D, SplineArea3D, SplineArea, Spline3D, SideBySideStackedBar3D, SideBySideStackedBar, ScatterLine, Pie3D, ManhattanBar, Line3D, Bar3D, Area3D }
}
