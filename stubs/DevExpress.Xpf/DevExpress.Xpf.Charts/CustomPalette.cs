// Stand-in for DevExpress WPF charts (not served): only the members the parts call.
using System.Collections.ObjectModel;
using System.Windows.Media;

namespace DevExpress.Xpf.Charts
{
    /// <summary>The colours a chart gives its series, in order.</summary>
    public class CustomPalette
    {
        public CustomPalette() { Colors = new ObservableCollection<Color>(); }

        public ObservableCollection<Color> Colors { get; private set; }
    }
}
