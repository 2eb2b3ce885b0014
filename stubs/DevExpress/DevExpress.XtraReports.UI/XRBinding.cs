// Stand-in for DevExpress XtraReports (not served): a control property bound to a data member.
namespace DevExpress.XtraReports.UI
{
    public partial class XRBinding
    {
        public XRBinding(string propertyName, object dataSource, string dataMember)
        {
            PropertyName = propertyName;
            DataSource = dataSource;
            DataMember = dataMember;
        }

        public string PropertyName { get; private set; }
        public object DataSource { get; private set; }
        public string DataMember { get; private set; }
    }
}
