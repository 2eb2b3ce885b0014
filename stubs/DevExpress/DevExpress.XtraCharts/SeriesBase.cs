// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using DevExpress.Utils;

namespace DevExpress.XtraCharts
{
    /// <summary>What every series (and a chart's series template) has: its view, label and data members.</summary>
    public partial class SeriesBase
    {
        public SeriesViewBase View { get; set; }
        public SeriesLabelBase Label { get; set; }
        public ScaleType ArgumentScaleType { get; set; }
        public ScaleType ValueScaleType { get; set; }
        public string ArgumentDataMember { get; set; }
        public ValueDataMemberCollection ValueDataMembers { get; } = new ValueDataMemberCollection();
        public string ValueDataMembersSerializable
        {
            get { return string.Join(";", ValueDataMembers.ToArray()); }
            set { ValueDataMembers.Clear(); if (!string.IsNullOrEmpty(value)) ValueDataMembers.AddRange(value.Split(';')); }
        }
        public DefaultBoolean LabelsVisibility { get; set; }
        public string LegendTextPattern { get; set; }
        public string CrosshairLabelPattern { get; set; }
        public SortingMode SeriesPointsSorting { get; set; }
    }
}
