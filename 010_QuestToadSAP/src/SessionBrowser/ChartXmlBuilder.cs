/*
 * Produces chart layout XML for a swift plot with one line series per visible calculator, titled
 * with the server name and with the legend hidden. ChartXml wraps the series block from
 * SeriesSerializable into a fixed diagram template.
 */
namespace Quest.Toad.SAP.SessionBrowser
{
    public class ChartXmlBuilder
    {
        public static string ChartXml(string serverName, IStatisticDataCalculator[] cals)
        {
            string xmlStr = string.Empty;
            // {0} receives the series block and {1} the server name; every series binds its
            // argument to column x and its value to column y, so the bound data table must provide
            // both.
            xmlStr =
                string.Format("<?xml version=\"1.0\" encoding=\"utf-8\"?> \n<ChartXmlSerializer>  \n  <Chart PaletteName=\"Office\" AppearanceNameSerializable=\"Dark\" PaletteBaseColorNumber=\"1\">  \n<Diagram TypeNameSerializable=\"SwiftPlotDiagram\">  \n<AxisX VisibleInPanesSerializable=\"-1\">  \n<WorkdaysOptions />  \n<Range SideMarginsEnabled=\"true\">  \n          <ScrollingRange SideMarginsEnabled=\"true\" />  \n</Range>  \n</AxisX>  \n<AxisY VisibleInPanesSerializable=\"-1\">  \n        <WorkdaysOptions />  \n<Range SideMarginsEnabled=\"true\">  \n          <ScrollingRange SideMarginsEnabled=\"true\" />  \n      </Range>  \n  </AxisY>  \n</Diagram>  \n<Titles>  \n <Item1 Text=\"IQ Server:{1}\" Font=\"Tahoma, 12pt\" />  \n   </Titles>  \n   <Legend Visible=\"false\" />  \n {0}  \n  <SeriesTemplate>  \n   <View TypeNameSerializable=\"SwiftPlotSeriesView\">  \n    <LineStyle Thickness=\"2\" />  \n </View>  \n</SeriesTemplate>  \n </Chart>  \n</ChartXmlSerializer>", SeriesSerializable(cals), serverName);
            return xmlStr;
        }

        private static string SeriesSerializable(IStatisticDataCalculator[] cals)
        {
            string xmlStr = string.Empty;
            xmlStr += "<SeriesSerializable>  \n";
            int index = 1;
            // Hidden calculators are skipped without using up a number, so items stay consecutive
            // from 1. Example: visible A, hidden B and visible C give Item1 A and Item2 C, while
            // no visible calculators give an empty SeriesSerializable element. Each color is
            // written as R,G,B.
            for (int i = 0; i < cals.Length; i++)
            {
                IStatisticDataCalculator cal = cals[i];
                if (cal.Visible)
                {
                    xmlStr += string.Format("<Item{0} ", index);
                    xmlStr +=
                        string.Format(
                            "ShowInLegend=\"false\" Name=\"{0}\" ValueDataMembersSerializable=\"y\" ArgumentDataMember=\"x\">  \n    <View Color=\"{2},{3},{4}\" TypeNameSerializable=\"SwiftPlotSeriesView\">  \n     <LineStyle Thickness=\"2\" />  \n    </View>  \n    <TopNOptions ShowOthers=\"false\" Enabled=\"true\" />  \n   </Item{1}>  \n"
                        , cal.Caption, index, cal.ChartColor.R, cal.ChartColor.G, cal.ChartColor.B);
                    index++;
                }
            }
            xmlStr += " </SeriesSerializable>  \n";
            return xmlStr;
        }
    }
}
