/*
 * Catalogues chart layouts and answers questions about them. Each layout is a chart type, an
 * orientation and a stacking option, plus the drop zones that its dimension and measure fields
 * occupy. Two static tables are built on first read and reused: AvailableTypes, the catalogue
 * grouped by dimension and measure count, and MappedDropArea, a priority-ordered zone list for
 * each zone. GetMatchingVizTypes filters the catalogue by chart type and field counts. Compare
 * tests whether one layout's zones all appear in another layout with the same header, and
 * InValidCharts lists chart types to exclude for a chart view.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Quest.Analytics.Model.Chart
{
	/// <summary>
	/// A value type whose two zone lists are reference types, so copying a value copies the list
	/// references and not the lists. Every copy taken from AvailableTypes shares its Dimensions and
	/// Measures lists with the cached entry, and appending to a copy's list changes the catalogue
	/// for all later readers. A value created with default instead of the constructor has both
	/// lists null.
	/// </summary>
	public struct VizualizationTypeBasedOnDropAreaAndOrientationAndChartType
	{
		/// <summary>
		/// One of the three header fields that Compare requires to be equal. GetMatchingVizTypes
		/// filters on it, and InValidCharts always puts it first in its result.
		/// </summary>
		public Enums.ChartType MarkType;
		/// <summary>
		/// The catalogue uses Vertical and Horizontal. Horizontal entries swap the X and Y roles of
		/// their vertical twins, so the dimension moves to Y and the measure to X.
		/// </summary>
		public Enums.ChartDisplayAxis Orientation;
		/// <summary>
		/// The third header field that Compare checks. It is matched by value alone, so two entries
		/// with different descriptions but the same StackOption, type and orientation are told
		/// apart only by their zones.
		/// </summary>
		public Enums.StackOptions StackOption;
		/// <summary>
		/// Dimension fields in the order they were added. Duplicates are kept, so a layout can list
		/// X twice to mean two dimensions stacked on the X axis. This is null in a
		/// default-constructed value.
		/// </summary>
		public List<DroppedCol> Dimensions;
		/// <summary>
		/// Measure fields in the order they were added, with duplicates kept. DualY appears here
		/// only in entries whose second or third measure goes on a secondary axis.
		/// </summary>
		public List<DroppedCol> Measures;
		/// <summary>
		/// An image key passed through unchanged from the constructor. Several catalogue entries
		/// leave it empty, and nothing here reads it.
		/// </summary>
		public string ImageSource;
		/// <summary>
		/// Display text copied from the constructor. It is empty for the entries that set no image.
		/// </summary>
		public string Description;
		/// <summary>
		/// The constructor sets this to false, and a default value is also false. No code here sets
		/// it to true.
		/// </summary>
		public bool isEmpty;

		/// <summary>
		/// Counts entries, not distinct zones. A layout built with AddDimension(X), AddDimension(X)
		/// and AddDimension(AddY) has a DimCount of 3. GetMatchingVizTypes matches this count
		/// exactly against its dimcount argument.
		/// </summary>
		public int DimCount
		{
			get
			{
				// The list is null when the value came from default rather than the constructor.
				// This check lets such a value report 0 instead of throwing.
				if (Dimensions != null)
				{
					return Dimensions.Count;
				}
				return 0;
			}
		}

		/// <summary>
		/// Works like DimCount over Measures. For example, Y, DualY and Y give 3, because the
		/// repeated Y is counted again.
		/// </summary>
		public int MeasCount
		{
			get
			{
				if (Measures != null)
				{
					return Measures.Count;
				}
				return 0;
			}
		}

		/// <summary>
		/// The image and description default to empty strings. The header fields are stored as
		/// given, with no check that a combination is in the catalogue.
		/// </summary>
		public VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType markType, Enums.ChartDisplayAxis orientation,Enums.StackOptions stackoption, string img = "", string desc = "")
		{
			MarkType = markType;
			Orientation = orientation;
			StackOption = stackoption;
			// Creating both lists here is what makes AddDimension and AddMeasure usable. On a
			// value that skipped this constructor those calls dereference null and throw
			// NullReferenceException.
			Dimensions = new List<DroppedCol>();
			Measures = new List<DroppedCol>();
			ImageSource = img;
			Description = desc;
			// A value built through this constructor never starts out marked empty.
			isEmpty = false;
		}
		/// <summary>
		/// Appends a new DroppedCol for the zone with no duplicate check. Calling this twice with X
		/// gives two entries and raises DimCount by 2, and the catalogue relies on this to describe
		/// two-dimension layouts.
		/// </summary>
		public void AddDimension(Enums.ChartDropArea dropzone)
		{
			Dimensions.Add(new DroppedCol(dropzone));
		}
		/// <summary>
		/// Appends without deduplication, as AddDimension does. The order of calls fixes the order
		/// that GetMeasures returns, although Compare ignores that order.
		/// </summary>
		public void AddMeasure(Enums.ChartDropArea dropzone)
		{
			Measures.Add(new DroppedCol(dropzone));
		}
		/// <summary>
		/// Projects each DroppedCol to its DropZone, keeping insertion order and duplicates.
		/// Compare and InValidCharts read zones only through this method and GetMeasures.
		/// </summary>
		public List<Enums.ChartDropArea> GetDimension()
		{
			// A new list is built on every call, so a caller can change the result without
			// touching the struct's own Dimensions list.
			List<Enums.ChartDropArea> dims = new List<Enums.ChartDropArea>();
			foreach (DroppedCol c in Dimensions)
			{
				dims.Add(c.DropZone);
			}
			return dims;
		}
		/// <summary>
		/// The measure counterpart of GetDimension. It returns a new list of zones in insertion
		/// order with duplicates kept.
		/// </summary>
		public List<Enums.ChartDropArea> GetMeasures()
		{
			List<Enums.ChartDropArea> meas = new List<Enums.ChartDropArea>();
			foreach (DroppedCol c in Measures)
			{
				meas.Add(c.DropZone);
			}
			return meas;
		}
		/// <summary>
		/// Ignores the instance it is called on and compares the two arguments only. It returns
		/// true when the headers match and every zone in Source appears somewhere in Target's list
		/// of the same kind. This is a one-way containment test on zone values, not a count or
		/// order comparison, so Compare(A, B) and Compare(B, A) can differ.
		/// </summary>
		public bool Compare(VizualizationTypeBasedOnDropAreaAndOrientationAndChartType Source, VizualizationTypeBasedOnDropAreaAndOrientationAndChartType Target)
		{
			// This stays false when any of the three header fields differ, and the method then
			// returns without looking at zones.
			bool value = false;
			// All three enums must match. A vertical and a horizontal bar layout never compare
			// equal, whatever their zones.
			if(Source.MarkType == Target.MarkType && Source.Orientation == Target.Orientation && Source.StackOption == Target.StackOption)
			{
				// Once the headers match the result is assumed true, and the two loops below can
				// only turn it back to false.
				value = true;
				
				// Each Source dimension zone is looked up on its own, so duplicates do not need
				// matching partners. If Source dimensions are {X, X} and Target dimensions are
				// {X}, both lookups succeed and this loop passes.
				foreach (Enums.ChartDropArea item  in Source.GetDimension())
				{
					// IndexOf returns -1 when the zone is absent. Target.GetDimension() is rebuilt
					// on each pass, so the cost grows with the product of the two list sizes.
					// These lists have at most three entries in the catalogue.
					if (Target.GetDimension().IndexOf(item) == -1)
					{
						value = false;
						// The first missing zone decides the result, so later zones and all
						// measures are skipped.
						return value;
					}
				}
				// Measures are checked the same one-way way. For example, Source {Y, Y} against
				// Target {Y, DualY} passes because Y is present, while Source {Y, DualY} against
				// Target {Y, Y} fails on DualY.
				foreach (Enums.ChartDropArea item in Source.GetMeasures())
				{
					if (Target.GetMeasures().IndexOf(item) == -1)
					{
						value = false;
						return value;
					}
				}
			}
			// Reached with true only if every zone in both Source lists was found. It is also true
			// when Source has no dimensions or measures and the headers match.
			return value;
		}

		/// <summary>
		/// Builds a list of chart types to rule out, from this layout's counts and from the chart
		/// view ch. ch must be non-null because both checks below dereference it, and this value's
		/// lists must exist because GetDimension and GetMeasures iterate them. The same type can
		/// appear more than once.
		/// </summary>
		public List<Enums.ChartType> InValidCharts(ChartViewBase ch)
		{
			List<Enums.ChartType> InvalidMark = new List<Enums.ChartType>();
			// The layout's own type is always the first entry, so the result is never empty.
			InvalidMark.Add(MarkType);
			// Any layout with two or more dimensions or two or more measures excludes Pie. For
			// example, 1 dimension and 2 measures adds Pie, while 1 and 1 does not.
			if (GetDimension().Count > 1 || GetMeasures().Count > 1 )
			{
				InvalidMark.Add(Enums.ChartType.Pie);
			}
			// A layout with no measures excludes the scatter plot. Every catalogue entry has at
			// least one measure, so this case arises only for values built outside the catalogue.
			if (GetMeasures().Count == 0)
			{
				InvalidMark.Add(Enums.ChartType.ScatterPlotChart);
			}
			// FirstOrDefault returns null when no drop column of the view has a column for which
			// IsCustomHierarchyChildColumn is true. Comparing with null therefore tests whether
			// any such column exists, and the pivot chart is excluded if one does.
			if(ch.GetAllDropColumns().FirstOrDefault(f=>f.Column.IsCustomHierarchyChildColumn()) != null)
			{
				InvalidMark.Add(Enums.ChartType.PivotChart);
			}
			// Any unbound column on the view also excludes Pie. The add is not guarded against Pie
			// being present already.
			if(ch.UnboundColumnsNew.Count>0)
			{
				InvalidMark.Add(Enums.ChartType.Pie);
			}			
			// Duplicates are kept. For a Pie layout with 2 measures and one unbound column, the
			// result is Pie, Pie, Pie. Callers that need distinct types must remove duplicates
			// themselves.
			return InvalidMark;
		}

		/// <summary>
		/// Public and static, so outside code can replace or mutate it. Once it is non-null,
		/// MappedDropArea returns it as it stands and skips the build below.
		/// </summary>
		public static Dictionary<Enums.ChartDropArea, List<Enums.ChartDropArea>> _mappeddroparea;

		/// <summary>
		/// Builds the table on first read and returns the same instance afterwards. Ten zones are
		/// keys. DualY is not a key, so reading DualY through the indexer throws
		/// KeyNotFoundException.
		/// </summary>
		public static Dictionary<Enums.ChartDropArea, List<Enums.ChartDropArea>> MappedDropArea
		{
			get
			{
				// Every read after the first returns this cached instance, so edits made through
				// the returned dictionary persist for the process lifetime.
				if (_mappeddroparea != null)
				{
					return _mappeddroparea;
				}
				/// Description: Keys are one possible drop zone the user may drop a field in progress
				/// Contains: List of available zones that are reasonable for the user to drop a field 
				/// Add zones in the List per priority (the higher priority zones are listed first)
				_mappeddroparea = new Dictionary<Quest.Analytics.Model.Enums.ChartDropArea, List<Quest.Analytics.Model.Enums.ChartDropArea>>();
				// X ranks itself first and Y second. The rest follow in the shared order used by
				// most keys: AddX, MarkColor, AddY, MarkShape, Row, Column, Body.
				_mappeddroparea.Add(Quest.Analytics.Model.Enums.ChartDropArea.X, new List<Quest.Analytics.Model.Enums.ChartDropArea>()
				{
					Quest.Analytics.Model.Enums.ChartDropArea.X,
					Quest.Analytics.Model.Enums.ChartDropArea.Y,
					Quest.Analytics.Model.Enums.ChartDropArea.AddX,
					Quest.Analytics.Model.Enums.ChartDropArea.MarkColor,
					Quest.Analytics.Model.Enums.ChartDropArea.AddY,
					Quest.Analytics.Model.Enums.ChartDropArea.MarkShape,
					Quest.Analytics.Model.Enums.ChartDropArea.Row,
					Quest.Analytics.Model.Enums.ChartDropArea.Column,
					Quest.Analytics.Model.Enums.ChartDropArea.Body
				});
				// The same zones as the X entry with X and Y swapped, so Y comes first and X
				// second.
				_mappeddroparea.Add(Quest.Analytics.Model.Enums.ChartDropArea.Y, new List<Quest.Analytics.Model.Enums.ChartDropArea>()
				{
					Quest.Analytics.Model.Enums.ChartDropArea.Y,
					Quest.Analytics.Model.Enums.ChartDropArea.X,
					Quest.Analytics.Model.Enums.ChartDropArea.AddX,
					Quest.Analytics.Model.Enums.ChartDropArea.MarkColor,
					Quest.Analytics.Model.Enums.ChartDropArea.AddY,
					Quest.Analytics.Model.Enums.ChartDropArea.MarkShape,
					Quest.Analytics.Model.Enums.ChartDropArea.Row,
					Quest.Analytics.Model.Enums.ChartDropArea.Column,
					Quest.Analytics.Model.Enums.ChartDropArea.Body
				});
				// MarkColor puts AddX ahead of both axes, unlike the X and Y entries, which rank
				// AddX after the axes.
				_mappeddroparea.Add(Quest.Analytics.Model.Enums.ChartDropArea.MarkColor, new List<Quest.Analytics.Model.Enums.ChartDropArea>()
				{
					Quest.Analytics.Model.Enums.ChartDropArea.MarkColor,
					Quest.Analytics.Model.Enums.ChartDropArea.AddX,
					Quest.Analytics.Model.Enums.ChartDropArea.X,
					Quest.Analytics.Model.Enums.ChartDropArea.Y,
					Quest.Analytics.Model.Enums.ChartDropArea.AddY,
					Quest.Analytics.Model.Enums.ChartDropArea.MarkShape,
					Quest.Analytics.Model.Enums.ChartDropArea.Row,
					Quest.Analytics.Model.Enums.ChartDropArea.Column,
					Quest.Analytics.Model.Enums.ChartDropArea.Body
				});
				// AddY comes first here, then the axes, AddX and MarkColor. MarkShape ranks after
				// MarkColor.
				_mappeddroparea.Add(Quest.Analytics.Model.Enums.ChartDropArea.AddY, new List<Quest.Analytics.Model.Enums.ChartDropArea>()
				{
					Quest.Analytics.Model.Enums.ChartDropArea.AddY,
					Quest.Analytics.Model.Enums.ChartDropArea.X,
					Quest.Analytics.Model.Enums.ChartDropArea.Y,
					Quest.Analytics.Model.Enums.ChartDropArea.AddX,
					Quest.Analytics.Model.Enums.ChartDropArea.MarkColor,
					Quest.Analytics.Model.Enums.ChartDropArea.MarkShape,
					Quest.Analytics.Model.Enums.ChartDropArea.Row,
					Quest.Analytics.Model.Enums.ChartDropArea.Column,
					Quest.Analytics.Model.Enums.ChartDropArea.Body
				});
				// MarkShape is moved to the front. Otherwise this follows the shared order, with
				// AddY still ahead of Row.
				_mappeddroparea.Add(Quest.Analytics.Model.Enums.ChartDropArea.MarkShape, new List<Quest.Analytics.Model.Enums.ChartDropArea>()
				{
					Quest.Analytics.Model.Enums.ChartDropArea.MarkShape,
					Quest.Analytics.Model.Enums.ChartDropArea.X,
					Quest.Analytics.Model.Enums.ChartDropArea.Y,
					Quest.Analytics.Model.Enums.ChartDropArea.AddX,
					Quest.Analytics.Model.Enums.ChartDropArea.MarkColor,
					Quest.Analytics.Model.Enums.ChartDropArea.AddY,
					Quest.Analytics.Model.Enums.ChartDropArea.Row,
					Quest.Analytics.Model.Enums.ChartDropArea.Column,
					Quest.Analytics.Model.Enums.ChartDropArea.Body
				});
				// Row comes first, and Column ranks near the end, just before Body.
				_mappeddroparea.Add(Quest.Analytics.Model.Enums.ChartDropArea.Row, new List<Quest.Analytics.Model.Enums.ChartDropArea>()
				{
					Quest.Analytics.Model.Enums.ChartDropArea.Row,
					Quest.Analytics.Model.Enums.ChartDropArea.X,
					Quest.Analytics.Model.Enums.ChartDropArea.Y,
					Quest.Analytics.Model.Enums.ChartDropArea.AddX,
					Quest.Analytics.Model.Enums.ChartDropArea.MarkColor,
					Quest.Analytics.Model.Enums.ChartDropArea.AddY,
					Quest.Analytics.Model.Enums.ChartDropArea.MarkShape,
					Quest.Analytics.Model.Enums.ChartDropArea.Column,
					Quest.Analytics.Model.Enums.ChartDropArea.Body
				});
				// The shortest of the self-first lists, with 8 zones. Y does not appear in it, and
				// Row ranks second, right after AddX.
				_mappeddroparea.Add(Quest.Analytics.Model.Enums.ChartDropArea.AddX, new List<Quest.Analytics.Model.Enums.ChartDropArea>()
				{
					Quest.Analytics.Model.Enums.ChartDropArea.AddX,
					Quest.Analytics.Model.Enums.ChartDropArea.Row,
					Quest.Analytics.Model.Enums.ChartDropArea.X,
					Quest.Analytics.Model.Enums.ChartDropArea.MarkColor,
					Quest.Analytics.Model.Enums.ChartDropArea.AddY,
					Quest.Analytics.Model.Enums.ChartDropArea.MarkShape,
					Quest.Analytics.Model.Enums.ChartDropArea.Column,
					Quest.Analytics.Model.Enums.ChartDropArea.Body
				});
				// Column comes first, and Row ranks near the end, just before Body.
				_mappeddroparea.Add(Quest.Analytics.Model.Enums.ChartDropArea.Column, new List<Quest.Analytics.Model.Enums.ChartDropArea>()
				{
					Quest.Analytics.Model.Enums.ChartDropArea.Column,
					Quest.Analytics.Model.Enums.ChartDropArea.X,
					Quest.Analytics.Model.Enums.ChartDropArea.Y,
					Quest.Analytics.Model.Enums.ChartDropArea.AddX,
					Quest.Analytics.Model.Enums.ChartDropArea.MarkColor,
					Quest.Analytics.Model.Enums.ChartDropArea.AddY,
					Quest.Analytics.Model.Enums.ChartDropArea.MarkShape,
					Quest.Analytics.Model.Enums.ChartDropArea.Row,
					Quest.Analytics.Model.Enums.ChartDropArea.Body
				});
				// Body ranks first, and every other zone apart from MarkSize and DualY follows in
				// the shared order.
				_mappeddroparea.Add(Quest.Analytics.Model.Enums.ChartDropArea.Body, new List<Quest.Analytics.Model.Enums.ChartDropArea>()
				{
					Quest.Analytics.Model.Enums.ChartDropArea.Body,
					Quest.Analytics.Model.Enums.ChartDropArea.X,
					Quest.Analytics.Model.Enums.ChartDropArea.Y,
					Quest.Analytics.Model.Enums.ChartDropArea.AddX,
					Quest.Analytics.Model.Enums.ChartDropArea.MarkColor,
					Quest.Analytics.Model.Enums.ChartDropArea.AddY,
					Quest.Analytics.Model.Enums.ChartDropArea.MarkShape,
					Quest.Analytics.Model.Enums.ChartDropArea.Row,
					Quest.Analytics.Model.Enums.ChartDropArea.Column
				});
				// The only key whose list does not start with itself. MarkSize is absent from its
				// own list, which holds 5 zones starting with Body and then Y, X, AddY and AddX.
				_mappeddroparea.Add(Quest.Analytics.Model.Enums.ChartDropArea.MarkSize, new List<Quest.Analytics.Model.Enums.ChartDropArea>()
				{
					Quest.Analytics.Model.Enums.ChartDropArea.Body,
					Quest.Analytics.Model.Enums.ChartDropArea.Y,
					Quest.Analytics.Model.Enums.ChartDropArea.X,
					Quest.Analytics.Model.Enums.ChartDropArea.AddY,
					Quest.Analytics.Model.Enums.ChartDropArea.AddX
				});
				// The table has exactly the ten keys added above. Lookups must use ContainsKey or
				// TryGetValue for any zone that might be outside them.
				return _mappeddroparea;
			}
		}

		/// <summary>
		/// The backing cache for AvailableTypes. It is private, so only that getter assigns it.
		/// </summary>
		private static List<VizualizationTypeBasedOnDropAreaAndOrientationAndChartType> _availableChartTypes;
		/// <summary>
		/// Builds the full catalogue on first read and returns the same list afterwards. Entries
		/// are grouped by dimension count from 0 to 3 and measure count from 1 to 3, with no group
		/// having zero measures. Counts outside those ranges therefore match nothing in
		/// GetMatchingVizTypes. Within a group, entries follow a fixed order of bar, line, area,
		/// scatter, cross tab and pivot, with pie in some groups.
		/// </summary>
		public static List<VizualizationTypeBasedOnDropAreaAndOrientationAndChartType> AvailableTypes
		{
			get
			{
				// Later reads reuse this list, and mutations made by callers through the shared
				// zone lists stay in it.
				if (_availableChartTypes != null)
				{
					return _availableChartTypes;
				}
				// Nothing is appended to the list outside this getter, so its order is the
				// insertion order below.
				_availableChartTypes = new List<VizualizationTypeBasedOnDropAreaAndOrientationAndChartType>();
				// This first group has 0 dimensions and 1 measure. Its entries carry empty image
				// and description strings, so any UI that relies on those fields finds nothing for
				// them.
				VizualizationTypeBasedOnDropAreaAndOrientationAndChartType chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "", "");
				// Zones are added before the value is copied into the list. Because the copy
				// shares the same List objects, adding after the copy would give the same result,
				// but re-pointing chart at a new value would not.
				chart.AddMeasure(Enums.ChartDropArea.Y);
				// List.Add stores a copy of the struct. That copy keeps references to the
				// Dimensions and Measures lists that chart currently holds.
				_availableChartTypes.Add(chart);
				//Line Chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "", "");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);
				//Area Chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "", "");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);
				//pie chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.Pie, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "", "");
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);
				//scatterplot
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "", "");
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				//pivot chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.PivotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "", "");
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);

				//cross tabchart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.CrossTabChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "", "");
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);
				//bar chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "BarSingleV", "Bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				// The horizontal twin puts the dimension on Y and the measure on X. Compare treats
				// it as distinct because Orientation differs.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Standard, "BarSingleH", "Horizontal bar chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				//line chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineSingleV", "Line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "LineSingleH", "Horizontal line chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				//Area chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaSingleV", "Area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "AreaSingleH", "Horizontal area chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				//pie chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.Pie, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "", "");
				chart.AddDimension(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);
				//scatterplot
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "", "");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);
				//cross tabchart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.CrossTabChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "", "");
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);
				//pivot chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.PivotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "", "");
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);
				//2 dimensions,1 measures
				//bar chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "BarTrellisV", "Trellis bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				// The horizontal trellis entry mirrors the vertical one, with Y, AddX and measure
				// X in place of X, AddY and Y.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "BarTrellisH", "Horizontal trellis bar chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.AddX);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				// Stack entries put the second dimension on MarkColor instead of a second axis
				// zone.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Stack, "BarStackV", "Stack bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Stack, "BarStackH", "Horizontal stack bar chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				//line chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "LineTrellisV", "Trellis line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "LineTrellisH", "Horizontal trellis line chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.AddX);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				// Line layouts with a color dimension use Overlay, not Stack. Their image key
				// still says Stack, and only StackOption takes part in matching.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineStackV", "Overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "LineStackH", "Horizontal overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				//Area chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "AreaTrellisV", "Trellis area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "AreaTrellisH", "Horizontal trellis area chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.AddX);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				// A vertical overlay with a color dimension. The area version uses the same zones
				// as the line version, and only MarkType separates them.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaStackV", "Overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "AreaStackH", "Horizontal overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				//scatter plot
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "", "");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);
				///cross tab chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.CrossTabChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Crosstab", "Crosstab");
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddDimension(Enums.ChartDropArea.Column);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);
				//pivot chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.PivotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Crosstab", "CrossTab");
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddDimension(Enums.ChartDropArea.Column);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);

				//3 dimensions,1 measures
				//bar chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "BarTrellisV", "Trellis bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				// Horizontal trellis with three dimensions, listed as Y, Y and AddX.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "BarTrellisH", "Horizontal trellis bar chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.AddX);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				// Three-dimension stack entries repeat the category axis and keep MarkColor as the
				// series split.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Stack, "BarStackV", "Stack bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Stack, "BarStackH", "Horizontal stack bar chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				// The only bar entry in this group whose three dimensions are all distinct zones,
				// namely X, AddY and MarkColor. Its StackOption is Trellis, the same as the entry
				// that lists X, X and AddY.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "BarStack1M3D", "Trellis bar chart with color");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.AddY);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				//line chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "LineTrellisV", "Trellis line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "LineTrellisH", "Horizontal trellis line chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.AddX);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineStackV", "Overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "LineStackH", "Horizontal overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				// The line counterpart of the trellis-with-color bar entry, with distinct zones X,
				// AddY and MarkColor.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "LineStackedMultiV", "Trellis line chart with color");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.AddY);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				//Area chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "AreaTrellisV", "Trellis area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "AreaTrellisH", "Horizontal trellis area chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.AddX);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaStackV", "Overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "AreaStackH", "Horizontal overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				// The area counterpart of the trellis-with-color entries, with distinct zones X,
				// AddY and MarkColor.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "AreaStackedMultiV", "Trellis area chart with color");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.AddY);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				//scatter plot
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "", "");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				//cross tab chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.CrossTabChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Crosstab", "Crosstab");
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddDimension(Enums.ChartDropArea.Column);
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);

				//ppivot chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.PivotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Crosstab", "CrossTab");
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddDimension(Enums.ChartDropArea.Column);
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);
				//0 dimensions,2 measures
				//bar chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Bar2Meas0Dim", "Side by side bar chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				// The horizontal version uses the image key BarSingleH, the same key as the
				// single-measure horizontal bar.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Standard, "BarSingleH", "Horizontal side by side bar chart");
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				// Measures can also use AddY, so the second measure opens a trellis panel instead
				// of sharing the Y axis.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "BarTrellisV", "Trellis bar chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "BarTrellisH", "Horizontal trellis bar chart");
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				// This Stack entry has the same zones as the side-by-side entry, {Y, Y}. Only
				// StackOption tells them apart in Compare.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Stack, "BarStackVMeasure", "Stack bar chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);


				//DualAxis with 2 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "BarDualAxis", "Dual bar chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				_availableChartTypes.Add(chart);

				// The line trellis entry has measures Y and AddY, the same zones as the bar
				// trellis entry above.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "LineTrellisV", "Trellis line chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "LineTrellisH", "Horizontal trellis line chart");
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				// The line overlay entry stacks both measures on Y, matching the bar side-by-side
				// zones but with the Overlay option.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineStackV", "Overlay line chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "LineStackH", "Horizontal overlay line chart");
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				//DualAxis with 2 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineMultiDualAxis", "Dual line chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				_availableChartTypes.Add(chart);

				//area chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "AreaTrellisV", "Trellis area chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "AreaTrellisH", "Horizontal trellis area chart");
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaStackV", "Overlay area chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "AreaStackH", "Horizontal overlay area chart");
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				//DualAxis with 2 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaMultiDualAxis", "Dual area chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				_availableChartTypes.Add(chart);

				//ScatterPlot with 2 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Scatter", "Scatter Plot");
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				//cross tab charts
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.CrossTabChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Scatter", "Crosstab");
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);

				// The pivot counterpart of the entry above, with the same zones and image key.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.PivotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Scatter", "CrossTab");
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);

				//1 dimensions,2 measures
				//bar chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Bar2Meas0Dim", "Side by side bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Standard, "BarSingleH", "Horizontal side by side bar chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "BarTrellisV", "Trellis bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "BarTrellisH", "Horizontal trellis bar chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				// A Stack entry with measures {Y, Y}. It shares its zones with the side-by-side
				// entry above, and only StackOption separates them.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Stack, "BarStackVMeasure", "Stack bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);


				//DualAxis with 2 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "BarDualAxis", "Dual bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				_availableChartTypes.Add(chart);

				// Line entries with one dimension and two measures mirror the bar set, using
				// Trellis and Overlay in place of Standard and Stack.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "LineTrellisV", "Trellis line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "LineTrellisH", "Horizontal trellis line chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineStackV", "Overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "LineStackH", "Horizontal overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				//DualAxis with 2 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineMultiDualAxis", "Dual line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				_availableChartTypes.Add(chart);

				//area chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "AreaTrellisV", "Trellis area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "AreaTrellisH", "Horizontal trellis area chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaStackV", "Overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "AreaStackH", "Horizontal overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				//DualAxis with 2 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaMultiDualAxis", "Dual area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				_availableChartTypes.Add(chart);


				//ScatterPlot with 2 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterX", "Scatter plot split by dimension");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				// Color encodes the dimension and there is no X split. Compare against the X-split
				// entry fails on the dimension check, because MarkColor is not found in {X}.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterColor", "Scatter plot with color");
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				// The shape variant. Its dimension zone MarkShape also appears in the MarkShape
				// ranking of MappedDropArea.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterShape", "Scatter plot with shapes");
				chart.AddDimension(Enums.ChartDropArea.MarkShape);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);


				//cross tab charts
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.CrossTabChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Crosstab", "Crosstab");
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);

				// The pivot counterpart of the cross tab entry above.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.PivotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Crosstab", "CrossTab");
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);

				//2 dimensions,2 measures
				//bar chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Bar2MeasV", "Multi series bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				// The horizontal multi-series entry swaps the zones, putting the dimensions on Y
				// and the measures on X.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Standard, "Bar2MeasH", "Horizontal multi series bar chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				// Trellis with two dimensions on X, the first measure on Y and the second on AddY.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "BarTrellisV", "Trellis bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "BarTrellisH", "Horizontal trellis bar chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				// Stack and multi-series share the zones {X, X} and {Y, Y}, and only StackOption
				// separates them.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Stack, "BarStackVMeasure", "Stack bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				// Uses Standard although its description mentions trellis. Compare with the
				// multi-series entry as Source and this one as Target returns true: X is in {X,
				// MarkColor} and Y is in {Y, AddY}.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "BarStackedMultiV", "Trellis bar chart with color");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				//DualAxis with 2 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "BarDoubleDualAxis", "Dual bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				_availableChartTypes.Add(chart);

				//line chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "LineTrellisV", "Trellis line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "LineTrellisH", "Horizontal trellis line chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineStackV", "Overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "LineStackH", "Horizontal overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				// The line trellis entry that uses color. Its second dimension is on MarkColor and
				// its second measure on AddY.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "LineStackedMultiV", "Trellis line chart with color");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				// Combines a color dimension with a dual axis under the Overlay option.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineStackedMultiDualAxes", "Dual overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				_availableChartTypes.Add(chart);

				//Area chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "AreaTrellisV", "Trellis area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "AreaTrellisH", "Horizontal trellis area chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaStackV", "Overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "AreaStackH", "Horizontal overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				// The area trellis entry with MarkColor and AddY, the counterpart of the line
				// entry above.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "AreaStackedMultiV", "Trellis area chart with color");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				// The area version of the dual overlay, with a MarkColor dimension and a DualY
				// measure.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaStackedMultiDualAxes", "Dual overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				_availableChartTypes.Add(chart);

				//ScatterPlot with 2 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterX", "Scatter plot split by dimension");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				// Splits on X and colors by the second dimension.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterColorX", "Scatter plot split by dimension with color");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				// Splits on X and uses shape for the second dimension.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterShapeX", "Scatter plot split by dimension with shape");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkShape);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				// Uses both color and shape, and has no X split.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterColorShape", "Scatter plot with color and shape");
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddDimension(Enums.ChartDropArea.MarkShape);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				//cross tab chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.CrossTabChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Crosstab", "Crosstab");
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddDimension(Enums.ChartDropArea.Column);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);

				//ppivot chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.PivotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Crosstab", "CrossTab");
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddDimension(Enums.ChartDropArea.Column);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);
				//3 Dims, 2 measures
				//bar chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Bar2MeasV", "Multi series bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Standard, "Bar2MeasH", "Horizontal multi series bar chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "BarTrellisV", "Trellis bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "BarTrellisH", "Horizontal trellis bar chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Stack, "BarStackVMeasure", "Stack bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				// Standard option with X, X and MarkColor. As in the two-dimension group, this
				// entry shares its header with the multi-series bar entry.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "BarStackedMultiV", "Trellis bar chart with color");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				//DualAxis with 2 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "BarDoubleDualAxis", "Dual bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				_availableChartTypes.Add(chart);

				//line chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "LineTrellisV", "Trellis line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "LineTrellisH", "Horizontal trellis line chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineStackV", "Overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "LineStackH", "Horizontal overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "LineStackedMultiV", "Trellis line chart with color");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				// The dual overlay line entry with three dimensions, using X, X and MarkColor.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineStackedMultiDualAxes", "Dual overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				_availableChartTypes.Add(chart);

				//Area chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "AreaTrellisV", "Trellis area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "AreaTrellisH", "Horizontal trellis area chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaStackV", "Overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "AreaStackH", "Horizontal overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "AreaStackedMultiV", "Trellis area chart with color");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				// The area dual overlay entry with three dimensions, mirroring the line entry.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaStackedMultiDualAxes", "Dual overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				_availableChartTypes.Add(chart);

				//ScatterPlot with 2 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterX", "Scatter plot split by dimension");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterColorX", "Scatter plot split by dimension with color");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterShapeX", "Scatter plot split by dimension with shape");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkShape);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				// The only scatter entry here whose three dimensions are all distinct zones: X,
				// MarkColor and MarkShape.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterColorShapeX", "Scatter plot split by dimension with color and shape");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddDimension(Enums.ChartDropArea.MarkShape);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				//cross tab chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.CrossTabChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Crosstab", "Crosstab");
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddDimension(Enums.ChartDropArea.Column);
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);

				//ppivot chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.PivotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Crosstab", "CrossTab");
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddDimension(Enums.ChartDropArea.Column);
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);

				//0 dimensions,3 measures
				//bar chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Bar2Meas0Dim", "Side by side bar chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Standard, "BarSingleH", "Horizontal side by side bar chart");
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				// Trellis with three measures uses Y, AddY and AddY, so each extra measure gets
				// its own panel zone.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "BarTrellisV", "Trellis bar chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "BarTrellisH", "Horizontal trellis bar chart");
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Stack, "BarStackVMeasure", "Stack bar chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				//DualAxis with 3 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "BarDoubleDualAxis", "Dual bar chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				_availableChartTypes.Add(chart);

				//line chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "LineTrellisV", "Trellis line chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "LineTrellisH", "Horizontal trellis line chart");
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineStackV", "Overlay line chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "LineStackH", "Horizontal overlay line chart");
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				//DualAxis with 3 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineMultiDualAxis", "Dual line chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				//area chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "AreaTrellisV", "Trellis area chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "AreaTrellisH", "Horizontal trellis area chart");
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaStackV", "Overlay area chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "AreaStackH", "Horizontal overlay area chart");
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				//DualAxis with 3 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaMultiDualAxis", "Dual area chart");
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				//ScatterPlot with 3 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Scatter", "Scatter Plot");
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.MarkSize);
				_availableChartTypes.Add(chart);

				//cross tab charts
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.CrossTabChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Scatter", "Crosstab");
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.PivotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Scatter", "CrossTab");
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);

				//1 dimensions,3 measures
				//bar chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Bar2Meas0Dim", "Side by side bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Standard, "BarSingleH", "Horizontal side by side bar chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "BarTrellisV", "Trellis bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "BarTrellisH", "Horizontal trellis bar chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Stack, "BarStackVMeasure", "Stack bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				//DualAxis with 3 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "BarDoubleDualAxis", "Dual bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				//line chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "LineTrellisV", "Trellis line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "LineTrellisH", "Horizontal trellis line chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineStackV", "Overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "LineStackH", "Horizontal overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				//DualAxis with 3 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineMultiDualAxis", "Dual line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				_availableChartTypes.Add(chart);

				//area chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "AreaTrellisV", "Trellis area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "AreaTrellisH", "Horizontal trellis area chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaStackV", "Overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "AreaStackH", "Horizontal overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				//DualAxis with 3 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaMultiDualAxis", "Dual area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				_availableChartTypes.Add(chart);

				//ScatterPlot with 3 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterSizeX", "Scatter plot split by dimension with size");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.MarkSize);
				_availableChartTypes.Add(chart);

				// Color replaces the X split, and size still carries the third measure.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterSizeColor", "Scatter plot with color and size");
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.MarkSize);
				_availableChartTypes.Add(chart);

				// Shape replaces the color of the previous entry. Header and measures stay the
				// same.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterSizeShape", "Scatter plot with shape and size");
				chart.AddDimension(Enums.ChartDropArea.MarkShape);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.MarkSize);
				_availableChartTypes.Add(chart);

				//cross tab charts
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.CrossTabChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Crosstab", "Crosstab");
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);

				// The pivot counterpart of the cross tab entry above.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.PivotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Crosstab", "CrossTab");
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);

				//2 dimensions,3 measures
				//bar chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Bar2MeasV", "Multi series bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Standard, "Bar2MeasH", "Horizontal multi series bar chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "BarTrellisV", "Trellis bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "BarTrellisH", "Horizontal trellis bar chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Stack, "BarStackVMeasure", "Stack bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				// Standard option with a color dimension and measures Y, AddY and AddY.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "BarStackedMultiV", "Trellis bar chart with color");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				//DualAxis with 3 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "BarDoubleDualAxis", "Dual bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				_availableChartTypes.Add(chart);

				//line chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "LineTrellisV", "Trellis line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "LineTrellisH", "Horizontal trellis line chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineStackV", "Overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "LineStackH", "Horizontal overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "LineStackedMultiV", "Trellis line chart with color");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				// The dual overlay line entry here lists DualY between two Y measures.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineStackedMultiDualAxes", "Dual overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				//Area chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "AreaTrellisV", "Trellis area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "AreaTrellisH", "Horizontal trellis area chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaStackV", "Overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "AreaStackH", "Horizontal overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "AreaStackedMultiV", "Trellis area chart with color");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				// The area version of the dual overlay entry above, with the same zone order.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaStackedMultiDualAxes", "Dual overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				//ScatterPlot with 3 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterSizeX", "Scatter plot split by dimension with size");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.MarkSize);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterSizeColorX", "Scatter plot split by dimension with color and size");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.MarkSize);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterSizeShapeX", "Scatter plot split by dimension with shape and size");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkShape);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.MarkSize);
				_availableChartTypes.Add(chart);

				// The only entry in this group without an X split. Its dimensions are MarkColor
				// and MarkShape.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterSizeColorShape", "Scatter plot with color, shape and size");
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddDimension(Enums.ChartDropArea.MarkShape);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.MarkSize);
				_availableChartTypes.Add(chart);

				//cross tab chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.CrossTabChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Crosstab", "Crosstab");
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddDimension(Enums.ChartDropArea.Column);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);

				//ppivot chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.PivotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Crosstab", "CrossTab");
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddDimension(Enums.ChartDropArea.Column);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);
				//3 Dims, 3 measures
				//bar chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Bar2MeasV", "Multi series bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Standard, "Bar2MeasH", "Horizontal multi series bar chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "BarTrellisV", "Trellis bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);


				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "BarTrellisH", "Horizontal trellis bar chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Stack, "BarStackVMeasure", "Stack bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "BarStackedMultiV", "Trellis bar chart with color");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				//DualAxis with 3 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.BarChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "BarDoubleDualAxis", "Dual bar chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				//line chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "LineTrellisV", "Trellis line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				// The horizontal version uses X, AddX and X. It matches the set {X, AddX} of the
				// horizontal bar trellis.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "LineTrellisH", "Horizontal trellis line chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineStackV", "Overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "LineStackH", "Horizontal overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "LineStackedMultiV", "Trellis line chart with color");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.LineChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "LineStackedMultiDualAxes", "Dual overlay line chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				//Area chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "AreaTrellisV", "Trellis area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Trellis, "AreaTrellisH", "Horizontal trellis area chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				chart.AddMeasure(Enums.ChartDropArea.AddX);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaStackV", "Overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Horizontal, Enums.StackOptions.Overlay, "AreaStackH", "Horizontal overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddDimension(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Trellis, "AreaStackedMultiV", "Trellis area chart with color");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				chart.AddMeasure(Enums.ChartDropArea.AddY);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.AreaChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Overlay, "AreaStackedMultiDualAxes", "Dual overlay area chart");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.DualY);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				_availableChartTypes.Add(chart);

				//ScatterPlot with 3 measures
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterSizeX", "Scatter plot split by dimension with size");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.MarkSize);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterSizeColorX", "Scatter plot split by dimension with color and size");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.MarkSize);
				_availableChartTypes.Add(chart);

				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterSizeShapeX", "Scatter plot split by dimension with shape and size");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkShape);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.MarkSize);
				_availableChartTypes.Add(chart);

				// Three distinct dimension zones and three distinct measure zones, the widest
				// encoding in the scatter entries.
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.ScatterPlotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "ScatterSizeColorShapeX", "Scatter plot split by dimension with color, shape and size");
				chart.AddDimension(Enums.ChartDropArea.X);
				chart.AddDimension(Enums.ChartDropArea.MarkColor);
				chart.AddDimension(Enums.ChartDropArea.MarkShape);
				chart.AddMeasure(Enums.ChartDropArea.X);
				chart.AddMeasure(Enums.ChartDropArea.Y);
				chart.AddMeasure(Enums.ChartDropArea.MarkSize);
				_availableChartTypes.Add(chart);

				//cross tab chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.CrossTabChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Crosstab", "Crosstab");
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddDimension(Enums.ChartDropArea.Column);
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);

				//ppivot chart
				chart = new VizualizationTypeBasedOnDropAreaAndOrientationAndChartType(Enums.ChartType.PivotChart, Enums.ChartDisplayAxis.Vertical, Enums.StackOptions.Standard, "Crosstab", "CrossTab");
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddDimension(Enums.ChartDropArea.Column);
				chart.AddDimension(Enums.ChartDropArea.Row);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				chart.AddMeasure(Enums.ChartDropArea.Body);
				_availableChartTypes.Add(chart);
				// From here on, the same list instance is handed out on every read.
				return _availableChartTypes;
			}
		}

		/// <summary>
		/// Filters the catalogue on exact type and counts, keeping catalogue order. For example,
		/// BarChart with 1 and 1 returns the vertical and then the horizontal single bar entries.
		/// Pie with 2 and 1 returns an empty list. The result is a new list, but its elements share
		/// zone lists with the cache.
		/// </summary>
		public static List<VizualizationTypeBasedOnDropAreaAndOrientationAndChartType> GetMatchingVizTypes( Enums.ChartType type, int dimcount, int meascount)
		{
			// Reading AvailableTypes here builds the catalogue on the first call. DimCount and
			// MeasCount count duplicate zones, so X, X and AddY counts as 3 dimensions.
			return AvailableTypes.Where(t => t.MarkType == type && t.DimCount == dimcount && t.MeasCount == meascount).ToList();
		}
		
	}
	
}
