// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
namespace Quest.Toad.Dashboard
{
    public abstract partial class WidgetVM
    {
        private ResourceDictionary resources;
        private bool isLoading;

        /// <summary>Whether the widget is reading its data (the view shows a wait indicator).</summary>
        public bool IsLoading
        {
            get { return isLoading; }
            set { isLoading = value; NotifyPropertyChanged("IsLoading"); }
        }

        /// <summary>The dispatcher of the thread that made the view model (the UI thread).</summary>
        public Dispatcher Dispatcher { get; } = Dispatcher.CurrentDispatcher;

        /// <summary>The dashboard theme's named colours and brushes.</summary>
        public ResourceDictionary Resources
        {
            get
            {
                if (resources == null)
                {
                    resources = new ResourceDictionary();
                    AddColor("cBlue", Colors.SteelBlue); AddColor("cBlueDark", Colors.Navy); AddColor("cTeal", Colors.Teal);
                    AddColor("cRed", Colors.Red); AddColor("cDarkRed", Colors.DarkRed); AddColor("cGreen", Colors.Green);
                    AddColor("cLightGreen", Colors.LightGreen); AddColor("cOrange", Colors.Orange); AddColor("cYellow", Colors.Gold);
                }
                return resources;
            }
        }

        private void AddColor(string name, Color color)
        {
            resources[name] = color;
            resources["brush" + name.Substring(1)] = new SolidColorBrush(color);
        }
    }
}
