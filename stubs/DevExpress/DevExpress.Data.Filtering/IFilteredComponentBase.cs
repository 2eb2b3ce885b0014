// Stand-in for DevExpress.Data (not served): a component whose rows a filter condition selects.
using System;

namespace DevExpress.Data.Filtering
{
    public partial interface IFilteredComponentBase
    {
        event EventHandler RowFilterChanged;
        event EventHandler PropertiesChanged;
    }
}
