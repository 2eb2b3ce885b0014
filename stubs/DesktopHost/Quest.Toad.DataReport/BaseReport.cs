// Stand-in for the desktop host's data report: a report that keeps one detail band per relation of its data set.
using System.Collections.Generic;
using System.Data;
using DevExpress.XtraReports.UI;

namespace Quest.Toad.DataReport
{
    public class BaseReport : XtraReport
    {
        private readonly List<DetailReportBand> detailBands = new List<DetailReportBand>();

        public IList<DetailReportBand> DetailBands
        {
            get { return detailBands; }
        }

        /// <summary>Adds a detail band for each relation of the data set that has none yet (data member "Parent.Relation").</summary>
        public void EnsureDetailBands()
        {
            DataSet dataSet = DataSource as DataSet;
            if (dataSet == null)
                return;
            foreach (DataRelation relation in dataSet.Relations)
            {
                string member = relation.ParentTable.TableName + "." + relation.RelationName;
                if (!detailBands.Exists(b => b.DataMember == member))
                    detailBands.Add(new DetailReportBand { Name = "Detail" + relation.RelationName, DataMember = member, DataSource = dataSet });
            }
        }
    }
}
