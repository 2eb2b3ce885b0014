/*
 * Keeps one process-wide list of chart definitions and persists it as an XML file. Each definition
 * is a ChartData with a name, a section and an XML chart layout. The list loads lazily: the first
 * read of SessionItems deserializes the file, or, if the file is absent, creates the settings
 * directory, fills the list with sixteen built-in charts and writes them out. The update, rename,
 * add and remove methods edit the shared list in place and then rewrite the whole file through
 * Save. Those methods use the field directly, so SessionItems must be read once before any of them
 * runs.
 */
using System;
using System.Collections;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.SessionBrowser
{
	/// <summary>
	/// Being static, one list and one settings file serve the whole process; every caller sees and
	/// changes the same entries.
	/// </summary>
	public static class SessionBrowserStorage
	{
		/// <summary>
		/// The directory InitalizeEmptyStorage creates when it is missing. Its relative path is the
		/// parent of the file path below, so once it exists Save can create the file inside it.
		/// </summary>
		private static readonly DirectoryInfo _settingsDir = new DirectoryInfo(Global.ResolveAppDataPath(@"Plugins\SAP"));
		/// <summary>
		/// The file that Save overwrites and ReadChartData loads. Whether it exists is the only
		/// test that chooses between loading saved charts and building the defaults. Deleting it
		/// brings the built-in set back in a process that has not yet loaded the list.
		/// </summary>
		private static readonly FileInfo _settingsFile = new FileInfo(Global.ResolveAppDataPath(@"Plugins\SAP\SessionCharts.xml"));

		/// <summary>
		/// The in-memory list of ChartData shared by every method, null until the first
		/// SessionItems read. Entries are identified by section plus a case-insensitive name, and
		/// nothing here prevents two entries from sharing both.
		/// </summary>
		[ XmlElement( Type = typeof( ChartData ) ) ]
		private static ArrayList _list;

		/// <summary>
		/// Returns the live list, not a copy. Entries a caller adds, removes or edits through it
		/// change the shared state at once, but they reach the file only when a later update, add
		/// or remove call runs Save.
		/// </summary>
		public static ArrayList SessionItems
		{
			get
			{
				// Null means nothing has been loaded yet. ReadChartData either deserializes the
				// file or builds the defaults, and both paths assign _list. If deserialization
				// throws, the exception leaves this getter with _list still null, so the next read
				// tries again.
				if( _list == null )
				{
					ReadChartData();
				}

				return _list;
			}
		}

		/// <summary>
		/// Builds the default chart set and writes it to disk. It is reached from ReadChartData
		/// only when the settings file does not exist, and its final Save is what creates that file
		/// on first use.
		/// </summary>
		private static void InitalizeEmptyStorage()
		{
			// Save opens the file with a StreamWriter, which does not create missing folders, so
			// the directory has to exist before the Save call at the end.
			if(!_settingsDir.Exists)
			{
				_settingsDir.Create();
			}

			// On the path from ReadChartData the field is still null here, so this creates the
			// list and the Clear below has nothing to remove.
			if(_list == null)
			{
				_list = new ArrayList();
			}

			// Clearing first means a call with an already populated list replaces its contents
			// with the defaults instead of appending a second copy.
			_list.Clear();

			// Each default chart stores a complete serialized layout in ChartXml. This one has no
			// value column: SummaryFunction COUNT() counts the bound rows for each Login argument
			// on the X axis, so a login with three rows shows a bar of 3.
			_list.Add(new ChartData
			{
				Name = "Total connections per session",
				Section = ChartData.ChartDataType.Session,
				ChartXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                " <ChartXmlSerializer version=\"10.2.3.0\">"+
                 "<Chart>"+
                    "<Diagram TypeNameSerializable=\"XYDiagram\">"+
                      "<AxisX VisibleInPanesSerializable=\"-1\">"+
                        "<WorkdaysOptions />"+
                        "<Range SideMarginsEnabled=\"true\">"+
                            "<ScrollingRange SideMarginsEnabled=\"true\" />"+
                        "</Range>"+
                        "<Title Text=\"Session\" Visible=\"true\" />"+
                      "</AxisX>"+
                      "<AxisY VisibleInPanesSerializable=\"-1\">"+
                        "<WorkdaysOptions />"+
                        "<Range SideMarginsEnabled=\"true\">"+
                            "<ScrollingRange SideMarginsEnabled=\"true\" />"+
                        "</Range>"+
                        "<Title Text=\"Number of Connections\" Visible=\"true\" />"+
                      "</AxisY>"+
                    "</Diagram>"+
                    "<SeriesSerializable>"+
                      "<Item1 SummaryFunction=\"COUNT()\" Name=\"Series 1\" ArgumentDataMember=\"Login\">"+
                        "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />"+
                      "</Item1>"+
                    "</SeriesSerializable>"+
                    "<Titles>"+
                      "<Item1 Text=\"Total connections per session\" Font=\"Tahoma, 12pt\" TextColor=\"Black\" />"+
                    "</Titles>"+
                    "<SeriesTemplate>"+
                      "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />"+
                    "</SeriesTemplate>"+
                    "<Legend Visible=\"false\" />"+
                  "</Chart>"+
                 "</ChartXmlSerializer>"
			});

			// Same layout as the previous chart, but with a SUM([SecondsConnected]) summary, so
			// the rows for one Login add up: rows of 120 and 30 seconds give a single bar of 150.
			// TopNOptions is enabled with ShowOthers false, so points outside the top set are
			// dropped rather than merged into an extra bar.
			_list.Add(new ChartData
			{
				Name = "Top 5 Sessions by Seconds Connected",
				Section = ChartData.ChartDataType.Session,
				ChartXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                " <ChartXmlSerializer version=\"10.2.3.0\">" +
                 "<Chart>" +
                    "<Diagram TypeNameSerializable=\"XYDiagram\">" +
                      "<AxisX VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"Session\" Visible=\"true\" />" +
                      "</AxisX>" +
                      "<AxisY VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"Seconds\" Visible=\"true\" />" +
                      "</AxisY>" +
                    "</Diagram>" +
                    "<SeriesSerializable>" +
                      "<Item1 SummaryFunction=\"SUM([SecondsConnected])\" Name=\"Series 1\" ArgumentDataMember=\"Login\">" +
                        "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                        "<TopNOptions ShowOthers=\"false\" Enabled=\"true\" />" +
                      "</Item1>" +
                    "</SeriesSerializable>" +
                    "<Titles>" +
                      "<Item1 Text=\"Top 5 sessions by total seconds connected\" Font=\"Tahoma, 12pt\" TextColor=\"Black\" />" +
                    "</Titles>" +
                    "<SeriesTemplate>" +
                      "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                    "</SeriesTemplate>" +
                    "<Legend Visible=\"false\" />" +
                  "</Chart>" +
                 "</ChartXmlSerializer>"
			});
			// Built like the previous chart, except that the summed column is SecondsWaiting and
			// the Y axis title sets its text colour explicitly.
			_list.Add(new ChartData
			{
				Name = "Top 5 Sessions by Seconds Waiting",
				Section = ChartData.ChartDataType.Session,
				ChartXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                " <ChartXmlSerializer version=\"10.2.3.0\">" +
                 "<Chart>" +
                    "<Diagram TypeNameSerializable=\"XYDiagram\">" +
                      "<AxisX VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"Session\" Visible=\"true\" />" +
                      "</AxisX>" +
                      "<AxisY VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title TextColor=\"Black\" Text=\"Seconds\" Visible=\"true\" />" +
                      "</AxisY>" +
                    "</Diagram>" +
                    "<SeriesSerializable>" +
                      "<Item1 SummaryFunction=\"SUM([SecondsWaiting])\" Name=\"Series 1\" ArgumentDataMember=\"Login\">" +
                        "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                        "<TopNOptions ShowOthers=\"false\" Enabled=\"true\" />" +
                      "</Item1>" +
                    "</SeriesSerializable>" +
                    "<Titles>" +
                      "<Item1 Text=\"Top 5 sessions by seconds waiting\" Font=\"Tahoma, 12pt\" TextColor=\"Black\" />" +
                    "</Titles>" +
                    "<SeriesTemplate>" +
                      "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                    "</SeriesTemplate>" +
                    "<Legend Visible=\"false\" />" +
                  "</Chart>" +
                 "</ChartXmlSerializer>"
			});

			// Unlike the summed charts, this series takes its Y value straight from the CPUTime
			// column, with SPID as the argument. Points are sorted descending on their first value
			// (Value_1) and the top-N option is on, so the largest CPU times lead the chart.
			_list.Add(new ChartData
			{
				Name = "Top 5 SPIDs by CPU Time",
				Section = ChartData.ChartDataType.Session,
				ChartXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                " <ChartXmlSerializer version=\"10.2.3.0\">" +
                 "<Chart>" +
                    "<Diagram TypeNameSerializable=\"XYDiagram\">" +
                      "<AxisX VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title TextColor=\"Black\" Text=\"SPID\" Visible=\"true\" />" +
                      "</AxisX>" +
                      "<AxisY VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title TextColor=\"Black\" Text=\"Seconds\" Visible=\"true\" />" +
                      "</AxisY>" +
                    "</Diagram>" +
                    "<SeriesSerializable>" +
                      "<Item1 ShowInLegend=\"false\" SeriesPointsSorting=\"Descending\" SeriesPointsSortingKey=\"Value_1\" Name=\"Series 1\" ValueDataMembersSerializable=\"CPUTime\" ArgumentDataMember=\"SPID\">" +
                        "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                        "<TopNOptions ShowOthers=\"false\" Enabled=\"true\" />" +
                      "</Item1>" +
                    "</SeriesSerializable>" +
                    "<Titles>" +
                      "<Item1 Text=\"Top 5 SPIDs by CPU Time\" Font=\"Tahoma, 12pt\" />" +
                    "</Titles>" +
                    "<SeriesTemplate>" +
                      "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                    "</SeriesTemplate>" +
                    "<Legend Visible=\"false\" />" +
                  "</Chart>" +
                 "</ChartXmlSerializer>"
			});


			// Same value-column pattern as the CPU chart, but grouped by Login instead of SPID and
			// plotting LogicalReads. The Session charts that follow repeat this shape, changing
			// the value column and the axis and chart titles.
			_list.Add(new ChartData
			{
				Name = "Top 5 Sessions by Logical Reads",
				Section = ChartData.ChartDataType.Session,
				ChartXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                " <ChartXmlSerializer version=\"10.2.3.0\">" +
                 "<Chart>" +
                    "<Diagram TypeNameSerializable=\"XYDiagram\">" +
                      "<AxisX VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"Session\" Visible=\"true\" />" +
                      "</AxisX>" +
                      "<AxisY VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"Logical Reads\" Visible=\"true\" />" +
                      "</AxisY>" +
                    "</Diagram>" +
                    "<SeriesSerializable>" +
                      "<Item1 ShowInLegend=\"false\" SeriesPointsSorting=\"Descending\" SeriesPointsSortingKey=\"Value_1\" Name=\"Series 1\" ValueDataMembersSerializable=\"LogicalReads\" ArgumentDataMember=\"Login\">" +
                        "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                        "<TopNOptions ShowOthers=\"false\" Enabled=\"true\" />" +
                      "</Item1>" +
                    "</SeriesSerializable>" +
                    "<Titles>" +
                      "<Item1 Text=\"Top 5 Sessions by Logical Reads\" Font=\"Tahoma, 12pt\" />" +
                    "</Titles>" +
                    "<SeriesTemplate>" +
                      "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                    "</SeriesTemplate>" +
                    "<Legend Visible=\"false\" />" +
                  "</Chart>" +
                 "</ChartXmlSerializer>"
			});

			// Plots the PhysicalReads column per Login, sorted descending, with the top-N option
			// enabled.
			_list.Add(new ChartData
			{
				Name = "Top 5 Sessions by Physical Reads",
				Section = ChartData.ChartDataType.Session,
				ChartXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                " <ChartXmlSerializer version=\"10.2.3.0\">" +
                 "<Chart>" +
                    "<Diagram TypeNameSerializable=\"XYDiagram\">" +
                      "<AxisX VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"Session\" Visible=\"true\" />" +
                      "</AxisX>" +
                      "<AxisY VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"Physical Reads\" Visible=\"true\" />" +
                      "</AxisY>" +
                    "</Diagram>" +
                    "<SeriesSerializable>" +
                      "<Item1 ShowInLegend=\"false\" SeriesPointsSorting=\"Descending\" SeriesPointsSortingKey=\"Value_1\" Name=\"Series 1\" ValueDataMembersSerializable=\"PhysicalReads\" ArgumentDataMember=\"Login\">" +
                        "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                        "<TopNOptions ShowOthers=\"false\" Enabled=\"true\" />" +
                      "</Item1>" +
                    "</SeriesSerializable>" +
                    "<Titles>" +
                      "<Item1 Text=\"Top 5 Sessions by Physical Reads\" Font=\"Tahoma, 12pt\" />" +
                    "</Titles>" +
                    "<SeriesTemplate>" +
                      "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                    "</SeriesTemplate>" +
                    "<Legend Visible=\"false\" />" +
                  "</Chart>" +
                 "</ChartXmlSerializer>"
			});

			// Plots PhysicalWrites per Login. The ChartData Name and the title text inside
			// ChartXml are separate strings, so renaming the entry through UpdateChartName leaves
			// the title drawn on the chart unchanged.
			_list.Add(new ChartData
			{
				Name = "Top 5 Sessions by Physical Writes",
				Section = ChartData.ChartDataType.Session,
				ChartXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                " <ChartXmlSerializer version=\"10.2.3.0\">" +
                 "<Chart>" +
                    "<Diagram TypeNameSerializable=\"XYDiagram\">" +
                      "<AxisX VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"Session\" Visible=\"true\" />" +
                      "</AxisX>" +
                      "<AxisY VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"Physical Writes\" Visible=\"true\" />" +
                      "</AxisY>" +
                    "</Diagram>" +
                    "<SeriesSerializable>" +
                      "<Item1 ShowInLegend=\"false\" SeriesPointsSorting=\"Descending\" SeriesPointsSortingKey=\"Value_1\" Name=\"Series 1\" ValueDataMembersSerializable=\"PhysicalWrites\" ArgumentDataMember=\"Login\">" +
                        "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                        "<TopNOptions ShowOthers=\"false\" Enabled=\"true\" />" +
                      "</Item1>" +
                    "</SeriesSerializable>" +
                    "<Titles>" +
                      "<Item1 Text=\"Top 5 Sessions by Physical Writes\" Font=\"Tahoma, 12pt\" />" +
                    "</Titles>" +
                    "<SeriesTemplate>" +
                      "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                    "</SeriesTemplate>" +
                    "<Legend Visible=\"false\" />" +
                  "</Chart>" +
                 "</ChartXmlSerializer>"
			});

			// Plots LocksHeld per Login in the Session section. It stays separate from the Locks
			// section entry at the end, because name lookups in this class also compare the
			// section.
			_list.Add(new ChartData
			{
				Name = "Top 5 Sessions by Locks Held",
				Section = ChartData.ChartDataType.Session,
				ChartXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                " <ChartXmlSerializer version=\"10.2.3.0\">" +
                 "<Chart>" +
                    "<Diagram TypeNameSerializable=\"XYDiagram\">" +
                      "<AxisX VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"Session\" Visible=\"true\" />" +
                      "</AxisX>" +
                      "<AxisY VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"Locks Held\" Visible=\"true\" />" +
                      "</AxisY>" +
                    "</Diagram>" +
                    "<SeriesSerializable>" +
                      "<Item1 ShowInLegend=\"false\" SeriesPointsSorting=\"Descending\" SeriesPointsSortingKey=\"Value_1\" Name=\"Series 1\" ValueDataMembersSerializable=\"LocksHeld\" ArgumentDataMember=\"Login\">" +
                        "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                        "<TopNOptions ShowOthers=\"false\" Enabled=\"true\" />" +
                      "</Item1>" +
                    "</SeriesSerializable>" +
                    "<Titles>" +
                      "<Item1 Text=\"Top 5 Sessions by Locks Held\" Font=\"Tahoma, 12pt\" />" +
                    "</Titles>" +
                    "<SeriesTemplate>" +
                      "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                    "</SeriesTemplate>" +
                    "<Legend Visible=\"false\" />" +
                  "</Chart>" +
                 "</ChartXmlSerializer>"

			});

			// Plots TableAccesses per Login; unlike most of its neighbours, this layout has no
			// Legend element.
			_list.Add(new ChartData
			{
				Name = "Top 5 Sessions by Table Access",
				Section = ChartData.ChartDataType.Session,
				ChartXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                " <ChartXmlSerializer version=\"10.2.3.0\">" +
                 "<Chart>" +
                    "<Diagram TypeNameSerializable=\"XYDiagram\">" +
                      "<AxisX VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"Session\" Visible=\"true\" />" +
                      "</AxisX>" +
                      "<AxisY VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"Table Accesses\" Visible=\"true\" />" +
                      "</AxisY>" +
                    "</Diagram>" +
                    "<SeriesSerializable>" +
                      "<Item1 ShowInLegend=\"false\" SeriesPointsSorting=\"Descending\" SeriesPointsSortingKey=\"Value_1\" Name=\"Series 1\" ValueDataMembersSerializable=\"TableAccesses\" ArgumentDataMember=\"Login\">" +
                        "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                        "<TopNOptions ShowOthers=\"false\" Enabled=\"true\" />" +
                      "</Item1>" +
                    "</SeriesSerializable>" +
                    "<Titles>" +
                      "<Item1 Text=\"Top 5 Sessions by Table Access\" Font=\"Tahoma, 12pt\" />" +
                    "</Titles>" +
                    "<SeriesTemplate>" +
                      "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                    "</SeriesTemplate>" +
                  "</Chart>" +
                 "</ChartXmlSerializer>"
			});

			// First of the SQL section charts, with SPID on the X axis and the CpuTime column as
			// the value. Update, rename and remove all require the section to match as well as the
			// name, so a call passing ChartData.ChartDataType.Session never touches the entries
			// here.
			_list.Add(new ChartData
			{
				Name = "Top 5 SQL by CPU Time",
				Section = ChartData.ChartDataType.SQL,
				ChartXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"+
                " <ChartXmlSerializer version=\"10.2.3.0\">"+
                " <Chart>" +
                    "<Diagram TypeNameSerializable=\"XYDiagram\">"+
                      "<AxisX VisibleInPanesSerializable=\"-1\">"+
                        "<WorkdaysOptions />"+
                        "<Range SideMarginsEnabled=\"true\">"+
                            "<ScrollingRange SideMarginsEnabled=\"true\" />"+
                        "</Range>"+
                        "<Title Text=\"SPID\" Visible=\"true\" />"+
                      "</AxisX>"+
                      "<AxisY VisibleInPanesSerializable=\"-1\">"+
                        "<WorkdaysOptions />"+
                        "<Range SideMarginsEnabled=\"true\">"+
                            "<ScrollingRange SideMarginsEnabled=\"true\" />"+
                        "</Range>"+
                        "<Title Text=\"Seconds\" Visible=\"true\" />"+
                      "</AxisY>"+
                    "</Diagram>"+
                    "<SeriesSerializable>"+
                      "<Item1 ShowInLegend=\"false\" SeriesPointsSorting=\"Descending\" SeriesPointsSortingKey=\"Value_1\" Name=\"Series 1\" ValueDataMembersSerializable=\"CpuTime\" ArgumentDataMember=\"SPID\">"+
                        "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />"+
                        "<TopNOptions ShowOthers=\"false\" Enabled=\"true\" />"+
                      "</Item1>"+
                    "</SeriesSerializable>"+
                    "<Titles>"+
                      "<Item1 Text=\"Top 5 SQL by CPU Time\" Font=\"Tahoma, 12pt\" />"+
                    "</Titles>"+
                    "<SeriesTemplate>"+
                      "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />"+
                    "</SeriesTemplate>" +
                    "<Legend Visible=\"false\" />" +
                  "</Chart>"+
                 "</ChartXmlSerializer>"
			});

			// Plots WaitTime per SPID in the SQL section; like the Table Access chart, it has no
			// Legend element.
			_list.Add(new ChartData
			{
				Name = "Top 5 SQL by Wait Time",
				Section = ChartData.ChartDataType.SQL,
				ChartXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                " <ChartXmlSerializer version=\"10.2.3.0\">" +
                " <Chart>" +
                    "<Diagram TypeNameSerializable=\"XYDiagram\">" +
                      "<AxisX VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"SPID\" Visible=\"true\" />" +
                      "</AxisX>" +
                      "<AxisY VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"Seconds\" Visible=\"true\" />" +
                      "</AxisY>" +
                    "</Diagram>" +
                    "<SeriesSerializable>" +
                      "<Item1 ShowInLegend=\"false\" SeriesPointsSorting=\"Descending\" SeriesPointsSortingKey=\"Value_1\" Name=\"Series 1\" ValueDataMembersSerializable=\"WaitTime\" ArgumentDataMember=\"SPID\">" +
                        "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                        "<TopNOptions ShowOthers=\"false\" Enabled=\"true\" />" +
                      "</Item1>" +
                    "</SeriesSerializable>" +
                    "<Titles>" +
                      "<Item1 Text=\"Top 5 SQL by wait time\" Font=\"Tahoma, 12pt\" />" +
                    "</Titles>" +
                    "<SeriesTemplate>" +
                      "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                    "</SeriesTemplate>" +
                  "</Chart>" +
                 "</ChartXmlSerializer>"
			});

			// Plots the MemUsageKB column per SPID with the Y axis titled Kilobytes. The layout
			// applies no scaling, so values appear exactly as the bound column holds them.
			_list.Add(new ChartData
			{
				Name = "Top 5 SQL by Memory Usage",
				Section = ChartData.ChartDataType.SQL,
				ChartXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                " <ChartXmlSerializer version=\"10.2.3.0\">" +
                " <Chart>" +
                    "<Diagram TypeNameSerializable=\"XYDiagram\">" +
                      "<AxisX VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"SPID\" Visible=\"true\" />" +
                      "</AxisX>" +
                      "<AxisY VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"Kilobytes\" Visible=\"true\" />" +
                      "</AxisY>" +
                    "</Diagram>" +
                    "<SeriesSerializable>" +
                      "<Item1 ShowInLegend=\"false\" SeriesPointsSorting=\"Descending\" SeriesPointsSortingKey=\"Value_1\" Name=\"Series 1\" ValueDataMembersSerializable=\"MemUsageKB\" ArgumentDataMember=\"SPID\">" +
                        "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                        "<TopNOptions ShowOthers=\"false\" Enabled=\"true\" />" +
                      "</Item1>" +
                    "</SeriesSerializable>" +
                    "<Titles>" +
                      "<Item1 Text=\"Top 5 SQL by memory usage\" Font=\"Tahoma, 12pt\" />" +
                    "</Titles>" +
                    "<SeriesTemplate>" +
                      "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                    "</SeriesTemplate>" +
                    "<Legend Visible=\"false\" />" +
                  "</Chart>" +
                 "</ChartXmlSerializer>"
			});

			// Plots PhysicalReads per SPID. A Session chart uses the same column name grouped by
			// Login, and the two entries stay distinct because both their Name and their Section
			// differ.
			_list.Add(new ChartData
			{
				Name = "Top 5 SQL by Physical Reads",
				Section = ChartData.ChartDataType.SQL,
				ChartXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                " <ChartXmlSerializer version=\"10.2.3.0\">" +
                " <Chart>" +
                    "<Diagram TypeNameSerializable=\"XYDiagram\">" +
                      "<AxisX VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"SPID\" Visible=\"true\" />" +
                      "</AxisX>" +
                      "<AxisY VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"Physical Reads\" Visible=\"true\" />" +
                      "</AxisY>" +
                    "</Diagram>" +
                    "<SeriesSerializable>" +
                      "<Item1 ShowInLegend=\"false\" SeriesPointsSorting=\"Descending\" SeriesPointsSortingKey=\"Value_1\" Name=\"Series 1\" ValueDataMembersSerializable=\"PhysicalReads\" ArgumentDataMember=\"SPID\">" +
                        "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                        "<TopNOptions ShowOthers=\"false\" Enabled=\"true\" />" +
                      "</Item1>" +
                    "</SeriesSerializable>" +
                    "<Titles>" +
                        "<Item1 Text=\"Top 5 SQL by physical reads\" Font=\"Tahoma, 12pt\" />" +
                    "</Titles>" +
                    "<SeriesTemplate>" +
                      "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                    "</SeriesTemplate>" +
                    "<Legend Visible=\"false\" />" +
                  "</Chart>" +
                 "</ChartXmlSerializer>"
			});

			// The Waits charts add a DataFilters entry so that only rows whose Description1 column
			// matches the given text feed the series. This one then takes MAX([WaitTime]) per
			// SPID, so a SPID whose filtered rows hold 4 and 9 seconds shows 9. The &#xD;&#xA; in
			// the title is an XML character reference for carriage return plus line feed, which
			// breaks the title over two lines.
			_list.Add(new ChartData
			{
				Name = "Top 5 SPIDs waiting for a disk read to complete",
				Section = ChartData.ChartDataType.Waits,
				ChartXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                " <ChartXmlSerializer version=\"10.2.3.0\">" +
                " <Chart>" +
                    "<Diagram TypeNameSerializable=\"XYDiagram\">" +
                      "<AxisX VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"SPID\" Visible=\"true\" />" +
                      "</AxisX>" +
                      "<AxisY VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"Seconds\" Visible=\"true\" />" +
                      "</AxisY>" +
                    "</Diagram>" +
                    "<SeriesSerializable>" +
                      "<Item1 ShowInLegend=\"false\" SummaryFunction=\"MAX([WaitTime])\" Name=\"Series 1\" ArgumentDataMember=\"SPID\">" +
                        "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                        "<TopNOptions ShowOthers=\"false\" Enabled=\"true\" />" +
                        "<DataFilters>" +
                          "<Item1 ValueSerializable=\"waiting for a disk read to complete\" ColumnName=\"Description1\" />" +
                        "</DataFilters>" +
                      "</Item1>" +
                    "</SeriesSerializable>" +
                    "<Titles>" +
                        "<Item1 Text=\"Top 5 SPIDs waiting &#xD;&#xA;for a disk read to complete\" Font=\"Tahoma, 12pt\" />" +
                    "</Titles>" +
                    "<SeriesTemplate>" +
                      "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                    "</SeriesTemplate>" +
                    "<Legend Visible=\"false\" />" +
                  "</Chart>" +
                 "</ChartXmlSerializer>"
			});

			// Same filter pattern with the disk-write description, but the series reads WaitTime
			// directly as its value member instead of taking a MAX summary per SPID.
			_list.Add(new ChartData
			{
				Name = "Top 5 SPIDs waiting for a disk write to complete",
				Section = ChartData.ChartDataType.Waits,
				ChartXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" +
                " <ChartXmlSerializer version=\"10.2.3.0\">" +
                " <Chart>" +
                    "<Diagram TypeNameSerializable=\"XYDiagram\">" +
                      "<AxisX VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"SPID\" Visible=\"true\" />" +
                      "</AxisX>" +
                      "<AxisY VisibleInPanesSerializable=\"-1\">" +
                        "<WorkdaysOptions />" +
                        "<Range SideMarginsEnabled=\"true\">" +
                            "<ScrollingRange SideMarginsEnabled=\"true\" />" +
                        "</Range>" +
                        "<Title Text=\"Seconds\" Visible=\"true\" />" +
                      "</AxisY>" +
                    "</Diagram>" +
                    "<SeriesSerializable>" +
                      "<Item1 ShowInLegend=\"false\" Name=\"Series 1\" ValueDataMembersSerializable=\"WaitTime\" ArgumentDataMember=\"SPID\">" +
                        "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                        "<TopNOptions ShowOthers=\"false\" Enabled=\"true\" />" +
                        "<DataFilters>" +
                          "<Item1 ValueSerializable=\"waiting for a disk write to complete\" ColumnName=\"Description1\" />" +
                        "</DataFilters>" +
                      "</Item1>" +
                    "</SeriesSerializable>" +
                    "<Titles>" +
                        "<Item1 Text=\"Top 5 SPIDs&#xD;&#xA;waiting for a disk write to complete\" Font=\"Tahoma, 12pt\" />" +
                    "</Titles>" +
                    "<SeriesTemplate>" +
                      "<Label LineVisible=\"true\" TextOrientation=\"Horizontal\" TypeNameSerializable=\"SideBySideBarSeriesLabel\" />" +
                    "</SeriesTemplate>" +
                    "<Legend Visible=\"false\" />" +
                  "</Chart>" +
                 "</ChartXmlSerializer>"
			});

			// The only default without a layout, so its ChartXml keeps whatever value ChartData
			// starts with. Charts created through AddChart are in the same state until
			// UpdateChartData stores a layout for them.
			_list.Add( new ChartData
			{
				Name = "Top 5 Locks by Wait Time",
				Section = ChartData.ChartDataType.Locks
			} );

			// Writing the defaults at once creates the settings file, so later loads read the file
			// instead of rebuilding this set.
			Save();
		}

		/// <summary>
		/// Replaces the stored layout of every entry whose name matches chartName ignoring case and
		/// whose section equals section. For example, (SQL, "top 5 sql by cpu time") updates the
		/// built-in "Top 5 SQL by CPU Time". With no match nothing changes, yet the file is still
		/// rewritten.
		/// </summary>
		public static void UpdateChartData(ChartData.ChartDataType section, string chartName, string chartXml)
		{
			// Enumerates _list directly, so the list must already have been loaded through
			// SessionItems; if _list is still null, the foreach throws NullReferenceException.
			foreach(ChartData item in _list)
			{
				// Both the name and the section must match. The loop does not stop at the first
				// hit, so duplicate entries all receive the new layout.
				if(item.Name.Equals(chartName, StringComparison.InvariantCultureIgnoreCase))
				{
					if(item.Section.Equals(section))
					{
						item.ChartXml = chartXml;
					}
				}
			}

			// Save writes the whole list, not only the entry that changed.
			Save();
		}

		/// <summary>
		/// Renames every entry in the section whose name equals oldName ignoring case. A null or
		/// empty newName renames nothing, but the file is still saved. The new name is not checked
		/// against existing names, so a rename can produce two entries that later calls treat as
		/// one.
		/// </summary>
		public static void UpdateChartName(ChartData.ChartDataType section, string oldName, string newName)
		{
			foreach(ChartData item in _list)
			{
				// The newName test comes first and short-circuits the condition, so with an empty
				// newName item.Name is never compared and no entry changes.
				if(!string.IsNullOrEmpty(newName) && item.Name.Equals(oldName, StringComparison.InvariantCultureIgnoreCase))
				{
					if(item.Section.Equals(section))
					{
						item.Name = newName;
					}
				}
			}

			// Rewrites the file even when no entry was renamed.
			Save();
		}

		/// <summary>
		/// Appends an entry holding only a section and a name. Its ChartXml stays unset until
		/// UpdateChartData is called with the same section and name.
		/// </summary>
		public static void AddChart(ChartData.ChartDataType section, string chartName)
		{
			// A null or empty name returns before touching the list or the file, so nothing is
			// saved in that case.
			if(string.IsNullOrEmpty(chartName))
			{
				return;
			}

			// There is no duplicate check. Adding a name that already exists in the section gives
			// two entries, and later update, rename and remove calls act on both.
			_list.Add(new ChartData
			{
				Section = section,
				Name = chartName
			});

			// Runs only after a non-empty name has been appended, so every save from this method
			// reflects a real change.
			Save();
		}

		/// <summary>
		/// Deletes every entry matching the section and a case-insensitive name. With no match the
		/// list is unchanged, but the file is still rewritten.
		/// </summary>
		public static void RemoveChart(ChartData.ChartDataType section, string chartName)
		{
			// Entries are removed inside the loop, and an ArrayList enumerator throws
			// InvalidOperationException once its list is modified. For that reason the loop walks
			// IterIsolate over _list rather than _list itself.
			foreach(ChartData item in new Toad.Util.Iterators.IterIsolate(_list))
			{
				if(item.Name.Equals(chartName, StringComparison.InvariantCultureIgnoreCase))
				{
					if(item.Section.Equals(section))
					{
						// ArrayList.Remove deletes the first element that Equals reports as equal
						// to item, and it does nothing when there is none.
						_list.Remove(item);
					}
				}
			}

			// Saves after all matching entries are gone, so the file never holds a partly removed
			// set from this call.
			Save();
		}

		/// <summary>
		/// Serializes the entire list over the settings file. Because ArrayList holds plain
		/// objects, the serializer is given ChartData as an extra type; without it, serializing a
		/// ChartData element throws InvalidOperationException. ReadChartData builds its serializer
		/// the same way, and the two must stay in step or saved files will not load.
		/// </summary>
		private static void Save()
		{
			XmlSerializer xml = new XmlSerializer( typeof( ArrayList ), new Type[] { typeof( ChartData ) } );
			// A StreamWriter opened on a path overwrites an existing file from its start and
			// writes UTF-8, so each save fully replaces the previous contents.
			StreamWriter writer = new StreamWriter( _settingsFile.FullName );

			// For an ArrayList root, XmlSerializer writes each element with an xsi:type attribute
			// naming its runtime type. That attribute is what lets ReadChartData rebuild ChartData
			// objects rather than bare objects.
			xml.Serialize(writer, _list);
			writer.Close();
		}

		/// <summary>
		/// Fills _list and is called only from the SessionItems getter while _list is null. A
		/// missing file sends control to InitalizeEmptyStorage, which builds, assigns and saves the
		/// defaults; the early return then skips reading back the file just written.
		/// </summary>
		private static void ReadChartData()
		{
			// FileInfo caches its state after the first query, but this check runs at most once
			// per load, so the cached value matches the file system at that moment.
			if(!_settingsFile.Exists)
			{
				InitalizeEmptyStorage();
				return;
			}

			// Must use the same root type and extra types as Save, or elements written with
			// xsi:type ChartData cannot be resolved.
			XmlSerializer xml = new XmlSerializer( typeof( ArrayList ), new Type[] { typeof( ChartData ) } );
			// FileMode.Open throws FileNotFoundException if the file disappears after the
			// existence check. The using block closes the stream even when Deserialize throws.
			using(FileStream reader = new FileStream(_settingsFile.FullName, FileMode.Open))
			{
				// The loaded list replaces the defaults entirely. A saved file with only some
				// charts loads with just those, and built-in charts that were removed do not come
				// back. A file that is not a valid serialized ArrayList makes Deserialize throw
				// InvalidOperationException, which leaves _list null.
				_list = (ArrayList)xml.Deserialize( reader );
			}
		}
	}
}
