// Stand-in for DevExpress.Data (not served): the data of a custom summary calculation.
using System;

namespace DevExpress.Data
{
    public partial class CustomSummaryEventArgs : EventArgs
    {
    }
}
