// Stand-in for DevExpress XtraReports (not served): the data bindings of a control.
using System.Collections.ObjectModel;

namespace DevExpress.XtraReports.UI
{
    public partial class XRBindingCollection : Collection<XRBinding>
    {
        public XRBinding Add(string propertyName, object dataSource, string dataMember)
        {
            XRBinding binding = new XRBinding(propertyName, dataSource, dataMember);
            Add(binding);
            return binding;
        }

        public XRBinding this[string propertyName]
        {
            get
            {
                foreach (XRBinding b in this)
                    if (b.PropertyName == propertyName)
                        return b;
                return null;
            }
        }
    }
}
