/*
 * Clone helpers for the chart model's lists and collections. Each one builds a new container and
 * fills it, in source order, with clones of the source items, so changing which items the new list
 * holds does not affect the source. The overloads that take a ChartViewBase pass it on to each
 * item's Clone, and the others call the parameterless Clone. The series clones leave out
 * trend-line series. The double and string overloads copy the elements as they are, which is
 * enough because doubles are values and strings are immutable.
 */
using System.Collections.Generic;

namespace Quest.Analytics.Model
{
    using Quest.Analytics.Utils;

    public static class MirandaListChartExtensions
    {
        public static MirandaList<DropColumn> clone(this MirandaList<DropColumn> x)
        {
            MirandaList<DropColumn> listReturn = new MirandaList<DropColumn>();
            foreach (DropColumn dc in x)
            {
                listReturn.Add((DropColumn)dc.Clone());
            }

            return listReturn;
        }


        public static MirandaList<DropColumn> clone(this MirandaList<DropColumn> x, ChartViewBase Chart)
        {
            MirandaList<DropColumn> listReturn = new MirandaList<DropColumn>();
            foreach (DropColumn dc in x)
            {
                // The chart is handed to each column's Clone instead of calling the parameterless
                // form.
                listReturn.Add((DropColumn)dc.Clone(Chart));
            }

            return listReturn;
        }

        public static MirandaCollection<DropColumn, MirandaItemProperties> clone(this MirandaCollection<DropColumn, MirandaItemProperties> x, ChartViewBase Chart)
        {
            MirandaCollection<DropColumn, MirandaItemProperties> MCReturn = new MirandaCollection<DropColumn, MirandaItemProperties>();
            foreach (KeyValuePair<DropColumn, MirandaItemProperties> k in x)
            {
                // Each entry gets a new properties object filled from the source, so the copy's
                // selected, processed and position values can be changed without touching the
                // source entry.
                MirandaItemProperties properties = new MirandaItemProperties();
                properties.CopyMirandaItemProperties(k.Value);
                MCReturn.Add((DropColumn)((DropColumn)k.Key.Clone(Chart)), properties);
            }

            return MCReturn;
        }

        public static MirandaList<ChartSeries> clone(this MirandaList<ChartSeries> x)
        {
            MirandaList<ChartSeries> listReturn = new MirandaList<ChartSeries>();
            foreach (ChartSeries cs in x)
            {
                // Trend-line series are dropped, so the clone can hold fewer series than the
                // source; for example, three series of which one is a trend line give two.
                if (!cs.IS_TREND_LINE_SERIES)
                    listReturn.Add((ChartSeries)cs.Clone());
            }

            return listReturn;
        }

        public static MirandaList<ChartSeries> clone(this MirandaList<ChartSeries> x, ChartViewBase Chart)
        {
            MirandaList<ChartSeries> listReturn = new MirandaList<ChartSeries>();
            foreach (ChartSeries cs in x)
            {
                // The same trend-line filter as the parameterless overload, with the chart passed
                // to each series' Clone.
                if (!cs.IS_TREND_LINE_SERIES)
                    listReturn.Add((ChartSeries)cs.Clone(Chart));
            }

            return listReturn;
        }

        public static List<SortColumn> clone(this List<SortColumn> x, ChartViewBase Chart)
        {
            // Unlike the other overloads, this one returns a plain List rather than a MirandaList.
            List<SortColumn> listReturn = new List<SortColumn>();
            foreach (SortColumn s in x)
            {
                listReturn.Add((SortColumn)s.Clone(Chart));
            }

            return listReturn;
        }

        public static MirandaList<ChartAnnotation> clone(this MirandaList<ChartAnnotation> x)
        {
            MirandaList<ChartAnnotation> listReturn = new MirandaList<ChartAnnotation>();
            foreach (ChartAnnotation ca in x)
            {
                listReturn.Add((ChartAnnotation)ca.Clone());
            }
            return listReturn;
        }

        public static MirandaList<ChartAxis> clone(this MirandaList<ChartAxis> x)
        {
            MirandaList<ChartAxis> listReturn = new MirandaList<ChartAxis>();
            foreach (ChartAxis ca in x)
            {
                listReturn.Add((ChartAxis)ca.Clone());
            }
            return listReturn;
        }

        public static MirandaList<ReferenceLineBase> clone(this MirandaList<ReferenceLineBase> x)
        {
            MirandaList<ReferenceLineBase> listReturn = new MirandaList<ReferenceLineBase>();
            foreach (ReferenceLineBase r in x)
            {
                listReturn.Add((ReferenceLineBase)r.Clone());
            }

            return listReturn;
        }

        public static MirandaList<double> clone(this MirandaList<double> x)
        {
            MirandaList<double> listDReturn = new MirandaList<double>();
            foreach (double v in x)
            {
                // Doubles are values, so copying them gives a list that is fully independent of
                // the source.
                listDReturn.Add(v);
            }
            return listDReturn;
        }

        public static MirandaList<string> clone(this MirandaList<string> x)
        {
            MirandaList<string> listSReturn = new MirandaList<string>();
            foreach (string v in x)
            {
                // Strings are immutable, so sharing the references is enough;
                // MirandaCollectionExensions.Clone uses this overload for its dictionary values.
                listSReturn.Add(v);
            }
            return listSReturn;
        }
    }
}
