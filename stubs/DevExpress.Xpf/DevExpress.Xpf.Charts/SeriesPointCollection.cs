// Stand-in for DevExpress WPF charts (not served): only the members the parts call.
using System.Collections.ObjectModel;

namespace DevExpress.Xpf.Charts
{
    /// <summary>The points of a chart series.</summary>
    public class SeriesPointCollection : ObservableCollection<SeriesPoint>
    {
    }
}
